/*
 * Holds one outgoing HTTP call: a type byte, the reply callback, the request kind, and an optional
 * data string and key-value parameter maps, which default to null.
 */
using System.Collections.Generic;

public class HttpRequest
{
    public byte type;
    public HttpResponceDelegate callBack;
    public string dataString;
    public List<Dictionary<string, string>> paramList;
    public HttpRequestType requestType;
    public HttpRequest(byte type,HttpResponceDelegate call,HttpRequestType requestType,string dataString = null, List<Dictionary<string, string>> paramList = null)
    {
        this.type = type;
        this.callBack = call;
        this.dataString = dataString;
        this.paramList = paramList;
        this.requestType = requestType;
    }
}
