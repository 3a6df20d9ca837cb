/*
 * Describes a pane's configuration: a name, audio output and source tokens, an embedded
 * AudioEncoderConfiguration, a receiver token and the pane's own token. It also carries open
 * content as extra elements and attributes. Writing emits the AnyAttr attributes first, then the
 * six named elements in schema order, then the raw extra elements. Reading dispatches each child
 * by local name and ONVIF namespace. Anything unmatched, including a known name in a foreign
 * namespace, is captured into Any, and every attribute goes into AnyAttr. EndXmlRead trims both
 * arrays once the input is done, and a lazily built table of eight members exposes the same shape
 * as metadata.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using SharpOnvifCommon;
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// <para>XML complex type generated from &lt;xs:complexType name="PaneConfiguration"&gt;.</para>
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class PaneConfiguration : SharpOnvifCommon.Xml.XmlContract
    {
        
        /// <summary>
        /// The string fields hold element text exactly as read, with no parsing or validation. Each
        /// stays null until it is set or read and is passed to WriteElementString unchanged.
        /// </summary>
        private string paneNameField;
        
        private string audioOutputTokenField;
        
        private string audioSourceTokenField;
        
        /// <summary>
        /// This is the only structured child. It is read into a newly created
        /// AudioEncoderConfiguration, which replaces any earlier value.
        /// </summary>
        private AudioEncoderConfiguration audioEncoderConfigurationField;
        
        private string receiverTokenField;
        
        private string tokenField;
        
        /// <summary>
        /// Collects child elements that match none of the named cases, appended as they are read.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Collects every attribute seen on the element, because ReadXmlAttribute does no filtering
        /// by name or namespace.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// <para>XML element declared by &lt;xs:element name="PaneName"&gt;.</para>
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=0)]
        public string PaneName
        {
            get
            {
                return this.paneNameField;
            }
            set
            {
                this.paneNameField = value;
            }
        }
        
        /// <summary>
        /// <para>XML element declared by &lt;xs:element name="AudioOutputToken"&gt;.</para>
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=1)]
        public string AudioOutputToken
        {
            get
            {
                return this.audioOutputTokenField;
            }
            set
            {
                this.audioOutputTokenField = value;
            }
        }
        
        /// <summary>
        /// <para>XML element declared by &lt;xs:element name="AudioSourceToken"&gt;.</para>
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=2)]
        public string AudioSourceToken
        {
            get
            {
                return this.audioSourceTokenField;
            }
            set
            {
                this.audioSourceTokenField = value;
            }
        }
        
        /// <summary>
        /// <para>XML element declared by &lt;xs:element name="AudioEncoderConfiguration"&gt;.</para>
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=3)]
        public AudioEncoderConfiguration AudioEncoderConfiguration
        {
            get
            {
                return this.audioEncoderConfigurationField;
            }
            set
            {
                this.audioEncoderConfigurationField = value;
            }
        }
        
        /// <summary>
        /// <para>XML element declared by &lt;xs:element name="ReceiverToken"&gt;.</para>
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=4)]
        public string ReceiverToken
        {
            get
            {
                return this.receiverTokenField;
            }
            set
            {
                this.receiverTokenField = value;
            }
        }
        
        /// <summary>
        /// <para>XML element declared by &lt;xs:element name="Token"&gt;.</para>
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=5)]
        public string Token
        {
            get
            {
                return this.tokenField;
            }
            set
            {
                this.tokenField = value;
            }
        }
        
        /// <summary>
        /// <para>XML element declared by &lt;xs:any minOccurs="0" maxOccurs="unbounded" processContents="lax"/&gt;.</para>
        /// </summary>
        [System.Xml.Serialization.XmlAnyElement(Order=6)]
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
        /// <para>XML attribute declared by &lt;xs:anyAttribute processContents="lax"/&gt;.</para>
        /// </summary>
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
        
        protected override string XmlTypeName { get { return "PaneConfiguration"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        /// <summary>
        /// Attributes are written by a separate override from content. Only AnyAttr contributes,
        /// since none of the named members is an attribute.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        /// <summary>
        /// These calls follow schema order, Order 0 through 6. Any comes last, so extension
        /// elements follow all the named children. Reordering the calls would change the element
        /// order in the output.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "PaneName", this.paneNameField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AudioOutputToken", this.audioOutputTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AudioSourceToken", this.audioSourceTokenField);
            // Unlike the string elements, this call also passes the AudioEncoderConfiguration type
            // name and its namespace along with the value.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AudioEncoderConfiguration", this.audioEncoderConfigurationField, "http://www.onvif.org/ver10/schema", "AudioEncoderConfiguration");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ReceiverToken", this.receiverTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Token", this.tokenField);
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Returns true for every attribute, so each one is stored in anyAttrField, including
        /// attributes in the ONVIF namespace.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Each case checks the namespace only after the name matches. On a mismatch the case
            // breaks out of the switch instead of returning, so the element drops through to the
            // catch-all below.
            switch (reader.LocalName)
            {
                case "PaneName":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // ReadElementText stores the text as a string. No format, length or
                        // emptiness check is made on names or tokens here.
                        this.paneNameField = reader.ReadElementText();
                        return true;
                    }

                    break;
                case "AudioOutputToken":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.audioOutputTokenField = reader.ReadElementText();
                        return true;
                    }

                    break;
                case "AudioSourceToken":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.audioSourceTokenField = reader.ReadElementText();
                        return true;
                    }

                    break;
                case "AudioEncoderConfiguration":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // This is a nested contract read: the factory supplies the instance that
                        // the reader fills from the child's content.
                        this.audioEncoderConfigurationField = reader.ReadElementObject(() => new AudioEncoderConfiguration());
                        return true;
                    }

                    break;
                case "ReceiverToken":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.receiverTokenField = reader.ReadElementText();
                        return true;
                    }

                    break;
                case "Token":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Token is read like the other strings, though its member table entry
                        // differs in the boolean flag after the order index.
                        this.tokenField = reader.ReadElementText();
                        return true;
                    }

                    break;
            }

            // Catch-all for unknown names and for known names in another namespace. Because it
            // always returns true, this method never reports an element as unhandled. For example,
            // a Token element in a vendor namespace ends up in Any, and tokenField is left
            // untouched.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Both arrays are trimmed only at the end of reading, after all Append calls for this
            // element have run.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        private static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // This uses the same lazy pattern: the null check returns the stored table directly
            // after the first call, and LazyInitializer publishes a single array even if a race
            // causes two builds.
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers
        {
            get { return GetXmlMembers(); }
        }
        public override XmlContract CreateXmlInstance()
        {
            // Each call creates an empty instance whose strings, nested configuration and both
            // arrays all start null.
            return new PaneConfiguration();
        }
        private static XmlMember[] BuildXmlMembers()
        {
            // There are eight entries: six named elements, then Any and AnyAttr. The numeric
            // argument runs 0 to 6 across the elements, matching their Order attributes, and
            // AnyAttr carries 0. Only Any and AnyAttr supply an empty-array factory and a
            // length-taking array factory, and only AudioEncoderConfiguration among the named
            // members supplies instance factories.
            return new XmlMember[]
            {
                new XmlMember("PaneName", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "PaneName", "http://www.onvif.org/ver10/schema", 0, true, o => ((PaneConfiguration)o).PaneName, (o, v) => ((PaneConfiguration)o).PaneName = (string)v, null, null),
                new XmlMember("AudioOutputToken", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "AudioOutputToken", "http://www.onvif.org/ver10/schema", 1, true, o => ((PaneConfiguration)o).AudioOutputToken, (o, v) => ((PaneConfiguration)o).AudioOutputToken = (string)v, null, null),
                new XmlMember("AudioSourceToken", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "AudioSourceToken", "http://www.onvif.org/ver10/schema", 2, true, o => ((PaneConfiguration)o).AudioSourceToken, (o, v) => ((PaneConfiguration)o).AudioSourceToken = (string)v, null, null),
                new XmlMember("AudioEncoderConfiguration", XmlMemberKind.Element, typeof(AudioEncoderConfiguration), typeof(AudioEncoderConfiguration), XmlValueKind.Contract, false, "AudioEncoderConfiguration", "http://www.onvif.org/ver10/schema", 3, true, o => ((PaneConfiguration)o).AudioEncoderConfiguration, (o, v) => ((PaneConfiguration)o).AudioEncoderConfiguration = (AudioEncoderConfiguration)v, null, null, () => new AudioEncoderConfiguration(), () => new AudioEncoderConfiguration(), null, null, null, null),
                new XmlMember("ReceiverToken", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "ReceiverToken", "http://www.onvif.org/ver10/schema", 4, true, o => ((PaneConfiguration)o).ReceiverToken, (o, v) => ((PaneConfiguration)o).ReceiverToken = (string)v, null, null),
                new XmlMember("Token", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Token", "http://www.onvif.org/ver10/schema", 5, false, o => ((PaneConfiguration)o).Token, (o, v) => ((PaneConfiguration)o).Token = (string)v, null, null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 6, false, o => ((PaneConfiguration)o).Any, (o, v) => ((PaneConfiguration)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((PaneConfiguration)o).AnyAttr, (o, v) => ((PaneConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null)
            };
        }
    }
}
