namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum extBCAInfoPMSN {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("USE-NORM")]
        USENORM,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("USE-UG")]
        USEUG,
        
        /// <remarks/>
        NONE,
    }
}
