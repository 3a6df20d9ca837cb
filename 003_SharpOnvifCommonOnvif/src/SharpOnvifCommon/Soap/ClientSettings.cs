using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;

namespace SharpOnvifCommon.Soap
{
	/// <summary>
	/// Plain <see cref="IClientSettings"/>: SOAP 1.2 codec, no authentication until one is set, and
	/// a shared HttpClient.
	/// </summary>
	public sealed class ClientSettings : IClientSettings
	{
		private static readonly HttpClient SharedHttpClient = new HttpClient();

		public IClientAuthentication? Authentication { get; set; }

		public IMessageCodec Codec { get; set; } = new Soap12MessageCodec();

		public NetworkCredential? Credentials { get; set; }

		public bool DisableExpect100Continue { get; set; } = true;

		public TimeSpan Timeout { get; set; }

		public IEnumerable<XmlNamespaceDeclaration>? EnvelopePrologue { get; set; }

		public HttpClient HttpClient { get; set; } = SharedHttpClient;

		public ILog? Logger { get; set; }

		public long MaxResponseContentBytes { get; set; } = 16 * 1024 * 1024;

		public HttpMessageHandler? Transport { get; set; }

		public TimeSpan UtcNowOffset { get; set; }
	}
}
