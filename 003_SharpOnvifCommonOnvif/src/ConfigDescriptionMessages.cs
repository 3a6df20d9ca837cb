/*
 * Extends MessageDescription with one ParentTopic string element in the ONVIF schema namespace.
 * Writing emits the base content first and ParentTopic after it, while reading claims ParentTopic
 * and passes every other element to the base. Its member table is the base table followed by the
 * ParentTopic entry, cached in a field separate from the base class's own cache.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

public class ConfigDescriptionMessages : MessageDescription
{
    private string parentTopicField;

    [XmlElement(Order=0)]
    public string ParentTopic
    {
        get
        {
            return this.parentTopicField;
        }
        set
        {
            this.parentTopicField = value;
        }
    }
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // Base content goes first, so ParentTopic comes after the inherited elements in the
        // output.
        base.WriteXmlContent(writer);
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "ParentTopic", this.parentTopicField);
    }
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Both name and namespace must match; a ParentTopic in another namespace goes to
        // base.ReadXmlElement like any other element.
        if (reader.LocalName == "ParentTopic" && !(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
        {
            this.parentTopicField = reader.ReadElementText();
            return true;
        }
        return base.ReadXmlElement(reader);
    }
    public static new IReadOnlyList<XmlMember> GetXmlMembers()
    {
        return LazyInitializer.EnsureInitialized(ref ConfigDescriptionMessages.s_xmlMembers, new Func<XmlMember[]>(ConfigDescriptionMessages.BuildXmlMembers));
    }
    public override IReadOnlyList<XmlMember> XmlMembers
    {
        get
        {
            return ConfigDescriptionMessages.GetXmlMembers();
        }
    }
    public override XmlContract CreateXmlInstance()
    {
        return new ConfigDescriptionMessages();
    }
    private static XmlMember[] BuildXmlMembers()
    {
        XmlMember[] b = new[]
        {
            new XmlMember("ParentTopic", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "ParentTopic", "http://www.onvif.org/ver10/schema", 0, false, (XmlContract o) => ((ConfigDescriptionMessages)o).ParentTopic, delegate(XmlContract o, object v)
            {
                ((ConfigDescriptionMessages)o).ParentTopic = (string)v;
            }, null, null, null, null, null, null, null, null)
        };
        // Base members come first and ParentTopic after, matching the write order; the result is
        // cached by GetXmlMembers, which hides MessageDescription.GetXmlMembers.
        return XmlMember.Combine(MessageDescription.GetXmlMembers(), b);
    }
    private static XmlMember[] s_xmlMembers;
}
