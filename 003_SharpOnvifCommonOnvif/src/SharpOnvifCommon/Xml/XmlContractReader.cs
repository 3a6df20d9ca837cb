using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace SharpOnvifCommon.Xml;

/// <summary>
/// <see cref="IXmlReader"/> over a System.Xml <see cref="XmlReader"/>. Instances named by
/// xsi:type come from the resolver given to the constructor.
/// </summary>
public sealed class XmlContractReader : IXmlReader
{
	private const string XmlnsNamespace = "http://www.w3.org/2000/xmlns/";

	/// <summary>Reader settings for contract documents: whitespace between elements is dropped.</summary>
	public static XmlReaderSettings Settings { get; } = new XmlReaderSettings
	{
		IgnoreWhitespace = true,
		IgnoreComments = true,
		IgnoreProcessingInstructions = true,
		DtdProcessing = DtdProcessing.Prohibit
	};

	private readonly Func<string, string, XmlContract?>? _resolveXmlType;
	private readonly XmlDocument _document = new XmlDocument();

	public XmlContractReader(XmlReader xml, Func<string, string, XmlContract?>? resolveXmlType = null)
	{
		Xml = xml;
		_resolveXmlType = resolveXmlType;
	}

	public XmlReader Xml { get; }

	public string LocalName => Xml.LocalName;

	public string NamespaceUri => Xml.NamespaceURI;

	public string AttributeValue => Xml.Value;

	public bool IsElement(string ns, string name)
	{
		return Xml.NodeType == XmlNodeType.Element && Xml.LocalName == name && Xml.NamespaceURI == (ns ?? string.Empty);
	}

	public string ReadElementText()
	{
		return Xml.ReadElementContentAsString();
	}

	public XmlQualifiedName ToQualifiedName(string text)
	{
		if (text == null)
			return null;
		text = text.Trim();
		var colon = text.IndexOf(':');
		var prefix = colon < 0 ? string.Empty : text.Substring(0, colon);
		var name = colon < 0 ? text : text.Substring(colon + 1);
		return new XmlQualifiedName(name, Xml.LookupNamespace(prefix) ?? string.Empty);
	}

	public XmlQualifiedName ReadElementQualifiedName()
	{
		// The prefixes in scope are taken before the element is read past.
		var scope = ((IXmlNamespaceResolver)Xml).GetNamespacesInScope(XmlNamespaceScope.All);
		var text = Xml.ReadElementContentAsString().Trim();
		var colon = text.IndexOf(':');
		var prefix = colon < 0 ? string.Empty : text.Substring(0, colon);
		scope.TryGetValue(prefix, out var ns);
		return new XmlQualifiedName(colon < 0 ? text : text.Substring(colon + 1), ns ?? string.Empty);
	}

	public T ReadElementObject<T>(Func<T> create) where T : XmlContract
	{
		if (IsNil())
		{
			Xml.Skip();
			return null;
		}
		T instance = null;
		var xsiType = Xml.GetAttribute("type", XmlContractWriter.XsiNamespace);
		if (xsiType != null && _resolveXmlType != null)
		{
			var typeName = ToQualifiedName(xsiType);
			instance = _resolveXmlType(typeName.Namespace, typeName.Name) as T;
		}
		instance ??= create();
		ReadInto(instance);
		return instance;
	}

	public void ReadInto(XmlContract instance)
	{
		Xml.MoveToContent();
		var isEmpty = Xml.IsEmptyElement;
		if (Xml.MoveToFirstAttribute())
		{
			do
			{
				if (Xml.NamespaceURI == XmlnsNamespace)
					continue;
				if (Xml.NamespaceURI == XmlContractWriter.XsiNamespace && (Xml.LocalName == "type" || Xml.LocalName == "nil"))
					continue;
				instance.ReadXmlAttributeCore(this);
			}
			while (Xml.MoveToNextAttribute());
			Xml.MoveToElement();
		}

		Xml.Read();
		if (isEmpty)
		{
			instance.EndXmlReadCore(this);
			return;
		}

		StringBuilder text = null;
		while (true)
		{
			switch (Xml.NodeType)
			{
				case XmlNodeType.Element:
					if (text != null)
						instance.ReadXmlTextCore(this, text.ToString());
					text = null;
					if (!instance.ReadXmlElementCore(this))
						Xml.Skip();
					continue;
				case XmlNodeType.Text:
				case XmlNodeType.CDATA:
				case XmlNodeType.SignificantWhitespace:
					(text ??= new StringBuilder()).Append(Xml.Value);
					Xml.Read();
					continue;
				case XmlNodeType.EndElement:
					Xml.Read();
					break;
				case XmlNodeType.None:
					throw new XmlException("Unexpected end of document.");
				default:
					Xml.Read();
					continue;
			}
			break;
		}

		if (text != null)
			instance.ReadXmlTextCore(this, text.ToString());
		instance.EndXmlReadCore(this);
	}

