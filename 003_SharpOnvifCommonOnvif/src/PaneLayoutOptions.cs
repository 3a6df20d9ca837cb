/*
 * Holds the layout choices offered for a pane: zero or more Rectangle areas plus an optional
 * PaneOptionExtension, serialised as ONVIF schema XML. Writing emits each area as its own Area
 * element, followed by Extension, and keeps unrecognised attributes on the element. Reading
 * collects repeated Area elements into one array and keeps every attribute in AnyAttr. Unlike
 * PaneLayout, it has no catch-all for unknown child elements and reports them as unhandled. The
 * member metadata is built once and shared through GetXmlMembers.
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
    ///Options of a pane layout.
     /// </summary>
     [XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class PaneLayoutOptions : XmlContract
    {

        /// <summary>
        /// Null when no Area element has been read or assigned.
        /// </summary>
        private Rectangle[] areaField;

        private PaneOptionExtension extensionField;

        private System.Xml.XmlAttribute[] anyAttrField;

        private static XmlMember[]? s_xmlMembers;

        /// <remarks/>
        [XmlElementAttribute("Area", Order=0)]
        public Rectangle[] Area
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

        /// <remarks/>
        [XmlElementAttribute(Order=1)]
        public PaneOptionExtension Extension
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

        protected override string XmlTypeName => "PaneLayoutOptions";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // A null array writes no Area elements. Otherwise each Rectangle becomes a separate
            // Area sibling, so two areas produce two Area elements with no wrapper.
            if (areaField != null)
            {
                for (int i = 0; i < areaField.Length; i++)
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Area", areaField[i], "http://www.onvif.org/ver10/schema", "Rectangle");
                }
            }
            // Extension is written after all Area elements, matching its Order of 1.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "PaneOptionExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Area":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // Each Area element is read into a new Rectangle and passed to Append with the
                    // field by reference, so repeated Area elements gather into this one array.
                    reader.Append(ref areaField, reader.ReadElementObject(() => new Rectangle()));
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    extensionField = reader.ReadElementObject(() => new PaneOptionExtension());
                    return true;
            }
            // Unknown names end here, and so do Area or Extension in another namespace. Returning
            // false reports that this class did not take the element, since it has no Any array to
            // hold it.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only the arrays filled through Append get this final pass; Extension is a single
            // value.
            reader.Trim(ref areaField);
            reader.Trim(ref anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new PaneLayoutOptions();

        private static XmlMember[] BuildXmlMembers()
        {
            // The Area entry supplies an array factory because it is a repeated member, while the
            // single-valued Extension supplies only the per-value factories.
            return [
new XmlMember("Area", XmlMemberKind.Element, typeof(Rectangle[]), typeof(Rectangle), XmlValueKind.Contract, true, "Area", "http://www.onvif.org/ver10/schema", 0, false, o => ((PaneLayoutOptions)o).Area, (o, v) => ((PaneLayoutOptions)o).Area = (Rectangle[])v, factory: () => new Rectangle[0], itemFactory: () => new Rectangle(), arrayFactory: n => new Rectangle[n]),
new XmlMember("Extension", XmlMemberKind.Element, typeof(PaneOptionExtension), typeof(PaneOptionExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 1, true, o => ((PaneLayoutOptions)o).Extension, (o, v) => ((PaneLayoutOptions)o).Extension = (PaneOptionExtension)v, factory: () => new PaneOptionExtension(), itemFactory: () => new PaneOptionExtension()),
new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((PaneLayoutOptions)o).AnyAttr, (o, v) => ((PaneLayoutOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v, factory: () => new System.Xml.XmlAttribute[0], arrayFactory: n => new System.Xml.XmlAttribute[n])
            ];
        }
    }
}
