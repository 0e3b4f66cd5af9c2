// Stand-in for the DataEye analytics SDK: DCReportMode, when the SDK sends its reports.
public enum DCReportMode
{
    DC_DEFAULT,
    DC_AFTER_LOGIN
}
