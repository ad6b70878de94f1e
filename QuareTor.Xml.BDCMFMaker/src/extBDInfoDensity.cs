namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum extBDInfoDensity {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("25G")]
        Item25G,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("27G")]
        Item27G,
    }
}
