/*
 * Links a BD-ROM title ID to the IDs of its content files. The IDs are kept in the caller's
 * ArrayList, which this class changes in place. Adding an ID already present, or removing one that
 * is absent, returns -1 and changes nothing. Otherwise the new count is returned, so a list that
 * starts without repeats holds each ID at most once.
 */
#region Using
using System;
using System.Collections;
using System.ComponentModel;

#endregion

namespace QuareTor.Objects.Layout
{
    #region SECTION 1 : 타이틀 관계 클래스
    /// <summary>
    /// Title에 Playlist 파일을 연동시키기 위해 Title(PlaylistFile/PlayItem관련Files)과 Playlist 맵핑 관계 테이블
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TitleRelation
    {
        #region SECTION 1 : 맴버변수
        private int m_titleBDID = -1;
        private ArrayList m_contentFileIDList = null;
        #endregion

        #region SECTION 2 : 프로퍼티

        /// <summary>
        /// BD-ROM Title ID
        /// </summary>
        public int TitleBDID
        {
            get { return m_titleBDID; }
        }

        public ArrayList ContentFileIDList
        {
            get { return m_contentFileIDList; }
        }

        #endregion

        #region SECTION 3 : 메서드

        /// <summary>
        /// The list is kept as given, not copied; a null list makes AddFileEntry and
        /// RemoveFileEntry throw NullReferenceException.
        /// </summary>
        public TitleRelation(int TitleBDID, ArrayList ContentFileIDList)
        {
            this.m_titleBDID = TitleBDID;
            this.m_contentFileIDList = ContentFileIDList;
        }

        /// <summary>
        /// 파일 엔트리 추가
        /// </summary>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public int AddFileEntry(int fileID)
        {
            // A repeated ID is rejected with -1; otherwise it is appended and the new count
            // returned.
            if	(this.m_contentFileIDList.Contains(fileID) == true)
            {
                return -1;
            }
            this.m_contentFileIDList.Add(fileID);
            return m_contentFileIDList.Count;
        }

        /// <summary>
        /// 파일 엔트리 삭제
        /// </summary>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public int RemoveFileEntry(int fileID)
        {
            // An absent ID gives -1; a present ID is removed and the new count returned.
            if	(this.m_contentFileIDList.Contains(fileID) == true)
            {
                this.m_contentFileIDList.Remove(fileID);
            }
            else
            {
                return -1;
            }
            return m_contentFileIDList.Count;
        }
        #endregion
    }
    #endregion
}
