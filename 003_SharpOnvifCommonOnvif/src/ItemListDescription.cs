/*
 * Maps the ItemListDescription element of the ONVIF schema namespace to an object. The object
 * holds lists of simple and element item descriptions, an optional Extension and any foreign
 * attributes. Writing runs through WriteXmlAttributes and then WriteXmlContent. Children come out
 * in the order given by the Order values on the properties: every SimpleItemDescription, then
 * every ElementItemDescription, then Extension. Reading is driven one attribute and one child
 * element at a time through ReadXmlAttribute and ReadXmlElement. The list fields grow through
 * reader.Append, and EndXmlRead then passes each of them to reader.Trim.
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
    public partial class ItemListDescription : XmlContract {
        
        /// <summary>
        /// Filled during reading by passing this field by ref to reader.Append once for each
        /// matching child, so the call can replace the array itself.
        /// </summary>
        private ItemListDescriptionSimpleItemDescription[] simpleItemDescriptionField;
        
        private ItemListDescriptionElementItemDescription[] elementItemDescriptionField;
        
        /// <summary>
        /// A single value rather than a list: if a second Extension child is read, its assignment
        /// replaces the first one.
        /// </summary>
        private ItemListDescriptionExtension extensionField;
        
        /// <summary>
        /// Receives every attribute of the element, because ReadXmlAttribute accepts each one
        /// without checking its name or namespace.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SimpleItemDescription", Order=0)]
        public ItemListDescriptionSimpleItemDescription[] SimpleItemDescription {
            get {
                return this.simpleItemDescriptionField;
            }
            set {
                this.simpleItemDescriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ElementItemDescription", Order=1)]
        public ItemListDescriptionElementItemDescription[] ElementItemDescription {
            get {
                return this.elementItemDescriptionField;
            }
            set {
                this.elementItemDescriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ItemListDescriptionExtension Extension {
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
                return "ItemListDescription";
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
        /// Both lists are skipped when null, and their items are written with null type name and
        /// namespace. Extension, by contrast, passes its schema type, and it is handed to
        /// WriteElement even when null, so the writer decides what a null Extension produces.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            if (this.simpleItemDescriptionField != null)
            {
                for (int i = 0; i < this.simpleItemDescriptionField.Length; i++)
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "SimpleItemDescription", this.simpleItemDescriptionField[i], null, null);
                }
            }

            if (this.elementItemDescriptionField != null)
            {
                for (int i = 0; i < this.elementItemDescriptionField.Length; i++)
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ElementItemDescription", this.elementItemDescriptionField[i], null, null);
                }
            }

            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ItemListDescriptionExtension");
        }

        /// <summary>
        /// Always returns true, so no attribute is left unclaimed by this class; each one read by
        /// ReadAnyAttribute is passed to Append with anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches on local name first, then requires the ONVIF schema namespace. An unknown name
        /// returns false, and so does a known name in another namespace, because this type has no
        /// catch-all for foreign elements. Example: an Extension child in the schema namespace is
        /// read into extensionField, while an Extension from another namespace returns false and
        /// leaves extensionField unchanged.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "SimpleItemDescription":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        reader.Append(ref this.simpleItemDescriptionField, reader.ReadElementObject<ItemListDescriptionSimpleItemDescription>(() => new ItemListDescriptionSimpleItemDescription()));
                        return true;
                    }
                    return false;
                case "ElementItemDescription":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        reader.Append(ref this.elementItemDescriptionField, reader.ReadElementObject<ItemListDescriptionElementItemDescription>(() => new ItemListDescriptionElementItemDescription()));
                        return true;
                    }
                    return false;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                        {
                        this.extensionField = reader.ReadElementObject(() => new ItemListDescriptionExtension());
                        return true;
                    }
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Every array filled through Append while reading is passed to Trim here; extensionField
        /// is a single value and is not part of this step.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.simpleItemDescriptionField);
            reader.Trim(ref this.elementItemDescriptionField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
