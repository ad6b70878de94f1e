/*
 * Supplies the identifiers of a BD-ROM volume. One stored volume ID, "BDROM" by default, is
 * returned as VolumeID, LogicalVolumeID and FileSetID, and also ends VolumeSetID, so setting
 * VolumeID changes all four. The application, implementation and implementation-use IDs are
 * constants. VolumeSetID is rebuilt from the local clock on each read, so two reads can differ.
 */
#region Using
using System;
#endregion


namespace QuareTor.Objects.Layout
{
    #region SECTION 1 : 레이아웃 볼륨 관련 클래스
    public class LayoutVolumeAsset : QuareTor.Common.Interface.IAssetObject
    {
        #region SECTION 1 : const 맴버변수
        private const int BDA_LAYOUTVOLIDMAX = 30;// ISO Body에서 사용되는 Volume identification 필드의 크기		
        private const string BDA_VOLID = "BDROM"; 
        private const string BDA_LAYOUTAPPID = "*BD Authoring";
        private const string BDA_LAYOUTMANID = "*Developer";
        #endregion

        #region SECTION 2 : 맴버변수
        /// <summary>
        /// Protected, so derived classes can change the volume ID without the VolumeID setter.
        /// </summary>
        protected string	m_volumeID;
        #endregion

        #region SECTION 3 : 프로퍼티
        #region IAssetObject Members
        public long ID
        {
            get
            {
                return 0;
            }
            set
            {              
            }
        }
        public string Name
        {
            get
            {
                return "Layout_Volue";
            }
        }
        public QuareTor.Common.ObjectType ObjectType
        {
            get
            {
                return QuareTor.Common.ObjectType.LayoutVolue;
            }
        }
        public bool IsVirtual
        {
            get
            {
                return false;
            }
        }
        public long ParentFolderID
        {
            get
            {
                return -1;
            }
            set
            {
            }
        }
        public long ParentObjectID
        {
            get
            {
                return -1;
            }
            set
            {
            }
        }
        private bool m_updateFlag = true;
        public bool UpdateFlag
        {
            get
            {
                return this.m_updateFlag;
            }
            set
            {
                this.m_updateFlag = value;
            }
        }
        #endregion
        // BD-ROM 볼륨 ID
        public string VolumeID
        {
            get 
            {
                return this.m_volumeID;
            }
            set
            {
                this.m_volumeID = value;
            }
        }
        // 볼륨 셋트 ID
        public string VolumeSetID
        {
            get 
            {
                // Builds milliseconds since local midnight as 8 upper-case hex digits, then eight
                // spaces, then the volume ID. Example: 01:00:00.000 gives 3,600,000 = 0x36EE80, so
                // the result is "0036EE80", eight spaces, then "BDROM". The largest value,
                // 86,399,999, fits in an int and in 8 hex digits.
                DateTime dateTime = DateTime.Now;
                int iMillSecTime = (dateTime.Hour * 60 + dateTime.Minute) * 60 * 1000;	// BD debug - +Second가 제외됨.
                iMillSecTime += dateTime.Second * 1000;
                iMillSecTime += dateTime.Millisecond;
                string strMilliSecTime = iMillSecTime.ToString("X8");
                strMilliSecTime += "        ";
                strMilliSecTime += this.m_volumeID;

                // 변화값에 볼륨 셋트 Identifier 넘겨준다.
                return strMilliSecTime;
            }
        }
        // BD-ROM 어플리케이션 ID (* BD Authoring)
        public string ApplicationID
        {
            get { return BDA_LAYOUTAPPID; }
        }
        // BD-ROM 제조자 ID (*Developer)
        public string ImplementationID
        {
            get { return BDA_LAYOUTMANID; }
        }
        // BD-ROM 구현 사용 (* BD Authoring)
        public string ImplementationUse
        {
            // Returns the same text as ApplicationID.
            get { return BDA_LAYOUTAPPID; }
        }        
        // BD-ROM 논리 볼륨 ID (= 볼륨 ID)
        public string LogicalVolumeID
        {
            get { return this.m_volumeID; }
        }
        // BD-ROM 파일 셋트 ID (= 볼륨 ID)
        public string FileSetID
        {
            get { return this.m_volumeID; }
        }

        #endregion 

        #region SECTION 4 : 메서드
        public LayoutVolumeAsset()
        {
            // BD 볼륨 ID
            this.m_volumeID = BDA_VOLID;
        }
        #endregion
    }
    #endregion    
}
