// Stand-in for the game's HTTP server: on 127.0.0.1 it serves the notices kept in a JSON file
// ("/notice", in the reply shape the game parses) and the files of a folder (notice pictures, the
// update file "Vesion.txt").
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public class GameServer
{
    private readonly string m_NoticesFile;
    private readonly string m_FilesDir;
    private HttpListener m_Listener;

    /// <summary>The bound port (a free one is picked when 0 was asked).</summary>
    public int Port { get; private set; }

    public string Url { get { return "http://127.0.0.1:" + Port; } }

    /// <summary>
    /// noticesFile: a JSON array of notices, each with id, type (1 text, 2 picture, 3 picture and
    /// link), title, content, picture, url. content is sent as the game reads it: base64 of the JSON
    /// array of {str, color, url}; in the file it may be that base64 text or the array itself.
    /// A picture that is not an http(s) address names a file of filesDir.
    /// </summary>
    public GameServer(int port, string noticesFile, string filesDir)
    {
        Port = port;
        m_NoticesFile = noticesFile;
        m_FilesDir = filesDir;
    }

    public void Start()
    {
        if (Port == 0)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        m_Listener = new HttpListener();
        m_Listener.Prefixes.Add(Url + "/");
        m_Listener.Start();
        Task.Run(Serve);
    }

    public void Stop()
    {
        if (m_Listener != null)
        {
            m_Listener.Close();
            m_Listener = null;
        }
    }

    private async Task Serve()
    {
        HttpListener listener = m_Listener;
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                Answer(context);
            }
            catch (Exception e)
            {
                Console.WriteLine("GameServer: " + e.Message);
                context.Response.Abort();
            }
        }
    }

    private void Answer(HttpListenerContext context)
    {
        string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
        int status = 200;
        byte[] body;
        string type = "application/octet-stream";
        if (path == "notice")
        {
            try
            {
                body = Encoding.UTF8.GetBytes(NoticeReply());
                type = "application/json; charset=utf-8";
            }
            catch (Exception e)
            {
                status = 500;
                body = Encoding.UTF8.GetBytes(e.Message);
            }
        }
        else
        {
            string file = m_FilesDir == null ? null : Path.GetFullPath(Path.Combine(m_FilesDir, path));
            string root = m_FilesDir == null ? null : Path.GetFullPath(m_FilesDir) + Path.DirectorySeparatorChar;
            if (file != null && file.StartsWith(root) && File.Exists(file))
            {
                body = File.ReadAllBytes(file);
                if (file.EndsWith(".txt"))
                {
                    type = "text/plain; charset=utf-8";
                }
            }
            else
            {
                status = 404;
                body = Encoding.UTF8.GetBytes("not found");
            }
        }
        Console.WriteLine("GameServer: " + context.Request.HttpMethod + " /" + path + " " + status);
        context.Response.StatusCode = status;
        context.Response.ContentType = type;
        context.Response.ContentLength64 = body.Length;
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    /// <summary>
    /// {"err":0,"data":[notices]} as the game's Message of NoticeGetResponceRaw.
    /// </summary>
    private string NoticeReply()
    {
        JsonArray notices = JsonNode.Parse(File.ReadAllText(m_NoticesFile)).AsArray();
        JsonArray data = new JsonArray();
        foreach (JsonNode one in notices)
        {
            JsonNode content = one["content"];
            string picture = (string)one["picture"];
            if (!string.IsNullOrEmpty(picture) && !picture.StartsWith("http://") && !picture.StartsWith("https://"))
            {
                picture = Url + "/" + picture.TrimStart('/');
            }
            data.Add(new JsonObject
            {
                ["id"] = (int)one["id"],
                ["type"] = (int)one["type"],
                ["title"] = (string)one["title"],
                ["content"] = content is JsonArray
                    ? Convert.ToBase64String(Encoding.UTF8.GetBytes(content.ToJsonString()))
                    : (string)content,
                ["picture"] = picture,
                ["url"] = (string)one["url"],
            });
        }
        return new JsonObject { ["err"] = 0, ["data"] = data }.ToJsonString();
    }
}
