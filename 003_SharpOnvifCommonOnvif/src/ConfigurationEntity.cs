/*
 * Models the shared part of ONVIF configuration types: a Name element, a UseCount integer element
 * and a token attribute, with XmlInclude listing the derived configuration types. Attributes and
 * element content go through separate overrides: token is written as an unqualified attribute,
 * then Name and UseCount as elements in the schema namespace, in that order. Reading matches each
 * element by local name and then by namespace, and converts the UseCount text to an int. A lazily
 * built, cached table lists the three members with their getters and setters.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

[XmlInclude(typeof(AnalyticsEngine))]
[XmlInclude(typeof(AnalyticsEngineControl))]
[XmlInclude(typeof(AnalyticsEngineInput))]
[XmlInclude(typeof(AudioDecoderConfiguration))]
[XmlInclude(typeof(AudioEncoder2Configuration))]
[XmlInclude(typeof(AudioEncoderConfiguration))]
[XmlInclude(typeof(AudioOutputConfiguration))]
[XmlInclude(typeof(AudioSourceConfiguration))]
[XmlInclude(typeof(MetadataConfiguration))]
[XmlInclude(typeof(MulticastAudioDecoderConfiguration))]
[XmlInclude(typeof(PTZConfiguration))]
[XmlInclude(typeof(VideoAnalyticsConfiguration))]
[XmlInclude(typeof(VideoEncoder2Configuration))]
[XmlInclude(typeof(VideoEncoderConfiguration))]
[XmlInclude(typeof(VideoOutputConfiguration))]
[XmlInclude(typeof(VideoSourceConfiguration))]
[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class ConfigurationEntity : XmlContract
{
    private string nameField;

    /// <summary>
    /// Stays 0 when no UseCount element is read, which is also the default the member table
    /// reports.
    /// </summary>
    private int useCountField;

    private string tokenField;

    [XmlElement(Order=0)]
    public string Name
    {
        get
        {
            return this.nameField;
        }
        set
        {
            this.nameField = value;
        }
    }
    [XmlElement(Order=1)]
    public int UseCount
    {
        get
        {
            return this.useCountField;
        }
        set
        {
            this.useCountField = value;
        }
    }
    [XmlAttribute]
    public string token
    {
        get
        {
            return this.tokenField;
        }
        set
        {
            this.tokenField = value;
        }
    }
    protected override string XmlTypeName
    {
        get
        {
            return "ConfigurationEntity";
        }
    }
    protected override string XmlTypeNamespace
    {
        get
        {
            return "http://www.onvif.org/ver10/schema";
        }
    }
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        // A null namespace writes token as an unqualified attribute, the same form
        // ReadXmlAttribute accepts.
        writer.WriteAttributeString(null, "token", this.tokenField);
    }
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", this.nameField);
        // writer.ToXml turns the int into text before it is written; for example, a UseCount of 3
        // becomes the element text 3.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "UseCount", writer.ToXml(this.useCountField));
    }
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        // Only a token attribute with no namespace is taken; any other attribute, or a token in
        // some namespace, returns false and is left unclaimed here.
        if (reader.LocalName == "token" && string.IsNullOrEmpty(reader.NamespaceUri))
        {
            this.tokenField = reader.AttributeValue;
            return true;
        }
        return false;
    }
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
        case "Name":
            // If the name matched but the namespace did not, the switch breaks and the method
            // returns false.
            if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
            {
                this.nameField = reader.ReadElementText();
                return true;
            }
            break;
        case "UseCount":
            if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
            {
                // The text is parsed with reader.ToInt32; for example, <UseCount>12</UseCount>
                // gives ReadElementText "12" and a useCountField of 12.
                this.useCountField = reader.ToInt32(reader.ReadElementText());
                return true;
            }
            break;
        }
        return false;
    }
    public static IReadOnlyList<XmlMember> GetXmlMembers()
    {
        return LazyInitializer.EnsureInitialized(ref ConfigurationEntity.s_xmlMembers, new Func<XmlMember[]>(ConfigurationEntity.BuildXmlMembers));
    }
    public override IReadOnlyList<XmlMember> XmlMembers
    {
        get
        {
            return ConfigurationEntity.GetXmlMembers();
        }
    }
    public override XmlContract CreateXmlInstance()
    {
        return new ConfigurationEntity();
    }
    private static XmlMember[] BuildXmlMembers()
    {
        // Order values 0 and 1 follow the XmlElement Order of Name and UseCount; token is an
        // attribute and carries no namespace. Only UseCount supplies default factories, both
        // returning 0.
        return new XmlMember[]
        {
            new XmlMember("Name", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Name", "http://www.onvif.org/ver10/schema", 0, false, (XmlContract o) => ((ConfigurationEntity)o).Name, delegate(XmlContract o, object v)
            {
                ((ConfigurationEntity)o).Name = (string)v;
            }, null, null, null, null, null, null, null, null),
            new XmlMember("UseCount", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "UseCount", "http://www.onvif.org/ver10/schema", 1, false, (XmlContract o) => ((ConfigurationEntity)o).UseCount, delegate(XmlContract o, object v)
            {
                ((ConfigurationEntity)o).UseCount = (int)v;
            }, null, null, () => 0, () => 0, null, null, null, null),
            new XmlMember("token", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "token", null, 0, false, (XmlContract o) => ((ConfigurationEntity)o).token, delegate(XmlContract o, object v)
            {
                ((ConfigurationEntity)o).token = (string)v;
            }, null, null, null, null, null, null, null, null)
        };
    }
    private static XmlMember[] s_xmlMembers;
}
