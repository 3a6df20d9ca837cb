/*
 * Holds the optional rotation and the next-level extension of a video source configuration. Each
 * is written and read as a nested object in the ONVIF schema namespace. There is no catch-all, so
 * anything else is reported as unhandled.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;


/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class VideoSourceConfigurationExtension : Xml.XmlContract {

    private Rotate rotateField;

    private VideoSourceConfigurationExtension2 extensionField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public Rotate Rotate {
        get {
            return this.rotateField;
        }
        set {
            this.rotateField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public VideoSourceConfigurationExtension2 Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }

    #region IXmlSerializable

    protected override string XmlTypeName => "VideoSourceConfigurationExtension";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(Xml.IXmlWriter writer)
    {
        // Rotate precedes Extension, matching their Order values 0 and 1.
        writer.WriteElement(XmlTypeNamespace, "Rotate", this.rotateField, XmlTypeNamespace, "Rotate");
        writer.WriteElement(XmlTypeNamespace, "Extension", this.extensionField, XmlTypeNamespace, "VideoSourceConfigurationExtension2");
    }

    protected override bool ReadXmlElement(Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Rotate" when reader.NamespaceUri == XmlTypeNamespace:
                // A factory-built Rotate or VideoSourceConfigurationExtension2 reads the element's
                // content. A repeated element overwrites the earlier one.
                this.rotateField = reader.ReadElementObject<Rotate>(() => new Rotate());
                return true;
            case "Extension" when reader.NamespaceUri == XmlTypeNamespace:
                this.extensionField = reader.ReadElementObject(() => new VideoSourceConfigurationExtension2());
                return true;
        }
        // Returning false covers unknown names and known names in a foreign namespace; nothing is
        // stored for either.
        return false;
    }

    #endregion // IXmlSerializable
}
