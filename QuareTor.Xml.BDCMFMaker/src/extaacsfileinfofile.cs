/*
 * Describes one file in the AACS area as an XML element, with the attributes Type, Name, Size and
 * Access, a FileLocation child element and optional mixed text. Validate requires a FileLocation
 * and hands the check on to it, so the result depends wholly on that child.
 * GetStringOfAACSFileInfoFileName turns a Name enum value into its file name, for example SKB3inf
 * into "SKB3.inf". It reads no instance state, so it works on any value passed in, not just this
 * object's Name.
 */
namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///AACS領域ファイル情報定義(1) 
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extAACSFileInfoFile {
        
        /// <summary>
        /// The only member Validate looks at; a null value makes the file entry invalid.
        /// </summary>
        private extFileLocation fileLocationField;
        
        private string[] textField;
        
        private extAACSFileInfoFileType typeField;
        
        private extAACSFileInfoFileName nameField;
        
        /// <summary>
        /// Written as an unsigned attribute; Validate puts no bound on it, so zero passes.
        /// </summary>
        private ulong sizeField;
        
        private extAACSFileInfoFileAccess accessField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extFileLocation FileLocation {
            get {
                return this.fileLocationField;
            }
            set {
                this.fileLocationField = value;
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public extAACSFileInfoFileType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public extAACSFileInfoFileName Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong Size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public extAACSFileInfoFileAccess Access {
            get {
                return this.accessField;
            }
            set {
                this.accessField = value;
            }
        }

        /// <summary>
        /// データのvalidateチェック
        /// </summary>
        /// <returns>validate結果(true:正常)</returns>
        public bool Validate()
        {
            bool ret=true;

            //fileLocationがNULLでない
            if(this.fileLocationField==null)
            {
                ret=false;
            }else
            {
                // The result is exactly the child's result; Type, Name, Size and Access add no
                // condition.
                ret=this.fileLocationField.Validate();
            }



            return ret;
        }

        /// <summary>
        /// enumの値を文字列に変換する関数
        /// </summary>
        /// <param name="dataAACSFileInfoFileName">enumの値</param>
        /// <returns>文字列に変換した値</returns>
        public string GetStringOfAACSFileInfoFileName(extAACSFileInfoFileName dataAACSFileInfoFileName)
        {
            // A Name value with no case below falls through the switch, and this empty string is
            // returned.
            string ret="";
            // Each of the 15 cases restores the dot before the extension, e.g.
            // ContentRevocationlst gives "ContentRevocation.lst" and MKB_ROinf gives "MKB_RO.inf".
            switch(dataAACSFileInfoFileName)
            {
                case extAACSFileInfoFileName.Content000cer:
                    ret = "Content000.cer";

                    break;
                case extAACSFileInfoFileName.Content001cer:
                    ret = "Content001.cer";

                    break;
                case extAACSFileInfoFileName.ContentHash000tbl:
                    ret = "ContentHash000.tbl";

                    break;
                case extAACSFileInfoFileName.ContentHash001tbl:
                    ret = "ContentHash001.tbl";

                    break;
                case extAACSFileInfoFileName.ContentRevocationlst:
                    ret = "ContentRevocation.lst";

                    break;
                case extAACSFileInfoFileName.MKB_ROinf:
                    ret = "MKB_RO.inf";

                    break;
                case extAACSFileInfoFileName.MKB_RWinf:
                    ret = "MKB_RW.inf";

                    break;
                case extAACSFileInfoFileName.Segment_Keyinf:
                    ret = "Segment_Key.inf";

                    break;
                // The six SKB entries differ only in their digit: SKB1inf through SKB6inf give
                // "SKB1.inf" through "SKB6.inf".
                case extAACSFileInfoFileName.SKB1inf:
                    ret = "SKB1.inf";

                    break;
                case extAACSFileInfoFileName.SKB2inf:
                    ret = "SKB2.inf";

                    break;
                case extAACSFileInfoFileName.SKB3inf:
                    ret = "SKB3.inf";

                    break;
                case extAACSFileInfoFileName.SKB4inf:
                    ret = "SKB4.inf";

                    break;
                case extAACSFileInfoFileName.SKB5inf:
                    ret = "SKB5.inf";

                    break;
                case extAACSFileInfoFileName.SKB6inf:
                    ret = "SKB6.inf";

                    break;
                case extAACSFileInfoFileName.Unit_Key_ROinf:
                    ret = "Unit_Key_RO.inf";

                    break;
            }

            return ret;
        }
    }
}
