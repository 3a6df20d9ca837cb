/*
 * Holds the schema's appearance data for a detected object, such as shape, color, class, vehicle,
 * plate, face, body, image, barcode and labels, and converts it to and from XML through the
 * XmlContract base. WriteXmlAttributes writes attributes and WriteXmlContent writes child
 * elements, in the schema order 0 to 15. Reading calls ReadXmlAttribute for each attribute and
 * ReadXmlElement for each child element, then EndXmlRead once at the end. Every attribute, and
 * each element that matches no known name in the ver10 schema namespace, is stored in AnyAttr or
 * Any and written back by WriteAnyAttributes and WriteAny. A lazily built, shared XmlMember table
 * describes the same seventeen properties for code that works from metadata instead of these
 * hand-written methods.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;


namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// The XmlSerializer attributes on the class and properties describe the same schema type that
    /// the hand-written read and write methods below spell out as string literals, so renaming an
    /// element or namespace means changing both places.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class Appearance : XmlContract
    {
    
        /// <summary>
        /// Each field backs one property, and the read and write methods use the fields directly,
        /// so any logic added to a property setter is skipped while XML is read.
        /// </summary>
        private SharpOnvifCommon.Onvif.Transformation transformationField;
    
        private SharpOnvifCommon.Onvif.ShapeDescriptor shapeField;
    
        private SharpOnvifCommon.Onvif.ColorDescriptor colorField;
    
        private SharpOnvifCommon.Onvif.ClassDescriptor classField;
    
        private SharpOnvifCommon.Onvif.AppearanceExtension extensionField;
    
        private SharpOnvifCommon.Onvif.GeoLocation geoLocationField;
    
        /// <summary>
        /// Null when no VehicleInfo element was present; WriteXmlContent checks for null before
        /// looping, and ReadXmlElement adds one item per element through Append.
        /// </summary>
        private SharpOnvifCommon.Onvif.VehicleInfo[] vehicleInfoField;
    
        private SharpOnvifCommon.Onvif.LicensePlateInfo licensePlateInfoField;
    
        private SharpOnvifCommon.Onvif.HumanFace humanFaceField;
    
        private SharpOnvifCommon.Onvif.HumanBody humanBodyField;
    
        /// <summary>
        /// Stored exactly as read from the element text; nothing in this class parses or checks it
        /// as a URI.
        /// </summary>
        private string imageRefField;
    
        /// <summary>
        /// Converted to element text by writer.ToXml when writing and back by reader.ToByteArray
        /// when reading.
        /// </summary>
        private byte[] imageField;
    
        private SharpOnvifCommon.Onvif.BarcodeInfo barcodeInfoField;
    
        private SharpOnvifCommon.Onvif.SphericalCoordinate sphericalCoordinateField;
    
        /// <summary>
        /// Built the same way as vehicleInfoField: null if no Label element appears, one item
        /// appended per Label element read.
        /// </summary>
        private SharpOnvifCommon.Onvif.LabelInfo[] labelField;
    
        /// <summary>
        /// Collects child elements that ReadXmlElement does not recognise, including known names
        /// that arrive in a different namespace.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
    
        /// <summary>
        /// Collects every attribute on the element, because this type declares no named attributes
        /// of its own.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
    
    
        /// <summary>
        /// Geometrical transformation from the reference frame to the object reference frame, where its bounding box is defined.
        /// </summary>
        [XmlElement(Order=0)]
        public SharpOnvifCommon.Onvif.Transformation Transformation
        {
            get
            {
                return this.transformationField;
            }
            set
            {
                this.transformationField = value;
            }
        }
    
        /// <summary>
        /// Describes the shape, bounding box, outline or mask of a detected object with respect to a reference coordinate system.
        /// </summary>
        [XmlElement(Order=1)]
        public SharpOnvifCommon.Onvif.ShapeDescriptor Shape
        {
            get
            {
                return this.shapeField;
            }
            set
            {
                this.shapeField = value;
            }
        }
    
        /// <summary>
        /// Describes the color of a detected object.
        /// </summary>
        [XmlElement(Order=2)]
        public SharpOnvifCommon.Onvif.ColorDescriptor Color
        {
            get
            {
                return this.colorField;
            }
            set
            {
                this.colorField = value;
            }
        }
    
        /// <summary>
        /// Describes the class to which a detected object belongs.
        /// </summary>
        [XmlElement(Order=3)]
        public SharpOnvifCommon.Onvif.ClassDescriptor Class
        {
            get
            {
                return this.classField;
            }
            set
            {
                this.classField = value;
            }
        }
    
        /// <summary>
        /// This type contains the container for all extensions that have been defined outside the onvif specification.
        /// </summary>
        [XmlElement(Order=4)]
        public SharpOnvifCommon.Onvif.AppearanceExtension Extension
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
    
        /// <summary>
        /// Describes the geolocation of a detected object.
        /// </summary>
        [XmlElement(Order=5)]
        public SharpOnvifCommon.Onvif.GeoLocation GeoLocation
        {
            get
            {
                return this.geoLocationField;
            }
            set
            {
                this.geoLocationField = value;
            }
        }
    
        /// <summary>
        /// Describes the vehicle properties of a detected object.
        /// </summary>
        [XmlElement("VehicleInfo", Order=6)]
        public SharpOnvifCommon.Onvif.VehicleInfo[] VehicleInfo
        {
            get
            {
                return this.vehicleInfoField;
            }
            set
            {
                this.vehicleInfoField = value;
            }
        }
    
        /// <summary>
        /// Describes the license plate of a detected object.
        /// </summary>
        [XmlElement(Order=7)]
        public SharpOnvifCommon.Onvif.LicensePlateInfo LicensePlateInfo
        {
            get
            {
                return this.licensePlateInfoField;
            }
            set
            {
                this.licensePlateInfoField = value;
            }
        }
    
        /// <summary>
        /// Describes the face properties of a detected human.
        /// </summary>
        [XmlElement(Order=8)]
        public SharpOnvifCommon.Onvif.HumanFace HumanFace
        {
            get
            {
                return this.humanFaceField;
            }
            set
            {
                this.humanFaceField = value;
            }
        }
    
        /// <summary>
        /// Describes the body properties of a detected Human.
        /// </summary>
        [XmlElement(Order=9)]
        public SharpOnvifCommon.Onvif.HumanBody HumanBody
        {
            get
            {
                return this.humanBodyField;
            }
            set
            {
                this.humanBodyField = value;
            }
        }
    
        /// <summary>
        /// Refers to a remote resource containing an image that represents the detected object.
        /// </summary>
        [XmlElement(Order=10, DataType="anyURI")]
        public string ImageRef
        {
            get
            {
                return this.imageRefField;
            }
            set
            {
                this.imageRefField = value;
            }
        }
    
        /// <summary>
        /// An image included in the message that represents the detected object.
        /// </summary>
        [XmlElement(Order=11)]
        public byte[] Image
        {
            get
            {
                return this.imageField;
            }
            set
            {
                this.imageField = value;
            }
        }
    
        /// <summary>
        /// Describes the barcode of a detected object.
        /// </summary>
        [XmlElement(Order=12)]
        public SharpOnvifCommon.Onvif.BarcodeInfo BarcodeInfo
        {
            get
            {
                return this.barcodeInfoField;
            }
            set
            {
                this.barcodeInfoField = value;
            }
        }
    
        /// <summary>
        /// Describes the spherical coordinates of a detected object.
        /// </summary>
        [XmlElement(Order=13)]
        public SharpOnvifCommon.Onvif.SphericalCoordinate SphericalCoordinate
        {
            get
            {
                return this.sphericalCoordinateField;
            }
            set
            {
                this.sphericalCoordinateField = value;
            }
        }
    
        /// <summary>
        /// Describes the label of a detected object.
        /// </summary>
        [XmlElement("Label", Order=14)]
        public SharpOnvifCommon.Onvif.LabelInfo[] Label
        {
            get
            {
                return this.labelField;
            }
            set
            {
                this.labelField = value;
            }
        }
    
        /// <summary>
        /// Order 15 places unknown elements after Label. XmlSerializer requires an explicit Order
        /// on every element member once any member uses one, so a new element property needs an
        /// Order as well.
        /// </summary>
        [XmlAnyElement(Order=15)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }
    
        /// <summary>
        /// Has no Order because attributes are not part of the element sequence.
        /// </summary>
        [XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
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
        /// <summary>
        /// Must match the type name in the XmlType attribute on the class.
        /// </summary>
        protected override string XmlTypeName => "Appearance";

        /// <summary>
        /// Must match the namespace in the XmlType attribute on the class.
        /// </summary>
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Only the open attribute bag is written, since Appearance has no named attributes.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// The calls follow the Order values 0 to 15, so the output matches the schema sequence and
        /// moving a line changes element order in the XML. Each WriteElement call passes the
        /// element namespace and name first and the schema type namespace and name last.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Transformation", transformationField, "http://www.onvif.org/ver10/schema", "Transformation");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Shape", shapeField, "http://www.onvif.org/ver10/schema", "ShapeDescriptor");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Color", colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Class", classField, "http://www.onvif.org/ver10/schema", "ClassDescriptor");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "AppearanceExtension");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "GeoLocation", geoLocationField, "http://www.onvif.org/ver10/schema", "GeoLocation");
            // Arrays are written without a wrapper: each item becomes its own VehicleInfo element,
            // so three vehicles give three sibling VehicleInfo elements. A null array writes
            // nothing.
            if (vehicleInfoField != null) {
            foreach (var __item in vehicleInfoField) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "VehicleInfo", __item, "http://www.onvif.org/ver10/schema", "VehicleInfo");
            }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "LicensePlateInfo", licensePlateInfoField, "http://www.onvif.org/ver10/schema", "LicensePlateInfo");
            // The element name stays in the ver10 schema namespace while its type is named in the
            // humanface analytics namespace; HumanBody on the next line works the same way with
            // the humanbody namespace.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "HumanFace", humanFaceField, "http://www.onvif.org/ver20/analytics/humanface", "HumanFace");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "HumanBody", humanBodyField, "http://www.onvif.org/ver20/analytics/humanbody", "HumanBody");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ImageRef", imageRefField);
            // The bytes become text through writer.ToXml, and ReadXmlElement turns the text back
            // with reader.ToByteArray; the two conversions must stay paired for an image to
            // round-trip.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Image", writer.ToXml(imageField));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "BarcodeInfo", barcodeInfoField, "http://www.onvif.org/ver10/schema", "BarcodeInfo");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SphericalCoordinate", sphericalCoordinateField, "http://www.onvif.org/ver10/schema", "SphericalCoordinate");
            // Same unwrapped layout as VehicleInfo: one Label element per LabelInfo item, and
            // nothing for a null array.
            if (labelField != null) {
            foreach (var __item in labelField) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Label", __item, "http://www.onvif.org/ver10/schema", "LabelInfo");
            }
            }
            // Unknown elements are written last, after Label, matching Order 15.
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Every attribute is appended to anyAttrField and the method always returns true, so no
        /// attribute is ever reported as unhandled.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // The field is passed by ref so the reader's Append can replace the array with a
            // longer one.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches on local name first, then on namespace. A known name in the wrong namespace
        /// breaks out of the switch and ends up in anyField instead of being dropped; for example,
        /// a Color element from another namespace goes to Any and colorField stays null. Singular
        /// fields are assigned, so if an element repeats, the last one wins. Array fields are
        /// appended, so repeats add up. The method always returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Transformation":
                    // Only the ver10 schema namespace is accepted; every case below applies the
                    // same check before it reads.
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // ReadElementObject is given a factory, so each Transformation element
                        // gets a new instance for the reader to fill, and that instance replaces
                        // any earlier value.
                        transformationField = reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.Transformation());
                        return true;
                    }
                    break;
                case "Shape":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        shapeField = reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.ShapeDescriptor());
                        return true;
                    }
                    break;
                case "Color":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        colorField = reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.ColorDescriptor());
                        return true;
                    }
                    break;
                case "Class":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        classField = reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.ClassDescriptor());
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        extensionField = reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.AppearanceExtension());
                        return true;
                    }
                    break;
                case "GeoLocation":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        geoLocationField = reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.GeoLocation());
                        return true;
                    }
                    break;
                // Each VehicleInfo element adds one item instead of replacing the array, so two
                // elements leave two items.
                case "VehicleInfo":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        reader.Append(ref vehicleInfoField, reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.VehicleInfo()));
                        return true;
                    }
                    break;
                case "LicensePlateInfo":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        licensePlateInfoField = reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.LicensePlateInfo());
                        return true;
                    }
                    break;
                // The namespace checked is the element's own ver10 schema namespace, the same one
                // WriteXmlContent uses for the element name, not the humanface type namespace.
                case "HumanFace":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        humanFaceField = reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.HumanFace());
                        return true;
                    }
                    break;
                case "HumanBody":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        humanBodyField = reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.HumanBody());
                        return true;
                    }
                    break;
                case "ImageRef":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The raw element text is kept as is, with no trimming or URI parsing
                        // here.
                        imageRefField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Image":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // ToByteArray is the counterpart of the ToXml call used when writing.
                        imageField = reader.ToByteArray(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "BarcodeInfo":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        barcodeInfoField = reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.BarcodeInfo());
                        return true;
                    }
                    break;
                case "SphericalCoordinate":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        sphericalCoordinateField = reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.SphericalCoordinate());
                        return true;
                    }
                    break;
                case "Label":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Repeated Label elements add up one item at a time, like VehicleInfo.
                        reader.Append(ref labelField, reader.ReadElementObject(() => new SharpOnvifCommon.Onvif.LabelInfo()));
                        return true;
                    }
                    break;
            }
            // Reached for names the switch does not know and for known names in another namespace,
            // so no child element is lost.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs once after all attributes and elements are read and covers exactly the four arrays
        /// built with Append. A new repeated field needs both an Append in the reader and a Trim
        /// here.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref vehicleInfoField);
            reader.Trim(ref labelField);
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }
        /// <summary>
        /// Shared by all instances and null until GetXmlMembers first runs.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // LazyInitializer.EnsureInitialized builds the table on first use. If threads race,
            // BuildXmlMembers may run more than once, but only one array is stored and every
            // caller gets that one.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Every instance returns the same shared table, so it must not be changed per object.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Gives metadata-driven code a new, empty Appearance to fill.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new Appearance();

        /// <summary>
        /// One entry per property, in the same order as the properties' Order values, with AnyAttr
        /// last. Each entry holds the member name, member kind, declared type, item type, value
        /// kind, a flag that is true only for the four array members, the XML name and namespace,
        /// the order, and a getter and setter that cast the object to Appearance. Contract members
        /// also get two constructors of their type. Array members get an empty array, an item
        /// constructor where the item is a contract, and an array-of-size-n constructor. ImageRef
        /// and Image get no factories.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember("Transformation", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.Transformation), typeof(SharpOnvifCommon.Onvif.Transformation), XmlValueKind.Contract, false, "Transformation", "http://www.onvif.org/ver10/schema", 0, true,
                o => ((Appearance)o).Transformation,
                (o, v) => ((Appearance)o).Transformation = (SharpOnvifCommon.Onvif.Transformation)v,
                null, null,
                () => new SharpOnvifCommon.Onvif.Transformation(),
                () => new SharpOnvifCommon.Onvif.Transformation()),
            new XmlMember("Shape", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.ShapeDescriptor), typeof(SharpOnvifCommon.Onvif.ShapeDescriptor), XmlValueKind.Contract, false, "Shape", "http://www.onvif.org/ver10/schema", 1, true,
                o => ((Appearance)o).Shape,
                (o, v) => ((Appearance)o).Shape = (SharpOnvifCommon.Onvif.ShapeDescriptor)v,
                null, null,
                () => new SharpOnvifCommon.Onvif.ShapeDescriptor(),
                () => new SharpOnvifCommon.Onvif.ShapeDescriptor()),
            new XmlMember("Color", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.ColorDescriptor), typeof(SharpOnvifCommon.Onvif.ColorDescriptor), XmlValueKind.Contract, false, "Color", "http://www.onvif.org/ver10/schema", 2, true,
                o => ((Appearance)o).Color,
                (o, v) => ((Appearance)o).Color = (SharpOnvifCommon.Onvif.ColorDescriptor)v,
                null, null,
                () => new SharpOnvifCommon.Onvif.ColorDescriptor(),
                () => new SharpOnvifCommon.Onvif.ColorDescriptor()),
            new XmlMember("Class", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.ClassDescriptor), typeof(SharpOnvifCommon.Onvif.ClassDescriptor), XmlValueKind.Contract, false, "Class", "http://www.onvif.org/ver10/schema", 3, true,
                o => ((Appearance)o).Class,
                (o, v) => ((Appearance)o).Class = (SharpOnvifCommon.Onvif.ClassDescriptor)v,
                null, null,
                () => new SharpOnvifCommon.Onvif.ClassDescriptor(),
                () => new SharpOnvifCommon.Onvif.ClassDescriptor()),
            new XmlMember("Extension", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.AppearanceExtension), typeof(SharpOnvifCommon.Onvif.AppearanceExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 4, true,
                o => ((Appearance)o).Extension,
                (o, v) => ((Appearance)o).Extension = (SharpOnvifCommon.Onvif.AppearanceExtension)v,
                null, null,
                () => new SharpOnvifCommon.Onvif.AppearanceExtension(),
                () => new SharpOnvifCommon.Onvif.AppearanceExtension()),
            new XmlMember("GeoLocation", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.GeoLocation), typeof(SharpOnvifCommon.Onvif.GeoLocation), XmlValueKind.Contract, false, "GeoLocation", "http://www.onvif.org/ver10/schema", 5, true,
                o => ((Appearance)o).GeoLocation,
                (o, v) => ((Appearance)o).GeoLocation = (SharpOnvifCommon.Onvif.GeoLocation)v,
                null, null,
                () => new SharpOnvifCommon.Onvif.GeoLocation(),
                () => new SharpOnvifCommon.Onvif.GeoLocation()),
            new XmlMember("VehicleInfo", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.VehicleInfo[]), typeof(SharpOnvifCommon.Onvif.VehicleInfo), XmlValueKind.Contract, true, "VehicleInfo", "http://www.onvif.org/ver10/schema", 6, true,
                o => ((Appearance)o).VehicleInfo,
                (o, v) => ((Appearance)o).VehicleInfo = (SharpOnvifCommon.Onvif.VehicleInfo[])v,
                null, null,
                () => new SharpOnvifCommon.Onvif.VehicleInfo[0],
                () => new SharpOnvifCommon.Onvif.VehicleInfo(),
                n => new SharpOnvifCommon.Onvif.VehicleInfo[n]),
            new XmlMember("LicensePlateInfo", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.LicensePlateInfo), typeof(SharpOnvifCommon.Onvif.LicensePlateInfo), XmlValueKind.Contract, false, "LicensePlateInfo", "http://www.onvif.org/ver10/schema", 7, true,
                o => ((Appearance)o).LicensePlateInfo,
                (o, v) => ((Appearance)o).LicensePlateInfo = (SharpOnvifCommon.Onvif.LicensePlateInfo)v,
                null, null,
                () => new SharpOnvifCommon.Onvif.LicensePlateInfo(),
                () => new SharpOnvifCommon.Onvif.LicensePlateInfo()),
            new XmlMember("HumanFace", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.HumanFace), typeof(SharpOnvifCommon.Onvif.HumanFace), XmlValueKind.Contract, false, "HumanFace", "http://www.onvif.org/ver10/schema", 8, true,
                o => ((Appearance)o).HumanFace,
                (o, v) => ((Appearance)o).HumanFace = (SharpOnvifCommon.Onvif.HumanFace)v,
                null, null,
                () => new SharpOnvifCommon.Onvif.HumanFace(),
                () => new SharpOnvifCommon.Onvif.HumanFace()),
            new XmlMember("HumanBody", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.HumanBody), typeof(SharpOnvifCommon.Onvif.HumanBody), XmlValueKind.Contract, false, "HumanBody", "http://www.onvif.org/ver10/schema", 9, true,
                o => ((Appearance)o).HumanBody,
                (o, v) => ((Appearance)o).HumanBody = (SharpOnvifCommon.Onvif.HumanBody)v,
                null, null,
                () => new SharpOnvifCommon.Onvif.HumanBody(),
                () => new SharpOnvifCommon.Onvif.HumanBody()),
            new XmlMember("ImageRef", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "ImageRef", "http://www.onvif.org/ver10/schema", 10, true,
                o => ((Appearance)o).ImageRef,
                (o, v) => ((Appearance)o).ImageRef = (string)v),
            new XmlMember("Image", XmlMemberKind.Element, typeof(byte[]), typeof(byte[]), XmlValueKind.Primitive, false, "Image", "http://www.onvif.org/ver10/schema", 11, true,
                o => ((Appearance)o).Image,
                (o, v) => ((Appearance)o).Image = (byte[])v),
            new XmlMember("BarcodeInfo", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.BarcodeInfo), typeof(SharpOnvifCommon.Onvif.BarcodeInfo), XmlValueKind.Contract, false, "BarcodeInfo", "http://www.onvif.org/ver10/schema", 12, true,
                o => ((Appearance)o).BarcodeInfo,
                (o, v) => ((Appearance)o).BarcodeInfo = (SharpOnvifCommon.Onvif.BarcodeInfo)v,
                null, null,
                () => new SharpOnvifCommon.Onvif.BarcodeInfo(),
                () => new SharpOnvifCommon.Onvif.BarcodeInfo()),
            new XmlMember("SphericalCoordinate", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.SphericalCoordinate), typeof(SharpOnvifCommon.Onvif.SphericalCoordinate), XmlValueKind.Contract, false, "SphericalCoordinate", "http://www.onvif.org/ver10/schema", 13, true,
                o => ((Appearance)o).SphericalCoordinate,
                (o, v) => ((Appearance)o).SphericalCoordinate = (SharpOnvifCommon.Onvif.SphericalCoordinate)v,
                null, null,
                () => new SharpOnvifCommon.Onvif.SphericalCoordinate(),
                () => new SharpOnvifCommon.Onvif.SphericalCoordinate()),
            new XmlMember("Label", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.LabelInfo[]), typeof(SharpOnvifCommon.Onvif.LabelInfo), XmlValueKind.Contract, true, "Label", "http://www.onvif.org/ver10/schema", 14, true,
                o => ((Appearance)o).Label,
                (o, v) => ((Appearance)o).Label = (SharpOnvifCommon.Onvif.LabelInfo[])v,
                null, null,
                () => new SharpOnvifCommon.Onvif.LabelInfo[0],
                () => new SharpOnvifCommon.Onvif.LabelInfo(),
                n => new SharpOnvifCommon.Onvif.LabelInfo[n]),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 15, false,
                o => ((Appearance)o).Any,
                (o, v) => ((Appearance)o).Any = (System.Xml.XmlElement[])v,
                null, null,
                () => new System.Xml.XmlElement[0],
                null,
                n => new System.Xml.XmlElement[n]),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                o => ((Appearance)o).AnyAttr,
                (o, v) => ((Appearance)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                null, null,
                () => new System.Xml.XmlAttribute[0],
                null,
                n => new System.Xml.XmlAttribute[n]),
        };

    }
}
