namespace QuareTor.Xml.BDCMFMaker {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///タイトル情報定義 
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class extTitleInfo {
        
        private string titleNameField;
        
        private string copyrightNoticeField;
        
        private extContentInfo contentInfoField;
        
        /// <summary>
        /// One entry per row of the library's playing time table, in table order; Validate accepts
        /// up to 4000.
        /// </summary>
        private extPlayingTimeInfo[] playingTimeInfoField;
        
        private extRegion regionField;
        
        private string contentOwnerNoteField;
        
        private string noteField;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public extTitleInfo()
        {
            // Both children must exist before SetAssetDataToInf, which calls into them without
            // creating them; setting ContentInfo or Region to null first makes that call throw.
            this.contentInfoField = new extContentInfo();
            this.regionField = new extRegion();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TitleName {
            get {
                return this.titleNameField;
            }
            set {
                this.titleNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CopyrightNotice {
            get {
                return this.copyrightNoticeField;
            }
            set {
                this.copyrightNoticeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extContentInfo ContentInfo {
            get {
                return this.contentInfoField;
            }
            set {
                this.contentInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PlayingTimeInfo", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extPlayingTimeInfo[] PlayingTimeInfo {
            get {
                return this.playingTimeInfoField;
            }
            set {
                this.playingTimeInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public extRegion Region {
            get {
                return this.regionField;
            }
            set {
                this.regionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ContentOwnerNote {
            get {
                return this.contentOwnerNoteField;
            }
            set {
                this.contentOwnerNoteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }

        /// <summary>
        /// BDCMFのデータをセットする
        /// </summary>
        /// <param name="asset">BDCMFのデータ</param>
        /// <param name="lib">BDCMFLibのオブジェクト</param>
        public void SetAssetDataToInf(QuareTor.Objects.BDCMF.BDCMF_TitleInfo asset,QuareTor.Library.BD.BDCMFLib lib)
        {
            this.titleNameField=asset.TitleName;
            this.copyrightNoticeField=asset.CopyrightNotice;
            // BD-J is taken from lib inside this call, so both lib and asset.ContentInfo are
            // needed.
            this.contentInfoField.SetAssetDataToInf(asset.ContentInfo,lib);
            this.regionField.SetAssetDataToInf(asset.Region);
            this.contentOwnerNoteField=asset.ContentOwnerNote;
            this.noteField=asset.Note;
            QuareTor.Library.BD.PlayingTimeInfo playingTimeInfo = lib.PlayingTimeInfo;

            System.Collections.ArrayList playingTimeInfoArray=playingTimeInfo.GetPlayingTimeTable();
            // Sized to the table, so an empty table gives an empty array, which Validate accepts;
            // any earlier entries are discarded.
            this.playingTimeInfoField=new extPlayingTimeInfo[playingTimeInfoArray.Count];
            for(int i=0;i<playingTimeInfoArray.Count;i++)
            {
                QuareTor.Library.BD.PlayingTimeInfo.PlayingTime playingTime = (QuareTor.Library.BD.PlayingTimeInfo.PlayingTime)playingTimeInfoArray[i];
                extPlayingTimeInfo playingTimeInfo1 = new extPlayingTimeInfo();
                this.playingTimeInfoField[i] = playingTimeInfo1;
                playingTimeInfo1.Codec = playingTime.codec;
                // The duration string is built from the row's hour, minute and second values.
                playingTimeInfo1.Duration = this.GetDuration(playingTime);
            }

        }
        /// <summary>
        /// 与えられた値を変換してISO 8601の時間の形式にする
        /// </summary>
        /// <param name="time">Duration形式にしたいデータ</param>
        /// <returns>ISO 8601の形式に変換した値</returns>
        private string GetDuration(QuareTor.Library.BD.PlayingTimeInfo.PlayingTime time)
        {
            string ret;
            // If any part is nonzero, the value goes through TimeSpan and SoapDuration: 1 h 30 min
            // 5 s gives "P0Y0M0DT1H30M5S". An hour count of 25 carries into days as
            // "P0Y0M1DT1H0M0S".
            if (time.hour != 0 || time.minute != 0 || time.second != 0)
            {
                System.TimeSpan span = new System.TimeSpan(0, time.hour, time.minute, time.second, 0);
                ret = System.Runtime.Remoting.Metadata.W3cXsd2001.SoapDuration.ToString(span);
            }
            else
            {
                // The zero case is written directly, in the same shape as the formatted output,
                // and the pattern in extPlayingTimeInfo.Validate accepts it.
                ret = "P0Y0M0DT0H0M0S";
            }
            return ret;
        }

        /// <summary>
        /// データのvalidateチェック
        /// </summary>
        /// <returns>validate結果(true:正常)</returns>
        public bool Validate()
        {
            bool ret=true;

            //タイトル名
            if(this.titleNameField!=null && this.titleNameField!="")
            {
                if(this.titleNameField.Length>256)
                {
                    // Null or empty names skip the check; 256 characters pass and 257 fail.
                    ret=false;
                }
            }

            //copyrightNotice
            if(ret)
            {
                if(this.copyrightNoticeField!=null && this.copyrightNoticeField!="")
                {
                    if(this.copyrightNoticeField.Length>256)
                    {
                        // The same 256-character limit applies; a null or empty notice passes.
                        ret=false;
                    }
                }
            }

            //ContentInfo
            if(ret)
            {
                if(this.contentInfoField!=null)
                {
                    // A null ContentInfo is skipped and passes.
                    ret=this.contentInfoField.Validate();
                }


            }

            //PlayingTimeInfo
            if(ret)
            {
                if(this.playingTimeInfoField!=null)
                {
                    if(this.playingTimeInfoField.Length>4000)
                    {
                        // More than 4000 entries fails without any entry being checked; a null or
                        // empty array passes.
                        ret=false;
                    }else if(this.playingTimeInfoField.Length>0)
                    {
                        foreach(extPlayingTimeInfo pti in this.playingTimeInfoField)
                        {
                            if(ret)
                            {
                                // Entries are checked in order until one has an invalid duration.
                                ret=pti.Validate();
                            }
                        }

                    }


                }


            }

            //Region
            if(ret)
            {
                if(this.regionField!=null)
                {
                    ret=this.regionField.Validate();
                }
            }


            //ContentOwnerNote
            if(this.contentOwnerNoteField!=null && this.contentOwnerNoteField!="")
            {
                // Unlike the checks above, the two note limits are not gated on ret, so they run
                // even after an earlier failure; a failure at any step still gives false. For both
                // notes, 4096 characters pass and 4097 fail.
                if(this.contentOwnerNoteField.Length>4096)
                {
                    ret=false;
                }
            }

            //Note
            if(this.noteField!=null && this.noteField!="")
            {
                if(this.noteField.Length>4096)
                {
                    ret=false;
                }
            }

            return ret;
        }
    }
}
