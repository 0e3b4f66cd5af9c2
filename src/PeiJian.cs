/// <summary>
/// 配件 (PeiJian.csv). Color is the grade 1-5 of PJGlobal; each Promote entry is
/// "propertyID" + UpgradeFieldBase.Seq + values joined by 'X'.
/// </summary>
public class PeiJian
{
    public int ID;
    public string Name;
    public int Color;
    public int ImgID;
    public string[] Promote;
}
