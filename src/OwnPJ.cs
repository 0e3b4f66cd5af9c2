/// <summary>
/// Holds only the table id of a piece.
/// </summary>
public class OwnPJ
{
    public int id;
}
