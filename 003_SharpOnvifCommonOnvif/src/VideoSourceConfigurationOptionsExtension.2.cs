/*
 * Holds rotation options and a next-level extension for video source configuration options,
 * together with retained unknown elements. Reading claims Rotate and Extension in the schema
 * namespace and appends every other child to anyField, which EndXmlRead passes to Trim. Writing
 * puts the retained elements first, ahead of Rotate and Extension, following Any's Order value of
 * 0.
 */
using System.Xml;

namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;


/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class VideoSourceConfigurationOptionsExtension : Xml.XmlContract {

    private System.Xml.XmlElement[] anyField;

    private RotateOptions rotateField;

    private VideoSourceConfigurationOptionsExtension2 extensionField;

    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public RotateOptions Rotate {
        get {
            return this.rotateField;
        }
        set {
            this.rotateField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public VideoSourceConfigurationOptionsExtension2 Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }

    #region IXmlSerializable

    protected override string XmlTypeName => "VideoSourceConfigurationOptionsExtension";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(Xml.IXmlWriter writer)
    {
        // Because Any is written first, an unknown element that followed Rotate in the input is
        // written before it on output.
        writer.WriteAny(anyField);
        writer.WriteElement(XmlTypeNamespace, "Rotate", this.rotateField, XmlTypeNamespace, "RotateOptions");
        writer.WriteElement(XmlTypeNamespace, "Extension", this.extensionField, XmlTypeNamespace, "VideoSourceConfigurationOptionsExtension2");
    }

    protected override bool ReadXmlElement(Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Rotate" when reader.NamespaceUri == XmlTypeNamespace:
                // Read into RotateOptions, not the Rotate type used by
                // VideoSourceConfigurationExtension.
                rotateField = reader.ReadElementObject<RotateOptions>(() => new RotateOptions());
                return true;
            case "Extension" when reader.NamespaceUri == XmlTypeNamespace:
                extensionField = reader.ReadElementObject(() => new VideoSourceConfigurationOptionsExtension2());
                return true;
        }
        // Always returns true, so no child element is ever reported as unhandled.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(Xml.IXmlReader reader)
    {
        // Only anyField is filled through Append here, so it is the only array trimmed.
        reader.Trim(ref anyField);
    }

    #endregion // IXmlSerializable
}
