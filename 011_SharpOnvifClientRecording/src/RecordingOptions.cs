namespace SharpOnvifClient.Recording {

    /// <summary>What a recording can still take: spare jobs and tracks (trc:RecordingOptions).</summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    public partial class RecordingOptions {

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public JobOptions Job { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public TrackOptions Track { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    public partial class JobOptions {

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Spare { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpareSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CompatibleSources { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/recording/wsdl")]
    public partial class TrackOptions {

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SpareTotal { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpareTotalSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SpareVideo { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpareVideoSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SpareAudio { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpareAudioSpecified { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SpareMetadata { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpareMetadataSpecified { get; set; }
    }
}
