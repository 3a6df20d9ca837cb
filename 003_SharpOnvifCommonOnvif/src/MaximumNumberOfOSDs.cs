/*
 * Holds six integer counts, a total plus five per-kind counts, and converts them to and from XML
 * attributes of one element. WriteXmlAttributes and ReadXmlAttribute mirror each other. Total is
 * always written and read. Each of the other five counts travels only together with its own
 * Specified flag, which writes check and reads set. Attributes with unexpected names, or with any
 * namespace, are collected into AnyAttr rather than dropped, and EndXmlRead hands that array to
 * reader.Trim. The static XmlMember table describes the same members to the XmlContract machinery;
 * it is built once and then shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MaximumNumberOfOSDs : XmlContract
    {

        /// <summary>
        /// totalField has no Specified companion, so it is emitted on every write, including the
        /// default 0 on an instance that was never populated.
        /// </summary>
        private int totalField;

        private int imageField;

        /// <summary>
        /// For each optional count, the int field counts only while its Specified flag is true. The
        /// same pairing applies to plainText, date, time and dateAndTime below.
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
        /// Collects attributes that ReadXmlAttribute did not recognise so that WriteXmlAttributes
        /// can write them back; it starts as null.
        /// </summary>
        private XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlAttribute()]
        public int Total {
            get {
                return this.totalField;
            }
            set {
                this.totalField = value;
            }
        }
        
        /// <summary>
        /// Setting Image alone does not make it appear in output; ImageSpecified must also be true.
        /// For example, Image = 4 with ImageSpecified false writes no Image attribute, and reading
        /// that output back gives Image 0 with the flag false.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public int Image {
            get {
                return this.imageField;
            }
            set {
                this.imageField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML. Under the XmlSerializer naming
        /// convention, a bool named ImageSpecified controls whether Image is serialized.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImageSpecified {
            get {
                return this.imageFieldSpecified;
            }
            set {
                this.imageFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public int PlainText {
            get {
                return this.plainTextField;
            }
            set {
                this.plainTextField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PlainTextSpecified {
            get {
                return this.plainTextFieldSpecified;
            }
            set {
                this.plainTextFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateSpecified {
            get {
                return this.dateFieldSpecified;
            }
            set {
                this.dateFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeSpecified {
            get {
                return this.timeFieldSpecified;
            }
            set {
                this.timeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute()]
        public int DateAndTime {
            get {
                return this.dateAndTimeField;
            }
            set {
                this.dateAndTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateAndTimeSpecified {
            get {
                return this.dateAndTimeFieldSpecified;
            }
            set {
                this.dateAndTimeFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// XmlAnyAttribute tells XmlSerializer to gather unmapped attributes here, matching what
        /// the hand-written reader does with AnyAttr.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "MaximumNumberOfOSDs";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes attributes in a fixed order: Total, then each optional count whose flag is set,
        /// then any retained extra attributes last. Each value goes through writer.ToXml, so the
        /// writer decides how the int is formatted.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Total is written unconditionally with a null namespace argument, as an unqualified
            // attribute.
            writer.WriteAttributeString(null, "Total", writer.ToXml(this.totalField));
            if ((this.imageFieldSpecified == true))
            {
                writer.WriteAttributeString(null, "Image", writer.ToXml(this.imageField));
            }
            if ((this.plainTextFieldSpecified == true))
            {
                writer.WriteAttributeString(null, "PlainText", writer.ToXml(this.plainTextField));
            }
            if ((this.dateFieldSpecified == true))
            {
                writer.WriteAttributeString(null, "Date", writer.ToXml(this.dateField));
            }
            if ((this.timeFieldSpecified == true))
            {
                writer.WriteAttributeString(null, "Time", writer.ToXml(this.timeField));
            }
            if ((this.dateAndTimeFieldSpecified == true))
            {
                writer.WriteAttributeString(null, "DateAndTime", writer.ToXml(this.dateAndTimeField));
            }
            // Extra attributes are appended after the known ones, so a round trip keeps them but
            // may move them relative to where they sat in the input.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Handles one attribute per call and always returns true, so every attribute is consumed,
        /// either into a known field or into anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Each known name matches only when the attribute has no namespace. For example, a
            // namespaced Total lands in AnyAttr and leaves totalField unchanged.
            switch (reader.LocalName)
            {
                case "Total" when string.IsNullOrEmpty(reader.NamespaceUri):
                    this.totalField = reader.ToInt32(reader.AttributeValue);
                    return true;
                case "Image" when string.IsNullOrEmpty(reader.NamespaceUri):
                    // The value is parsed with reader.ToInt32 and its flag is set along with it,
                    // which keeps read and write symmetric: an Image present in the input is
                    // written back out.
                    this.imageField = reader.ToInt32(reader.AttributeValue);
                    this.imageFieldSpecified = true;
                    return true;
                case "PlainText" when string.IsNullOrEmpty(reader.NamespaceUri):
                    this.plainTextField = reader.ToInt32(reader.AttributeValue);
                    this.plainTextFieldSpecified = true;
                    return true;
                case "Date" when string.IsNullOrEmpty(reader.NamespaceUri):
                    this.dateField = reader.ToInt32(reader.AttributeValue);
                    this.dateFieldSpecified = true;
                    return true;
                case "Time" when string.IsNullOrEmpty(reader.NamespaceUri):
                    this.timeField = reader.ToInt32(reader.AttributeValue);
                    this.timeFieldSpecified = true;
                    return true;
                case "DateAndTime" when string.IsNullOrEmpty(reader.NamespaceUri):
                    this.dateAndTimeField = reader.ToInt32(reader.AttributeValue);
                    this.dateAndTimeFieldSpecified = true;
                    return true;
            }
            // Anything not matched above, including a known name that carries a namespace, is kept
            // as a raw attribute via Append on the ref array.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Passes the accumulated anyAttrField to reader.Trim. No other field needs this step,
        /// because only this array is grown by Append.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Cache for the member table; because it is static, it is shared across every
        /// MaximumNumberOfOSDs instance.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;
        /// <summary>
        /// Builds the table on the first call through ??= and returns the cached array on later
        /// calls.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => 
            s_xmlMembers ??= BuildXmlMembers();
        public override IReadOnlyList<XmlMember> XmlMembers => 
            GetXmlMembers();

        /// <summary>
        /// Gives the XmlContract machinery a fresh, empty instance of this exact type to read into.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new MaximumNumberOfOSDs();

        /// <summary>
        /// Describes each member for generic processing. The five optional counts set isSpecified
        /// and wire hasValue and setSpecified to their Specified properties. Total has neither.
        /// AnyAttr supplies newArray and an empty-array default. Every entry uses order 0, since
        /// attributes have no element sequence.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember(name: "Total", kind: XmlMemberKind.Attribute, memberType: typeof(int), itemType: typeof(int), valueKind: XmlValueKind.Primitive, isArray: false, elementName: "Total", namespaceUri: null, order: 0, isSpecified: false, getValue: static o => ((MaximumNumberOfOSDs)o).Total, setValue: static (o, v) => ((MaximumNumberOfOSDs)o).Total = (int)v, hasValue: null, setSpecified: null, getDefault: static () => default(int), getCollectionDefault: static () => default(int), getArrayItem: null, setArrayItem: null, newArray: null, typeName: null),
            new XmlMember(name: "Image", kind: XmlMemberKind.Attribute, memberType: typeof(int), itemType: typeof(int), valueKind: XmlValueKind.Primitive, isArray: false, elementName: "Image", namespaceUri: null, order: 0, isSpecified: true, getValue: static o => ((MaximumNumberOfOSDs)o).Image, setValue: static (o, v) => ((MaximumNumberOfOSDs)o).Image = (int)v, hasValue: static o => ((MaximumNumberOfOSDs)o).ImageSpecified, setSpecified: static (o, v) => ((MaximumNumberOfOSDs)o).ImageSpecified = (bool)v, getDefault: static () => default(int), getCollectionDefault: static () => default(int), getArrayItem: null, setArrayItem: null, newArray: null, typeName: null),
            new XmlMember(name: "PlainText", kind: XmlMemberKind.Attribute, memberType: typeof(int), itemType: typeof(int), valueKind: XmlValueKind.Primitive, isArray: false, elementName: "PlainText", namespaceUri: null, order: 0, isSpecified: true, getValue: static o => ((MaximumNumberOfOSDs)o).PlainText, setValue: static (o, v) => ((MaximumNumberOfOSDs)o).PlainText = (int)v, hasValue: static o => ((MaximumNumberOfOSDs)o).PlainTextSpecified, setSpecified: static (o, v) => ((MaximumNumberOfOSDs)o).PlainTextSpecified = (bool)v, getDefault: static () => default(int), getCollectionDefault: static () => default(int), getArrayItem: null, setArrayItem: null, newArray: null, typeName: null),
            new XmlMember(name: "Date", kind: XmlMemberKind.Attribute, memberType: typeof(int), itemType: typeof(int), valueKind: XmlValueKind.Primitive, isArray: false, elementName: "Date", namespaceUri: null, order: 0, isSpecified: true, getValue: static o => ((MaximumNumberOfOSDs)o).Date, setValue: static (o, v) => ((MaximumNumberOfOSDs)o).Date = (int)v, hasValue: static o => ((MaximumNumberOfOSDs)o).DateSpecified, setSpecified: static (o, v) => ((MaximumNumberOfOSDs)o).DateSpecified = (bool)v, getDefault: static () => default(int), getCollectionDefault: static () => default(int), getArrayItem: null, setArrayItem: null, newArray: null, typeName: null),
            new XmlMember(name: "Time", kind: XmlMemberKind.Attribute, memberType: typeof(int), itemType: typeof(int), valueKind: XmlValueKind.Primitive, isArray: false, elementName: "Time", namespaceUri: null, order: 0, isSpecified: true, getValue: static o => ((MaximumNumberOfOSDs)o).Time, setValue: static (o, v) => ((MaximumNumberOfOSDs)o).Time = (int)v, hasValue: static o => ((MaximumNumberOfOSDs)o).TimeSpecified, setSpecified: static (o, v) => ((MaximumNumberOfOSDs)o).TimeSpecified = (bool)v, getDefault: static () => default(int), getCollectionDefault: static () => default(int), getArrayItem: null, setArrayItem: null, newArray: null, typeName: null),
            new XmlMember(name: "DateAndTime", kind: XmlMemberKind.Attribute, memberType: typeof(int), itemType: typeof(int), valueKind: XmlValueKind.Primitive, isArray: false, elementName: "DateAndTime", namespaceUri: null, order: 0, isSpecified: true, getValue: static o => ((MaximumNumberOfOSDs)o).DateAndTime, setValue: static (o, v) => ((MaximumNumberOfOSDs)o).DateAndTime = (int)v, hasValue: static o => ((MaximumNumberOfOSDs)o).DateAndTimeSpecified, setSpecified: static (o, v) => ((MaximumNumberOfOSDs)o).DateAndTimeSpecified = (bool)v, getDefault: static () => default(int), getCollectionDefault: static () => default(int), getArrayItem: null, setArrayItem: null, newArray: null, typeName: null),
            new XmlMember(name: "AnyAttr", kind: XmlMemberKind.AnyAttribute, memberType: typeof(XmlAttribute[]), itemType: typeof(XmlAttribute), valueKind: XmlValueKind.XmlAttribute, isArray: true, elementName: "", namespaceUri: null, order: 0, isSpecified: true, getValue: static o => ((MaximumNumberOfOSDs)o).AnyAttr, setValue: static (o, v) => ((MaximumNumberOfOSDs)o).AnyAttr = (XmlAttribute[])v, hasValue: null, setSpecified: null, getDefault: static () => Array.Empty<XmlAttribute>(), getCollectionDefault: null, getArrayItem: null, setArrayItem: null, newArray: static n => new XmlAttribute[n], typeName: null)
        };
    }
}
