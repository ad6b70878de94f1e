namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum extBD9InfoROMMark {
        
        /// <remarks/>
        USE,
    }
}
