/*
 * Keeps the layout's file entries in one ArrayList and assigns their IDs. InitFileEntry seeds
 * fixed entries with IDs 0 to 27 for the standard BD-ROM folders and files, including a BACKUP
 * copy of the BDMV tree. AddFileEntry asks ReNewFileID for an ID: a second non-user index.bdmv or
 * MovieObject.bdmv gets its backup slot, and anything else gets the lowest free ID.
 * GetBDFileEntryByName and IsBackUpFile decide how many same-named copies count. The indexer and
 * RemoveFileEntryByID find entries by ID with linear scans.
 */
#region Using
using System;
using System.Collections;

#endregion

namespace QuareTor.Objects.Layout
{
    #region SECTION 1 : 레이아웃 파일 엔트리 리스트 클래스
	public class LayoutFileEntryListAsset : QuareTor.Common.Interface.IAssetObject
    {
        #region SECTION 1 : const 맴버변수
        /// <summary>
        /// Names used by InitFileEntry. Each trailing number is one of the IDs InitFileEntry gives
        /// that name.
        /// </summary>
        private const string BDROM_ROOT							= "ROOT";//0	// ROOT
        private const string BDROM_BDMV							= "BDMV";//1	// ROOT
        private const string BDROM_CERTIFICATES					= "CERTIFICATE";//11	// ROOT
        private const string BDROM_CERTIFICATES_ID				= "id.bdmv";//12	// ROOT/certificates
        private const string BDROM_AACS							= "AACS";//26	// ROOT
        private const string BDROM_DUPLICATE					= "DUPLICATE";//27	// AACS/duplicate/index.bdmv
        private const string BDROM_PLAYLIST						= "PLAYLIST";//4	// BDMV/playlist
        private const string BDROM_CLIPINF						= "CLIPINF";//5	// BDMV/clipinf
        private const string BDROM_STREAM						= "STREAM";//6	// BDMV/stream
        private const string BDROM_AUXDATA						= "AUXDATA";//7	// BDMV/auxdata
        private const string BDROM_META							= "META";//8	// BDMV/meta
        private const string BDROM_BDJO							= "BDJO";//9	// BDMV/BDJO
        private const string BDROM_JAR							= "JAR";//10	// BDMV/JAR
        private const string BDROM_BACKUP						= "BACKUP";//15	// BDMV/BACKUP
		
        private const string BDROM_INDEX_BDMV					= "index.bdmv";//2	// BDMV
        private const string BDROM_MOBJ_BDMV					= "MovieObject.bdmv";//3	// BDMV		

        private const string BDROM_LOCAL_SHARE					= "Share";	// 12.3 ADD
        #endregion
		
        #region SECTION 2 : 프로퍼티
        /// <summary>
        /// Must hold only LayoutFileEntry objects, because the casts and typed foreach loops in
        /// this class throw InvalidCastException on anything else. Replacing the list through the
        /// setter also replaces what every method here searches.
        /// </summary>
        private ArrayList m_layoutFileEntryList; 
        public ArrayList LayoutFileEntryList 
        { 
            get { return m_layoutFileEntryList; } 
            set { m_layoutFileEntryList = value; } 
        }

        public Layout.LayoutFileEntry this[int fileID]
        { 
            get 
            {
                // Returns the first entry whose FileID matches, or null if none does.
                foreach ( Layout.LayoutFileEntry fileEntry in m_layoutFileEntryList)
                {    
                    if ( fileEntry.FileID == fileID)
                    {
                        return fileEntry;
                    }
                }
                return null;
            }
            set 
            {
                // Replaces, in place and at the same position, every entry with that FileID. The
                // new entry's own FileID is not compared with fileID, and nothing is added when no
                // entry matches.
                for ( int i = 0; i < m_layoutFileEntryList.Count; i++)
                {
                    Layout.LayoutFileEntry fileEntry = (Layout.LayoutFileEntry)m_layoutFileEntryList[i];
                    if ( fileEntry.FileID == fileID) 
                    {
                        m_layoutFileEntryList[i] = value;
                    }
                }
            }
        }  


