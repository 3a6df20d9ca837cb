/*
 * Holds a WS-Addressing problem action, an Action value plus a SoapAction URI, and maps it to and
 * from XML in the addressing namespace through the XmlContract overrides. Writing puts any extra
 * attributes on the element, then emits Action and SoapAction in that order. Reading routes the
 * two known child elements by local name and namespace into the fields and collects every
 * attribute into AnyAttr. A lazily built static table of three XmlMember descriptors exposes the
 * same members.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.w3.org/2005/08/addressing")]
    public class ProblemActionType : SharpOnvifCommon.Xml.XmlContract
    {
        
        private AttributedURIType actionField;
        
        private string soapActionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AttributedURIType Action
        {
            get
            {
                return this.actionField;
            }
            set
            {
                this.actionField = value;
            }
        }
        
        /// <summary>
        /// DataType anyURI only marks the schema type for XmlSerializer. The hand-written reader
        /// and writer below pass the value through as plain text with ReadElementText and
        /// WriteElementString.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1, DataType="anyURI")]
        public string SoapAction
        {
            get
            {
                return this.soapActionField;
            }
            set
            {
                this.soapActionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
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

        protected override string XmlTypeName => "ProblemActionType";
        protected override string XmlTypeNamespace => "http://www.w3.org/2005/08/addressing";

        /// <summary>
        /// The type declares no attributes of its own, so only the collected extra attributes are
        /// written.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.w3.org/2005/08/addressing", "Action", actionField, "http://www.w3.org/2005/08/addressing", "AttributedURIType");
            writer.WriteElementString("http://www.w3.org/2005/08/addressing", "SoapAction", soapActionField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute, whatever its name or namespace, is appended to anyAttrField and
            // reported as handled.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Action and SoapAction are accepted only in the addressing namespace. Any other name
            // or namespace reaches return false, which leaves the element unconsumed by this type.
            switch (reader.LocalName)
            {
                case "Action":
                    if (reader.NamespaceUri != "http://www.w3.org/2005/08/addressing")
                        break;
                    actionField = reader.ReadElementObject<AttributedURIType>(() => new AttributedURIType());
                    return true;
                case "SoapAction":
                    if (reader.NamespaceUri != "http://www.w3.org/2005/08/addressing")
                        break;
                    soapActionField = reader.ReadElementText();
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only anyAttrField is built up by Append, so it is the only array passed to Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyAttrField);
        }

        private static XmlMember[] s_xmlMembers;
        /// <summary>
        /// The descriptor array is built once on first use and stored in the static field, then
        /// shared by every instance through XmlMembers.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() => System.Threading.LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers);
        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new ProblemActionType();
        /// <summary>
        /// Three descriptors: Action is a contract element with order 0 and factories that create a
        /// new AttributedURIType, SoapAction is a primitive string element with order 1 and no
        /// factories, and the AnyAttr wildcard has an n =&gt; new XmlAttribute[n] array factory.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[3]
        {
            new XmlMember(nameof (Action), XmlMemberKind.Element, typeof (AttributedURIType), typeof (AttributedURIType), XmlValueKind.Contract, false, "Action", "http://www.w3.org/2005/08/addressing", 0, true, o => (object) ((ProblemActionType) o).Action, (o, v) => ((ProblemActionType) o).Action = (AttributedURIType) v, (Func<object>) null, (Func<object>) null, (Func<object>) (() => (object) new AttributedURIType()), (Func<object>) (() => (object) new AttributedURIType()), (Func<int, Array>) null, (System.Action<Array>) null, (Func<XmlContract>) null, (Func<string>) null),
            new XmlMember(nameof (SoapAction), XmlMemberKind.Element, typeof (string), typeof (string), XmlValueKind.Primitive, false, "SoapAction", "http://www.w3.org/2005/08/addressing", 1, true, o => (object) ((ProblemActionType) o).SoapAction, (o, v) => ((ProblemActionType) o).SoapAction = (string) v, (Func<object>) null, (Func<object>) null, (Func<object>) null, (Func<object>) null, (Func<int, Array>) null, (System.Action<Array>) null, (Func<XmlContract>) null, (Func<string>) null),
            new XmlMember(nameof (AnyAttr), XmlMemberKind.AnyAttribute, typeof (System.Xml.XmlAttribute[]), typeof (System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", (string) null, 0, true, o => (object) ((ProblemActionType) o).AnyAttr, (o, v) => ((ProblemActionType) o).AnyAttr = (System.Xml.XmlAttribute[]) v, (Func<object>) null, (Func<object>) null, (Func<object>) (() => (object) new System.Xml.XmlAttribute[0]), (Func<object>) null, (Func<int, Array>) (n => (Array) new System.Xml.XmlAttribute[n]), (System.Action<Array>) null, (Func<XmlContract>) null, (Func<string>) null)
        };
    }
}
