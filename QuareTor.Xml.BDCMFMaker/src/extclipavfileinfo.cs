/*
 * Lists the clip AV stream files on the disc together with the number of CPS units.
 * SetAssetDataToInf walks every CPS unit's clip list and keeps only the clip IDs the library
 * reports as disc clips. It builds one extClipAVFileInfoFile per kept ID, in list order. Validate
 * bounds the unit count and the file count, then asks each file to validate itself.
 */
namespace QuareTor.Xml.BDCMFMaker {
    using System;
    using System.Xml.Serialization;
    using System.Collections;
    using System.Xml.Schema;
    
    
    /// <summary>
    ///内部クリップ情報定義 
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extClipAVFileInfo {
        
        private int numOfCPSUnitField;
        
        private extClipAVFileInfoFile[] fileField;
        
        /// <summary>
        ///CPSユニットの定義数(1) 
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int NumOfCPSUnit {
            get {
                return this.numOfCPSUnitField;
            }
            set {
                this.numOfCPSUnitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("File", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extClipAVFileInfoFile[] File {
            get {
                return this.fileField;
            }
            set {
                this.fileField = value;
            }
        }

        /// <summary>
        /// BDAVストリームファイルのインベントリ情報を格納する
        /// </summary>
        /// <param name="CPSUnitInfoList">CPSユニット情報のリスト</param>
        public void SetAssetDataToInf(System.Collections.ArrayList CPSUnitInfoList, int numberOfCPSUnit, int numberOfClipAVFiles, QuareTor.Library.BD.BDCMFLib lib)
        {
            int i=0;

            numOfCPSUnitField = numberOfCPSUnit;

            // Sized from numberOfClipAVFiles, which must equal the number of disc clips found
            // below; a smaller count makes fileField[i++] throw. extContentPro counts with the
            // same filter, so the two agree.
            fileField=new extClipAVFileInfoFile[numberOfClipAVFiles];
            for (int j=0; j < CPSUnitInfoList.Count; j++ )
            {
                QuareTor.Objects.CPS.CPSUnitInfoAsset cpsUnitAsset=(QuareTor.Objects.CPS.CPSUnitInfoAsset)CPSUnitInfoList[j];
                // Units with a null or empty clip list add no files.
                if (cpsUnitAsset.ClipList != null && cpsUnitAsset.ClipList.Count != 0)
                {
                    foreach (int BDID in cpsUnitAsset.ClipList)
                    {
                        if (lib.IsDiscClip(BDID))
                        {
                            extClipAVFileInfoFile info = new extClipAVFileInfoFile();
                            fileField[i++] = info;
                            info.SetAssetDataToInf(cpsUnitAsset, BDID);
                        }
                    }
                }
            }


        }



        /// <summary>
        /// データのvalidateチェック
        /// </summary>
        /// <returns>validate結果(true:正常)</returns>
        public bool Validate()
        {
            bool ret=true;

            //numOfCPSUnit
            if(this.numOfCPSUnitField>1001)
            {
                // Counts up to 1001 pass; 1002 fails, and the file checks are then skipped.
                ret=false;
            }

            //fileが1～4000個
            if(ret)
            {
                // A null or empty array fails, and so do 4001 or more files; 1 to 4000 files go on
                // to the per-file checks.
                if(this.fileField==null || this.fileField.Length<1 || this.fileField.Length>4000)
                {
                    ret=false;
                }else
                {
                    foreach(extClipAVFileInfoFile clip in this.fileField)
                    {
                        // Once one file fails, later files are not validated, and that first
                        // failure decides the result.
                        if(ret)
                        {
                            ret = clip.Validate();
                        }
                    }
                }
            }


            return ret;
        }
    }
}
