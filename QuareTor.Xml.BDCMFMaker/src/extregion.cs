/*
 * Holds the region setting for the three regions A, B and C, each an fRegionValue XML attribute
 * with its own Specified flag. SetAssetDataToInf first sets all three flags true so that every
 * attribute is written. It then maps each asset region value to Allowed, Limited or Prohibited, or
 * to Notapplicable for any other value. Validate checks nothing and always returns true.
 * GetStringOfRegionValue turns a value into its display text and reads no instance state.
 */
namespace QuareTor.Xml.BDCMFMaker {
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///リージョン指定情報定義 
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extRegion {
        
        /// <summary>
        /// Holds the enum's default (value 0) until SetAssetDataToInf assigns it.
        /// </summary>
        private fRegionValue aField;
        
        /// <summary>
        /// XmlSerializer writes A only when this flag is true; B and C are paired with their flags
        /// the same way.
        /// </summary>
        private bool aFieldSpecified;
        
        private fRegionValue bField;
        
        private bool bFieldSpecified;
        
        private fRegionValue cField;
        
        private bool cFieldSpecified;
        
        /// <summary>
        /// Mixed text content of the element; SetAssetDataToInf does not set it.
        /// </summary>
        private string[] textField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public fRegionValue A {
            get {
                return this.aField;
            }
            set {
                this.aField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ASpecified {
            get {
                return this.aFieldSpecified;
            }
            set {
                this.aFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public fRegionValue B {
            get {
                return this.bField;
            }
            set {
                this.bField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BSpecified {
            get {
                return this.bFieldSpecified;
            }
            set {
                this.bFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public fRegionValue C {
            get {
                return this.cField;
            }
            set {
                this.cField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CSpecified {
            get {
                return this.cFieldSpecified;
            }
            set {
                this.cFieldSpecified = value;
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
        public void SetAssetDataToInf(QuareTor.Objects.BDCMF.BDCMF_TitleInfo_Region asset)
        {
            // Without these flags, XmlSerializer would leave the three attributes out of the XML
            // even though values are assigned below.
            this.aFieldSpecified=true;
            this.bFieldSpecified=true;
            this.cFieldSpecified=true;
            
            // The comparisons run in the order Allowed, Limited, Prohibited; the first match wins
            // and the rest are skipped.
            if (asset.A == QuareTor.Objects.BDCMF.BDCMF_TitleInfo_Region.Region.RegionType.Allowed)
            {
                this.aField=fRegionValue.Allowed;
            }else if (asset.A == QuareTor.Objects.BDCMF.BDCMF_TitleInfo_Region.Region.RegionType.Limited)
            {
                this.aField=fRegionValue.Limited;
            }else if (asset.A == QuareTor.Objects.BDCMF.BDCMF_TitleInfo_Region.Region.RegionType.Prohibited)
            {
                this.aField=fRegionValue.Prohibited;
            }else
            {
                // Any asset value other than the three named ones becomes Notapplicable, so this
                // branch is the default for A.
                this.aField=fRegionValue.Notapplicable;
            }
            
            // B and C below repeat the same mapping against their own asset fields.
            if (asset.B == QuareTor.Objects.BDCMF.BDCMF_TitleInfo_Region.Region.RegionType.Allowed)
            {
                this.bField=fRegionValue.Allowed;
            }else if (asset.B == QuareTor.Objects.BDCMF.BDCMF_TitleInfo_Region.Region.RegionType.Limited)
            {
                this.bField=fRegionValue.Limited;
            }else if (asset.B == QuareTor.Objects.BDCMF.BDCMF_TitleInfo_Region.Region.RegionType.Prohibited)
            {
                this.bField=fRegionValue.Prohibited;
            }else
            {
                this.bField=fRegionValue.Notapplicable;
            }
            
            if (asset.C == QuareTor.Objects.BDCMF.BDCMF_TitleInfo_Region.Region.RegionType.Allowed)
            {
                this.cField=fRegionValue.Allowed;
            }else if (asset.C == QuareTor.Objects.BDCMF.BDCMF_TitleInfo_Region.Region.RegionType.Limited)
            {
                this.cField=fRegionValue.Limited;
            }else if (asset.C == QuareTor.Objects.BDCMF.BDCMF_TitleInfo_Region.Region.RegionType.Prohibited)
            {
                this.cField=fRegionValue.Prohibited;
            }else
            {
                this.cField=fRegionValue.Notapplicable;
            }
        }

        /// <summary>
        /// データのvalidateチェック
        /// </summary>
        /// <returns>validate結果(true:正常)</returns>
        public bool Validate()
        {
            // No field is checked; unset Specified flags or values still pass.
            bool ret=true;

            return ret;
        }

        /// <summary>
        /// enumの値を文字列に変換する関数
        /// </summary>
        /// <param name="dataRegionValue">enumの値</param>
        /// <returns>文字列に変換した値</returns>
        public string GetStringOfRegionValue(fRegionValue dataRegionValue)
        {
            // A value with no case keeps this empty string.
            string ret="";
            switch(dataRegionValue)
            {
                case fRegionValue.Allowed:
                    ret = "Allowed";

                    break;
                case fRegionValue.Item:
                    // Item also gives an empty string, so its text looks the same as that of a
                    // value with no case.
                    ret = "";

                    break;
                case fRegionValue.Limited:
                    ret = "Limited";

                    break;
                case fRegionValue.Notapplicable:
                    // The display text has a space where the enum name has none.
                    ret = "Not applicable";

                    break;
                case fRegionValue.Prohibited:
                    ret = "Prohibited";

                    break;
            }

            return ret;
        }
    }
}
