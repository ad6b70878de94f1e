namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum extClipAVFileInfoFileEncryption {
        
        /// <remarks/>
        Encrypted,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Plain-text")]
        Plaintext,
    }
}
