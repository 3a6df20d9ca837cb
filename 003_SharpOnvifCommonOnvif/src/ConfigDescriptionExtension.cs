/*
 * Holds the open-ended extension content of an ONVIF schema type as an array of raw XmlElements,
 * so child elements of any name or namespace are kept and written back through WriteAny. Reading
 * adds each child element to the array one at a time, and a trim step runs once the read ends. A
 * lazily built, cached member table describes the single Any member for code that works from
 * metadata.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class ConfigDescriptionExtension : XmlContract
{
    private System.Xml.XmlElement[] anyField;

    [XmlAnyElement(Order=0)]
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
    protected override string XmlTypeName
    {
        get
        {
            return "ConfigDescriptionExtension";
        }
    }
    protected override string XmlTypeNamespace
    {
        get
        {
            return "http://www.onvif.org/ver10/schema";
        }
    }
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteAny(this.anyField);
    }
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // Every child element is accepted whatever its name or namespace: ReadAnyElement reads it,
        // Append adds it to the array, and returning true marks it consumed, so no element is left
        // unclaimed here.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }
    protected override void EndXmlRead(IXmlReader reader)
    {
        // Runs after all children have been appended, so the array is trimmed once rather than
        // after each element.
        reader.Trim(ref this.anyField);
    }
    public static IReadOnlyList<XmlMember> GetXmlMembers()
    {
        // EnsureInitialized builds the table on the first call and stores it in s_xmlMembers;
        // under a race the builder may run more than once, but only one array is kept and every
        // later call returns it.
        return LazyInitializer.EnsureInitialized(ref ConfigDescriptionExtension.s_xmlMembers, new Func<XmlMember[]>(ConfigDescriptionExtension.BuildXmlMembers));
    }
    public override IReadOnlyList<XmlMember> XmlMembers
    {
        get
        {
            return ConfigDescriptionExtension.GetXmlMembers();
        }
    }
    public override XmlContract CreateXmlInstance()
    {
        return new ConfigDescriptionExtension();
    }
    private static XmlMember[] BuildXmlMembers()
    {
        // One entry for Any; besides its getter and setter it supplies factories for an empty
        // array and for an array of length n.
        return new XmlMember[]
        {
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, (XmlContract o) => ((ConfigDescriptionExtension)o).Any, delegate(XmlContract o, object v)
            {
                ((ConfigDescriptionExtension)o).Any = (System.Xml.XmlElement[])v;
            }, null, null, () => new System.Xml.XmlElement[0], null, (int n) => new System.Xml.XmlElement[n], null, null, null)
        };
    }
    private static XmlMember[] s_xmlMembers;
}
