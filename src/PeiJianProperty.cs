/// <summary>
/// 配件属性 (PeiJianProperty.csv): Intro is the short name, Detail a format filled with the values.
/// </summary>
public class PeiJianProperty
{
    public int ID;
    public string Intro;
    public string Detail;
}
