using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace SharpOnvifCommon.Soap;

/// <summary>
/// SOAP 1.2 envelope: writes Envelope/Header/Body around the callbacks and reads the first
/// element of a received Body. A Fault in the Body is raised as <see cref="SoapFaultException"/>.
/// </summary>
public sealed class Soap12MessageCodec : IMessageCodec
{
	public const string EnvelopeNamespace = "http://www.w3.org/2003/05/soap-envelope";

	public string ContentType => "application/soap+xml; charset=utf-8";

	public string WriteEnvelope(
		IEnumerable<XmlNamespaceDeclaration> prologue,
		Action<IXmlWriter> writeHeaders,
		Action<IXmlWriter> writeBody)
	{
		var text = new StringBuilder();
		using (var xml = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
		{
			var writer = new XmlContractWriter(xml);
			xml.WriteStartElement("s", "Envelope", EnvelopeNamespace);
			if (prologue != null)
			{
				foreach (var declaration in prologue)
					xml.WriteAttributeString("xmlns", declaration.Prefix, null, declaration.Namespace);
			}
			xml.WriteStartElement("s", "Header", EnvelopeNamespace);
			writeHeaders?.Invoke(writer);
			xml.WriteEndElement();
			xml.WriteStartElement("s", "Body", EnvelopeNamespace);
			writeBody?.Invoke(writer);
			xml.WriteEndElement();
			xml.WriteEndElement();
		}
		return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + text;
	}

	public bool ReadEnvelopeBody(Stream stream, XmlContract into, Func<string, string, XmlContract> resolveXmlType)
	{
		using var xml = XmlReader.Create(stream, XmlContractReader.Settings);
		var reader = new XmlContractReader(xml, resolveXmlType);
		xml.MoveToContent();
		if (!reader.IsElement(EnvelopeNamespace, "Envelope"))
			throw new SoapTransportException($"The response is not a SOAP 1.2 envelope: <{xml.Name}>.");
		xml.Read();
		while (!xml.EOF && !reader.IsElement(EnvelopeNamespace, "Body"))
		{
			if (xml.NodeType == XmlNodeType.Element)
				xml.Skip();
			else
				xml.Read();
		}
		if (xml.EOF || xml.IsEmptyElement)
			return false;
		xml.Read();
		while (xml.NodeType != XmlNodeType.Element)
		{
			if (xml.NodeType == XmlNodeType.EndElement || xml.EOF)
				return false;
			xml.Read();
		}
		if (reader.IsElement(EnvelopeNamespace, "Fault"))
		{
			var fault = new SharpOnvifCommon.Onvif.Fault();
			reader.ReadInto(fault);
			throw new SoapFaultException(fault);
		}
		if (into == null)
			return false;
		reader.ReadInto(into);
		return true;
	}
}
