namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum extAACSFileInfoFileName {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ContentHash000.tbl")]
        ContentHash000tbl,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ContentHash001.tbl")]
        ContentHash001tbl,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Content000.cer")]
        Content000cer,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Content001.cer")]
        Content001cer,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ContentRevocation.lst")]
        ContentRevocationlst,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SKB1.inf")]
        SKB1inf,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SKB2.inf")]
        SKB2inf,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SKB3.inf")]
        SKB3inf,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SKB4.inf")]
        SKB4inf,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SKB5.inf")]
        SKB5inf,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SKB6.inf")]
        SKB6inf,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("MKB_RO.inf")]
        MKB_ROinf,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("MKB_RW.inf")]
        MKB_RWinf,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Unit_Key_RO.inf")]
        Unit_Key_ROinf,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Segment_Key.inf")]
        Segment_Keyinf,
    }
}
