namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum extDiscTypeHybridType {
        
        /// <remarks/>
        NOHYBRID,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CD RO")]
        CDRO,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DVD RO")]
        DVDRO,
    }
}
