/*
 * One variant key entry: SKBNumber and VariantNumber as attributes and the key bytes as hexBinary
 * element text. Validate enforces upper bounds on the two numbers only; the key bytes are not
 * checked.
 */
namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///バリアント鍵定義(1) 
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extKmv {
        
        /// <summary>
        /// Validate accepts values up to 5, so 6 or more fails.
        /// </summary>
        private int sKBNumberField;
        
        /// <summary>
        /// Validate accepts values up to 1023, so 1024 fails; this is checked only when SKBNumber
        /// has passed.
        /// </summary>
        private int variantNumberField;
        
        /// <summary>
        /// Serialized as the element's text in hex, two digits per byte.
        /// </summary>
        private byte[] valueField;
        
        /// <summary>
        ///SKB番号(1) 
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SKBNumber {
            get {
                return this.sKBNumberField;
            }
            set {
                this.sKBNumberField = value;
            }
        }
        
        /// <summary>
        ///バリアント番号(1) 
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int VariantNumber {
            get {
                return this.variantNumberField;
            }
            set {
                this.variantNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute(DataType="hexBinary")]
        public byte[] Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }

        /// <summary>
        /// データのvalidateチェック
        /// </summary>
        /// <returns>validate結果(true:正常)</returns>
        public bool Validate()
        {
            bool ret=true;

            //SKBNumber
            if(this.sKBNumberField>5)
            {
                ret=false;
            }

            //VariantNumber
            if(ret)
            {
                if(this.variantNumberField>1023)
                {
                    ret=false;
                }
            }


            return ret;
        }
    }
}
