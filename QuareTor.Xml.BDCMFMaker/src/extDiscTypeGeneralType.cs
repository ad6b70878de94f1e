namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum extDiscTypeGeneralType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BD-ROM")]
        BDROM,
    }
}
