/*
 * Describes merging several objects into one, and converts that to and from XML through the reader
 * and writer overrides. Each from element is appended to an array in input order, while to holds a
 * single ObjectId; both must be in the ONVIF schema namespace. Other elements are reported
 * unhandled and not stored, and EndXmlRead passes the from array to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif
{
    using global::System;
    using global::System.Xml;
    using global::System.Collections.Generic;
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// Object Merge request.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class Merge : XmlContract
    {
        
        /// <summary>
        /// The property and element names are the lower-case from and to, so the cases in
        /// ReadXmlElement must match that exact spelling.
        /// </summary>
        private ObjectId[] fromField;
        
        private ObjectId toField;
        
        /// <summary>
        /// List of objects to be merged.
        /// </summary>
        [System.Xml.Serialization.XmlElement("from", Order=0)]
        public ObjectId[] from
        {
            get
            {
                return this.fromField;
            }
            set
            {
                this.fromField = value;
            }
        }
        
        /// <summary>
        /// Merged object.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=1)]
        public ObjectId to
        {
            get
            {
                return this.toField;
            }
            set
            {
                this.toField = value;
            }
        }
        
        /// <inheritdoc />
        protected override string XmlTypeName
        {
            get
            {
                return "Merge";
            }
        }
        
        /// <inheritdoc />
        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        /// <inheritdoc />
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // A null array writes no from elements; otherwise one element is written per entry, in
            // array order, followed by the single to element.
            if ((this.fromField != null))
            {
                for (int index = 0; index < this.fromField.Length; index = (index + 1))
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "from", this.fromField[index], "http://www.onvif.org/ver10/schema", "ObjectId");
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "to", this.toField, "http://www.onvif.org/ver10/schema", "ObjectId");
        }
        
        /// <inheritdoc />
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "from":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // Appends, so three from elements become a three-entry array, while a
                        // repeated to simply overwrites.
                        reader.Append(ref this.fromField, reader.ReadElementObject<ObjectId>(() => new ObjectId()));
                        return true;
                    }
                    break;
                case "to":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.toField = reader.ReadElementObject<ObjectId>(() => new ObjectId());
                        return true;
                    }
                    break;
            }
            // Unlike the types with an Any list, this one does not keep unknown elements.
            return false;
        }
        
        /// <inheritdoc />
        protected override void EndXmlRead(IXmlReader reader)
        {
            // Trims the from array once reading has finished.
            reader.Trim(ref this.fromField);
        }
    }
}
