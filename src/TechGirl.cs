/// <summary>
/// 车手 (TechGirl.csv)
/// </summary>
public class TechGirl
{
    public int ID;
    public string Name;
}
