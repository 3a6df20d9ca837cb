/*
 * Enumerations for human face analytics attributes and for ONVIF device, network, imaging and
 * encryption settings, each tagged with the namespace of its schema type. Members without an
 * XmlEnum attribute serialize under their own names, so renaming such a member changes the XML
 * text it reads and writes.
 */
using SharpOnvifCommon.Xml;
using System;

namespace SharpOnvifCommon.Onvif {
    
    /// <summary>
    /// Chin, Complexion and EarShape use the humanface analytics namespace; the other enums here
    /// use the ONVIF schema namespace.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
    public enum Chin {
        
        Double,
        
        Pointed,
        
        Round,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
    public enum Complexion {
        
        White,
        
        Black,
        
        Asian,
        
        Other,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum ClassType {
        
        Animal,
        
        Face,
        
        Human,
        
        Vehical,
        
        Other,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum DefoggingMode {
        
        OFF,
        
        ON,
        
        AUTO,
    }
    
    /// <summary>
    /// The lower-case members closed and open are the exact XML values, so their case must be kept.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum DigitalIdleState {
        
        closed,
        
        open,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum DiscoveryMode {
        
        Discoverable,
        
        NonDiscoverable,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum Dot11AuthAndMangementSuite {
        
        None,
        
        Dot1X,
        
        PSK,
        
        Extended,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum Dot11Cipher {
        
        CCMP,
        
        TKIP,
        
        Any,
        
        Extended,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum Dot11SecurityMode {
        
        None,
        
        WEP,
        
        PSK,
        
        Dot1X,
        
        Extended,
    }
    
    /// <summary>
    /// Two members carry XmlEnum names containing a space, so VeryBad appears as "Very Bad" in XML.
    /// The other four values use their member names.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum Dot11SignalStrength {
        
        None,
        
        [System.Xml.Serialization.XmlEnumAttribute("Very Bad")]
        VeryBad,
        
        Bad,
        
        Good,
        
        [System.Xml.Serialization.XmlEnumAttribute("Very Good")]
        VeryGood,
        
        Extended,
    }
    
    /// <summary>
    /// Adhoc is written as Ad-hoc because the hyphen cannot appear in the identifier.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum Dot11StationMode {
        
        [System.Xml.Serialization.XmlEnumAttribute("Ad-hoc")]
        Adhoc,
        
        Infrastructure,
        
        Extended,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum Duplex {
        
        Full,
        
        Half,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum DynamicDNSType {
        
        NoUpdate,
        
        ClientUpdates,
        
        ServerUpdates,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum EFlipMode {
        
        OFF,
        
        ON,
        
        Extended,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
    public enum EarShape {
        
        Round,
        
        Pointed,
        
        Narrow,
        
        BroadLobe,
        
        Other,
    }
    
    /// <summary>
    /// The upper-case names are the wire values. ENABLED is 0 and DISABLED is 1, so an unset field
    /// of this type reads as ENABLED.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum Enabled {
        
        ENABLED,
        
        DISABLED,
    }
    
    /// <summary>
    /// Values are written exactly as CENC or CBCS.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum EncryptionMode {
        
        CENC,
        
        CBCS,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum Entity {
        
        Device,
        
        VideoSource,
        
        AudioSource,
    }
    
    /// <summary>
    /// AUTO is the first member, value 0, so default(ExposureMode) is AUTO.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum ExposureMode {
        
        AUTO,
        
        MANUAL,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum ExposurePriority {
        
        LowNoise,
        
        FrameRate,
    }
}
