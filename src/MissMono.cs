/*
 * When the component starts, it loads the effect for EffectId asynchronously. It then attaches the
 * effect to MissObj's "dantou1" child with a zeroed local transform. The missile only starts
 * moving, through MissMove.MissMove, once the effect object has been created.
 */
using UnityEngine;

public class MissMono : MonoBehaviour
{
    public int EffectId;

    public GameObject MissObj;

    private GameObject m_EffectObj;

    public MissileObj MissMove;
	// Use this for initialization
	void Start () {
        BirthFx();
	}

    private void BirthFx()
    {
        string tResPath = CsvTable<Effect>.GetRow(EffectId).AssetPath;
        AssetManager.LoadAsync(this, tResPath, FinishBirthFx, AssetGroup.SceneElement);
    }

    private void FinishBirthFx(AssetResOut pAssetResout, params object[] pArgs)
    {
        // Prevents a repeated completion from creating a second effect.
        if(m_EffectObj == null)
        {
            m_EffectObj = pAssetResout.CreateGameObject();
            if(m_EffectObj != null)
            {
				m_EffectObj.transform.parent = MissObj.transform.FindChild("dantou1");
                m_EffectObj.transform.localPosition = Vector3.zero;
                m_EffectObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
                m_EffectObj.transform.localScale = Vector3.one;

                MissMove.MissMove();
            }
        }
    }
}
