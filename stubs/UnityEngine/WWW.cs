// Part of the stand-in for the Unity engine: downloads a file:// (also file:////abs/path, jar:file://
// <dataPath>!/assets/ as StreamingAssets, or a plain path) or http:// url on a background task.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        // How long a waiting coroutine lets the frame wait for the download, so loads finish within
        // a frame of simulated time.
        const int FrameWaitMilliseconds = 5000;

        readonly string m_Url;
        readonly Task m_Task;
        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        Texture2D m_Texture;

        public WWW(string url)
            : this(url, null)
        {
        }

        public WWW(string url, byte[] postData)
        {
            m_Url = url;
            m_Task = Task.Run(() => Download(postData));
        }

        public string url { get { return m_Url; } }
        public bool isDone { get { return m_Done; } }
        /// <summary>
        /// Reports only 0 or 1 in this stub, unlike Unity, whose progress climbs between them as
        /// data arrives.
        /// </summary>
        public float progress { get { return m_Done ? 1f : 0f; } }

        public override bool keepWaiting
        {
            get
            {
                if (!m_Done)
                {
                    // Blocks the calling thread for up to the wait, which Unity never does; there
                    // the coroutine just checks again next frame.
                    m_Task.Wait(FrameWaitMilliseconds);
                }
                return !m_Done;
            }
        }

        public string error { get { return m_Done ? m_Error : null; } }
        public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }

        public string text
        {
            get { return m_Done ? new UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF') : string.Empty; }
        }

        public Texture2D texture
        {
            get
            {
                // Built once and cached here, unlike Unity, where each read of texture makes a new
                // Texture2D.
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(2, 2);
                    m_Texture.LoadImage(bytes);
                    m_Texture.name = Path.GetFileNameWithoutExtension(m_Url);
                }
                return m_Texture;
            }
        }

        // A blank clip named after the file (there is no sound device).
        public AudioClip GetAudioClip(bool threeD)
        {
            AudioClip clip = new AudioClip();
            clip.name = Path.GetFileNameWithoutExtension(m_Url);
            return clip;
        }

        /// <summary>
        /// Does nothing here, so the download runs on; Unity's Dispose aborts the request.
        /// </summary>
        public void Dispose()
        {
        }

        void Download(byte[] postData)
        {
            try
            {
                if (m_Url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || m_Url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    HttpResponseMessage response = postData != null
                        ? s_Http.PostAsync(m_Url, new ByteArrayContent(postData)).Result
                        : s_Http.GetAsync(m_Url).Result;
                    m_Bytes = response.Content.ReadAsByteArrayAsync().Result;
                    if ((int)response.StatusCode >= 400)
                    {
                        m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                else
                {
                    string path = LocalPath(m_Url);
                    if (File.Exists(path))
                    {
                        m_Bytes = File.ReadAllBytes(path);
                    }
                    else
                    {
                        m_Error = "Couldn't open file " + path;
                    }
                }
            }
            catch (Exception e)
            {
                Exception inner = e is AggregateException && e.InnerException != null ? e.InnerException : e;
                m_Error = inner.Message;
                m_Bytes = new byte[0];
            }
            m_Done = true;
        }

        static string LocalPath(string url)
        {
            string path = url;
            if (path.StartsWith("jar:", StringComparison.OrdinalIgnoreCase))
            {
                path = path.Substring(4).Replace("!/assets/", "/StreamingAssets/");
            }
            if (path.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                path = Uri.UnescapeDataString(path.Substring(5).TrimStart('/'));
                // A Windows drive path stays as it is; any other becomes absolute.
                if (!(path.Length > 1 && path[1] == ':'))
                {
                    path = "/" + path;
                }
            }
            return path;
        }
    }
}
