namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum extImageDataFileType {
        
        /// <remarks/>
        PICData,
        
        /// <remarks/>
        PACDataLayer0,
        
        /// <remarks/>
        PACDataLayer1,
        
        /// <remarks/>
        UserData,
        
        /// <remarks/>
        UserControlData,
        
        /// <remarks/>
        FileAddressInformation,
        
        /// <remarks/>
        BCAData,
        
        /// <remarks/>
        DiscAreaLayer0,
        
        /// <remarks/>
        DiscAreaLayer1,
        
        /// <remarks/>
        ControlData,
        
        /// <remarks/>
        EncryptedCPSUnitKeyFile,
        
        /// <remarks/>
        EncryptedSegmentKeyFile,
        
        /// <remarks/>
        PlainCPSUnitKeyFile,
        
        /// <remarks/>
        PlainSegmentKeyFile,
        
        /// <remarks/>
        OderDeliveryFileLayer0,
        
        /// <remarks/>
        OderDeliveryFileLayer1,
    }
}
