namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum extDiscTypeDiscSize {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("12cm")]
        Item12cm,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("8cm")]
        Item8cm,
    }
}
