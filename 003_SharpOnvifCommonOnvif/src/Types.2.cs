/*
 * Defines five ONVIF schema types that serialize to and from XML through the XmlContract base: a
 * time zone token, a major/minor version pair, a typed likelihood with open content, a pan-tilt
 * control direction, and that direction's extension. Each type describes its members twice: once
 * in hand-written WriteXmlAttributes/WriteXmlContent and ReadXmlAttribute/ReadXmlElement
 * overrides, and once in a lazily built static XmlMember table exposed through XmlMembers. The
 * read overrides are given the reader positioned on one attribute or child element at a time and
 * return whether they consumed it. Types with wildcard content gather unmatched items into arrays
 * through reader.Append and hand those arrays to reader.Trim in EndXmlRead.
 */
namespace SharpOnvifCommon.Onvif {
    using System.Xml.Serialization;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// Holds a single TZ token; the XML type name it reports is "TimeZone", not the class name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class OnvifTimeZone : XmlContract {
        
        /// <summary>
        /// Stays null until a TZ element is read or the property is set; WriteXmlContent passes it
        /// on unchanged even when null.
        /// </summary>
        private string tZField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="token")]
        public string TZ {
            get {
                return this.tZField;
            }
            set {
                this.tZField = value;
            }
        }

        /// <summary>
        /// The XML type name comes from this override, so renaming the class leaves the name used
        /// in XML as "TimeZone".
        /// </summary>
        protected override string XmlTypeName { get { return "TimeZone"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // TZ is the only child, so the content is exactly this one element.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TZ", this.tZField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Both the local name and the namespace must match; a TZ element in any other
            // namespace returns false and is not stored.
            if (((reader.LocalName == "TZ")
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.tZField = reader.ReadElementText();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Per-type cache shared by all instances. LazyInitializer.EnsureInitialized publishes a
        /// single array even if several threads race on the first call, though the factory may run
        /// more than once during such a race.
        /// </summary>
        static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // This table is independent of the Read/Write overrides above; adding, renaming or
            // reordering a property means changing both. The order argument (0 here) mirrors the
            // Order in the XmlElement attribute.
            return LazyInitializer.EnsureInitialized(
                ref s_xmlMembers, static () => new XmlMember[] {
                    new XmlMember(
                        "TZ", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, 
                        "TZ", "http://www.onvif.org/ver10/schema", 
                        0, false, 
                        static o => ((OnvifTimeZone)o).TZ, 
                        static (o, v) => ((OnvifTimeZone)o).TZ = (string)v, 
                        null, 
                        null, 
                        null, 
                        null, 
                        null, 
                        null, 
                        null, 
                        null
                    )
                    ,
                });
        }
        /// <summary>
        /// Every instance returns the same static array, built on the first call to GetXmlMembers.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a fresh empty instance for the base machinery to fill; no fields are copied from
        /// this one.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new OnvifTimeZone();
        }

    }
    
    /// <summary>
    /// Major/minor version pair; both are plain ints that default to 0.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class OnvifVersion : XmlContract {
        
        /// <summary>
        /// An int field cannot be null, so a document without a Major element leaves it at 0,
        /// indistinguishable from an explicit &lt;Major&gt;0&lt;/Major&gt;.
        /// </summary>
        private int majorField;
        
        private int minorField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int Major {
            get {
                return this.majorField;
            }
            set {
                this.majorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int Minor {
            get {
                return this.minorField;
            }
            set {
                this.minorField = value;
            }
        }

        protected override string XmlTypeName { get { return "OnvifVersion"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Both elements are always written, Major before Minor, matching Order 0 and 1, even
            // when their values are 0; writer.ToXml produces the text form of each int.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Major", writer.ToXml(this.majorField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Minor", writer.ToXml(this.minorField));
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // The switch picks the element by local name, then the namespace check confirms it. A
            // match in a wrong namespace breaks out of the switch and falls to return false.
            switch (reader.LocalName)
            {
                case "Major":
                    if (((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")))
                    {
                        // reader.ToInt32 parses the element text; what happens on text that is not
                        // an integer is decided by the reader, not here.
                        this.majorField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Minor":
                    if (((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")))
                    {
                        this.minorField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Same lazily filled per-type cache as in OnvifTimeZone.
        /// </summary>
        static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Both entries pass static () => (int)0 in the same two factory slots, and the orders
            // 0 and 1 match the XmlElement attributes on Major and Minor.
            return LazyInitializer.EnsureInitialized(
                ref s_xmlMembers, static () => new XmlMember[] {
                    new XmlMember(
                        "Major", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, 
                        "Major", "http://www.onvif.org/ver10/schema", 
                        0, false, 
                        static o => ((OnvifVersion)o).Major, 
                        static (o, v) => ((OnvifVersion)o).Major = (int)v, 
                        null, 
                        null, 
                        static () => (int)0, 
                        static () => (int)0, 
                        null, 
                        null, 
                        null, 
                        null
                    )
                    ,
                    new XmlMember(
                        "Minor", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, 
                        "Minor", "http://www.onvif.org/ver10/schema", 
                        1, false, 
                        static o => ((OnvifVersion)o).Minor, 
                        static (o, v) => ((OnvifVersion)o).Minor = (int)v, 
                        null, 
                        null, 
                        static () => (int)0, 
                        static () => (int)0, 
                        null, 
                        null, 
                        null, 
                        null
                    )
                    ,
                });
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new OnvifVersion();
        }

    }
    
    /// <summary>
    /// A Type string and a float Likelihood, followed by open content: any extra child elements go
    /// into Any and any attributes go into AnyAttr.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class OtherType : XmlContract {
        
        private string typeField;
        
        /// <summary>
        /// Defaults to 0f when no Likelihood element is read.
        /// </summary>
        private float likelihoodField;
        
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// There are no declared attributes, so every attribute on the element ends up in this
        /// array.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public float Likelihood {
            get {
                return this.likelihoodField;
            }
            set {
                this.likelihoodField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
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

        protected override string XmlTypeName { get { return "OtherType"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Emits the stored wildcard attributes. Declared content is written separately in
        /// WriteXmlContent.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Writes in schema order: Type (Order 0), Likelihood (Order 1), then the captured
            // wildcard elements (Order 2).
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", this.typeField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Likelihood", writer.ToXml(this.likelihoodField));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Always returns true because any attribute is accepted. For example, an element
            // carrying two attributes leads to two calls, each appending one XmlAttribute.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Unlike OnvifVersion and PTControlDirection, this method never returns false. Recognised
        /// elements are parsed, and everything else is kept as raw XML.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Type":
                    if (((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")))
                    {
                        this.typeField = reader.ReadElementText();
                        return true;
                    }
                    // A Type element in a foreign namespace breaks out here and is then captured
                    // into Any rather than being parsed into typeField.
                    break;
                case "Likelihood":
                    if (((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")))
                    {
                        // reader.ToSingle converts the element text to a float.
                        this.likelihoodField = reader.ToSingle(reader.ReadElementText());
                        return true;
                    }
                    break;
            }
            // Fallthrough for unknown local names and namespace mismatches. For example, <Type
            // xmlns="urn:x"/> ends up in anyField, not in typeField.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs once reading is finished and passes both accumulated arrays to reader.Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Per-type member cache, filled on the first call.
        /// </summary>
        static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The two wildcard entries have an empty name and a null namespace, declare the array
            // type alongside its item type, and supply Array.Empty plus an n-sized array factory.
            // AnyAttr uses order 0 with its second flag set to true, like the other AnyAttribute
            // entries in this file.
            return LazyInitializer.EnsureInitialized(
                ref s_xmlMembers, static () => new XmlMember[] {
                    new XmlMember(
                        "Type", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, 
                        "Type", "http://www.onvif.org/ver10/schema", 
                        0, false, 
                        static o => ((OtherType)o).Type, 
                        static (o, v) => ((OtherType)o).Type = (string)v, 
                        null, 
                        null, 
                        null, 
                        null, 
                        null, 
                        null, 
                        null, 
                        null
                    )
                    ,
                    new XmlMember(
                        "Likelihood", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, 
                        "Likelihood", "http://www.onvif.org/ver10/schema", 
                        1, false, 
                        static o => ((OtherType)o).Likelihood, 
                        static (o, v) => ((OtherType)o).Likelihood = (float)v, 
                        null, 
                        null, 
                        static () => (float)0f, 
                        static () => (float)0f, 
                        null, 
                        null, 
                        null, 
                        null
                    )
                    ,
                    new XmlMember(
                        "Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, 
                        "", null, 
                        2, false, 
                        static o => ((OtherType)o).Any, 
                        static (o, v) => ((OtherType)o).Any = (System.Xml.XmlElement[])v, 
                        null, 
                        null, 
                        static () => Array.Empty<System.Xml.XmlElement>(), 
                        null, 
                        static n => new System.Xml.XmlElement[n], 
                        null, 
                        null, 
                        null
                    )
                    ,
                    new XmlMember(
                        "AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, 
                        "", null, 
                        0, true, 
                        static o => ((OtherType)o).AnyAttr, 
                        static (o, v) => ((OtherType)o).AnyAttr = (System.Xml.XmlAttribute[])v, 
                        null, 
                        null, 
                        static () => Array.Empty<System.Xml.XmlAttribute>(), 
                        null, 
                        static n => new System.Xml.XmlAttribute[n], 
                        null, 
                        null, 
                        null
                    )
                    ,
                });
        }
        /// <summary>
        /// Returns the shared static table.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Factory for an empty OtherType.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new OtherType();
        }

    }
    
    /// <summary>
    /// Pan-tilt direction settings made of three optional child objects (EFlip, Reverse, Extension)
    /// plus wildcard attributes. It has no wildcard element array, so unknown child elements are
    /// not kept.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTControlDirection : XmlContract {
        
        /// <summary>
        /// Reference to a child contract; null until an EFlip element is read or assigned.
        /// </summary>
        private EFlip eFlipField;

        private Reverse reverseField;
        
        /// <summary>
        /// Extension content lives in PTControlDirectionExtension, which captures arbitrary child
        /// elements.
        /// </summary>
        private PTControlDirectionExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EFlip EFlip {
            get {
                return this.eFlipField;
            }
            set {
                this.eFlipField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Reverse Reverse {
            get {
                return this.reverseField;
            }
            set {
                this.reverseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public PTControlDirectionExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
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

        protected override string XmlTypeName { get { return "PTControlDirection"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Writes only the wildcard attributes, since the type has no declared attributes.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Each WriteElement call passes the element name and namespace, then the schema type
            // name and namespace. For Extension these differ: the element is "Extension" but the
            // type is "PTControlDirectionExtension". What happens to null children is left to the
            // writer.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "EFlip", this.eFlipField, "http://www.onvif.org/ver10/schema", "EFlip");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Reverse", this.reverseField, "http://www.onvif.org/ver10/schema", "Reverse");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "PTControlDirectionExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is accepted into anyAttrField, and the method always returns true.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "EFlip":
                    if (((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")))
                    {
                        // ReadElementObject is given a factory for the EFlip instance that
                        // receives the nested content.
                        this.eFlipField = reader.ReadElementObject<EFlip>(static () => new EFlip());
                        return true;
                    }
                    break;
                case "Reverse":
                    if (((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")))
                    {
                        this.reverseField = reader.ReadElementObject<Reverse>(static () => new Reverse());
                        return true;
                    }
                    break;
                case "Extension":
                    if (((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")))
                    {
                        this.extensionField = reader.ReadElementObject<PTControlDirectionExtension>(static () => new PTControlDirectionExtension());
                        return true;
                    }
                    break;
            }
            // Reached for unknown names or matching names in a wrong namespace; false reports that
            // this element was not handled here.
            return false;
        }

        /// <summary>
        /// Only the attribute array needs trimming; child elements are stored as single objects,
        /// not arrays.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Per-type member cache, filled lazily on the first call.
        /// </summary>
        static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The three child entries use XmlValueKind.Contract, set the flag after the order to
            // true, and give a new-instance factory in both factory slots. Orders 0–2 match the
            // XmlElement attributes.
            return LazyInitializer.EnsureInitialized(
                ref s_xmlMembers, static () => new XmlMember[] {
                    new XmlMember(
                        "EFlip", XmlMemberKind.Element, typeof(EFlip), typeof(EFlip), XmlValueKind.Contract, false, 
                        "EFlip", "http://www.onvif.org/ver10/schema", 
                        0, true, 
                        static o => ((PTControlDirection)o).EFlip, 
                        static (o, v) => ((PTControlDirection)o).EFlip = (EFlip)v, 
                        null, 
                        null, 
                        static () => new EFlip(), 
                        static () => new EFlip(), 
                        null, 
                        null, 
                        null, 
                        null
                    )
                    ,
                    new XmlMember(
                        "Reverse", XmlMemberKind.Element, typeof(Reverse), typeof(Reverse), XmlValueKind.Contract, false, 
                        "Reverse", "http://www.onvif.org/ver10/schema", 
                        1, true, 
                        static o => ((PTControlDirection)o).Reverse, 
                        static (o, v) => ((PTControlDirection)o).Reverse = (Reverse)v, 
                        null, 
                        null, 
                        static () => new Reverse(), 
                        static () => new Reverse(), 
                        null, 
                        null, 
                        null, 
                        null
                    )
                    ,
                    new XmlMember(
                        "Extension", XmlMemberKind.Element, typeof(PTControlDirectionExtension), typeof(PTControlDirectionExtension), XmlValueKind.Contract, false, 
                        "Extension", "http://www.onvif.org/ver10/schema", 
                        2, true, 
                        static o => ((PTControlDirection)o).Extension, 
                        static (o, v) => ((PTControlDirection)o).Extension = (PTControlDirectionExtension)v, 
                        null, 
                        null, 
                        static () => new PTControlDirectionExtension(), 
                        static () => new PTControlDirectionExtension(), 
                        null, 
                        null, 
                        null, 
                        null
                    )
                    ,
                    new XmlMember(
                        "AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, 
                        "", null, 
                        0, true, 
                        static o => ((PTControlDirection)o).AnyAttr, 
                        static (o, v) => ((PTControlDirection)o).AnyAttr = (System.Xml.XmlAttribute[])v, 
                        null, 
                        null, 
                        static () => Array.Empty<System.Xml.XmlAttribute>(), 
                        null, 
                        static n => new System.Xml.XmlAttribute[n], 
                        null, 
                        null, 
                        null
                    )
                    ,
                });
        }
        /// <summary>
        /// Returns the shared static table.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Factory for an empty PTControlDirection.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new PTControlDirection();
        }

    }
    
    /// <summary>
    /// Pure open-content holder: every child element and every attribute is stored raw and written
    /// back as-is.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTControlDirectionExtension : XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// ReadXmlElement below appends every child element without checking its namespace, and the
        /// member table lists a null namespace for Any, so this Namespace setting is not used by
        /// the hand-written reader.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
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

        protected override string XmlTypeName { get { return "PTControlDirectionExtension"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Writes the stored wildcard attributes.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The only content is the captured elements, written in the order they were appended.
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Each attribute read is appended, and the method always returns true.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Always returns true, so no child element is ever rejected. Three unknown children
            // produce three Append calls into anyField.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Hands both accumulated arrays to reader.Trim once the element has been fully read.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Per-type member cache, filled on the first call.
        /// </summary>
        static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(
                ref s_xmlMembers, static () => new XmlMember[] {
                    new XmlMember(
                        "Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, 
                        "", null, 
                        0, false, 
                        static o => ((PTControlDirectionExtension)o).Any, 
                        static (o, v) => ((PTControlDirectionExtension)o).Any = (System.Xml.XmlElement[])v, 
                        null, 
                        null, 
                        static () => Array.Empty<System.Xml.XmlElement>(), 
                        null, 
                        static n => new System.Xml.XmlElement[n], 
                        null, 
                        null, 
                        null
                    )
                    ,
                    new XmlMember(
                        "AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, 
                        "", null, 
                        0, true, 
                        static o => ((PTControlDirectionExtension)o).AnyAttr, 
                        static (o, v) => ((PTControlDirectionExtension)o).AnyAttr = (System.Xml.XmlAttribute[])v, 
                        null, 
                        null, 
                        static () => Array.Empty<System.Xml.XmlAttribute>(), 
                        null, 
                        static n => new System.Xml.XmlAttribute[n], 
                        null, 
                        null, 
                        null
                    )
                    ,
                });
        }
        /// <summary>
        /// Returns the shared static table.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Factory for an empty extension instance.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new PTControlDirectionExtension();
        }

    }
}
