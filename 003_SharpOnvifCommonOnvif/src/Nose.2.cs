/*
 * Holds the nose details of a human-face analytics description in the ver20 humanface namespace as
 * four plain strings, plus wildcard arrays for extra content. Values are stored verbatim: the
 * reader keeps element text as-is, the writer puts it back unchanged, and neither parses it or
 * checks it against allowed values. Elements are written in declared order: Length, NoseBridge,
 * NoseWing, NoseEnd, then Any. Reading accepts them in any order and routes anything unrecognised
 * into Any, so each call to ReadXmlElement returns true.
 */
using SharpOnvifCommon.Xml;
using System.Xml;
using System.Xml.Serialization;

#pragma warning disable CS8618
#pragma warning disable CS0169, CS0414, CS0108
namespace SharpOnvifCommon.Onvif;

[XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
public class Nose : XmlContract {
    
    private string lengthField;
    
    private string noseBridgeField;
    
    private string noseWingField;
    
    private string noseEndField;
    
    private System.Xml.XmlElement[] anyField;
    
    private System.Xml.XmlAttribute[] anyAttrField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string Length {
        get {
            return lengthField;
        }
        set {
            lengthField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string NoseBridge {
        get {
            return noseBridgeField;
        }
        set {
            noseBridgeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public string NoseWing {
        get {
            return noseWingField;
        }
        set {
            noseWingField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public string NoseEnd {
        get {
            return noseEndField;
        }
        set {
            noseEndField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
    public System.Xml.XmlElement[] Any {
        get {
            return anyField;
        }
        set {
            anyField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return anyAttrField;
        }
        set {
            anyAttrField = value;
        }
    }

    protected override string XmlTypeName => @"Nose";
    protected override string XmlTypeNamespace => @"http://www.onvif.org/ver20/analytics/humanface";
    protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(anyAttrField);
        }
    /// <summary>
    /// The call order fixes the output order and matches the Order values on the properties.
    /// Reordering these calls changes the emitted XML sequence.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Length",lengthField);
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "NoseBridge",noseBridgeField);
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "NoseWing",noseWingField);
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "NoseEnd",noseEndField);
            writer.WriteAny(anyField);
        }
    protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
    /// <summary>
    /// Each test needs both the local name and the namespace to match, so a NoseWing in another
    /// namespace fails all four and lands in Any. A repeated element overwrites the earlier value,
    /// so the last one read wins.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
            if ((reader.LocalName == "Length") && (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
                lengthField = reader.ReadElementText();
                return true;
            }
            if ((reader.LocalName == "NoseBridge") && (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
                noseBridgeField = reader.ReadElementText();
                return true;
            }
            if ((reader.LocalName == "NoseWing") && (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
                noseWingField = reader.ReadElementText();
                return true;
            }
            if ((reader.LocalName == "NoseEnd") && (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
                noseEndField = reader.ReadElementText();
                return true;
            }
            // This is the fallback for anything not matched above. Append takes the array by ref,
            // so it can replace the array with a new one.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }
    /// <summary>
    /// Runs once reading ends, after the last Append, to finish both wildcard arrays.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }
}
