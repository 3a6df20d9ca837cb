using SharpOnvifCommon.Security;
using SharpOnvifCommon.Xml;
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SharpOnvifCommon.Soap
{
	/// <summary>
	/// Authentication by <see cref="DigestAuthentication"/> schemes: a WS-UsernameToken with a
	/// password digest in the SOAP security header, HTTP digest on the transport, or both.
	/// </summary>
	public sealed class DigestClientAuthentication : IClientAuthentication
	{
		public const string WsseNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
		public const string WsuNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
		public const string PasswordDigestType = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordDigest";
		public const string Base64EncodingType = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary";

		public DigestClientAuthentication(DigestAuthentication schemes)
		{
			Schemes = schemes;
		}

		public DigestAuthentication Schemes { get; }

		public Action<IXmlWriter> CreateSecurityHeader(string action, IClientSettings settings)
		{
			var credentials = settings.Credentials;
			if (!Schemes.HasFlag(DigestAuthentication.WsUsernameToken) || credentials == null)
				return _ => { };

			var nonce = RandomNumberGenerator.GetBytes(16);
			var created = DateTime.UtcNow.Add(settings.UtcNowOffset).ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
			var digest = Convert.ToBase64String(CreatePasswordDigest(nonce, created, credentials.Password));
			return writer =>
			{
				var xml = writer.Xml;
				xml.WriteStartElement("wsse", "Security", WsseNamespace);
				xml.WriteAttributeString("xmlns", "wsu", null, WsuNamespace);
				writer.WriteStartElement(WsseNamespace, "UsernameToken");
				writer.WriteElementString(WsseNamespace, "Username", credentials.UserName);
				writer.WriteStartElement(WsseNamespace, "Password");
				writer.WriteAttributeString(null, "Type", PasswordDigestType);
				writer.WriteText(digest);
				writer.WriteEndElement();
				writer.WriteStartElement(WsseNamespace, "Nonce");
				writer.WriteAttributeString(null, "EncodingType", Base64EncodingType);
				writer.WriteText(Convert.ToBase64String(nonce));
				writer.WriteEndElement();
				writer.WriteElementString(WsuNamespace, "Created", created);
				writer.WriteEndElement();
				xml.WriteEndElement();
			};
		}

		/// <summary>Password digest of the UsernameToken profile: Base64(SHA-1(nonce + created + password)).</summary>
		public static byte[] CreatePasswordDigest(byte[] nonce, string created, string password)
		{
			var text = Encoding.UTF8.GetBytes(created + password);
			var input = new byte[nonce.Length + text.Length];
			Buffer.BlockCopy(nonce, 0, input, 0, nonce.Length);
			Buffer.BlockCopy(text, 0, input, nonce.Length, text.Length);
			return SHA1.HashData(input);
		}

		public HttpMessageHandler? CreateTransport(HttpMessageHandler inner, IClientSettings settings)
		{
			if (!Schemes.HasFlag(DigestAuthentication.HttpDigest) || settings.Credentials == null)
				return null;
			return new HttpDigestHandler(inner, settings.Credentials);
		}

		public bool RequiresOwnTransport(IClientSettings settings)
		{
			return Schemes.HasFlag(DigestAuthentication.HttpDigest);
		}

		/// <summary>
		/// Answers an HTTP 401 Digest challenge (RFC 7616, MD5 or SHA-256, qop=auth) by sending the
		/// request again with an Authorization header.
		/// </summary>
		private sealed class HttpDigestHandler : DelegatingHandler
		{
			private readonly NetworkCredential _credentials;
			private int _nonceCount;

			public HttpDigestHandler(HttpMessageHandler inner, NetworkCredential credentials)
				: base(inner)
			{
				_credentials = credentials;
			}

			protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
			{
				byte[]? content = request.Content == null ? null : await request.Content.ReadAsByteArrayAsync(cancellationToken).ConfigureAwait(false);
				var contentType = request.Content?.Headers.ContentType;
				var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
				if (response.StatusCode != HttpStatusCode.Unauthorized)
					return response;
				var challenge = response.Headers.WwwAuthenticate.FirstOrDefault(h => string.Equals(h.Scheme, "Digest", StringComparison.OrdinalIgnoreCase));
				if (challenge?.Parameter == null)
					return response;

				var retry = new HttpRequestMessage(request.Method, request.RequestUri);
				foreach (var header in request.Headers)
					retry.Headers.TryAddWithoutValidation(header.Key, header.Value);
				if (content != null)
				{
					retry.Content = new ByteArrayContent(content);
					retry.Content.Headers.ContentType = contentType;
				}
				retry.Headers.Authorization = new AuthenticationHeaderValue("Digest", Answer(challenge.Parameter, request.Method.Method, request.RequestUri!.PathAndQuery));
				response.Dispose();
				return await base.SendAsync(retry, cancellationToken).ConfigureAwait(false);
			}

			private string Answer(string challenge, string method, string uri)
			{
				var fields = ParseChallenge(challenge);
				fields.TryGetValue("realm", out var realm);
				fields.TryGetValue("nonce", out var nonce);
				fields.TryGetValue("opaque", out var opaque);
				fields.TryGetValue("qop", out var qopList);
				fields.TryGetValue("algorithm", out var algorithm);
				algorithm ??= "MD5";
				Func<string, string> hash = algorithm.StartsWith("SHA-256", StringComparison.OrdinalIgnoreCase)
					? s => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant()
					: s => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();

				var ha1 = hash($"{_credentials.UserName}:{realm}:{_credentials.Password}");
				var ha2 = hash($"{method}:{uri}");
				var qop = qopList?.Split(',').Select(q => q.Trim()).FirstOrDefault(q => q == "auth");
				var answer = new StringBuilder();
				answer.Append($"username=\"{_credentials.UserName}\", realm=\"{realm}\", nonce=\"{nonce}\", uri=\"{uri}\", algorithm={algorithm}");
				if (qop != null)
				{
					var nc = Interlocked.Increment(ref _nonceCount).ToString("x8", CultureInfo.InvariantCulture);
					var cnonce = Convert.ToHexString(RandomNumberGenerator.GetBytes(8)).ToLowerInvariant();
					answer.Append($", qop={qop}, nc={nc}, cnonce=\"{cnonce}\", response=\"{hash($"{ha1}:{nonce}:{nc}:{cnonce}:{qop}:{ha2}")}\"");
				}
				else
				{
					answer.Append($", response=\"{hash($"{ha1}:{nonce}:{ha2}")}\"");
				}
				if (opaque != null)
					answer.Append($", opaque=\"{opaque}\"");
				return answer.ToString();
			}

			private static System.Collections.Generic.Dictionary<string, string> ParseChallenge(string text)
			{
				var fields = new System.Collections.Generic.Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				var i = 0;
				while (i < text.Length)
				{
					while (i < text.Length && (text[i] == ',' || char.IsWhiteSpace(text[i])))
						i++;
					var eq = text.IndexOf('=', i);
					if (eq < 0)
						break;
					var key = text.Substring(i, eq - i).Trim();
					i = eq + 1;
					string value;
					if (i < text.Length && text[i] == '"')
					{
						var end = text.IndexOf('"', i + 1);
						if (end < 0)
							end = text.Length;
						value = text.Substring(i + 1, end - i - 1);
						i = end + 1;
					}
					else
					{
						var end = text.IndexOf(',', i);
						if (end < 0)
							end = text.Length;
						value = text.Substring(i, end - i).Trim();
						i = end;
					}
					fields[key] = value;
				}
				return fields;
			}
		}
	}
}
