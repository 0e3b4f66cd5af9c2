/// <summary>
/// 游戏模式: Normal 关卡, Infinite 无尽
/// </summary>
public enum GameType
{
    Normal,
    Infinite,
}
