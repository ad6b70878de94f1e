namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum extAACSFileInfoFileAccess {
        
        /// <remarks/>
        LSN,
    }
}
