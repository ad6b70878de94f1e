namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum extPlayingTimeInfoCodec {
        
        /// <remarks/>
        MPEG2,
        
        /// <remarks/>
        AVC,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("VC-1")]
        VC1,
        
        /// <remarks/>
        LPCM,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("AC-3")]
        AC3,
        
        /// <remarks/>
        DTS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Dolby Lossless")]
        DolbyLossless,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Dolby Digital Plus")]
        DolbyDigitalPlus,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DTS-HD")]
        DTSHD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DTS-HD XLL")]
        DTSHDXLL,
    }
}
