namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum extGeneralCMFType {
        
        /// <remarks/>
        V,
        
        /// <remarks/>
        A,
        
        /// <remarks/>
        B,
        
        /// <remarks/>
        C,
        
        /// <remarks/>
        D,
        
        /// <remarks/>
        AX,
        
        /// <remarks/>
        DK,
        
        /// <remarks/>
        P,
    }
}
