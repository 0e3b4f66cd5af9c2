/// <summary>
/// Audio表的PlayMode列: 0 单次, 1 循环音效, 2 循环音乐, 3 特殊(不进循环池)
/// </summary>
public enum AudioPlayMode
{
    AudioOnce,
    AudioLoop,
    MusicLoop,
    AudioSp
}
