using System;
using System.Collections.Generic;
using System.Xml;

namespace SharpOnvifCommon.Xml;

/// <summary>
/// Streaming writer for generated contract instances. Wraps an <see cref="XmlWriter"/>
/// (exposed as <see cref="Xml"/> for raw access in the handful of generated paths, like
/// xs:any redeclaration, that cannot go through element-level calls) and writes elements,
/// attributes and values by namespace and local name.
/// </summary>
public interface IXmlWriter
{
	XmlWriter Xml { get; }

	void WriteStartElement(string ns, string name);

	void WriteEndElement();

	void WriteElementString(string ns, string name, string value);

	void WriteEmptyElement(string ns, string name);

	/// <summary>
	/// The value and both declared-type parts are nullable, so a null value goes through this call
	/// too.
	/// </summary>
	void WriteElement(string ns, string name, XmlContract? value, string? declaredTypeNamespace, string? declaredTypeName);

	void WriteContent(XmlContract value);

	void WriteNil(string ns, string name);

	void WriteElementQualifiedName(string ns, string name, XmlQualifiedName value);

	/// <summary>
	/// The prefix produced depends on namespaces in scope on the writer at the moment of the call.
	/// </summary>
	string QualifiedNameToString(XmlQualifiedName value);

	void WriteAttributeString(string ns, string name, string value);

	void WriteText(string value);

	void WriteAnyElement(XmlNode? node);

	/// <summary>
	/// This overload and the XmlNode[] overload both accept a null array.
	/// </summary>
	void WriteAny(XmlElement[]? elements);

	void WriteAnyAttributes(XmlAttribute[]? attributes);

	void WriteAnyTypeElement(string ns, string name, object? value);

	void WriteAny(XmlNode[]? nodes);

	string ToXml(bool value);

	string ToXml(sbyte value);

	string ToXml(byte value);

	string ToXml(short value);

	string ToXml(ushort value);

	string ToXml(int value);

	string ToXml(uint value);

	string ToXml(long value);

	string ToXml(ulong value);

	string ToXml(decimal value);

	string ToXml(float value);

	string ToXml(double value);

	string ToXml(DateTime value);

	string ToXml(byte[] value);

	/// <summary>
	/// Date-only and time-only XML forms are also produced from DateTime.
	/// </summary>
	string ToDateString(DateTime value);

	string ToTimeString(DateTime value);

	string ToHexString(byte[] value);

	string JoinList(IEnumerable<string> values);
}
