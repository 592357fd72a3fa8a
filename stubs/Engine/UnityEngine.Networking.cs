// Stand-in for Unity's web requests (namespace UnityEngine.Networking): real HTTP through HttpClient,
// which goes through the proxy that the standard `http_proxy` setting names. The request runs in
// the background; the coroutine that yields it resumes on a later frame.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            Encoding.UTF8.GetBytes(value); // encoded at once, as Unity does: a null value throws here
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }
}

namespace UnityEngine.Networking
{
    public class CertificateHandler
    {
        protected virtual bool ValidateCertificate(byte[] certificateData) => true;
    }

    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        volatile bool done;
        public override bool isDone { get { return done; } internal set { done = value; } }
    }

    public class UnityWebRequest : IDisposable
    {
        static HttpClient client;
        readonly string url;
        readonly WWWForm form;
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }

        UnityWebRequest(string url, WWWForm form) { this.url = url; this.form = form; }

        /// <summary>
        /// Does nothing here, unlike Unity, where Dispose frees the request's native resources and
        /// its handlers.
        /// </summary>
        public void Dispose() { }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, null);
        public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest(uri, formData);
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);

        static HttpClient http()
        {
            if (client != null) return client;
            var handler = new HttpClientHandler();
            var proxy = Environment.GetEnvironmentVariable("http_proxy");
            if (!string.IsNullOrEmpty(proxy)) { handler.Proxy = new WebProxy(proxy); handler.UseProxy = true; }
            // Every request here times out after 20 seconds, unlike Unity, where the default
            // timeout of 0 means no limit.
            return client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(20) };
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            if (!Runtime.net_on)
            {
                isNetworkError = true;
                error = "Cannot resolve destination host";
                op.isDone = true;
                return op;
            }
            System.Threading.Interlocked.Increment(ref Runtime.web_requests);
            Task.Run(async () =>
            {
                try
                {
                    var message = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
                    if (form != null) message.Content = new FormUrlEncodedContent(form.fields);
                    var reply = await http().SendAsync(message);
                    int code = (int)reply.StatusCode;
                    downloadHandler.text = await reply.Content.ReadAsStringAsync();
                    if (code >= 400) { isHttpError = true; error = "HTTP/1.1 " + code; }
                }
                catch (Exception e)
                {
                    isNetworkError = true;
                    error = e.Message;
                }
                op.isDone = true;
                System.Threading.Interlocked.Decrement(ref Runtime.web_requests);
            });
            return op;
        }
    }
}
