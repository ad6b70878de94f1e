/*
 * One volume ID entry: the ID bytes as hexBinary element text and an optional InserterID hexBinary
 * attribute. Validate checks nothing and always returns true.
 */
namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///Volume ID定義(1～2) 
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extVID {
        
        private byte[] valueField;
        
        /// <summary>
        /// Written as hex digits, two per byte; a null array leaves the attribute out.
        /// </summary>
        private byte[] inserterIDField;
        
        /// <summary>
        /// Marked XmlIgnore, so unlike the Text members of the sibling classes it is never read
        /// from or written to XML, which leaves Value as the only element text.
        /// </summary>
        private string[] textField;
        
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="hexBinary")]
        public byte[] InserterID {
            get {
                return this.inserterIDField;
            }
            set {
                this.inserterIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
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

            return ret;
        }
    }
}
