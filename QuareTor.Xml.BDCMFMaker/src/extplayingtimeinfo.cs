/*
 * One playing time entry: a codec name and a duration string, both XML attributes, with Duration
 * typed as an XML Schema duration. Validate checks only the duration text, and a null or empty
 * duration fails.
 */
namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///再生時間情報定義(0～4000) 
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extPlayingTimeInfo {
        
        private string codecField;
        
        private string durationField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Codec {
            get {
                return this.codecField;
            }
            set {
                this.codecField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="duration")]
        public string Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }

        /// <summary>
        /// データのvalidateチェック
        /// </summary>
        /// <returns>validate結果(true:正常)</returns>
        public bool Validate()
        {
            bool ret=true;

            //Duration
            if(this.durationField==null || this.durationField=="")
            {
                ret=false;
            }else
            {
                  // The pattern takes P, then optional year, month and day parts and an optional T
                  // time part, all in whole numbers. So "P0Y0M0DT1H30M5S" matches, while a leading
                  // minus sign or a fractional second such as "PT1.5S" does not.
                  ret=System.Text.RegularExpressions.Regex.IsMatch(this.durationField,"^P([0-9]+Y)?([0-9]+M)?([0-9]+D)?(T(([0-9]+H)?([0-9]+M)?([0-9]+S)?)+)?$");
            }

            return ret;
        }
    }
}
