/*
 * Holds where a file is placed, as the integer XML attributes Main, Duplicate and Offset.
 * OffsetSpecified follows the XmlSerializer convention for optional values: Offset is written only
 * when the flag is true, and the flag is set true when Offset is read from XML. Validate checks
 * nothing and always returns true, so extAACSFileInfoFile's check passes whenever a location
 * object exists.
 */
namespace QuareTor.Xml.BDCMFMaker {
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///ファイルの配置位置 
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extFileLocation {
        
        /// <summary>
        /// Main and Duplicate have no Specified flag, so both are always written, as 0 if never
        /// set.
        /// </summary>
        private int mainField;
        
        private int duplicateField;
        
        private int offsetField;
        
        /// <summary>
        /// Not itself serialized; it only decides whether Offset is emitted. Setting Offset without
        /// also setting this flag drops the value from the output.
        /// </summary>
        private bool offsetFieldSpecified;
        
        private string[] textField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Main {
            get {
                return this.mainField;
            }
            set {
                this.mainField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Duplicate {
            get {
                return this.duplicateField;
            }
            set {
                this.duplicateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Offset {
            get {
                return this.offsetField;
            }
            set {
                this.offsetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OffsetSpecified {
            get {
                return this.offsetFieldSpecified;
            }
            set {
                this.offsetFieldSpecified = value;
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

            return ret;
        }
    }
}
