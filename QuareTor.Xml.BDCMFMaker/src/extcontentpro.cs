/*
 * Builds and checks the content protection element: a CPType attribute plus optional Option, Key,
 * AACSFileInfo and ClipAVFileInfo children. The constructor creates Option, because
 * SetAssetDataToInf fills it in place and so needs it to be non-null. SetAssetDataToInf sets the
 * protection type, fills the options and counts the disc clips across all CPS units. It builds
 * ClipAVFileInfo only when that count is non-zero, and last sets Key to a new empty extKey.
 * Validate checks each child that is present and stops at the first failure.
 */
namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///コンテンツ保護情報定義 
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extContentPro {
        
        /// <summary>
        /// Set by the constructor; SetAssetDataToInf writes into this instance rather than creating
        /// one.
        /// </summary>
        private extOPTION optionField;
        
        private extKey keyField;
        
        /// <summary>
        /// Serialized as an AACSFileInfo wrapper with one File element per entry; when the array is
        /// present, Validate accepts 1 to 15 entries.
        /// </summary>
        private extAACSFileInfoFile[] aACSFileInfoField;
        
        private extClipAVFileInfo clipAVFileInfoField;
        
        private string[] textField;
        
        private extContentProCPType cPTypeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extOPTION Option {
            get {
                return this.optionField;
            }
            set {
                this.optionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extKey Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("File", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public extAACSFileInfoFile[] AACSFileInfo {
            get {
                return this.aACSFileInfoField;
            }
            set {
                this.aACSFileInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extClipAVFileInfo ClipAVFileInfo {
            get {
                return this.clipAVFileInfoField;
            }
            set {
                this.clipAVFileInfoField = value;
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
        public extContentProCPType CPType {
            get {
                return this.cPTypeField;
            }
            set {
                this.cPTypeField = value;
            }
        }

        /// <summary>
        /// データのvalidateチェック
        /// </summary>
        /// <returns>validate結果(true:正常)</returns>
        public bool Validate()
        {
            bool ret=true;

            //optionがあれば
            if (this.optionField != null)
            {
                // A missing Option is accepted; a present one decides the starting result.
                ret=optionField.Validate();
            }

            //keyがあれば
            if (ret && this.keyField!=null)
            {
                ret=keyField.Validate();
            }


            //AACSFileInfoがあれば
            if (ret && this.aACSFileInfoField!=null)
            {
                // The length must be 1 to 15. An empty array or one with 16 entries fails without
                // any entry being checked, while a null array skips this block and passes.
                if (this.aACSFileInfoField.Length > 0 && this.aACSFileInfoField.Length < 16)
                {
                    foreach (extAACSFileInfoFile aacsFileInfo in this.aACSFileInfoField)
                    {
                        // After the first failing entry, later entries are not validated.
                        if (ret)
                        {
                            ret = aacsFileInfo.Validate();
                        }
                    }
                }else
                {
                    ret=false;
                }
            }

            //clipAVFileInfoがあれば
            if (ret && this.clipAVFileInfoField!=null)
            {
                ret=clipAVFileInfoField.Validate();
            }


            return ret;
        }

        /// <summary>
        /// BDCMFのデータをセットする
        /// </summary>
        /// <param name="asset">BDCMFのデータ</param>
        /// <param name="lib">BDCMFLibのオブジェクト</param>
        public void SetAssetDataToInf(QuareTor.Objects.BDCMF.BDCMF_ContentProtection asset,QuareTor.Library.BD.BDCMFLib lib)
        {
            // Only the AACS asset type maps to AACS; every other type is written as BDPlus.
            if (asset.CPType == QuareTor.Objects.BDCMF.BDCMF_ContentProtection.CPTypeType.AACS)
            {
                this.cPTypeField = extContentProCPType.AACS;
            }else
            {
                this.cPTypeField = extContentProCPType.BDPlus;
            }

            this.optionField.SetAssetDataToInf(asset.Option,lib);

            //ClipAVFileInfoを作成する準備 
            System.Collections.ArrayList cpsList=lib.CPSUnitInfoAssetList;
            // Counts with the same filter as extClipAVFileInfo.SetAssetDataToInf: null or empty
            // clip lists are skipped, and only IDs for which IsDiscClip is true count. The array
            // allocated there is therefore filled exactly. Example: units with clip lists {1, 2}
            // and {3}, where only 2 is not a disc clip, give 2.
            int clipInfoLen=0;
            for(int i=0;i<cpsList.Count;i++)
            {
                QuareTor.Objects.CPS.CPSUnitInfoAsset cpsUnitAsset=(QuareTor.Objects.CPS.CPSUnitInfoAsset)cpsList[i];
                if (cpsUnitAsset.ClipList != null && cpsUnitAsset.ClipList.Count != 0)
                    {
                    foreach (int ii in cpsUnitAsset.ClipList)
                    {
                        if (lib.IsDiscClip(ii))
                        {
                            clipInfoLen++;
                        }
                    }
                }
            }
            //あった場合は、ClipAVFileInfoを作成する 
            if(clipInfoLen!=0)
            {
                // With no disc clips this field is left unchanged (null on a new object), and
                // Validate then skips it; building it with zero files would fail its own 1 to 4000
                // file check.
                this.clipAVFileInfoField=new extClipAVFileInfo();
                // cpsList.Count becomes NumOfCPSUnit, so units without any disc clip still count
                // toward it.
                this.clipAVFileInfoField.SetAssetDataToInf(cpsList,cpsList.Count,clipInfoLen,lib);
            }
            // Any earlier Key is replaced by an empty one, whose Validate passes because its Kmv
            // list is null.
            this.Key = new extKey();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public extContentPro()
        {
            this.optionField=new extOPTION();
        }
    }
}
