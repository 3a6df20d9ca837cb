/*
 * Carries a device system log as XML in the ONVIF schema namespace, as a Binary element holding
 * AttachmentData or as a String element holding text. WriteXmlContent passes both fields to the
 * writer in Order sequence, and ReadXmlElement fills whichever of them appears.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Contains device system log information.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class SystemLog : XmlContract
    {

        private AttachmentData binaryField;

        private string stringField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AttachmentData Binary
        {
            get
            {
                return this.binaryField;
            }
            set
            {
                this.binaryField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string String
        {
            get
            {
                return this.stringField;
            }
            set
            {
                this.stringField = value;
            }
        }

    protected override string XmlTypeName
    {
        get { return "SystemLog"; }
    }

    protected override string XmlTypeNamespace
    {
        get { return "http://www.onvif.org/ver10/schema"; }
    }

    /// <summary>
    /// Binary is handed over as a nested AttachmentData object and String as plain element text;
    /// both calls are made whichever field is set.
    /// </summary>
    protected override void WriteXmlContent(IXmlWriter writer)
    {
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Binary", this.binaryField, "http://www.onvif.org/ver10/schema", "AttachmentData");
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "String", this.stringField);
    }

    /// <summary>
    /// An element with an expected name but another namespace breaks out of the switch and reaches
    /// return false, the same as an unknown name. The class keeps no open arrays, so it has no
    /// EndXmlRead step.
    /// </summary>
    protected override bool ReadXmlElement(IXmlReader reader)
    {
        switch (reader.LocalName)
        {
            case "Binary":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.binaryField = reader.ReadElementObject<AttachmentData>(() => new AttachmentData());
                return true;
            case "String":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                this.stringField = reader.ReadElementText();
                return true;
        }
        return false;
    }
    }
}
