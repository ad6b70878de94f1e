/*
 * Carries two content flags written as the XML attributes BD-J and BD-Live, each USE or NONE.
 * SetAssetDataToInf takes BD-J from the library object's IsBDJ flag and BD-Live from the title's
 * content info asset. Validate checks nothing and always returns true.
 */
namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///コンテンツ情報定義 
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extContentInfo {
        
        private fUSEorNONE bDJField;
        
        private fUSEorNONE bDLiveField;
        
        /// <summary>
        /// Mixed text content of the element; nothing here sets it.
        /// </summary>
        private string[] textField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("BD-J")]
        public fUSEorNONE BDJ {
            get {
                return this.bDJField;
            }
            set {
                this.bDJField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("BD-Live")]
        public fUSEorNONE BDLive {
            get {
                return this.bDLiveField;
            }
            set {
                this.bDLiveField = value;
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
        public void SetAssetDataToInf(QuareTor.Objects.BDCMF.BDCMF_TitleInfo_ContentInfo asset,QuareTor.Library.BD.BDCMFLib lib)
        {
            // BD-J follows the library, not the asset, so the asset passed in only affects
            // BD-Live.
            if (lib.IsBDJ)
            {
                this.bDJField = fUSEorNONE.USE;
            }else
            {
                this.bDJField = fUSEorNONE.NONE;
            }

            // Only the asset's USE value gives USE; any other value gives NONE.
            if (asset.BDLive == QuareTor.Objects.BDCMF.BDCMFAsset.UseNoneFlg.UseNone.USE)
            {
                this.bDLiveField = fUSEorNONE.USE;
            }
            else
            {
                this.bDLiveField = fUSEorNONE.NONE;
            }
        }

        /// <summary>
        /// データのvalidateチェック
        /// </summary>
        /// <returns>validate結果(true:正常)</returns>
        public bool Validate()
        {
            // No rule is enforced here, so extTitleInfo.Validate passes this child in every state.
            bool ret=true;

            return ret;
        }
    }
}
