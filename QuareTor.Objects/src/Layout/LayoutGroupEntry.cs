/*
 * Pairs a group ID and an InterGroupType with an ordered list of file IDs. The constructor keeps
 * the caller's ArrayList itself, so adds and removes here change that same list, and a null list
 * makes the methods throw NullReferenceException. Repeated file IDs are allowed.
 */
#region Using
using System.Collections;
using System.ComponentModel;

#endregion

namespace QuareTor.Objects.Layout
{
    #region SECTION 1 : 레이아웃 그룹 엔트리 클래스
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class LayoutGroupEntry
    {
        #region SECTION 1 : 맴버변수
        private int m_groupID = -1;
        private InterGroupType m_groupType;
        private ArrayList m_fileIDList = null;
        #endregion

        #region SECTION 2 : 프로퍼티

        public int GroupID
        {
            get { return m_groupID; }
        }

        public ArrayList FileIDList
        {
            get { return m_fileIDList; }
        }

        #endregion
        #region SECTION 2 : READ ONLY 프로퍼티

        public InterGroupType GroupType
        {
            get { return m_groupType; }
            set { m_groupType = value; }
        }
        #endregion

        #region SECTION 3 : 메서드

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="groupType"></param>
        /// <param name="fileIDList"></param>
        public LayoutGroupEntry(int groupID, InterGroupType groupType, ArrayList fileIDList)
        {
            this.m_groupID = groupID;
            this.m_groupType = groupType;
            this.m_fileIDList = fileIDList;
        }

        /// <summary>
        /// 파일 엔트리 추가
        /// </summary>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public int AddFileEntry(int idx, int fileID)
        {
            // -1 appends. Any other idx is an ArrayList.Insert position, which must lie between 0
            // and Count, or ArgumentOutOfRangeException is thrown.
            if(idx == -1)
            {
                this.m_fileIDList.Add(fileID);
            }
            else
            {
                this.m_fileIDList.Insert(idx, fileID);
            }	 
            return m_fileIDList.Count;
        }

        /// <summary>
        /// 파일 엔트리 삭제
        /// </summary>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public int RemoveFileEntry(int fileID)
        {
            // Removes only the first equal ID. An absent ID leaves the list, and the returned
            // count, unchanged.
            this.m_fileIDList.Remove(fileID);
            return m_fileIDList.Count;
        }

        public void AddFileEntries(int[] fileIDs)
        {
            // Appends the IDs in array order as boxed ints, with no check for repeats.
            this.m_fileIDList.AddRange(fileIDs);
        }
        #endregion
    } 
    #endregion    
}
