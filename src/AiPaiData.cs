/// <summary>
/// Plain data holder with a single public integer id.
/// </summary>
public class AiPaiData
{
    //当前的爱拍正在添加我好友的UID
    public int uid;
}
