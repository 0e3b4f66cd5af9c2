/// <summary>
/// 女孩语音: RuWanDao 入弯道
/// </summary>
public enum GirlVoiceType
{
    RuWanDao
}
