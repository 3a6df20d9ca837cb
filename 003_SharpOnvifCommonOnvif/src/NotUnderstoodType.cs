/*
 * Holds a single qualified-name attribute, qname, for a SOAP envelope type with no child elements.
 * Writing turns the name into text with QualifiedNameToString and emits it as an unqualified
 * attribute. Reading accepts only an unqualified qname attribute and turns its value back into a
 * name with ToQualifiedName. The static member table lists only this attribute.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlType(Namespace="http://www.w3.org/2003/05/soap-envelope")]
    public partial class NotUnderstoodType : XmlContract {
        #region fields
    
        /// <summary>
        /// Stays null until a matching qname attribute is read or a caller sets it.
        /// </summary>
        private System.Xml.XmlQualifiedName qnameField;
        #endregion
    
        [System.Xml.Serialization.XmlAttribute()]
        public System.Xml.XmlQualifiedName qname {
            get {
                return this.qnameField;
            }
            set {
                this.qnameField = value;
            }
        }
        #region custom code

        protected override string XmlTypeName => "NotUnderstoodType";

        protected override string XmlTypeNamespace => "http://www.w3.org/2003/05/soap-envelope";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            // The null namespace makes the attribute unqualified, which is the only form
            // ReadXmlAttribute accepts back.
            writer.WriteAttributeString(null, "qname", writer.QualifiedNameToString(this.qnameField));
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            // Both the name and an empty namespace must match. For example, a qname attribute that
            // carries a namespace fails this test and falls through to return false.
            if (reader.LocalName == "qname" && string.IsNullOrEmpty(reader.NamespaceUri)) {
                // The conversion uses the reader, not a plain string parse, because the text must
                // become an XmlQualifiedName.
                this.qnameField = reader.ToQualifiedName(reader.AttributeValue);
                return true;
            }
            // Every other attribute is left unclaimed here, because this type keeps no list of
            // extra attributes.
            return false;
        }

        static volatile XmlMember[] s_xmlMembers;
        /// <summary>
        /// The table is built once on first use. After that the ?? returns the stored array
        /// directly, and EnsureInitialized ensures racing callers all get the same published array.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
            => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers
            => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new NotUnderstoodType();
        /// <summary>
        /// The entry uses a null namespace, matching the empty-namespace check on read and the null
        /// namespace on write. Its setter casts v to XmlQualifiedName, so any other type throws
        /// InvalidCastException.
        /// </summary>
        static XmlMember[] BuildXmlMembers() => new XmlMember[] {
            new XmlMember(
                "qname",
                XmlMemberKind.Attribute,
                typeof(XmlQualifiedName),
                typeof(XmlQualifiedName),
                XmlValueKind.Primitive,
                false,
                "qname",
                null,
                0,
                false,
                o => ((NotUnderstoodType)o).qname,
                (o, v) => ((NotUnderstoodType)o).qname = (XmlQualifiedName)v,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null),
        };
        #endregion
    }
}
