/// <summary>
/// 多语言文本 (MulLan.csv)
/// </summary>
public class MulLan
{
    public int ID;
    public string Text;

    /// <summary>
    /// A missing id gives the id itself as text.
    /// </summary>
    public static string GetText(int id)
    {
        MulLan row = CsvTable<MulLan>.GetRow(id);
        return row == null ? id.ToString() : row.Text;
    }
}
