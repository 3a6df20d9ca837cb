/*
 * Models the ONVIF schema type PTControlDirectionOptions for a custom XML reader and writer: three
 * optional child objects (EFlip, Reverse and Extension) plus any number of undeclared attributes.
 * Writing emits the attributes first, then the three children in the sequence set by their Order
 * values. Reading works through callbacks. Each attribute goes to ReadXmlAttribute and each child
 * element to ReadXmlElement, and EndXmlRead runs once reading is finished. A static, lazily built
 * table of XmlMember descriptors, exposed through GetXmlMembers and XmlMembers, describes the same
 * members with getters, setters and factories.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Threading;
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTControlDirectionOptions : XmlContract
    {
        
        /// <summary>
        /// Holds the parsed EFlip child. During reading only ReadXmlElement assigns it, so it stays
        /// null when no matching element arrives.
        /// </summary>
        private EFlipOptions eFlipField;
        
        private ReverseOptions reverseField;
        
        private PTControlDirectionOptionsExtension extensionField;
        
        /// <summary>
        /// Collects every attribute this type does not declare. ReadXmlAttribute grows it one
        /// attribute at a time through Append, and EndXmlRead passes it to Trim once reading ends.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EFlipOptions EFlip
        {
            get
            {
                return this.eFlipField;
            }
            set
            {
                this.eFlipField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ReverseOptions Reverse
        {
            get
            {
                return this.reverseField;
            }
            set
            {
                this.reverseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public PTControlDirectionOptionsExtension Extension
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
        protected override string XmlTypeName => "PTControlDirectionOptions";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes back whatever anyAttrField holds, which is the only attribute data this type
        /// keeps.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Emits children in the sequence of their Order values 0, 1, 2, using the same schema
        /// namespace that ReadXmlElement checks, so output read back lands in the same fields. Each
        /// call also names the schema type of the child.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "EFlip", this.eFlipField, "http://www.onvif.org/ver10/schema", "EFlipOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Reverse", this.reverseField, "http://www.onvif.org/ver10/schema", "ReverseOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "PTControlDirectionOptionsExtension");
        }
        /// <summary>
        /// Accepts every attribute without checking its name or namespace. Each one is read and
        /// appended to anyAttrField, and returning true reports it as consumed.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches a child element by local name first, then by namespace. For example, an EFlip
        /// element in the ONVIF schema namespace is parsed by ReadElementObject into a new
        /// EFlipOptions built by the factory lambda, then stored. An EFlip in another namespace
        /// breaks out of the switch, and so does any other name; both cases end in false, because
        /// this type keeps no catch-all element array.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "EFlip":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.eFlipField = reader.ReadElementObject<EFlipOptions>(() => new EFlipOptions());
                        return true;
                    }
                    break;

                case "Reverse":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.reverseField = reader.ReadElementObject<ReverseOptions>(() => new ReverseOptions());
                        return true;
                    }
                    break;

                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.extensionField = reader.ReadElementObject<PTControlDirectionOptionsExtension>(() => new PTControlDirectionOptionsExtension());
                        return true;
                    }
                    break;

            }
            // False tells the caller that this type did not consume the element.
            return false;
        }
        /// <summary>
        /// Runs after all attributes and elements have been read, so Trim sees the final array
        /// built by the Append calls.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyAttrField);
        }
        /// <summary>
        /// Descriptor table shared by all instances; it stays null until first requested.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        /// <summary>
        /// After first use, the null-coalescing check returns the cached array without
        /// synchronization. LazyInitializer.EnsureInitialized handles the first call, and if
        /// threads race, only one built array is stored and returned to all of them.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new PTControlDirectionOptions();
        }

        /// <summary>
        /// Builds one descriptor per member, in declaration order. Each element entry carries its
        /// local name, the schema namespace and its Order value matching the XmlElementAttribute.
        /// It also carries a getter and setter that cast the object, and factories that create an
        /// empty child. The AnyAttr entry has no name or namespace, and it supplies an empty-array
        /// factory plus n =&gt; new XmlAttribute[n] for an array of length n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new[]
            {
                new XmlMember("EFlip", XmlMemberKind.Element, typeof(EFlipOptions), typeof(EFlipOptions), XmlValueKind.Contract, false, "EFlip", "http://www.onvif.org/ver10/schema", 0, true, o => ((PTControlDirectionOptions)o).EFlip, (o, v) => ((PTControlDirectionOptions)o).EFlip = (EFlipOptions)v, null, null, () => new EFlipOptions(), () => new EFlipOptions(), null, null, null, null),
                new XmlMember("Reverse", XmlMemberKind.Element, typeof(ReverseOptions), typeof(ReverseOptions), XmlValueKind.Contract, false, "Reverse", "http://www.onvif.org/ver10/schema", 1, true, o => ((PTControlDirectionOptions)o).Reverse, (o, v) => ((PTControlDirectionOptions)o).Reverse = (ReverseOptions)v, null, null, () => new ReverseOptions(), () => new ReverseOptions(), null, null, null, null),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(PTControlDirectionOptionsExtension), typeof(PTControlDirectionOptionsExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, true, o => ((PTControlDirectionOptions)o).Extension, (o, v) => ((PTControlDirectionOptions)o).Extension = (PTControlDirectionOptionsExtension)v, null, null, () => new PTControlDirectionOptionsExtension(), () => new PTControlDirectionOptionsExtension(), null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((PTControlDirectionOptions)o).AnyAttr, (o, v) => ((PTControlDirectionOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[] { }, null, n => new System.Xml.XmlAttribute[n], null, null, null),
            };
        }
    }
}
