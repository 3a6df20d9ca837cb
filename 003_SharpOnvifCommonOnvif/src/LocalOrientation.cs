/*
 * Holds a local pan, tilt and roll as three optional float attributes of the ONVIF schema type
 * LocalOrientation, and keeps every other attribute and every child element as raw XML. Each float
 * has a paired Specified flag. The read methods set the flag when the attribute arrives without a
 * namespace, and WriteXmlAttributes emits the attribute only while its flag is true, so presence
 * survives a read followed by a write. ReadXmlAttribute and ReadXmlElement grow the AnyAttr and
 * Any arrays one item at a time, and EndXmlRead then passes both arrays to the reader's Trim. A
 * static, lazily built member table describes the same properties through getter and setter
 * lambdas, for code that works with XmlMember descriptors rather than these overrides.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using SharpOnvifCommon;
    using SharpOnvifCommon.Xml;
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class LocalOrientation : XmlContract
    {
        /// <summary>
        /// Receives every child element during reading, whatever its name or namespace, because
        /// this type declares no typed child elements.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        private float panField;
        /// <summary>
        /// Decides whether pan is written at all: a float cannot tell 0 from absent, so a pan of 0
        /// with this flag false produces no attribute.
        /// </summary>
        private bool panFieldSpecified;
        private float tiltField;
        private bool tiltFieldSpecified;
        private float rollField;
        private bool rollFieldSpecified;
        /// <summary>
        /// Collects attributes not claimed as pan, tilt or roll, including those three names when
        /// they carry a namespace.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        /// <summary>
        /// Member table shared by all instances, built on first use by GetXmlMembers and never
        /// rebuilt afterwards.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float pan
        {
            get
            {
                return this.panField;
            }
            set
            {
                this.panField = value;
            }
        }
        
        /// <summary>
        /// Not serialized itself; it gates pan in WriteXmlAttributes and is set to true whenever
        /// pan is read from XML, so code that assigns pan directly must also set this for the value
        /// to be written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool panSpecified
        {
            get
            {
                return this.panFieldSpecified;
            }
            set
            {
                this.panFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float tilt
        {
            get
            {
                return this.tiltField;
            }
            set
            {
                this.tiltField = value;
            }
        }
        
        /// <summary>
        /// Plays the same role for tilt that panSpecified plays for pan.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tiltSpecified
        {
            get
            {
                return this.tiltFieldSpecified;
            }
            set
            {
                this.tiltFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float roll
        {
            get
            {
                return this.rollField;
            }
            set
            {
                this.rollField = value;
            }
        }
        
        /// <summary>
        /// Plays the same role for roll that panSpecified plays for pan.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rollSpecified
        {
            get
            {
                return this.rollFieldSpecified;
            }
            set
            {
                this.rollFieldSpecified = value;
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
        protected override string XmlTypeName
        {
            get
            {
                return "LocalOrientation";
            }
        }
        
        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        /// <summary>
        /// Writes attributes in a fixed order: pan, tilt, roll, then the collected extra
        /// attributes. For example, after reading only pan="1.5", panFieldSpecified is true and the
        /// other two flags are false, so the output carries pan alone plus whatever AnyAttr holds.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            if (panFieldSpecified) {
                writer.WriteAttributeString(null, "pan", writer.ToXml(this.panField));
            }
            if (tiltFieldSpecified) {
                writer.WriteAttributeString(null, "tilt", writer.ToXml(this.tiltField));
            }
            if (rollFieldSpecified) {
                writer.WriteAttributeString(null, "roll", writer.ToXml(this.rollField));
            }
            // Extra attributes always follow the known ones, so their positions among the original
            // attributes are not kept.
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // There are no typed children; the only content written is the elements gathered in
            // Any.
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// Always returns true: every attribute is claimed here, either into a typed field or into
        /// AnyAttr, so this type never hands an attribute back to the caller.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            switch (reader.LocalName) {
                case "pan":
                    // A pan attribute that has a namespace does not match; it falls through the
                    // break to the AnyAttr path below.
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.panField = reader.ToSingle(reader.AttributeValue);
                        // Setting the flag here is what makes the parsed value reappear when the
                        // object is written again.
                        this.panFieldSpecified = true;
                        return true;
                    }
                    break;
                case "tilt":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.tiltField = reader.ToSingle(reader.AttributeValue);
                        this.tiltFieldSpecified = true;
                        return true;
                    }
                    break;
                case "roll":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.rollField = reader.ToSingle(reader.AttributeValue);
                        this.rollFieldSpecified = true;
                        return true;
                    }
                    break;
            }
            // Reached for unknown names and for pan, tilt or roll in a namespace; each such
            // attribute is appended, so repeats add entries rather than replace them.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        /// <summary>
        /// Every child element is appended to Any and reported as handled, so the caller never sees
        /// an unclaimed child of this element.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        /// <summary>
        /// Both arrays were grown one item at a time by Append while reading; they go through Trim
        /// once reading ends.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        /// <summary>
        /// LazyInitializer.EnsureInitialized builds the table only if the field is null. Under a
        /// race BuildXmlMembers may run more than once, but every caller gets the single array
        /// stored in the field.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers { get => GetXmlMembers(); }
        /// <summary>
        /// Returns a fresh instance with every Specified flag false and both arrays null.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new LocalOrientation();
        
        /// <summary>
        /// Describes the five serialized members in property order: Any, pan, tilt, roll, AnyAttr.
        /// The three floats get lambdas for their Specified flags and factories returning 0f, while
        /// the two array members get an empty-array factory and a factory that makes an array of
        /// length n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            // Each lambda casts its object argument to LocalOrientation, and the float setters
            // unbox with (float), so passing a boxed value of another type, such as a double,
            // throws.
            return new XmlMember[] {new SharpOnvifCommon.Xml.XmlMember(
                        "Any",
                        SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
                        typeof(global::System.Xml.XmlElement[]),
                        typeof(global::System.Xml.XmlElement),
                        SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
                        true,
                        "",
                        null,
                        0,
                        false,
                        o => ((LocalOrientation)o).Any,
                        (o, v) => ((LocalOrientation)o).Any = (global::System.Xml.XmlElement[])v,
                        null,
                        null,
                        () => new global::System.Xml.XmlElement[0],
                        null,
                        n => new global::System.Xml.XmlElement[n],
                        null,
                        null,
                        null), new SharpOnvifCommon.Xml.XmlMember(
                        "pan",
                        SharpOnvifCommon.Xml.XmlMemberKind.Attribute,
                        typeof(float),
                        typeof(float),
                        SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                        false,
                        "pan",
                        null,
                        0,
                        true,
                        o => ((LocalOrientation)o).pan,
                        (o, v) => ((LocalOrientation)o).pan = (float)v,
                        o => ((LocalOrientation)o).panSpecified,
                        (o, v) => ((LocalOrientation)o).panSpecified = v,
                        () => 0f,
                        () => 0f,
                        null,
                        null,
                        null,
                        null), new SharpOnvifCommon.Xml.XmlMember(
                        "tilt",
                        SharpOnvifCommon.Xml.XmlMemberKind.Attribute,
                        typeof(float),
                        typeof(float),
                        SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                        false,
                        "tilt",
                        null,
                        0,
                        true,
                        o => ((LocalOrientation)o).tilt,
                        (o, v) => ((LocalOrientation)o).tilt = (float)v,
                        o => ((LocalOrientation)o).tiltSpecified,
                        (o, v) => ((LocalOrientation)o).tiltSpecified = v,
                        () => 0f,
                        () => 0f,
                        null,
                        null,
                        null,
                        null), new SharpOnvifCommon.Xml.XmlMember(
                        "roll",
                        SharpOnvifCommon.Xml.XmlMemberKind.Attribute,
                        typeof(float),
                        typeof(float),
                        SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                        false,
                        "roll",
                        null,
                        0,
                        true,
                        o => ((LocalOrientation)o).roll,
                        (o, v) => ((LocalOrientation)o).roll = (float)v,
                        o => ((LocalOrientation)o).rollSpecified,
                        (o, v) => ((LocalOrientation)o).rollSpecified = v,
                        () => 0f,
                        () => 0f,
                        null,
                        null,
                        null,
                        null), new SharpOnvifCommon.Xml.XmlMember(
                        "AnyAttr",
                        SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute,
                        typeof(global::System.Xml.XmlAttribute[]),
                        typeof(global::System.Xml.XmlAttribute),
                        SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute,
                        true,
                        "",
                        null,
                        0,
                        true,
                        o => ((LocalOrientation)o).AnyAttr,
                        (o, v) => ((LocalOrientation)o).AnyAttr = (global::System.Xml.XmlAttribute[])v,
                        null,
                        null,
                        () => new global::System.Xml.XmlAttribute[0],
                        null,
                        n => new global::System.Xml.XmlAttribute[n],
                        null,
                        null,
                        null)};
        }
    }
}
