/*
 * Holds four integer ranges (X, Y, width, height) and maps them to and from child elements in the
 * ONVIF schema namespace. WriteXmlContent writes the children in one fixed sequence. Reading goes
 * one child at a time: ReadXmlElement claims only the four known names and assigns the matching
 * field. A static member table, built once on first use, describes the same four members with
 * getters, setters and factories for code that works from metadata. The write sequence, the Order
 * values on the properties and the Order values in the table all run 0 to 3, so a change to one
 * needs the same change in the others.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;

/// <summary>
/// Places the type in the ONVIF schema namespace, the same value that XmlTypeNamespace returns
/// below.
/// </summary>
[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class IntRectangleRange : XmlContract
{
        /// <summary>
        /// Stays null until it is set or read. WriteXmlContent passes it to WriteElement unchecked,
        /// so IXmlWriter decides what a null range produces.
        /// </summary>
        private IntRange xRangeField;

        private IntRange yRangeField;

        private IntRange widthRangeField;

        private IntRange heightRangeField;
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public IntRange XRange {
            get {
                return this.xRangeField;
            }
            set {
                this.xRangeField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public IntRange YRange {
            get {
                return this.yRangeField;
            }
            set {
                this.yRangeField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public IntRange WidthRange {
            get {
                return this.widthRangeField;
            }
            set {
                this.widthRangeField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public IntRange HeightRange {
            get {
                return this.heightRangeField;
            }
            set {
                this.heightRangeField = value;
            }
        }

        /// <summary>
        /// Gives the XmlContract base this type's local name. It matches the class name and the
        /// namespace given in the XmlType attribute.
        /// </summary>
        protected override string XmlTypeName
        {
            get
            {
                return "IntRectangleRange";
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
        /// Emits XRange, YRange, WidthRange and HeightRange in that order, matching Order 0 to 3.
        /// There is no null test here, so IXmlWriter.WriteElement decides what a null field
        /// produces.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Write members in order
            writer.WriteElement("http://www.onvif.org/ver10/schema", "XRange", xRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "YRange", yRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "WidthRange", widthRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "HeightRange", heightRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // A match needs both the local name and the namespace. For example, an XRange element
            // in another namespace falls to default and returns false, and the caller handles it.
            // A repeated element replaces the earlier value, because each case assigns the field
            // instead of appending.
            switch (reader.LocalName)
            {
                case "XRange" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // The factory gives the reader a new IntRange to fill, so a value read earlier
                    // is never changed in place.
                    this.xRangeField = reader.ReadElementObject(() => new IntRange());
                    return true;
                case "YRange" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.yRangeField = reader.ReadElementObject(() => new IntRange());
                    return true;
                case "WidthRange" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.widthRangeField = reader.ReadElementObject(() => new IntRange());
                    return true;
                case "HeightRange" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.heightRangeField = reader.ReadElementObject(() => new IntRange());
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Shared by all instances. It stays null until the first call to GetXmlMembers.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        /// <summary>
        /// LazyInitializer.EnsureInitialized stores the built array in s_xmlMembers on first use.
        /// If callers race, BuildXmlMembers may run more than once, but only one array is kept and
        /// every caller gets that one. The ! tells the compiler the result is no longer null.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

        /// <summary>
        /// Returns the shared static table, so every instance reports the same object.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Lets the base create an empty instance of this exact type without knowing it statically.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new IntRectangleRange();

        /// <summary>
        /// Each of the four entries is an element of kind Contract with declared type and item type
        /// IntRange, is not a collection, and has IsOptional false. Its Order equals the property's
        /// Order. CreateDefaultValue and CreateInstance each return a new empty IntRange. SetValue
        /// casts with !, so passing null stores null.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return [
                new XmlMember(
                    "XRange",
                    XmlMemberKind.Element,
                    typeof(IntRange),
                    typeof(IntRange),
                    XmlValueKind.Contract,
                    false,
                    XmlName: "XRange",
                    XmlNamespace: "http://www.onvif.org/ver10/schema",
                    Order: 0,
                    IsOptional: false,
                    GetValue: o => ((IntRectangleRange)o).XRange,
                    SetValue: (o,v) => ((IntRectangleRange)o).XRange=(IntRange)v!,
                    ShouldSerialize: null,
                    ResetValue: null,
                    CreateDefaultValue: () => new IntRange(),
                    CreateInstance: () => new IntRange(),
                    GetEnumValue: null,
                    SetEnumValue: null,
                    CreateArray: null,
                    CreateList: null),
                new XmlMember(
                    "YRange",
                    XmlMemberKind.Element,
                    typeof(IntRange),
                    typeof(IntRange),
                    XmlValueKind.Contract,
                    false,
                    XmlName: "YRange",
                    XmlNamespace: "http://www.onvif.org/ver10/schema",
                    Order: 1,
                    IsOptional: false,
                    GetValue: o => ((IntRectangleRange)o).YRange,
                    SetValue: (o,v) => ((IntRectangleRange)o).YRange=(IntRange)v!,
                    ShouldSerialize: null,
                    ResetValue: null,
                    CreateDefaultValue: () => new IntRange(),
                    CreateInstance: () => new IntRange(),
                    GetEnumValue: null,
                    SetEnumValue: null,
                    CreateArray: null,
                    CreateList: null),
                new XmlMember(
                    "WidthRange",
                    XmlMemberKind.Element,
                    typeof(IntRange),
                    typeof(IntRange),
                    XmlValueKind.Contract,
                    false,
                    XmlName: "WidthRange",
                    XmlNamespace: "http://www.onvif.org/ver10/schema",
                    Order: 2,
                    IsOptional: false,
                    GetValue: o => ((IntRectangleRange)o).WidthRange,
                    SetValue: (o,v) => ((IntRectangleRange)o).WidthRange=(IntRange)v!,
                    ShouldSerialize: null,
                    ResetValue: null,
                    CreateDefaultValue: () => new IntRange(),
                    CreateInstance: () => new IntRange(),
                    GetEnumValue: null,
                    SetEnumValue: null,
                    CreateArray: null,
                    CreateList: null),
                new XmlMember(
                    "HeightRange",
                    XmlMemberKind.Element,
                    typeof(IntRange),
                    typeof(IntRange),
                    XmlValueKind.Contract,
                    false,
                    XmlName: "HeightRange",
                    XmlNamespace: "http://www.onvif.org/ver10/schema",
                    Order: 3,
                    IsOptional: false,
                    GetValue: o => ((IntRectangleRange)o).HeightRange,
                    SetValue: (o,v) => ((IntRectangleRange)o).HeightRange=(IntRange)v!,
                    ShouldSerialize: null,
                    ResetValue: null,
                    CreateDefaultValue: () => new IntRange(),
                    CreateInstance: () => new IntRange(),
                    GetEnumValue: null,
                    SetEnumValue: null,
                    CreateArray: null,
                    CreateList: null),

            ];
        }
}
