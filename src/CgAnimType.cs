/// <summary>
/// Animator triggers of the transform body, named as the triggers are.
/// </summary>
public enum CgAnimType
{
	transform_car,	//变回车
	transform,		//变身
	run				//跑
}
