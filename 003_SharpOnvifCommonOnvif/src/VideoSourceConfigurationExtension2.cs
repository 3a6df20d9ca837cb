/*
 * Maps the ONVIF schema type VideoSourceConfigurationExtension2 to and from XML through the
 * XmlContract hooks. It holds a repeated LensDescription list, one SceneOrientation and a
 * catch-all list of extra elements. Writing emits the lens descriptions, then the scene
 * orientation, then the captured extra elements. Reading routes each child element by local name
 * and namespace and appends any unmatched one to Any, after which EndXmlRead passes both arrays to
 * Trim. GetXmlMembers describes the same three members as a shared, lazily built XmlMember table.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [global::System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoSourceConfigurationExtension2 : XmlContract
    {
        /// <summary>
        /// Kept as a field, not an auto-property, so ReadXmlElement can pass it by ref to
        /// reader.Append as each LensDescription element arrives.
        /// </summary>
        private LensDescription[] lensDescriptionField;
        /// <summary>
        /// Also a field so unmatched child elements can be appended by ref one at a time.
        /// </summary>
        private global::System.Xml.XmlElement[] anyField;

        [global::System.Xml.Serialization.XmlElement("LensDescription", Order = 0)]
        public LensDescription[] LensDescription { get { return lensDescriptionField; } set { lensDescriptionField = value; } }

        [global::System.Xml.Serialization.XmlElement(Order = 1)]
        public SceneOrientation SceneOrientation { get; set; }

        [global::System.Xml.Serialization.XmlAnyElement(Namespace = "http://www.onvif.org/ver10/schema", Order = 2)]
        public global::System.Xml.XmlElement[] Any { get { return anyField; } set { anyField = value; } }

        protected override string XmlTypeName { get { return "VideoSourceConfigurationExtension2"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // A null array writes no LensDescription elements; otherwise one element is written
            // per entry, in array order, each tagged with schema type LensDescription.
            if (LensDescription != null)
                for (int i0 = 0; i0 < LensDescription.Length; i0++)
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "LensDescription", LensDescription[i0], "http://www.onvif.org/ver10/schema", "LensDescription");
            // Written after the lens descriptions so Order 0 stays ahead of Order 1; unlike the
            // array, there is no null check here, so a null value is passed straight to
            // writer.WriteElement.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SceneOrientation", SceneOrientation, "http://www.onvif.org/ver10/schema", "SceneOrientation");
            // Extra elements go last, matching Order 2.
            writer.WriteAny(Any);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // This method always returns true, so every child element is consumed, either into a
            // named member or into Any. For example, a LensDescription element in a namespace
            // other than the ONVIF schema breaks out of the switch and is stored in Any.
            switch (reader.LocalName)
            {
                case "LensDescription":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Each occurrence adds one item, so three LensDescription elements give an
                        // array of three once reading ends.
                        reader.Append(ref lensDescriptionField, reader.ReadElementObject(() => new LensDescription()));
                        return true;
                    }
                    break;
                case "SceneOrientation":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // A repeated SceneOrientation element replaces the earlier value, so only
                        // the last one is kept.
                        SceneOrientation = reader.ReadElementObject(() => new SceneOrientation());
                        return true;
                    }
                    break;
            }
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after all children are read; only the two arrays grown by Append are passed to
            // Trim.
            reader.Trim(ref lensDescriptionField);
            reader.Trim(ref anyField);
        }

        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The ??= skips the call once the table exists, and LazyInitializer.EnsureInitialized
            // gives concurrent first callers the same array even if the factory runs more than
            // once. The order numbers 0 to 2 match the write order in WriteXmlContent.
            return s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, () => new[]
            {
                new XmlMember("LensDescription", XmlMemberKind.Element, typeof(LensDescription[]), typeof(LensDescription), XmlValueKind.Contract, true, "LensDescription", "http://www.onvif.org/ver10/schema", 0, true, o => ((VideoSourceConfigurationExtension2)o).LensDescription, (o, v) => ((VideoSourceConfigurationExtension2)o).LensDescription = (LensDescription[])v, null, null, () => new LensDescription[0], () => new LensDescription(), n => new LensDescription[n], null, null, null),
                new XmlMember("SceneOrientation", XmlMemberKind.Element, typeof(SceneOrientation), typeof(SceneOrientation), XmlValueKind.Contract, false, "SceneOrientation", "http://www.onvif.org/ver10/schema", 1, true, o => ((VideoSourceConfigurationExtension2)o).SceneOrientation, (o, v) => ((VideoSourceConfigurationExtension2)o).SceneOrientation = (SceneOrientation)v, null, null, () => new SceneOrientation(), () => new SceneOrientation(), null, null, null, null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]), typeof(global::System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, o => ((VideoSourceConfigurationExtension2)o).Any, (o, v) => ((VideoSourceConfigurationExtension2)o).Any = (global::System.Xml.XmlElement[])v, null, null, () => new global::System.Xml.XmlElement[0], null, n => new global::System.Xml.XmlElement[n], null, null, null),
            });
        }

        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        public override XmlContract CreateXmlInstance()
        {
            // Returns a new empty instance; nothing is copied from this one.
            return new VideoSourceConfigurationExtension2();
        }
    }
}
