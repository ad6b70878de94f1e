/*
 * Describes one entry of a disc layout: a file or directory with a numeric ID, a logical name, a
 * binding name, a source path, a size and three flags. The constructor fixes the ID, name, source
 * path and directory flag. The binding name, size, user flag and disc flag can change later.
 * FileType and TitleName are computed from the name and flags on every read, so they always follow
 * the entry's current state.
 */
#region Using
using System;
using System.IO;
using System.ComponentModel;
#endregion


namespace QuareTor.Objects.Layout
{
    #region SECTION 1 : 레이아웃 파일 엔트리 클래스
    /// <summary>
    /// ExpandableObjectConverter lets a property grid show the entry's properties as expandable
    /// children.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class LayoutFileEntry
    {
        #region SECTION 1 : 맴버변수
        /// <summary>
        /// Stays -1 only if the constructor is given -1. LayoutFileEntryListAsset finds, replaces
        /// and removes entries by this value.
        /// </summary>
        private int m_fileID = -1;				// bind와 관련된 파일 아이디
        private string m_fileName = null;		// 논리파일 이름
        private string m_bindingFileName = null;	// 콘텐츠 = [Path]+[Filename]+[Extension]
        private string m_sourcePath = null;		// 원본파일 path
        /// <summary>
        /// The constructor does not set it, so a new entry has size 0 until FileSize is assigned.
        /// </summary>
        private UInt64 m_fileSize = 0L;		// 원본파일 size
        private bool m_isDir = false;		// 디렉토리 여부
        private bool m_isUser = false;		// User 관리 여부
        private bool m_isDisc = false;
        #endregion

        #region SECTION 2 : 프로퍼티

        public int FileID	// 파일 아이디
        {
            get { return m_fileID; }
        }
        public string FileName	// 파일 이름
        {
            get { return m_fileName; }
        }
        public string BindingFileName // 파일의 경로와 이름
        {
            get { return m_bindingFileName; }
            set { m_bindingFileName = value; }
        }
        public UInt64 FileSize	// 파일사이지 (Byte단위)
        {
            get { return m_fileSize; }
            set { m_fileSize = value; }
        }
        public string SourcePath // 원본파일의 경로와 이름
        {
            get { return m_sourcePath; }
        }
        public bool IsDir // 디렉토리 여부 
        {
            get { return m_isDir; }
        }
        public bool IsUser // User 관리 여부(Mode)
        {
            get { return m_isUser; }
            set { m_isUser = value; }
        }
        public bool IsDisc
        {
            get { return m_isDisc; }
            set { m_isDisc = value; }
        }
        #endregion
        #region SECTION 2 : READ ONLY 프로퍼티

        /// <summary>
        /// Checks are made in this order: a directory is UNKNOWN, then a user entry is USER, and
        /// otherwise the lower-cased text after the last dot picks the type. For bdmv and xml
        /// extensions, the whole lower-cased name also counts.
        /// </summary>
        public BDROM_FILETYPE FileType
        {
            get
            {
                BDROM_FILETYPE bdFileType = BDROM_FILETYPE.UNKNOWN;		// 파일타입 디폴트는 알려지지 않음
                //ipecial file type
                if (this.IsDir) // 디렉토리 일 경우
                {
                    return bdFileType;  
                }
                // A user entry is USER whatever its extension, so a user-flagged "00001.m2ts" is
                // USER, not M2TS.
                if (this.m_isUser) //  m_isUser 는 모드에 따라 USER 관리의 대상이 된다.
                {
                    bdFileType = BDROM_FILETYPE.USER;
                    return bdFileType;  
                }
                
                //normal file type
                int iPos = m_fileName.LastIndexOf("."); // 확장자를 가르키는 위치 획득 
                // A name with no dot gives UNKNOWN. m_fileName must not be null here, or
                // LastIndexOf throws. Directory entries with empty names never get this far
                // because of the first check.
                if ((0 > iPos) || (m_fileName.Length <= iPos)) // 문자열 length 보다 넘어 설 경우
                {
                    return bdFileType;  
                }
                // Example: in "00001.mpls" the dot is at index 5, so the extension is read from
                // index 6 and is "mpls". In "foo." the extension is empty, matches no case and
                // leaves UNKNOWN.
                iPos++;		// extension의 시작은 "."(dot)의 다음부터
                string strExt = m_fileName.Substring(iPos).ToLower( ); // 확장자 추출
                //to be serched name
                string strLower = m_fileName.ToLower( );
                // Case is ignored for both the extension and the full name: "INDEX.BDMV" lowers to
                // "index.bdmv" and yields INDEX.
                switch(strExt)
                {
                     // 확장자에 따라 가능한 네임에따른 파일타입 지정 
                    case "bdmv":
                        if(strLower == "index.bdmv")
                        {									
                            bdFileType = BDROM_FILETYPE.INDEX;
                            break;
                        }
                        if(strLower == "movieobject.bdmv")
                        {									
                            bdFileType = BDROM_FILETYPE.MOVIEOBJECT;
                            break;
                        }
                        if(strLower == "sound.bdmv")
                        {									
                            bdFileType = BDROM_FILETYPE.SOUND;
                            break;
                        }
                        if(strLower == "id.bdmv")
                        {									
                            bdFileType = BDROM_FILETYPE.CERTIFICATES;
                            break;
                        }
                        // A .bdmv name other than the four listed, such as "other.bdmv", keeps
                        // UNKNOWN.
                        break;
                    case "mpls":
                        bdFileType = BDROM_FILETYPE.PLAYLIST;
                        break;
                    case "clpi":
                        bdFileType = BDROM_FILETYPE.CLIPINF;
                        break;
                    case "m2ts":
                        bdFileType = BDROM_FILETYPE.M2TS;
                        break;
                    case "otf":
                        bdFileType = BDROM_FILETYPE.FONT;
                        break;
                    case "xml":
                        // Only the exact name mcmf.xml, in any case, counts as AACS. Every other
                        // .xml name is META.
                        if(strLower == "mcmf.xml")
                        {
                            bdFileType = BDROM_FILETYPE.AACS;
                            break;
                        }
                        bdFileType = BDROM_FILETYPE.META;
                        break;
                    case "bdjo":
                        bdFileType = BDROM_FILETYPE.BDJO;
                        break;
                    case "jar":
                        bdFileType = BDROM_FILETYPE.JAR;
                        break;
                    case "crt":
                        bdFileType = BDROM_FILETYPE.CERTIFICATES;
                        break;
                    case "cer":
                    case "lst":
                    case "tbl":
                    case "inf":
                    case "cci":
                        bdFileType = BDROM_FILETYPE.AACS;
                        break;
                }
                return bdFileType;
            }
        }

        /// <summary>
        /// Cuts at the last dot: "00001.mpls" gives "00001", "a.b.c" gives "a.b", and ".x" gives an
        /// empty string. A name without a dot is returned whole.
        /// </summary>
        public string TitleName
        {
            get
            {
                int iPos = this.m_fileName.LastIndexOf(".");
                if(0 > iPos)
                {
                    return this.m_fileName;
                }
                return this.m_fileName.Substring(0, iPos);
            }
        }
        #endregion

        #region SECTION 3 : 메서드		
        /// <summary>
        /// Stores every argument as given, with no checks, so the caller must choose a fileID that
        /// is unique within the list that will hold the entry.
        /// </summary>
        public LayoutFileEntry(int	fileID, string fileName, string bindingFileName, string sourcePath, bool isDir, bool isUser, bool isDisc)
        {
            this.m_fileID = fileID;
            this.m_fileName = fileName;
            this.m_bindingFileName = bindingFileName;
            this.m_sourcePath = sourcePath;
            this.m_isDir = isDir;
            this.m_isUser = isUser;
            this.m_isDisc = isDisc;
        }
        #endregion
    }
    #endregion    
}
