/// <summary>
/// Plain container of flat and Per-prefixed move, max speed, acceleration, turn and impact values,
/// with no behaviour of its own.
/// </summary>
public class BuffInfo{
	public float MoveSpeed;
	public float MaxSpeed;
	public float Accelerate;
	public float TurnSpeed;
	
	public float PerMoveSpeed;
	public float PerMaxSpeed;
	public float PerAccelerate;
	public float PerTurnSpeed;
	public float Impact;
	public float PerImpact;
}
