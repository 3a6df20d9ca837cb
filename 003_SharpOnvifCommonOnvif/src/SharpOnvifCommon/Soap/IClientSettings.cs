using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;


namespace SharpOnvifCommon.Soap
{
	/// <summary>
	/// Settings read by the SOAP client for every call.
	/// </summary>
	public interface IClientSettings
	{
		/// <summary>
		/// When null, no authentication is added to requests.
		/// </summary>
		IClientAuthentication? Authentication { get; }

		/// <summary>
		/// Serializes request bodies and deserializes response bodies.
		/// </summary>
		IMessageCodec Codec { get; }

		/// <summary>
		/// The user name and password passed to Authentication when it builds headers or a
		/// transport.
		/// </summary>
		NetworkCredential? Credentials { get; }

		/// <summary>
		/// When true, requests do not send the Expect: 100-continue header.
		/// </summary>
		bool DisableExpect100Continue { get; }

		/// <summary>Optional per-request timeout. When non-zero, it overrides the underlying <see cref="HttpClient.Timeout"/> for each call.</summary>
		TimeSpan Timeout { get; }

		/// <summary>
		/// Extra namespace declarations written on the envelope element. These prefixes can then be
		/// used anywhere in the body.
		/// </summary>
		IEnumerable<SharpOnvifCommon.Xml.XmlNamespaceDeclaration>? EnvelopePrologue { get; }

		/// <summary>
		/// The HTTP client used to send requests.
		/// </summary>
		HttpClient HttpClient { get; }

		/// <summary>
		/// When null, nothing is logged.
		/// </summary>
		ILog? Logger { get; }

		/// <summary>
		/// Upper limit, in bytes, on the size of a response body that will be read.
		/// </summary>
		long MaxResponseContentBytes { get; }

		/// <summary>Innermost message handler supplied when the client is created; used when authentication does not supply its own transport.</summary>
		HttpMessageHandler? Transport { get; }

		/// <summary>
		/// Amount added to the local UTC clock to match the device clock. Timestamps in
		/// time-sensitive headers depend on this value.
		/// </summary>
		TimeSpan UtcNowOffset { get; }
	}
}
