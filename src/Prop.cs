/// <summary>
/// 道具 (Prop.csv). Type is a PropType; for parts Value is the part id.
/// </summary>
public class Prop
{
    public int ID;
    public int Type;
    public string Value;
}
