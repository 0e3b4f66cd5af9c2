/// <summary>
/// Row of the StoryUI table: an element a story step points at, as "UIXxx/child/path".
/// </summary>
public class StoryUI
{
    public int ID;
    public string UIPath;
}
