// Stand-in for UnityEngine.Networking.UnityWebRequest: real HTTP with HttpClient, run in the
// background. Requests only ever reach loopback: a URL on any other host (the game's fixed
// outside hosts) is sent to GAME_SERVER_URL instead, path and query kept; with GAME_SERVER_URL
// unset such a request fails as a network error without any connection being made.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        /// <summary>The environment variable naming the game-server stand-in, e.g. http://127.0.0.1:5080.</summary>
        public const string ServerUrlVariable = "GAME_SERVER_URL";

        static readonly HttpClient client = CreateClient();

        readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        Task<Outcome> pending;
        CancellationTokenSource cancel;
        bool disposed;

        public string url { get; set; }
        public string method { get; set; } = "GET";
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        /// <summary>Seconds; 0 means no limit of its own (HttpClient's 100 s still applies).</summary>
        public int timeout { get; set; }
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isDone { get; private set; }
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET", new DownloadHandlerBuffer(), null);
        }

        public void SetRequestHeader(string name, string value)
        {
            if (pending != null) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot modify headers");
            headers.RemoveAll(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase));
            headers.Add(new KeyValuePair<string, string>(name, value));
        }

        /// <summary>Starts the request in the background; the operation completes on a later frame.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (disposed) throw new ObjectDisposedException(nameof(UnityWebRequest));
            if (pending != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its request cannot be sent again");

            // Unity sends the request to the host in the URL. This stub sends it only to a
            // loopback address picked by Route. If Route gives no address, SendWebRequest still
            // returns an operation without throwing, and that operation ends as a ConnectionError
            // carrying the refusal text on its first tick.
            Uri target = Route(url, out string refusal);
            if (target == null)
            {
                pending = Task.FromResult(Outcome.Failed(refusal));
            }
            else
            {
                cancel = new CancellationTokenSource();
                if (timeout > 0) cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
                HttpRequestMessage message = BuildMessage(target);
                CancellationToken token = cancel.Token;
                pending = Task.Run(() => Send(message, token));
            }
            var op = new UnityWebRequestAsyncOperation(this);
            Scheduler.asyncOperations.Add(op);
            return op;
        }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            try { cancel?.Cancel(); } catch (ObjectDisposedException) { }
            downloadHandler?.Dispose();
            uploadHandler?.Dispose();
        }

        /// <summary>Called by the operation each frame: fills the fields once the background call ended.</summary>
        internal bool TryFinish()
        {
            if (isDone) return true;
            if (pending == null) return false;
            // Frames here run faster than real time: a pending call (to loopback only) is waited for, up to
            // 10 s, so its answer lands on the next frame, as a quick answer does in the engine.
            if (!pending.IsCompleted && !pending.Wait(TimeSpan.FromSeconds(10))) return false;
            Outcome outcome = pending.Result;
            if (disposed && outcome.result != Result.Success && outcome.result != Result.ProtocolError)
                outcome = Outcome.Failed("Request aborted");
            responseCode = outcome.code;
            result = outcome.result;
            error = outcome.error;
            if (downloadHandler != null)
            {
                downloadHandler.received = outcome.body;
                downloadHandler.isDone = true;
            }
            isDone = true;
            return true;
        }

        // ---- routing: loopback only ----

        /// <summary>The address a request for this URL goes to, or null (with the error text) when it may not be sent.</summary>
        internal static Uri Route(string url, out string refusal)
        {
            refusal = null;
            if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
            {
                refusal = "Cannot resolve destination host (malformed URL: " + url + ")";
                return null;
            }
            if (uri.IsLoopback) return uri;

            string server = Environment.GetEnvironmentVariable(ServerUrlVariable);
            if (string.IsNullOrWhiteSpace(server))
            {
                refusal = "Cannot connect to destination host (" + ServerUrlVariable + " is not set; " + uri.Host + " is not contacted)";
                return null;
            }
            if (!Uri.TryCreate(server.Trim(), UriKind.Absolute, out Uri baseUri) || (baseUri.Scheme != "http" && baseUri.Scheme != "https") || !baseUri.IsLoopback)
            {
                refusal = "Cannot connect to destination host (" + ServerUrlVariable + " must be a loopback http address, not '" + server + "')";
                return null;
            }
            string basePath = baseUri.AbsolutePath.TrimEnd('/');
            return new Uri(baseUri.GetLeftPart(UriPartial.Authority) + basePath + uri.PathAndQuery);
        }

        HttpRequestMessage BuildMessage(Uri target)
        {
            var message = new HttpRequestMessage(new HttpMethod(string.IsNullOrEmpty(method) ? "GET" : method), target);
            byte[] body = uploadHandler?.payload;
            if (body != null)
            {
                message.Content = new ByteArrayContent(body);
                if (!string.IsNullOrEmpty(uploadHandler.contentType))
                    message.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
            }
            foreach (var h in headers)
            {
                if (message.Headers.TryAddWithoutValidation(h.Key, h.Value)) continue;
                if (message.Content == null) continue; // a content header with no body: nothing to send it with
                message.Content.Headers.Remove(h.Key);
                message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
            }
            return message;
        }

        static async Task<Outcome> Send(HttpRequestMessage message, CancellationToken token)
        {
            try
            {
                using (message)
                using (HttpResponseMessage response = await client.SendAsync(message, HttpCompletionOption.ResponseContentRead, token).ConfigureAwait(false))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
                    int code = (int)response.StatusCode;
                    if (code >= 400)
                        return new Outcome { result = Result.ProtocolError, code = code, body = body, error = "HTTP/1.1 " + code + " " + response.ReasonPhrase };
                    return new Outcome { result = Result.Success, code = code, body = body };
                }
            }
            catch (OperationCanceledException)
            {
                return Outcome.Failed(token.IsCancellationRequested ? "Request timeout" : "Request timeout (no answer within HttpClient's limit)");
            }
            catch (HttpRequestException ex) when (ex.InnerException is SocketException se && se.SocketErrorCode == SocketError.HostNotFound)
            {
                return Outcome.Failed("Cannot resolve destination host");
            }
            catch (Exception ex)
            {
                return Outcome.Failed("Cannot connect to destination host (" + ex.GetBaseException().Message + ")");
            }
        }

        static HttpClient CreateClient()
        {
            var handler = new SocketsHttpHandler
            {
                UseProxy = false,
                UseCookies = false,
                AllowAutoRedirect = true,
                // The last guard: whatever the URL or a redirect says, connect only to loopback addresses.
                ConnectCallback = async (context, token) =>
                {
                    string host = context.DnsEndPoint.Host;
                    IPAddress[] addresses = IPAddress.TryParse(host.Trim('[', ']'), out IPAddress literal)
                        ? new[] { literal }
                        : await Dns.GetHostAddressesAsync(host, token).ConfigureAwait(false);
                    Exception last = null;
                    foreach (IPAddress address in addresses)
                    {
                        if (!IPAddress.IsLoopback(address)) continue;
                        var socket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
                        try
                        {
                            await socket.ConnectAsync(new IPEndPoint(address, context.DnsEndPoint.Port), token).ConfigureAwait(false);
                            return new NetworkStream(socket, ownsSocket: true);
                        }
                        catch (Exception ex) { socket.Dispose(); last = ex; }
                    }
                    throw last ?? new HttpRequestException("refused: " + host + " is not a loopback address");
                },
            };
            return new HttpClient(handler);
        }

        struct Outcome
        {
            public Result result;
            public long code;
            public byte[] body;
            public string error;

            public static Outcome Failed(string error) { return new Outcome { result = Result.ConnectionError, error = error }; }
        }
    }
}
