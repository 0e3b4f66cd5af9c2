public class ScorePostRequest
{
    //玩家状态 Json
    public string info;
    public int score;
}
