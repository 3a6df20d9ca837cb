/*
 * Maps the ver10 schema cell layout: an optional Transformation child, column and row counts
 * carried as attributes, and catch-all arrays for other elements and attributes. Columns and Rows
 * are read and written as raw strings without a namespace. No number is parsed, so a value such as
 * "3" round-trips as text and a non-numeric value is kept as is. Anything that matches no named
 * member is appended to its catch-all array, so both read methods always report true.
 */
namespace SharpOnvifCommon.Onvif
{
    #region Attributes
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]

    #endregion
    #region Members
    public partial class CellLayout : SharpOnvifCommon.Xml.XmlContract
    {
        private Transformation transformationField;

        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Stores the attribute text unchanged even though the schema declares it as integer, so
        /// any numeric use needs its own parsing.
        /// </summary>
        private string columnsField;

        private string rowsField;

        private System.Xml.XmlAttribute[] anyAttrField;

        #region Optional element
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public Transformation Transformation
        {
            get
            {
                return this.transformationField;
            }
            set
            {
                this.transformationField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order = 1)]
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
        #endregion

        #region attributes
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string Columns
        {
            get
            {
                return this.columnsField;
            }
            set
            {
                this.columnsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string Rows
        {
            get
            {
                return this.rowsField;
            }
            set
            {
                this.rowsField = value;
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
        #endregion

        /// <summary>
        /// Xml related.
        /// </summary>
        protected override string XmlTypeName { get { return "CellLayout"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        #region AttrWrite
        protected override void WriteXmlAttributes(Xml.IXmlWriter writer)
        {
            // Passes a null namespace, the counterpart of the empty-namespace check in
            // ReadXmlAttribute.
            writer.WriteAttributeString(null, "Columns", this.columnsField);
            writer.WriteAttributeString(null, "Rows", this.rowsField);
            // Collected foreign attributes are written after the two named ones.
            writer.WriteAnyAttributes(this.anyAttrField);
        }


        #endregion

        #region Write
        /// <summary>
        /// Methode related to Xml
        /// </summary>
        /// <param name="writer"></param>
        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            // Transformation is written before the catch-all elements, matching Order 0 and 1.
            // Foreign elements that preceded a Transformation on input come after it on output.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Transformation", this.transformationField, "http://www.onvif.org/ver10/schema", "Transformation");
            writer.WriteAny(this.anyField);
        }


        #endregion
        #region Read

        protected override bool ReadXmlAttribute(Xml.IXmlReader reader)
        {

            // LocalName is compared exactly, so only "Columns" and "Rows" reach the named fields.
            switch (reader.LocalName)
            {
                case "Columns":
                    // Both a null and an empty namespace count as unqualified. A Columns attribute
                    // carrying any namespace falls through to the catch-all array.
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        // AttributeValue is stored directly, with no trimming or range check.
                        this.columnsField = reader.AttributeValue;
                        return true;
                    }
                    break;
                case "Rows":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.rowsField = reader.AttributeValue;
                        return true;
                    }
                    break;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            // A plain if stands in for a switch, since Transformation is the only named element.
            if (reader.LocalName == "Transformation")
            {
                if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                {
                    this.transformationField = reader.ReadElementObject(() => { return new SharpOnvifCommon.Onvif.Transformation(); });
                    return true;
                }
            }
            // Unmatched elements land here, including a Transformation from another namespace.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }


        protected override void EndXmlRead(Xml.IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            // Both arrays built by Append are handed to Trim.
            reader.Trim(ref this.anyAttrField);
        }

        #endregion

    }
    #endregion
}
