using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using UnityEngine;

/// <summary>
/// The game's web client. A request goes to ServerUrl + "/" + its requestType (notice: "/notice"),
/// as a GET, or as a POST of dataString when it has one. The answer is handed to the request's
/// callBack from Update, so on the main thread: success with the body when the server replied
/// with a Message whose err is 0, error otherwise (server down, timeout, bad reply).
/// </summary>
public class U3dWebClient : MonoBehaviour
{
    //服务器地址 (GAME_SERVER_URL)
    public static string ServerUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8080";

    private List<WebClient_> m_Clients = new List<WebClient_>();
    private Queue<Action> m_Finished = new Queue<Action>();

    public void BeginRequest(HttpRequest request)
    {
        Uri uri = new Uri(ServerUrl.TrimEnd('/') + "/" + request.requestType + GetQuery(request.paramList));
        Debug.Log("BeginRequest:" + uri);

        // One client a request, since a WebClient runs one operation at a time.
        WebClient_ client = new WebClient_();
        client.Encoding = Encoding.UTF8;
        client.SetTimeOut(uri);
        lock (m_Clients)
        {
            m_Clients.Add(client);
        }

        if (request.dataString == null)
        {
            client.DownloadStringCompleted += (sender, e) =>
            {
                Finish(client, request, (e.Error == null && !e.Cancelled) ? e.Result : null, e.Error);
            };
            client.DownloadStringAsync(uri);
        }
        else
        {
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            client.UploadStringCompleted += (sender, e) =>
            {
                string body = null;
                try
                {
                    U3dPack.Post_callBack(sender, e);
                    body = e.Result;
                }
                catch (Exception)
                {
                }
                Finish(client, request, body, e.Error);
            };
            client.UploadStringAsync(uri, "POST", request.dataString);
        }
    }

    private static string GetQuery(List<Dictionary<string, string>> paramList)
    {
        if (paramList == null)
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < paramList.Count; i++)
        {
            foreach (var kv in paramList[i])
            {
                sb.Append(sb.Length == 0 ? "?" : "&");
                sb.Append(Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value));
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Runs on the client's thread: only queues the answer for Update.
    /// </summary>
    private void Finish(WebClient_ client, HttpRequest request, string body, Exception error)
    {
        lock (m_Clients)
        {
            if (!m_Clients.Remove(client))
            {
                // Closed meanwhile
                return;
            }
        }
        client.Dispose();

        httpReponceCode code = httpReponceCode.error;
        if (body != null)
        {
            try
            {
                Message<object> msg = JsonManager.StringToObject<Message<object>>(body);
                if (msg != null && msg.err == 0)
                {
                    code = httpReponceCode.success;
                }
            }
            catch (Exception)
            {
            }
        }
        if (code == httpReponceCode.error)
        {
            Debug.Log("Request failed:" + request.requestType + " " + (error != null ? error.Message : body));
        }
        lock (m_Finished)
        {
            m_Finished.Enqueue(() =>
            {
                if (request.callBack != null)
                {
                    request.callBack(code, body);
                }
            });
        }
    }

    void Update()
    {
        while (true)
        {
            Action finished;
            lock (m_Finished)
            {
                if (m_Finished.Count == 0)
                {
                    return;
                }
                finished = m_Finished.Dequeue();
            }
            finished();
        }
    }

    /// <summary>
    /// Cancels every request still running; their answers are dropped.
    /// </summary>
    public void Close_WebClient()
    {
        List<WebClient_> clients;
        lock (m_Clients)
        {
            clients = new List<WebClient_>(m_Clients);
            m_Clients.Clear();
        }
        for (int i = 0; i < clients.Count; i++)
        {
            clients[i].CancelAsync();
            clients[i].Dispose();
        }
        lock (m_Finished)
        {
            m_Finished.Clear();
        }
    }
}
