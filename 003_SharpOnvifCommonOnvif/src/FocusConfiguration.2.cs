/*
 * Converts an autofocus setting, made up of a mode, a default speed and near and far limits, to
 * and from XML in the ONVIF schema namespace. All four values are always written in fixed order,
 * followed by any extra elements kept in Any; extra attributes live in AnyAttr. Reading matches
 * known children by local name and namespace and stores all others in Any, and EndXmlRead trims
 * both open-ended arrays. Unlike FocusConfiguration20, there are no Specified flags, so every
 * float is written even if it was never read or set.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FocusConfiguration :
        XmlContract
    {        
        /// <summary>
        /// The mode is turned into text with EnumXml.ToXml and read back with
        /// EnumXml.ParseAutoFocusMode.
        /// </summary>
        private AutoFocusMode autoFocusModeField;
        
        /// <summary>
        /// Each of these floats is 0 when its element is missing from the input, and it is still
        /// written back as 0.
        /// </summary>
        private float defaultSpeedField;
        
        private float nearLimitField;
        
        private float farLimitField;
        
        /// <summary>
        /// Collects every child element not claimed by ReadXmlElement; it is written after
        /// FarLimit.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public float NearLimit {
            get {
                return this.nearLimitField;
            }
            set {
                this.nearLimitField = value;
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
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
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

        protected override string XmlTypeName { get { return "FocusConfiguration"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Only the collected extension attributes are written, because the type declares no named
        /// attribute.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Element order here must follow the schema sequence: mode, speed, near limit, far
            // limit, then Any.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AutoFocusMode", EnumXml.ToXml(this.autoFocusModeField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "DefaultSpeed", writer.ToXml(this.defaultSpeedField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "NearLimit", writer.ToXml(this.nearLimitField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "FarLimit", writer.ToXml(this.farLimitField));
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every attribute goes into anyAttrField, and true marks it as handled.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // For example, a NearLimit element in the schema namespace sets nearLimitField; the
            // same name in another namespace falls through to anyField.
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
                        return true;
                    }
                    break;
                case "NearLimit":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.nearLimitField = reader.ToSingle(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "FarLimit":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.farLimitField = reader.ToSingle(reader.ReadElementText());
                        return true;
                    }
                    break;
            }
            // This is the fallback for all unmatched children; it returns true, so nothing is left
            // unconsumed.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Both arrays filled by Append during reading are trimmed here.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
