#region Using
using System;
using System.Collections;
#endregion


namespace QuareTor.Objects.Layout
{
    #region SECTION 1 : 프로그레시브 관련 클래스
    /// <summary>
    /// Holds the file IDs of progressive playlists, with no duplicates when entries are added
    /// through AddProgressiveEntry.
    /// </summary>
    public class ProgressiveEntryListAsset : QuareTor.Common.Interface.IAssetObject
    {
        #region SECTION 1 : 맴버변수
        // 프로그레시브 플레이 리스트 파일 ID 리스트
        ArrayList m_progressiveFileIDList;
        #endregion
		
        #region SECTION 2 : 프로퍼티
        /// <summary>
        /// 프로그레시브 플레이 리스트 파일 ID 리스트 프로퍼티
        /// </summary>
        public ArrayList ProgressiveFileIDList
        {
            get { return this.m_progressiveFileIDList; }
            // A list assigned here replaces the current one as is, and is not checked for
            // duplicates or null.
            set { this.m_progressiveFileIDList = value; }
        }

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
                return "Layout_ProgressiveEntryList";
            }
        }
        public QuareTor.Common.ObjectType ObjectType
        {
            get
            {
                return QuareTor.Common.ObjectType.ProgressiveEntryList;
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
        #endregion
        #endregion
		
        #region SECTION 3 : 메서드
        /// <summary>
        /// 생성
        /// </summary>
        public ProgressiveEntryListAsset()
        {		
            m_progressiveFileIDList = new ArrayList();
        }

        /// <summary>
        /// 프로그레시브 플레이 리스트 추가
        /// </summary>
        /// <param name="fileID">추가할 프로그레시브 플레이 리스트 아이디</param>
        /// <returns>프로그레시브 플레이 리스트 파일 ID 리스트의 카운트 리턴</returns>						
        public int AddProgressiveEntry(int fileID)
        {
            if(this.m_progressiveFileIDList.Contains(fileID) == true)
            {
                return -1;
            }
            this.m_progressiveFileIDList.Add(fileID);
            return m_progressiveFileIDList.Count;
        }
        /// <summary>
        /// 프로그레시브 플레이 리스트 삭제
        /// </summary>
        /// <param name="fileID">삭제할할 프로그레시브 플레이 리스트 아이디</param>
        /// <returns>프로그레시브 플레이 리스트 파일 ID 리스트의 카운트 리턴</returns>						
        public int RemoveProgressiveEntry(int fileID)
        {
            if(true == this.m_progressiveFileIDList.Contains(fileID))
            {
                this.m_progressiveFileIDList.Remove(fileID);
            }
            else
            {
                return -1;
            }
            return m_progressiveFileIDList.Count;
        }

        /// <summary>
        /// 프로그레시브 플레이 리스트 검사
        /// </summary>
        /// <param name="fileID">검사할할 프로그레시브 플레이 리스트이름</param>
        /// <returns>프로그레시브 플레이 리스트 이면 참. 그렇지 않으면 거짓리턴</returns>						
        public bool IsProgressivePlayListFile(int fileID)
        {
            return this.m_progressiveFileIDList.Contains(fileID);
        }
        #endregion
    } 
    #endregion    
}
