/*
 * Holds per-type upper limits on how many OSDs a profile can carry, and converts them to and from
 * XML attributes through the reader and writer overrides. Total is always present. Image,
 * PlainText, Date, Time and DateAndTime each pair with a Specified flag that decides whether the
 * writer emits them and that the reader raises when it parses them. Every attribute the switch
 * does not claim, including a known name in a foreign namespace, is collected into AnyAttr and
 * written back after the typed ones, so no attribute is rejected. EndXmlRead runs the reader's
 * Trim over that collection once reading is over.
 */
namespace SharpOnvifCommon.Onvif
{
    using global::System;
    using global::System.Xml;
    using global::System.Collections.Generic;
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// Indicates maximum number of OSDs per profile, per OSD Type
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MaximumNumberOfOSDs : XmlContract
    {
        
        /// <summary>
        /// Has no Specified flag, so an object whose Total was never set still writes Total with
        /// the int default of zero.
        /// </summary>
        private int totalField;
        
        private int imageField;
        
        /// <summary>
        /// Pairs with imageField. The same pattern repeats for plain text, date, time and
        /// date-and-time, each with its own flag that must be true for its count to be written.
        /// </summary>
        private bool imageFieldSpecified;
        
        private int plainTextField;
        
        private bool plainTextFieldSpecified;
        
        private int dateField;
        
        private bool dateFieldSpecified;
        
        private int timeField;
        
        private bool timeFieldSpecified;
        
        private int dateAndTimeField;
        
        private bool dateAndTimeFieldSpecified;
        
        /// <summary>
        /// Grows one attribute at a time through reader.Append, which replaces the array through
        /// the ref; it starts as null.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Indicates the maximum number of OSDs per profile, including all types below
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public int Total
        {
            get
            {
                return this.totalField;
            }
            set
            {
                this.totalField = value;
            }
        }
        
        /// <summary>
        /// Indicates the maximum number of image OSDs per profile
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public int Image
        {
            get
            {
                return this.imageField;
            }
            set
            {
                this.imageField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps this presence flag out of serialization. Setting Image alone, without
        /// this flag, leaves the Image attribute out of the output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool ImageSpecified
        {
            get
            {
                return this.imageFieldSpecified;
            }
            set
            {
                this.imageFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Indicates the maximum number of plain text OSDs per profile
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public int PlainText
        {
            get
            {
                return this.plainTextField;
            }
            set
            {
                this.plainTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public bool PlainTextSpecified
        {
            get
            {
                return this.plainTextFieldSpecified;
            }
            set
            {
                this.plainTextFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Indicates the maximum number of date OSDs per profile
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public int Date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                this.dateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public bool DateSpecified
        {
            get
            {
                return this.dateFieldSpecified;
            }
            set
            {
                this.dateFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Indicates the maximum number of time OSDs per profile
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public int Time
        {
            get
            {
                return this.timeField;
            }
            set
            {
                this.timeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public bool TimeSpecified
        {
            get
            {
                return this.timeFieldSpecified;
            }
            set
            {
                this.timeFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Indicates the maximum number of date/time OSDs per profile
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public int DateAndTime
        {
            get
            {
                return this.dateAndTimeField;
            }
            set
            {
                this.dateAndTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public bool DateAndTimeSpecified
        {
            get
            {
                return this.dateAndTimeFieldSpecified;
            }
            set
            {
                this.dateAndTimeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttribute()]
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
        
        /// <inheritdoc />
        protected override string XmlTypeName
        {
            get
            {
                return "MaximumNumberOfOSDs";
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
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Total is written unconditionally, and the five optional counts follow in declaration
            // order, each only when its flag is set. Example: with Total 4, Image 2 and only
            // ImageSpecified true, the output carries Total and Image, while PlainText, Date, Time
            // and DateAndTime are left out even if their fields hold numbers.
            writer.WriteAttributeString(null, "Total", writer.ToXml(this.totalField));
            if ((this.imageFieldSpecified != false))
            {
                writer.WriteAttributeString(null, "Image", writer.ToXml(this.imageField));
            }
            if ((this.plainTextFieldSpecified != false))
            {
                writer.WriteAttributeString(null, "PlainText", writer.ToXml(this.plainTextField));
            }
            if ((this.dateFieldSpecified != false))
            {
                writer.WriteAttributeString(null, "Date", writer.ToXml(this.dateField));
            }
            if ((this.timeFieldSpecified != false))
            {
                writer.WriteAttributeString(null, "Time", writer.ToXml(this.timeField));
            }
            if ((this.dateAndTimeFieldSpecified != false))
            {
                writer.WriteAttributeString(null, "DateAndTime", writer.ToXml(this.dateAndTimeField));
            }
            // Unknown attributes captured during reading are written last, after all the typed
            // ones.
            writer.WriteAnyAttributes( this.anyAttrField);
        }
        
        /// <inheritdoc />
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Each case requires an attribute with no namespace. reader.ToInt32 parses the text,
            // and for the optional counts the matching flag is then raised.
            switch (reader.LocalName)
            {
                case "Total":
                    if (String.IsNullOrEmpty(reader.NamespaceUri) != false)
                    {
                        // Total sets no flag because it has none and is always written back.
                        this.totalField = reader.ToInt32(reader.AttributeValue);
                        return true;
                    }
                    // Breaking here, instead of returning false, sends a namespaced Total to the
                    // unknown-attribute list below.
                    break;
                case "Image":
                    if (String.IsNullOrEmpty(reader.NamespaceUri) != false)
                    {
                        this.imageField = reader.ToInt32(reader.AttributeValue);
                        this.imageFieldSpecified = true;
                        return true;
                    }
                    break;
                case "PlainText":
                    if (String.IsNullOrEmpty(reader.NamespaceUri) != false)
                    {
                        this.plainTextField = reader.ToInt32(reader.AttributeValue);
                        this.plainTextFieldSpecified = true;
                        return true;
                    }
                    break;
                case "Date":
                    if (String.IsNullOrEmpty(reader.NamespaceUri) != false)
                    {
                        this.dateField = reader.ToInt32(reader.AttributeValue);
                        this.dateFieldSpecified = true;
                        return true;
                    }
                    break;
                case "Time":
                    if (String.IsNullOrEmpty(reader.NamespaceUri) != false)
                    {
                        this.timeField = reader.ToInt32(reader.AttributeValue);
                        this.timeFieldSpecified = true;
                        return true;
                    }
                    break;
                case "DateAndTime":
                    if (String.IsNullOrEmpty(reader.NamespaceUri) != false)
                    {
                        this.dateAndTimeField = reader.ToInt32(reader.AttributeValue);
                        this.dateAndTimeFieldSpecified = true;
                        return true;
                    }
                    break;
            }
            // No constraint was specified by the WSDL.
            // Allowing this attribute here for maximum interoperability.
            // Registering it into the unknown attribute list.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            // Always returns true, because every attribute is handled, either as a typed count or
            // as an entry in anyAttrField.
            return true;
        }
        
        /// <inheritdoc />
        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs once reading is done and hands the array built by Append back to the reader's
            // Trim by reference.
            reader.Trim(ref this.anyAttrField);
        }
    }
}
