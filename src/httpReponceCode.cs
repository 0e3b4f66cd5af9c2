public enum httpReponceCode
{
    /// <summary>
    /// default(httpReponceCode) is success, since it is member 0.
    /// </summary>
    success,
    error
}
