/// <summary>
/// Kind of a story step; the names match the step classes and the type attribute of the story XML.
/// </summary>
public enum ActionType
{
    ActUI,
    ActUIAni,
    ActUIEnable,
    ActUIEven,
    ActUIHide,
    ActWaitTDown,
    ActWillOpenUI,
}
