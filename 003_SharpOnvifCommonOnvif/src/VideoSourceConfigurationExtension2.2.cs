/*
 * Holds lens descriptions, a scene orientation and retained unknown elements, as the deepest level
 * of the video source configuration extension. Lens descriptions are repeated elements, gathered
 * one per occurrence through Append. Every child that is not a schema-namespace LensDescription or
 * SceneOrientation is appended to anyField, and EndXmlRead passes both arrays to Trim.
 */
namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;


/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class VideoSourceConfigurationExtension2 : Xml.XmlContract {

    /// <summary>
    /// Each entry maps to its own sibling LensDescription element; there is no wrapper element
    /// around them.
    /// </summary>
    private LensDescription[] lensDescriptionField;

    private SceneOrientation sceneOrientationField;

    private System.Xml.XmlElement[] anyField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("LensDescription", Order=0)]
    public LensDescription[] LensDescription {
        get {
            return this.lensDescriptionField;
        }
        set {
            this.lensDescriptionField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public SceneOrientation SceneOrientation {
        get {
            return this.sceneOrientationField;
        }
        set {
            this.sceneOrientationField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=2)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    #region IXmlSerializable

    protected override string XmlTypeName => "VideoSourceConfigurationExtension2";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(Xml.IXmlWriter writer)
    {
        // A null array writes no LensDescription elements. For example, a two-entry array writes
        // two sibling elements in array order.
        if (lensDescriptionField != null)
            for (int i = 0; i < lensDescriptionField.Length; i++)
                writer.WriteElement(XmlTypeNamespace, "LensDescription", lensDescriptionField[i], XmlTypeNamespace, "LensDescription");
        writer.WriteElement(XmlTypeNamespace, "SceneOrientation", this.sceneOrientationField, XmlTypeNamespace, "SceneOrientation");
        // Retained elements always follow SceneOrientation on output.
        writer.WriteAny(anyField);
    }

    protected override bool ReadXmlElement(Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "LensDescription" when reader.NamespaceUri == XmlTypeNamespace:
                // Each occurrence is parsed into a new LensDescription and passed to Append as it
                // is read.
                reader.Append(ref lensDescriptionField, reader.ReadElementObject(() => new LensDescription()));
                return true;
            case "SceneOrientation" when reader.NamespaceUri == XmlTypeNamespace:
                this.sceneOrientationField = reader.ReadElementObject<SceneOrientation>(() => new SceneOrientation());
                return true;
        }
        // Always returns true, so even a LensDescription in another namespace is kept as a raw
        // element.
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(Xml.IXmlReader reader)
    {
        reader.Trim(ref lensDescriptionField);
        reader.Trim(ref anyField);
    }

    #endregion // IXmlSerializable
}
