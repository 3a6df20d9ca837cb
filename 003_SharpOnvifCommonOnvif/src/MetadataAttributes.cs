/*
 * Maps the ONVIF schema type MetadataAttributes to and from XML through hand-written overrides of
 * the XmlContract base. On write, the attributes come first: PtzSpaces is joined into a single
 * attribute value, followed by any extra attributes. The content is then written as three boolean
 * child elements in a fixed order, followed by any extra elements. On read, the attribute and
 * element callbacks store known names in their fields and append everything else to the two
 * catch-all arrays. EndXmlRead then trims those arrays. A static member table, built lazily once,
 * describes the same six members with getters and setters for generic use.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
        /// <summary>
        /// This namespace must stay the same as XmlTypeNamespace and the element namespace used in
        /// WriteXmlContent and ReadXmlElement. If one changes without the others, the attributes
        /// and the hand-written reads and writes stop agreeing.
        /// </summary>
        [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
        public class MetadataAttributes : XmlContract
        {
            private bool canContainPTZField;
            
            private bool canContainAnalyticsField;
            
            private bool canContainNotificationsField;
            
            private System.Xml.XmlElement[] anyField;
            
            private string[] ptzSpacesField;
            
            private System.Xml.XmlAttribute[] anyAttrField;

            /// <summary>
            /// Shared by every instance and filled on the first call to GetXmlMembers, so it stays
            /// null until then.
            /// </summary>
            private static XmlMember[] s_xmlMembers;

            /// <summary>
            /// The Order values 0, 1 and 2 on the flags and 3 on Any match the order
            /// WriteXmlContent writes them and the order indices in BuildXmlMembers.
            /// </summary>
            [XmlElement(Order=0)]
            public bool CanContainPTZ {
                get {
                    return this.canContainPTZField;
                }
                set {
                    this.canContainPTZField = value;
                }
            }
            
            [XmlElement(Order=1)]
            public bool CanContainAnalytics {
                get {
                    return this.canContainAnalyticsField;
                }
                set {
                    this.canContainAnalyticsField = value;
                }
            }
            
            [XmlElement(Order=2)]
            public bool CanContainNotifications {
                get {
                    return this.canContainNotificationsField;
                }
                set {
                    this.canContainNotificationsField = value;
                }
            }
            
            [XmlAnyElement(Namespace="http://www.onvif.org/ver10/schema", Order=3)]
            public System.Xml.XmlElement[] Any {
                get {
                    return this.anyField;
                }
                set {
                    this.anyField = value;
                }
            }
            
            [XmlAttribute()]
            public string[] PtzSpaces {
                get {
                    return this.ptzSpacesField;
                }
                set {
                    this.ptzSpacesField = value;
                }
            }
            
            [XmlAnyAttribute()]
            public System.Xml.XmlAttribute[] AnyAttr {
                get {
                    return this.anyAttrField;
                }
                set {
                    this.anyAttrField = value;
                }
            }

            protected override string XmlTypeName { get { return "MetadataAttributes"; } }
            protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

            /// <summary>
            /// PtzSpaces is written with a null namespace, matching the unqualified name that
            /// ReadXmlAttribute accepts.
            /// </summary>
            protected override void WriteXmlAttributes(IXmlWriter writer)
            {
                writer.WriteAttributeString(null, "PtzSpaces", writer.JoinList(ptzSpacesField));
                writer.WriteAnyAttributes(anyAttrField);
            }

            /// <summary>
            /// The flags are written even when false, because a bool has no unset state. For
            /// example, a new instance produces three elements, each with the text
            /// writer.ToXml(false).
            /// </summary>
            protected override void WriteXmlContent(IXmlWriter writer)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "CanContainPTZ", writer.ToXml(canContainPTZField));
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "CanContainAnalytics", writer.ToXml(canContainAnalyticsField));
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "CanContainNotifications", writer.ToXml(canContainNotificationsField));
                writer.WriteAny(anyField);
            }

            /// <summary>
            /// Only an unqualified PtzSpaces attribute is read as the list. A PtzSpaces attribute
            /// in any namespace, and every other attribute, goes to anyAttrField.
            /// </summary>
            protected override bool ReadXmlAttribute(IXmlReader reader)
            {
                if (reader.LocalName == "PtzSpaces" && string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    ptzSpacesField = reader.SplitList(reader.AttributeValue);
                    return true;
                }
                // Returning true in every case means this type never reports an attribute as
                // unhandled. The field is passed by ref so Append can replace the array.
                reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
                return true;
            }

            protected override bool ReadXmlElement(IXmlReader reader)
            {
                // A name matches only together with the schema namespace, so CanContainPTZ in
                // another namespace falls through to the catch-all path. Element order is not
                // checked here, and a repeated flag overwrites the earlier value.
                switch (reader.LocalName)
                {
                    case "CanContainPTZ" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                        canContainPTZField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    case "CanContainAnalytics" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                        canContainAnalyticsField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    case "CanContainNotifications" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                        canContainNotificationsField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                }

                // Unrecognised elements are stored rather than skipped, so they are written back
                // by WriteAny in WriteXmlContent.
                reader.Append(ref anyField, reader.ReadAnyElement());
                return true;
            }

            /// <summary>
            /// Runs after all attributes and elements have been read, and applies Trim to the two
            /// arrays that Append filled.
            /// </summary>
            protected override void EndXmlRead(IXmlReader reader)
            {
                reader.Trim(ref anyField);
                reader.Trim(ref anyAttrField);
            }

            /// <summary>
            /// The ?? skips the LazyInitializer call once the table exists. EnsureInitialized makes
            /// concurrent first callers settle on a single published array.
            /// </summary>
            public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
            public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
            /// <summary>
            /// Returns a new, empty instance, with all flags false and all arrays null, for the
            /// base class to populate.
            /// </summary>
            public override XmlContract CreateXmlInstance() => new MetadataAttributes();

        /// <summary>
        /// Each entry repeats the hand-written code: the names, the schema namespace on the three
        /// flags only, order indices 0 to 3 for the elements, and index 0 with the true flag for
        /// both attributes. The flag entries end with lambdas returning false. The Any and AnyAttr
        /// entries also supply lambdas that build an empty array and an array of length n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new[] {
            new XmlMember("CanContainPTZ", XmlMemberKind.Element, typeof(bool), typeof(bool),
                XmlValueKind.Primitive, false, "CanContainPTZ", "http://www.onvif.org/ver10/schema", 0, false, o => ((MetadataAttributes)o).CanContainPTZ, (o, v) => ((MetadataAttributes)o).CanContainPTZ = (bool)v
                , null, null, () => false, () => false),
            new XmlMember("CanContainAnalytics", XmlMemberKind.Element, typeof(bool), typeof(bool),
                XmlValueKind.Primitive, false, "CanContainAnalytics", "http://www.onvif.org/ver10/schema", 1, false, o => ((MetadataAttributes)o).CanContainAnalytics, (o, v) => ((MetadataAttributes)o).CanContainAnalytics = (bool)v
                , null, null, () => false, () => false),
            new XmlMember("CanContainNotifications", XmlMemberKind.Element, typeof(bool), typeof(bool),
                XmlValueKind.Primitive, false, "CanContainNotifications", "http://www.onvif.org/ver10/schema", 2, false, o => ((MetadataAttributes)o).CanContainNotifications, (o, v) => ((MetadataAttributes)o).CanContainNotifications = (bool)v
                , null, null, () => false, () => false),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement),
                XmlValueKind.XmlElement, true, "", null, 3, false, o => ((MetadataAttributes)o).Any, (o, v) => ((MetadataAttributes)o).Any = (System.Xml.XmlElement[])v
                , null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n]),
            new XmlMember("PtzSpaces", XmlMemberKind.Attribute, typeof(string[]), typeof(string[]),
                XmlValueKind.Primitive, false, "PtzSpaces", null, 0, true, o => ((MetadataAttributes)o).PtzSpaces, (o, v) => ((MetadataAttributes)o).PtzSpaces = (string[])v
            ),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute),
                XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((MetadataAttributes)o).AnyAttr, (o, v) => ((MetadataAttributes)o).AnyAttr = (System.Xml.XmlAttribute[])v
                , null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n]),
        };
    }
}
