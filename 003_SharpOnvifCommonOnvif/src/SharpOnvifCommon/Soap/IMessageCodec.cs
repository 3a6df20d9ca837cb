using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.IO;

namespace SharpOnvifCommon.Soap;

/// <summary>
/// Wire-format shim for the message layer: writes the SOAP envelope skeleton
/// around headers and a body written through an <see cref="IXmlWriter"/>,
/// and reads the body element of a received envelope into a <see cref="XmlContract"/>.
/// </summary>
public interface IMessageCodec
{
	string ContentType { get; }

	/// <summary>
	/// The prologue namespace declarations come first and the header and body callbacks second. The
	/// finished envelope is returned as a string rather than streamed.
	/// </summary>
	string WriteEnvelope(
		IEnumerable<XmlNamespaceDeclaration> prologue,
		Action<IXmlWriter> writeHeaders,
		Action<IXmlWriter> writeBody);

	/// <summary>
	/// Fills the supplied instance from the body element. The callback maps two strings to a
	/// contract instance for content whose type is only known at read time.
	/// </summary>
	bool ReadEnvelopeBody(Stream stream, XmlContract into, Func<string, string, XmlContract> resolveXmlType);
}
