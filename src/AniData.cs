/// <summary>
/// One step of a CgAnim: the trigger to set, when it starts (percent of the previous step's clip)
/// and the play speed.
/// </summary>
public class AniData
{
	public CgAnimType cgAnimType;
	public float animTime;
	public float Speed = 1f;
}
