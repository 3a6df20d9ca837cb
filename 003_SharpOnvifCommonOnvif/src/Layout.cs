/*
 * Maps the ONVIF schema Layout type and its LayoutExtension to XML through the XmlContract hooks.
 * Layout holds a repeating list of PaneLayout child objects, one optional LayoutExtension and any
 * extra attributes; LayoutExtension holds nothing but arbitrary child elements. Reading appends
 * each PaneLayout and each extra attribute to its array as it arrives and assigns Extension. It
 * finishes with EndXmlRead handing the arrays to reader.Trim, while child elements Layout does not
 * recognise are returned as unhandled. Writing emits attributes, then every PaneLayout in array
 * order, then Extension. Each class also exposes a lazily built static XmlMember table describing
 * the same members.
 */
namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Layout: XmlContract
    {
        /// <summary>
        /// Built up on read by one Append per PaneLayout element, so repeated elements accumulate
        /// in document order; a null array writes no PaneLayout element.
        /// </summary>
        private PaneLayout[] paneLayoutField;
        
        /// <summary>
        /// Holds the last Extension element read; a second Extension replaces the first.
        /// </summary>
        private LayoutExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute("PaneLayout", Order=0)]
        public PaneLayout[] PaneLayout
        {
            get
            {
                return this.paneLayoutField;
            }
            set
            {
                this.paneLayoutField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public LayoutExtension Extension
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
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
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

        protected override string XmlTypeName
        {
            get { return "Layout"; }
        }

        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // A null array is skipped; otherwise each item becomes its own element, so a
            // three-item array gives three sibling PaneLayout elements.
            if (paneLayoutField != null)
            {
                for (int i = 0; i < paneLayoutField.Length; i++)
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "PaneLayout", paneLayoutField[i], "http://www.onvif.org/ver10/schema", "PaneLayout");
                }
            }
            // Extension is always handed to WriteElement after the PaneLayout elements, matching
            // Order 1; what a null value produces is decided by the writer.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "LayoutExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Layout declares no named attributes, so every attribute lands in anyAttrField and
            // the method returns true.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                // ReadElementObject builds each PaneLayout from the given factory before Append
                // adds it to the array.
                case "PaneLayout": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { reader.Append(ref this.paneLayoutField, reader.ReadElementObject<PaneLayout>(static () => new PaneLayout())); return true; } break;
                // Plain assignment, not Append: a repeated Extension overwrites the earlier one.
                case "Extension": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { extensionField = reader.ReadElementObject<LayoutExtension>(static () => new LayoutExtension()); return true; } break;
            }
            // Unlike LabelInfo there is no catch-all element array here, so an unknown element, or
            // a PaneLayout or Extension in another namespace, returns false and is left to the
            // base class.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only the two arrays filled by Append go to Trim; extensionField is a single
            // reference.
            reader.Trim(ref this.paneLayoutField);
            reader.Trim(ref this.anyAttrField);
        }

        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Once the table is set, ??= returns it directly; the first callers race through
            // EnsureInitialized, which stores only one array.
            return s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new Layout();
        }

        /// <summary>
        /// Entries follow property order, and the trailing integer repeats the element Order, with
        /// 0 for the attribute. PaneLayout and AnyAttr are the array members and get an
        /// arrayFactory. PaneLayout and Extension name a defaultInstanceFactory that creates a
        /// fresh contract object, while AnyAttr passes null.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember("PaneLayout", XmlMemberKind.Element, typeof(PaneLayout[]), typeof(PaneLayout), XmlValueKind.Contract, true, "PaneLayout", "http://www.onvif.org/ver10/schema", 0,
                    getter: static o => ((Layout)o).PaneLayout, setter: static (o, v) => ((Layout)o).PaneLayout = (PaneLayout[])v,
                    defaultValue: static () => new PaneLayout[0], defaultInstanceFactory: static () => new PaneLayout(), arrayFactory: static n => new PaneLayout[n])
                ,new XmlMember("Extension", XmlMemberKind.Element, typeof(LayoutExtension), typeof(LayoutExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 1, isNillable: true,
                    getter: static o => ((Layout)o).Extension, setter: static (o, v) => ((Layout)o).Extension = (LayoutExtension)v,
                    defaultValue: static () => new LayoutExtension(), defaultInstanceFactory: static () => new LayoutExtension())
                ,new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, isNillable: true,
                    getter: static o => ((Layout)o).AnyAttr, setter: static (o, v) => ((Layout)o).AnyAttr = (XmlAttribute[])v,
                    defaultValue: static () => new XmlAttribute[0], defaultInstanceFactory: null, arrayFactory: static n => new XmlAttribute[n])
            };
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class LayoutExtension: XmlContract
    {
        /// <summary>
        /// Receives every child element, whatever its name or namespace.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        [System.Xml.Serialization.XmlAnyElementAttribute(Order = 0)]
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

        protected override string XmlTypeName
        {
            get { return "LayoutExtension"; }
        }

        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Returning true for every element means LayoutExtension never reports a child as
            // unhandled.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // The single array grown by Append is the only state handed to Trim.
            reader.Trim(ref this.anyField);
        }

        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new LayoutExtension();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // A single entry: the extension exposes no named members, only the Any array at Order
            // 0.
            return new XmlMember[]
            {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0,
                    getter: static o => ((LayoutExtension)o).Any, setter: static (o, v) => ((LayoutExtension)o).Any = (XmlElement[])v,
                    defaultValue: static () => new XmlElement[0], defaultInstanceFactory: null, arrayFactory: static n => new XmlElement[n])
            };
        }
    }
}
