/*
 * Describes one clip AV stream file, with the attributes Type, Name, Size and Access and the child
 * elements CPSUnitNo, Encryption and Extent. SetAssetDataToInf fills it from a CPS unit asset and
 * a clip ID: it names the file from the ID and gives it one default extent. Validate checks the
 * unit number, the extents and the file name pattern in that order, stopping at the first failure.
 * GetStringOfClipAVFileInfoFileEncryption maps an encryption value to its text form without
 * reading instance state.
 */
namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    

    /// <summary>
    ///内部クリップ情報定義(1) 
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extClipAVFileInfoFile {
        
        /// <summary>
        /// Copied from the CPS unit that lists this clip; Validate rejects values above 1001.
        /// </summary>
        private int cPSUnitNoField;
        
        private extClipAVFileInfoFileEncryption encryptionField;
        
        /// <summary>
        /// Must hold at least one entry for Validate to pass; SetAssetDataToInf supplies a single
        /// default extExtent.
        /// </summary>
        private extExtent[] extentField;
        
        private string[] textField;
        
        private extClipAVFileInfoFileType typeField;
        
        private string nameField;
        
        private ulong sizeField;
        
        private extClipAVFileInfoFileAccess accessField;
        
        /// <summary>
        ///CPSユニット番号(1) 
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int CPSUnitNo {
            get {
                return this.cPSUnitNoField;
            }
            set {
                this.cPSUnitNoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extClipAVFileInfoFileEncryption Encryption {
            get {
                return this.encryptionField;
            }
            set {
                this.encryptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Extent", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extExtent[] Extent {
            get {
                return this.extentField;
            }
            set {
                this.extentField = value;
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
        public extClipAVFileInfoFileType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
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
        public extClipAVFileInfoFileAccess Access {
            get {
                return this.accessField;
            }
            set {
                this.accessField = value;
            }
        }

        /// <summary>
        /// BDAVストリームファイルのインベントリ情報を格納する
        /// </summary>
        /// <param name="asset">情報を格納するクラス</param>
        public void SetAssetDataToInf(QuareTor.Objects.CPS.CPSUnitInfoAsset asset,int BDID)
        {
            this.Type = extClipAVFileInfoFileType.ClipAVStream;
            // The ID is zero-padded to at least five digits: BDID 12 gives "00012.m2ts", while
            // 123456 keeps all six digits as "123456.m2ts".
            this.Name=BDID.ToString("00000")+".m2ts";
            // This method always writes 0 here; nothing in it computes a size.
            this.Size = 0;
            this.Access = extClipAVFileInfoFileAccess.EXTENT;

            // The unit number comes from the asset, so every clip listed under one CPS unit gets
            // the same number.
            this.cPSUnitNoField=asset.CpsUnitNo;

            if (!asset.EncriptedFlag)
                {
                this.encryptionField = extClipAVFileInfoFileEncryption.Encrypted;
            }
            else
            {
                this.encryptionField = extClipAVFileInfoFileEncryption.Plaintext;
            }

            // Gives the one-entry array that Validate requires; whether that entry passes is
            // decided by extExtent.Validate.
            this.extentField = new extExtent[1];
            this.extentField[0]=new extExtent();
        }


        /// <summary>
        /// データのvalidateチェック
        /// </summary>
        /// <returns>validate結果(true:正常)</returns>
        public bool Validate()
        {
            bool ret=true;

            //CPSUnitNo
            if(this.cPSUnitNoField>1001)
            {
                ret=false;
            }

            //extentが存在する
            if(ret)
            {
                // A null or empty extent array fails; otherwise extents are checked in order until
                // one fails.
                if(this.extentField==null || this.extentField.Length<1)
                {
                    ret=false;
                }else
                {
                    foreach(extExtent ext in this.extentField)
                    {
                        if(ret)
                        {
                            ret = ext.Validate();
                        }
                    }
                }
            }

            //name
            if(ret)
            {
                // Null or empty names fail before the pattern is tried.
                if(this.nameField==null || this.nameField=="")
                {
                    ret=false;
                }else
                {
                    // The pattern needs one to 257 characters, counted from the start of the name,
                    // followed by ".m2ts". So "00012.m2ts" matches, while ".m2ts" alone does not.
                    ret=System.Text.RegularExpressions.Regex.IsMatch(this.nameField,"^.{1,257}\\.m2ts");
                }
            }


            return ret;
        }

        /// <summary>
        /// enumの値を文字列に変換する関数
        /// </summary>
        /// <param name="dataClipAVFileInfoFileEncryption">enumの値</param>
        /// <returns>文字列に変換した値</returns>
        public string GetStringOfClipAVFileInfoFileEncryption(extClipAVFileInfoFileEncryption dataClipAVFileInfoFileEncryption)
        {
            // An encryption value with no case returns this empty string.
            string ret="";
            switch(dataClipAVFileInfoFileEncryption)
            {
                case extClipAVFileInfoFileEncryption.Encrypted:
                    ret = "Encrypted";

                    break;
                case extClipAVFileInfoFileEncryption.Plaintext:
                    // The text form has a hyphen, unlike the enum name Plaintext.
                    ret = "Plain-text";

                    break;
            }

            return ret;
        }
    }
}
