/*
 * Maps Layout from the ONVIF schema namespace: a list of PaneLayout children, an optional
 * LayoutExtension and foreign attributes. All attributes are collected, but child elements are
 * not. ReadXmlElement takes only PaneLayout and Extension in the schema namespace and returns
 * false for everything else. Foreign children are therefore kept only when they sit inside
 * Extension, which LayoutExtension reads as raw XML. Written output places every PaneLayout before
 * Extension, as the Order values state.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Onvif;
    using SharpOnvifCommon.Xml;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Layout : XmlContract {
        
        /// <summary>
        /// One entry per PaneLayout child, filled by passing the field by ref to reader.Append.
        /// </summary>
        private PaneLayout[] paneLayoutField;
        
        /// <summary>
        /// A single value; a later Extension child replaces an earlier one.
        /// </summary>
        private LayoutExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PaneLayout", Order=0)]
        public PaneLayout[] PaneLayout {
            get {
                return this.paneLayoutField;
            }
            set {
                this.paneLayoutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public LayoutExtension Extension {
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

        protected override string XmlTypeName
        {
            get
            {
                return "Layout";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Each PaneLayout is written with PaneLayout as both element name and schema type, and the
        /// loop is skipped when the array is null. Extension is handed to WriteElement even when
        /// null.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            if (this.paneLayoutField != null)
            {
                for (int i = 0; i < this.paneLayoutField.Length; i++)
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "PaneLayout", this.paneLayoutField[i], "http://www.onvif.org/ver10/schema", "PaneLayout");
                }
            }

            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "LayoutExtension");
        }

        /// <summary>
        /// Every attribute is accepted and passed to Append with anyAttrField, so this always
        /// returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Example: two PaneLayout children followed by one Extension lead to two Append calls on
        /// paneLayoutField and one LayoutExtension in extensionField. A PaneLayout under another
        /// namespace returns false and is not added.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "PaneLayout":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        reader.Append(ref this.paneLayoutField, reader.ReadElementObject<PaneLayout>(() => new PaneLayout()));
                        return true;
                    }
                    return false;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                        {
                        this.extensionField = reader.ReadElementObject(() => new LayoutExtension());
                        return true;
                    }
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Trims the PaneLayout list and the attribute list; extensionField is a single object.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.paneLayoutField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
