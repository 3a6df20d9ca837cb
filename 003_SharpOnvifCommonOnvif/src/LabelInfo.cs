/*
 * Maps the ONVIF schema LabelInfo type to and from XML through the XmlContract hooks. It holds an
 * Authority and an ID element, an optional float Likelihood attribute, and catch-all arrays for
 * any other child elements and attributes. On read, ReadXmlAttribute and ReadXmlElement accept
 * everything and file unrecognised items into anyAttrField or anyField. EndXmlRead then passes
 * those arrays to reader.Trim. On write, attributes come first and elements follow in schema
 * order. A static, lazily built XmlMember table describes the same members through getters and
 * setters, for code that works from metadata instead of these hooks.
 */
namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class LabelInfo: XmlContract
    {
        
        private string authorityField;
        
        private string iDField;
        
        /// <summary>
        /// Holds child elements that did not match Authority or ID in the ONVIF schema namespace;
        /// they are written back after those two.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private float likelihoodField;

        /// <summary>
        /// Paired with likelihoodField: the value is written only while this is true, and reading a
        /// Likelihood attribute sets it, so a float of 0 and an absent attribute stay
        /// distinguishable.
        /// </summary>
        private bool likelihoodFieldSpecified;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string Authority
        {
            get
            {
                return this.authorityField;
            }
            set
            {
                this.authorityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string ID
        {
            get
            {
                return this.iDField;
            }
            set
            {
                this.iDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order = 2)]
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Likelihood
        {
            get
            {
                return this.likelihoodField;
            }
            set
            {
                this.likelihoodField = value;
            }
        }
        
        /// <summary>
        /// Not serialized itself; a caller that assigns Likelihood must also set this to true,
        /// otherwise WriteXmlAttributes leaves the attribute out.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LikelihoodSpecified
        {
            get
            {
                return this.likelihoodFieldSpecified;
            }
            set
            {
                this.likelihoodFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttribute()]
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

        protected override string XmlTypeName
        {
            get { return "LabelInfo"; }
        }

        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Example: Likelihood set to 0.75 with LikelihoodSpecified false writes nothing; with
            // it true, the attribute is written with its value converted by writer.ToXml.
            if (likelihoodFieldSpecified)
            {
                writer.WriteAttributeString(null, "Likelihood", writer.ToXml(likelihoodField));
            }
            // Extra attributes collected on read are passed back to the writer after Likelihood.
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The order Authority, ID, then the captured extras follows the Order values 0, 1 and
            // 2 on the properties.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Authority", authorityField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ID", iDField);
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Only an unqualified attribute named Likelihood matches; the same name in any
            // namespace falls through to the catch-all below.
            if (reader.LocalName == "Likelihood" && string.IsNullOrEmpty(reader.NamespaceUri))
            {
                likelihoodField = reader.ToSingle(reader.AttributeValue);
                likelihoodFieldSpecified = true;
                return true;
            }
            // Every other attribute is appended to anyAttrField, and the method returns true for
            // all attributes, so none is reported as unhandled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Authority":
                    // A matching local name in another namespace leaves the switch through break
                    // and is treated like any unknown element.
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { authorityField = reader.ReadElementText(); return true; } break;
                case "ID":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { iDField = reader.ReadElementText(); return true; } break;
            }
            // Unlike Layout, unknown children are kept in anyField rather than rejected, so this
            // method returns true for every element.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Hands the arrays that Append grew one item at a time to reader.Trim; the Authority
            // and ID strings need no such step.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The ??= skips the call once the table exists; LazyInitializer.EnsureInitialized
            // publishes a single array even if two threads race, though BuildXmlMembers may then
            // run more than once.
            return s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new LabelInfo();
        }

        /// <summary>
        /// One entry per serialized property, with LikelihoodSpecified folded into the Likelihood
        /// entry through specifiedGetter and specifiedSetter. The integer before the named
        /// arguments repeats each element's Order and is 0 for attributes. The boolean after the
        /// value kind is true exactly for the two array members, which also get an arrayFactory.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember("Authority", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Authority", "http://www.onvif.org/ver10/schema", 0,
                    getter: static o => ((LabelInfo)o).Authority, setter: static (o, v) => ((LabelInfo)o).Authority = (string)v)
                ,new XmlMember("ID", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "ID", "http://www.onvif.org/ver10/schema", 1,
                    getter: static o => ((LabelInfo)o).ID, setter: static (o, v) => ((LabelInfo)o).ID = (string)v)
                ,new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 2,
                    getter: static o => ((LabelInfo)o).Any, setter: static (o, v) => ((LabelInfo)o).Any = (XmlElement[])v,
                    defaultValue: static () => new XmlElement[0], defaultInstanceFactory: null, arrayFactory: static n => new XmlElement[n])
                ,new XmlMember("Likelihood", XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Likelihood", null, 0, isNillable: true,
                    getter: static o => ((LabelInfo)o).Likelihood, setter: static (o, v) => ((LabelInfo)o).Likelihood = (float)v,
                    specifiedGetter: static o => ((LabelInfo)o).LikelihoodSpecified, specifiedSetter: static (o, v) => ((LabelInfo)o).LikelihoodSpecified = v,
                    defaultValue: static () => (float)0, defaultInstanceFactory: static () => (float)0)
                ,new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, isNillable: true,
                    getter: static o => ((LabelInfo)o).AnyAttr, setter: static (o, v) => ((LabelInfo)o).AnyAttr = (XmlAttribute[])v,
                    defaultValue: static () => new XmlAttribute[0], defaultInstanceFactory: null, arrayFactory: static n => new XmlAttribute[n])
            };
        }
    }
}
