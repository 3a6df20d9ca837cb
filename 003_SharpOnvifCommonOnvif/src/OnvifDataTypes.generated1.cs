/*
 * Defines XML contracts for two notification fault types and a SOAP 1.2 Upgrade fault. Each one
 * writes and reads a repeated element list by hand instead of by reflection. When writing, the two
 * fault types first emit the inherited BaseFaultType content and then their own qualified-name
 * elements. When reading, ReadXmlElement handles one child element at a time: it appends a match
 * to the backing array and otherwise defers to the base type or returns false, and EndXmlRead
 * trims the array afterwards. Each type also keeps a static XmlMember table describing the same
 * field, built lazily, for metadata-driven code.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;

    using SharpOnvifCommon.Xml;

    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class UnrecognizedPolicyRequestFaultType : BaseFaultType
    {
        /// <summary>
        /// Holds the UnrecognizedPolicy children in document order; stays null until a value is set
        /// or an element is appended.
        /// </summary>
        private XmlQualifiedName[] unrecognizedPolicyField;

        /// <summary>
        /// Member table shared by all instances and filled on the first GetXmlMembers call.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [XmlElement("UnrecognizedPolicy", Order=0)]
        public XmlQualifiedName[] UnrecognizedPolicy
        {
            get
            {
                return this.unrecognizedPolicyField;
            }
            set
            {
                this.unrecognizedPolicyField = value;
            }
        }

        protected override string XmlTypeName => "UnrecognizedPolicyRequestFaultType";

        protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/b-2";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Base content is written first so the inherited fault elements come before the local
            // UnrecognizedPolicy elements, as an extended schema type requires.
            base.WriteXmlContent(writer);
            // A null array writes nothing, and an empty array also writes nothing because the loop
            // runs zero times.
            if ((this.unrecognizedPolicyField != null))
            {
                for (int i = 0; (i < this.unrecognizedPolicyField.Length); i = (i + 1))
                {
                    // Writes one element per entry, so an array of three names yields three
                    // sibling UnrecognizedPolicy elements.
                    writer.WriteElementQualifiedName("http://docs.oasis-open.org/wsn/b-2", "UnrecognizedPolicy", this.unrecognizedPolicyField[i]);
                }
            }
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Both the local name and the namespace must match; an UnrecognizedPolicy element in
            // any other namespace falls through to the base class.
            if (((reader.LocalName == "UnrecognizedPolicy") 
                        && (reader.NamespaceUri == "http://docs.oasis-open.org/wsn/b-2")))
            {
                // Each match appends one name, so repeated elements build up in arrival order.
                reader.Append(ref this.unrecognizedPolicyField, reader.ReadElementQualifiedName());
                return true;
            }
            // Unmatched elements go to BaseFaultType so that the inherited fault fields are still
            // read.
            return base.ReadXmlElement(reader);
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // The base class finishes its own reading before the local array is trimmed.
            base.EndXmlRead(reader);
            reader.Trim(ref this.unrecognizedPolicyField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Builds the table on the first call and returns the cached array after that.
            return (s_xmlMembers ??= BuildXmlMembers());
        }

        /// <summary>
        /// Instance access goes through the static cache, so every instance sees the same table.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => (GetXmlMembers());

        public override XmlContract CreateXmlInstance()
        {
            // Gives metadata-driven code a blank instance of this exact derived type.
            return new UnrecognizedPolicyRequestFaultType();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // The single entry mirrors the property: an element-kind array of qualified names at
            // order 0, with a getter, a setter and factories for an empty array and for an array
            // of length n.
            XmlMember[] localMembers = new XmlMember[] {
                    new XmlMember("UnrecognizedPolicy", XmlMemberKind.Element, typeof(XmlQualifiedName[]), typeof(XmlQualifiedName), XmlValueKind.Primitive, true, "UnrecognizedPolicy", "http://docs.oasis-open.org/wsn/b-2", 0, true, (XmlContract o) => ((UnrecognizedPolicyRequestFaultType)o).UnrecognizedPolicy, (XmlContract o, object v) => ((UnrecognizedPolicyRequestFaultType)o).UnrecognizedPolicy = (XmlQualifiedName[])v, null, null, () => new XmlQualifiedName[0], null, (int n) => new XmlQualifiedName[n], null, null, null)};
            // The base fault members are passed first and this local entry second.
            return (XmlMember.Combine(BaseFaultType.GetXmlMembers(), localMembers));
        }
    }
    
    [XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class UnsupportedPolicyRequestFaultType : BaseFaultType
    {
        /// <summary>
        /// Plays the same role as unrecognizedPolicyField, but for UnsupportedPolicy elements.
        /// </summary>
        private XmlQualifiedName[] unsupportedPolicyField;

        private static XmlMember[] s_xmlMembers;

        [XmlElement("UnsupportedPolicy", Order=0)]
        public XmlQualifiedName[] UnsupportedPolicy
        {
            get
            {
                return this.unsupportedPolicyField;
            }
            set
            {
                this.unsupportedPolicyField = value;
            }
        }

        protected override string XmlTypeName => "UnsupportedPolicyRequestFaultType";

        protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/b-2";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Inherited fault content is written before the UnsupportedPolicy list, which is at
            // order 0 within the derived part.
            base.WriteXmlContent(writer);
            if ((this.unsupportedPolicyField != null))
            {
                for (int i = 0; (i < this.unsupportedPolicyField.Length); i = (i + 1))
                {
                    writer.WriteElementQualifiedName("http://docs.oasis-open.org/wsn/b-2", "UnsupportedPolicy", this.unsupportedPolicyField[i]);
                }
            }
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            if (((reader.LocalName == "UnsupportedPolicy")
                        && (reader.NamespaceUri == "http://docs.oasis-open.org/wsn/b-2")))
            {
                // Appends one name for each matching element, keeping the document order.
                reader.Append(ref this.unsupportedPolicyField, reader.ReadElementQualifiedName());
                return true;
            }
            // Anything else, including UnsupportedPolicy in a foreign namespace, is left to
            // BaseFaultType.
            return base.ReadXmlElement(reader);
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            base.EndXmlRead(reader);
            reader.Trim(ref this.unsupportedPolicyField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return (s_xmlMembers ??= BuildXmlMembers());
        }

        public override IReadOnlyList<XmlMember> XmlMembers => (GetXmlMembers());

        public override XmlContract CreateXmlInstance()
        {
            return new UnsupportedPolicyRequestFaultType();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            XmlMember[] localMembers = new XmlMember[] {
                    new XmlMember("UnsupportedPolicy", XmlMemberKind.Element, typeof(XmlQualifiedName[]), typeof(XmlQualifiedName), XmlValueKind.Primitive, true, "UnsupportedPolicy", "http://docs.oasis-open.org/wsn/b-2", 0, true, (XmlContract o) => ((UnsupportedPolicyRequestFaultType)o).UnsupportedPolicy, (XmlContract o, object v) => ((UnsupportedPolicyRequestFaultType)o).UnsupportedPolicy = (XmlQualifiedName[])v, null, null, () => new XmlQualifiedName[0], null, (int n) => new XmlQualifiedName[n], null, null, null) };
            // Merged with the base fault members, with the base list first.
            return (XmlMember.Combine(BaseFaultType.GetXmlMembers(), localMembers));
        }
    }
    
    [XmlType(Namespace = "http://www.w3.org/2003/05/soap-envelope")]
    public class UpgradeType : XmlContract
    {
        /// <summary>
        /// Each SupportedEnvelope child becomes one SupportedEnvType object in this array.
        /// </summary>
        private SupportedEnvType[] supportedEnvelopeField;

        private static XmlMember[] s_xmlMembers;

        [XmlElement("SupportedEnvelope", Order=0)]
        public SupportedEnvType[] SupportedEnvelope
        {
            get
            {
                return this.supportedEnvelopeField;
            }
            set
            {
                this.supportedEnvelopeField = value;
            }
        }

        protected override string XmlTypeName => "UpgradeType";

        protected override string XmlTypeNamespace => "http://www.w3.org/2003/05/soap-envelope";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // There is no base call, because UpgradeType derives directly from XmlContract; only
            // SupportedEnvelope elements are written.
            if ((this.supportedEnvelopeField != null))
            {
                for (int i = 0; (i < this.supportedEnvelopeField.Length); i = (i + 1))
                {
                    // Passes the element's schema type name and namespace along with each object,
                    // writing one element per array entry.
                    writer.WriteElement("http://www.w3.org/2003/05/soap-envelope", "SupportedEnvelope", this.supportedEnvelopeField[i], "http://www.w3.org/2003/05/soap-envelope", "SupportedEnvType");
                }
            }
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            if (((reader.LocalName == "SupportedEnvelope") 
                        && (reader.NamespaceUri == "http://www.w3.org/2003/05/soap-envelope")))
            {
                // The factory supplies a fresh SupportedEnvType for each element, so no two
                // entries share an instance.
                reader.Append(ref this.supportedEnvelopeField, reader.ReadElementObject(() => (new SupportedEnvType())));
                return true;
            }
            // Returning false reports that the element was not consumed; no base fault type exists
            // here to try next.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only the local array is trimmed, and no base finishing step is called.
            reader.Trim(ref this.supportedEnvelopeField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return (s_xmlMembers ??= BuildXmlMembers());
        }

        public override IReadOnlyList<XmlMember> XmlMembers => (GetXmlMembers());

        public override XmlContract CreateXmlInstance()
        {
            return new UpgradeType();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Returned without Combine, so no base table is merged in. The kind is Contract, and
            // the factories create an empty array, a single SupportedEnvType, or an array of
            // length n.
            return new XmlMember[] { new XmlMember("SupportedEnvelope", XmlMemberKind.Element, typeof(SupportedEnvType[]), typeof(SupportedEnvType), XmlValueKind.Contract, true, "SupportedEnvelope", "http://www.w3.org/2003/05/soap-envelope", 0, false, (XmlContract o) => ((UpgradeType)o).SupportedEnvelope, (XmlContract o, object v) => ((UpgradeType)o).SupportedEnvelope = (SupportedEnvType[])v, null, null, () => new SupportedEnvType[0], () => new SupportedEnvType(), (int n) => new SupportedEnvType[n], null, null, null) };
        }
    }
}
