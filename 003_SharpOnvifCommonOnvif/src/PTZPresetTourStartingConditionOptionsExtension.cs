/*
 * Holds the open-ended extension content of a preset tour starting-condition options element as
 * raw XmlElement nodes in the ONVIF ver10 schema namespace, and hooks into the XmlContract base
 * through overrides. When reading, every child element is appended to the Any array, and the array
 * is trimmed once reading ends. When writing, the stored nodes are emitted back as they are.
 * GetXmlMembers lazily builds one static member table that describes Any, and all instances share
 * it.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PTZPresetTourStartingConditionOptionsExtension : XmlContract
    {
        /// <summary>
        /// Backing array for Any. It is null on a new instance and is filled by ReadXmlElement
        /// through Append, or by the setter.
        /// </summary>
        private XmlElement[] anyField;
        /// <summary>
        /// Member table shared by every instance. It is created on the first GetXmlMembers call.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [XmlAnyElement(Namespace = "http://www.onvif.org/ver10/schema", Order = 0)]
        public XmlElement[] Any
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

        protected override string XmlTypeName
        {
            get
            {
                return "PTZPresetTourStartingConditionOptionsExtension";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Every child element is accepted whatever its name or namespace, so this override
            // always returns true and never leaves an element unhandled.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after the last child has been read, on the array that Append grew one element
            // at a time.
            reader.Trim(ref this.anyField);
        }
        public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            // EnsureInitialized stores a single array even when threads race, though the factory
            // may run more than once. Later calls return the cached array.
            return global::System.Threading.LazyInitializer.EnsureInitialized(
                ref s_xmlMembers,
                static () => new global::SharpOnvifCommon.Xml.XmlMember[]
                {
                    new global::SharpOnvifCommon.Xml.XmlMember("Any", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]), typeof(global::System.Xml.XmlElement), global::SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false, (o) => ((PTZPresetTourStartingConditionOptionsExtension)o).Any, (o, v) => ((PTZPresetTourStartingConditionOptionsExtension)o).Any = (global::System.Xml.XmlElement[])v, null, null, () => new global::System.Xml.XmlElement[0], null, (n) => new global::System.Xml.XmlElement[n]),
                });
        }

        /// <summary>
        /// Instance-level access to the same static table.
        /// </summary>
        public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new PTZPresetTourStartingConditionOptionsExtension();
        }
    }
}
