/*
 * Holds a list of scene orientation modes plus retained unknown elements. Each mode is converted
 * between its enum value and element text through EnumXml. Reading appends one mode per
 * SceneOrientationMode element in the schema namespace and every other child to anyField.
 * EndXmlRead then passes both arrays to Trim.
 */
using System.Xml;

namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class VideoSourceConfigurationOptionsExtension2 : Xml.XmlContract {

    private SceneOrientationMode[] sceneOrientationModeField;

    private System.Xml.XmlElement[] anyField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("SceneOrientationMode", Order=0)]
    public SceneOrientationMode[] SceneOrientationMode {
        get {
            return this.sceneOrientationModeField;
        }
        set {
            this.sceneOrientationModeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=1)]
    public System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    #region IXmlSerializable

    protected override string XmlTypeName => "VideoSourceConfigurationOptionsExtension2";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(Xml.IXmlWriter writer)
    {
        // A null array writes nothing; otherwise each mode becomes its own element, in array
        // order, with text from EnumXml.ToXml.
        if (sceneOrientationModeField != null)
            for (int i = 0; i < sceneOrientationModeField.Length; i++)
                writer.WriteElementString(XmlTypeNamespace, "SceneOrientationMode", EnumXml.ToXml(sceneOrientationModeField[i]));
        writer.WriteAny(anyField);
    }

    protected override bool ReadXmlElement(Xml.IXmlReader reader)
    {
        // With only one named child, a single if stands in for a switch. The namespace must match,
        // or the element goes to anyField.
        if (reader.LocalName == "SceneOrientationMode" && reader.NamespaceUri == XmlTypeNamespace)
        {
            // ParseSceneOrientationMode turns the element text into the enum value before it is
            // appended.
            reader.Append(ref sceneOrientationModeField, EnumXml.ParseSceneOrientationMode(reader.ReadElementText()));
            return true;
        }
        reader.Append(ref anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(Xml.IXmlReader reader)
    {
        reader.Trim(ref sceneOrientationModeField);
        reader.Trim(ref anyField);
    }

    #endregion // IXmlSerializable
}
