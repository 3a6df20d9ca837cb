namespace SharpOnvifClient.Analytics {

    /// <summary>Capabilities of the analytics service (tan:Capabilities); named Capabilities1
    /// beside the schema's Capabilities.</summary>
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Capabilities", Namespace="http://www.onvif.org/ver20/analytics/wsdl")]
    public partial class Capabilities1 {

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool RuleSupport { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AnalyticsModuleSupport { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool CellBasedSceneDescriptionSupported { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool RuleOptionsSupported { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AnalyticsModuleOptionsSupported { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SupportedMetadata { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ImageSendingType { get; set; }
    }

    /// <summary>A list of polylines used as a rule parameter (tt:PolylineArrayConfiguration).</summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class PolylineArrayConfiguration {

        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Segment", IsNullable=false)]
        public Polyline[] PolylineArray { get; set; }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    /// <summary>A device scope: whether it is fixed or configurable, and its URI (tt:Scope).</summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Scope {

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ScopeDefinition ScopeDef { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI", Order=1)]
        public string ScopeItem { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum ScopeDefinition {
        Fixed,
        Configurable,
    }
}
