/*
 * Maps one pane's layout, a pane reference string plus a Rectangle area, to and from ONVIF schema
 * XML. Writing emits Pane, then Area, then any extra elements, and puts unrecognised attributes on
 * the element itself. Reading matches Pane and Area only when their namespace is the ONVIF schema
 * namespace. Every other child element, and every attribute, goes into the Any and AnyAttr arrays
 * so it can be written out again. The same four members are also exposed as a shared XmlMember
 * table that is built once, on first use.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
     /// <summary>
     /// Region of a pane.
    ///Normalized coordinate system.
     /// </summary>
     [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class PaneLayout : XmlContract
    {

        private string paneField;

        private Rectangle areaField;

        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Shared by all instances; it stays null until GetXmlMembers first runs.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        /// <remarks/>
        [XmlElementAttribute(Order=0)]
        public string Pane
        {
            get
            {
                return this.paneField;
            }
            set
            {
                this.paneField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(Order=1)]
        public Rectangle Area
        {
            get
            {
                return this.areaField;
            }
            set
            {
                this.areaField = value;
            }
        }

        [XmlAnyElement(Order=2)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }

        [XmlAnyAttribute]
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

        protected override string XmlTypeName => "PaneLayout";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The write order here matches the Order values 0, 1 and 2 on the properties and in
            // BuildXmlMembers, so keep all three in step when adding a member.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Pane", paneField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Area", areaField, "http://www.onvif.org/ver10/schema", "Rectangle");
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is handed to the AnyAttr array whatever its name, and the method
            // always reports the attribute as handled.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Pane":
                    // A Pane element in another namespace breaks out of the switch and is stored
                    // with the unknown elements rather than as the pane value.
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    paneField = reader.ReadElementText();
                    return true;
                case "Area":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // Area is read as a nested contract into a new Rectangle, so a second Area
                    // element replaces the first.
                    areaField = reader.ReadElementObject(() => new Rectangle());
                    return true;
            }
            // Reached for unknown names and for Pane or Area in a foreign namespace, so this class
            // never rejects a child element.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs once reading is done, giving the reader a last pass over the two arrays that
            // Append filled.
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// The ?? skips the call once the table exists. If threads race on first use,
        /// BuildXmlMembers may run more than once, but EnsureInitialized publishes a single array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new PaneLayout();

        private static XmlMember[] BuildXmlMembers()
        {
            // The integers 0, 1 and 2 after each namespace repeat the element order, and the
            // catch-all entries pass an empty name and a null namespace.
            return [
new XmlMember("Pane", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Pane", "http://www.onvif.org/ver10/schema", 0, false, o => ((PaneLayout)o).Pane, (o, v) => ((PaneLayout)o).Pane = (string)v),
new XmlMember("Area", XmlMemberKind.Element, typeof(Rectangle), typeof(Rectangle), XmlValueKind.Contract, false, "Area", "http://www.onvif.org/ver10/schema", 1, false, o => ((PaneLayout)o).Area, (o, v) => ((PaneLayout)o).Area = (Rectangle)v, factory: () => new Rectangle(), itemFactory: () => new Rectangle()),
new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, o => ((PaneLayout)o).Any, (o, v) => ((PaneLayout)o).Any = (System.Xml.XmlElement[])v, factory: () => new System.Xml.XmlElement[0], arrayFactory: n => new System.Xml.XmlElement[n]),
new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((PaneLayout)o).AnyAttr, (o, v) => ((PaneLayout)o).AnyAttr = (System.Xml.XmlAttribute[])v, factory: () => new System.Xml.XmlAttribute[0], arrayFactory: n => new System.Xml.XmlAttribute[n])
            ];
        }
    }
}
