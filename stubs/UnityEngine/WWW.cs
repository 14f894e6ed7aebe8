// Stand-in for the Unity engine: WWW and WWWForm do real HTTP (GET, and POST of a url-encoded form) on a
// background task; the game polls isDone from its coroutines, as with the engine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly StringBuilder m_body = new StringBuilder();
        public void AddField(string fieldName, string value)
        {
            if (m_body.Length > 0) m_body.Append('&');
            m_body.Append(WWW.EscapeURL(fieldName)).Append('=').Append(WWW.EscapeURL(value ?? ""));
        }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data { get { return Encoding.UTF8.GetBytes(m_body.ToString()); } }
        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task m_task;
        volatile bool m_done;
        byte[] m_bytes = new byte[0];

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            m_task = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response;
                    if (postData == null) response = await s_client.GetAsync(url);
                    else
                    {
                        var content = new ByteArrayContent(postData);
                        string type;
                        content.Headers.TryAddWithoutValidation("Content-Type", headers != null && headers.TryGetValue("Content-Type", out type) ? type : "application/x-www-form-urlencoded");
                        response = await s_client.PostAsync(url, content);
                    }
                    m_bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e) { error = e.Message; }
                finally { m_done = true; }
            });
        }

        public string url { get; private set; }
        public bool isDone { get { return m_done; } }
        public string error { get; private set; }
        public string text { get { return Encoding.UTF8.GetString(m_bytes); } }
        public byte[] bytes { get { return m_bytes; } }
        /// <summary>
        /// Gives an empty texture named after the url, unlike Unity, which decodes the downloaded
        /// image bytes into the texture it returns.
        /// </summary>
        public Texture2D texture { get { return new Texture2D { name = url }; } }
        /// <summary>
        /// Does nothing in this stub, while Unity's Dispose aborts a download still in progress.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString((s ?? "").Replace("+", " ")); }
    }
}
