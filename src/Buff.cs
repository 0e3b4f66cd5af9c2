/// <summary>
/// Buff表的一行. BuffType is a BuffType; Special lists BuffSpecialType ids; the speed columns (those of
/// BuffInfo) are totalled into BuffInfo while the buff lasts; Action and Value are the instant action of a
/// Data buff (see EventAction).
/// </summary>
public class Buff : BuffInfo
{
	public int ID;
	public int BuffType;
	public int FxId;
	public int Sound;
	public int[] Special = new int[0];
	public float BuffTime;

	public int Action;
	public float Value;
}
