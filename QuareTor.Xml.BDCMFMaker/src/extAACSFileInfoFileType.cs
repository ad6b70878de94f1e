namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum extAACSFileInfoFileType {
        
        /// <remarks/>
        ContentHashTable,
        
        /// <remarks/>
        ContentCertificate,
        
        /// <remarks/>
        ContentRevocationList,
        
        /// <remarks/>
        SequenceKeyBlock,
        
        /// <remarks/>
        MediaKeyBlock,
        
        /// <remarks/>
        CPSUnitKeyFile,
        
        /// <remarks/>
        SegmentKeyFile,
    }
}
