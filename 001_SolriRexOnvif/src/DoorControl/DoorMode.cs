namespace SolriRex.Onvif.DoorControl
{
    using System.ServiceModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/doorcontrol/wsdl")]
    public enum DoorMode {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        Locked,
        
        /// <remarks/>
        Unlocked,
        
        /// <remarks/>
        Accessed,
        
        /// <remarks/>
        Blocked,
        
        /// <remarks/>
        LockedDown,
        
        /// <remarks/>
        LockedOpen,
        
        /// <remarks/>
        DoubleLocked,
    }
}
