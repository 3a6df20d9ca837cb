/*
 * Maps the WS-BaseFaults fault element in the bf-2 namespace. It holds extra leading elements, a
 * Timestamp, an Originator endpoint reference, an ErrorCode, any number of Description entries, a
 * FaultCause wrapping one arbitrary element, and extra attributes. WriteXmlContent emits the
 * children in declared Order, with Any first. ReadXmlElement handles one child per call by local
 * name and namespace, appending repeated Description elements and unknown elements to arrays that
 * EndXmlRead trims once reading ends. A lazily built XmlMember table describes the same members,
 * and XmlInclude attributes name the derived fault types for System.Xml.Serialization.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Threading;
    using SharpOnvifCommon.Xml;
    using System.Collections.Generic;

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InvalidFilterFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InvalidMessageContentExpressionFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InvalidProducerPropertiesExpressionFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InvalidTopicExpressionFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MultipleTopicsSpecifiedFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoCurrentMessageOnTopicFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotifyMessageNotSupportedFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PauseFailedFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ResourceUnavailableFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ResourceUnknownFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ResumeFailedFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubscribeCreationFailedFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicExpressionDialectUnknownFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicNotSupportedFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnableToCreatePullPointFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnableToDestroyPullPointFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnableToDestroySubscriptionFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnableToGetMessagesFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnacceptableInitialTerminationTimeFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnacceptableTerminationTimeFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnrecognizedPolicyRequestFaultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnsupportedPolicyRequestFaultType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsrf/bf-2")]
    public class BaseFaultType : XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        // Timestamp has no Specified flag, so it is always written; if it was never set, it
        // carries default(DateTime).
        private System.DateTime timestampField;
        
        private EndpointReferenceType originatorField;
        
        private BaseFaultTypeErrorCode errorCodeField;
        
        // Null means no Description elements. While reading, it gains one item per Description
        // element, and EndXmlRead trims it at the end.
        private BaseFaultTypeDescription[] descriptionField;
        
        // Holds the element stored for FaultCause; WriteXmlContent writes it inside a new
        // FaultCause wrapper.
        private System.Xml.XmlElement faultCauseField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.DateTime Timestamp {
            get {
                return this.timestampField;
            }
            set {
                this.timestampField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public EndpointReferenceType Originator {
            get {
                return this.originatorField;
            }
            set {
                this.originatorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public BaseFaultTypeErrorCode ErrorCode {
            get {
                return this.errorCodeField;
            }
            set {
                this.errorCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Description", Order=4)]
        public BaseFaultTypeDescription[] Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public System.Xml.XmlElement FaultCause {
            get {
                return this.faultCauseField;
            }
            set {
                this.faultCauseField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get; } = "BaseFaultType";

        protected override string XmlTypeNamespace { get; } = "http://docs.oasis-open.org/wsrf/bf-2";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Extra elements are written before Timestamp, matching Order=0. An unknown element
            // that followed the known children on input therefore moves to the front when written
            // again.
            writer.WriteAny(this.anyField);
            // Written unconditionally, even when the value was never set.
            writer.WriteElementString("http://docs.oasis-open.org/wsrf/bf-2", "Timestamp", writer.ToXml(this.timestampField));
            // The element is in the bf-2 namespace, while the type name and namespace passed here
            // are WS-Addressing's EndpointReferenceType.
            writer.WriteElement("http://docs.oasis-open.org/wsrf/bf-2", "Originator", this.originatorField, "http://www.w3.org/2005/08/addressing", "EndpointReferenceType");
            writer.WriteElement("http://docs.oasis-open.org/wsrf/bf-2", "ErrorCode", this.errorCodeField, null, null);
            // A null array writes nothing. Otherwise each item becomes its own Description element
            // in array order; for example, two items give two sibling Description elements.
            if ((this.descriptionField != null)) {
                int descriptionCount = this.descriptionField.Length;
                for (int c2 = 0; (c2 < descriptionCount); c2 = (c2 + 1)) {
                    writer.WriteElement("http://docs.oasis-open.org/wsrf/bf-2", "Description", this.descriptionField[c2], null, null);
                }
            }
            // FaultCause is written only when set, as a bf-2 wrapper with the stored element
            // written inside it. The start and end calls must stay paired around WriteAnyElement.
            if ((this.faultCauseField != null)) {
                writer.WriteStartElement("http://docs.oasis-open.org/wsrf/bf-2", "FaultCause");
                writer.WriteAnyElement(this.faultCauseField);
                writer.WriteEndElement();
            }
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is kept as an extra one and reported handled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName) {
                case "Timestamp":
                    if ((reader.NamespaceUri == "http://docs.oasis-open.org/wsrf/bf-2")) {
                        // Parsed by the reader's ToDateTime; a later Timestamp element overwrites
                        // an earlier one.
                        this.timestampField = reader.ToDateTime(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Originator":
                    if ((reader.NamespaceUri == "http://docs.oasis-open.org/wsrf/bf-2")) {
                        this.originatorField = reader.ReadElementObject<EndpointReferenceType>(() => new EndpointReferenceType());
                        return true;
                    }
                    break;
                case "ErrorCode":
                    if ((reader.NamespaceUri == "http://docs.oasis-open.org/wsrf/bf-2")) {
                        this.errorCodeField = reader.ReadElementObject<BaseFaultTypeErrorCode>(() => new BaseFaultTypeErrorCode());
                        return true;
                    }
                    break;
                case "Description":
                    if ((reader.NamespaceUri == "http://docs.oasis-open.org/wsrf/bf-2")) {
                        // Appended rather than assigned, so repeated Description elements
                        // accumulate in document order.
                        reader.Append(ref this.descriptionField, reader.ReadElementObject<BaseFaultTypeDescription>(() => new BaseFaultTypeDescription()));
                        return true;
                    }
                    break;
                case "FaultCause":
                    if ((reader.NamespaceUri == "http://docs.oasis-open.org/wsrf/bf-2")) {
                        // Stores the result of ReadWrappedElement, which WriteXmlContent later
                        // writes inside a new FaultCause wrapper.
                        this.faultCauseField = reader.ReadWrappedElement();
                        return true;
                    }
                    break;
                }
            // Unclaimed elements, and known names in another namespace, land in Any; this method
            // never returns false.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after every Append call, once reading ends, on the three arrays filled by
            // Append: Any, Description and AnyAttr.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.descriptionField);
            reader.Trim(ref this.anyAttrField);
        }

        static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
            => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new BaseFaultType();

        // Element entries carry Order values 0 to 5. Description, the only repeated named element,
        // gets an empty-array factory, an item factory and an n-sized array factory; FaultCause
        // passes no factories at all.
        static XmlMember[] BuildXmlMembers() => new XmlMember[] {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((BaseFaultType)o).Any, (o, v) => ((BaseFaultType)o).Any = (XmlElement[])v, null, null, () => new XmlElement[0], null, n => new XmlElement[n]),
                new XmlMember("Timestamp", XmlMemberKind.Element, typeof(DateTime), typeof(DateTime), XmlValueKind.Primitive, false, "Timestamp", "http://docs.oasis-open.org/wsrf/bf-2", 1, false, o => ((BaseFaultType)o).Timestamp, (o, v) => ((BaseFaultType)o).Timestamp = (DateTime)v, null, null, () => default(DateTime), () => default(DateTime), null),
                new XmlMember("Originator", XmlMemberKind.Element, typeof(EndpointReferenceType), typeof(EndpointReferenceType), XmlValueKind.Contract, false, "Originator", "http://docs.oasis-open.org/wsrf/bf-2", 2, true, o => ((BaseFaultType)o).Originator, (o, v) => ((BaseFaultType)o).Originator = (EndpointReferenceType)v, null, null, () => new EndpointReferenceType(), () => new EndpointReferenceType(), null),
                new XmlMember("ErrorCode", XmlMemberKind.Element, typeof(BaseFaultTypeErrorCode), typeof(BaseFaultTypeErrorCode), XmlValueKind.Contract, false, "ErrorCode", "http://docs.oasis-open.org/wsrf/bf-2", 3, true, o => ((BaseFaultType)o).ErrorCode, (o, v) => ((BaseFaultType)o).ErrorCode = (BaseFaultTypeErrorCode)v, null, null, () => new BaseFaultTypeErrorCode(), () => new BaseFaultTypeErrorCode(), null),
                new XmlMember("Description", XmlMemberKind.Element, typeof(BaseFaultTypeDescription[]), typeof(BaseFaultTypeDescription), XmlValueKind.Contract, true, "Description", "http://docs.oasis-open.org/wsrf/bf-2", 4, true, o => ((BaseFaultType)o).Description, (o, v) => ((BaseFaultType)o).Description = (BaseFaultTypeDescription[])v, null, null, () => new BaseFaultTypeDescription[0], () => new BaseFaultTypeDescription(), n => new BaseFaultTypeDescription[n]),
                new XmlMember("FaultCause", XmlMemberKind.Element, typeof(XmlElement), typeof(XmlElement), XmlValueKind.XmlElement, false, "FaultCause", "http://docs.oasis-open.org/wsrf/bf-2", 5, true, o => ((BaseFaultType)o).FaultCause, (o, v) => ((BaseFaultType)o).FaultCause = (XmlElement)v, null, null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((BaseFaultType)o).AnyAttr, (o, v) => ((BaseFaultType)o).AnyAttr = (XmlAttribute[])v, null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n])
        };
    }
}
