/*
 * Holds the key data of the content protection element. KCD and Km are hexBinary elements, and VID
 * and Kmv are repeated elements with no wrapper. Validate looks only at the Kmv entries; KCD, VID
 * and Km are not checked. extContentPro.SetAssetDataToInf sets a new, empty instance, which passes
 * validation.
 */
namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///暗号化鍵または秘密情報定義 
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extKey {
        
        /// <summary>
        /// Written as hex digits, two per byte; a null array leaves the element out.
        /// </summary>
        private byte[] kCDField;
        
        /// <summary>
        /// Each entry becomes its own VID element directly under Key.
        /// </summary>
        private extVID[] vIDField;
        
        private byte[] kmField;
        
        /// <summary>
        /// Checked entry by entry in Validate; a null value means no Kmv elements.
        /// </summary>
        private extKmv[] kmvField;
        
        private string[] textField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="hexBinary")]
        public byte[] KCD {
            get {
                return this.kCDField;
            }
            set {
                this.kCDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("VID", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extVID[] VID {
            get {
                return this.vIDField;
            }
            set {
                this.vIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="hexBinary")]
        public byte[] Km {
            get {
                return this.kmField;
            }
            set {
                this.kmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Kmv", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extKmv[] Kmv {
            get {
                return this.kmvField;
            }
            set {
                this.kmvField = value;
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
        /// データのvalidateチェック
        /// </summary>
        /// <returns>validate結果(true:正常)</returns>
        public bool Validate()
        {
            bool ret=true;

            //Kmv要素のチェック
            if(this.kmvField!=null)
            {
                // Entries are checked in order, and checking stops at the first failure; a null or
                // empty list passes.
                foreach (extKmv kmvData in this.kmvField)
                {
                    if (ret)
                    {
                        ret=kmvData.Validate();
                    }
                }
            }


            return ret;
        }

    }
}
