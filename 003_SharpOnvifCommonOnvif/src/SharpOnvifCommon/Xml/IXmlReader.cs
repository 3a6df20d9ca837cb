/*
 * Declares the reading side of contract serialization. Generated code checks the current element
 * by namespace and local name, reads text, qualified names or nested contracts, and turns text
 * into typed values through the To* helpers. Arrays are built up through Append and Trim.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Xml;

/// <summary>
/// Reads generated contract instances from XML streams with qualified-name dispatch.
/// The underlying <see cref="XmlReader"/> stays accessible for raw access in the rare
/// generated paths (xs:any, wrapped flattening, text-content bases).
/// </summary>
public interface IXmlReader
{
	XmlReader Xml { get; }

	string LocalName { get; }

	string NamespaceUri { get; }

	string AttributeValue { get; }

	bool IsElement(string ns, string name);

	string ReadElementText();

	XmlQualifiedName ToQualifiedName(string text);

	XmlQualifiedName ReadElementQualifiedName();

	/// <summary>
	/// The factory lets the caller choose which concrete contract gets created and filled. The
	/// constraint keeps the result an XmlContract.
	/// </summary>
	T ReadElementObject<T>(Func<T> create) where T : XmlContract;

	void ReadInto(XmlContract instance);

	bool IsNil();

	/// <summary>
	/// The callback gets no arguments, so it must read each item itself.
	/// </summary>
	void ReadWrappedArray(string itemNamespace, string itemName, Action onItem);

	XmlElement ReadAnyElement();

	XmlAttribute ReadAnyAttribute();

	XmlNode[] ReadAnyTypeElement();

	XmlElement ReadWrappedElement();

	XmlNode CreateTextNode(string text);

	XmlNode ReadAnyNode();

	void Skip();

	bool ToBoolean(string text);

	sbyte ToSByte(string text);

	byte ToByte(string text);

	short ToInt16(string text);

	ushort ToUInt16(string text);

	int ToInt32(string text);

	uint ToUInt32(string text);

	long ToInt64(string text);

	ulong ToUInt64(string text);

	decimal ToDecimal(string text);

	float ToSingle(string text);

	double ToDouble(string text);

	DateTime ToDateTime(string text);

	DateTime ToDate(string text);

	DateTime ToTime(string text);

	byte[] ToByteArray(string text);

	byte[] FromHexString(string text);

	string[] SplitList(string text);

	/// <summary>
	/// The array is passed by reference and may be null, so the caller's variable can be replaced.
	/// The caller must pass a variable, not a property.
	/// </summary>
	void Append<T>(ref T[]? array, T item);

	void Trim<T>(ref T[]? array);
}
