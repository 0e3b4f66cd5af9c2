/// <summary>
/// Whose log a ToolLog line is; All is everyone's.
/// </summary>
public enum LogUser
{
    All,
}
