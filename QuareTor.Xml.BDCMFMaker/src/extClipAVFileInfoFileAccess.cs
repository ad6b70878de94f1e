namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum extClipAVFileInfoFileAccess {
        
        /// <remarks/>
        EXTENT,
    }
}
