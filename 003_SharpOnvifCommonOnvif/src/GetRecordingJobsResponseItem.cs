/*
 * Maps one recording job entry, a token string and a RecordingJobConfiguration child, to and from
 * XML elements in the ONVIF schema namespace. Writing emits JobToken, then JobConfiguration, then
 * any preserved extra elements, matching the Order values 0, 1 and 2 on the properties. Reading
 * matches the two known children by local name and exact namespace, stores every other element in
 * Any and every attribute in AnyAttr, and passes both arrays to reader.Trim when reading ends. A
 * lazily built static member table describes the same properties for table-driven code.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class GetRecordingJobsResponseItem : SharpOnvifCommon.Xml.XmlContract
{

    /// <summary>
    /// Filled from a JobToken element in the schema namespace; if such an element appears twice,
    /// the second overwrites the first.
    /// </summary>
    private string jobTokenField;

    /// <summary>
    /// Replaced by whatever ReadElementObject returns when given a factory for a new
    /// RecordingJobConfiguration.
    /// </summary>
    private RecordingJobConfiguration jobConfigurationField;

    private System.Xml.XmlElement[] anyField;

    /// <summary>
    /// The type has no attributes of its own, so every attribute read lands here.
    /// </summary>
    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string JobToken
    {
        get
        {
            return this.jobTokenField;
        }
        set
        {
            this.jobTokenField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public RecordingJobConfiguration JobConfiguration
    {
        get
        {
            return this.jobConfigurationField;
        }
        set
        {
            this.jobConfigurationField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
    public System.Xml.XmlElement[] Any
    {
        get
        {
            return this.anyField;
        }
        set
        {
            this.anyField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr
    {
        get
        {
            return this.anyAttrField;
        }
        set
        {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName { get { return "GetRecordingJobsResponseItem"; } }
    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        // With no known attributes, only the preserved extras are written.
        writer.WriteAnyAttributes(anyAttrField);
    }

    /// <summary>
    /// Element order here follows the Order values, so reordering these calls changes the output
    /// order. The trailing type name and namespace identify RecordingJobConfiguration as the
    /// declared type of the child.
    /// </summary>
    protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "JobToken", jobTokenField);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "JobConfiguration", jobConfigurationField, "http://www.onvif.org/ver10/schema", "RecordingJobConfiguration");
        writer.WriteAny(anyField);
    }

    protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Every attribute is appended to AnyAttr, and true marks it consumed.
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "JobToken":
                // The namespace must match exactly, so a JobToken in another or empty namespace
                // breaks out of the switch and lands in Any.
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    this.jobTokenField = reader.ReadElementText();
                    return true;
                }

                break;
            case "JobConfiguration":
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                    // The factory supplies the object that the reader returns for this child.
                    this.jobConfigurationField = reader.ReadElementObject(() => new RecordingJobConfiguration());
                    return true;
                }

                break;
        }

        // Reached for unknown local names and for known names in a foreign namespace.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
    {
        // Both arrays are passed by ref, so reader.Trim may replace them after all elements and
        // attributes are read.
        reader.Trim(ref anyField);
        reader.Trim(ref anyAttrField);
    }

    /// <summary>
    /// Shared cache, null until GetXmlMembers first runs.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

    public static IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
    {
        // Once set, the table is returned directly; a race may run BuildXmlMembers twice, but
        // EnsureInitialized stores one array.
        return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }

    public override IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers { get { return GetXmlMembers(); } }

    public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
    {
        // The new instance has a null token, a null configuration and null extra arrays.
        return new GetRecordingJobsResponseItem();
    }

    /// <summary>
    /// Entries follow declaration order, and the integer after each namespace argument (0, 1, 2 for
    /// the elements) matches the property Order values. JobToken supplies no factories,
    /// JobConfiguration supplies two that create a new RecordingJobConfiguration, and the arrays
    /// supply empty-array and sized-array factories.
    /// </summary>
    private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
    {
        return new SharpOnvifCommon.Xml.XmlMember[]
        {
            new SharpOnvifCommon.Xml.XmlMember("JobToken", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "JobToken", "http://www.onvif.org/ver10/schema", 0, false, o => ((GetRecordingJobsResponseItem)o).JobToken, (o, v) => ((GetRecordingJobsResponseItem)o).JobToken = (string)v, null, null, null, null, null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("JobConfiguration", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(RecordingJobConfiguration), typeof(RecordingJobConfiguration), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "JobConfiguration", "http://www.onvif.org/ver10/schema", 1, false, o => ((GetRecordingJobsResponseItem)o).JobConfiguration, (o, v) => ((GetRecordingJobsResponseItem)o).JobConfiguration = (RecordingJobConfiguration)v, null, null, (System.Func<object>)(() => new RecordingJobConfiguration()), (System.Func<object>)(() => new RecordingJobConfiguration()), null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]), typeof(global::System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 2, false, o => ((GetRecordingJobsResponseItem)o).Any, (o, v) => ((GetRecordingJobsResponseItem)o).Any = (global::System.Xml.XmlElement[])v, null, null, (System.Func<object>)(() => new global::System.Xml.XmlElement[] { }), null, (System.Func<int, Array>)(n => new global::System.Xml.XmlElement[n]), null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((GetRecordingJobsResponseItem)o).AnyAttr, (o, v) => ((GetRecordingJobsResponseItem)o).AnyAttr = (global::System.Xml.XmlAttribute[])v, null, null, (System.Func<object>)(() => new global::System.Xml.XmlAttribute[] { }), null, (System.Func<int, Array>)(n => new global::System.Xml.XmlAttribute[n]), null, null, null),
        };
    }
}
