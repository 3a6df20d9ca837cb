// Stand-in, not part of the program: the few WebDav.Client members the core's WebDAV adapter calls
// (WebDav.Client is not served by NuGet here). Each call is a real WebDAV request over HttpClient.
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Xml.Linq;

namespace WebDav
{
    public class WebDavClientParams
    {
        public Uri? BaseAddress { get; set; }
        public ICredentials? Credentials { get; set; }
        public bool PreAuthenticate { get; set; }
    }

    public class MoveParameters
    {
        public bool Overwrite { get; set; } = true;
    }

    public class WebDavResponse
    {
        public WebDavResponse(int statusCode, string? description = null)
        {
            StatusCode = statusCode;
            Description = description;
        }

        public int StatusCode { get; }
        public string? Description { get; }
        public virtual bool IsSuccessful => StatusCode >= 200 && StatusCode <= 299;
    }

    public class WebDavProperty
    {
        public WebDavProperty(XName name, string value)
        {
            Name = name;
            Value = value;
        }

        public XName Name { get; }
        public string Value { get; }
    }

    public class WebDavResource
    {
        /// <summary>The href as the server sent it.</summary>
        public string Uri { get; init; } = string.Empty;
        public long? ContentLength { get; init; }
        public bool IsCollection { get; init; }
        public IReadOnlyCollection<WebDavProperty> Properties { get; init; } = Array.Empty<WebDavProperty>();
    }

    public class PropfindResponse : WebDavResponse
    {
        public PropfindResponse(int statusCode, IReadOnlyCollection<WebDavResource> resources, string? description = null)
            : base(statusCode, description)
        {
            Resources = resources;
        }

        public IReadOnlyCollection<WebDavResource> Resources { get; }
    }

    public class WebDavStreamResponse : WebDavResponse, IDisposable
    {
        private readonly HttpResponseMessage? _response;

        public WebDavStreamResponse(HttpResponseMessage response, Stream stream)
            : base((int)response.StatusCode, response.ReasonPhrase)
        {
            _response = response;
            Stream = stream;
        }

        public Stream Stream { get; }

        public void Dispose()
        {
            Stream.Dispose();
            _response?.Dispose();
        }
    }

    public class WebDavClient : IDisposable
    {
        private static readonly XNamespace Dav = "DAV:";
        private readonly HttpClient _http;

        public WebDavClient(WebDavClientParams parameters)
        {
            var handler = new HttpClientHandler
            {
                Credentials = parameters.Credentials,
                PreAuthenticate = parameters.PreAuthenticate,
            };
            _http = new HttpClient(handler, disposeHandler: true) { BaseAddress = parameters.BaseAddress };
            if (parameters.PreAuthenticate && parameters.Credentials is NetworkCredential credential)
            {
                // Basic credentials on the first request, without waiting for the 401 challenge.
                string token = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{credential.UserName}:{credential.Password}"));
                _http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", token);
            }
        }

        public async Task<PropfindResponse> Propfind(string requestUri)
        {
            using var request = new HttpRequestMessage(new HttpMethod("PROPFIND"), requestUri);
            request.Headers.Add("Depth", "1");
            request.Content = new StringContent(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><D:propfind xmlns:D=\"DAV:\"><D:allprop/></D:propfind>",
                Encoding.UTF8,
                "application/xml");
            using var response = await _http.SendAsync(request).ConfigureAwait(false);
            int status = (int)response.StatusCode;
            if (!response.IsSuccessStatusCode)
            {
                return new PropfindResponse(status, Array.Empty<WebDavResource>(), response.ReasonPhrase);
            }

            string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            var resources = new List<WebDavResource>();
            foreach (XElement entry in XDocument.Parse(body).Root?.Elements(Dav + "response") ?? Enumerable.Empty<XElement>())
            {
                string href = entry.Element(Dav + "href")?.Value ?? string.Empty;
                // Only the properties of a 200 propstat are the resource's values.
                var properties = entry.Elements(Dav + "propstat")
                    .Where(ps => (ps.Element(Dav + "status")?.Value ?? string.Empty).Contains(" 200"))
                    .SelectMany(ps => ps.Element(Dav + "prop")?.Elements() ?? Enumerable.Empty<XElement>())
                    .ToList();
                string? length = properties.FirstOrDefault(p => p.Name == Dav + "getcontentlength")?.Value;
                bool isCollection = properties.FirstOrDefault(p => p.Name == Dav + "resourcetype")?.Element(Dav + "collection") != null;
                resources.Add(new WebDavResource
                {
                    Uri = href,
                    ContentLength = long.TryParse(length, out long parsed) ? parsed : null,
                    IsCollection = isCollection,
                    Properties = properties.Select(p => new WebDavProperty(p.Name, p.Value)).ToList(),
                });
            }

            return new PropfindResponse(status, resources, response.ReasonPhrase);
        }

        public async Task<WebDavResponse> PutFile(string requestUri, Stream stream, string contentType)
        {
            var content = new StreamContent(stream);
            content.Headers.ContentType = MediaTypeHeaderValue.Parse(contentType);
            using var request = new HttpRequestMessage(HttpMethod.Put, requestUri) { Content = content };
            return await SendAsync(request).ConfigureAwait(false);
        }

        public async Task<WebDavResponse> Mkcol(string requestUri)
        {
            using var request = new HttpRequestMessage(new HttpMethod("MKCOL"), requestUri);
            return await SendAsync(request).ConfigureAwait(false);
        }

        public async Task<WebDavResponse> Delete(string requestUri)
        {
            using var request = new HttpRequestMessage(HttpMethod.Delete, requestUri);
            return await SendAsync(request).ConfigureAwait(false);
        }

        public async Task<WebDavResponse> Move(string sourceUri, string destUri, MoveParameters parameters)
        {
            using var request = new HttpRequestMessage(new HttpMethod("MOVE"), sourceUri);
            Uri destination = new Uri(_http.BaseAddress!, destUri);
            request.Headers.Add("Destination", destination.AbsoluteUri);
            request.Headers.Add("Overwrite", parameters.Overwrite ? "T" : "F");
            return await SendAsync(request).ConfigureAwait(false);
        }

        /// <summary>The response stays open until the returned object is disposed.</summary>
        public async Task<WebDavStreamResponse> GetRawFile(string requestUri)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, requestUri);
            HttpResponseMessage response = await _http.SendAsync(request, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
            Stream stream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
            return new WebDavStreamResponse(response, stream);
        }

        private async Task<WebDavResponse> SendAsync(HttpRequestMessage request)
        {
            using HttpResponseMessage response = await _http.SendAsync(request).ConfigureAwait(false);
            return new WebDavResponse((int)response.StatusCode, response.ReasonPhrase);
        }

        public void Dispose()
        {
            _http.Dispose();
        }
    }
}
