using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace SharpOnvifCommon.Xml;

/// <summary>
/// Base of every generated contract. A contract writes and reads itself through the overridable
/// members below; <see cref="IXmlWriter"/> and <see cref="IXmlReader"/> drive them element by
/// element.
/// </summary>
public abstract class XmlContract
{
	/// <summary>The schema type name, written as xsi:type when the declared type differs.</summary>
	protected virtual string XmlTypeName => GetType().Name;

	protected virtual string XmlTypeNamespace => string.Empty;

	/// <summary>Member table of the contract; contracts without one return an empty list.</summary>
	public virtual IReadOnlyList<XmlMember> XmlMembers => Array.Empty<XmlMember>();

	/// <summary>A new, empty instance of the same contract.</summary>
	public virtual XmlContract CreateXmlInstance() => (XmlContract)Activator.CreateInstance(GetType())!;

	protected virtual void WriteXmlAttributes(IXmlWriter writer)
	{
	}

	protected virtual void WriteXmlContent(IXmlWriter writer)
	{
	}

	/// <summary>Called once per attribute; returns false when the attribute is not taken.</summary>
	protected virtual bool ReadXmlAttribute(IXmlReader reader) => false;

	/// <summary>
	/// Called with the reader on a child element; returns true when the element was consumed,
	/// false to have it skipped.
	/// </summary>
	protected virtual bool ReadXmlElement(IXmlReader reader) => false;

	/// <summary>Called with the text content of the element, if it has any.</summary>
	protected virtual void ReadXmlText(IXmlReader reader, string text)
	{
	}

	/// <summary>Called after the element has been read completely.</summary>
	protected virtual void EndXmlRead(IXmlReader reader)
	{
	}

	internal string GetXmlTypeName() => XmlTypeName;

	internal string GetXmlTypeNamespace() => XmlTypeNamespace ?? string.Empty;

	internal void WriteXmlBody(IXmlWriter writer)
	{
		WriteXmlAttributes(writer);
		WriteXmlContent(writer);
	}

	internal bool ReadXmlAttributeCore(IXmlReader reader) => ReadXmlAttribute(reader);

	internal bool ReadXmlElementCore(IXmlReader reader) => ReadXmlElement(reader);

	internal void ReadXmlTextCore(IXmlReader reader, string text) => ReadXmlText(reader, text);

	internal void EndXmlReadCore(IXmlReader reader) => EndXmlRead(reader);

	/// <summary>Writes this object as the element <paramref name="ns"/>:<paramref name="name"/>.</summary>
	public void WriteXml(IXmlWriter writer, string ns, string name)
	{
		writer.WriteElement(ns, name, this, null, null);
	}

	/// <summary>Reads this object from the element the reader stands on.</summary>
	public void ReadXml(IXmlReader reader)
	{
		reader.ReadInto(this);
	}

	/// <summary>Writes this object as a whole XML document with the given root element.</summary>
	public string ToXmlString(string ns, string name)
	{
		var text = new StringBuilder();
		using (var xml = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
		{
			WriteXml(new XmlContractWriter(xml), ns, name);
		}
		return text.ToString();
	}

	/// <summary>
	/// Reads a whole XML document into a new <typeparamref name="T"/>; <paramref name="resolveXmlType"/>
	/// creates the instances named by xsi:type.
	/// </summary>
	public static T FromXmlString<T>(string xml, Func<string, string, XmlContract?>? resolveXmlType = null)
		where T : XmlContract, new()
	{
		using var reader = XmlReader.Create(new StringReader(xml), XmlContractReader.Settings);
		reader.MoveToContent();
		var result = new T();
		new XmlContractReader(reader, resolveXmlType).ReadInto(result);
		return result;
	}
}
