/*
 * Maps the focus capability options (supported auto-focus modes, default speed, near and far
 * limits, and an extension) to and from XML in the ONVIF schema namespace. Writing goes through
 * WriteXmlContent, which emits child elements in a fixed sequence. Reading calls ReadXmlElement
 * once per child element and EndXmlRead once at the end. AutoFocusModes can repeat, so it is built
 * up across calls and finalised in EndXmlRead. The single-valued elements are each read into one
 * FloatRange or extension object.
 */
using SharpOnvifCommon.Xml;
using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FocusOptions20 : XmlContract {
        
        /// <summary>
        /// Holds one entry per AutoFocusModes element. It stays null until a mode is read or
        /// assigned.
        /// </summary>
        private AutoFocusMode[] autoFocusModesField;
        
        private FloatRange defaultSpeedField;
        
        private FloatRange nearLimitField;
        
        private FloatRange farLimitField;
        
        private FocusOptions20Extension extensionField;
        
        /// <summary>
        /// These Order values match the order WriteXmlContent writes elements. Keep both in step
        /// when adding or moving a member.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AutoFocusModes", Order=0)]
        public AutoFocusMode[] AutoFocusModes
        {
            get
            {
                return this.autoFocusModesField;
            }
            set
            {
                this.autoFocusModesField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FloatRange DefaultSpeed
        {
            get
            {
                return this.defaultSpeedField;
            }
            set
            {
                this.defaultSpeedField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public FloatRange NearLimit
        {
            get
            {
                return this.nearLimitField;
            }
            set
            {
                this.nearLimitField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public FloatRange FarLimit
        {
            get
            {
                return this.farLimitField;
            }
            set
            {
                this.farLimitField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public FocusOptions20Extension Extension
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
        
        /// <summary>
        /// The name and namespace reported here must match the schema type. They are the only
        /// type-specific data the XmlContract base gets from this class outside the read and write
        /// overrides.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "FocusOptions20";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        /// <summary>
        /// Elements go out in schema order: all modes first, then DefaultSpeed, NearLimit, FarLimit
        /// and Extension. Reordering these calls changes the document shape.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            // A null array skips the loop and writes no AutoFocusModes elements. An empty array
            // writes none either.
            if ((this.autoFocusModesField != null)) {
                int c = 0;
                for (; (c < this.autoFocusModesField.Length); c = (c + 1)) {
                    // Each mode becomes its own sibling element, converted to text by EnumXml. For
                    // example, three modes produce three AutoFocusModes elements in array order.
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "AutoFocusModes", EnumXml.ToXml(this.autoFocusModesField[c]));
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "DefaultSpeed", this.defaultSpeedField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "NearLimit", this.nearLimitField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "FarLimit", this.farLimitField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "FocusOptions20Extension");
        }
        
        /// <summary>
        /// The element is matched only when both the local name and the namespace match. An
        /// AutoFocusModes element in a different namespace fails every test and reaches the final
        /// return false.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            if (((reader.LocalName == "AutoFocusModes") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                // Each occurrence is passed to Append with the field by reference, in document
                // order, so repeated elements add up rather than replace one another.
                reader.Append(ref this.autoFocusModesField, EnumXml.ParseAutoFocusMode(reader.ReadElementText()));
                return true;
            }
            else {
                if (((reader.LocalName == "DefaultSpeed") 
                            && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                    // This is a plain assignment, so if DefaultSpeed appears twice, the second one
                    // replaces the first. The same holds for NearLimit, FarLimit and Extension.
                    this.defaultSpeedField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
                    return true;
                }
                else {
                    if (((reader.LocalName == "NearLimit") 
                                && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                        this.nearLimitField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
                        return true;
                    }
                    else {
                        if (((reader.LocalName == "FarLimit") 
                                    && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                            this.farLimitField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
                            return true;
                        }
                        else {
                            if (((reader.LocalName == "Extension") 
                                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                                this.extensionField = reader.ReadElementObject<FocusOptions20Extension>(() => new FocusOptions20Extension());
                                return true;
                            }
                        }
                    }
                }
            }
            // There is no Any bucket in this type, so an unrecognised element is reported as not
            // handled instead of being kept.
            return false;
        }
        
        /// <summary>
        /// Runs after every child has been read. It passes the array that Append built back to the
        /// reader by reference, so the reader can replace it with its final form.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.autoFocusModesField);
        }
    }
}
