/*
 * Maps the list of audio encoder option entries as a repeated, unwrapped Options element, each
 * holding one AudioEncoderConfigurationOption, plus arbitrary attributes. Reading appends each
 * Options child to the array, and EndXmlRead trims that array together with AnyAttr.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml;
using System.Xml.Serialization;

using SharpOnvifCommon.Xml;


[System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class AudioEncoderConfigurationOptions : XmlContract {

    private AudioEncoderConfigurationOption[] optionsField;

    private XmlAttribute[] anyAttrField;

    [System.Xml.Serialization.XmlElementAttribute("Options", Order=0)]
    public AudioEncoderConfigurationOption[] Options {
        get {
            return this.optionsField;
        }
        set {
            this.optionsField = value;
        }
    }

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName {
        get {
            return "AudioEncoderConfigurationOptions";
        }
    }

    protected override string XmlTypeNamespace {
        get {
            return "http://www.onvif.org/ver10/schema";
        }
    }

    protected override void WriteXmlAttributes(IXmlWriter writer) {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Options are written directly under this element with no wrapper, one per array entry and in
    /// array order; a null array writes nothing.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
        if ((this.optionsField != null)) {
            for (var i = 0; (i < this.optionsField.Length); i = (i + 1)) {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Options", this.optionsField[i], "http://www.onvif.org/ver10/schema", "AudioEncoderConfigurationOption");
            }
        }
    }

    protected override Boolean ReadXmlAttribute(IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    /// <summary>
    /// Only Options elements in the schema namespace are claimed; with no Any array, every other
    /// child is declined by returning false.
    /// </summary>
    protected override Boolean ReadXmlElement(IXmlReader reader) {
        if ((reader.LocalName == "Options")) {
            if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                // Each Options element adds one entry, so three Options children yield a
                // three-entry array in document order.
                reader.Append(ref this.optionsField, reader.ReadElementObject<AudioEncoderConfigurationOption>((() => new AudioEncoderConfigurationOption())));
                return true;
            }
        }
        return false;
    }

    protected override void EndXmlRead(IXmlReader reader) {
        reader.Trim(ref this.optionsField);
        reader.Trim(ref this.anyAttrField);
    }
}
