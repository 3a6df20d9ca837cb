/*
 * Holds image stabilization settings: a mode enum, an optional float level, an extension element
 * and any number of unmodelled attributes. Writing emits the attributes, then Mode, then Level
 * when LevelSpecified is set, then Extension. Reading accepts every attribute into AnyAttr and
 * parses the three known children by name and namespace. EndXmlRead runs after all attributes and
 * children have been read. A lazily built XmlMember table describes the four members and lists
 * AnyAttr as an attribute member with no name or namespace.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Image stabilization configuration.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ImageStabilization
        : SharpOnvifCommon.Xml.XmlContract
    {

        /// <summary>
        /// Mode has no Specified flag, so it is written every time, including its default value.
        /// </summary>
        private ImageStabilizationMode modeField;

        private float levelField;

        /// <summary>
        /// Set only by reading a Level element or by the LevelSpecified setter. Assigning Level
        /// alone does not cause it to be written.
        /// </summary>
        private bool levelFieldSpecified;

        private ImageStabilizationExtension extensionField;

        /// <summary>
        /// Collects every attribute on the element, because ReadXmlAttribute accepts all of them.
        /// It stays null until the first attribute is read.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElement(Order = 0)]
        public ImageStabilizationMode Mode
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

        [System.Xml.Serialization.XmlElement(Order = 1)]
        public float Level
        {
            get
            {
                return this.levelField;
            }
            set
            {
                this.levelField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool LevelSpecified
        {
            get
            {
                return this.levelFieldSpecified;
            }
            set
            {
                this.levelFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order = 2)]
        public ImageStabilizationExtension Extension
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

        [System.Xml.Serialization.XmlAnyAttribute()]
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


        // ---- generated contract support ------------------------
        protected override string XmlTypeName { get { return @"ImageStabilization"; } }
        protected override string XmlTypeNamespace { get { return @"http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Writes back every attribute kept in AnyAttr, so attributes read earlier appear again
            // on output.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"Mode", EnumXml.ToXml(this.modeField));
            // Level is left out unless flagged, so Level = 0.5f with LevelSpecified false writes
            // no Level element.
            if (this.levelFieldSpecified)
                writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"Level", writer.ToXml(this.levelField));
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"Extension", this.extensionField, @"http://www.onvif.org/ver10/schema", @"ImageStabilizationExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is appended and the method returns true, so no attribute on this
            // element is reported as unhandled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case @"Mode":
                    {
                        if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") break;
                        // Mode is parsed by EnumXml from element text. A repeated Mode overwrites
                        // the earlier value.
                        this.modeField = EnumXml.ParseImageStabilizationMode(reader.ReadElementText());
                        return true;
                    }

                case @"Level":
                    {
                        if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") break;
                        // ToSingle converts the text into the float field, and the next line marks
                        // Level as present.
                        this.levelField = reader.ToSingle(reader.ReadElementText());
                        this.levelFieldSpecified = true;
                        return true;
                    }

                case @"Extension":
                    {
                        if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") break;
                        // The extension contract reads its own children, and it keeps each one as
                        // a raw element.
                        this.extensionField = reader.ReadElementObject<ImageStabilizationExtension>(() => new ImageStabilizationExtension());
                        return true;
                    }
            }

            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs once after all attributes and children, after the last Append to anyAttrField.
            reader.Trim(ref this.anyAttrField);
        }

        private static XmlMember[] s_xmlMembers;

        /// <summary>The serializable members of this contract, in schema order.</summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
            => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        /// <summary>See <see cref="XmlContract.XmlMembers"/>.</summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>See <see cref="XmlContract.CreateXmlInstance()"/>.</summary>
        public override XmlContract CreateXmlInstance() => new ImageStabilization();

        private static XmlMember[] BuildXmlMembers()
        {
            // Four entries: three schema elements with order indexes 0 to 2, plus AnyAttr.
            var members = new XmlMember[4];
            // Both default lambdas give OFF, and the allowed values come from EnumXml.
            members[0] = new XmlMember(@"Mode", XmlMemberKind.Element, typeof(ImageStabilizationMode), typeof(ImageStabilizationMode), XmlValueKind.Enum, false,
                @"Mode", @"http://www.onvif.org/ver10/schema", 0, false,
                o => ((ImageStabilization)o).Mode,
                (o, v) => ((ImageStabilization)o).Mode = (ImageStabilizationMode)v,
                null, null,
                () => ImageStabilizationMode.OFF,
                () => ImageStabilizationMode.OFF,
                null, () => EnumXml.ValuesOfImageStabilizationMode(), null, null);
            // Level is the only member in this table with Specified lambdas.
            members[1] = new XmlMember(@"Level", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false,
                @"Level", @"http://www.onvif.org/ver10/schema", 1, true,
                o => ((ImageStabilization)o).Level,
                (o, v) => ((ImageStabilization)o).Level = (float)v,
                o => ((ImageStabilization)o).LevelSpecified,
                (o, v) => ((ImageStabilization)o).LevelSpecified = v,
                () => 0f,
                () => 0f,
                null, null, null, null);
            members[2] = new XmlMember(@"Extension", XmlMemberKind.Element, typeof(ImageStabilizationExtension), typeof(ImageStabilizationExtension), XmlValueKind.Contract, false,
                @"Extension", @"http://www.onvif.org/ver10/schema", 2, true,
                o => ((ImageStabilization)o).Extension,
                (o, v) => ((ImageStabilization)o).Extension = (ImageStabilizationExtension)v,
                null, null,
                () => new ImageStabilizationExtension(),
                () => new ImageStabilizationExtension(),
                null, null, null, null);
            // Listed as an attribute wildcard with an empty name, a null namespace and order 0.
            // The lambdas give an empty array or an array of a given length.
            members[3] = new XmlMember(@"AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true,
                @"", null, 0, true,
                o => ((ImageStabilization)o).AnyAttr,
                (o, v) => ((ImageStabilization)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                null, null,
                () => new System.Xml.XmlAttribute[0],
                null,
                n => new System.Xml.XmlAttribute[n],
                null, null, null);
            return members;
        }
    }
}
