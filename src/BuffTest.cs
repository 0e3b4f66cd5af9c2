/*
 * Debug MonoBehaviour driven by key presses in Update. Key 1 adds a revive to the pack save data,
 * and key 2 builds a sample GKVideoItem and uploads it. Key 4 resumes player shooting, and F2
 * toggles an HP label drawn in OnGUI. callBack parses an upload response and logs its fields.
 */
using UnityEngine;

public class BuffTest : MonoBehaviour
{

    float EndPos;

    public CarLevel Lev;

    public bool showHp = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        //测试 添加复活点
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            Save.GetPackData().ReviveCount++;

        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            GKVideoItem gkvi = new GKVideoItem();
            gkvi.gkId = 1;
            gkvi.field = string.Empty;
            gkvi.title = "第一关";
            gkvi.value = 100000f;

            gkvi.unit = "分";
            gkvi.sortType = 1;
            gkvi.url = "12345/12340";

            // The upload string is the url, an "@" separator, then the item's JSON, giving
            // "12345/12340@{...}".
            string jsonStr = JsonManager.ObjectToString(gkvi);

            jsonStr = gkvi.url + "@" + jsonStr;

            GKVideo.UploadingGKVideo(jsonStr);
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            // Resumes shooting with the weapon id currently stored in the weapon save data.
            ShootManager.Instance.ContinuePlayerShoot(Save.GetWeaponSaveData().CurrentId);
        }
        if (Input.GetKeyDown(KeyCode.F2))
        {
            showHp = !showHp;
        }

        if (Input.GetMouseButtonDown(0))
        {
        }
    }

    void callBack(httpReponceCode code, string obj)
    {
        if (code == httpReponceCode.success)
        {

            // Only a success code is parsed, so any other code is ignored without logging.
            Message<UploadVideoPostResponse> mc =
                JsonManager.StringToObject<Message<UploadVideoPostResponse>>(obj);

            mc.err = 0;
            Debug.Log("Info: GKId:" + mc.data.gkId + " Title:" + mc.data.title + " Score:" + mc.data.value);
        }
    }

    void CreateBuffObj()
    {
    }

    void OnGUI()
    {
        if (showHp)
        {
            PlayerObject player = PlayerManager.GetPlayer();
            if (player != null)
            {
                // Shows current over maximum HP, e.g. "80/100", only while showHp is on and a
                // player exists.
                GUI.Label(new Rect(100f, 100f, 300f, 300f), player.HP.ToString() + "/" + player.MaxHP.ToString());
            }
        }
    }

}
