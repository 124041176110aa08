// Stand-in for Unity's engine: WWW and WWWForm. Real HTTP through HttpClient; "file://" URLs read from disk and
// "jar:file://<apk>!/assets/<file>" URLs (Android's packaged assets) read <file> from Host.AssetsPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        /// <summary>application/x-www-form-urlencoded body, each name and value encoded with WWW.EscapeURL as Unity does.</summary>
        internal string Encode()
        {
            var sb = new StringBuilder();
            foreach (var f in fields)
            {
                if (sb.Length > 0) sb.Append('&');
                sb.Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(f.Value));
            }
            return sb.ToString();
        }
    }

    /// <summary>The request starts at construction; a coroutine yielding it resumes in the next frame with the request complete.</summary>
    public sealed class WWW : IDisposable
    {
        /// <summary>
        /// Every HTTP request in this stub gives up after 30 seconds and then reports "Request
        /// timeout" as its error; Unity's WWW sets no timeout of its own.
        /// </summary>
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;
        volatile bool done;
        byte[] body;
        string err;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("jar:file://"))
                {
                    int i = url.IndexOf("!/assets/", StringComparison.Ordinal);
                    if (i < 0) Finish(null, "Couldn't open file " + url);
                    else ReadFile(Path.Combine(Host.AssetsPath, url.Substring(i + "!/assets/".Length)));
                }
                else if (url.StartsWith("file://")) ReadFile(url.Substring("file://".Length));
                else if (url.StartsWith("http://") || url.StartsWith("https://")) task = Task.Run(() => Request(url, form));
                else Finish(null, "<url> malformed: " + url);
            }
            catch (Exception ex) { Finish(null, ex.Message); }
        }

        void ReadFile(string path)
        {
            if (File.Exists(path)) Finish(File.ReadAllBytes(path), null);
            else Finish(null, "Couldn't open file " + path);
        }

        async Task Request(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage r = form == null
                    ? await http.GetAsync(url)
                    : await http.PostAsync(url, FormContent(form));
                byte[] b = await r.Content.ReadAsByteArrayAsync();
                Finish(b, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
            }
            catch (Exception ex) { Finish(null, ex is TaskCanceledException ? "Request timeout" : ex.Message); }
        }

        static HttpContent FormContent(WWWForm form)
        {
            var c = new ByteArrayContent(Encoding.UTF8.GetBytes(form.Encode()));
            c.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
            return c;
        }

        void Finish(byte[] b, string error) { body = b; err = error; done = true; }

        internal void WaitDone() { try { task?.Wait(TimeSpan.FromSeconds(35)); } catch { } }

        public string url { get; }
        public bool isDone => done;
        public string error => done ? err : null;
        public string text
        {
            get
            {
                if (!done || body == null) return "";
                string s = Encoding.UTF8.GetString(body);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
        public Texture2D texture => Texture2D.FromImageBytes(done ? body : null);
        public void Dispose() { }

        const string Forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";

        /// <summary>As Unity: UTF-8; space -> '+'; control, non-ASCII and @&amp;;:&lt;&gt;=?"'/\!#%+$,{}|^[]` -> %xx (lowercase hex).</summary>
        public static string EscapeURL(string s)
        {
            if (s == null) return null;
            var sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                if (b == ' ') sb.Append('+');
                else if (b < 32 || b > 126 || Forbidden.IndexOf((char)b) >= 0) sb.Append('%').Append(b.ToString("x2"));
                else sb.Append((char)b);
            }
            return sb.ToString();
        }

        /// <summary>As Unity: '+' -> space, %xx (either case) -> byte, then UTF-8.</summary>
        public static string UnEscapeURL(string s)
        {
            if (s == null) return null;
            var bytes = new List<byte>();
            byte[] input = Encoding.UTF8.GetBytes(s);
            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] == '+') bytes.Add((byte)' ');
                else if (input[i] == '%' && i + 2 < input.Length && Hex(input[i + 1]) >= 0 && Hex(input[i + 2]) >= 0)
                {
                    bytes.Add((byte)(Hex(input[i + 1]) * 16 + Hex(input[i + 2])));
                    i += 2;
                }
                else bytes.Add(input[i]);
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
        static int Hex(byte c) => c >= '0' && c <= '9' ? c - '0' : c >= 'a' && c <= 'f' ? c - 'a' + 10 : c >= 'A' && c <= 'F' ? c - 'A' + 10 : -1;
    }
}
