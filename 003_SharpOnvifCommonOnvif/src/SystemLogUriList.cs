/*
 * Holds a list of SystemLogUri entries and maps it to and from XML in the ONVIF schema namespace,
 * with each entry as one SystemLog child element. Writing goes through WriteXmlContent. Reading
 * calls ReadXmlElement once per child and then EndXmlRead. The static member table describes the
 * same single member for code that works from descriptors.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    /// <remarks/>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class SystemLogUriList : XmlContract
    {

        private SystemLogUri[] systemLogField;

        /// <remarks/>
        [XmlElement("SystemLog", Order = 0)]
        public SystemLogUri[] SystemLog
        {
            get
            {
                return this.systemLogField;
            }
            set
            {
                this.systemLogField = value;
            }
        }

        protected override string XmlTypeName { get { return "SystemLogUriList"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // A null array writes no SystemLog elements. Otherwise each entry becomes its own
            // element in array order, typed as SystemLogUri.
            if (this.systemLogField != null) for (int i = 0; i < this.systemLogField.Length; i++) writer.WriteElement("http://www.onvif.org/ver10/schema", "SystemLog", this.systemLogField[i], "http://www.onvif.org/ver10/schema", "SystemLogUri");
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Each matching child is parsed into a new SystemLogUri and passed to Append along
            // with the field by ref, so repeated elements build up the array. A child with another
            // name or namespace returns false and is not handled here.
            if (reader.LocalName == "SystemLog" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { reader.Append(ref this.systemLogField, reader.ReadElementObject(() => new SystemLogUri())); return true; }
            return false;
        }
        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after the last child has been read and passes the array by ref to the reader's
            // Trim.
            reader.Trim(ref this.systemLogField);
        }
        private static XmlMember[] s_xmlMembers;
        /// <summary>
        /// The ??= skips the call once the table exists. On first use LazyInitializer stores only
        /// one built array even if threads race, so every caller gets the same instance.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() { return s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers); }
        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }
        public override XmlContract CreateXmlInstance() { return new SystemLogUriList(); }
        private static XmlMember[] BuildXmlMembers() { return new XmlMember[] { new XmlMember("SystemLog", XmlMemberKind.Element, typeof(SystemLogUri[]), typeof(SystemLogUri), XmlValueKind.Contract, true, "SystemLog", "http://www.onvif.org/ver10/schema", 0, true, o => ((SystemLogUriList)o).SystemLog, (o, v) => ((SystemLogUriList)o).SystemLog = (SystemLogUri[])v, null, null, () => new SystemLogUri[0], () => new SystemLogUri(), n => new SystemLogUri[n]) }; }
    }
}
