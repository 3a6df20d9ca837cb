/*
 * Describes the allowed speed for continuous focus as a nested FloatRange element named Speed.
 * Writing hands the FloatRange object to WriteElement together with its schema type name. Reading
 * creates a new FloatRange through a factory and fills it from the element with ReadElementObject.
 * Unlike ContinuousFocus, the value is a contract object rather than a primitive, and the member
 * table marks it that way.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class ContinuousFocusOptions : XmlContract
{
    /// <summary>
    /// Null until a Speed element is read or the property is set.
    /// </summary>
    private FloatRange speedField;

    [XmlElement(Order=0)]
    public FloatRange Speed
    {
        get
        {
            return this.speedField;
        }
        set
        {
            this.speedField = value;
        }
    }
    protected override string XmlTypeName
    {
        get
        {
            return "ContinuousFocusOptions";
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
        // Passes both the element name and the FloatRange type name in the schema namespace, so
        // the nested object is written as a Speed element of type FloatRange.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Speed", this.speedField, "http://www.onvif.org/ver10/schema", "FloatRange");
    }
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        if (reader.LocalName == "Speed" && !(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
        {
            // The factory supplies the instance that ReadElementObject fills, so each Speed
            // element read replaces any earlier value with a new FloatRange.
            this.speedField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
            return true;
        }
        return false;
    }
    public static IReadOnlyList<XmlMember> GetXmlMembers()
    {
        return LazyInitializer.EnsureInitialized(ref ContinuousFocusOptions.s_xmlMembers, new Func<XmlMember[]>(ContinuousFocusOptions.BuildXmlMembers));
    }
    public override IReadOnlyList<XmlMember> XmlMembers
    {
        get
        {
            return ContinuousFocusOptions.GetXmlMembers();
        }
    }
    public override XmlContract CreateXmlInstance()
    {
        return new ContinuousFocusOptions();
    }
    private static XmlMember[] BuildXmlMembers()
    {
        // Marked XmlValueKind.Contract; each call to either default factory returns a new
        // FloatRange rather than a shared one.
        return new XmlMember[]
        {
            new XmlMember("Speed", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "Speed", "http://www.onvif.org/ver10/schema", 0, false, (XmlContract o) => ((ContinuousFocusOptions)o).Speed, delegate(XmlContract o, object v)
            {
                ((ContinuousFocusOptions)o).Speed = (FloatRange)v;
            }, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null)
        };
    }
    private static XmlMember[] s_xmlMembers;
}
