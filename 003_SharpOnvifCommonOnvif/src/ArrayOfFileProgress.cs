/*
 * Models a list of FileProgress entries plus an optional extension, serialized under the ONVIF
 * schema namespace. Attributes and elements are handled by separate overrides. This type declares
 * no attributes, so every attribute goes to the any-attribute array, while child elements are
 * matched by local name and then by namespace. The reader grows the FileProgress array one element
 * at a time through Append and passes it to Trim in EndXmlRead, so the arrays reach their final
 * form only after that call. Member metadata is built once and shared by all instances.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class ArrayOfFileProgress : XmlContract
    {
        /// <summary>
        /// Null and empty both mean no FileProgress elements; when the field is null,
        /// WriteXmlContent skips the loop entirely.
        /// </summary>
        private FileProgress[] fileProgressField;

        private ArrayOfFileProgressExtension extensionField;

        private XmlAttribute[] anyAttrField;

        [XmlElement("FileProgress", Order=0)]
        public FileProgress[] FileProgress
        {
            get
            {
                return this.fileProgressField;
            }
            set
            {
                this.fileProgressField = value;
            }
        }

        [XmlElement(Order=1)]
        public ArrayOfFileProgressExtension Extension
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

        protected override string XmlTypeName { get { return "ArrayOfFileProgress"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Writes one FileProgress element per entry in array order, so a three-item array
            // produces three sibling elements ahead of Extension.
            if ((this.fileProgressField != null)) {
                for (int index = 0; (index < this.fileProgressField.Length); index = (index + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "FileProgress", this.fileProgressField[index], "http://www.onvif.org/ver10/schema", "FileProgress");
                }
            }
            // Extension is written after the FileProgress entries, matching its Order of 1 against
            // their 0.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ArrayOfFileProgressExtension");
        }

        /// <summary>
        /// With no declared attributes, every attribute read is stored in the any-attribute array
        /// and reported as handled.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // An element is taken only when both its local name and its namespace match. A
            // FileProgress element in another namespace breaks out of the switch and returns false
            // instead of being stored.
            switch (reader.LocalName)
            {
                case "FileProgress":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.fileProgressField, reader.ReadElementObject(static () => new FileProgress()));
                        return true;
                    }
                    break;
                // A repeated Extension element overwrites the earlier one, so only the last one
                // read is kept.
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.extensionField = reader.ReadElementObject(static () => new ArrayOfFileProgressExtension());
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Only the two array fields are trimmed; Extension holds a single object.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.fileProgressField);
            reader.Trim(ref this.anyAttrField);
        }
        /// <summary>
        /// Built at most once by GetXmlMembers and then shared; a race between threads can build it
        /// twice, but only one result is published.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// Static so the member table can be read without an instance; the XmlMembers property
        /// below returns this same shared array.
        /// </summary>
        public static global::System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override global::System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        public override XmlContract CreateXmlInstance() { return new ArrayOfFileProgress(); }

        private static XmlMember[] BuildXmlMembers()
        {
            return new[] {
                new XmlMember("FileProgress", XmlMemberKind.Element, typeof(FileProgress[]), typeof(FileProgress), XmlValueKind.Contract, true, "FileProgress", "http://www.onvif.org/ver10/schema", 0, true, o => ((ArrayOfFileProgress)o).FileProgress, (o, v) => ((ArrayOfFileProgress)o).FileProgress = (FileProgress[])v, null, null, static () => new FileProgress[0], static () => new FileProgress(), n => new FileProgress[n], null, null, null),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(ArrayOfFileProgressExtension), typeof(ArrayOfFileProgressExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 1, true, o => ((ArrayOfFileProgress)o).Extension, (o, v) => ((ArrayOfFileProgress)o).Extension = (ArrayOfFileProgressExtension)v, null, null, static () => new ArrayOfFileProgressExtension(), static () => new ArrayOfFileProgressExtension(), null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((ArrayOfFileProgress)o).AnyAttr, (o, v) => ((ArrayOfFileProgress)o).AnyAttr = (XmlAttribute[])v, null, null, static () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null)
            };
        }
    }
}
