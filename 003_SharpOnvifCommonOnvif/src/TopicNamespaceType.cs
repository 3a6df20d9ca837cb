/*
 * Maps the WS-Topics TopicNamespaceType on top of ExtensibleDocumented. It adds repeated Topic
 * children, unknown extra elements, and the name, targetNamespace and final attributes. Every read
 * and write step calls the base class first or falls back to it, so the base members come first on
 * output and get a chance at each node on input. final is written only when finalSpecified is set,
 * and reading a final attribute sets that flag. TopicNamespaceTypeTopic extends TopicType with a
 * parent attribute in the same way. Both classes build their descriptor tables lazily by combining
 * the base table with their own members.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/t-1")]
    public class TopicNamespaceType : ExtensibleDocumented {
        
        /// <summary>
        /// Grows by one for each t-1 Topic element. Each entry is read as a
        /// TopicNamespaceTypeTopic.
        /// </summary>
        private TopicNamespaceTypeTopic[] topicField;
        
        /// <summary>
        /// Receives child elements that are neither a t-1 Topic element nor accepted by
        /// ExtensibleDocumented.ReadXmlElement.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private string nameField;
        
        private string targetNamespaceField;
        
        /// <summary>
        /// Meaningful on output only when finalFieldSpecified is true. Otherwise no final attribute
        /// is written, whatever this field holds.
        /// </summary>
        private bool finalField;
        
        /// <summary>
        /// Set to true when a final attribute is read, so a document that carried final writes it
        /// back out. Code that sets final must also set finalSpecified to true, or the value is not
        /// emitted.
        /// </summary>
        private bool finalFieldSpecified;

        private static XmlMember[]? s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute("Topic", Order=0)]
        public TopicNamespaceTypeTopic[] Topic {
            get {
                return this.topicField;
            }
            set {
                this.topicField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="NCName")]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string targetNamespace {
            get {
                return this.targetNamespaceField;
            }
            set {
                this.targetNamespaceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool final {
            get {
                return this.finalField;
            }
            set {
                this.finalField = value;
            }
        }
        
        /// <summary>
        /// Not itself an XML attribute. It only gates whether final is written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool finalSpecified {
            get {
                return this.finalFieldSpecified;
            }
            set {
                this.finalFieldSpecified = value;
            }
        }

        protected override string XmlTypeName {
            get { return "TopicNamespaceType"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://docs.oasis-open.org/wsn/t-1"; }
        }

        /// <summary>
        /// Base attributes are written before name, targetNamespace and final. name and
        /// targetNamespace are passed as they are, including when they were never set.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            base.WriteXmlAttributes(writer);
            writer.WriteAttributeString(null, "name", nameField);
            writer.WriteAttributeString(null, "targetNamespace", targetNamespaceField);
            // Gates on the Specified flag, not on the value, so final="false" is still written
            // when the flag is set.
            if ((this.finalFieldSpecified == true)) {
                writer.WriteAttributeString(null, "final", writer.ToXml(this.finalField));
            }
        }

        /// <summary>
        /// Base content comes first, then every Topic, then unknown elements. This keeps the order
        /// the descriptor table and schema use.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            base.WriteXmlContent(writer);
            if ((this.topicField != null)) {
                for (int i = 0; (i < this.topicField.Length); i++) {
                    // Each Topic is written as a nested object under the t-1 Topic name, so its
                    // own attributes and content come from TopicNamespaceTypeTopic.
                    writer.WriteElement("http://docs.oasis-open.org/wsn/t-1", "Topic", this.topicField[i], null, null);
                }
            }
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Only unqualified name, targetNamespace and final are taken here. A qualified attribute
        /// with one of these names breaks out of the switch and goes to the base class like any
        /// other.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "name":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.nameField = reader.AttributeValue;
                        return true;
                    }
                    break;
                case "targetNamespace":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.targetNamespaceField = reader.AttributeValue;
                        return true;
                    }
                    break;
                case "final":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        // The flag is set together with the value, so a document that had final
                        // reproduces it on write.
                        this.finalField = reader.ToBoolean(reader.AttributeValue);
                        this.finalFieldSpecified = true;
                        return true;
                    }
                    break;
                default:
                    break;
            }
            // Lets ExtensibleDocumented handle all remaining attributes. The result is returned
            // unchanged, so the base decides whether the attribute counts as consumed.
            return base.ReadXmlAttribute(reader);
        }

        /// <summary>
        /// Checks in a fixed order: a t-1 Topic element, then the base class, then the Any array.
        /// Moving the Any append ahead of the base call would stop the base members from being
        /// filled.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            if ((reader.LocalName == "Topic")) {
                if ((reader.NamespaceUri == "http://docs.oasis-open.org/wsn/t-1")) {
                    // The factory gives ReadElementObject a new TopicNamespaceTypeTopic to
                    // populate before it is appended.
                    reader.Append(ref this.topicField, reader.ReadElementObject(() => new global::SharpOnvifCommon.Onvif.TopicNamespaceTypeTopic()));
                    return true;
                }
            }
            if (base.ReadXmlElement(reader)) {
                return true;
            }
            // Reached only when the base returned false. The element is still kept and reported as
            // handled, so no child element is lost.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// The base cleanup runs first, then this class trims its own two collected arrays.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            base.EndXmlRead(reader);
            reader.Trim(ref this.topicField);
            reader.Trim(ref this.anyField);
        }

        /// <summary>
        /// Reads the cache first. On a race, EnsureInitialized stores a single array and every
        /// caller receives that array.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            XmlMember[]? members = TopicNamespaceType.s_xmlMembers;
            if ((members == null))
            {
                members = LazyInitializer.EnsureInitialized(ref TopicNamespaceType.s_xmlMembers, new global::System.Func<global::SharpOnvifCommon.Xml.XmlMember[]?>(BuildXmlMembers));
            }
            return members;
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get {
                return GetXmlMembers();
            }
        }

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new TopicNamespaceType();
        }

        /// <summary>
        /// Lists this class's own members in the order Topic, Any, name, targetNamespace, final.
        /// Topic also supplies a factory for one new TopicNamespaceTypeTopic, because its items are
        /// contracts. final is the only member with a getter and setter for its Specified flag.
        /// </summary>
        private static global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            global::SharpOnvifCommon.Xml.XmlMember[] subClassMembers = new global::SharpOnvifCommon.Xml.XmlMember[] {
                    new global::SharpOnvifCommon.Xml.XmlMember("Topic", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.TopicNamespaceTypeTopic[]), typeof(global::SharpOnvifCommon.Onvif.TopicNamespaceTypeTopic), global::SharpOnvifCommon.Xml.XmlValueKind.Contract, true, "Topic", "http://docs.oasis-open.org/wsn/t-1", 0, true, (o) => {
                        global::SharpOnvifCommon.Onvif.TopicNamespaceType t = (global::SharpOnvifCommon.Onvif.TopicNamespaceType)o;
                        return t.Topic;
                    }, (o, v) => {
                        global::SharpOnvifCommon.Onvif.TopicNamespaceType t = (global::SharpOnvifCommon.Onvif.TopicNamespaceType)o;
                        t.Topic = ((global::SharpOnvifCommon.Onvif.TopicNamespaceTypeTopic[]?)(v));
                    }, null, null, () => {
                        return new global::SharpOnvifCommon.Onvif.TopicNamespaceTypeTopic[0];
                    }, () => {
                        return new global::SharpOnvifCommon.Onvif.TopicNamespaceTypeTopic();
                    }, (n) => {
                        return new global::SharpOnvifCommon.Onvif.TopicNamespaceTypeTopic[n];
                    }, null, null, null),
                    new global::SharpOnvifCommon.Xml.XmlMember("Any", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), global::SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 1, false, (o) => {
                        global::SharpOnvifCommon.Onvif.TopicNamespaceType t = (global::SharpOnvifCommon.Onvif.TopicNamespaceType)o;
                        return t.Any;
                    }, (o, v) => {
                        global::SharpOnvifCommon.Onvif.TopicNamespaceType t = (global::SharpOnvifCommon.Onvif.TopicNamespaceType)o;
                        t.Any = ((System.Xml.XmlElement[]?)(v));
                    }, null, null, () => {
                        return new global::System.Xml.XmlElement[0];
                    }, null, (n) => {
                        return new global::System.Xml.XmlElement[n];
                    }, null, null, null),
                    new global::SharpOnvifCommon.Xml.XmlMember("name", global::SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(string), typeof(string), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "name", null, 0, true, (o) => {
                        global::SharpOnvifCommon.Onvif.TopicNamespaceType t = (global::SharpOnvifCommon.Onvif.TopicNamespaceType)o;
                        return t.name;
                    }, (o, v) => {
                        global::SharpOnvifCommon.Onvif.TopicNamespaceType t = (global::SharpOnvifCommon.Onvif.TopicNamespaceType)o;
                        t.name = ((string)(v));
                    }, null, null, null, null, null, null, null, null),
                    new global::SharpOnvifCommon.Xml.XmlMember("targetNamespace", global::SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(string), typeof(string), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "targetNamespace", null, 0, false, (o) => {
                        global::SharpOnvifCommon.Onvif.TopicNamespaceType t = (global::SharpOnvifCommon.Onvif.TopicNamespaceType)o;
                        return t.targetNamespace;
                    }, (o, v) => {
                        global::SharpOnvifCommon.Onvif.TopicNamespaceType t = (global::SharpOnvifCommon.Onvif.TopicNamespaceType)o;
                        t.targetNamespace = ((string)(v));
                    }, null, null, null, null, null, null, null, null),
                    new global::SharpOnvifCommon.Xml.XmlMember("final", global::SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(bool), typeof(bool), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "final", null, 0, true, (o) => {
                        global::SharpOnvifCommon.Onvif.TopicNamespaceType t = (global::SharpOnvifCommon.Onvif.TopicNamespaceType)o;
                        return t.final;
                    }, (o, v) => {
                        global::SharpOnvifCommon.Onvif.TopicNamespaceType t = (global::SharpOnvifCommon.Onvif.TopicNamespaceType)o;
                        t.final = ((bool)(v));
                    }, (o) => {
                        global::SharpOnvifCommon.Onvif.TopicNamespaceType t = (global::SharpOnvifCommon.Onvif.TopicNamespaceType)o;
                        return t.finalSpecified;
                    }, (o, v) => {
                        global::SharpOnvifCommon.Onvif.TopicNamespaceType t = (global::SharpOnvifCommon.Onvif.TopicNamespaceType)o;
                        t.finalSpecified = v;
                    }, () => {
                        return false;
                    }, () => {
                        return false;
                    }, null, null, null, null)};
            // Building this table calls ExtensibleDocumented.GetXmlMembers, which fills the base
            // cache first if it is still empty.
            return global::SharpOnvifCommon.Xml.XmlMember.Combine(ExtensibleDocumented.GetXmlMembers(), subClassMembers);
        }
    }
    
    /// <summary>
    /// Adds an unqualified parent attribute to TopicType. It overrides neither XmlTypeName nor
    /// XmlTypeNamespace, nor any content reading or writing, so those are all inherited from
    /// TopicType.
    /// </summary>
    public class TopicNamespaceTypeTopic : TopicType {
        
        /// <summary>
        /// Set only from an unqualified parent attribute on a Topic element.
        /// </summary>
        private string parentField;

        private static XmlMember[]? s_xmlMembers;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string parent {
            get {
                return this.parentField;
            }
            set {
                this.parentField = value;
            }
        }

        /// <summary>
        /// TopicType attributes are written first and parent after them. parent is passed through
        /// as it is, including when it was never set.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            base.WriteXmlAttributes(writer);
            writer.WriteAttributeString(null, "parent", this.parentField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            if ((reader.LocalName == "parent")) {
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.parentField = reader.AttributeValue;
                    return true;
                }
            }
            // Any attribute other than an unqualified parent, including a parent attribute in some
            // namespace, is left to TopicType.
            return base.ReadXmlAttribute(reader);
        }

        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            XmlMember[]? members = TopicNamespaceTypeTopic.s_xmlMembers;
            if ((members == null))
            {
                members = LazyInitializer.EnsureInitialized(ref TopicNamespaceTypeTopic.s_xmlMembers, new global::System.Func<global::SharpOnvifCommon.Xml.XmlMember[]?>(BuildXmlMembers));
            }
            return members;
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get {
                return GetXmlMembers();
            }
        }

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new TopicNamespaceTypeTopic();
        }

        /// <summary>
        /// The table holds just the parent descriptor. As a plain string attribute, its trailing
        /// factory arguments are null, and it is appended to the table returned by
        /// TopicType.GetXmlMembers.
        /// </summary>
        private static global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            global::SharpOnvifCommon.Xml.XmlMember[] subClassMembers = new global::SharpOnvifCommon.Xml.XmlMember[] {
                    new global::SharpOnvifCommon.Xml.XmlMember("parent", global::SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(string), typeof(string), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "parent", null, 0, true, (o) => {
                        global::SharpOnvifCommon.Onvif.TopicNamespaceTypeTopic t = (global::SharpOnvifCommon.Onvif.TopicNamespaceTypeTopic)o;
                        return t.parent;
                    }, (o, v) => {
                        global::SharpOnvifCommon.Onvif.TopicNamespaceTypeTopic t = (global::SharpOnvifCommon.Onvif.TopicNamespaceTypeTopic)o;
                        t.parent = ((string)(v));
                    }, null, null, null, null, null, null, null, null)};
            return global::SharpOnvifCommon.Xml.XmlMember.Combine(TopicType.GetXmlMembers(), subClassMembers);
        }
    }
}
