/*
 * Maps tone compensation settings, a mode string, an optional float level and an extension
 * element, to and from ONVIF schema XML. Level is paired with LevelSpecified: reading a Level
 * element sets both, and writing emits Level only when the flag is true. All attributes are
 * gathered into AnyAttr and trimmed in EndXmlRead, while unknown child elements are refused by
 * returning false.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// The ToneCompensation configuration contains options that control tone compensation.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ToneCompensation : XmlContract
    {

        private string modeField;

        /// <summary>
        /// Has meaning only when levelFieldSpecified is true, because a float cannot itself mark a
        /// missing value.
        /// </summary>
        private float levelField;

        /// <summary>
        /// Must be set together with Level for the value to be written. For example, Level = 0.5
        /// with LevelSpecified left false writes no Level element.
        /// </summary>
        private bool levelFieldSpecified;

        private ToneCompensationExtension extensionField;

        private XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Mode
        {
            get
            {
                return this.modeField;
            }
            set
            {
                this.modeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public float Level
        {
            get
            {
                return this.levelField;
            }
            set
            {
                this.levelField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LevelSpecified
        {
            get
            {
                return this.levelFieldSpecified;
            }
            set
            {
                this.levelFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ToneCompensationExtension Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }

    protected override string XmlTypeName
    {
        get { return "ToneCompensation"; }
    }

    protected override string XmlTypeNamespace
    {
        get { return "http://www.onvif.org/ver10/schema"; }
    }

    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    /// <summary>
    /// Writes Mode, then the optional Level, then Extension, matching Order values 0 to 2.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", this.modeField);
        if (this.levelFieldSpecified)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Level", writer.ToXml(this.levelField));
        }
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ToneCompensationExtension");
    }

    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Mode":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.modeField = reader.ReadElementText();
                return true;
            // Setting the flag here lets a read-then-write round trip keep the Level element;
            // without it the value would be read but dropped on write.
            case "Level":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.levelField = reader.ToSingle(reader.ReadElementText());
                this.levelFieldSpecified = true;
                return true;
            case "Extension":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.extensionField = reader.ReadElementObject<ToneCompensationExtension>(() => new ToneCompensationExtension());
                return true;
        }
        return false;
    }

    /// <summary>
    /// Only the attribute array needs trimming, because the class keeps no open element array.
    /// </summary>
    protected override void EndXmlRead(IXmlReader reader)
    {
        reader.Trim(ref this.anyAttrField);
    }
    }
}
