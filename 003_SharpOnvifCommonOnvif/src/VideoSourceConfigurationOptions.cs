/*
 * Maps the ONVIF schema type VideoSourceConfigurationOptions to and from XML. It holds a bounds
 * range, a list of available video source tokens, an optional extension element, an optional
 * MaximumNumberOfProfiles attribute and any extra attributes. Attributes are written before
 * content, and the integer attribute is emitted only when its Specified flag is set; reading sets
 * that flag whenever the attribute is present. Reading dispatches attributes and child elements by
 * local name and namespace: unknown attributes are kept in AnyAttr, but unknown elements return
 * false. GetXmlMembers publishes the same five members as a lazily built shared table.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [global::System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class VideoSourceConfigurationOptions : XmlContract
    {
        /// <summary>
        /// Backing fields let the read hooks grow these arrays by ref through reader.Append.
        /// </summary>
        private string[] videoSourceTokensAvailableField;
        private global::System.Xml.XmlAttribute[] anyAttrField;

        [global::System.Xml.Serialization.XmlElement(Order = 0)]
        public IntRectangleRange BoundsRange { get; set; }

        [global::System.Xml.Serialization.XmlElement("VideoSourceTokensAvailable", Order = 1)]
        public string[] VideoSourceTokensAvailable { get { return videoSourceTokensAvailableField; } set { videoSourceTokensAvailableField = value; } }

        [global::System.Xml.Serialization.XmlElement(Order = 2)]
        public VideoSourceConfigurationOptionsExtension Extension { get; set; }

        /// <summary>
        /// Without MaximumNumberOfProfilesSpecified, a default 0 cannot be told apart from an
        /// explicit 0.
        /// </summary>
        [global::System.Xml.Serialization.XmlAttribute]
        public int MaximumNumberOfProfiles { get; set; }

        /// <summary>
        /// Controls whether WriteXmlAttributes emits MaximumNumberOfProfiles. ReadXmlAttribute sets
        /// it to true when the attribute is read; code that assigns the value directly must also
        /// set this flag, or the value is dropped on write.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        public bool MaximumNumberOfProfilesSpecified { get; set; }

        [global::System.Xml.Serialization.XmlAnyAttribute]
        public global::System.Xml.XmlAttribute[] AnyAttr { get { return anyAttrField; } set { anyAttrField = value; } }

        protected override string XmlTypeName { get { return "VideoSourceConfigurationOptions"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Example: after reading MaximumNumberOfProfiles="5", the value is 5 and the flag is
            // true, so the attribute is written back. Setting the value to 5 without the flag
            // writes no attribute.
            if (MaximumNumberOfProfilesSpecified)
                writer.WriteAttributeString(null, "MaximumNumberOfProfiles", writer.ToXml(MaximumNumberOfProfiles));
            // Captured unknown attributes are written after the known one.
            writer.WriteAnyAttributes(AnyAttr);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Elements follow the Order values 0, 1 and 2: bounds, then tokens, then extension.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "BoundsRange", BoundsRange, "http://www.onvif.org/ver10/schema", "IntRectangleRange");
            // A null array writes no token elements; otherwise one VideoSourceTokensAvailable
            // element is written per entry, in array order.
            if (VideoSourceTokensAvailable != null)
            {
                for (int i0 = 0; i0 < VideoSourceTokensAvailable.Length; i0++)
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "VideoSourceTokensAvailable", VideoSourceTokensAvailable[i0]);
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", Extension, "http://www.onvif.org/ver10/schema", "VideoSourceConfigurationOptionsExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // This method always returns true. Unmatched attributes go to AnyAttr, including a
            // MaximumNumberOfProfiles attribute that carries a namespace.
            switch (reader.LocalName)
            {
                case "MaximumNumberOfProfiles":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        // The flag is set only after reader.ToInt32 returns, so if parsing throws,
                        // neither the value nor the flag changes.
                        MaximumNumberOfProfiles = reader.ToInt32(reader.AttributeValue);
                        MaximumNumberOfProfilesSpecified = true;
                        return true;
                    }
                    break;
            }
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Unlike the attribute path, an element that matches no case returns false and is not
            // stored, because this type has no Any element list.
            switch (reader.LocalName)
            {
                case "BoundsRange":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        BoundsRange = reader.ReadElementObject(() => new IntRectangleRange());
                        return true;
                    }
                    break;
                case "VideoSourceTokensAvailable":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Each token element adds one string, so repeated elements build the array
                        // in document order.
                        reader.Append(ref videoSourceTokensAvailableField, reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        Extension = reader.ReadElementObject(() => new VideoSourceConfigurationOptionsExtension());
                        return true;
                    }
                    break;
            }
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // BoundsRange and Extension are single values and are not passed to Trim; only the two
            // Append-grown arrays are.
            reader.Trim(ref videoSourceTokensAvailableField);
            reader.Trim(ref anyAttrField);
        }

        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Built once and shared by all instances. Attributes carry order 0 with no namespace,
            // while elements use orders 0 to 2 in the schema namespace. The
            // MaximumNumberOfProfiles entry is the only one given getter and setter delegates for
            // a Specified flag.
            return s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, () => new[]
            {
                new XmlMember("BoundsRange", XmlMemberKind.Element, typeof(IntRectangleRange), typeof(IntRectangleRange), XmlValueKind.Contract, false, "BoundsRange", "http://www.onvif.org/ver10/schema", 0, false, o => ((VideoSourceConfigurationOptions)o).BoundsRange, (o, v) => ((VideoSourceConfigurationOptions)o).BoundsRange = (IntRectangleRange)v, null, null, () => new IntRectangleRange(), () => new IntRectangleRange(), null, null, null, null),
                new XmlMember("VideoSourceTokensAvailable", XmlMemberKind.Element, typeof(string[]), typeof(string), XmlValueKind.Primitive, true, "VideoSourceTokensAvailable", "http://www.onvif.org/ver10/schema", 1, false, o => ((VideoSourceConfigurationOptions)o).VideoSourceTokensAvailable, (o, v) => ((VideoSourceConfigurationOptions)o).VideoSourceTokensAvailable = (string[])v, null, null, () => new string[0], null, n => new string[n], null, null, null),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(VideoSourceConfigurationOptionsExtension), typeof(VideoSourceConfigurationOptionsExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, true, o => ((VideoSourceConfigurationOptions)o).Extension, (o, v) => ((VideoSourceConfigurationOptions)o).Extension = (VideoSourceConfigurationOptionsExtension)v, null, null, () => new VideoSourceConfigurationOptionsExtension(), () => new VideoSourceConfigurationOptionsExtension(), null, null, null, null),
                new XmlMember("MaximumNumberOfProfiles", XmlMemberKind.Attribute, typeof(int), typeof(int), XmlValueKind.Primitive, false, "MaximumNumberOfProfiles", null, 0, true, o => ((VideoSourceConfigurationOptions)o).MaximumNumberOfProfiles, (o, v) => ((VideoSourceConfigurationOptions)o).MaximumNumberOfProfiles = (int)v, o => ((VideoSourceConfigurationOptions)o).MaximumNumberOfProfilesSpecified, (o, v) => ((VideoSourceConfigurationOptions)o).MaximumNumberOfProfilesSpecified = v, () => 0, () => 0, null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((VideoSourceConfigurationOptions)o).AnyAttr, (o, v) => ((VideoSourceConfigurationOptions)o).AnyAttr = (global::System.Xml.XmlAttribute[])v, null, null, () => new global::System.Xml.XmlAttribute[0], null, n => new global::System.Xml.XmlAttribute[n], null, null, null),
            });
        }

        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        public override XmlContract CreateXmlInstance()
        {
            // Returns a new empty instance, with MaximumNumberOfProfilesSpecified false.
            return new VideoSourceConfigurationOptions();
        }
    }
}
