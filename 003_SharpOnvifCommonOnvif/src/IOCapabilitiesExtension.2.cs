/*
 * Carries optional extra I/O capabilities in the ver10 schema namespace: a flag, a list of command
 * strings and a further nested extension. Unknown child elements hold Order 0, ahead of the known
 * members, so WriteXmlContent emits Any first. On reading, the default case collects unmatched
 * elements wherever they appear. Auxiliary uses a Specified flag, AuxiliaryCommands is a repeated
 * element gathered one entry per occurrence, and EndXmlRead passes all three grown arrays to
 * reader.Trim.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class IOCapabilitiesExtension : XmlContract
{
    private System.Xml.XmlElement[] anyField;
    private bool auxiliaryField;
    private bool auxiliaryFieldSpecified;
    /// <summary>
    /// Holds one array entry per AuxiliaryCommands element; a null array means none are written.
    /// </summary>
    private string[] auxiliaryCommandsField;
    private IOCapabilitiesExtension2 extensionField;
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlAnyElement(Order = 0)]
    public System.Xml.XmlElement[] Any
    {
        get
        {
            return anyField;
        }
        set
        {
            anyField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 1)]
    public bool Auxiliary
    {
        get
        {
            return auxiliaryField;
        }
        set
        {
            auxiliaryField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnore()]
    public bool AuxiliarySpecified
    {
        get
        {
            return auxiliaryFieldSpecified;
        }
        set
        {
            auxiliaryFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElement("AuxiliaryCommands", Order = 2)]
    public string[] AuxiliaryCommands
    {
        get
        {
            return auxiliaryCommandsField;
        }
        set
        {
            auxiliaryCommandsField = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 3)]
    public IOCapabilitiesExtension2 Extension
    {
        get
        {
            return extensionField;
        }
        set
        {
            extensionField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr
    {
        get
        {
            return anyAttrField;
        }
        set
        {
            anyAttrField = value;
        }
    }

    protected override string XmlTypeName => "IOCapabilitiesExtension";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // Unknown elements come first here, matching Order 0, unlike HumanBody and HumanFace where
        // they come last.
        writer.WriteAny(anyField);
        if (auxiliaryFieldSpecified)
        {
            // Written only when auxiliaryFieldSpecified is true; a false Auxiliary value is still
            // written if the flag is set.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Auxiliary", writer.ToXml(auxiliaryField));
        }

        // Worked case: an array of "a" and "b" yields two sibling AuxiliaryCommands elements in
        // array order, and null yields none.
        if (auxiliaryCommandsField != null)
        {
            for (int c = 0; c < auxiliaryCommandsField.Length; c++)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "AuxiliaryCommands", auxiliaryCommandsField[c]);
            }
        }

        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "IOCapabilitiesExtension2");
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Auxiliary" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                auxiliaryField = reader.ToBoolean(reader.ReadElementText());
                auxiliaryFieldSpecified = true;
                return true;
            case "AuxiliaryCommands" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // Each occurrence appends one entry, so three AuxiliaryCommands elements give
                // three entries in document order, rather than the last one replacing the others.
                reader.Append(ref auxiliaryCommandsField, reader.ReadElementText());
                return true;
            case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                extensionField = reader.ReadElementObject(() => new IOCapabilitiesExtension2());
                return true;
            default:
                // An unmatched element read after Auxiliary is still stored in Any, so on the next
                // write it moves to the front.
                reader.Append(ref anyField, reader.ReadAnyElement());
                return true;
        }
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref anyField);
        reader.Trim(ref auxiliaryCommandsField);
        reader.Trim(ref anyAttrField);
    }
}
