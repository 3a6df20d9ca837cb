/*
 * Base type for ONVIF device entities that carry a token attribute, such as inputs, outputs,
 * sources and PTZ nodes. It writes the token as an unqualified attribute and claims only that
 * attribute on read, returning false for anything else so that derived types can handle their own
 * attributes after calling it.
 */
namespace SharpOnvifCommon.Onvif {
    
    
    /// <summary>
    /// These nine XmlInclude entries let System.Xml.Serialization recognise the listed derived
    /// types wherever a DeviceEntity is expected; a new subclass needs its own entry here.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AudioOutput))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AudioSource))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DigitalInput))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OSDConfiguration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OnvifNetworkInterface))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PTZNode))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelayOutput))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VideoOutput))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VideoSource))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class DeviceEntity : SharpOnvifCommon.Xml.XmlContract {
        
        private string tokenField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }

        protected override string XmlTypeName => "DeviceEntity";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // The null namespace makes token an unqualified attribute, which is the only form
            // ReadXmlAttribute accepts back.
            writer.WriteAttributeString(null, "token", this.tokenField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Only an unqualified token is taken; a token attribute carrying a namespace prefix
            // fails this test and is left to the caller.
            if (((reader.LocalName == "token") 
                        && string.IsNullOrEmpty(reader.NamespaceUri))) {
                this.tokenField = reader.AttributeValue;
                return true;
            }
            // Returning false signals the attribute was not consumed, which DigitalInput relies on
            // to route it into its own AnyAttr.
            return false;
        }
    }
}
