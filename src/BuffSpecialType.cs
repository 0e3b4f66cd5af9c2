/// <summary>
/// Ids of the Special column of the Buff table, one per BuffEffect.
/// </summary>
public enum BuffSpecialType
{
	Magnet = 1,			//磁铁
	Phantom = 2,		//幻影,穿过逆行车
	CameraMove = 3,		//镜头拉远
	CameraBlur = 4,		//动态模糊
	SpeedLine = 5,		//速度线
	OverTake = 6,		//超车加速
	Missile = 7,		//飞弹
	SpeedUpTips = 8,	//加速提示
	SpeedCutTips = 9,	//减速提示
	Shield = 10,		//护盾
	Invisible = 11,		//隐身
	Fly = 12			//飞行
}
