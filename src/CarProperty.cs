/// <summary>
/// 赛车属性加成
/// </summary>
public class CarProperty
{
    //超车加速
    public float ot;
}
