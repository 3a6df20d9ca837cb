/*
 * Describes the rotation choices on offer: a repeated Mode element, a wrapped DegreeList of
 * integers, an optional nested RotateOptionsExtension, optional Reboot and Mirror attributes and
 * any foreign attributes. While reading, the arrays are built by passing one value per matching
 * element to reader.Append, and EndXmlRead hands them to reader.Trim; on writing, a null array
 * produces nothing. Reboot and Mirror use Specified flags that are set on read and checked on
 * write. A lazily cached member table mirrors these members.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

#pragma warning disable CS1591

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class RotateOptions : XmlContract
    {
        /// <summary>
        /// Member table shared by all RotateOptions instances, built once on demand.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// Written as one bare Mode element per entry, with no wrapper element around the sequence.
        /// </summary>
        private RotateMode[] modeField;

        /// <summary>
        /// Written inside a single DegreeList wrapper, with one Items child per value.
        /// </summary>
        private int[] degreeListField;

        private RotateOptionsExtension extensionField;

        private bool rebootField;

        /// <summary>
        /// Set when a Reboot attribute is read; Reboot is written only while this is true.
        /// </summary>
        private bool rebootFieldSpecified;

        private bool mirrorField;

        /// <summary>
        /// Set when an unqualified Mirror attribute is read; Mirror is written only while this is
        /// true.
        /// </summary>
        private bool mirrorFieldSpecified;

        /// <summary>
        /// Holds every attribute other than unqualified Reboot and Mirror.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [XmlElement("Mode", Order=0)]
        public RotateMode[] Mode
        {
            get
            {
                return this.modeField;
            }
            set
            {
                this.modeField = value;
            }
        }

        [XmlArray(Order=1)]
        [XmlArrayItem("Items", IsNullable=false)]
        public int[] DegreeList
        {
            get
            {
                return this.degreeListField;
            }
            set
            {
                this.degreeListField = value;
            }
        }

        [XmlElement(Order=2)]
        public RotateOptionsExtension Extension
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

        [XmlAttribute()]
        public bool Reboot
        {
            get
            {
                return this.rebootField;
            }
            set
            {
                this.rebootField = value;
            }
        }

        [XmlIgnore()]
        public bool RebootSpecified
        {
            get
            {
                return this.rebootFieldSpecified;
            }
            set
            {
                this.rebootFieldSpecified = value;
            }
        }

        [XmlAttribute()]
        public bool Mirror
        {
            get
            {
                return this.mirrorField;
            }
            set
            {
                this.mirrorField = value;
            }
        }

        [XmlIgnore()]
        public bool MirrorSpecified
        {
            get
            {
                return this.mirrorFieldSpecified;
            }
            set
            {
                this.mirrorFieldSpecified = value;
            }
        }

        [XmlAnyAttribute()]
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

        protected override string XmlTypeName => "RotateOptions";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Each boolean attribute depends only on its flag, so a false value with the flag set
            // still appears as an explicit attribute.
            if (this.rebootFieldSpecified)
            {
                writer.WriteAttributeString(null, "Reboot", writer.ToXml(this.rebootField));
            }
            if (this.mirrorFieldSpecified)
            {
                writer.WriteAttributeString(null, "Mirror", writer.ToXml(this.mirrorField));
            }
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // A null array and an empty array both produce no Mode elements.
            if (this.modeField != null)
            {
                for (var i = 0; i < this.modeField.Length; i++)
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField[i]));
                }
            }
            // Example: degreeListField {0, 180} writes one DegreeList with two Items children, 0
            // and 180; an empty array still writes an empty DegreeList, while null writes none.
            if (this.degreeListField != null)
            {
                writer.WriteStartElement("http://www.onvif.org/ver10/schema", "DegreeList");
                for (var i = 0; i < this.degreeListField.Length; i++)
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(this.degreeListField[i]));
                }
                writer.WriteEndElement();
            }
            // The Mode, DegreeList, Extension order matches the Order values 0, 1 and 2 on the
            // properties.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "RotateOptionsExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                // Both attributes must be unqualified to be claimed; everything else goes to the
                // catch-all below, so the method returns true for any attribute.
                case "Reboot" when string.IsNullOrEmpty(reader.NamespaceUri):
                    this.rebootField = reader.ToBoolean(reader.AttributeValue);
                    this.rebootFieldSpecified = true;
                    return true;
                case "Mirror" when string.IsNullOrEmpty(reader.NamespaceUri):
                    this.mirrorField = reader.ToBoolean(reader.AttributeValue);
                    this.mirrorFieldSpecified = true;
                    return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Mode" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // Each Mode element is parsed on its own and passed to Append, because the
                    // sequence has no wrapper to read as a whole.
                    reader.Append(ref this.modeField, EnumXml.ParseRotateMode(reader.ReadElementText())); return true;
                case "DegreeList" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // ReadWrappedArray receives the schema namespace and the Items name along with
                    // a callback; the callback converts an item's text with ToInt32 and appends it
                    // to degreeListField.
                    reader.ReadWrappedArray("http://www.onvif.org/ver10/schema", "Items", () =>
                    {
                    reader.Append(ref this.degreeListField, reader.ToInt32(reader.ReadElementText()));
                    }); return true;
                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.extensionField = reader.ReadElementObject(() => new RotateOptionsExtension()); return true;
            }
            // Unrecognised elements return false and so are reported as not handled.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // All three arrays built through Append are passed to Trim once reading ends;
            // Extension is a single object and is not trimmed.
            reader.Trim(ref this.modeField);
            reader.Trim(ref this.degreeListField);
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Concurrent first callers may each build a table, but only one is stored and returned
            // to all of them.
            return LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <inheritdoc />
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <inheritdoc />
        public override XmlContract CreateXmlInstance()
        {
            return new RotateOptions();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Mode and DegreeList are flagged as arrays, with RotateMode and int element types and
            // sized-array factories. Mode is marked non-nullable and DegreeList nullable, and only
            // Reboot and Mirror pass Specified accessors.
            return new XmlMember[]{
        new XmlMember(nameof(RotateOptions.Mode), XmlMemberKind.Element, typeof(RotateMode[]), typeof(RotateMode), XmlValueKind.Enum, isArray: true, "Mode", "http://www.onvif.org/ver10/schema", 0, isNullable: false, o => ((RotateOptions)o).Mode, (o, v) => ((RotateOptions)o).Mode = (RotateMode[])v, null, null, () => new RotateMode[0], () => RotateMode.OFF, n => new RotateMode[n], () => EnumXml.ValuesOfRotateMode(), null, null),
        new XmlMember(nameof(RotateOptions.DegreeList), XmlMemberKind.Element, typeof(int[]), typeof(int), XmlValueKind.Primitive, isArray: true, "DegreeList", "http://www.onvif.org/ver10/schema", 1, isNullable: true, o => ((RotateOptions)o).DegreeList, (o, v) => ((RotateOptions)o).DegreeList = (int[])v, null, null, () => new int[0], () => 0, n => new int[n], null, null, null),
        new XmlMember(nameof(RotateOptions.Extension), XmlMemberKind.Element, typeof(RotateOptionsExtension), typeof(RotateOptionsExtension), XmlValueKind.Contract, isArray: false, "Extension", "http://www.onvif.org/ver10/schema", 2, isNullable: true, o => ((RotateOptions)o).Extension, (o, v) => ((RotateOptions)o).Extension = (RotateOptionsExtension)v, null, null, () => new RotateOptionsExtension(), () => new RotateOptionsExtension(), null, null, null, null),
        new XmlMember(nameof(RotateOptions.Reboot), XmlMemberKind.Attribute, typeof(bool), typeof(bool), XmlValueKind.Primitive, isArray: false, "Reboot", null, 0, isNullable: true, o => ((RotateOptions)o).Reboot, (o, v) => ((RotateOptions)o).Reboot = (bool)v, o => ((RotateOptions)o).RebootSpecified, (o, v) => ((RotateOptions)o).RebootSpecified = v, () => false, () => false, null, null, null, null),
        new XmlMember(nameof(RotateOptions.Mirror), XmlMemberKind.Attribute, typeof(bool), typeof(bool), XmlValueKind.Primitive, isArray: false, "Mirror", null, 0, isNullable: true, o => ((RotateOptions)o).Mirror, (o, v) => ((RotateOptions)o).Mirror = (bool)v, o => ((RotateOptions)o).MirrorSpecified, (o, v) => ((RotateOptions)o).MirrorSpecified = v, () => false, () => false, null, null, null, null),
        new XmlMember(nameof(RotateOptions.AnyAttr), XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, isArray: true, "", null, 0, isNullable: true, o => ((RotateOptions)o).AnyAttr, (o, v) => ((RotateOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),
            };
        }
    }
}
