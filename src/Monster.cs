/// <summary>
/// Monster表的一行: AssetPath is the model prefab under Resources; Type is a MosterType; Skills
/// lists skill ids (0 = empty slot); HitFx and KillFx are Effect ids (0 = none).
/// </summary>
public class Monster
{
	public int ID;
	public string AssetPath;
	public int HP;
	public float Speed;
	public int Type;
	public int[] Skills = new int[0];
	public int HitFx;
	public int KillFx;
}
