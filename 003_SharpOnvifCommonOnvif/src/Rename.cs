/*
 * Maps the ONVIF Rename type, a pair of ObjectId values named from and to, to and from XML as two
 * schema elements. Each value is written with WriteElement and read with ReadElementObject, which
 * is given a factory for a new ObjectId. ReadXmlElement returns false for unrecognized elements
 * because the type keeps no extension arrays. A static member table, built once, gives
 * metadata-driven callers both members.
 */
namespace SharpOnvifCommon.Onvif
{
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;


    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Rename : SharpOnvifCommon.Xml.XmlContract
    {

        /// <summary>
        /// The lowercase property name is the same as the XML element name from.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ObjectId from {
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ObjectId to {
            get {
                return this.toField;
            }
            set {
                this.toField = value;
            }
        }
        private ObjectId fromField;
        private ObjectId toField;

        protected override string XmlTypeName { get { return "Rename"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            // from is written before to, matching Order 0 and 1, and both pass ObjectId as the
            // schema type name.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "from", fromField, "http://www.onvif.org/ver10/schema", "ObjectId");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "to", toField, "http://www.onvif.org/ver10/schema", "ObjectId");
        }
        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                // Each matching element replaces the field with a newly read ObjectId, so if from
                // appears twice only the last one is kept.
                case "from" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema": fromField = reader.ReadElementObject<ObjectId>(() => new ObjectId()); return true;
                case "to" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema": toField = reader.ReadElementObject<ObjectId>(() => new ObjectId()); return true;
                // Elements with other names, or these names in another namespace, are not consumed
                // here and are left to the caller.
                default: return false;
            }
        }

        private static Xml.XmlMember[]? s_xmlMembers;
        public static IReadOnlyList<Xml.XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        public override IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new Rename();
        /// <summary>
        /// The table holds only these two members, and each one supplies a factory that makes a new
        /// ObjectId.
        /// </summary>
        private static Xml.XmlMember[] BuildXmlMembers() => new Xml.XmlMember[]
        {
            new SharpOnvifCommon.Xml.XmlMember("from", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(ObjectId), typeof(ObjectId), SharpOnvifCommon.Xml.XmlValueKind.Contract,
                false, "from", "http://www.onvif.org/ver10/schema", 0, false, o => { return ((Rename)o).from; }, (o, v) => { ((Rename)o).from = (ObjectId)v; }, null, null, () => new ObjectId(), () => new ObjectId(), null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("to", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(ObjectId), typeof(ObjectId), SharpOnvifCommon.Xml.XmlValueKind.Contract,
                false, "to", "http://www.onvif.org/ver10/schema", 1, false, o => { return ((Rename)o).to; }, (o, v) => { ((Rename)o).to = (ObjectId)v; }, null, null, () => new ObjectId(), () => new ObjectId(), null, null, null, null),
        };
    }
}
