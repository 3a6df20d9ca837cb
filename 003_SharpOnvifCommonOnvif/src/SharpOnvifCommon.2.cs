/*
 * Two ONVIF schema data contracts: a licence plate record and a local x/y/z position. Each one
 * serializes itself by overriding the hooks of the XmlContract base. Writing emits attributes
 * first, then child elements in a fixed order. Reading passes each attribute or element to a
 * dispatcher that matches on local name and namespace. Anything unmatched is appended to the Any
 * or AnyAttr arrays, and both arrays are passed to reader.Trim once reading ends. Each class also
 * exposes a lazily built static table of XmlMember descriptors, shared by all instances, holding
 * getters, setters and factories for every serialized member.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Licence plate reading made of four StringLikelihood parts. Unknown child elements and
    /// attributes are kept so they can be written back out.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class LicensePlateInfo : XmlContract
    {
        /// <summary>
        /// Each of the four StringLikelihood fields below is filled only by ReadXmlElement or the
        /// property setter; if no matching element is read, it stays null.
        /// </summary>
        private StringLikelihood plateNumberField;
        
        private StringLikelihood plateTypeField;
        
        private StringLikelihood countryCodeField;
        
        private StringLikelihood issuingEntityField;
        
        /// <summary>
        /// Holds child elements that matched none of the four named elements. They are collected
        /// during reading and written after IssuingEntity.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Holds every attribute of this element, because this type declares no named attributes
        /// for the reader to match first.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// The Order values 0 to 4 on these properties match the order WriteXmlContent writes them
        /// and the ordinals in BuildXmlMembers.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public StringLikelihood PlateNumber
        {
            get
            {
                return this.plateNumberField;
            }
            set
            {
                this.plateNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public StringLikelihood PlateType
        {
            get
            {
                return this.plateTypeField;
            }
            set
            {
                this.plateTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public StringLikelihood CountryCode
        {
            get
            {
                return this.countryCodeField;
            }
            set
            {
                this.countryCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public StringLikelihood IssuingEntity
        {
            get
            {
                return this.issuingEntityField;
            }
            set
            {
                this.issuingEntityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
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
        /// <summary>
        /// The type name and namespace here are the values the base class is given for this
        /// contract's XML type.
        /// </summary>
        protected override string XmlTypeName => "LicensePlateInfo";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Only the catch-all attributes are written, because this type has no named attributes.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        /// <summary>
        /// Elements are written in the fixed sequence PlateNumber, PlateType, CountryCode,
        /// IssuingEntity, then any extras. Reordering these calls changes the element order in the
        /// output.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"PlateNumber", this.plateNumberField, @"http://www.onvif.org/ver10/schema", @"StringLikelihood");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"PlateType", this.plateTypeField, @"http://www.onvif.org/ver10/schema", @"StringLikelihood");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"CountryCode", this.countryCodeField, @"http://www.onvif.org/ver10/schema", @"StringLikelihood");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"IssuingEntity", this.issuingEntityField, @"http://www.onvif.org/ver10/schema", @"StringLikelihood");
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// Returns true for every attribute. Each one is read as a raw XmlAttribute and passed to
        /// reader.Append by ref, so the reader may replace the array.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Called once per child element. A match needs both the local name and the ONVIF schema
        /// namespace, so a PlateNumber element in another namespace falls through to Any. If the
        /// same element appears twice, the later one overwrites the earlier one.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            if (reader.LocalName == @"PlateNumber" && reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
            {
                // The factory lambda supplies the empty StringLikelihood that the reader fills
                // from the element's content.
                this.plateNumberField = reader.ReadElementObject<StringLikelihood>(() => new StringLikelihood());
                return true;
            }
            else if (reader.LocalName == @"PlateType" && reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
            {
                this.plateTypeField = reader.ReadElementObject<StringLikelihood>(() => new StringLikelihood());
                return true;
            }
            else if (reader.LocalName == @"CountryCode" && reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
            {
                this.countryCodeField = reader.ReadElementObject<StringLikelihood>(() => new StringLikelihood());
                return true;
            }
            else if (reader.LocalName == @"IssuingEntity" && reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
            {
                this.issuingEntityField = reader.ReadElementObject<StringLikelihood>(() => new StringLikelihood());
                return true;
            }
            // Any element not matched above lands here, so the method returns true for every
            // element.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs after all attributes and elements are read, giving the reader one pass over the two
        /// catch-all arrays that Append built up.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Cache for the member table. It starts null and is filled on first use by GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// LazyInitializer.EnsureInitialized publishes one array into s_xmlMembers. Under a race
        /// BuildXmlMembers may run more than once, but every caller receives the same stored array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        /// <summary>
        /// The instance property returns the same shared static table, so no instance builds its
        /// own.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Gives the base a fresh empty instance of this exact type.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new LicensePlateInfo();

        /// <summary>
        /// One descriptor per serialized member. Each pairs the property name and XML kind with
        /// typed get and set lambdas and default-value factories. The catch-all entries also carry
        /// an array factory n =&gt; new T[n] and an empty-array default.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
           new XmlMember(nameof(PlateNumber), XmlMemberKind.Element, typeof(StringLikelihood), typeof(StringLikelihood), XmlValueKind.Contract, false, @"PlateNumber", @"http://www.onvif.org/ver10/schema", 0, false, o => ((LicensePlateInfo)o).PlateNumber, (o, v) => ((LicensePlateInfo)o).PlateNumber = (StringLikelihood)v, null, null, () => new StringLikelihood(), () => new StringLikelihood(), null, null, null, null), 
           new XmlMember(nameof(PlateType), XmlMemberKind.Element, typeof(StringLikelihood), typeof(StringLikelihood), XmlValueKind.Contract, false, @"PlateType", @"http://www.onvif.org/ver10/schema", 1, true, o => ((LicensePlateInfo)o).PlateType, (o, v) => ((LicensePlateInfo)o).PlateType = (StringLikelihood)v, null, null, () => new StringLikelihood(), () => new StringLikelihood(), null, null, null, null),
           new XmlMember(nameof(CountryCode), XmlMemberKind.Element, typeof(StringLikelihood), typeof(StringLikelihood), XmlValueKind.Contract, false, @"CountryCode", @"http://www.onvif.org/ver10/schema", 2, true, o => ((LicensePlateInfo)o).CountryCode, (o, v) => ((LicensePlateInfo)o).CountryCode = (StringLikelihood)v, null, null, () => new StringLikelihood(), () => new StringLikelihood(), null, null, null, null), 
           new XmlMember(nameof(IssuingEntity), XmlMemberKind.Element, typeof(StringLikelihood), typeof(StringLikelihood), XmlValueKind.Contract, false, @"IssuingEntity", @"http://www.onvif.org/ver10/schema", 3, true, o => ((LicensePlateInfo)o).IssuingEntity, (o, v) => ((LicensePlateInfo)o).IssuingEntity = (StringLikelihood)v, null, null, () => new StringLikelihood(), () => new StringLikelihood(), null, null, null, null), 
           new XmlMember(nameof(Any), XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, @"", null, 4, false, o => ((LicensePlateInfo)o).Any, (o, v) => ((LicensePlateInfo)o).Any = (System.Xml.XmlElement[])v, null, null, () => (new System.Xml.XmlElement[0]), null, n => new System.Xml.XmlElement[n], null, null, null), 
           new XmlMember(nameof(AnyAttr), XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, @"", null, 0, true, o => ((LicensePlateInfo)o).AnyAttr, (o, v) => ((LicensePlateInfo)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => (new System.Xml.XmlAttribute[0]), null, n => new System.Xml.XmlAttribute[n], null, null, null),
        };
    }
    
    /// <summary>
    /// Point with optional float attributes x, y and z, plus catch-all child elements and
    /// attributes.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class LocalLocation : XmlContract
    {
        
        /// <summary>
        /// Unlike LicensePlateInfo, this type declares no named child elements, so every child
        /// element is collected here.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private float xField;
        
        /// <summary>
        /// Each Specified flag records whether its coordinate is present. A float cannot be null,
        /// so without the flag an absent attribute could not be told apart from 0.
        /// </summary>
        private bool xFieldSpecified;
        
        private float yField;
        
        private bool yFieldSpecified;
        
        private float zField;
        
        private bool zFieldSpecified;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Extra child elements, written as the element's only content.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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
        /// The x, y and z values are serialized only when their matching Specified flag is true;
        /// setting the value alone does not set the flag.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float x
        {
            get
            {
                return this.xField;
            }
            set
            {
                this.xField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps these flags out of the XML itself; they only gate whether x, y and z are
        /// written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool xSpecified
        {
            get
            {
                return this.xFieldSpecified;
            }
            set
            {
                this.xFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float y
        {
            get
            {
                return this.yField;
            }
            set
            {
                this.yField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ySpecified
        {
            get
            {
                return this.yFieldSpecified;
            }
            set
            {
                this.yFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float z
        {
            get
            {
                return this.zField;
            }
            set
            {
                this.zField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool zSpecified
        {
            get
            {
                return this.zFieldSpecified;
            }
            set
            {
                this.zFieldSpecified = value;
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
        protected override string XmlTypeName => "LocalLocation";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// For example, with x = 0 and xSpecified false, no x attribute is written. With y = 2.5
        /// and ySpecified true, a y attribute is written using writer.ToXml's text form of 2.5. The
        /// extra attributes always follow x, y and z.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            if (this.xFieldSpecified)
            {
                // A null namespace writes x as an unqualified attribute, matching the
                // empty-namespace check in ReadXmlAttribute.
                writer.WriteAttributeString(null, @"x", writer.ToXml(this.xField));
            }
            if (this.yFieldSpecified)
            {
                writer.WriteAttributeString(null, @"y", writer.ToXml(this.yField));
            }
            if (this.zFieldSpecified)
            {
                writer.WriteAttributeString(null, @"z", writer.ToXml(this.zField));
            }
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        /// <summary>
        /// The content holds only the catch-all elements, because this type has no named children.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// Attributes named x, y or z are taken only when they have no namespace. A namespaced x
        /// goes to AnyAttr instead. Reading a coordinate sets its Specified flag, so it will be
        /// written back out.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            if (reader.LocalName == @"x" && string.IsNullOrEmpty(reader.NamespaceUri))
            {
                // reader.ToSingle turns the attribute text into a float. For input "1.5", xField
                // becomes 1.5f and xFieldSpecified becomes true.
                this.xField = reader.ToSingle(reader.AttributeValue);
                this.xFieldSpecified = true;
                return true;
            }
            else if (reader.LocalName == @"y" && string.IsNullOrEmpty(reader.NamespaceUri))
            {
                this.yField = reader.ToSingle(reader.AttributeValue);
                this.yFieldSpecified = true;
                return true;
            }
            else if (reader.LocalName == @"z" && string.IsNullOrEmpty(reader.NamespaceUri))
            {
                this.zField = reader.ToSingle(reader.AttributeValue);
                this.zFieldSpecified = true;
                return true;
            }
            // Every other attribute is kept, so the method returns true in all cases.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Every child element goes to the catch-all array, because no element name is matched.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Post-read pass over both catch-all arrays, the same as in LicensePlateInfo.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Static cache of the member table, shared by all LocalLocation instances and filled on
        /// first call.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// Uses the same lazy, single-published initialization as LicensePlateInfo.GetXmlMembers.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new LocalLocation();

        /// <summary>
        /// The x, y and z entries pass lambdas that read and set their Specified flags, so code
        /// using the table can honour presence the same way WriteXmlAttributes does. Their default
        /// factories return 0f.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
           new XmlMember(nameof(Any), XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, @"", null, 0, false, o => ((LocalLocation)o).Any, (o, v) => ((LocalLocation)o).Any = (System.Xml.XmlElement[])v, null, null, () => (new System.Xml.XmlElement[0]), null, n => new System.Xml.XmlElement[n], null, null, null), 
           new XmlMember(nameof(x), XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, @"x", null, 0, true, o => ((LocalLocation)o).x, (o, v) => ((LocalLocation)o).x = (float)v, o => ((LocalLocation)o).xSpecified, (o, v) => ((LocalLocation)o).xSpecified = v, () => default(float), () => default(float), null, null, null, null), 
           new XmlMember(nameof(y), XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, @"y", null, 0, true, o => ((LocalLocation)o).y, (o, v) => ((LocalLocation)o).y = (float)v, o => ((LocalLocation)o).ySpecified, (o, v) => ((LocalLocation)o).ySpecified = v, () => default(float), () => default(float), null, null, null, null), 
           new XmlMember(nameof(z), XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, @"z", null, 0, true, o => ((LocalLocation)o).z, (o, v) => ((LocalLocation)o).z = (float)v, o => ((LocalLocation)o).zSpecified, (o, v) => ((LocalLocation)o).zSpecified = v, () => default(float), () => default(float), null, null, null, null), 
           new XmlMember(nameof(AnyAttr), XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, @"", null, 0, true, o => ((LocalLocation)o).AnyAttr, (o, v) => ((LocalLocation)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => (new System.Xml.XmlAttribute[0]), null, n => new System.Xml.XmlAttribute[n], null, null, null),
        };
    }
}
