/*
 * Describes the focus capabilities a device offers: a list of supported autofocus modes plus
 * allowed ranges for default speed, near limit and far limit, converted to and from XML in the
 * ONVIF schema namespace. Writing emits one AutoFocusModes element per mode, then the three
 * FloatRange children in fixed order. Reading appends modes as they arrive and assigns each range,
 * then trims the mode array in EndXmlRead. Unmatched elements are not stored and yield false.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FocusOptions :
        XmlContract
    {
        /// <summary>
        /// Each entry becomes its own AutoFocusModes element, so the name is repeated per value
        /// rather than wrapping a list.
        /// </summary>
        private AutoFocusMode[] autoFocusModesField;
        
        private FloatRange defaultSpeedField;
        
        private FloatRange nearLimitField;
        
        private FloatRange farLimitField;
        
        [System.Xml.Serialization.XmlElementAttribute("AutoFocusModes", Order=0)]
        public AutoFocusMode[] AutoFocusModes {
            get {
                return this.autoFocusModesField;
            }
            set {
                this.autoFocusModesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FloatRange DefaultSpeed {
            get {
                return this.defaultSpeedField;
            }
            set {
                this.defaultSpeedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public FloatRange NearLimit {
            get {
                return this.nearLimitField;
            }
            set {
                this.nearLimitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public FloatRange FarLimit {
            get {
                return this.farLimitField;
            }
            set {
                this.farLimitField = value;
            }
        }

        protected override string XmlTypeName { get { return "FocusOptions"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // A null or empty mode array writes no AutoFocusModes elements.
            if (this.autoFocusModesField != null) {
                for (int i = 0; i < this.autoFocusModesField.Length; i++) {
                    // Each enum value is turned into text with EnumXml.ToXml, the counterpart of
                    // ParseAutoFocusMode on read.
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "AutoFocusModes", EnumXml.ToXml(this.autoFocusModesField[i]));
                }
            }
            // All three ranges share the FloatRange schema type and differ only in their element
            // name.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "DefaultSpeed", this.defaultSpeedField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "NearLimit", this.nearLimitField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "FarLimit", this.farLimitField, "http://www.onvif.org/ver10/schema", "FloatRange");
        }
        
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "AutoFocusModes":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // For example, two AutoFocusModes elements in a row give an array of two
                        // modes in document order.
                        reader.Append(ref this.autoFocusModesField, EnumXml.ParseAutoFocusMode(reader.ReadElementText()));
                        return true;
                    }
                    break;
                case "DefaultSpeed":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // A repeated DefaultSpeed element replaces the earlier range; the same
                        // applies to NearLimit and FarLimit.
                        this.defaultSpeedField = reader.ReadElementObject(()=>new FloatRange());
                        return true;
                    }
                    break;
                case "NearLimit":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.nearLimitField = reader.ReadElementObject(()=>new FloatRange());
                        return true;
                    }
                    break;
                case "FarLimit":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.farLimitField = reader.ReadElementObject(()=>new FloatRange());
                        return true;
                    }
                    break;
            }
            // An unmatched name, or a known name in another namespace, reports false.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only the mode array is built with Append, so it is the only array trimmed here.
            reader.Trim(ref this.autoFocusModesField);
        }
    }
}
