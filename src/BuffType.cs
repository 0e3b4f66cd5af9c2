/// <summary>
/// The BuffType column of the Buff table; 0 or any other value has no buff class.
/// </summary>
public enum BuffType
{
	Data = 1,	//立即执行的数据buff
	buff = 2	//计时buff
}
