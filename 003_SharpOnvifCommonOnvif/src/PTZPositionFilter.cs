/*
 * Maps the ONVIF PTZPositionFilter schema type to and from XML by hand. It holds two PTZVector
 * bounds, an EnterOrExit flag, and catch-all lists for unrecognized child elements and attributes.
 * WriteXmlAttributes and WriteXmlContent emit the fields in schema order. ReadXmlAttribute and
 * ReadXmlElement each take one node per call, routing known names into fields and everything else
 * into the Any and AnyAttr arrays, which EndXmlRead then passes to Trim. A static member table,
 * built lazily once and shared by all instances, describes the same five members with getter and
 * setter lambdas.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPositionFilter : XmlContract
    {
        /// <remarks/>
        [XmlElement(Order = 0)]
        public PTZVector MinPosition
        {
            get
            {
                return this.minPositionField;
            }
            set
            {
                this.minPositionField = value;
            }
        }
        /// <remarks/>
        [XmlElement(Order = 1)]
        public PTZVector MaxPosition
        {
            get
            {
                return this.maxPositionField;
            }
            set
            {
                this.maxPositionField = value;
            }
        }
        /// <remarks/>
        [XmlElement(Order = 2)]
        public bool EnterOrExit
        {
            get
            {
                return this.enterOrExitField;
            }
            set
            {
                this.enterOrExitField = value;
            }
        }
        /// <remarks/>
        [XmlAnyElement(Order = 3)]
        public System.Xml.XmlElement[] Any
        {
            // Returns the catch-all element array, which stays null on a new instance until
            // reading appends to it or a caller assigns one.
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }
        /// <remarks/>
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

        /// <summary>
        /// Repeats the class name and the namespace from the class's XmlTypeAttribute as string
        /// literals.
        /// </summary>
        protected override string XmlTypeName => "PTZPositionFilter";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// The type has no named attributes of its own, so only the catch-all attributes are
        /// written.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(
                this.anyAttrField);
        }

        /// <summary>
        /// Writes the children in the order of the XmlElement Order values 0 to 3: MinPosition,
        /// MaxPosition, EnterOrExit, then any extra elements, so unknown content stays after the
        /// known fields on output.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MinPosition", this.minPositionField, "http://www.onvif.org/ver10/schema", "PTZVector");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MaxPosition", this.maxPositionField, "http://www.onvif.org/ver10/schema", "PTZVector");
            // EnterOrExit is a plain bool, so it is written on every call, even when it still
            // holds its default false.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "EnterOrExit", writer.ToXml(this.enterOrExitField));
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every attribute, whatever its name or namespace, is appended to anyAttrField, and the
        /// method returns true for each one.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(
                ref this.anyAttrField,
                reader.ReadAnyAttribute());

            return true;
        }

        /// <summary>
        /// Reads one child element per call. A known name counts only when its namespace is the
        /// ONVIF schema namespace, so a MinPosition in another namespace fails the when guard and
        /// ends in anyField. A repeated MinPosition overwrites the earlier one, because the field
        /// is assigned rather than collected.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "MinPosition" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.minPositionField = reader.ReadElementObject(() => new PTZVector());
                    return true;
                case "MaxPosition" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.maxPositionField = reader.ReadElementObject(() => new PTZVector());
                    return true;
                case "EnterOrExit" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // The element text is turned into a bool by the reader's ToBoolean helper,
                    // which also decides what happens with text that is not a boolean.
                    this.enterOrExitField = reader.ToBoolean(reader.ReadElementText());
                    return true;
            }

            // Anything not matched above is kept rather than dropped, so the method returns true
            // for every element.
            reader.Append(
                ref this.anyField,
                reader.ReadAnyElement());

            return true;
        }

        /// <summary>
        /// Passes both catch-all arrays, which Append filled during reading, to Trim by reference,
        /// so Trim may replace either array.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(
                ref this.anyField);

            reader.Trim(
                ref this.anyAttrField);
        }

        /// <summary>
        /// Builds the member table on the first call and stores it in s_xmlMembers. If several
        /// threads race, LazyInitializer may run BuildXmlMembers more than once but publishes a
        /// single array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(
                ref s_xmlMembers,
                BuildXmlMembers);
        }

        /// <summary>
        /// Every instance returns the same shared table, not a per-object copy.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers =>
            GetXmlMembers();

        /// <summary>
        /// Returns a new filter with both vectors and both catch-all arrays null and EnterOrExit
        /// false.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new PTZPositionFilter();
        }

        /// <summary>
        /// Describes the five serialized members with the same local names, namespace and order
        /// values used by the XmlElement attributes and by the read and write methods above, so a
        /// renamed or reordered member has to change in all three places. Each lambda casts its
        /// object argument to PTZPositionFilter and throws InvalidCastException for any other type.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember(
                    "MinPosition",
                    XmlMemberKind.Element,
                    typeof(PTZVector),
                    typeof(PTZVector),
                    XmlValueKind.Contract,
                    false,
                    "MinPosition",
                    "http://www.onvif.org/ver10/schema",
                    0,
                    false,
                    o => ((PTZPositionFilter)o).MinPosition,
                    (o, v) => ((PTZPositionFilter)o).MinPosition = (PTZVector)v,
                    null,
                    null,
                    () => new PTZVector(),
                    () => new PTZVector()),
                new XmlMember(
                    "MaxPosition",
                    XmlMemberKind.Element,
                    typeof(PTZVector),
                    typeof(PTZVector),
                    XmlValueKind.Contract,
                    false,
                    "MaxPosition",
                    "http://www.onvif.org/ver10/schema",
                    1,
                    false,
                    o => ((PTZPositionFilter)o).MaxPosition,
                    (o, v) => ((PTZPositionFilter)o).MaxPosition = (PTZVector)v,
                    null,
                    null,
                    () => new PTZVector(),
                    () => new PTZVector()),
                new XmlMember(
                    "EnterOrExit",
                    XmlMemberKind.Element,
                    typeof(bool),
                    typeof(bool),
                    XmlValueKind.Primitive,
                    false,
                    "EnterOrExit",
                    "http://www.onvif.org/ver10/schema",
                    2,
                    false,
                    o => ((PTZPositionFilter)o).EnterOrExit,
                    (o, v) => ((PTZPositionFilter)o).EnterOrExit = (bool)v,
                    null,
                    null,
                    () => false,
                    () => false),
                new XmlMember(
                    "Any",
                    XmlMemberKind.AnyElement,
                    typeof(System.Xml.XmlElement[]),
                    typeof(System.Xml.XmlElement),
                    XmlValueKind.XmlElement,
                    true,
                    "",
                    null,
                    3,
                    false,
                    o => ((PTZPositionFilter)o).Any,
                    (o, v) => ((PTZPositionFilter)o).Any = (System.Xml.XmlElement[])v,
                    null,
                    null,
                    () => new System.Xml.XmlElement[0],
                    null,
                    n => new System.Xml.XmlElement[n]),
                new XmlMember(
                    "AnyAttr",
                    XmlMemberKind.AnyAttribute,
                    typeof(System.Xml.XmlAttribute[]),
                    typeof(System.Xml.XmlAttribute),
                    XmlValueKind.XmlAttribute,
                    true,
                    "",
                    null,
                    0,
                    true,
                    o => ((PTZPositionFilter)o).AnyAttr,
                    (o, v) => ((PTZPositionFilter)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                    null,
                    null,
                    () => new System.Xml.XmlAttribute[0],
                    null,
                    n => new System.Xml.XmlAttribute[n])
            };
        }

        private PTZVector minPositionField;

        private PTZVector maxPositionField;

        private bool enterOrExitField;

        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;
        /// <summary>
        /// Shared by every PTZPositionFilter and set only through GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
    }
}
