/*
 * Maps a list of track entries to and from XML as repeated Track child elements, each a
 * GetTracksResponseItem, plus any extra attributes. WriteXmlContent emits one Track element per
 * array slot. ReadXmlElement reads each Track child into a new item and passes it to
 * reader.Append, and then EndXmlRead passes both arrays to reader.Trim. Unlike the item types, it
 * has no catch-all for child elements. A static two-entry member table, built once and shared,
 * exposes the array and the attributes to generic code.
 */
namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// SOAP contract for XML type GetTracksResponseList.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class GetTracksResponseList : SharpOnvifCommon.Xml.XmlContract
    {
        /// <summary>
        /// Stays null until a setter assigns it or the first Track element is read.
        /// </summary>
        private GetTracksResponseItem[] trackField;
        private System.Xml.XmlAttribute[] anyAttrField;
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute("Track", Order=0)]
        public GetTracksResponseItem[] Track
        {
            get
            {
                return trackField;
            }
            set
            {
                trackField = value;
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
                return "GetTracksResponseList";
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
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <inheritdoc />
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // A null array writes nothing, and neither does an empty one; with three items, three
            // Track elements are written in array order, each passed to WriteElement with the type
            // name GetTracksResponseItem.
            if ((this.trackField != null))
            {
                for (int index = 0; (index < this.trackField.Length); index = (index + 1))
                {
                    GetTracksResponseItem value = this.trackField[index];
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Track", value, "http://www.onvif.org/ver10/schema", "GetTracksResponseItem");
                }
            }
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
            // Only Track in the schema namespace is accepted; each match makes one reader.Append
            // call on trackField, so n Track siblings mean n calls, each with a freshly created
            // item.
            switch (reader.LocalName)
            {
                case "Track":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        reader.Append(ref this.trackField, reader.ReadElementObject<GetTracksResponseItem>(() => new GetTracksResponseItem()));
                        return true;
                    }
                    break;
            }

            // Any other child, including a Track in another namespace, gets false instead of being
            // stored, because this class has no field for extra elements.
            return false;
        }

        /// <inheritdoc />
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Both arrays built through reader.Append are passed by ref to reader.Trim.
            reader.Trim(ref this.trackField);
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
                // EnsureInitialized stores a single array even if concurrent callers each run
                // BuildXmlMembers, and every caller gets that stored array.
                result = System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
            }

            return result;
        }

        /// <inheritdoc />
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get
            {
                return GetXmlMembers();
            }
        }

        /// <inheritdoc />
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            // Returns a new empty list with both arrays null.
            return new GetTracksResponseList();
        }

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // The length 2 must match the number of entries assigned below.
            SharpOnvifCommon.Xml.XmlMember[] members = new SharpOnvifCommon.Xml.XmlMember[2];

            // This is the only entry with both CreateObject and CreateArray: CreateObject makes
            // one item, and CreateArray with n makes an item array of length n. The unnamed flag
            // is true here, as it is for AnyAttr, because both members are arrays.
            members[0] = new SharpOnvifCommon.Xml.XmlMember(
                "Track",
                SharpOnvifCommon.Xml.XmlMemberKind.Element,
                typeof(GetTracksResponseItem[]),
                typeof(GetTracksResponseItem),
                SharpOnvifCommon.Xml.XmlValueKind.Contract,
                true,
                XmlName: "Track",
                XmlNamespace: "http://www.onvif.org/ver10/schema",
                Order: 0,
                IsNullable: true,
                GetValue: static o => ((GetTracksResponseList)o).Track,
                SetValue: static (o, v) => ((GetTracksResponseList)o).Track = ((GetTracksResponseItem[])v),
                CreateCollection: static () => new GetTracksResponseItem[0],
                CreateObject: static () => new GetTracksResponseItem(),
                CreateArray: static n => new GetTracksResponseItem[n]);
            members[1] = new SharpOnvifCommon.Xml.XmlMember(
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
                GetValue: static o => ((GetTracksResponseList)o).AnyAttr,
                SetValue: static (o, v) => ((GetTracksResponseList)o).AnyAttr = ((System.Xml.XmlAttribute[])v),
                CreateCollection: static () => new System.Xml.XmlAttribute[0],
                CreateArray: static n => new System.Xml.XmlAttribute[n]);
            return members;
        }

    }
}
