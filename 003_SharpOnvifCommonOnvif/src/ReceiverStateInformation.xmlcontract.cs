/*
 * Holds a receiver's state, whether it was created automatically, and any extension elements and
 * attributes, and converts them to and from XML in the ONVIF schema namespace. Writing emits the
 * extension attributes, then State, then AutoCreated, then the extension elements. Reading hands
 * each attribute and child element to the overrides, which fill a field only when name and
 * namespace both match and otherwise collect the item as an extension; EndXmlRead then trims both
 * extension arrays. A lazily built static table describes the same four members with getters,
 * setters and default factories.
 */
namespace SharpOnvifCommon.Onvif
{
    #pragma warning disable

    using System.Xml;

    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    /// <summary>
    ///The receiver state information.
    /// </summary>
    [XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ReceiverStateInformation : XmlContract
    {
        /// <summary>
        ///The current state of the receiver.
        /// </summary>
        private ReceiverState stateField;
        
        /// <summary>
        ///True if the receiver has been automatically created by a call to CreateRecordingJob.
        /// </summary>
        private bool autoCreatedField;
        
        /// <summary>
        ///Extension point for additional receiver state information.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        ///Extension point for additional receiver state attributes.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        

        /// <summary>
        ///The current state of the receiver.
        /// </summary>
        [XmlElement(Order=0)]
        ///<exclude />
        public ReceiverState State
        {
            get
            {
                return this.stateField;
            }
            set
            {
                this.stateField = value;
            }
        }
        
        /// <summary>
        ///True if the receiver has been automatically created by a call to CreateRecordingJob.
        /// </summary>
        [XmlElement(Order=1)]
        ///<exclude />
        public bool AutoCreated
        {
            get
            {
                return this.autoCreatedField;
            }
            set
            {
                this.autoCreatedField = value;
            }
        }
        
        /// <summary>
        ///Extension point for additional receiver state information.
        /// </summary>
        [XmlAnyElement(Order=2)]
        ///<exclude />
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
        ///Extension point for additional receiver state attributes.
        /// </summary>
        [XmlAnyAttribute()]
        ///<exclude />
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
        /// Type name and namespace given to the base class; the namespace is the same schema URI
        /// used on the attribute above and on each known element below.
        /// </summary>
        protected override string XmlTypeName => "ReceiverStateInformation";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
        /// <summary>
        /// The type has no attributes of its own, so only the collected extension attributes are
        /// written.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The write order State, AutoCreated, then extensions matches Order 0, 1 and 2 on the
            // properties; the enum is turned into text by EnumXml and the flag by the writer's
            // ToXml.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "State", EnumXml.ToXml(this.stateField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AutoCreated", writer.ToXml(this.autoCreatedField));
            writer.WriteAny(this.anyField);
        }
        /// <summary>
        /// Every attribute is read as an extension attribute and appended, and the method returns
        /// true for all of them.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());

            return true;
        }
        /// <summary>
        /// A known element is taken only when both its local name and the schema namespace match. A
        /// State or AutoCreated element in any other namespace leaves the switch through break and
        /// is stored as an extension element, like every unknown element; for example, a State
        /// element in a vendor namespace lands in anyField and stateField keeps its earlier value.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch(reader.LocalName)
            {
                case "State":
                    if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.stateField = EnumXml.ParseReceiverState(reader.ReadElementText());
                        return true;
                    }
                break;
                case "AutoCreated":
                    if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.autoCreatedField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                break;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());

            return true;
        }
        /// <summary>
        /// Called once reading ends, after the last Append; both extension arrays are passed to
        /// Trim, elements first, then attributes.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }


        private static XmlMember[]? s_xmlMembers;

        /// <summary>
        /// The table is built on first use and cached in s_xmlMembers; if threads race on the first
        /// call, EnsureInitialized may run BuildXmlMembers more than once but stores one array that
        /// every caller sees, and later calls return the cached array through ??=.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() =>
            s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        /// <summary>
        /// Returns a new instance with all fields at their default values.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new ReceiverStateInformation();

        /// <summary>
        /// Entries use the same element names, namespace and order numbers as the properties; each
        /// get and set lambda casts the object to ReceiverStateInformation. State's default and
        /// empty values are NotConnected and its allowed values come from
        /// EnumXml.ValuesOfReceiverState.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() =>
        [
            new XmlMember("State", XmlMemberKind.Element, typeof(ReceiverState), typeof(ReceiverState), XmlValueKind.Enum, false, "State", "http://www.onvif.org/ver10/schema", 0, false, static o => ((ReceiverStateInformation)o).State, static (o, v) => ((ReceiverStateInformation)o).State = (ReceiverState)v!, null, null, static () => ReceiverState.NotConnected, static () => ReceiverState.NotConnected, null, static () => EnumXml.ValuesOfReceiverState()),

            new XmlMember("AutoCreated", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "AutoCreated", "http://www.onvif.org/ver10/schema", 1, false, static o => ((ReceiverStateInformation)o).AutoCreated, static (o, v) => ((ReceiverStateInformation)o).AutoCreated = (bool)v!, null, null, static () => (bool)default, static () => (bool)default),

            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, static o => ((ReceiverStateInformation)o).Any, static (o, v) => ((ReceiverStateInformation)o).Any = (XmlElement[])v!, null, null, static () => new XmlElement[0], null, static n => new XmlElement[n]),

            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, false, static o => ((ReceiverStateInformation)o).AnyAttr, static (o, v) => ((ReceiverStateInformation)o).AnyAttr = (XmlAttribute[])v!, null, null, static () => new XmlAttribute[0], null, static n => new XmlAttribute[n]),
        ];
    }
}
#pragma warning restore
