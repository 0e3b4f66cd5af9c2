/// <summary>
/// 幻影: while it lasts the car passes through cars coming the other way.
/// </summary>
public class Phantom : BuffEffect
{
	public override void OnStart()
	{
		BuffManager.Instnace.isPhantom = true;
	}

	public override void OnEnd()
	{
		BuffManager.Instnace.isPhantom = false;
	}
}
