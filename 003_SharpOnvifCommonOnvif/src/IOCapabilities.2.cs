/*
 * Describes counts of input connectors and relay outputs in the ver10 schema namespace and maps
 * them to and from XML through the XmlContract hooks. Both counts are optional integers, each
 * paired with a Specified flag that WriteXmlContent checks and ReadXmlElement sets. Extension is a
 * nested IOCapabilitiesExtension. Unlike its extension types, this class keeps no unknown child
 * elements: attributes are collected into AnyAttr, but unrecognised elements are reported back as
 * not handled.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class IOCapabilities : XmlContract
{
    private int inputConnectorsField;
    /// <summary>
    /// Must be true for InputConnectors to be written. An InputConnectors of 0 with the flag false
    /// emits nothing, while 0 with the flag true emits the element.
    /// </summary>
    private bool inputConnectorsFieldSpecified;
    private int relayOutputsField;
    private bool relayOutputsFieldSpecified;
    private IOCapabilitiesExtension extensionField;
    private System.Xml.XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElement(Order = 0)]
    public int InputConnectors
    {
        get
        {
            return inputConnectorsField;
        }
        set
        {
            inputConnectorsField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnore()]
    public bool InputConnectorsSpecified
    {
        get
        {
            return inputConnectorsFieldSpecified;
        }
        set
        {
            inputConnectorsFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 1)]
    public int RelayOutputs
    {
        get
        {
            return relayOutputsField;
        }
        set
        {
            relayOutputsField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnore()]
    public bool RelayOutputsSpecified
    {
        get
        {
            return relayOutputsFieldSpecified;
        }
        set
        {
            relayOutputsFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElement(Order = 2)]
    public IOCapabilitiesExtension Extension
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

    protected override string XmlTypeName => "IOCapabilities";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(anyAttrField);
    }

    protected override void WriteXmlContent(IXmlWriter writer)
    {
        // Each integer element is written only when its flag is set, and writer.ToXml formats it
        // first.
        if (inputConnectorsFieldSpecified)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "InputConnectors", writer.ToXml(inputConnectorsField));
        }

        if (relayOutputsFieldSpecified)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RelayOutputs", writer.ToXml(relayOutputsField));
        }

        // Extension always goes last, after the two counts, matching Order 2.
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "IOCapabilitiesExtension");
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
            case "InputConnectors" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // Reading a count sets its flag as well, so a value that came in as XML is written
                // back out.
                inputConnectorsField = reader.ToInt32(reader.ReadElementText());
                inputConnectorsFieldSpecified = true;
                return true;
            case "RelayOutputs" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                relayOutputsField = reader.ToInt32(reader.ReadElementText());
                relayOutputsFieldSpecified = true;
                return true;
            case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                extensionField = reader.ReadElementObject(() => new IOCapabilitiesExtension());
                return true;
            default:
                // This class has no Any field, so an unrecognised child, or a known name in
                // another namespace, is returned as not handled instead of being stored.
                return false;
        }
    }

    protected override void EndXmlRead(IXmlReader reader)
    {
        // Only AnyAttr grows through Append in this class, so it is the only array passed to Trim.
        reader.Trim(ref anyAttrField);
    }
}
