/*
 * Maps one recording entry of an ONVIF schema response to and from XML: a token string, a
 * RecordingConfiguration, a GetTracksResponseList, and any extra child elements and attributes.
 * WriteXmlAttributes and WriteXmlContent emit the fields in schema order. ReadXmlAttribute and
 * ReadXmlElement fill the same fields one node at a time, and EndXmlRead then passes the two
 * open-ended arrays to reader.Trim. BuildXmlMembers builds a static description of the five
 * members once, and GetXmlMembers shares it with every instance, giving get, set and factory
 * delegates to code that handles members generically.
 */
namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// SOAP contract for XML type GetRecordingsResponseItem.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class GetRecordingsResponseItem : SharpOnvifCommon.Xml.XmlContract
    {
        /// <summary>
        /// These are plain backing fields that stay null until a setter, or a matching element or
        /// attribute in ReadXmlElement or ReadXmlAttribute, assigns them; CreateXmlInstance
        /// therefore yields an object with all of them null.
        /// </summary>
        private string recordingTokenField;
        private RecordingConfiguration configurationField;
        private GetTracksResponseList tracksField;
        /// <summary>
        /// Holds the child elements that no named case in ReadXmlElement claims, and
        /// WriteXmlContent writes them back after Tracks; anyAttrField does the same for
        /// attributes.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        private System.Xml.XmlAttribute[] anyAttrField;
        /// <summary>
        /// Caches the member table for all instances; it is null until the first GetXmlMembers call
        /// builds it.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <summary>
        /// The Order values 0 to 3 on the element properties match both the order in which
        /// WriteXmlContent writes them and the Order numbers in BuildXmlMembers.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RecordingToken
        {
            get
            {
                return recordingTokenField;
            }
            set
            {
                recordingTokenField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public RecordingConfiguration Configuration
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

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public GetTracksResponseList Tracks
        {
            get
            {
                return tracksField;
            }
            set
            {
                tracksField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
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
                return "GetRecordingsResponseItem";
            }
        }

        /// <inheritdoc />
        protected override string XmlTypeNamespace
        {
            get
            {
                // This is the same namespace string as in the class XmlTypeAttribute and in every
                // named element this type reads or writes.
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <inheritdoc />
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // Only the captured extra attributes are written, because the class has no named
            // attributes of its own.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <inheritdoc />
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // The elements are written in the fixed order RecordingToken, Configuration, Tracks,
            // then the captured extras; each nested-object call also passes the schema type name
            // of its value, here RecordingConfiguration and GetTracksResponseList.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecordingToken", this.recordingTokenField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Configuration", this.configurationField, "http://www.onvif.org/ver10/schema", "RecordingConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Tracks", this.tracksField, "http://www.onvif.org/ver10/schema", "GetTracksResponseList");
            writer.WriteAny(this.anyField);
        }

        /// <inheritdoc />
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Every attribute is routed into anyAttrField, and true is returned for each one.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <inheritdoc />
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // The switch matches on local name first and namespace second, so a known name in any
            // other namespace breaks out and is stored with the unknown elements; for example, a
            // RecordingToken element in a foreign namespace ends up in anyField, not in
            // RecordingToken.
            switch (reader.LocalName)
            {
                case "RecordingToken":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // A repeated RecordingToken element overwrites the earlier value, because
                        // the field holds a single string.
                        this.recordingTokenField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Configuration":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // Each Configuration element is read into a fresh RecordingConfiguration
                        // from the factory lambda, and a second one replaces the first.
                        this.configurationField = reader.ReadElementObject<RecordingConfiguration>(() => new RecordingConfiguration());
                        return true;
                    }
                    break;
                case "Tracks":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.tracksField = reader.ReadElementObject<GetTracksResponseList>(() => new GetTracksResponseList());
                        return true;
                    }
                    break;
            }

            // This is the fallback for every other child: the raw element from ReadAnyElement goes
            // to reader.Append with anyField by ref, and true is returned, so this method returns
            // true for every child element.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <inheritdoc />
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Both extra-node arrays that ReadXmlAttribute and ReadXmlElement built through
            // reader.Append are passed by ref to reader.Trim; the named fields are left as read.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Returns the shared member table, building it on first use.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> result;

            // Once the cache is set, this fast path skips the LazyInitializer call.
            if ((s_xmlMembers != null))
            {
                result = s_xmlMembers;
            }
            else
            {
                // EnsureInitialized calls BuildXmlMembers only while the field is null and stores
                // one array; if threads race, BuildXmlMembers may run more than once, but every
                // caller receives the single stored array.
                result = System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
            }

            return result;
        }

        /// <inheritdoc />
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get
            {
                // Gives instance access to the same static table, so every instance reports the
                // identical list.
                return GetXmlMembers();
            }
        }

        /// <inheritdoc />
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            // Produces a new, empty instance of this exact type, with all fields null, for code
            // that creates objects from the member table.
            return new GetRecordingsResponseItem();
        }

        /// <summary>
        /// Builds the descriptors in property order. Each takes the name, member kind, declared
        /// type, item type (the element type for array members, otherwise the declared type), value
        /// kind, and an unnamed flag that is true only for the two array members.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // The length 5 must equal the number of entries assigned below: adding a property
            // without growing it throws IndexOutOfRangeException, and growing it without adding an
            // entry leaves a null slot.
            SharpOnvifCommon.Xml.XmlMember[] members = new SharpOnvifCommon.Xml.XmlMember[5];

            // GetValue and SetValue cast the object argument to this class and the value to the
            // member type, so passing an object of another type throws InvalidCastException.
            members[0] = new SharpOnvifCommon.Xml.XmlMember(
                "RecordingToken",
                SharpOnvifCommon.Xml.XmlMemberKind.Element,
                typeof(string),
                typeof(string),
                SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                false,
                XmlName: "RecordingToken",
                XmlNamespace: "http://www.onvif.org/ver10/schema",
                Order: 0,
                IsNullable: false,
                GetValue: static o => ((GetRecordingsResponseItem)o).RecordingToken,
                SetValue: static (o, v) => ((GetRecordingsResponseItem)o).RecordingToken = ((string)v));
            // Contract-kind entries carry CreateObject so that a reader of the table can make a
            // fresh nested value; both factories here return a new RecordingConfiguration.
            members[1] = new SharpOnvifCommon.Xml.XmlMember(
                "Configuration",
                SharpOnvifCommon.Xml.XmlMemberKind.Element,
                typeof(RecordingConfiguration),
                typeof(RecordingConfiguration),
                SharpOnvifCommon.Xml.XmlValueKind.Contract,
                false,
                XmlName: "Configuration",
                XmlNamespace: "http://www.onvif.org/ver10/schema",
                Order: 1,
                IsNullable: false,
                GetValue: static o => ((GetRecordingsResponseItem)o).Configuration,
                SetValue: static (o, v) => ((GetRecordingsResponseItem)o).Configuration = ((RecordingConfiguration)v),
                CreateCollection: static () => new RecordingConfiguration(),
                CreateObject: static () => new RecordingConfiguration());
            members[2] = new SharpOnvifCommon.Xml.XmlMember(
                "Tracks",
                SharpOnvifCommon.Xml.XmlMemberKind.Element,
                typeof(GetTracksResponseList),
                typeof(GetTracksResponseList),
                SharpOnvifCommon.Xml.XmlValueKind.Contract,
                false,
                XmlName: "Tracks",
                XmlNamespace: "http://www.onvif.org/ver10/schema",
                Order: 2,
                IsNullable: false,
                GetValue: static o => ((GetRecordingsResponseItem)o).Tracks,
                SetValue: static (o, v) => ((GetRecordingsResponseItem)o).Tracks = ((GetTracksResponseList)v),
                CreateCollection: static () => new GetTracksResponseList(),
                CreateObject: static () => new GetTracksResponseList());
            // The extras entries have an empty XmlName and a null namespace, and they are the only
            // entries with CreateArray: CreateCollection returns an empty array, and CreateArray
            // with n returns an array of length n.
            members[3] = new SharpOnvifCommon.Xml.XmlMember(
                "Any",
                SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
                typeof(System.Xml.XmlElement[]),
                typeof(System.Xml.XmlElement),
                SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
                true,
                XmlName: "",
                XmlNamespace: null,
                Order: 3,
                IsNullable: false,
                GetValue: static o => ((GetRecordingsResponseItem)o).Any,
                SetValue: static (o, v) => ((GetRecordingsResponseItem)o).Any = ((System.Xml.XmlElement[])v),
                CreateCollection: static () => new System.Xml.XmlElement[0],
                CreateArray: static n => new System.Xml.XmlElement[n]);
            // This attribute entry is the only one in this table with IsNullable set to true.
            members[4] = new SharpOnvifCommon.Xml.XmlMember(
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
                GetValue: static o => ((GetRecordingsResponseItem)o).AnyAttr,
                SetValue: static (o, v) => ((GetRecordingsResponseItem)o).AnyAttr = ((System.Xml.XmlAttribute[])v),
                CreateCollection: static () => new System.Xml.XmlAttribute[0],
                CreateArray: static n => new System.Xml.XmlAttribute[n]);
            return members;
        }

    }
}
