/*
 * Maps the ONVIF schema LayoutOptions type and its LayoutOptionsExtension to XML, following the
 * same pattern as Layout. LayoutOptions holds a repeating list of PaneLayoutOptions objects, an
 * optional extension and captured extra attributes. ReadXmlElement appends PaneLayoutOptions and
 * assigns Extension only when they are in the ONVIF schema namespace, and rejects any other child,
 * while every attribute is kept in anyAttrField. The extension class keeps all of its child
 * elements. The XmlMember tables here pass their constructor arguments positionally instead of by
 * name.
 */
namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class LayoutOptions: XmlContract
    {
        /// <summary>
        /// Grows by one item per PaneLayoutOptions element read, in document order; a null array
        /// writes no elements.
        /// </summary>
        private PaneLayoutOptions[] paneLayoutOptionsField;
        
        /// <summary>
        /// Assigned, not appended, so the last Extension element read wins.
        /// </summary>
        private LayoutOptionsExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute("PaneLayoutOptions", Order=0)]
        public PaneLayoutOptions[] PaneLayoutOptions
        {
            get
            {
                return this.paneLayoutOptionsField;
            }
            set
            {
                this.paneLayoutOptionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public LayoutOptionsExtension Extension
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
            get { return "LayoutOptions"; }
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
            // Elements are written in array order before Extension, following Order 0 then 1; a
            // two-item array yields two PaneLayoutOptions elements, then Extension.
            if (paneLayoutOptionsField != null)
            {
                for (int i = 0; i < paneLayoutOptionsField.Length; i++)
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "PaneLayoutOptions", paneLayoutOptionsField[i], "http://www.onvif.org/ver10/schema", "PaneLayoutOptions");
                }
            }
            // The trailing namespace and name pair is LayoutOptionsExtension, not the element name
            // Extension, matching the XmlTypeName that class reports.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "LayoutOptionsExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // With no named attributes declared, every attribute is appended to anyAttrField and
            // reported as handled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                // Both checks must pass, the local name and the ONVIF schema namespace; the
                // factory then supplies the instance that ReadElementObject fills.
                case "PaneLayoutOptions": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { reader.Append(ref this.paneLayoutOptionsField, reader.ReadElementObject<PaneLayoutOptions>(static () => new PaneLayoutOptions())); return true; } break;
                case "Extension": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { extensionField = reader.ReadElementObject<LayoutOptionsExtension>(static () => new LayoutOptionsExtension()); return true; } break;
            }
            // Any other child returns false, since this class has no Any array to hold it.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Passes the two Append-built arrays to Trim; the extension reference needs no such
            // step.
            reader.Trim(ref this.paneLayoutOptionsField);
            reader.Trim(ref this.anyAttrField);
        }

        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // After the first build, ??= returns the stored table without calling LazyInitializer
            // again.
            return s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new LayoutOptions();
        }

        /// <summary>
        /// Arguments here come in the sequence the named ones take in LabelInfo and Layout. The
        /// boolean after the Order integer matches isNillable and is true for Extension and
        /// AnyAttr. The two nulls sit where LabelInfo passes its specified getter and setter. The
        /// last three are the default value, the default instance factory and the array factory.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember("PaneLayoutOptions", XmlMemberKind.Element, typeof(PaneLayoutOptions[]), typeof(PaneLayoutOptions), XmlValueKind.Contract, true, "PaneLayoutOptions", "http://www.onvif.org/ver10/schema", 0, false, static o => ((LayoutOptions)o).PaneLayoutOptions, static (o, v) => ((LayoutOptions)o).PaneLayoutOptions = (PaneLayoutOptions[])v, null, null, static () => new PaneLayoutOptions[0], static () => new PaneLayoutOptions(), static n => new PaneLayoutOptions[n])
                ,new XmlMember("Extension", XmlMemberKind.Element, typeof(LayoutOptionsExtension), typeof(LayoutOptionsExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 1, true, static o => ((LayoutOptions)o).Extension, static (o, v) => ((LayoutOptions)o).Extension = (LayoutOptionsExtension)v, null, null, static () => new LayoutOptionsExtension(), static () => new LayoutOptionsExtension())
                ,new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, static o => ((LayoutOptions)o).AnyAttr, static (o, v) => ((LayoutOptions)o).AnyAttr = (XmlAttribute[])v, null, null, static () => new XmlAttribute[0], null, static n => new XmlAttribute[n])
            };
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class LayoutOptionsExtension: XmlContract
    {
        /// <summary>
        /// Receives every child element regardless of name or namespace.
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
            get { return "LayoutOptionsExtension"; }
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
            // Returns true for every element, so nothing under the extension is rejected.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // The only array grown by Append here is passed to Trim.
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
            return new LayoutOptionsExtension();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // One positional entry for the Any array, with null in the specified-accessor places
            // and in the default instance factory.
            return new XmlMember[]
            {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, static o => ((LayoutOptionsExtension)o).Any, static (o, v) => ((LayoutOptionsExtension)o).Any = (XmlElement[])v, null, null, static () => new XmlElement[0], null, static n => new XmlElement[n])
            };
        }
    }

}
