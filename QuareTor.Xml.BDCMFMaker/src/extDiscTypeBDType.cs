namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum extDiscTypeBDType {
        
        /// <remarks/>
        BD,
        
        /// <remarks/>
        BD9,
    }
}
