/*
 * Holds the open-ended extension content of a preset tour status as raw XmlElement nodes in the
 * ONVIF ver10 schema namespace. ReadXmlElement appends every child element it meets to Any,
 * EndXmlRead trims that array, and WriteXmlContent emits the stored nodes back. One static member
 * table, built lazily and shared by all instances, describes the single Any member.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PTZPresetTourStatusExtension : XmlContract
    {
        /// <summary>
        /// Backing array for Any. It is null on a new instance and is grown by Append while
        /// reading.
        /// </summary>
        private XmlElement[] anyField;
        /// <summary>
        /// Member table shared by all instances. It is created on the first GetXmlMembers call.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [XmlAnyElement(Order = 0)]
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
                return "PTZPresetTourStatusExtension";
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
            // No name or namespace check is made here, so every child element is kept and the
            // method always returns true.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Called after the final child, on the array built up by the Append calls.
            reader.Trim(ref this.anyField);
        }
        public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            // EnsureInitialized keeps one stored array even if the factory runs more than once
            // under concurrent first calls.
            return global::System.Threading.LazyInitializer.EnsureInitialized(
                ref s_xmlMembers,
                static () => new global::SharpOnvifCommon.Xml.XmlMember[]
                {
                    new global::SharpOnvifCommon.Xml.XmlMember("Any", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]), typeof(global::System.Xml.XmlElement), global::SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false, (o) => ((PTZPresetTourStatusExtension)o).Any, (o, v) => ((PTZPresetTourStatusExtension)o).Any = (global::System.Xml.XmlElement[])v, null, null, () => new global::System.Xml.XmlElement[0], null, (n) => new global::System.Xml.XmlElement[n]),
                });
        }

        /// <summary>
        /// Returns the same shared table for every instance.
        /// </summary>
        public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new PTZPresetTourStatusExtension();
        }
    }
}
