/// <summary>
/// 屏幕效果
/// </summary>
public enum CameraEffect
{
	Warning,		//boss来袭警告
	ScreenBroken,	//屏幕碎裂
	SpeedLine		//速度线
}
