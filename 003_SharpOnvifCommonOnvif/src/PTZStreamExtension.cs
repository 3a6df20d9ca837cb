/*
 * Models an extension element whose whole content is open: every child element that is read is
 * kept as a raw XmlElement in one array and written back out as is. During a read, ReadXmlElement
 * is called for each child and adds it through reader.Append, and EndXmlRead then trims the array
 * once. On a write, the array goes out through WriteAny. A lazily built member table describes the
 * single Any member for code that works from metadata instead of these overrides.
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
    /// <para>XML complex type generated from &lt;xs:complexType name="PTZStreamExtension"&gt;.</para>
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class PTZStreamExtension : SharpOnvifCommon.Xml.XmlContract
    {
        
        /// <summary>
        /// Starts null and is filled only by ReadXmlElement or the Any setter. Null or empty, it is
        /// handed to WriteAny unchanged.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// <para>XML element declared by &lt;xs:any maxOccurs="unbounded"/&gt;.</para>
        /// </summary>
        [System.Xml.Serialization.XmlAnyElement(Order=0)]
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
        
        protected override string XmlTypeName { get { return "PTZStreamExtension"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // No test on name or namespace is made, so every child element lands in the array and
            // the method returns true for each one.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // The trim runs once, after all children have been appended, not after each Append.
            reader.Trim(ref this.anyField);
        }

        private static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Once the table exists, the null check skips LazyInitializer. If two threads make the
            // first call at once, BuildXmlMembers may run twice, but only one array is stored and
            // returned to every caller.
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers
        {
            get { return GetXmlMembers(); }
        }
        public override XmlContract CreateXmlInstance()
        {
            return new PTZStreamExtension();
        }
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((PTZStreamExtension)o).Any, (o, v) => ((PTZStreamExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null)
            };
        }
    }
}
