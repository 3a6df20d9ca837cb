/*
 * Wraps the legacy WebRequest API so every request is bounded by a timeout and a caller gets
 * response text, a status check or null rather than a hang. CreateWebRequest builds uncached
 * requests with the default or a given timeout. GetResponse and IsURLReachable go through
 * GetWebResponse, which blocks on the async response task. GetResponseAsync awaits the response
 * and then the body, applying the same timeout to each. Both paths abort the request when a
 * timeout or cancellation leaves it running, and attach a fault observer so that abandoned tasks
 * cannot raise unobserved exceptions.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
namespace EvvaZa.Core
{
    public static class WebHelper
    {
        /// <summary>
        /// Used by the one-argument CreateWebRequest overload and by
        /// GetEffectiveTimeoutMilliseconds as the fallback when a request carries no positive
        /// timeout.
        /// </summary>
        private const int DefaultTimeoutMilliseconds = 600;
        public static WebRequest CreateWebRequest(string url)
        {
            return CreateWebRequest(url, DefaultTimeoutMilliseconds);
        }
        public static WebRequest CreateWebRequest(string url, int timeoutMilliseconds)
        {
            Logging.Debug("WebHelper.CreateWebRequest started - URL: " + url);
            var request = WebRequest.Create(url);
            // NoCacheNoStore makes each call go to the network and keeps responses out of the
            // cache, so repeated status checks see fresh results.
            request.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
            request.Timeout = timeoutMilliseconds;
            if (request is HttpWebRequest httpRequest)
            {
                // For HTTP requests the same limit also covers stream reads and writes, not only
                // waiting for the response headers.
                httpRequest.ReadWriteTimeout = timeoutMilliseconds;
            }
            Logging.Debug($"WebHelper.CreateWebRequest completed - Request created with {timeoutMilliseconds}ms timeout");
            return request;
        }
        public static string? GetResponse(WebRequest? request)
        {
            if (request == null)
            {
                Logging.Debug("WebHelper.GetResponse - Request is null");
                return null;
            }
            Logging.Debug($"WebHelper.GetResponse started - URL: {request.RequestUri}");
            // The helper returns the error response carried by a WebException (for example a 404
            // page), so its body is still read below; exceptionOccurred tells such a response
            // apart from a normal one.
            var webResponse = GetWebResponse(request, nameof(WebHelper) + "." + nameof(GetResponse), out var exceptionOccurred);
            if (webResponse != null)
            {
                Logging.Debug("WebHelper.GetResponse - Received response successfully");
            }
            else if (exceptionOccurred)
            {
                // Reached when a timeout or a WebException without a response left nothing to
                // read; other exceptions leave the flag false and are already logged as errors by
                // GetWebResponse.
                Logging.Debug("WebHelper.GetResponse - Request completed without a usable response");
            }
            if (webResponse != null)
            {
                try
                {
                    if (webResponse is HttpWebResponse httpResponse)
                    {
                        var status = httpResponse.StatusCode;
                        Logging.Debug($"WebHelper.GetResponse - Response status: {status}");
                    }
                    // The body is read synchronously, and only the ReadWriteTimeout set on HTTP
                    // requests bounds this read.
                    using var dataStream = webResponse.GetResponseStream();
                    if (dataStream != null)
                    {
                        using var reader = new StreamReader(dataStream);
                        string responseText = reader.ReadToEnd();
                        var len = responseText?.Length ?? 0;
                        Logging.Debug($"WebHelper.GetResponse completed - Response length: {len} characters, ExceptionOccurred: {exceptionOccurred}");
                        return responseText;
                    }
                    else
                    {
                        Logging.Debug("WebHelper.GetResponse - Response stream is null");
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Error(ex);
                    return null;
                }
                finally
                {
                    // Disposing in finally releases the connection on every path, including when
                    // reading throws.
                    webResponse.Dispose();
                }
            }
            Logging.Debug("WebHelper.GetResponse completed - No response available");
            return null;
        }
        public static async Task<string?> GetResponseAsync(WebRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                Logging.Debug("WebHelper.GetResponseAsync - Request is null");
                return null;
            }
            // Cancellation is checked before any work, so an already cancelled token throws
            // instead of starting a request.
            cancellationToken.ThrowIfCancellationRequested();
            Logging.Debug($"WebHelper.GetResponseAsync started - URL: {request.RequestUri}");
            WebResponse? response = null;
            bool requestWasAborted = false;
            try
            {
                // A request with a timeout of 5000 waits up to 5000ms for the response and then up
                // to 5000ms more for the body, because the limit is applied to each phase
                // separately.
                int effectiveTimeoutMilliseconds = GetEffectiveTimeoutMilliseconds(request);
                var responseTask = request.GetResponseAsync();
                // If WaitAsync gives up on this task, it may still fault later; the observer reads
                // that exception so it is not reported as unobserved.
                ObserveFaultedTask(responseTask);
                try
                {
                    // WaitAsync stops waiting on timeout or cancellation but does not stop the
                    // request itself, which is why each of those catch blocks aborts it.
                    response = await responseTask.WaitAsync(TimeSpan.FromMilliseconds(effectiveTimeoutMilliseconds), cancellationToken).ConfigureAwait(false);
                }
                catch (TimeoutException ex)
                {
                    Logging.Debug(ex);
                    Logging.Warning(nameof(WebHelper) + "." + nameof(GetResponseAsync) + $" - Timed out after {effectiveTimeoutMilliseconds}ms for URL: {request.RequestUri}. Aborting request.");
                    AbortRequestIfNeeded();
                    return null;
                }
                catch (OperationCanceledException ex) when (cancellationToken.IsCancellationRequested)
                {
                    Logging.Debug(ex);
                    Logging.Debug(nameof(WebHelper) + "." + nameof(GetResponseAsync) + $" - Request cancellation requested. Aborting request.");
                    AbortRequestIfNeeded();
                    // Rethrowing passes through the outer cancellation handler, which calls
                    // AbortRequestIfNeeded again; the requestWasAborted flag keeps Abort from
                    // running twice.
                    throw;
                }
                catch (WebException webException)
                {
                    Logging.Debug(webException);
                    // Error status responses arrive inside the WebException, so their body is
                    // still read and returned, and the finally block disposes them.
                    response = webException.Response;
                }
                catch (System.Exception ex)
                {
                    Logging.Debug(ex);
                    Logging.Error(ex);
                    return null;
                }
                if (response == null)
                {
                    Logging.Debug("WebHelper.GetResponseAsync completed - No response available");
                    return null;
                }
                if (response is HttpWebResponse httpWebResponse)
                {
                    Logging.Debug($"WebHelper.GetResponseAsync - Response status: {httpWebResponse.StatusCode}");
                }
                using (var dataStream = response.GetResponseStream())
                {
                    if (dataStream == null)
                    {
                        Logging.Debug("WebHelper.GetResponseAsync - Response stream is null");
                        return null;
                    }
                    using (var reader = new StreamReader(dataStream))
                    {
                        // The token goes both to the read and to WaitAsync, so cancellation can
                        // end the wait even if the read does not respond to it.
                        var responseTextTask = reader.ReadToEndAsync(cancellationToken);
                        ObserveFaultedTask(responseTextTask);
                        string responseText;
                        try
                        {
                            responseText = await responseTextTask.WaitAsync(TimeSpan.FromMilliseconds(effectiveTimeoutMilliseconds), cancellationToken).ConfigureAwait(false);
                        }
                        catch (TimeoutException ex)
                        {
                            Logging.Debug(ex);
                            Logging.Warning(nameof(WebHelper) + "." + nameof(GetResponseAsync) + $" - Timed out while reading the response after {effectiveTimeoutMilliseconds}ms for URL: {request.RequestUri}. Aborting request.");
                            AbortRequestIfNeeded();
                            return null;
                        }
                        catch (OperationCanceledException ex) when (cancellationToken.IsCancellationRequested)
                        {
                            Logging.Debug(ex);
                            Logging.Debug(nameof(WebHelper) + "." + nameof(GetResponseAsync) + $" - Response reading cancellation requested. Aborting request.");
                            AbortRequestIfNeeded();
                            throw;
                        }
                        Logging.Debug($"WebHelper.GetResponseAsync completed - Response length: {responseText.Length} characters");
                        return responseText;
                    }
                }
            }
            catch (OperationCanceledException ex) when (cancellationToken.IsCancellationRequested)
            {
                Logging.Debug(ex);
                AbortRequestIfNeeded();
                throw;
            }
            catch (System.Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error(ex);
                return null;
            }
            finally
            {
                // Runs on every exit, including the early returns after a timeout, so a response
                // that was received is always disposed.
                response?.Dispose();
            }

            // Local function shared by all timeout and cancellation paths, capturing request and
            // the flag so the request is aborted at most once per call.
            void AbortRequestIfNeeded()
            {
                if (requestWasAborted)
                {
                    return;
                }
                requestWasAborted = true;
                TryAbortRequest(request, nameof(WebHelper) + "." + nameof(GetResponseAsync));
            }
        }

        /// <summary>
        /// Singular check, useless for multiple calls!
        /// </summary>
        public static bool IsURLReachable(string url)
        {
            Logging.Step();
            var request = CreateWebRequest(url);
            // HEAD asks only for the status line and headers, so no body is transferred.
            request.Method = "HEAD";
            using var response = GetHttpResponse(request, nameof(WebHelper) + "." + nameof(IsURLReachable), out _);
            // Only status 200 counts as reachable; redirects and error codes returned through a
            // WebException give false, and a non-HTTP response has already been disposed and
            // replaced by null.
            return response != null && response.StatusCode == HttpStatusCode.OK;
        }
        /// <summary>
        /// Singular check, useless for multiple calls!
        /// </summary>
        public static bool IsWebServiceReallyReachable()
        {
        	Logging.Step();
            var testURL = "https://status.example/network.txt";
            try
            {
                var request = CreateWebRequest(testURL);
                var result = GetResponse(request);
                // True only when a body arrives and contains the expected marker text; a null body
                // from any failure gives false.
                return result?.Contains("Seems to work :)") ?? false;
            }
            catch (WebException ex)
            {
                Logging.Debug(ex);
                return false;
            }
        }

        /// <summary>
        /// Narrows the response to HttpWebResponse for status checks; any other response type is
        /// disposed here so the caller never has to release it.
        /// </summary>
        private static HttpWebResponse? GetHttpResponse(WebRequest request, string operationName, out bool exceptionOccurred)
        {
            var response = GetWebResponse(request, operationName, out exceptionOccurred);
            if (response == null)
            {
                return null;
            }
            if (response is HttpWebResponse httpResponse)
            {
                return httpResponse;
            }
            response.Dispose();
            return null;
        }

        private static WebResponse? GetWebResponse(WebRequest request, string operationName, out bool exceptionOccurred)
        {
            // Stays false on success and on unexpected exceptions; only a timeout or a
            // WebException sets it.
            exceptionOccurred = false;
            var effectiveTimeoutMilliseconds = GetEffectiveTimeoutMilliseconds(request);
            var responseTask = request.GetResponseAsync();
            ObserveFaultedTask(responseTask);
            try
            {
                // Blocks the calling thread until the response arrives or the timeout passes; no
                // cancellation token is involved on this synchronous path.
                return responseTask.WaitAsync(TimeSpan.FromMilliseconds(effectiveTimeoutMilliseconds)).GetAwaiter().GetResult();
            }
            catch (TimeoutException timeoutException)
            {
                Logging.Debug(timeoutException);
                exceptionOccurred = true;
                Logging.Warning($"{operationName} - Timed out after {effectiveTimeoutMilliseconds}ms for URL: {request.RequestUri}. Aborting request.");
                TryAbortRequest(request, operationName);
                return null;
            }
            catch (WebException webException)
            {
                Logging.Debug(webException);
                exceptionOccurred = true;
                // May be null when the failure happened before any response arrived, such as a DNS
                // or connection error.
                return webException.Response;
            }
            catch (System.Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error(ex);
                return null;
            }
        }
        private static int GetEffectiveTimeoutMilliseconds(WebRequest request)
        {
            // Zero, negative and Timeout.Infinite (-1) all fall back to the default, so a timeout
            // of 0 gives 600ms and a timeout of 5000 stays 5000ms.
            if (request.Timeout <= 0 || request.Timeout == Timeout.Infinite)
            {
                return DefaultTimeoutMilliseconds;
            }
            return request.Timeout;
        }
        private static void TryAbortRequest(WebRequest request, string operationName)
        {
            try
            {
                // Abort can throw depending on the request's state; the failure is only logged so
                // that the timeout or cancellation handling that called it still finishes.
                request.Abort();
            }
            catch (System.Exception ex)
            {
                Logging.Debug(ex);
                Logging.Warning($"{operationName} - Failed to abort request: {ex}");
            }
        }
        private static void ObserveFaultedTask(Task responseTask)
        {
            // OnlyOnFaulted runs the continuation only when the task fails, and reading
            // task.Exception marks that exception as observed; the continuation itself is
            // discarded.
            _ = responseTask.ContinueWith(
                task => task.Exception,
                CancellationToken.None,
                TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously,
                TaskScheduler.Default);
        }
    }
}
