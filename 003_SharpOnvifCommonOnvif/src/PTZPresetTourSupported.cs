/*
 * Describes preset tour support on a PTZ node: the maximum number of tours, a repeated list of
 * supported tour operations, an optional extension, and any extra attributes kept as raw nodes.
 * The maximum count is always written. Operations are written as one element per array entry, and
 * the extension follows. On read, each element is matched by local name and namespace, repeated
 * operation elements are appended one by one, and EndXmlRead trims both arrays that Append built.
 * GetXmlMembers supplies a lazily built static table of the four members, with defaults of 0 for
 * the count and Start for an operation item.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public partial class PTZPresetTourSupported : XmlContract
    {
        /// <summary>
        /// Value type, so it is 0 until set or read, and it is always written.
        /// </summary>
        private int maximumNumberOfPresetToursField;
        /// <summary>
        /// Repeated element stored as an array. It is null until a first PTZPresetTourOperation
        /// element is appended.
        /// </summary>
        private PTZPresetTourOperation[] pTZPresetTourOperationField;
        private PTZPresetTourSupportedExtension extensionField;
        /// <summary>
        /// Unknown attributes kept for writing back.
        /// </summary>
        private XmlAttribute[] anyAttrField;
        /// <summary>
        /// Member table shared by all instances. It is built on the first GetXmlMembers call.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [XmlElement(Order = 0)]
        public int MaximumNumberOfPresetTours
        {
            get
            {
                return this.maximumNumberOfPresetToursField;
            }
            set
            {
                this.maximumNumberOfPresetToursField = value;
            }
        }

        [XmlElement("PTZPresetTourOperation", Order = 1)]
        public PTZPresetTourOperation[] PTZPresetTourOperation
        {
            get
            {
                return this.pTZPresetTourOperationField;
            }
            set
            {
                this.pTZPresetTourOperationField = value;
            }
        }

        [XmlElement(Order = 2)]
        public PTZPresetTourSupportedExtension Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }

        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr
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

        protected override string XmlTypeName
        {
            get
            {
                return "PTZPresetTourSupported";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // writer.ToXml turns the int into its XML text. For example, a maximum of 5 is written
            // as the element text 5.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MaximumNumberOfPresetTours", writer.ToXml(this.maximumNumberOfPresetToursField));
            // Both a null array and an empty array produce no PTZPresetTourOperation elements.
            if (this.pTZPresetTourOperationField != null)
            {
                for (int c = 0; c < this.pTZPresetTourOperationField.Length; c++)
                {
                    // Each entry becomes its own element in array order. For example, an array of
                    // three operations yields three sibling elements.
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "PTZPresetTourOperation", EnumXml.ToXml(this.pTZPresetTourOperationField[c]));
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "PTZPresetTourSupportedExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is accepted and appended, so this override always returns true.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Elements are matched by name and namespace rather than position, so they may arrive
            // in any order.
            switch (reader.LocalName)
            {
                case "MaximumNumberOfPresetTours" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // A repeated MaximumNumberOfPresetTours element overwrites the earlier value.
                    this.maximumNumberOfPresetToursField = reader.ToInt32(reader.ReadElementText());
                    return true;

                case "PTZPresetTourOperation" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // Each operation element adds one entry. For example, three incoming elements
                    // mean three Append calls and an array of three, in document order, before
                    // EndXmlRead trims it.
                    reader.Append(ref this.pTZPresetTourOperationField, EnumXml.ParsePTZPresetTourOperation(reader.ReadElementText()));
                    return true;

                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // A later Extension element replaces the earlier object.
                    this.extensionField = reader.ReadElementObject(() => new PTZPresetTourSupportedExtension());
                    return true;

                default:
                    // Elements with another name or namespace are reported as not handled.
                    return false;
            }
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Both arrays filled through Append are trimmed once all children and attributes have
            // been read.
            reader.Trim(ref this.pTZPresetTourOperationField);
            reader.Trim(ref this.anyAttrField);
        }
        public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            // The number 1 passed for PTZPresetTourOperation matches its Order. Its entry carries
            // an array factory taking a length n and an item default of Start, beside the
            // empty-array default.
            return global::System.Threading.LazyInitializer.EnsureInitialized(
                ref s_xmlMembers,
                static () => new global::SharpOnvifCommon.Xml.XmlMember[]
                {
                    new global::SharpOnvifCommon.Xml.XmlMember("MaximumNumberOfPresetTours", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(int), typeof(int), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "MaximumNumberOfPresetTours", "http://www.onvif.org/ver10/schema", 0, false, (o) => ((PTZPresetTourSupported)o).MaximumNumberOfPresetTours, (o, v) => ((PTZPresetTourSupported)o).MaximumNumberOfPresetTours = (int)v, null, null, () => (int)0, () => (int)0),
                    new global::SharpOnvifCommon.Xml.XmlMember("PTZPresetTourOperation", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.PTZPresetTourOperation[]), typeof(global::SharpOnvifCommon.Onvif.PTZPresetTourOperation), global::SharpOnvifCommon.Xml.XmlValueKind.Enum, true, "PTZPresetTourOperation", "http://www.onvif.org/ver10/schema", 1, true, (o) => ((PTZPresetTourSupported)o).PTZPresetTourOperation, (o, v) => ((PTZPresetTourSupported)o).PTZPresetTourOperation = (global::SharpOnvifCommon.Onvif.PTZPresetTourOperation[])v, null, null, () => new global::SharpOnvifCommon.Onvif.PTZPresetTourOperation[0], () => global::SharpOnvifCommon.Onvif.PTZPresetTourOperation.Start, (n) => new global::SharpOnvifCommon.Onvif.PTZPresetTourOperation[n], () => global::SharpOnvifCommon.Onvif.EnumXml.ValuesOfPTZPresetTourOperation()),
                    new global::SharpOnvifCommon.Xml.XmlMember("Extension", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.PTZPresetTourSupportedExtension), typeof(global::SharpOnvifCommon.Onvif.PTZPresetTourSupportedExtension), global::SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, true, (o) => ((PTZPresetTourSupported)o).Extension, (o, v) => ((PTZPresetTourSupported)o).Extension = (global::SharpOnvifCommon.Onvif.PTZPresetTourSupportedExtension)v, null, null, () => new global::SharpOnvifCommon.Onvif.PTZPresetTourSupportedExtension(), () => new global::SharpOnvifCommon.Onvif.PTZPresetTourSupportedExtension()),
                    new global::SharpOnvifCommon.Xml.XmlMember("AnyAttr", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), global::SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, (o) => ((PTZPresetTourSupported)o).AnyAttr, (o, v) => ((PTZPresetTourSupported)o).AnyAttr = (global::System.Xml.XmlAttribute[])v, null, null, () => new global::System.Xml.XmlAttribute[0], null, (n) => new global::System.Xml.XmlAttribute[n]),
                });
        }

        /// <summary>
        /// Exposes the shared static table through the base class.
        /// </summary>
        public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new PTZPresetTourSupported();
        }
    }
}
