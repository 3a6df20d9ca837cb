/*
 * Models one metadata stream as an ordered, mixed list of VideoAnalytics, PTZ, Event, Extension
 * and SensorData elements, plus unrecognised elements and open attributes. Items holds the objects
 * and ItemsElementName holds a matching ItemsChoiceType tag for each one. Reading appends to both
 * arrays together, so index c in one matches index c in the other. Writing walks Items alone and
 * takes each element name from the object's runtime type, so list order survives a round trip.
 * EndXmlRead passes all three collected arrays to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif {
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class MetadataStream : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Mixed sequence in which each slot holds one of the five typed stream classes or an
        /// XmlElement kept from unknown content.
        /// </summary>
        private object[] itemsField;
        
        /// <summary>
        /// Runs parallel to itemsField; ItemsChoiceType.Item marks slots that hold an unrecognised
        /// XmlElement.
        /// </summary>
        private ItemsChoiceType[] itemsElementNameField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Event", typeof(EventStream), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Extension", typeof(MetadataStreamExtension), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("PTZ", typeof(PTZStream), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("SensorData", typeof(SensorData), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("VideoAnalytics", typeof(VideoAnalyticsStream), Order=0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName", Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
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

        protected override string XmlTypeName => "MetadataStream";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            if ((this.itemsField != null)) {
                int c = 0;
                while ((c < this.itemsField.Length)) {
                    // Type tests choose the element name: a VideoAnalyticsStream at index 0 and a
                    // PTZStream at index 1 write VideoAnalytics and then PTZ, in that order. A
                    // slot holding an XmlElement is copied as-is to the underlying writer through
                    // WriteTo.
                    if ((this.itemsField[c] is SharpOnvifCommon.Onvif.VideoAnalyticsStream)) {
                        writer.WriteElement("http://www.onvif.org/ver10/schema", "VideoAnalytics", ((SharpOnvifCommon.Onvif.VideoAnalyticsStream)(this.itemsField[c])), "http://www.onvif.org/ver10/schema", "VideoAnalyticsStream");
                    } else if ((this.itemsField[c] is SharpOnvifCommon.Onvif.PTZStream)) {
                        writer.WriteElement("http://www.onvif.org/ver10/schema", "PTZ", ((SharpOnvifCommon.Onvif.PTZStream)(this.itemsField[c])), "http://www.onvif.org/ver10/schema", "PTZStream");
                    } else if ((this.itemsField[c] is SharpOnvifCommon.Onvif.EventStream)) {
                        writer.WriteElement("http://www.onvif.org/ver10/schema", "Event", ((SharpOnvifCommon.Onvif.EventStream)(this.itemsField[c])), "http://www.onvif.org/ver10/schema", "EventStream");
                    } else if ((this.itemsField[c] is SharpOnvifCommon.Onvif.MetadataStreamExtension)) {
                        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", ((SharpOnvifCommon.Onvif.MetadataStreamExtension)(this.itemsField[c])), "http://www.onvif.org/ver10/schema", "MetadataStreamExtension");
                    } else if ((this.itemsField[c] is SharpOnvifCommon.Onvif.SensorData)) {
                        writer.WriteElement("http://www.onvif.org/ver10/schema", "SensorData", ((SharpOnvifCommon.Onvif.SensorData)(this.itemsField[c])), "http://www.onvif.org/ver10/schema", "SensorData");
                    } else if ((this.itemsField[c] is System.Xml.XmlElement)) {
                        ((System.Xml.XmlElement)(this.itemsField[c])).WriteTo(writer.Xml);
                    }
                    // A slot of any other type, including null, matches no branch and writes
                    // nothing before the loop moves on.
                    c = (c + 1);
                }
            }
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "VideoAnalytics":
                    // Each typed name must also carry the ONVIF schema namespace; on a mismatch,
                    // break leaves the switch and the element is kept as open content below.
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    reader.Append(ref this.itemsField, reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.VideoAnalyticsStream()));
                    // The object and its tag are appended one after the other, so both arrays grow
                    // by one and stay aligned.
                    reader.Append(ref this.itemsElementNameField, SharpOnvifCommon.Onvif.ItemsChoiceType.VideoAnalytics);
                    return true;
                case "PTZ":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    reader.Append(ref this.itemsField, reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.PTZStream()));
                    reader.Append(ref this.itemsElementNameField, SharpOnvifCommon.Onvif.ItemsChoiceType.PTZ);
                    return true;
                case "Event":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    reader.Append(ref this.itemsField, reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.EventStream()));
                    reader.Append(ref this.itemsElementNameField, SharpOnvifCommon.Onvif.ItemsChoiceType.Event);
                    return true;
                case "Extension":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    reader.Append(ref this.itemsField, reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.MetadataStreamExtension()));
                    reader.Append(ref this.itemsElementNameField, SharpOnvifCommon.Onvif.ItemsChoiceType.Extension);
                    return true;
                case "SensorData":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    reader.Append(ref this.itemsField, reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.SensorData()));
                    reader.Append(ref this.itemsElementNameField, SharpOnvifCommon.Onvif.ItemsChoiceType.SensorData);
                    return true;
            }
            // Fallback for any other element, or a known name in another namespace: it is stored
            // as an XmlElement and tagged Item. Reading VideoAnalytics and then an unknown element
            // gives Items [VideoAnalyticsStream, XmlElement] and tags [VideoAnalytics, Item].
            reader.Append(ref this.itemsField, reader.ReadAnyElement());
            reader.Append(ref this.itemsElementNameField, SharpOnvifCommon.Onvif.ItemsChoiceType.Item);
            // Always true, so this class consumes every child element it is offered.
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            // The item and tag arrays go to Trim together, so the two parallel arrays are handled
            // alike.
            reader.Trim(ref this.itemsField);
            reader.Trim(ref this.itemsElementNameField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
