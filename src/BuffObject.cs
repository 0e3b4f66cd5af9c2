/*
 * Spawns a cube in the scene for a buff id, named after the id and tagged "Buff", placed along z
 * by an index.
 */
using UnityEngine;

//Buff的GO对象
public class BuffObject
{
    public int BuffId;
    GameObject m_BuffModel;

    CarMove m_CarMove;

    //激活这个Buff对象，可以handle的效果，或者什么表现都没有
    public BuffObject(int pBuffId, int i)
    {
        BuffId = pBuffId;
        CreateBuff(pBuffId, i);
    }

    public void CreateBuff(int pBuffId, int i)
    {
        GameObject BuffModel = GameObject.CreatePrimitive(PrimitiveType.Cube);
        BuffModel.name = pBuffId.ToString();

        BuffModel.tag = "Buff";

        // Cubes sit 50 units apart along z starting at 50: i=0 gives z=50 and i=2 gives z=150.
        BuffModel.transform.position = new Vector3(0, 1, 50 + 50 * i);

    }

}
