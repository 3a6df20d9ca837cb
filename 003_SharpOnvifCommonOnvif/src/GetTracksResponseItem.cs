/*
 * Maps one track entry of an ONVIF schema response to and from XML: a token string, a
 * TrackConfiguration, and any extra child elements and attributes. The write methods emit
 * TrackToken, then Configuration, then the extras. The read methods fill the same fields node by
 * node, and then EndXmlRead hands the two extra arrays to reader.Trim. GetTracksResponseList holds
 * an array of these and reads each Track child into a fresh instance. A static four-entry member
 * table, built once and shared by all instances, exposes typed get, set and factory delegates.
 */
namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// SOAP contract for XML type GetTracksResponseItem.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class GetTracksResponseItem : SharpOnvifCommon.Xml.XmlContract
    {
        /// <summary>
        /// These backing fields stay null until a setter or a matching node during reading assigns
        /// them, so a fresh instance has none set.
        /// </summary>
        private string trackTokenField;
        private TrackConfiguration configurationField;
        /// <summary>
        /// Collects the child elements not claimed by the TrackToken or Configuration cases;
        /// anyAttrField does the same for attributes.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        private System.Xml.XmlAttribute[] anyAttrField;
        /// <summary>
        /// Caches the member table for all instances; it is null until GetXmlMembers first runs.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <summary>
        /// The Order values 0 to 2 match the write order in WriteXmlContent and the Order numbers
        /// in BuildXmlMembers.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string TrackToken
        {
            get
            {
                return trackTokenField;
            }
            set
            {
                trackTokenField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public TrackConfiguration Configuration
        {
            get
            {
                return configurationField;
            }
            set
            {
                configurationField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return anyField;
            }
            set
            {
                anyField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return anyAttrField;
            }
            set
            {
                anyAttrField = value;
            }
        }

        /// <inheritdoc />
        protected override string XmlTypeName
        {
            get
            {
                return "GetTracksResponseItem";
            }
        }

        /// <inheritdoc />
        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <inheritdoc />
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // Only the captured extra attributes are written, because this type has no named
            // attributes.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <inheritdoc />
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // The elements are written as TrackToken, Configuration, then the extras, with
            // TrackConfiguration passed as the schema type name of the nested value.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TrackToken", this.trackTokenField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Configuration", this.configurationField, "http://www.onvif.org/ver10/schema", "TrackConfiguration");
            writer.WriteAny(this.anyField);
        }

        /// <inheritdoc />
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Every attribute is stored in anyAttrField, and true is returned for each one.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <inheritdoc />
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // The switch checks the local name, then the namespace; for example, a Configuration
            // element in a foreign namespace falls through to anyField instead of replacing
            // configurationField.
            switch (reader.LocalName)
            {
                case "TrackToken":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // A second TrackToken element overwrites the first, because the field
                        // holds a single string.
                        this.trackTokenField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Configuration":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.configurationField = reader.ReadElementObject<TrackConfiguration>(() => new TrackConfiguration());
                        return true;
                    }
                    break;
            }

            // Every unclaimed child goes to reader.Append with anyField by ref, and true is
            // returned, so every child element is accepted.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <inheritdoc />
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Both extra arrays built through reader.Append are passed by ref to reader.Trim once
            // reading is over.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> result;

            if ((s_xmlMembers != null))
            {
                result = s_xmlMembers;
            }
            else
            {
                // EnsureInitialized stores only one array even if racing threads each run
                // BuildXmlMembers, so every caller sees the same table.
                result = System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
            }

            return result;
        }

        /// <inheritdoc />
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get
            {
                // Every instance returns the one static table.
                return GetXmlMembers();
            }
        }

        /// <inheritdoc />
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            // Returns a new empty instance with all fields null.
            return new GetTracksResponseItem();
        }

        /// <summary>
        /// The entries follow property order: name, kind, declared type, item type, value kind, and
        /// an unnamed flag that is true only for the Any and AnyAttr arrays.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // The length 4 must match the number of entries assigned below, or an index error or a
            // null slot results.
            SharpOnvifCommon.Xml.XmlMember[] members = new SharpOnvifCommon.Xml.XmlMember[4];

            // The accessors cast the object to GetTracksResponseItem and the value to the member
            // type; a mismatched type throws InvalidCastException.
            members[0] = new SharpOnvifCommon.Xml.XmlMember(
                "TrackToken",
                SharpOnvifCommon.Xml.XmlMemberKind.Element,
                typeof(string),
                typeof(string),
                SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                false,
                XmlName: "TrackToken",
                XmlNamespace: "http://www.onvif.org/ver10/schema",
                Order: 0,
                IsNullable: false,
                GetValue: static o => ((GetTracksResponseItem)o).TrackToken,
                SetValue: static (o, v) => ((GetTracksResponseItem)o).TrackToken = ((string)v));
            // As a Contract-kind entry, it supplies CreateObject, and both factories return a new
            // TrackConfiguration.
            members[1] = new SharpOnvifCommon.Xml.XmlMember(
                "Configuration",
                SharpOnvifCommon.Xml.XmlMemberKind.Element,
                typeof(TrackConfiguration),
                typeof(TrackConfiguration),
                SharpOnvifCommon.Xml.XmlValueKind.Contract,
                false,
                XmlName: "Configuration",
                XmlNamespace: "http://www.onvif.org/ver10/schema",
                Order: 1,
                IsNullable: false,
                GetValue: static o => ((GetTracksResponseItem)o).Configuration,
                SetValue: static (o, v) => ((GetTracksResponseItem)o).Configuration = ((TrackConfiguration)v),
                CreateCollection: static () => new TrackConfiguration(),
                CreateObject: static () => new TrackConfiguration());
            members[2] = new SharpOnvifCommon.Xml.XmlMember(
                "Any",
                SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
                typeof(System.Xml.XmlElement[]),
                typeof(System.Xml.XmlElement),
                SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
                true,
                XmlName: "",
                XmlNamespace: null,
                Order: 2,
                IsNullable: false,
                GetValue: static o => ((GetTracksResponseItem)o).Any,
                SetValue: static (o, v) => ((GetTracksResponseItem)o).Any = ((System.Xml.XmlElement[])v),
                CreateCollection: static () => new System.Xml.XmlElement[0],
                CreateArray: static n => new System.Xml.XmlElement[n]);
            // This is the only entry here with IsNullable set to true, and, like Any, it has an
            // empty XmlName and a null namespace.
            members[3] = new SharpOnvifCommon.Xml.XmlMember(
                "AnyAttr",
                SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute,
                typeof(System.Xml.XmlAttribute[]),
                typeof(System.Xml.XmlAttribute),
                SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute,
                true,
                XmlName: "",
                XmlNamespace: null,
                Order: 0,
                IsNullable: true,
                GetValue: static o => ((GetTracksResponseItem)o).AnyAttr,
                SetValue: static (o, v) => ((GetTracksResponseItem)o).AnyAttr = ((System.Xml.XmlAttribute[])v),
                CreateCollection: static () => new System.Xml.XmlAttribute[0],
                CreateArray: static n => new System.Xml.XmlAttribute[n]);
            return members;
        }

    }
}
