/*
 * Models a SOAP 1.2 NotUnderstood element whose only data is the qname attribute. The attribute is
 * converted between an XmlQualifiedName and its text form through the writer's and reader's
 * qualified-name helpers.
 */
using SharpOnvifCommon.Xml;
using System.Xml;
using System.Xml.Serialization;

#pragma warning disable CS8618
#pragma warning disable CS0169, CS0414, CS0108
namespace SharpOnvifCommon.Onvif;

[XmlType(Namespace="http://www.w3.org/2003/05/soap-envelope")]
public partial class NotUnderstoodType : XmlContract
{
    private System.Xml.XmlQualifiedName qnameField;

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public System.Xml.XmlQualifiedName qname
    {
        get
        {
            return this.qnameField;
        }
        set
        {
            this.qnameField = value;
        }
    }

    protected override string XmlTypeName => @"NotUnderstoodType";

    protected override string XmlTypeNamespace => @"http://www.w3.org/2003/05/soap-envelope";
    protected override void WriteXmlAttributes(IXmlWriter writer)
    {
            // A null namespace writes qname as an unqualified attribute, which matches the
            // empty-namespace test used when reading.
            writer.WriteAttributeString(null, "qname", writer.QualifiedNameToString(qnameField));
        }
    protected override bool ReadXmlAttribute(IXmlReader reader)
    {
            if ((reader.LocalName == "qname") && string.IsNullOrEmpty(reader.NamespaceUri))
            {
                qnameField = reader.ToQualifiedName(reader.AttributeValue);
                return true;
            }
            // There is no wildcard store here, so any other attribute is reported as not taken.
            return false;
        }
}
