using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SharpOnvifCommon.Soap
{
    /// <summary>
    /// Sends SOAP operations to one endpoint: writes the envelope through the settings' codec and
    /// authentication, posts it with the operation's SOAP action and reads the response body back
    /// into a contract. Transport failures are raised as <see cref="SoapTransportException"/>, SOAP
    /// faults as <see cref="SoapFaultException"/>.
    /// </summary>
    public class SoapClientBase : IDisposable
    {
        private HttpClient? _http;
        private bool _ownsHttp;

        public SoapClientBase(Uri endpoint, IClientSettings settings)
        {
            Endpoint = endpoint;
            Settings = settings;
        }

        public Uri Endpoint { get; }

        public IClientSettings Settings { get; }

        /// <summary>Runs a <see cref="SoapOperation"/> against this client.</summary>
        public Task<XmlContract> InvokeAsync(SoapOperation operation, XmlContract request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return operation.InvokeAsync(this, request, cancellationToken);
        }

        /// <summary>
        /// Sends <paramref name="request"/> as the body element
        /// <paramref name="bodyNamespace"/>:<paramref name="bodyElement"/> and reads the response
        /// body element into a new <typeparamref name="TResponse"/>.
        /// </summary>
        public async Task<TResponse> InvokeAsync<TResponse>(string soapAction, string bodyNamespace, string bodyElement,
            XmlContract request, CancellationToken cancellationToken = default(CancellationToken))
            where TResponse : XmlContract, new()
        {
            var response = new TResponse();
            if (!await SendAsync(soapAction, bodyNamespace, bodyElement, request, response, cancellationToken).ConfigureAwait(false))
                throw new SoapTransportException($"The response to {soapAction} has an empty body.");
            return response;
        }

        /// <summary>Sends a one-way operation; a fault in the answer is still raised.</summary>
        public Task InvokeOneWayAsync(string soapAction, string bodyNamespace, string bodyElement,
            XmlContract request, CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendAsync(soapAction, bodyNamespace, bodyElement, request, null, cancellationToken);
        }

        /// <summary>Creates the instance for an xsi:type found in a response.</summary>
        protected virtual XmlContract ResolveXmlType(string ns, string name)
        {
            return SharpOnvifCommon.Onvif.XmlTypeFactory.Create(ns, name);
        }

        private async Task<bool> SendAsync(string soapAction, string bodyNamespace, string bodyElement,
            XmlContract request, XmlContract? response, CancellationToken cancellationToken)
        {
            var codec = Settings.Codec;
            var securityHeader = Settings.Authentication?.CreateSecurityHeader(soapAction, Settings);
            var envelope = codec.WriteEnvelope(
                Settings.EnvelopePrologue ?? Array.Empty<XmlNamespaceDeclaration>(),
                writer => securityHeader?.Invoke(writer),
                writer =>
                {
                    writer.WriteStartElement(bodyNamespace, bodyElement);
                    if (request != null)
                        writer.WriteContent(request);
                    writer.WriteEndElement();
                });
            Log(l => l.LogDebug($"SOAP {soapAction} -> {Endpoint}: {envelope}"));

            using var message = new HttpRequestMessage(HttpMethod.Post, Endpoint);
            message.Content = new StringContent(envelope, new UTF8Encoding(false));
            var contentType = MediaTypeHeaderValue.Parse(codec.ContentType);
            if (!string.IsNullOrEmpty(soapAction))
                contentType.Parameters.Add(new NameValueHeaderValue("action", "\"" + soapAction + "\""));
            message.Content.Headers.ContentType = contentType;
            if (Settings.DisableExpect100Continue)
                message.Headers.ExpectContinue = false;

            using var timeout = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            if (Settings.Timeout > TimeSpan.Zero)
                timeout.CancelAfter(Settings.Timeout);

            byte[] body;
            HttpResponseMessage answer;
            try
            {
                answer = await Http.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, timeout.Token).ConfigureAwait(false);
                body = await ReadBodyAsync(answer, timeout.Token).ConfigureAwait(false);
            }
            catch (OperationCanceledException ex) when (!cancellationToken.IsCancellationRequested)
            {
                throw new SoapTransportException($"{soapAction} to {Endpoint} timed out.", ex) { TimedOut = true };
            }
            catch (HttpRequestException ex)
            {
                throw new SoapTransportException($"{soapAction} to {Endpoint} failed: {ex.Message}", ex);
            }

            using (answer)
            {
                Log(l => l.LogDebug($"SOAP {soapAction} <- {(int)answer.StatusCode}: {Encoding.UTF8.GetString(body)}"));
                var mediaType = answer.Content.Headers.ContentType?.MediaType ?? string.Empty;
                var isXml = body.Length > 0 && (mediaType.Contains("xml") || mediaType.Length == 0);
                if (!answer.IsSuccessStatusCode && !isXml)
                    throw new SoapTransportException($"{soapAction} to {Endpoint} answered HTTP {(int)answer.StatusCode} {answer.ReasonPhrase}.");

                bool read;
                try
                {
                    read = body.Length > 0 && codec.ReadEnvelopeBody(new MemoryStream(body), response, ResolveXmlType);
                }
                catch (System.Xml.XmlException ex)
                {
                    throw new SoapTransportException($"The response to {soapAction} could not be read: {ex.Message}", ex);
                }
                catch (FormatException ex)
                {
                    throw new SoapTransportException($"The response to {soapAction} could not be read: {ex.Message}", ex);
                }
                if (!answer.IsSuccessStatusCode)
                    throw new SoapTransportException($"{soapAction} to {Endpoint} answered HTTP {(int)answer.StatusCode} {answer.ReasonPhrase}.");
                return read;
            }
        }

        private async Task<byte[]> ReadBodyAsync(HttpResponseMessage answer, CancellationToken cancellationToken)
        {
            var limit = Settings.MaxResponseContentBytes;
            if (limit > 0 && answer.Content.Headers.ContentLength > limit)
                throw new SoapTransportException($"The response of {answer.Content.Headers.ContentLength} bytes exceeds the limit of {limit} bytes.");
            using var stream = await answer.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false);
            using var buffer = new MemoryStream();
            var chunk = new byte[81920];
            int count;
            while ((count = await stream.ReadAsync(chunk, 0, chunk.Length, cancellationToken).ConfigureAwait(false)) > 0)
            {
                buffer.Write(chunk, 0, count);
                if (limit > 0 && buffer.Length > limit)
                    throw new SoapTransportException($"The response exceeds the limit of {limit} bytes.");
            }
            return buffer.ToArray();
        }

        private HttpClient Http
        {
            get
            {
                if (_http != null)
                    return _http;
                var authentication = Settings.Authentication;
                if (authentication != null && authentication.RequiresOwnTransport(Settings))
                {
                    var handler = authentication.CreateTransport(Settings.Transport ?? new SocketsHttpHandler(), Settings);
                    if (handler != null)
                    {
                        _ownsHttp = true;
                        return _http = new HttpClient(handler) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
                    }
                }
                if (Settings.HttpClient != null)
                    return _http = Settings.HttpClient;
                _ownsHttp = true;
                return _http = new HttpClient(Settings.Transport ?? new SocketsHttpHandler());
            }
        }

        private void Log(Action<ILog> write)
        {
            var logger = Settings.Logger;
            if (logger != null && logger.IsDebugEnabled)
                write(logger);
        }

        public void Dispose()
        {
            if (_ownsHttp)
                _http?.Dispose();
            _http = null;
        }
    }
}
