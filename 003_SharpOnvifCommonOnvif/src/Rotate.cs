/*
 * Holds a rotation setting in the ONVIF schema namespace: a Mode element, an optional Degree
 * element, an optional nested RotateExtension, an optional Mirror attribute and any foreign
 * attributes. WriteXmlAttributes and WriteXmlContent emit these, and ReadXmlAttribute and
 * ReadXmlElement dispatch incoming nodes by local name and namespace into the private fields.
 * Degree and Mirror are paired with Specified flags that the read path sets and the write path
 * checks, so those values only round-trip while their flag is true. A lazily cached member table
 * describes the same members.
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
    public class Rotate : XmlContract
    {
        /// <summary>
        /// Member table shared by all Rotate instances, created once on demand by GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// Has no Specified flag, so Mode is written on every WriteXmlContent call, including when
        /// it still holds the field's default value.
        /// </summary>
        private RotateMode modeField;

        private int degreeField;

        /// <summary>
        /// Set to true when a Degree element is read; a Degree assigned in code is written only if
        /// this is also set to true.
        /// </summary>
        private bool degreeFieldSpecified;

        private RotateExtension extensionField;

        private bool mirrorField;

        /// <summary>
        /// Set to true when an unqualified Mirror attribute is read; Mirror is written only while
        /// this is true.
        /// </summary>
        private bool mirrorFieldSpecified;

        /// <summary>
        /// Collects attributes that ReadXmlAttribute does not claim, including a Mirror attribute
        /// that carries a namespace.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [XmlElement(Order=0)]
        public RotateMode Mode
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

        [XmlElement(Order=1)]
        public int Degree
        {
            get
            {
                return this.degreeField;
            }
            set
            {
                this.degreeField = value;
            }
        }

        [XmlIgnore]
        public bool DegreeSpecified
        {
            get
            {
                return this.degreeFieldSpecified;
            }
            set
            {
                this.degreeFieldSpecified = value;
            }
        }

        [XmlElement(Order=2)]
        public RotateExtension Extension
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

        protected override string XmlTypeName => "Rotate";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Example: Mirror = true with MirrorSpecified left false writes no Mirror attribute at
            // all.
            if (this.mirrorFieldSpecified)
            {
                writer.WriteAttributeString(null, "Mirror", writer.ToXml(this.mirrorField));
            }
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
            // Example: reading <Degree>90</Degree> sets degreeField to 90 and the flag to true, so
            // writing the same object emits Degree 90 again.
            if (this.degreeFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Degree", writer.ToXml(this.degreeField));
            }
            // The element sequence Mode, Degree, Extension matches the Order values on the
            // properties and in the member table.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "RotateExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Only an unqualified Mirror is claimed; a namespaced attribute named Mirror falls
            // through to the catch-all below.
            if (reader.LocalName == "Mirror" && string.IsNullOrEmpty(reader.NamespaceUri))
            {
                this.mirrorField = reader.ToBoolean(reader.AttributeValue);
                this.mirrorFieldSpecified = true;
                return true;
            }
            // Any other attribute is kept rather than rejected, so this method returns true for
            // every attribute.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                // Both the local name and the schema namespace must match; the when guards keep
                // same-named elements from other namespaces out of these fields.
                case "Mode" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.modeField = EnumXml.ParseRotateMode(reader.ReadElementText()); return true;
                case "Degree" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // The text is converted through the reader's ToInt32 helper, and only then is
                    // Degree marked as present.
                    this.degreeField = reader.ToInt32(reader.ReadElementText());
                    this.degreeFieldSpecified = true;
                    return true;
                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.extensionField = reader.ReadElementObject(() => new RotateExtension()); return true;
            }
            // Unrecognised elements return false and so are reported as not handled, unlike
            // RotateExtension, which accepts every child.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only the attribute array is built through Append here, so it is the only one handed
            // to Trim.
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Under concurrent first calls BuildXmlMembers may run more than once, but every
            // caller gets the single stored array.
            return LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <inheritdoc />
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <inheritdoc />
        public override XmlContract CreateXmlInstance()
        {
            return new Rotate();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Entries use the same names, namespaces and Order values as the property attributes.
            // Degree and Mirror also pass lambdas that read and set their Specified flags, while
            // Mode passes null there, matching its unconditional write.
            return new XmlMember[]{
        new XmlMember(nameof(Rotate.Mode), XmlMemberKind.Element, typeof(RotateMode), typeof(RotateMode), XmlValueKind.Enum, isArray: false, "Mode", "http://www.onvif.org/ver10/schema", 0, isNullable: false, o => ((Rotate)o).Mode, (o, v) => ((Rotate)o).Mode = (RotateMode)v, null, null, () => RotateMode.OFF, () => RotateMode.OFF, null, () => EnumXml.ValuesOfRotateMode(), null, null),
        new XmlMember(nameof(Rotate.Degree), XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, isArray: false, "Degree", "http://www.onvif.org/ver10/schema", 1, isNullable: true, o => ((Rotate)o).Degree, (o, v) => ((Rotate)o).Degree = (int)v, o => ((Rotate)o).DegreeSpecified, (o, v) => ((Rotate)o).DegreeSpecified = v, () => 0, () => 0, null, null, null, null),
        new XmlMember(nameof(Rotate.Extension), XmlMemberKind.Element, typeof(RotateExtension), typeof(RotateExtension), XmlValueKind.Contract, isArray: false, "Extension", "http://www.onvif.org/ver10/schema", 2, isNullable: true, o => ((Rotate)o).Extension, (o, v) => ((Rotate)o).Extension = (RotateExtension)v, null, null, () => new RotateExtension(), () => new RotateExtension(), null, null, null, null),
        new XmlMember(nameof(Rotate.Mirror), XmlMemberKind.Attribute, typeof(bool), typeof(bool), XmlValueKind.Primitive, isArray: false, "Mirror", null, 0, isNullable: true, o => ((Rotate)o).Mirror, (o, v) => ((Rotate)o).Mirror = (bool)v, o => ((Rotate)o).MirrorSpecified, (o, v) => ((Rotate)o).MirrorSpecified = v, () => false, () => false, null, null, null, null),
        new XmlMember(nameof(Rotate.AnyAttr), XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, isArray: true, "", null, 0, isNullable: true, o => ((Rotate)o).AnyAttr, (o, v) => ((Rotate)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),
            };
        }
    }
}
