using System;
using System.Collections.Generic;

namespace SharpOnvifCommon.Xml;

/// <summary>
/// What a contract member stands for on the wire.
/// </summary>
public enum XmlMemberKind
{
	Element,
	Attribute,
	Text,
	AnyElement,
	AnyAttribute,
	Choice,
	ChoiceIdentifier
}

/// <summary>
/// How the value of a contract member is represented in memory.
/// </summary>
public enum XmlValueKind
{
	Primitive,
	Enum,
	Contract,
	Object,
	XmlElement,
	XmlAttribute,
	XmlNode
}

/// <summary>
/// One member of an enum with the text that stands for it in XML.
/// </summary>
public sealed class XmlEnumValue
{
	public XmlEnumValue(Enum value, string xmlName, string memberName)
	{
		Value = value;
		XmlName = xmlName;
		MemberName = memberName;
	}

	public Enum Value { get; }

	public string XmlName { get; }

	public string MemberName { get; }
}

/// <summary>
/// One element that a choice member may hold: its name, namespace and contract type
/// ("##any" for any element).
/// </summary>
public sealed class XmlChoiceOption
{
	public XmlChoiceOption(string name, string ns, Type? type, Func<XmlContract>? create)
	{
		Name = name;
		Namespace = ns;
		Type = type;
		Create = create;
	}

	public string Name { get; }

	public string Namespace { get; }

	public Type? Type { get; }

	public Func<XmlContract>? Create { get; }
}

/// <summary>
/// A namespace prefix declaration written on an element (xmlns:prefix="namespace").
/// </summary>
public sealed class XmlNamespaceDeclaration
{
	public XmlNamespaceDeclaration(string prefix, string ns)
	{
		Prefix = prefix;
		Namespace = ns;
	}

	public string Prefix { get; }

	public string Namespace { get; }
}

/// <summary>
/// Describes one serialized member of a contract: its wire name and kind, its CLR types and
/// accessors for reading and writing the value on an instance.
/// </summary>
public sealed class XmlMember
{
	public XmlMember(
		string name,
		XmlMemberKind kind,
		Type memberType,
		Type itemType,
		XmlValueKind valueKind,
		bool isArray,
		string xmlName,
		string? xmlNamespace,
		int order,
		bool isNullable,
		Func<XmlContract, object?> getter,
		Action<XmlContract, object?> setter,
		Func<XmlContract, bool>? specifiedGetter = null,
		Action<XmlContract, bool>? specifiedSetter = null,
		Func<object?>? createDefault = null,
		Func<object?>? createItem = null,
		Func<int, Array>? createArray = null,
		Func<IReadOnlyList<XmlEnumValue>>? enumValues = null,
		Func<XmlChoiceOption[]>? choiceOptions = null,
		string? choiceIdentifierMember = null)
	{
		Name = name;
		Kind = kind;
		MemberType = memberType;
		ItemType = itemType;
		ValueKind = valueKind;
		IsArray = isArray;
		XmlName = xmlName;
		XmlNamespace = xmlNamespace;
		Order = order;
		IsNullable = isNullable;
		_getter = getter;
		_setter = setter;
		_specifiedGetter = specifiedGetter;
		_specifiedSetter = specifiedSetter;
		_createDefault = createDefault;
		_createItem = createItem;
		_createArray = createArray;
		_enumValues = enumValues;
		_choiceOptions = choiceOptions;
		ChoiceIdentifierMember = choiceIdentifierMember;
	}

	private readonly Func<XmlContract, object?> _getter;
	private readonly Action<XmlContract, object?> _setter;
	private readonly Func<XmlContract, bool>? _specifiedGetter;
	private readonly Action<XmlContract, bool>? _specifiedSetter;
	private readonly Func<object?>? _createDefault;
	private readonly Func<object?>? _createItem;
	private readonly Func<int, Array>? _createArray;
	private readonly Func<IReadOnlyList<XmlEnumValue>>? _enumValues;
	private readonly Func<XmlChoiceOption[]>? _choiceOptions;

	public string Name { get; }

	public XmlMemberKind Kind { get; }

	public Type MemberType { get; }

	public Type ItemType { get; }

	public XmlValueKind ValueKind { get; }

	public bool IsArray { get; }

	public string XmlName { get; }

	public string? XmlNamespace { get; }

	public int Order { get; }

	public bool IsNullable { get; }

	/// <summary>The member that holds the element names of a choice array, if any.</summary>
	public string? ChoiceIdentifierMember { get; }

	/// <summary>True when the member has an XxxSpecified flag.</summary>
	public bool HasSpecified => _specifiedGetter != null;

	public object? GetValue(XmlContract owner) => _getter(owner);

	public void SetValue(XmlContract owner, object? value) => _setter(owner, value);

	/// <summary>Members without a Specified flag always count as specified.</summary>
	public bool IsSpecified(XmlContract owner) => _specifiedGetter == null || _specifiedGetter(owner);

	public void SetSpecified(XmlContract owner, bool value) => _specifiedSetter?.Invoke(owner, value);

	public object? CreateDefault() => _createDefault?.Invoke();

	public object? CreateItem() => _createItem?.Invoke();

	public Array? CreateArray(int length) => _createArray?.Invoke(length);

	public IReadOnlyList<XmlEnumValue> EnumValues => _enumValues?.Invoke() ?? Array.Empty<XmlEnumValue>();

	public XmlChoiceOption[] ChoiceOptions => _choiceOptions?.Invoke() ?? Array.Empty<XmlChoiceOption>();

	/// <summary>The members of a base contract followed by those a derived contract adds.</summary>
	public static XmlMember[] Combine(IReadOnlyList<XmlMember> inherited, IReadOnlyList<XmlMember> own)
	{
		var members = new XmlMember[(inherited?.Count ?? 0) + (own?.Count ?? 0)];
		var i = 0;
		if (inherited != null)
		{
			foreach (var member in inherited)
				members[i++] = member;
		}
		if (own != null)
		{
			foreach (var member in own)
				members[i++] = member;
		}
		return members;
	}

	public override string ToString() => Name;
}
