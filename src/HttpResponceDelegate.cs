/// <summary>
/// Callback that receives the code and body text of a server reply.
/// </summary>
public delegate void HttpResponceDelegate(httpReponceCode code, string body);
