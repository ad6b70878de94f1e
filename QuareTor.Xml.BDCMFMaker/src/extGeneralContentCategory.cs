namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum extGeneralContentCategory {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BD-ROM Movie Media")]
        BDROMMovieMedia,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BD-ROM Movie Media with BD Data")]
        BDROMMovieMediawithBDData,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BD-ROM Data Media")]
        BDROMDataMedia,
    }
}
