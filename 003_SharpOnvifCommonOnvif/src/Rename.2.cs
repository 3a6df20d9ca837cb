/*
 * Pairs two ObjectId values, from and to, written as child elements of the same names in the ONVIF
 * schema namespace, in that order and each typed as ObjectId. Reading builds a fresh ObjectId for
 * each through ReadElementObject. There is no Any array and no attribute or EndXmlRead override,
 * so content other than these two elements is not kept.
 */
namespace SharpOnvifCommon.Onvif;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class Rename : SharpOnvifCommon.Xml.XmlContract {
    
    private ObjectId fromField;
    
    private ObjectId toField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public ObjectId from {
        get {
            return this.fromField;
        }
        set {
            this.fromField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public ObjectId to {
        get {
            return this.toField;
        }
        set {
            this.toField = value;
        }
    }

    protected override string XmlTypeName => "Rename";
    protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
    {
        writer.WriteElement("http://www.onvif.org/ver10/schema", "from", this.fromField, "http://www.onvif.org/ver10/schema", "ObjectId");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "to", this.toField, "http://www.onvif.org/ver10/schema", "ObjectId");
    }

    protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "from":
            {
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                // The factory lambda supplies the instance that ReadElementObject fills; a second
                // from element replaces the first rather than adding to it.
                this.fromField = reader.ReadElementObject<SharpOnvifCommon.Onvif.ObjectId>(() => new SharpOnvifCommon.Onvif.ObjectId());
                return true;
            }

            case "to":
            {
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.toField = reader.ReadElementObject<SharpOnvifCommon.Onvif.ObjectId>(() => new SharpOnvifCommon.Onvif.ObjectId());
                return true;
            }
        }
        // With no Any array here, any other element, or from/to in a different namespace, returns
        // false, reporting it as not handled by this type.
        return false;
    }
}
