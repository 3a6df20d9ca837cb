/*
 * Carries a single float Speed element in the ONVIF schema namespace for a continuous focus move.
 * On write, writer.ToXml converts the value to text, and on read, reader.ToSingle parses it back.
 * A cached member table exposes Speed with 0 as its default.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class ContinuousFocus : XmlContract
{
    private float speedField;

    [XmlElement(Order=0)]
    public float Speed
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
            return "ContinuousFocus";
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
        // Called on every write with no check, so the Speed element is emitted even when the value
        // is 0.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Speed", writer.ToXml(this.speedField));
    }
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        // An element named Speed in another namespace is not claimed, and the method returns
        // false.
        if (reader.LocalName == "Speed" && !(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
        {
            // For example, the text 0.5 parses to 0.5f; if no Speed element appears, the field
            // keeps its previous value.
            this.speedField = reader.ToSingle(reader.ReadElementText());
            return true;
        }
        return false;
    }
    public static IReadOnlyList<XmlMember> GetXmlMembers()
    {
        return LazyInitializer.EnsureInitialized(ref ContinuousFocus.s_xmlMembers, new Func<XmlMember[]>(ContinuousFocus.BuildXmlMembers));
    }
    public override IReadOnlyList<XmlMember> XmlMembers
    {
        get
        {
            return ContinuousFocus.GetXmlMembers();
        }
    }
    public override XmlContract CreateXmlInstance()
    {
        return new ContinuousFocus();
    }
    private static XmlMember[] BuildXmlMembers()
    {
        // Speed is a primitive element at order 0; both default factories yield 0f, the value a
        // new instance holds.
        return new XmlMember[]
        {
            new XmlMember("Speed", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Speed", "http://www.onvif.org/ver10/schema", 0, false, (XmlContract o) => ((ContinuousFocus)o).Speed, delegate(XmlContract o, object v)
            {
                ((ContinuousFocus)o).Speed = (float)v;
            }, null, null, () => 0f, () => 0f, null, null, null, null)
        };
    }
    private static XmlMember[] s_xmlMembers;
}
