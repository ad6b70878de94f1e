/*
 * Holds the on/off protection options written as the XML attributes SK, SRM-DTCP and SRM-HDCP,
 * each a USE or NONE value. SetAssetDataToInf fills them: SK from the library object's IsSK flag
 * and the two SRM flags from the option asset, so the caller must pass both. Validate checks
 * nothing and always returns true.
 */
namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///制御オプション定義 
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extOPTION {
        
        /// <summary>
        /// Taken from lib.IsSK in SetAssetDataToInf, not from the asset.
        /// </summary>
        private fUSEorNONE skField;
        
        private fUSEorNONE sRMDTCPField;
        
        private fUSEorNONE sRMHDCPField;
        
        /// <summary>
        /// Mixed text content of the element; SetAssetDataToInf never sets it.
        /// </summary>
        private string[] textField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public fUSEorNONE SK {
            get {
                return this.skField;
            }
            set {
                this.skField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("SRM-DTCP")]
        public fUSEorNONE SRMDTCP {
            get {
                return this.sRMDTCPField;
            }
            set {
                this.sRMDTCPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("SRM-HDCP")]
        public fUSEorNONE SRMHDCP {
            get {
                return this.sRMHDCPField;
            }
            set {
                this.sRMHDCPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string[] Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }

        /// <summary>
        /// BDCMFのデータをセットする
        /// </summary>
        /// <param name="asset">BDCMFのデータ</param>
        /// <param name="lib">BDCMFLibのオブジェクト</param>
        public void SetAssetDataToInf(QuareTor.Objects.BDCMF.BDCMF_ContentProtection_Option asset,QuareTor.Library.BD.BDCMFLib lib)
        {
            if (lib.IsSK)
            {
                this.skField = fUSEorNONE.USE;
            }else
            {
                this.skField = fUSEorNONE.NONE;
            }

            // Only the asset's USE value maps to USE, and every other asset value maps to NONE;
            // SRM-HDCP below follows the same rule.
            if (asset.SRM_DTCP == QuareTor.Objects.BDCMF.BDCMFAsset.UseNoneFlg.UseNone.USE)
            {
                this.sRMDTCPField = fUSEorNONE.USE;
            }else
            {
                this.sRMDTCPField = fUSEorNONE.NONE;
            }

            if (asset.SRM_HDCP == QuareTor.Objects.BDCMF.BDCMFAsset.UseNoneFlg.UseNone.USE)
            {
                this.sRMHDCPField = fUSEorNONE.USE;
            }else
            {
                this.sRMHDCPField = fUSEorNONE.NONE;
            }
        }

        /// <summary>
        /// データのvalidateチェック
        /// </summary>
        /// <returns>validate結果(true:正常)</returns>
        public bool Validate()
        {
            // No field is checked, so the result is true in any state, including unset flags.
            bool ret=true;

            return ret;
        }
    }
}