	public bool IsNil()
	{
		var nil = Xml.GetAttribute("nil", XmlContractWriter.XsiNamespace);
		return nil != null && XmlConvert.ToBoolean(nil.Trim());
	}

	public void ReadWrappedArray(string itemNamespace, string itemName, Action onItem)
	{
		if (Xml.IsEmptyElement)
		{
			Xml.Read();
			return;
		}
		Xml.Read();
		while (true)
		{
			switch (Xml.NodeType)
			{
				case XmlNodeType.Element:
					if (IsElement(itemNamespace, itemName))
						onItem();
					else
						Xml.Skip();
					continue;
				case XmlNodeType.EndElement:
					Xml.Read();
					return;
				case XmlNodeType.None:
					throw new XmlException("Unexpected end of document.");
				default:
					Xml.Read();
					continue;
			}
		}
	}

	public XmlElement ReadAnyElement()
	{
		return (XmlElement)_document.ReadNode(Xml);
	}

	public XmlAttribute ReadAnyAttribute()
	{
		var attribute = _document.CreateAttribute(Xml.Prefix, Xml.LocalName, Xml.NamespaceURI);
		attribute.Value = Xml.Value;
		return attribute;
	}

	public XmlNode[] ReadAnyTypeElement()
	{
		var element = (XmlElement)_document.ReadNode(Xml);
		var nodes = new List<XmlNode>();
		foreach (XmlAttribute attribute in element.Attributes)
		{
			if (attribute.NamespaceURI != XmlnsNamespace)
				nodes.Add(attribute);
		}
		foreach (XmlNode child in element.ChildNodes)
			nodes.Add(child);
		return nodes.ToArray();
	}

	public XmlElement ReadWrappedElement()
	{
		var wrapper = (XmlElement)_document.ReadNode(Xml);
		foreach (XmlNode child in wrapper.ChildNodes)
		{
			if (child is XmlElement element)
				return element;
		}
		return null;
	}

	public XmlNode CreateTextNode(string text)
	{
		return _document.CreateTextNode(text);
	}

	public XmlNode ReadAnyNode()
	{
		return _document.ReadNode(Xml);
	}

	public void Skip()
	{
		Xml.Skip();
	}

	public bool ToBoolean(string text) => XmlConvert.ToBoolean(text.Trim());

	public sbyte ToSByte(string text) => XmlConvert.ToSByte(text);

	public byte ToByte(string text) => XmlConvert.ToByte(text);

	public short ToInt16(string text) => XmlConvert.ToInt16(text);

	public ushort ToUInt16(string text) => XmlConvert.ToUInt16(text);

	public int ToInt32(string text) => XmlConvert.ToInt32(text);

	public uint ToUInt32(string text) => XmlConvert.ToUInt32(text);

	public long ToInt64(string text) => XmlConvert.ToInt64(text);

	public ulong ToUInt64(string text) => XmlConvert.ToUInt64(text);

	public decimal ToDecimal(string text) => XmlConvert.ToDecimal(text);

	public float ToSingle(string text) => XmlConvert.ToSingle(text);

	public double ToDouble(string text) => XmlConvert.ToDouble(text);

	public DateTime ToDateTime(string text) => XmlConvert.ToDateTime(text.Trim(), XmlDateTimeSerializationMode.RoundtripKind);

	public DateTime ToDate(string text) => DateTime.ParseExact(text.Trim(), new[] { "yyyy-MM-dd", "yyyy-MM-ddK" }, CultureInfo.InvariantCulture, DateTimeStyles.None);

	public DateTime ToTime(string text) => DateTime.ParseExact(text.Trim(), new[] { "HH:mm:ss", "HH:mm:ss.FFFFFFF", "HH:mm:ssK", "HH:mm:ss.FFFFFFFK" }, CultureInfo.InvariantCulture, DateTimeStyles.None);

	public byte[] ToByteArray(string text) => Convert.FromBase64String(text.Trim());

	public byte[] FromHexString(string text) => Convert.FromHexString(text.Trim());

	public string[] SplitList(string text) => text == null ? Array.Empty<string>() : text.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

	public void Append<T>(ref T[]? array, T item)
	{
		// Each call makes an array one longer, so the array is always exactly as long as its items.
		if (array == null)
		{
			array = new[] { item };
			return;
		}
		Array.Resize(ref array, array.Length + 1);
		array[array.Length - 1] = item;
	}

	public void Trim<T>(ref T[]? array)
	{
		// Append keeps arrays at their exact length, so there is nothing to cut.
	}
}
