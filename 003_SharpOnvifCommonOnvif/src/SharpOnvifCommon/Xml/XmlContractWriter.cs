using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace SharpOnvifCommon.Xml;

/// <summary>
/// <see cref="IXmlWriter"/> over a System.Xml <see cref="XmlWriter"/>.
/// </summary>
public sealed class XmlContractWriter : IXmlWriter
{
	internal const string XsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";
	private const string XmlnsNamespace = "http://www.w3.org/2000/xmlns/";

	private int _prefixCount;

	public XmlContractWriter(XmlWriter xml)
	{
		Xml = xml;
	}

	public XmlWriter Xml { get; }

	public void WriteStartElement(string ns, string name)
	{
		Xml.WriteStartElement(name, ns ?? string.Empty);
	}

	public void WriteEndElement()
	{
		Xml.WriteEndElement();
	}

	public void WriteElementString(string ns, string name, string value)
	{
		if (value == null)
			return;
		Xml.WriteElementString(name, ns ?? string.Empty, value);
	}

	public void WriteEmptyElement(string ns, string name)
	{
		WriteStartElement(ns, name);
		Xml.WriteEndElement();
	}

	public void WriteElement(string ns, string name, XmlContract? value, string? declaredTypeNamespace, string? declaredTypeName)
	{
		if (value == null)
			return;
		WriteStartElement(ns, name);
		if (declaredTypeName != null
			&& (value.GetXmlTypeName() != declaredTypeName || value.GetXmlTypeNamespace() != (declaredTypeNamespace ?? string.Empty)))
		{
			WriteXsiType(value);
		}
		value.WriteXmlBody(this);
		Xml.WriteEndElement();
	}

	public void WriteContent(XmlContract value)
	{
		value?.WriteXmlBody(this);
	}

	public void WriteNil(string ns, string name)
	{
		WriteStartElement(ns, name);
		Xml.WriteAttributeString("xsi", "nil", XsiNamespace, "true");
		Xml.WriteEndElement();
	}

	public void WriteElementQualifiedName(string ns, string name, XmlQualifiedName value)
	{
		if (value == null)
			return;
		WriteStartElement(ns, name);
		Xml.WriteString(QualifiedNameToString(value));
		Xml.WriteEndElement();
	}

	public string QualifiedNameToString(XmlQualifiedName value)
	{
		if (value == null)
			return null;
		if (string.IsNullOrEmpty(value.Namespace))
			return value.Name;
		var prefix = Xml.LookupPrefix(value.Namespace);
		if (prefix == null)
		{
			// Declared on the element now open, so this only works before its content is written.
			prefix = "q" + (++_prefixCount).ToString(CultureInfo.InvariantCulture);
			Xml.WriteAttributeString("xmlns", prefix, XmlnsNamespace, value.Namespace);
		}
		return prefix.Length == 0 ? value.Name : prefix + ":" + value.Name;
	}

	public void WriteAttributeString(string ns, string name, string value)
	{
		if (value == null)
			return;
		if (string.IsNullOrEmpty(ns))
			Xml.WriteAttributeString(name, value);
		else
			Xml.WriteAttributeString(name, ns, value);
	}

	public void WriteText(string value)
	{
		if (value != null)
			Xml.WriteString(value);
	}

	public void WriteAnyElement(XmlNode? node)
	{
		node?.WriteTo(Xml);
	}

	public void WriteAny(XmlElement[]? elements)
	{
		if (elements == null)
			return;
		foreach (var element in elements)
			element?.WriteTo(Xml);
	}

	public void WriteAnyAttributes(XmlAttribute[]? attributes)
	{
		if (attributes == null)
			return;
		foreach (var attribute in attributes)
		{
			if (attribute != null)
				Xml.WriteAttributeString(attribute.Prefix, attribute.LocalName, attribute.NamespaceURI, attribute.Value);
		}
	}

	public void WriteAnyTypeElement(string ns, string name, object? value)
	{
		if (value == null)
			return;
		WriteStartElement(ns, name);
		switch (value)
		{
			case XmlNode[] nodes:
				foreach (var node in nodes)
				{
					if (node is XmlAttribute attribute)
						Xml.WriteAttributeString(attribute.Prefix, attribute.LocalName, attribute.NamespaceURI, attribute.Value);
				}
				foreach (var node in nodes)
				{
					if (node != null && node is not XmlAttribute)
						node.WriteTo(Xml);
				}
				break;
			case XmlNode node:
				node.WriteTo(Xml);
				break;
			case XmlContract contract:
				WriteXsiType(contract);
				contract.WriteXmlBody(this);
				break;
			case IFormattable formattable:
				Xml.WriteString(formattable.ToString(null, CultureInfo.InvariantCulture));
				break;
			default:
				Xml.WriteString(value.ToString());
				break;
		}
		Xml.WriteEndElement();
	}

	public void WriteAny(XmlNode[]? nodes)
	{
		if (nodes == null)
			return;
		foreach (var node in nodes)
			node?.WriteTo(Xml);
	}

	private void WriteXsiType(XmlContract value)
	{
		var name = value.GetXmlTypeName();
		var typeNamespace = value.GetXmlTypeNamespace();
		var prefix = typeNamespace.Length == 0 ? string.Empty : Xml.LookupPrefix(typeNamespace);
		if (prefix == null)
		{
			prefix = "q" + (++_prefixCount).ToString(CultureInfo.InvariantCulture);
			Xml.WriteAttributeString("xmlns", prefix, XmlnsNamespace, typeNamespace);
		}
		Xml.WriteAttributeString("xsi", "type", XsiNamespace, prefix.Length == 0 ? name : prefix + ":" + name);
	}

	public string ToXml(bool value) => XmlConvert.ToString(value);

	public string ToXml(sbyte value) => XmlConvert.ToString(value);

	public string ToXml(byte value) => XmlConvert.ToString(value);

	public string ToXml(short value) => XmlConvert.ToString(value);

	public string ToXml(ushort value) => XmlConvert.ToString(value);

	public string ToXml(int value) => XmlConvert.ToString(value);

	public string ToXml(uint value) => XmlConvert.ToString(value);

	public string ToXml(long value) => XmlConvert.ToString(value);

	public string ToXml(ulong value) => XmlConvert.ToString(value);

	public string ToXml(decimal value) => XmlConvert.ToString(value);

	public string ToXml(float value) => XmlConvert.ToString(value);

	public string ToXml(double value) => XmlConvert.ToString(value);

	public string ToXml(DateTime value) => XmlConvert.ToString(value, XmlDateTimeSerializationMode.RoundtripKind);

	public string ToXml(byte[] value) => value == null ? null : Convert.ToBase64String(value);

	public string ToDateString(DateTime value) => value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

	public string ToTimeString(DateTime value) => value.ToString("HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);

	public string ToHexString(byte[] value) => value == null ? null : Convert.ToHexString(value);

	public string JoinList(IEnumerable<string> values) => values == null ? null : string.Join(" ", values);
}
