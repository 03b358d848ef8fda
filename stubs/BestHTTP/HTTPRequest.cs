// Stands in for BestHTTP's HTTPRequest: a small working replacement over System.Net.Http.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP
{
    public enum HTTPMethods
    {
        Post
    }

    public enum HTTPRequestStates
    {
        Initial,
        Processing,
        Finished,
        Error,
        ConnectionTimedOut,
        TimedOut
    }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    /// <summary>
    /// Send() runs the HTTP work as a Task; the result is handed over on the engine's frame: by Pump() on
    /// Engine.OnFrame, or by MoveNext (the request is an IEnumerator, so `yield return StartCoroutine(request)`
    /// waits for it). The callback runs once.
    /// </summary>
    public class HTTPRequest : IEnumerator
    {
        private static readonly HttpClient client = CreateClient();
        private static readonly List<HTTPRequest> sent = new List<HTTPRequest>();

        static HTTPRequest()
        {
            UnityEngine.Engine.OnFrame += Pump;
        }

        private readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        private Task<HTTPResponse> work;
        private HTTPRequestStates endState;
        private bool delivered;

        private readonly Uri uri;
        private readonly HTTPMethods methodType;
        private readonly OnRequestFinishedDelegate callback;

        public byte[] RawData { get; set; }

        public HTTPRequestStates State { get; private set; }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            this.uri = uri;
            this.methodType = methodType;
            this.callback = callback;
            State = HTTPRequestStates.Initial;
        }

        public void AddHeader(string name, string value)
        {
            headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Processing;
            work = Task.Run(() => Run());
            lock (sent)
            {
                sent.Add(this);
            }
            return this;
        }

        private async Task<HTTPResponse> Run()
        {
            HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(methodType.ToString().ToUpperInvariant()), uri);
            if (RawData != null)
            {
                message.Content = new ByteArrayContent(RawData);
            }
            foreach (KeyValuePair<string, string> header in headers)
            {
                if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                {
                    message.Content.Headers.Remove(header.Key);
                    message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }

            using (CancellationTokenSource timeout = new CancellationTokenSource(TimeSpan.FromSeconds(60)))
            {
                try
                {
                    HttpResponseMessage reply = await client.SendAsync(message, timeout.Token);
                    byte[] data = await reply.Content.ReadAsByteArrayAsync(timeout.Token);
                    endState = HTTPRequestStates.Finished;
                    return new HTTPResponse((int)reply.StatusCode, data);
                }
                catch (Exception e)
                {
                    endState = timeout.IsCancellationRequested ? HTTPRequestStates.TimedOut
                        : IsTimeout(e) ? HTTPRequestStates.ConnectionTimedOut : HTTPRequestStates.Error;
                }
                return null;
            }
        }

        private static bool IsTimeout(Exception e)
        {
            for (; e != null; e = e.InnerException)
            {
                if (e is TimeoutException || e is OperationCanceledException)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// On the engine's frame: once the work is done, sets State and runs the callback with the response.
        /// </summary>
        private bool Deliver()
        {
            if (work == null || !work.IsCompleted)
            {
                return false;
            }
            if (!delivered)
            {
                delivered = true;
                lock (sent)
                {
                    sent.Remove(this);
                }
                State = endState;
                if (callback != null)
                {
                    callback(this, work.Result);
                }
            }
            return true;
        }

        /// <summary>
        /// Delivers every sent request whose work is done; the engine calls it once a frame.
        /// </summary>
        private static void Pump()
        {
            HTTPRequest[] pending;
            lock (sent)
            {
                pending = sent.ToArray();
            }
            foreach (HTTPRequest request in pending)
            {
                try
                {
                    request.Deliver();
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogException(e);
                }
            }
        }

        /// <summary>
        /// Requests sent and not yet delivered. The engine's frames do not wait for the network: a host or
        /// test that needs an answer runs frames while this is above 0.
        /// </summary>
        public static int Pending
        {
            get { lock (sent) { return sent.Count; } }
        }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return work != null && !Deliver();
        }

        public void Reset()
        {
        }

        private static HttpClient CreateClient()
        {
            SocketsHttpHandler handler = new SocketsHttpHandler();
            handler.ConnectTimeout = TimeSpan.FromSeconds(20);
            // The stand-in highscore server makes its own certificate: accepted for this machine only.
            handler.SslOptions.RemoteCertificateValidationCallback = (sender, certificate, chain, errors) =>
                errors == SslPolicyErrors.None || IsLocalHost((sender as SslStream)?.TargetHostName);
            HttpClient httpClient = new HttpClient(handler);
            httpClient.Timeout = Timeout.InfiniteTimeSpan;
            return httpClient;
        }

        private static bool IsLocalHost(string host)
        {
            IPAddress address;
            return host == "localhost" || (IPAddress.TryParse(host, out address) && IPAddress.IsLoopback(address));
        }
    }
}
