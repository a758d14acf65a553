/*
 * Posts a text body, waits for the reply and returns its text, reporting any failure in the Result
 * instead of throwing. All calls share one client that has no timeout of its own, and each call
 * limits itself with a cancellation token of timeoutMs.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading;

namespace UMKBRequests
{
    public static class WebUtils
    {
        /// <summary>
        /// Answer holds the reply body; Exception is set instead of thrown when the call fails or
        /// the status is not a success.
        /// </summary>
        public class Result
        {
            public string Answer { get; set; }
            public Exception Exception { get; set; }
        }

        /// <summary>
        /// The timeout is infinite, so the per-call token alone decides when a call gives up.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient() { Timeout = Timeout.InfiniteTimeSpan };

        public static Result Post(string url, string body, string contentType, int timeoutMs = 100000)
        {
            Result res = new Result();
            try
            {
                // The token covers both sending and reading the body, so the default 100000 ms
                // bounds the whole exchange.
                using (var cts = new CancellationTokenSource(timeoutMs))
                using (var content = new StringContent(body, Encoding.UTF8, contentType))
                using (var reply = Client.PostAsync(url, content, cts.Token).GetAwaiter().GetResult())
                {
                    // The body is read before the status check, so a failing status leaves the
                    // error body in Answer alongside the Exception.
                    res.Answer = reply.Content.ReadAsStringAsync(cts.Token).GetAwaiter().GetResult();
                    reply.EnsureSuccessStatusCode();
                }
            }
            catch (Exception e)
            {
                // A timeout arrives here as a cancellation exception.
                res.Exception = e;
            }
            return res;
        }
    }
}
