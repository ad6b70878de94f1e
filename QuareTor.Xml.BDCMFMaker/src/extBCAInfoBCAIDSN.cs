namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum extBCAInfoBCAIDSN {
        
        /// <remarks/>
        USE16,
        
        /// <remarks/>
        USE32,
        
        /// <remarks/>
        NONE,
    }
}
