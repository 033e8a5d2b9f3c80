// Stand-in for the engine's UnityEngine.Networking web requests and WWW: real HTTP through one shared HttpClient, awaited by coroutines.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? null : Encoding.UTF8.GetString(data);
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly HttpRequestMessage _msg;
        Task _task;
        internal string status;
        public string url { get; }
        public bool isError { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isDone => _task != null && _task.IsCompleted;

        UnityWebRequest(HttpMethod method, string url, HttpContent content)
        {
            this.url = url;
            _msg = new HttpRequestMessage(method, url) { Content = content };
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(HttpMethod.Get, uri, null);

        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields) =>
            new UnityWebRequest(HttpMethod.Post, uri, new FormUrlEncodedContent(formFields ?? new Dictionary<string, string>()));

        public AsyncOperation Send()
        {
            if (_task == null) _task = Run();
            return new Op { request = this };
        }

        async Task Run()
        {
            try
            {
                using (var r = await client.SendAsync(_msg))
                {
                    responseCode = (long)r.StatusCode;
                    status = responseCode + " " + r.ReasonPhrase;
                    downloadHandler.data = await r.Content.ReadAsByteArrayAsync();
                }
            }
            catch (Exception e) { error = e.Message; isError = true; }
        }

        // Releases the request and its download handler's buffer, as the engine frees their native memory.
        public void Dispose()
        {
            _msg.Dispose();
            downloadHandler.data = null;
        }

        class Op : AsyncOperation
        {
            internal UnityWebRequest request;
            public override bool isDone => request.isDone;
        }
    }
}

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest _r;
        public WWW(string url) { _r = UnityWebRequest.Get(url); _r.Send(); }
        public override bool keepWaiting => !isDone;
        public bool isDone => _r.isDone;
        public string error => !isDone ? null : _r.isError ? _r.error : _r.responseCode >= 400 ? _r.status : null;
        public byte[] bytes => _r.downloadHandler.data ?? new byte[0];
        public string text => _r.downloadHandler.text ?? "";
        /// <summary>
        /// Only a PNG's width and height reach the texture, with no pixels (see LoadImage), unlike
        /// Unity, which decodes the downloaded image.
        /// </summary>
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
        public void Dispose() { }
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
    }
}
