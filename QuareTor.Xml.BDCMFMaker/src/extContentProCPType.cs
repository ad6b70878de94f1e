namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum extContentProCPType {
        
        /// <remarks/>
        AACS,
        
        /// <remarks/>
        BDPlus,
    }
}
