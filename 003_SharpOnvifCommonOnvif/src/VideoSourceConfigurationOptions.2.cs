/*
 * Describes the ranges a device allows when configuring a video source: a bounds range, the
 * available source tokens, an extension and an optional MaximumNumberOfProfiles attribute. Whether
 * that attribute is present is tracked separately by maximumNumberOfProfilesFieldSpecified, which
 * reading sets and writing checks. Tokens are repeated elements collected through Append. Unknown
 * attributes are kept in anyAttrField, while unknown elements are not retained and are reported as
 * unhandled.
 */
using System.Xml;
using System.Xml.Schema;

namespace SharpOnvifCommon.Onvif;

using System.Xml.Serialization;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class VideoSourceConfigurationOptions : Xml.XmlContract {

    private IntRectangleRange boundsRangeField;

    private string[] videoSourceTokensAvailableField;

    private VideoSourceConfigurationOptionsExtension extensionField;

    /// <summary>
    /// Zero is a valid stored value, so it cannot signal absence; the Specified flag does that.
    /// </summary>
    private int maximumNumberOfProfilesField;

    /// <summary>
    /// Setting MaximumNumberOfProfiles alone leaves this flag false, and the attribute is then left
    /// out on write. Set MaximumNumberOfProfilesSpecified to true as well.
    /// </summary>
    private bool maximumNumberOfProfilesFieldSpecified;

    private System.Xml.XmlAttribute[] anyAttrField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public IntRectangleRange BoundsRange {
        get {
            return this.boundsRangeField;
        }
        set {
            this.boundsRangeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("VideoSourceTokensAvailable", Order=1)]
    public string[] VideoSourceTokensAvailable {
        get {
            return this.videoSourceTokensAvailableField;
        }
        set {
            this.videoSourceTokensAvailableField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public VideoSourceConfigurationOptionsExtension Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int MaximumNumberOfProfiles {
        get {
            return this.maximumNumberOfProfilesField;
        }
        set {
            this.maximumNumberOfProfilesField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MaximumNumberOfProfilesSpecified {
        get {
            return this.maximumNumberOfProfilesFieldSpecified;
        }
        set {
            this.maximumNumberOfProfilesFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    #region IXmlSerializable

    protected override string XmlTypeName => "VideoSourceConfigurationOptions";

    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlAttributes(Xml.IXmlWriter writer)
    {
        // For example, reading MaximumNumberOfProfiles="4" stores 4 and sets the flag, so it is
        // written back as 4. An object built in code with only the int set writes no such
        // attribute.
        if (maximumNumberOfProfilesFieldSpecified)
            writer.WriteAttributeString(null, "MaximumNumberOfProfiles", writer.ToXml(maximumNumberOfProfilesField));
        writer.WriteAnyAttributes(anyAttrField);
    }

    protected override void WriteXmlContent(Xml.IXmlWriter writer)
    {
        writer.WriteElement(XmlTypeNamespace, "BoundsRange", this.boundsRangeField, XmlTypeNamespace, "IntRectangleRange");
        // Tokens are written one element per entry, in array order; a null array writes none.
        if (videoSourceTokensAvailableField != null)
            for (int i = 0; i < videoSourceTokensAvailableField.Length; i++)
                writer.WriteElementString(XmlTypeNamespace, "VideoSourceTokensAvailable", videoSourceTokensAvailableField[i]);
        writer.WriteElement(XmlTypeNamespace, "Extension", this.extensionField, XmlTypeNamespace, "VideoSourceConfigurationOptionsExtension");
    }

    protected override bool ReadXmlAttribute(Xml.IXmlReader reader)
    {
        if (reader.LocalName == "MaximumNumberOfProfiles" && string.IsNullOrEmpty(reader.NamespaceUri))
        {
            // Parsed with ToInt32, and the flag is set only after the parse call returns.
            maximumNumberOfProfilesField = reader.ToInt32(reader.AttributeValue);
            maximumNumberOfProfilesFieldSpecified = true;
            return true;
        }
        // Any other attribute, including a namespace-qualified MaximumNumberOfProfiles, is kept in
        // anyAttrField, so the method never declines an attribute.
        reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "BoundsRange" when reader.NamespaceUri == XmlTypeNamespace:
                this.boundsRangeField = reader.ReadElementObject(() => new IntRectangleRange());
                return true;
            case "VideoSourceTokensAvailable" when reader.NamespaceUri == XmlTypeNamespace:
                // Each token element is appended as raw text, so repeated tokens, duplicates
                // included, are all kept.
                reader.Append(ref videoSourceTokensAvailableField, reader.ReadElementText());
                return true;
            case "Extension" when reader.NamespaceUri == XmlTypeNamespace:
                extensionField = reader.ReadElementObject(() => new VideoSourceConfigurationOptionsExtension());
                return true;
        }
        // Unlike the sibling types that have a catch-all, this type does not store unknown
        // elements anywhere.
        return false;
    }

    protected override void EndXmlRead(Xml.IXmlReader reader)
    {
        // Only the two arrays filled through Append are trimmed.
        reader.Trim(ref videoSourceTokensAvailableField);
        reader.Trim(ref anyAttrField);
    }

    #endregion // IXmlSerializable
}
