public class UpgradeFieldBase
{
    //属性ID与数值的分隔符
    public const char Seq = '|';
}
