/*
 * Maps the ONVIF schema type VideoSourceConfigurationOptionsExtension to and from XML. It holds a
 * catch-all list of extra elements, followed by optional Rotate options and a nested
 * VideoSourceConfigurationOptionsExtension2. Writing emits the extra elements first, then Rotate,
 * then Extension. Reading recognizes Rotate and Extension only in the ONVIF schema namespace,
 * appends every other child element to Any, and EndXmlRead then passes Any to Trim. GetXmlMembers
 * exposes the three members as a lazily built shared table.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [global::System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoSourceConfigurationOptionsExtension : XmlContract
    {
        /// <summary>
        /// A field rather than an auto-property so ReadXmlElement can append unmatched elements to
        /// it by ref.
        /// </summary>
        private global::System.Xml.XmlElement[] anyField;

        [global::System.Xml.Serialization.XmlAnyElement(Order = 0)]
        public global::System.Xml.XmlElement[] Any { get { return anyField; } set { anyField = value; } }

        [global::System.Xml.Serialization.XmlElement(Order = 1)]
        public RotateOptions Rotate { get; set; }

        [global::System.Xml.Serialization.XmlElement(Order = 2)]
        public VideoSourceConfigurationOptionsExtension2 Extension { get; set; }

        protected override string XmlTypeName { get { return "VideoSourceConfigurationOptionsExtension"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Extra elements are written before the named ones, following Order 0. An extra
            // element that was read after Rotate is therefore written back ahead of it.
            writer.WriteAny(Any);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Rotate", Rotate, "http://www.onvif.org/ver10/schema", "RotateOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", Extension, "http://www.onvif.org/ver10/schema", "VideoSourceConfigurationOptionsExtension2");
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // This method always returns true. For example, an unknown element, or a Rotate
            // element in another namespace, breaks out of the switch and is appended to Any.
            switch (reader.LocalName)
            {
                case "Rotate":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // A repeated Rotate element replaces the earlier one, so only the last is
                        // kept.
                        Rotate = reader.ReadElementObject(() => new RotateOptions());
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The nested extension is read as its own contract, so its children are
                        // dispatched by VideoSourceConfigurationOptionsExtension2.
                        Extension = reader.ReadElementObject(() => new VideoSourceConfigurationOptionsExtension2());
                        return true;
                    }
                    break;
            }
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Any is the only array here grown by Append, so it is the only one passed to Trim.
            reader.Trim(ref anyField);
        }

        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Any is listed first with order 0, matching the write order; it has an empty name and
            // no namespace because it stands for arbitrary elements. The ??= and
            // LazyInitializer.EnsureInitialized together keep a single shared array.
            return s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, () => new[]
            {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]), typeof(global::System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((VideoSourceConfigurationOptionsExtension)o).Any, (o, v) => ((VideoSourceConfigurationOptionsExtension)o).Any = (global::System.Xml.XmlElement[])v, null, null, () => new global::System.Xml.XmlElement[0], null, n => new global::System.Xml.XmlElement[n], null, null, null),
                new XmlMember("Rotate", XmlMemberKind.Element, typeof(RotateOptions), typeof(RotateOptions), XmlValueKind.Contract, false, "Rotate", "http://www.onvif.org/ver10/schema", 1, true, o => ((VideoSourceConfigurationOptionsExtension)o).Rotate, (o, v) => ((VideoSourceConfigurationOptionsExtension)o).Rotate = (RotateOptions)v, null, null, () => new RotateOptions(), () => new RotateOptions(), null, null, null, null),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(VideoSourceConfigurationOptionsExtension2), typeof(VideoSourceConfigurationOptionsExtension2), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, true, o => ((VideoSourceConfigurationOptionsExtension)o).Extension, (o, v) => ((VideoSourceConfigurationOptionsExtension)o).Extension = (VideoSourceConfigurationOptionsExtension2)v, null, null, () => new VideoSourceConfigurationOptionsExtension2(), () => new VideoSourceConfigurationOptionsExtension2(), null, null, null, null),
            });
        }

        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        public override XmlContract CreateXmlInstance()
        {
            // Returns a new empty instance; no member values are carried over.
            return new VideoSourceConfigurationOptionsExtension();
        }
    }
}
