/// <summary>
/// Boss kinds that get their own event listener.
/// </summary>
public enum BossListenerType
{
	CAMION,		//卡车
	HUMMER		//悍马
}
