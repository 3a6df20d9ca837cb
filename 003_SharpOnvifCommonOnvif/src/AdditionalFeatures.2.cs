/*
 * Maps an XML element with three optional boolean face marks, a Freckles text value and open-ended
 * extra content to and from an object. Writing emits the attributes from AnyAttr first. It then
 * emits Scar, Mole and Tattoo only where their Specified flags are set, then Freckles, then the
 * Any elements, matching the Order values on the properties. Reading routes each child element by
 * local name and namespace into the typed fields and appends everything else to Any, while every
 * attribute is appended to AnyAttr.
 */
namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
    public class AdditionalFeatures : SharpOnvifCommon.Xml.XmlContract
    {
        private bool scarField;

        /// <summary>
        /// ReadXmlElement sets this when a Scar element is read, and WriteXmlContent checks it.
        /// Assigning Scar alone leaves this false, so the value is not written: Scar = true with
        /// ScarSpecified = false produces no Scar element.
        /// </summary>
        private bool scarFieldSpecified;

        private bool moleField;

        private bool moleFieldSpecified;

        private bool tattooField;

        private bool tattooFieldSpecified;

        /// <summary>
        /// Freckles has no Specified flag, so WriteXmlContent hands it to WriteElementString on
        /// every write, including when it is null.
        /// </summary>
        private string frecklesField;

        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool Scar {
            get {
                return this.scarField;
            }
            set {
                this.scarField = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML; the flag only decides whether Scar is
        /// emitted.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ScarSpecified {
            get {
                return this.scarFieldSpecified;
            }
            set {
                this.scarFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Mole {
            get {
                return this.moleField;
            }
            set {
                this.moleField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MoleSpecified {
            get {
                return this.moleFieldSpecified;
            }
            set {
                this.moleFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool Tattoo {
            get {
                return this.tattooField;
            }
            set {
                this.tattooField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TattooSpecified {
            get {
                return this.tattooFieldSpecified;
            }
            set {
                this.tattooFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Freckles {
            get {
                return this.frecklesField;
            }
            set {
                this.frecklesField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName =>
            "AdditionalFeatures";

        protected override string XmlTypeNamespace =>
            "http://www.onvif.org/ver20/analytics/humanface";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // ReadXmlAttribute puts every attribute of this element into AnyAttr, so writing them
            // from here reproduces them.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // The three flag checks keep absent optional elements absent on a round trip: a
            // document without Mole reads with MoleSpecified false and writes no Mole.
            if (this.scarFieldSpecified == true)
            {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Scar", writer.ToXml(this.scarField));
            }

            if (this.moleFieldSpecified == true)
            {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Mole", writer.ToXml(this.moleField));
            }

            if (this.tattooFieldSpecified == true)
            {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Tattoo", writer.ToXml(this.tattooField));
            }

            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Freckles", this.frecklesField);

            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // No attribute has a typed property, so each one is appended to AnyAttr and the method
            // reports it as handled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());

            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Scar":
                    // A Scar element from another namespace fails this check, breaks out of the
                    // switch and is kept in Any instead of being parsed.
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
                    {
                        // The flag is set together with the value so that WriteXmlContent writes
                        // the element again on output.
                        this.scarField = reader.ToBoolean(reader.ReadElementText());
                        this.scarFieldSpecified = true;
                        return true;
                    }

                    break;
                case "Mole":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
                    {
                        this.moleField = reader.ToBoolean(reader.ReadElementText());
                        this.moleFieldSpecified = true;
                        return true;
                    }

                    break;
                case "Tattoo":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
                    {
                        this.tattooField = reader.ToBoolean(reader.ReadElementText());
                        this.tattooFieldSpecified = true;
                        return true;
                    }

                    break;
                case "Freckles":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")
                    {
                        this.frecklesField = reader.ReadElementText();
                        return true;
                    }

                    break;
                default:
                    break;
            }

            // Unknown names, and known names in a foreign namespace, reach this line. Such
            // elements are kept rather than refused, so the method returns true for every element.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Both arrays that reader.Append built up are passed by reference, so reader.Trim may
            // replace either one.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
