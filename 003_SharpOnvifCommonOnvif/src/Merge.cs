/*
 * Models a merge of several source object identifiers ("from") into one target identifier ("to"),
 * and reads and writes it as XML in the ONVIF schema namespace. Writing emits every "from" item in
 * array order, then "to". Reading dispatches each child element by name and namespace, adds "from"
 * items one at a time during the read, and calls Trim on that array once the read ends. A lazily
 * built, shared member table describes both properties for code that works from metadata instead
 * of these hand-written read and write methods.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Merge : XmlContract
    {
        
        /// <summary>
        /// Grown one element at a time through reader.Append while reading, so until EndXmlRead
        /// runs it holds whatever array Append last left in place.
        /// </summary>
        private ObjectId[] fromField;
        
        private ObjectId toField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("from", Order=0)]
        public ObjectId[] from
        {
            get
            {
                return this.fromField;
            }
            set
            {
                this.fromField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ObjectId to
        {
            get
            {
                return this.toField;
            }
            set
            {
                this.toField = value;
            }
        }
        protected override string XmlTypeName { get { return "Merge"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        /// <summary>
        /// A null fromField writes no "from" element, while "to" is passed to WriteElement with no
        /// null check, so any null handling for it is left to the writer.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            if ((this.fromField != null))
            {
                for (var index6 = 0; index6 < this.fromField.Length; index6++)
                {
                    // Items are written by index in array order, so a three-item array yields
                    // three "from" elements before the single "to", matching Order 0 and Order 1.
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "from", this.fromField[index6], "http://www.onvif.org/ver10/schema", "ObjectId");
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "to", this.toField, "http://www.onvif.org/ver10/schema", "ObjectId");
        }
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "from":
                // A "from" element in any other namespace falls through to break and returns
                // false, reporting it as not handled by this class.
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    reader.Append(ref this.fromField, reader.ReadElementObject<ObjectId>(() => new ObjectId()));
                    return true;
                }
                break;
                case "to":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                {
                    // A repeated "to" element overwrites the earlier value, so the last occurrence
                    // read is the one kept.
                    this.toField = reader.ReadElementObject<ObjectId>(() => new ObjectId());
                    return true;
                }
                break;
            }
            return false;
        }
        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after all child elements have been read, so Trim receives the whole accumulated
            // array; "to" needs no finishing step.
            reader.Trim(ref this.fromField);
        }
        private static XmlMember[] s_xmlMembers;
        /// <summary>
        /// The ?? check skips LazyInitializer once the table exists, and EnsureInitialized
        /// publishes a single array even if several threads race to build it.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() { return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers); }
        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }
        public override XmlContract CreateXmlInstance() { return new Merge(); }
        /// <summary>
        /// Entries follow the Order values on the properties: "from" at 0 as an ObjectId array with
        /// array and item factories, and "to" at 1 as a single ObjectId.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new[] {
                new XmlMember(
                    name: "from",
                    localName: "from",
                    ns: "http://www.onvif.org/ver10/schema",
                    memberKind: XmlMemberKind.Element,
                    type: typeof(ObjectId[]),
                    itemType: typeof(ObjectId),
                    valueKind: XmlValueKind.Contract,
                    order: 0,
                    isArray: true,
                    getter: o => ((Merge)o).from,
                    setter: (o, v) => ((Merge)o).from = ((ObjectId[])v),
                    createValue: () => (new ObjectId[0]),
                    createArray: n => (new ObjectId[(int)n]),
                    createItem: () => (new ObjectId())
                    ),
                new XmlMember(
                    name: "to",
                    localName: "to",
                    ns: "http://www.onvif.org/ver10/schema",
                    memberKind: XmlMemberKind.Element,
                    type: typeof(ObjectId),
                    itemType: typeof(ObjectId),
                    valueKind: XmlValueKind.Contract,
                    order: 1,
                    isArray: false,
                    getter: o => ((Merge)o).to,
                    setter: (o, v) => ((Merge)o).to = ((ObjectId)v),
                    createValue: () => (new ObjectId()),
                    createItem: () => (new ObjectId())
                    )
            };
        }
    }
}