        #region IAssetObject Members
        /// <summary>
        /// Fixed IAssetObject values: ID is 0 and both parent IDs are -1. Their setters discard the
        /// value given.
        /// </summary>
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
                return "Layout_LayoutFileEntryList";
            }
        }
        public QuareTor.Common.ObjectType ObjectType
        {
            get
            {
                return QuareTor.Common.ObjectType.LayoutFileEntryList;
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
        /// <summary>
        /// Starts true and changes only through the setter.
        /// </summary>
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
        #endregion

        #region SECTION 3 : 메서드		
        public LayoutFileEntryListAsset()
        {
            // 레이아웃 파일 엔트리 초기화
            this.m_layoutFileEntryList = new ArrayList();
        }

        /// <summary>
        /// 기본 파일 엔트리 추가 
        /// </summary>
        public void InitFileEntry()
        {			
            // ROOT
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(0, BDROM_ROOT					, BDROM_ROOT , null, true , false, true));
            // Entries are appended, not merged, so InitFileEntry must run only once on a list.
            // Otherwise IDs repeat, and SortedList.Add in ReNewFileID throws on the next
            // AddFileEntry.
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(1, BDROM_BDMV					, null, null, true , false, true));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(11, BDROM_CERTIFICATES			, null, null, true , false, true));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(12, BDROM_CERTIFICATES_ID		, null, null, false , false, true));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(13, BDROM_BACKUP					, null, null, true , false, true));
            // ID 14 reuses the id.bdmv name of ID 12. GetBDFileEntryByName("id.bdmv") returns only
            // ID 12, because CERTIFICATES is not a backup type and stops the search at the first
            // match.
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(14, BDROM_CERTIFICATES_ID		, null, null, false , false, true));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(26, BDROM_AACS					, null, null, true , false, true));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(27, BDROM_DUPLICATE				, null, null, true , false, true));

            // ROOT/BDMV
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(2, BDROM_INDEX_BDMV				, null, null, false , false, true));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(3, BDROM_MOBJ_BDMV				, null, null, false , false, true));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(4, BDROM_PLAYLIST				, null, null, true , false, true));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(5, BDROM_CLIPINF					, null, null, true , false, true));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(6, BDROM_STREAM					, null, null, true , false, true));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(7, BDROM_AUXDATA					, null, null, true , false, true));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(8, BDROM_META					, null, null, true , false, true));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(9, BDROM_BDJO					, null, null, true , false, true));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(10, BDROM_JAR					, null, null, true , false, true));

            // ROOT/BDMV/BACKUP
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(15, BDROM_BACKUP					, null, null, true , false, true));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(16, BDROM_INDEX_BDMV				, null, null, false , false, true));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(17, BDROM_MOBJ_BDMV				, null, null, false , false, true));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(18, BDROM_PLAYLIST				, null, null, true , false, true));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(19, BDROM_CLIPINF				, null, null, true , false, true));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(20, BDROM_BDJO					, null, null, true , false, true));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(21, BDROM_JAR					, null, null, true , false, true));
            
            // ROOT/BDMV/CLIPINF's Shared directory
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(22, ""						, "", null, true , false, false));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(23, ""						,  BDROM_LOCAL_SHARE, null, true , false, false));

            // ROOT/BDMV/BACKUP/CLIPINF's Shared directory
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(24, ""						, "", null, true , false, false));
            this.m_layoutFileEntryList.Add(new LayoutFileEntry(25, ""						,  BDROM_LOCAL_SHARE, null, true , false, false));
        }

        /// <summary>
        /// 파일 엔트리 추가 
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="bindingFileName"></param>
        /// <param name="sourcePath"></param>
        /// <param name="isDir"></param>
        /// <param name="isUser"></param>
        /// <param name="isDisc"></param>
        /// <returns></returns>
        public Layout.LayoutFileEntry AddFileEntry(string fileName, string bindingFileName, string sourcePath, bool isDir, bool isUser, bool isDisc)
        {
            // A -1 from ReNewFileID means no ID fits, so no entry is created.
            int fileID = this.ReNewFileID(fileName, isUser);
            if(-1 == fileID)
            {
                return null;
            }
            Layout.LayoutFileEntry layoutFileEntry = new LayoutFileEntry(fileID, fileName, bindingFileName, sourcePath, isDir, isUser, isDisc);
            // New entries go at the end, so list order is insertion order, not ID order.
            this.m_layoutFileEntryList.Add(layoutFileEntry);
            return layoutFileEntry;
        }

        /// <summary>
        /// 파일 엔트리 삭제
        /// </summary>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public int RemoveFileEntryByID(int fileID)
        {
            // Removes only the first entry with that ID and returns the new count, or -1 when no
            // entry has that ID.
            int iCnt = this.m_layoutFileEntryList.Count;			

            int idx = 0;			
            for(idx=0; idx<iCnt; idx++)
            {
                LayoutFileEntry	entry = (LayoutFileEntry)this.m_layoutFileEntryList[idx]; 
                
                if( entry.FileID == fileID)
                {
                    this.m_layoutFileEntryList.RemoveAt(idx);
                    break;
                }
            }
            // After the break, idx still points at the match; with no match the loop leaves idx
            // equal to iCnt. This test relies on that to tell the two cases apart.
            if( idx < iCnt )
            {
                return this.m_layoutFileEntryList.Count;
            }
            return -1;
        }

        /// <summary>
        /// Collects non-user, non-directory entries whose FileName equals fileName exactly, case
        /// included. The search continues only while each match is a backup type. After init,
        /// "index.bdmv" yields IDs 2 and 16, while "id.bdmv" stops at ID 12.
        /// </summary>
        public ArrayList GetBDFileEntryByName(string fileName)
        {
            ArrayList bdFileEntryList = new ArrayList();
            // Index 파일 엔트리 찾기
            foreach ( LayoutFileEntry fileEntry in this.m_layoutFileEntryList)
            {
                if( fileName == fileEntry.FileName && 
                    false == fileEntry.IsUser &&
                    false == fileEntry.IsDir )
                {
                    bdFileEntryList.Add(fileEntry);
                    if(false == this.IsBackUpFile(fileEntry))
                    {
                        break;
                    }
                }
            }
            return bdFileEntryList;
        }

        /// <summary>
        /// Returns an ID for a new entry, or -1 when the fixed mapping for index.bdmv or
        /// MovieObject.bdmv fails. Every other name gets the lowest free ID found by the scan
        /// below.
        /// </summary>
        private int ReNewFileID(string fileName, bool isUser)
        {
            int iCnt = this.m_layoutFileEntryList.Count;
			
            int newFileID = 0;

            // 사용자 엔트리의 의미가 있는 Index.bdmv (defect 896 참조) 
            if ( (fileName == BDROM_INDEX_BDMV) || // [Index.bdmv]
                (fileName == BDROM_MOBJ_BDMV) )  // [MovieObject.bdmv]
            {
                // A user entry with one of these names skips the fixed mapping and takes a free ID
                // like any other entry.
                if (false == isUser)
                {
                    ArrayList bdFileEntryList = this.GetBDFileEntryByName(fileName);
                    // Exactly one existing non-user copy is required: ID 2 makes the new entry 16,
                    // and ID 3 makes it 17. No copy, two copies (such as 2 and 16 after init), or
                    // one copy with another ID gives -1.
                    if ( 1 == bdFileEntryList.Count )
                    {
                        if ( 2 == ((LayoutFileEntry)bdFileEntryList[0]).FileID )
                        {
                            newFileID = 16;
                        }
                        else if ( 3 == ((LayoutFileEntry)bdFileEntryList[0]).FileID )
                        {
                            newFileID = 17;
                        }
                        else
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }
                    return newFileID;
                }
            }

            // FileIDs are added as SortedList keys only so ContainsKey can test them. A FileID
            // present twice makes Add throw ArgumentException.
            SortedList	sl = new SortedList( );

            //Sorted List에 FileID로 정렬하기위해 첫 엔트리 가장 큰 값으로 지정해 준다
            int iMaxNum = 0;
			
            for(int idx=0 ; idx < iCnt; idx++)
            {
                LayoutFileEntry layoutFileEntry = (LayoutFileEntry)this.m_layoutFileEntryList[idx];
                sl.Add(layoutFileEntry.FileID, null);
                //FileID가 가장 큰 것을 찾는 부분
                if( iMaxNum < layoutFileEntry.FileID )
                {
                    iMaxNum = layoutFileEntry.FileID;
                }
            }
			
            // Looks from 0 up to the largest ID for the first gap, skipping 16 and 17. Example:
            // with IDs 0 to 27 and 5 removed, the result is 5.
            int freeID = 0;
            for(; freeID<=iMaxNum; freeID++)
            {
                if ( false == sl.ContainsKey(freeID) &&
                    16 != freeID &&
                    17 != freeID)  // 아무것도 사용하지 않는 것으로 16, 17 사용
                {    
                    newFileID = freeID;
                    break;
                }
            }
            // newFileID is still 0 when no gap was found, so it takes freeID, one past the largest
            // ID; with IDs 0 to 27 that is 28. If only IDs 0 to 15 exist, this gives 16. A gap at
            // 0 also ends here with freeID 0, which gives the same result.
            if(newFileID == 0)
            {
                newFileID = freeID;
            }
            return newFileID;
        }

        /// <summary>
        /// The backup types are PLAYLIST, CLIPINF, INDEX, MOVIEOBJECT, BDJO, JAR and AACS. Every
        /// other type, including CERTIFICATES and M2TS, is not. Each FileType read recomputes the
        /// type from the entry's name.
        /// </summary>
        private bool IsBackUpFile(LayoutFileEntry fileEntry)
        {
            bool isBackUp = false;
            if( BDROM_FILETYPE.PLAYLIST == fileEntry.FileType ||
                BDROM_FILETYPE.CLIPINF == fileEntry.FileType ||
                BDROM_FILETYPE.INDEX == fileEntry.FileType ||
                BDROM_FILETYPE.MOVIEOBJECT == fileEntry.FileType ||
                BDROM_FILETYPE.BDJO == fileEntry.FileType ||
                BDROM_FILETYPE.JAR == fileEntry.FileType ||
                BDROM_FILETYPE.AACS == fileEntry.FileType)
            {
                isBackUp = true;
            }
            return isBackUp;
        }
        #endregion
    }
    #endregion    
}
