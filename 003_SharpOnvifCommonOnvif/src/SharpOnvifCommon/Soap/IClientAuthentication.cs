using System;


namespace SharpOnvifCommon.Soap
{
	/// <summary>
	/// Adds authentication to outgoing SOAP calls in two ways: as a header inside the message, or
	/// as a wrapper around the HTTP transport.
	/// </summary>
	public interface IClientAuthentication
	{
		/// <summary>
		/// Returns a callback that writes the security header for the given SOAP action into the
		/// envelope.
		/// </summary>
		Action< SharpOnvifCommon.Xml.IXmlWriter > CreateSecurityHeader(
			string action,
			IClientSettings settings
		);

		/// <summary>Lets authentication provide its own HttpMessageHandler that wraps <paramref name="inner"/>.</summary>
		System.Net.Http.HttpMessageHandler? CreateTransport(
			System.Net.Http.HttpMessageHandler inner,
			IClientSettings settings
		);

		/// <summary>True when <see cref="CreateTransport"/> returns a handler the client must not replace.</summary>
		bool RequiresOwnTransport( IClientSettings settings );
	}
}
