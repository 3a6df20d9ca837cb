/*
 * Models one ONVIF preset-tour step detail as an XML contract whose body is a single choice value
 * plus open-ended extra elements and attributes. Writing emits whichever choice element matches
 * the runtime type of Item, then any captured extra elements. Reading sends each child element
 * either into that choice slot or into the extra-element list, and sends every attribute into the
 * extra-attribute list. EndXmlRead runs after reading to pass both lists through reader.Trim.
 * GetXmlMembers stores one member table for all instances, describing the same three members for
 * metadata-driven code.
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
    public class PTZPresetTourPresetDetail : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Holds one of a string token, a boxed bool, a PTZVector or a PTZPresetTourTypeExtension;
        /// any other runtime type, or null, makes WriteXmlContent emit no choice element at all.
        /// </summary>
        private object itemField;

        /// <summary>
        /// Child elements that did not match a known choice name in the ONVIF schema namespace;
        /// passed by ref to reader.Append so the array itself can be replaced as items arrive.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Every attribute read on this element lands here, since ReadXmlAttribute accepts all of
        /// them.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Shared, lazily built member table; null until the first GetXmlMembers call.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Home", typeof(bool), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("PTZPosition", typeof(PTZVector), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("PresetToken", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("TypeExtension", typeof(PTZPresetTourTypeExtension), Order=0)]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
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

        protected override string XmlTypeName => "PTZPresetTourPresetDetail";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            object item = this.itemField;
            // Type tests pick the element name: a boxed bool matches "is bool", so Item = true
            // writes a Home element whose text comes from writer.ToXml, while Item = "t1" writes a
            // PresetToken element containing "t1".
            if (item is string)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "PresetToken", (string)item);
            }
            else if (item is bool)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Home", writer.ToXml((bool)item));
            }
            else if (item is PTZVector)
            {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "PTZPosition", (PTZVector)item, "http://www.onvif.org/ver10/schema", "PTZVector");
            }
            else if (item is PTZPresetTourTypeExtension)
            {
                writer.WriteElement("http://www.onvif.org/ver10/schema", "TypeExtension", (PTZPresetTourTypeExtension)item, "http://www.onvif.org/ver10/schema", "PTZPresetTourTypeExtension");
            }
            // Extra elements follow the choice element, matching Order=1 on Any after Order=0 on
            // Item.
            writer.WriteAny(this.anyField);
        }


        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Returning true accepts every attribute, so none is left unhandled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Each match replaces itemField, so when a document carries several choice elements
            // the last one wins: PresetToken "a" followed by Home "true" leaves Item as boxed true
            // and drops "a".
            switch (reader.LocalName)
            {
                case "PresetToken":
                {
                    // A known local name in a different namespace breaks out of the switch and is
                    // kept as an extra element below instead of being dropped.
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.itemField = reader.ReadElementText();
                    return true;
                }
                case "Home":
                {
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.itemField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                }
                case "PTZPosition":
                {
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.itemField = reader.ReadElementObject(() => new PTZVector());
                    return true;
                }
                case "TypeExtension":
                {
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.itemField = reader.ReadElementObject(() => new PTZPresetTourTypeExtension());
                    return true;
                }
            }
            // Reached for unknown names and for wrong-namespace matches; every path through this
            // method returns true, so this class consumes each child element it is offered.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Runs once reading is done, after all Append calls have built up the two arrays.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// LazyInitializer.EnsureInitialized may run BuildXmlMembers more than once under
        /// concurrent first calls, but only one resulting array is stored and returned from then
        /// on.
        /// </summary>
        public static IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() =>
            LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Gives generic code a fresh empty instance of this exact type to read into.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new PTZPresetTourPresetDetail();

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            return new[]
            {
                new SharpOnvifCommon.Xml.XmlMember(
                    "Item",
                    SharpOnvifCommon.Xml.XmlMemberKind.Choice,
                    typeof(object),
                    typeof(object),
                    SharpOnvifCommon.Xml.XmlValueKind.Object,
                    false,
                    "",
                    null,
                    0,
                    false,
                    getValue: o => ((PTZPresetTourPresetDetail)o).Item,
                    setValue: (o, v) => ((PTZPresetTourPresetDetail)o).Item = v,
                    choiceOptions: () =>
                    {
                        // Each option pairs an element name and namespace with the CLR type stored
                        // in Item and a default factory; PresetToken has no factory, while Home
                        // defaults to false.
                        return new SharpOnvifCommon.Xml.XmlChoiceOption[]
                        {
                            new SharpOnvifCommon.Xml.XmlChoiceOption("PresetToken", "http://www.onvif.org/ver10/schema", typeof(string), null),
                            new SharpOnvifCommon.Xml.XmlChoiceOption("Home", "http://www.onvif.org/ver10/schema", typeof(bool), () => false),
                            new SharpOnvifCommon.Xml.XmlChoiceOption("PTZPosition", "http://www.onvif.org/ver10/schema", typeof(PTZVector), () => new PTZVector()),
                            new SharpOnvifCommon.Xml.XmlChoiceOption("TypeExtension", "http://www.onvif.org/ver10/schema", typeof(PTZPresetTourTypeExtension), () => new PTZPresetTourTypeExtension())
                        };
                    }),
                new SharpOnvifCommon.Xml.XmlMember(
                    "Any",
                    SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
                    typeof(System.Xml.XmlElement[]),
                    typeof(System.Xml.XmlElement),
                    SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
                    true,
                    "",
                    null,
                    1,
                    false,
                    getValue: o => ((PTZPresetTourPresetDetail)o).Any,
                    setValue: (o, v) => ((PTZPresetTourPresetDetail)o).Any = (System.Xml.XmlElement[])v,
                    defaultValueFactory: () => new System.Xml.XmlElement[0],
                    arrayFactory: n => new System.Xml.XmlElement[n]),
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
                    getValue: o => ((PTZPresetTourPresetDetail)o).AnyAttr,
                    setValue: (o, v) => ((PTZPresetTourPresetDetail)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                    defaultValueFactory: () => new System.Xml.XmlAttribute[0],
                    arrayFactory: n => new System.Xml.XmlAttribute[n])
            };
        }
    }
}
