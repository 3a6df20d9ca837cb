/*
 * Groups the candidate audio classifications for one detection, with an optional extension and
 * extra attributes. Candidates are written in array order, followed by the extension. Unlike its
 * sibling types, it has no catch-all element array. ReadXmlElement therefore returns false for
 * anything it does not recognise, leaving that element to the caller.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

/// <remarks />
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class AudioClassDescriptor : XmlContract
{
    private AudioClassCandidate[] classCandidateField;

    private AudioClassDescriptorExtension extensionField;

    private XmlAttribute[] anyAttrField;

    /// <remarks />
    [XmlElement("ClassCandidate", Order = 0)]
    public AudioClassCandidate[] ClassCandidate
    {
        get => classCandidateField;
        set => classCandidateField = value;
    }

    /// <remarks />
    [XmlElement(Order = 1)]
    public AudioClassDescriptorExtension Extension
    {
        get => extensionField;
        set => extensionField = value;
    }

    /// <remarks />
    [XmlAnyAttribute]
    public XmlAttribute[] AnyAttr
    {
        get => anyAttrField;
        set => anyAttrField = value;
    }

    protected override string XmlTypeName => "AudioClassDescriptor";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }


    protected override void WriteXmlContent(IXmlWriter writer)
    {
        if (classCandidateField != null)
        {
            for (int index = 0; index < classCandidateField.Length; index++)
            {
                // Each candidate is written under the ClassCandidate name with the
                // AudioClassCandidate type name.
                writer.WriteElement("http://www.onvif.org/ver10/schema", "ClassCandidate", classCandidateField[index], "http://www.onvif.org/ver10/schema", "AudioClassCandidate");
            }
        }

        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "AudioClassDescriptorExtension");
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "ClassCandidate":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    break;
                }

                {
                    // Candidates are appended, so repeated ClassCandidate elements are kept in
                    // document order.
                    reader.Append(ref classCandidateField, reader.ReadElementObject(() => new AudioClassCandidate()));
                    return true;
                }
            case "Extension":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                {
                    break;
                }

                {
                    // A later Extension element overwrites an earlier one.
                    extensionField = reader.ReadElementObject(() => new AudioClassDescriptorExtension());
                    return true;
                }
        }

        // Returning false reports the element as unhandled. Unknown elements, and known names in
        // another namespace, are not stored by this type.
        return false;
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Only the array fields are passed to Trim; Extension is a single object.
        reader.Trim(ref classCandidateField);
        reader.Trim(ref anyAttrField);
    }
}
