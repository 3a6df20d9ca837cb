/*
 * Maps the ONVIF PTZPresetTourOptions type to and from XML. It holds an AutoStart flag, nested
 * StartingCondition and TourSpot option objects, and catch-all lists for unrecognized child
 * elements and attributes. WriteXmlContent emits the three known elements in schema order and then
 * the extra elements. ReadXmlElement routes each child to a field by local name and ONVIF
 * namespace and appends anything else to Any, while every attribute goes to AnyAttr. EndXmlRead
 * passes both catch-all arrays to Trim once reading ends. A static member table, built lazily once
 * and shared by all instances, lists the same five members.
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
    public class PTZPresetTourOptions : XmlContract
    {
        /// <remarks/>
        [XmlElement(Order = 0)]
        public bool AutoStart
        {
            get
            {
                return this.autoStartField;
            }
            set
            {
                this.autoStartField = value;
            }
        }
        /// <remarks/>
        [XmlElement(Order = 1)]
        public PTZPresetTourStartingConditionOptions StartingCondition
        {
            get
            {
                return this.startingConditionField;
            }
            set
            {
                this.startingConditionField = value;
            }
        }
        /// <remarks/>
        [XmlElement(Order = 2)]
        public PTZPresetTourSpotOptions TourSpot
        {
            get
            {
                return this.tourSpotField;
            }
            set
            {
                this.tourSpotField = value;
            }
        }
        /// <remarks/>
        [XmlAnyElement(Order = 3)]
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

        protected override string XmlTypeName => "PTZPresetTourOptions";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// The type has no named attributes, so only the catch-all attributes are written.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(
                this.anyAttrField);
        }

        /// <summary>
        /// Follows the XmlElement Order values 0 to 3: AutoStart, StartingCondition, TourSpot, then
        /// the extra elements, so unknown content stays after the known fields on output.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // AutoStart is a non-nullable bool, so it is written on every call, even when it is
            // still false from construction.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AutoStart", writer.ToXml(this.autoStartField));
            // The nested objects are written with their own schema type names,
            // PTZPresetTourStartingConditionOptions and PTZPresetTourSpotOptions, passed as the
            // last two arguments.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "StartingCondition", this.startingConditionField, "http://www.onvif.org/ver10/schema", "PTZPresetTourStartingConditionOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "TourSpot", this.tourSpotField, "http://www.onvif.org/ver10/schema", "PTZPresetTourSpotOptions");
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every attribute ends up in anyAttrField, and the method returns true for all of them.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(
                ref this.anyAttrField,
                reader.ReadAnyAttribute());

            return true;
        }

        /// <summary>
        /// For example, a TourSpot child in the ONVIF namespace becomes a new
        /// PTZPresetTourSpotOptions in tourSpotField. A TourSpot in any other namespace fails the
        /// when guard and is appended to anyField. A second TourSpot in the ONVIF namespace
        /// replaces the first.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "AutoStart" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // The element text is turned into a bool by the reader's ToBoolean helper.
                    this.autoStartField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "StartingCondition" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // ReadElementObject gets a factory lambda that creates the nested options
                    // object it reads into.
                    this.startingConditionField = reader.ReadElementObject(() => new PTZPresetTourStartingConditionOptions());
                    return true;
                case "TourSpot" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.tourSpotField = reader.ReadElementObject(() => new PTZPresetTourSpotOptions());
                    return true;
            }

            // Unmatched elements are kept, not skipped, so this method returns true for every
            // child.
            reader.Append(
                ref this.anyField,
                reader.ReadAnyElement());

            return true;
        }

        /// <summary>
        /// Runs Trim on both arrays that Append may have grown during reading, passing each by
        /// reference.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(
                ref this.anyField);

            reader.Trim(
                ref this.anyAttrField);
        }

        /// <summary>
        /// Builds the table once through LazyInitializer. Under a race BuildXmlMembers may run more
        /// than once, but a single array is stored and returned to all callers.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(
                ref s_xmlMembers,
                BuildXmlMembers);
        }

        /// <summary>
        /// All instances share the one table.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers =>
            GetXmlMembers();

        /// <summary>
        /// Returns a fresh options object with AutoStart false and every reference field null.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new PTZPresetTourOptions();
        }

        /// <summary>
        /// The names, namespace and order values here repeat those in the property attributes and
        /// in the read and write methods, so a change to one member must be made in each place. The
        /// two nested option members carry factory lambdas for their own types, AutoStart carries
        /// lambdas that return false, and only the two catch-all arrays carry a factory for arrays
        /// of length n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember(
                    "AutoStart",
                    XmlMemberKind.Element,
                    typeof(bool),
                    typeof(bool),
                    XmlValueKind.Primitive,
                    false,
                    "AutoStart",
                    "http://www.onvif.org/ver10/schema",
                    0,
                    false,
                    o => ((PTZPresetTourOptions)o).AutoStart,
                    (o, v) => ((PTZPresetTourOptions)o).AutoStart = (bool)v,
                    null,
                    null,
                    () => false,
                    () => false),
                new XmlMember(
                    "StartingCondition",
                    XmlMemberKind.Element,
                    typeof(PTZPresetTourStartingConditionOptions),
                    typeof(PTZPresetTourStartingConditionOptions),
                    XmlValueKind.Contract,
                    false,
                    "StartingCondition",
                    "http://www.onvif.org/ver10/schema",
                    1,
                    false,
                    o => ((PTZPresetTourOptions)o).StartingCondition,
                    (o, v) => ((PTZPresetTourOptions)o).StartingCondition = (PTZPresetTourStartingConditionOptions)v,
                    null,
                    null,
                    () => new PTZPresetTourStartingConditionOptions(),
                    () => new PTZPresetTourStartingConditionOptions()),
                new XmlMember(
                    "TourSpot",
                    XmlMemberKind.Element,
                    typeof(PTZPresetTourSpotOptions),
                    typeof(PTZPresetTourSpotOptions),
                    XmlValueKind.Contract,
                    false,
                    "TourSpot",
                    "http://www.onvif.org/ver10/schema",
                    2,
                    false,
                    o => ((PTZPresetTourOptions)o).TourSpot,
                    (o, v) => ((PTZPresetTourOptions)o).TourSpot = (PTZPresetTourSpotOptions)v,
                    null,
                    null,
                    () => new PTZPresetTourSpotOptions(),
                    () => new PTZPresetTourSpotOptions()),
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
                    o => ((PTZPresetTourOptions)o).Any,
                    (o, v) => ((PTZPresetTourOptions)o).Any = (System.Xml.XmlElement[])v,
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
                    o => ((PTZPresetTourOptions)o).AnyAttr,
                    (o, v) => ((PTZPresetTourOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                    null,
                    null,
                    () => new System.Xml.XmlAttribute[0],
                    null,
                    n => new System.Xml.XmlAttribute[n])
            };
        }

        private bool autoStartField;

        private PTZPresetTourStartingConditionOptions startingConditionField;

        private PTZPresetTourSpotOptions tourSpotField;

        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;
        /// <summary>
        /// Shared across instances and set only through GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
    }
}
