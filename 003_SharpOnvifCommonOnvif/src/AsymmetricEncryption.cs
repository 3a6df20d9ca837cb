/*
 * Maps an XML element in the ONVIF schema namespace to and from an object holding certificate IDs,
 * a key rotation duration and additional info. Unrecognised child elements are kept in an array of
 * raw elements. WriteXmlContent emits the children in the same order as the Order values on the
 * properties. ReadXmlElement is called once per child element and either stores its text in a
 * field or appends it to the arrays. EndXmlRead then passes both arrays to the reader once the
 * element is finished. The member table built by BuildXmlMembers describes the same four members
 * for callers that use XmlMembers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class AsymmetricEncryption : XmlContract
    {
        /// <summary>
        /// Null until the first CertificateID is read or the property is set; each entry becomes
        /// its own element when writing.
        /// </summary>
        private string[] certificateIDField;

        private string keyRotationDurationField;

        private string additionalInfoField;

        private XmlElement[] anyField;

        [XmlElement("CertificateID", Order=0)]
        public string[] CertificateID
        {
            get
            {
                return this.certificateIDField;
            }
            set
            {
                this.certificateIDField = value;
            }
        }

        /// <summary>
        /// The duration data type is declared, but the value stays a string: neither
        /// WriteXmlContent nor ReadXmlElement parses or checks it.
        /// </summary>
        [XmlElement(Order=1, DataType="duration")]
        public string KeyRotationDuration
        {
            get
            {
                return this.keyRotationDurationField;
            }
            set
            {
                this.keyRotationDurationField = value;
            }
        }

        [XmlElement(Order=2)]
        public string AdditionalInfo
        {
            get
            {
                return this.additionalInfoField;
            }
            set
            {
                this.additionalInfoField = value;
            }
        }

        [XmlAnyElement(Order=3)]
        public XmlElement[] Any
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

        protected override string XmlTypeName => "AsymmetricEncryption";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes the children in the order CertificateID, KeyRotationDuration, AdditionalInfo,
        /// then the wildcard elements. The CertificateID loop is skipped when the array is null,
        /// but the other two calls run whatever the field values are.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            if (this.certificateIDField != null)
            {
                for (int i = 0; i < this.certificateIDField.Length; i++)
                {
                    // One element per array entry, in index order, so an array of two IDs produces
                    // two sibling CertificateID elements.
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "CertificateID", this.certificateIDField[i]);
                }
            }

            writer.WriteElementString("http://www.onvif.org/ver10/schema", "KeyRotationDuration", this.keyRotationDurationField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AdditionalInfo", this.additionalInfoField);
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // A known name only counts when its namespace is the ONVIF schema. Example: a
            // CertificateID element in another namespace hits the break, leaves the switch and
            // lands in anyField. This method therefore returns true for every element.
            switch (reader.LocalName)
            {
                case "CertificateID":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Each repeated CertificateID is appended, so three such elements read in
                        // a row give three entries in document order.
                        reader.Append(ref this.certificateIDField, reader.ReadElementText());
                        return true;
                    }

                    break;
                case "KeyRotationDuration":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.keyRotationDurationField = reader.ReadElementText();
                        return true;
                    }

                    break;
                case "AdditionalInfo":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.additionalInfoField = reader.ReadElementText();
                        return true;
                    }

                    break;
            }

            // Catches unknown names and known names in a foreign namespace, so no child element is
            // ever reported as unhandled.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after all children have been read, on both arrays that ReadXmlElement filled
            // through Append.
            reader.Trim(ref this.certificateIDField);
            reader.Trim(ref this.anyField);
            return;
        }

        private static XmlMember[]? s_xmlMembers;

        /// <summary>
        /// Builds the member table on first use and caches it in a static field. If threads race,
        /// LazyInitializer lets only one built array be stored and returned.
        /// </summary>
        public static new IReadOnlyList<XmlMember> GetXmlMembers()
            => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new AsymmetricEncryption();

        /// <summary>
        /// The entries follow the property order 0 to 3. The two array members carry an empty-array
        /// default and a factory that creates an array of a given size.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember("CertificateID", XmlMemberKind.Element, typeof(string[]), typeof(string), XmlValueKind.Primitive, false, "CertificateID", "http://www.onvif.org/ver10/schema", 0, true, (__o) => ((AsymmetricEncryption)__o).CertificateID, (__o, __v) => ((AsymmetricEncryption)__o).CertificateID = (string[])__v!, null, null, () => Array.Empty<string>(), null, (__count) => new string[__count]),
            new XmlMember("KeyRotationDuration", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "KeyRotationDuration", "http://www.onvif.org/ver10/schema", 1, false, (__o) => ((AsymmetricEncryption)__o).KeyRotationDuration, (__o, __v) => ((AsymmetricEncryption)__o).KeyRotationDuration = (string)__v!),
            new XmlMember("AdditionalInfo", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "AdditionalInfo", "http://www.onvif.org/ver10/schema", 2, false, (__o) => ((AsymmetricEncryption)__o).AdditionalInfo, (__o, __v) => ((AsymmetricEncryption)__o).AdditionalInfo = (string)__v!),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, false, null, null, 3, true, (__o) => ((AsymmetricEncryption)__o).Any, (__o, __v) => ((AsymmetricEncryption)__o).Any = (XmlElement[])__v!, null, null, () => Array.Empty<XmlElement>(), null, (__count) => new XmlElement[__count])
        };
    }
}
