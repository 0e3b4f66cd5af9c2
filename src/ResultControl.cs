/// <summary>
/// 结算界面控制
/// </summary>
public class ResultControl
{
    public static readonly ResultControl instance = new ResultControl();

    /// <summary>
    /// During a tutorial the result leads straight to the screen the story names.
    /// </summary>
    public void JumpToUIInTutorial(string pUIName)
    {
        UIChange.instance.ChangeTo(pUIName);
    }
}
