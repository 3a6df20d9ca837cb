/*
 * Describes the choices offered for a preset-tour step as an XML contract with an ordered sequence
 * of optional elements and open attributes. WriteXmlContent emits the elements in the fixed order
 * PresetToken, Home, PanTiltPositionSpace, ZoomPositionSpace, Extension, matching the Order values
 * on the properties. ReadXmlElement fills the matching field for each recognised child and returns
 * false for anything else. Home pairs with HomeSpecified, which decides whether Home is written
 * and is set by reading. EndXmlRead passes the repeated PresetToken list and the attribute list
 * through reader.Trim, and the shared member table is built on first use.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourPresetDetailOptions : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Repeated element: each PresetToken child read is passed to reader.Append, and on writing
        /// each entry becomes its own element in array order.
        /// </summary>
        private string[] presetTokenField;
        
        /// <summary>
        /// Only written when homeFieldSpecified is set; on its own a false value here cannot be
        /// told apart from an absent Home.
        /// </summary>
        private bool homeField;

        /// <summary>
        /// Gate for writing Home: setting Home alone does not set this, so Home = true with
        /// HomeSpecified left false writes no Home element.
        /// </summary>
        private bool homeFieldSpecified;
        
        private Space2DDescription panTiltPositionSpaceField;
        
        private Space1DDescription zoomPositionSpaceField;
        
        private PTZPresetTourPresetDetailOptionsExtension extensionField;
        
        /// <summary>
        /// Collects every attribute on this element, since ReadXmlAttribute accepts all of them.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Member table shared by all instances; null until GetXmlMembers first runs.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PresetToken", Order=0)]
        public string[] PresetToken {
            get {
                return this.presetTokenField;
            }
            set {
                this.presetTokenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Home {
            get {
                return this.homeField;
            }
            set {
                this.homeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HomeSpecified {
            get {
                return this.homeFieldSpecified;
            }
            set {
                this.homeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Space2DDescription PanTiltPositionSpace {
            get {
                return this.panTiltPositionSpaceField;
            }
            set {
                this.panTiltPositionSpaceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public Space1DDescription ZoomPositionSpace {
            get {
                return this.zoomPositionSpaceField;
            }
            set {
                this.zoomPositionSpaceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public PTZPresetTourPresetDetailOptionsExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "PTZPresetTourPresetDetailOptions";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // A null array writes nothing; an array such as { "a", "b" } writes two PresetToken
            // elements in that order.
            if (this.presetTokenField != null)
            {
                for (int i = 0; i < this.presetTokenField.Length; i++)
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "PresetToken", this.presetTokenField[i]);
                }
            }
            // Example: after reading <Home>false</Home>, homeField is false but homeFieldSpecified
            // is true, so writing reproduces Home with the text writer.ToXml(false).
            if (this.homeFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Home", writer.ToXml(this.homeField));
            }
            // Unlike PresetToken and Home, these three fields are handed to WriteElement without a
            // check here, so any handling of a null value is left to that writer method.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "PanTiltPositionSpace", this.panTiltPositionSpaceField, "http://www.onvif.org/ver10/schema", "Space2DDescription");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "ZoomPositionSpace", this.zoomPositionSpaceField, "http://www.onvif.org/ver10/schema", "Space1DDescription");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "PTZPresetTourPresetDetailOptionsExtension");
        }


        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Returning true accepts every attribute, so none is left unhandled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Each case first checks the namespace; a known local name in another namespace breaks
            // out and reaches the false return below.
            switch (reader.LocalName)
            {
                case "PresetToken":
                {
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // Repeated PresetToken children are passed to Append one by one, in the order
                    // they appear in the document.
                    reader.Append(ref this.presetTokenField, reader.ReadElementText());
                    return true;
                }
                case "Home":
                {
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.homeField = reader.ToBoolean(reader.ReadElementText());
                    // Marks Home as present so a later write emits it, even when the parsed value
                    // is false.
                    this.homeFieldSpecified = true;
                    return true;
                }
                case "PanTiltPositionSpace":
                {
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // Each single-valued element replaces its field, so a repeated
                    // PanTiltPositionSpace leaves only the last one read; the same holds for
                    // ZoomPositionSpace and Extension.
                    this.panTiltPositionSpaceField = reader.ReadElementObject(() => new Space2DDescription());
                    return true;
                }
                case "ZoomPositionSpace":
                {
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.zoomPositionSpaceField = reader.ReadElementObject(() => new Space1DDescription());
                    return true;
                }
                case "Extension":
                {
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.extensionField = reader.ReadElementObject(() => new PTZPresetTourPresetDetailOptionsExtension());
                    return true;
                }
            }
            // Unlike PTZPresetTourPresetDetail, this class keeps no extra-element list, so unknown
            // or wrong-namespace children are not stored; they get false, where every handled case
            // returns true.
            return false;
        }
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Runs after all reading, on the two arrays that were filled through Append; homeField
            // and the object fields get no finishing step.
            reader.Trim(ref this.presetTokenField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// LazyInitializer.EnsureInitialized may invoke BuildXmlMembers more than once when first
        /// calls race, but only one array is kept and returned afterwards.
        /// </summary>
        public static IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() =>
            LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a fresh empty instance of this exact type for generic code to populate.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new PTZPresetTourPresetDetailOptions();

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // Entries follow the element order 0 to 4 used by the Order attributes and by
            // WriteXmlContent, while AnyAttr, being an attribute, carries 0. The Home entry also
            // exposes HomeSpecified through getSpecified and setSpecified, so metadata-driven code
            // reads and sets the same presence flag that WriteXmlContent checks.
            return new[]
            {
                new SharpOnvifCommon.Xml.XmlMember(
                    "PresetToken",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(string[]),
                    typeof(string),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    true,
                    "PresetToken",
                    "http://www.onvif.org/ver10/schema",
                    0,
                    true,
                    getValue: o => ((PTZPresetTourPresetDetailOptions)o).PresetToken,
                    setValue: (o, v) => ((PTZPresetTourPresetDetailOptions)o).PresetToken = (string[])v,
                    defaultValueFactory: () => new string[0],
                    arrayFactory: n => new string[n]),
                new SharpOnvifCommon.Xml.XmlMember(
                    "Home",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(bool),
                    typeof(bool),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    "Home",
                    "http://www.onvif.org/ver10/schema",
                    1,
                    true,
                    getValue: o => ((PTZPresetTourPresetDetailOptions)o).Home,
                    setValue: (o, v) => ((PTZPresetTourPresetDetailOptions)o).Home = (bool)v,
                    getSpecified: o => ((PTZPresetTourPresetDetailOptions)o).HomeSpecified,
                    setSpecified: (o, v) => ((PTZPresetTourPresetDetailOptions)o).HomeSpecified = v,
                    defaultValueFactory: () => false,
                    itemDefaultValueFactory: () => false),
                new SharpOnvifCommon.Xml.XmlMember(
                    "PanTiltPositionSpace",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(Space2DDescription),
                    typeof(Space2DDescription),
                    SharpOnvifCommon.Xml.XmlValueKind.Contract,
                    false,
                    "PanTiltPositionSpace",
                    "http://www.onvif.org/ver10/schema",
                    2,
                    true,
                    getValue: o => ((PTZPresetTourPresetDetailOptions)o).PanTiltPositionSpace,
                    setValue: (o, v) => ((PTZPresetTourPresetDetailOptions)o).PanTiltPositionSpace = (Space2DDescription)v,
                    defaultValueFactory: () => new Space2DDescription(),
                    itemDefaultValueFactory: () => new Space2DDescription()),
                new SharpOnvifCommon.Xml.XmlMember(
                    "ZoomPositionSpace",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(Space1DDescription),
                    typeof(Space1DDescription),
                    SharpOnvifCommon.Xml.XmlValueKind.Contract,
                    false,
                    "ZoomPositionSpace",
                    "http://www.onvif.org/ver10/schema",
                    3,
                    true,
                    getValue: o => ((PTZPresetTourPresetDetailOptions)o).ZoomPositionSpace,
                    setValue: (o, v) => ((PTZPresetTourPresetDetailOptions)o).ZoomPositionSpace = (Space1DDescription)v,
                    defaultValueFactory: () => new Space1DDescription(),
                    itemDefaultValueFactory: () => new Space1DDescription()),
                new SharpOnvifCommon.Xml.XmlMember(
                    "Extension",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(PTZPresetTourPresetDetailOptionsExtension),
                    typeof(PTZPresetTourPresetDetailOptionsExtension),
                    SharpOnvifCommon.Xml.XmlValueKind.Contract,
                    false,
                    "Extension",
                    "http://www.onvif.org/ver10/schema",
                    4,
                    true,
                    getValue: o => ((PTZPresetTourPresetDetailOptions)o).Extension,
                    setValue: (o, v) => ((PTZPresetTourPresetDetailOptions)o).Extension = (PTZPresetTourPresetDetailOptionsExtension)v,
                    defaultValueFactory: () => new PTZPresetTourPresetDetailOptionsExtension(),
                    itemDefaultValueFactory: () => new PTZPresetTourPresetDetailOptionsExtension()),
                new SharpOnvifCommon.Xml.XmlMember(
                    "AnyAttr",
                    SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute,
                    typeof(System.Xml.XmlAttribute[]),
                    typeof(System.Xml.XmlAttribute),
                    SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute,
                    true,
                    "",
                    null,
                    0,
                    true,
                    getValue: o => ((PTZPresetTourPresetDetailOptions)o).AnyAttr,
                    setValue: (o, v) => ((PTZPresetTourPresetDetailOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                    defaultValueFactory: () => new System.Xml.XmlAttribute[0],
                    arrayFactory: n => new System.Xml.XmlAttribute[n])
            };
        }
    }
}
