/*
 * Maps an ONVIF schema EQPreset element to and from XML through hand-written read and write
 * overrides of XmlContract. It also keeps a shared member table for metadata-driven access.
 * Writing emits the five scalar children, then each FrequencyDecibelPair, then any extra elements,
 * which is the same sequence as the Order attributes 0 to 6. Reading dispatches each child by
 * local name and namespace: matched children fill fields, and everything else, including a known
 * name in a foreign namespace, is appended to Any. EndXmlRead then passes the two arrays grown
 * during reading to the reader's Trim.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
public class EQPreset : SharpOnvifCommon.Xml.XmlContract {

    /// <summary>
    /// Backing fields are read and written directly by WriteXmlContent and ReadXmlElement, which
    /// bypass the property setters.
    /// </summary>
    private string tokenField;

    private string nameField;

    private bool isDefaultField;

    private string scheduleTokenField;

    private bool isFrequencyDecibelEditableField;

    /// <summary>
    /// Grown one item at a time by reader.Append during reading, one entry per FrequencyDecibelPair
    /// child; while null, writing emits no FrequencyDecibelPair elements.
    /// </summary>
    private FrequencyDecibelPair[] frequencyDecibelPairField;

    /// <summary>
    /// Collects child elements that ReadXmlElement does not match on both local name and schema
    /// namespace; WriteAny writes them back after all known children.
    /// </summary>
    private System.Xml.XmlElement[] anyField;

    /// <summary>
    /// Member table shared by every EQPreset instance; it stays null until GetXmlMembers first
    /// builds it.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string Token {
        get {
            return this.tokenField;
        }
        set {
            this.tokenField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string Name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public bool isDefault {
        get {
            return this.isDefaultField;
        }
        set {
            this.isDefaultField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public string ScheduleToken {
        get {
            return this.scheduleTokenField;
        }
        set {
            this.scheduleTokenField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public bool isFrequencyDecibelEditable {
        get {
            return this.isFrequencyDecibelEditableField;
        }
        set {
            this.isFrequencyDecibelEditableField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("FrequencyDecibelPair", Order=5)]
    public FrequencyDecibelPair[] FrequencyDecibelPair {
        get {
            return this.frequencyDecibelPairField;
        }
        set {
            this.frequencyDecibelPairField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=6)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    /// <summary>
    /// Type name and namespace supplied to the base class; the namespace matches the XmlType
    /// attribute on the class.
    /// </summary>
    protected override string XmlTypeName => "EQPreset";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
    /// <summary>
    /// Writes children in the Order sequence 0 through 6, so reordering these calls changes the
    /// document order of the children. The scalar children are written unconditionally, whatever
    /// their value.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Token", this.tokenField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", this.nameField);
        // Bools are turned into text by writer.ToXml, and ReadXmlElement parses them back with
        // reader.ToBoolean, so the two sides must stay paired.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "isDefault", writer.ToXml(this.isDefaultField));
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "ScheduleToken", this.scheduleTokenField);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "isFrequencyDecibelEditable", writer.ToXml(this.isFrequencyDecibelEditableField));
        // Each array item becomes its own FrequencyDecibelPair element; a null array or an empty
        // one emits none.
        if ((this.frequencyDecibelPairField != null)) {
            for (int i = 0; (i < this.frequencyDecibelPairField.Length); i = (i + 1)) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "FrequencyDecibelPair", this.frequencyDecibelPairField[i], "http://www.onvif.org/ver10/schema", "FrequencyDecibelPair");
            }
        }
        // Extra elements captured on read are written last, after every named child.
        writer.WriteAny(this.anyField);
    }
    /// <summary>
    /// Always returns true, because every child element is consumed, either into a named field or
    /// into Any. A repeated scalar such as Token is simply reassigned, so with two Token children
    /// the last one wins.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
        switch (reader.LocalName) {
            case "Token":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.tokenField = reader.ReadElementText();
                    return true;
                }
                // A known local name in another namespace breaks out of the switch and falls
                // through to the Any capture below. For example, a Name element from a different
                // namespace ends up in Any, not in Name.
                break;
            case "Name":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.nameField = reader.ReadElementText();
                    return true;
                }
                break;
            case "isDefault":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // The element text is parsed by reader.ToBoolean; how text that is not a
                    // boolean is handled depends on that reader.
                    this.isDefaultField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                }
                break;
            case "ScheduleToken":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.scheduleTokenField = reader.ReadElementText();
                    return true;
                }
                break;
            case "isFrequencyDecibelEditable":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    this.isFrequencyDecibelEditableField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                }
                break;
            case "FrequencyDecibelPair":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                    // Each FrequencyDecibelPair child is parsed into a fresh object and appended.
                    // Repeated children therefore accumulate, unlike the scalar fields, which are
                    // overwritten.
                    reader.Append(ref this.frequencyDecibelPairField, reader.ReadElementObject(() => new FrequencyDecibelPair()));
                    return true;
                }
                break;
        }
        // Reached for unmatched names and for matched names in the wrong namespace.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }
    /// <summary>
    /// Runs the reader's Trim on both arrays that ReadXmlElement grows through Append.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.frequencyDecibelPairField);
        reader.Trim(ref this.anyField);
    }
    /// <summary>
    /// LazyInitializer.EnsureInitialized builds the table on the first call and stores it in
    /// s_xmlMembers. If several threads make that first call at once, BuildXmlMembers may run more
    /// than once, but only one array is kept and returned to every caller.
    /// </summary>
    public static IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    /// <summary>
    /// The instance property returns the same shared table as the static method.
    /// </summary>
    public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
    /// <summary>
    /// Creates a blank EQPreset, so code that holds only an XmlContract can make another instance
    /// of the same type.
    /// </summary>
    public override XmlContract CreateXmlInstance() => new EQPreset();
    /// <summary>
    /// Builds one XmlMember per serialized property, with the index argument mirroring each
    /// property's Order attribute from 0 to 6. The accessor lambdas cast the object argument to
    /// EQPreset, so passing another type throws InvalidCastException. Array members also get an
    /// empty-array factory and a sized-array factory such as n =&gt; new FrequencyDecibelPair[n];
    /// FrequencyDecibelPair has an item factory, and Any has none.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => new SharpOnvifCommon.Xml.XmlMember[] {
        new SharpOnvifCommon.Xml.XmlMember("Token", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Token", "http://www.onvif.org/ver10/schema", 0, false,
            o => ((EQPreset)o).Token,
            (o, v) => ((EQPreset)o).Token = (string)v,
            null, null, null, null, null, null, null, null),
        new SharpOnvifCommon.Xml.XmlMember("Name", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Name", "http://www.onvif.org/ver10/schema", 1, false,
            o => ((EQPreset)o).Name,
            (o, v) => ((EQPreset)o).Name = (string)v,
            null, null, null, null, null, null, null, null),
        new SharpOnvifCommon.Xml.XmlMember("isDefault", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "isDefault", "http://www.onvif.org/ver10/schema", 2, false,
            o => ((EQPreset)o).isDefault,
            (o, v) => ((EQPreset)o).isDefault = (bool)v,
            null, null,
            () => false,
            () => false,
            null, null, null, null),
        new SharpOnvifCommon.Xml.XmlMember("ScheduleToken", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "ScheduleToken", "http://www.onvif.org/ver10/schema", 3, true,
            o => ((EQPreset)o).ScheduleToken,
            (o, v) => ((EQPreset)o).ScheduleToken = (string)v,
            null, null, null, null, null, null, null, null),
        new SharpOnvifCommon.Xml.XmlMember("isFrequencyDecibelEditable", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "isFrequencyDecibelEditable", "http://www.onvif.org/ver10/schema", 4, false,
            o => ((EQPreset)o).isFrequencyDecibelEditable,
            (o, v) => ((EQPreset)o).isFrequencyDecibelEditable = (bool)v,
            null, null,
            () => false,
            () => false,
            null, null, null, null),
        new SharpOnvifCommon.Xml.XmlMember("FrequencyDecibelPair", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(FrequencyDecibelPair[]), typeof(FrequencyDecibelPair), SharpOnvifCommon.Xml.XmlValueKind.Contract, true, "FrequencyDecibelPair", "http://www.onvif.org/ver10/schema", 5, true,
            o => ((EQPreset)o).FrequencyDecibelPair,
            (o, v) => ((EQPreset)o).FrequencyDecibelPair = (FrequencyDecibelPair[])v,
            null, null,
            () => new FrequencyDecibelPair[0],
            () => new FrequencyDecibelPair(),
            n => new FrequencyDecibelPair[n],
            null, null, null),
        new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 6, false,
            o => ((EQPreset)o).Any,
            (o, v) => ((EQPreset)o).Any = (System.Xml.XmlElement[])v,
            null, null,
            () => new System.Xml.XmlElement[0],
            null,
            n => new System.Xml.XmlElement[n],
            null, null, null),
    };
}
