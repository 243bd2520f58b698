// Stands in for BestHTTP's HTTPRequest and HTTPManager. Send hands the request on to
// System.Net.Http (a GET, as the game only fetches) and State follows it to Finished or a failure.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace BestHTTP
{
    public enum HTTPRequestStates
    {
        Initial,
        Queued,
        Processing,
        Finished,
        Error,
        TimedOut
    }

    public static class HTTPManager
    {
        public static void Setup()
        {
        }
    }

    public class HTTPRequest
    {
        readonly Uri uri;
        volatile HTTPRequestStates state;

        public HTTPRequest(Uri uri)
        {
            this.uri = uri;
            // Both timeouts start infinite in this stub, unlike BestHTTP, whose requests by
            // default give up after a minute overall and 20 seconds to connect.
            Timeout = System.Threading.Timeout.InfiniteTimeSpan;
            ConnectTimeout = System.Threading.Timeout.InfiniteTimeSpan;
            IsKeepAlive = true;
        }

        public TimeSpan Timeout { get; set; }
        public TimeSpan ConnectTimeout { get; set; }
        public bool IsKeepAlive { get; set; }

        /// <summary>
        /// Nothing is cached here, so there is nothing to skip.
        /// </summary>
        public bool DisableCache { get; set; }

        /// <summary>
        /// Nothing is retried here.
        /// </summary>
        public bool DisableRetry { get; set; }

        public HTTPRequestStates State
        {
            get { return state; }
        }

        public HTTPRequest Send()
        {
            state = HTTPRequestStates.Queued;
            // The GET runs on a thread-pool task and no callback is raised, so the outcome is
            // known only by polling State.
            Task.Run(Run);
            return this;
        }

        async Task Run()
        {
            state = HTTPRequestStates.Processing;
            var handler = new SocketsHttpHandler { ConnectTimeout = ConnectTimeout };
            using (var client = new HttpClient(handler) { Timeout = Timeout })
            using (var request = new HttpRequestMessage(HttpMethod.Get, uri))
            {
                request.Headers.ConnectionClose = !IsKeepAlive;
                try
                {
                    using (HttpResponseMessage response = await client.SendAsync(request))
                    {
                        await response.Content.ReadAsByteArrayAsync();
                        state = HTTPRequestStates.Finished;
                    }
                }
                catch (TaskCanceledException)
                {
                    state = HTTPRequestStates.TimedOut;
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.Log("HTTPRequest " + uri + " failed: " + e.Message);
                    state = HTTPRequestStates.Error;
                }
            }
        }
    }
}
