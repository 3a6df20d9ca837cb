/*
 * Holds an ONVIF Transformation with a Translate vector, a Scale vector and an extension, and maps
 * it to and from XML in the ver10 schema namespace. All attributes go to AnyAttr. The three child
 * elements are read as nested contracts through ReadElementObject. Any other child element makes
 * ReadXmlElement return false, since this type has no Any array to keep it. EndXmlRead trims the
 * attribute array, and a lazily built static XmlMember table mirrors the properties.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class Transformation : XmlContract
    {
        
        /// <summary>
        /// Translate and Scale share the Vector type but are separate instances; reading creates a
        /// fresh Vector for each.
        /// </summary>
        private Vector translateField;
        
        private Vector scaleField;
        
        /// <summary>
        /// Nested contract whose own class gathers every child element into its Any array.
        /// </summary>
        private TransformationExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        private static XmlMember[] s_xmlMembers;

        [XmlElement(Order=0)]
        public Vector Translate
        {
            get
            {
                return this.translateField;
            }
            set
            {
                this.translateField = value;
            }
        }
        
        [XmlElement(Order=1)]
        public Vector Scale
        {
            get
            {
                return this.scaleField;
            }
            set
            {
                this.scaleField = value;
            }
        }
        
        [XmlElement(Order=2)]
        public TransformationExtension Extension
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
        
        [XmlAnyAttribute]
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

        protected override string XmlTypeName => "Transformation"; 
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Each child is written with its element name plus the schema type name of its
            // contract, Vector or TransformationExtension, in the order Translate, Scale,
            // Extension.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Translate", this.translateField, "http://www.onvif.org/ver10/schema", "Vector");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Scale", this.scaleField, "http://www.onvif.org/ver10/schema", "Vector");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "TransformationExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is kept, so this method never returns false.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        /// <summary>
        /// Unlike TrackInformation, unmatched elements are not stored here, including a known name
        /// in another namespace. The method returns false and leaves the outcome to the caller.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Translate":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // The factory supplies the empty Vector that ReadElementObject fills; a second
                    // Translate element replaces the first.
                    this.translateField = reader.ReadElementObject<Vector>(() => new Vector());

                    return true;
                case "Scale":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.scaleField = reader.ReadElementObject<Vector>(() => new Vector());

                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.extensionField = reader.ReadElementObject<TransformationExtension>(() => new TransformationExtension());

                    return true;
                default:    break;
            }

            // Reached for unknown names and for known names in a foreign namespace.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// The shared member table is built lazily and thread-safely, in the same way as in the
        /// other contracts.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new Transformation();
        /// <summary>
        /// The defaultValue and getContractValue lambdas create a new instance on each call, so
        /// callers never share one default Vector or extension.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new[]
            {
                new XmlMember("Translate", XmlMemberKind.Element, typeof(Vector), typeof(Vector), XmlValueKind.Contract, false, "Translate", "http://www.onvif.org/ver10/schema", 0, true,
                    getValue: o => ((Transformation)o).Translate,
                    setValue: (o, v) => ((Transformation)o).Translate = (Vector)v,
                    defaultValue: () => new Vector(),
                    getContractValue: () => new Vector()),
                new XmlMember("Scale", XmlMemberKind.Element, typeof(Vector), typeof(Vector), XmlValueKind.Contract, false, "Scale", "http://www.onvif.org/ver10/schema", 1, true,
                    getValue: o => ((Transformation)o).Scale,
                    setValue: (o, v) => ((Transformation)o).Scale = (Vector)v,
                    defaultValue: () => new Vector(),
                    getContractValue: () => new Vector()),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(TransformationExtension), typeof(TransformationExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, true,
                    getValue: o => ((Transformation)o).Extension,
                    setValue: (o, v) => ((Transformation)o).Extension = (TransformationExtension)v,
                    defaultValue: () => new TransformationExtension(),
                    getContractValue: () => new TransformationExtension()),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                    getValue: o => ((Transformation)o).AnyAttr,
                    setValue: (o, v) => ((Transformation)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                    getDefaultArray: () => new System.Xml.XmlAttribute[0],
                    createArray: n => new System.Xml.XmlAttribute[n]),
            };
        }
    }
}
