namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum extImageDataFileName {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PIC.DAT")]
        PICDAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PACL0.DAT")]
        PACL0DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("PACL1.DAT")]
        PACL1DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("UD.DAT")]
        UDDAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("UCD.DAT")]
        UCDDAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("FAI.DAT")]
        FAIDAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("BCA.DAT")]
        BCADAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DAL0.DAT")]
        DAL0DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DAL1.DAT")]
        DAL1DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CONTROL.DAT")]
        CONTROLDAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("UKF0.DAT")]
        UKF0DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("UKF1.DAT")]
        UKF1DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("UKF2.DAT")]
        UKF2DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("UKF3.DAT")]
        UKF3DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("UKF4.DAT")]
        UKF4DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("UKF5.DAT")]
        UKF5DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("UKF6.DAT")]
        UKF6DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("UKF7.DAT")]
        UKF7DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("UKF8.DAT")]
        UKF8DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("UKF9.DAT")]
        UKF9DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SKF0.DAT")]
        SKF0DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SKF1.DAT")]
        SKF1DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SKF2.DAT")]
        SKF2DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SKF3.DAT")]
        SKF3DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SKF4.DAT")]
        SKF4DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SKF5.DAT")]
        SKF5DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SKF6.DAT")]
        SKF6DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SKF7.DAT")]
        SKF7DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SKF8.DAT")]
        SKF8DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SKF9.DAT")]
        SKF9DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("UKF.DAT")]
        UKFDAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SKF.DAT")]
        SKFDAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ODFL0.DAT")]
        ODFL0DAT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ODFL1.DAT")]
        ODFL1DAT,
    }
}
