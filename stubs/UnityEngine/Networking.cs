// Stand-in for the Unity engine's web requests (UnityEngine.Networking): a request sent over
// plain HTTP; the coroutine that yields it waits until the reply or the failure is in.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking {
    public partial class DownloadHandler : IDisposable {
        public byte[] data { get; internal set; }
        public string text { get { return data == null ? null : System.Text.Encoding.UTF8.GetString(data); } }
        /// <summary>
        /// Does nothing in this stub; Unity's Dispose frees the handler's native buffer.
        /// </summary>
        public void Dispose() { }
    }
    public partial class DownloadHandlerBuffer : DownloadHandler { }

    public partial class UploadHandler : IDisposable {
        public byte[] data { get; protected set; }
        public void Dispose() { }
    }
    public partial class UploadHandlerRaw : UploadHandler {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public partial class UnityWebRequestAsyncOperation : AsyncOperation { }

    public partial class UnityWebRequest : IDisposable {
        static readonly HttpClient client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }
        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET", new DownloadHandlerBuffer(), null); }

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        // Seconds; 0 means no timeout.
        public int timeout { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return responseCode >= 400; } }
        volatile bool done;
        public bool isDone { get { return done; } }

        public UnityWebRequestAsyncOperation SendWebRequest() {
            var op = new UnityWebRequestAsyncOperation();
            // Unlike Unity, which updates a request on the main thread, this task writes
            // responseCode, error and the handler's data from a pool thread at any moment, so read
            // them only once isDone is true.
            Task.Run(async () => {
                try {
                    var msg = new HttpRequestMessage(new HttpMethod(method), url);
                    if (uploadHandler != null) {
                        msg.Content = new ByteArrayContent(uploadHandler.data ?? new byte[0]);
                        msg.Content.Headers.TryAddWithoutValidation("Content-Type", "application/octet-stream");
                    }
                    using var cts = timeout > 0 ? new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new System.Threading.CancellationTokenSource();
                    using var resp = await client.SendAsync(msg, cts.Token);
                    responseCode = (long)resp.StatusCode;
                    var body = await resp.Content.ReadAsByteArrayAsync();
                    if (downloadHandler != null) downloadHandler.data = body;
                    if (isHttpError) error = "HTTP/1.1 " + responseCode;
                } catch (Exception e) {
                    isNetworkError = true;
                    error = e is TaskCanceledException ? "Request timeout" : e.Message;
                }
                done = true;
                op.isDone = true;
            });
            return op;
        }
        public void Dispose() { downloadHandler?.Dispose(); uploadHandler?.Dispose(); }
    }
}
