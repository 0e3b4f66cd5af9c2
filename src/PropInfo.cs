/// <summary>
/// A plain pair of an id and a count, with no checks on either.
/// </summary>
public class PropInfo
{
    public int id;
    public int count;
}
