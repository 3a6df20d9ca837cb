/*
 * Maps the schema's VideoOutput type onto a DeviceEntity subclass, with a hand-written reader and
 * writer alongside the XmlSerializer attributes. Writing calls the base first and then emits
 * Layout, Resolution, RefreshRate, AspectRatio and Extension in the same order as their Order
 * values, so the derived elements follow the inherited ones. Reading matches each child element by
 * local name and the ONVIF schema namespace, hands anything else to the base, and gathers
 * unrecognised attributes into AnyAttr. The two Specified flags decide whether the float
 * properties appear in the XML at all.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoOutput : DeviceEntity
    {

        private Layout layoutField;

        private VideoResolution resolutionField;

        /// <summary>
        /// Written only when refreshRateFieldSpecified is true; a stored 0 is an ordinary value and
        /// does not mean the element is absent.
        /// </summary>
        private float refreshRateField;

        /// <summary>
        /// Presence flag for RefreshRate. It starts false, so setting RefreshRate = 30 alone
        /// produces no RefreshRate element until this flag is also set true. Reading sets it
        /// whenever the element is found.
        /// </summary>
        private bool refreshRateFieldSpecified;

        private float aspectRatioField;

        private bool aspectRatioFieldSpecified;

        private VideoOutputExtension extensionField;

        /// <summary>
        /// Holds attributes that neither the base nor this class recognises; filled while reading
        /// and written back after the base attributes.
        /// </summary>
        private XmlAttribute[] anyAttrField;

        [XmlElement(Order=0)]
        public Layout Layout {
            get {
                return this.layoutField;
            }
            set {
                this.layoutField = value;
            }
        }

        [XmlElement(Order=1)]
        public VideoResolution Resolution {
            get {
                return this.resolutionField;
            }
            set {
                this.resolutionField = value;
            }
        }

        [XmlElement(Order=2)]
        public float RefreshRate {
            get {
                return this.refreshRateField;
            }
            set {
                this.refreshRateField = value;
            }
        }

        [XmlIgnore]
        public bool RefreshRateSpecified {
            get {
                return this.refreshRateFieldSpecified;
            }
            set {
                this.refreshRateFieldSpecified = value;
            }
        }

        [XmlElement(Order=3)]
        public float AspectRatio {
            get {
                return this.aspectRatioField;
            }
            set {
                this.aspectRatioField = value;
            }
        }

        [XmlIgnore]
        public bool AspectRatioSpecified {
            get {
                return this.aspectRatioFieldSpecified;
            }
            set {
                this.aspectRatioFieldSpecified = value;
            }
        }

        [XmlElement(Order=4)]
        public VideoOutputExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        /// <summary>
        /// Schema type name and namespace that this class reports to the base serialization
        /// machinery.
        /// </summary>
        protected override string XmlTypeName => "VideoOutput";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            base.WriteXmlAttributes(writer);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // Base content comes first because the derived schema type appends its elements after
            // the inherited ones.
            base.WriteXmlContent(writer);
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"Layout", this.layoutField, @"http://www.onvif.org/ver10/schema", @"Layout");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"Resolution", this.resolutionField, @"http://www.onvif.org/ver10/schema", @"VideoResolution");
            // Optional elements are skipped unless their Specified flags are set, unlike Layout,
            // Resolution and Extension, which go to WriteElement on every call.
            if (this.refreshRateFieldSpecified) {
                writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"RefreshRate", writer.ToXml(this.refreshRateField));
            }
            if (this.aspectRatioFieldSpecified) {
                writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"AspectRatio", writer.ToXml(this.aspectRatioField));
            }
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"Extension", this.extensionField, @"http://www.onvif.org/ver10/schema", @"VideoOutputExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // The base gets first claim on each attribute. Only when it declines is the attribute
            // stored in AnyAttr, so this method always reports the attribute as handled.
            if (base.ReadXmlAttribute(reader))
                return true;
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // An element is taken only when both its local name and its namespace match. For
            // example, a Layout element in another namespace breaks out of the switch and is
            // offered to the base instead.
            switch (reader.LocalName) {
                case "Layout":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        this.layoutField = reader.ReadElementObject<Layout>( () => new Layout());
                        return true;
                    }
                    break;
                case "Resolution":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        this.resolutionField = reader.ReadElementObject<VideoResolution>( () => new VideoResolution());
                        return true;
                    }
                    break;
                case "RefreshRate":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        this.refreshRateField = reader.ToSingle(reader.ReadElementText());
                        // Example: RefreshRate with text 25 sets the field to 25 and marks it
                        // present, so a read-then-write round trip emits RefreshRate again.
                        this.refreshRateFieldSpecified = true;
                        return true;
                    }
                    break;
                case "AspectRatio":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        this.aspectRatioField = reader.ToSingle(reader.ReadElementText());
                        this.aspectRatioFieldSpecified = true;
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        this.extensionField = reader.ReadElementObject<VideoOutputExtension>( () => new VideoOutputExtension());
                        return true;
                    }
                    break;
                default:
                    break;
            }
            // If the base also declines, false reports the element as not consumed. Unlike
            // VideoOutputConfiguration, this class has no catch-all element array.
            if (base.ReadXmlElement(reader))
                return true;
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Base finalisation runs first; Trim then receives the attribute array by ref once
            // reading is done.
            base.EndXmlRead(reader);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
