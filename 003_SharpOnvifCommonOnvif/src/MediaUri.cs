/*
 * Represents a media URI record with two validity flags and a timeout, and converts it to and from
 * XML in the ONVIF schema namespace through IXmlWriter and IXmlReader. Strings pass through as
 * text. The two booleans are turned into XML text by the writer's ToXml and read back by the
 * reader's ToBoolean. Reading matches Uri, InvalidAfterConnect, InvalidAfterReboot and Timeout by
 * local name and namespace, and appends everything else to Any. Writing emits those four elements
 * in that order, then the captured ones. A shared, lazily built XmlMember table describes the same
 * six properties.
 */
using System;
using System.Xml;
using SharpOnvifCommon.Xml;



namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class MediaUri: XmlContract
    {
        
        /// <summary>
        /// Kept as raw text. Nothing here checks that it is a well-formed URI.
        /// </summary>
        private string uriField;
        
        /// <summary>
        /// Defaults to false. An instance that never read this element still passes false through
        /// ToXml and WriteElementString on write.
        /// </summary>
        private bool invalidAfterConnectField;
        
        private bool invalidAfterRebootField;
        
        /// <summary>
        /// A duration held as its XML text, for example PT10S, and never converted to a TimeSpan
        /// here. A value read is written back with the same text it was read with.
        /// </summary>
        private string timeoutField;
        
        /// <summary>
        /// Gathers child elements not matched by ReadXmlElement, in the order they were read.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Gathers every attribute, since none is matched by name.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="anyURI")]
        public string Uri
        {
            get
            {
                return this.uriField;
            }
            set
            {
                this.uriField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool InvalidAfterConnect
        {
            get
            {
                return this.invalidAfterConnectField;
            }
            set
            {
                this.invalidAfterConnectField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool InvalidAfterReboot
        {
            get
            {
                return this.invalidAfterRebootField;
            }
            set
            {
                this.invalidAfterRebootField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3, DataType="duration")]
        public string Timeout
        {
            get
            {
                return this.timeoutField;
            }
            set
            {
                this.timeoutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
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
        
        /// <remarks/>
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

        protected override string XmlTypeName => "MediaUri";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// The order Uri, InvalidAfterConnect, InvalidAfterReboot, Timeout, then Any repeats the
        /// Order values 0 to 4. Captured elements therefore always follow Timeout, whatever order
        /// the input had.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", "Uri", uriField);
            // A bool has no null state, so these two elements are produced on every write from the
            // current field value.
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", "InvalidAfterConnect", writer.ToXml(invalidAfterConnectField));
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", "InvalidAfterReboot", writer.ToXml(invalidAfterRebootField));
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", "Timeout", timeoutField);
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Returns true for every attribute after appending it, so none is treated as unhandled.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Each known name is taken only when its namespace matches. A repeated element overwrites
        /// the earlier value. A Uri in a foreign namespace breaks out of the switch and is kept in
        /// Any instead.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Uri":
                    if (reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
                    {
                        uriField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "InvalidAfterConnect":
                    if (reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
                    {
                        // The element text goes through ToBoolean before it is stored.
                        invalidAfterConnectField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "InvalidAfterReboot":
                    if (reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
                    {
                        invalidAfterRebootField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Timeout":
                    if (reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
                    {
                        // Stored without parsing, so a malformed duration is kept as it arrived.
                        timeoutField = reader.ReadElementText();
                        return true;
                    }
                    break;
            }
            // Unknown names, and known names in another namespace, are both appended here and
            // claimed by returning true.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Applies Trim to both arrays that Append grew while reading.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// Null until the first GetXmlMembers call, then shared by every instance.
        /// </summary>
        static XmlMember[] s_xmlMembers;

        /// <summary>
        /// Once the array is set, ?? returns it without calling LazyInitializer. Concurrent first
        /// calls may each run BuildXmlMembers, but only one array is kept.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
            => s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Gives a fresh MediaUri with both flags false and every reference null.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new MediaUri();

        /// <summary>
        /// The bool entries carry () =&gt; false factories where the string entries carry null,
        /// matching the false default of the bool fields. The integers 0 to 4 repeat the Order
        /// values, and AnyAttr carries 0.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[] {
            new XmlMember("Uri", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Uri", "http://www.onvif.org/ver10/schema", 0, false, o => ((MediaUri)o).Uri, (o, v) => ((MediaUri)o).Uri = (string)v, null, null, null, null, null, null, null, null),
            new XmlMember("InvalidAfterConnect", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "InvalidAfterConnect", "http://www.onvif.org/ver10/schema", 1, false, o => ((MediaUri)o).InvalidAfterConnect, (o, v) => ((MediaUri)o).InvalidAfterConnect = (bool)v, null, null, () => false, () => false, null, null, null, null),
            new XmlMember("InvalidAfterReboot", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "InvalidAfterReboot", "http://www.onvif.org/ver10/schema", 2, false, o => ((MediaUri)o).InvalidAfterReboot, (o, v) => ((MediaUri)o).InvalidAfterReboot = (bool)v, null, null, () => false, () => false, null, null, null, null),
            new XmlMember("Timeout", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Timeout", "http://www.onvif.org/ver10/schema", 3, false, o => ((MediaUri)o).Timeout, (o, v) => ((MediaUri)o).Timeout = (string)v, null, null, null, null, null, null, null, null),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 4, false, o => ((MediaUri)o).Any, (o, v) => ((MediaUri)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((MediaUri)o).AnyAttr, (o, v) => ((MediaUri)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),
        };
    }
}
