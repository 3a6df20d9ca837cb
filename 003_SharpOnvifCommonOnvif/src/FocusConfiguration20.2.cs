/*
 * Converts an extended autofocus setting to and from XML in the ONVIF schema namespace.
 * AutoFocusMode is always written. DefaultSpeed, NearLimit and FarLimit are each written only when
 * their Specified flag is true, and reading sets that flag whenever the element is present. An
 * AFMode attribute holds a list of strings, and any other attribute lands in AnyAttr. Further
 * content goes through the Extension object; there is no Any element array, so unmatched elements
 * return false.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FocusConfiguration20 :
        XmlContract
    {        
        private AutoFocusMode autoFocusModeField;
        
        private float defaultSpeedField;
        
        /// <summary>
        /// Together with the two later flags, this gates whether the matching float is written.
        /// Assigning DefaultSpeed alone does not set it; DefaultSpeedSpecified must also be set to
        /// true for the element to appear.
        /// </summary>
        private bool defaultSpeedFieldSpecified;
        
        private float nearLimitField;
        
        private bool nearLimitFieldSpecified;
        
        private float farLimitField;
        
        private bool farLimitFieldSpecified;
        
        private FocusConfiguration20Extension extensionField;
        
        /// <summary>
        /// Holds the AFMode attribute as separate strings; SplitList splits it on read and JoinList
        /// joins it back into one attribute value on write.
        /// </summary>
        private string[] aFModeField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AutoFocusMode AutoFocusMode {
            get {
                return this.autoFocusModeField;
            }
            set {
                this.autoFocusModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public float DefaultSpeed {
            get {
                return this.defaultSpeedField;
            }
            set {
                this.defaultSpeedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DefaultSpeedSpecified {
            get {
                return this.defaultSpeedFieldSpecified;
            }
            set {
                this.defaultSpeedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public float NearLimit {
            get {
                return this.nearLimitField;
            }
            set {
                this.nearLimitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NearLimitSpecified {
            get {
                return this.nearLimitFieldSpecified;
            }
            set {
                this.nearLimitFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public float FarLimit {
            get {
                return this.farLimitField;
            }
            set {
                this.farLimitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FarLimitSpecified {
            get {
                return this.farLimitFieldSpecified;
            }
            set {
                this.farLimitFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public FocusConfiguration20Extension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] AFMode {
            get {
                return this.aFModeField;
            }
            set {
                this.aFModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get { return "FocusConfiguration20"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // AFMode is written with a null namespace, the counterpart of the empty-namespace
            // check in ReadXmlAttribute.
            writer.WriteAttributeString(null, "AFMode", writer.JoinList(this.aFModeField));
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AutoFocusMode", EnumXml.ToXml(this.autoFocusModeField));
            // For example, DefaultSpeed 0.5 with DefaultSpeedSpecified false writes no
            // DefaultSpeed element at all; the same holds for the two limits.
            if (this.defaultSpeedFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "DefaultSpeed", writer.ToXml(this.defaultSpeedField));
            }
            if (this.nearLimitFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "NearLimit", writer.ToXml(this.nearLimitField));
            }
            if (this.farLimitFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "FarLimit", writer.ToXml(this.farLimitField));
            }
            // The extension is written last, after the optional limits, matching the schema order.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "FocusConfiguration20Extension");
        }

        /// <summary>
        /// Only an unqualified AFMode attribute matches; an AFMode attribute with a namespace
        /// prefix is stored in anyAttrField instead.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            if (reader.LocalName == "AFMode" && string.IsNullOrEmpty(reader.NamespaceUri)) {
                // A second AFMode attribute replaces the list rather than extending it.
                this.aFModeField = reader.SplitList(reader.AttributeValue);
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "AutoFocusMode":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.autoFocusModeField = EnumXml.ParseAutoFocusMode(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "DefaultSpeed":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.defaultSpeedField = reader.ToSingle(reader.ReadElementText());
                        // The flag is set together with the value, so a value that was read is
                        // always written back out.
                        this.defaultSpeedFieldSpecified = true;
                        return true;
                    }
                    break;
                case "NearLimit":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.nearLimitField = reader.ToSingle(reader.ReadElementText());
                        this.nearLimitFieldSpecified = true;
                        return true;
                    }
                    break;
                case "FarLimit":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.farLimitField = reader.ToSingle(reader.ReadElementText());
                        this.farLimitFieldSpecified = true;
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.extensionField = reader.ReadElementObject(()=>new FocusConfiguration20Extension());
                        return true;
                    }
                    break;
            }
            // There is no element catch-all in this type, so unmatched children yield false.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only anyAttrField is trimmed; aFModeField is assigned whole from SplitList rather
            // than built up with Append.
            reader.Trim(ref this.anyAttrField);
        }
    }
}
