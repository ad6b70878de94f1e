/*
 * Holds the identity and file metadata shared by assets: ID, name, object and coding type, file
 * path, parent IDs, and the last write time and size read from disk on request. The constructors
 * set the identity fields, and most properties are plain get/set. The exception is IsVirtual,
 * which also clears the AU map flag. SetLastWriteTime and SetFileSize fill the cached metadata
 * from the file system and report failure as false instead of throwing. FindNamedChild lets
 * derived classes look up a child by name in an untyped list.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Objects.Project;

namespace QuareTor.Objects.Asset
{
    [Serializable]
    abstract public class AbstractAsset : IAssetObject
    {
        protected bool m_isVirtualAsset = false;
        /// <summary>
        /// Stays -1 unless the parameterized constructor or the ID setter assigns it, which lets
        /// callers tell an unassigned asset apart.
        /// </summary>
        protected long m_ID = -1;

        protected string m_name;
        protected ObjectType m_objectType = ObjectType.Unknown;

        protected string m_filePath;

        protected CodingType m_codingType = CodingType.Unknown;

        /// <summary>
        /// Both parent IDs start at -1 and are set only through their properties; no constructor
        /// touches them.
        /// </summary>
        protected long m_parentFolderID = -1;
        protected long m_parentObjectID = -1;

        protected DateTime m_lastwritetime;  // ファイルの最終更新日時
        protected long m_filesize;           // ファイルサイズ

        /// <summary>
        /// Set to false by the parameterized constructor, and reset by the IsVirtual setter on any
        /// assignment, even one that keeps the same value.
        /// </summary>
        protected bool m_isCreatedAUMap;     // AUマップファイルの作成フラグ

        public AbstractAsset()
        {
        }

        //ハッシュ値 ソースファイルパス、ソース名、コーディング、仮想可否
        public AbstractAsset(long id, string name, CodingType codingType, bool isVirtualAsset, string filePath)
        {
            m_ID = id;
            m_name = name;
            m_filePath = filePath;
            m_isVirtualAsset = isVirtualAsset;
            m_codingType = codingType;
            m_isCreatedAUMap = false;
        }

        #region Properties

        public CodingType CodingType
        {
            get
            {
                return m_codingType;
            }
            set
            {
                m_codingType = value;
            }
        }

        public bool IsVirtual
        {
            get
            {
                return m_isVirtualAsset;
            }
            set
            {	
                // Changing virtual status invalidates any AU map built before, so the flag is
                // cleared and the map has to be recreated.
                m_isVirtualAsset = value;
                m_isCreatedAUMap = false;
            }
        }

        public string FilePath
        {
            get
            {
                return m_filePath;
            }
            set
            {
                m_filePath = value;
            }
        }

        public long ID
        {
            get
            {
                return m_ID;
            }
            set
            {	
                m_ID = value;
            }
        }

        public long ParentObjectID
        {
            get
            {
                return m_parentObjectID;
            }
            set
            {
                m_parentObjectID = value;
            }
        }

        /// <summary>
        /// Scans the list in order and returns the first item whose Name matches exactly by ordinal
        /// string equality. It returns null for a null list or when nothing matches. The foreach
        /// casts each item to IAssetObject, so an item of another type throws InvalidCastException.
        /// </summary>
        protected IAssetObject FindNamedChild(ArrayList childList, string strName)
        {
            if (childList == null)
                return null;

            foreach (IAssetObject assetInfo in childList )
            {
                if(assetInfo.Name == strName)
                {
                    return assetInfo;
                }
            }

            return null;
        }

        public long ParentFolderID
        {
            get
            {
                return m_parentFolderID;
            }
            set
            {
                m_parentFolderID = value;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        public ObjectType ObjectType
        {
            get
            {
                return m_objectType;
            }
            set
            {
                m_objectType = value;
            }
        }

        #endregion

        /// <summary>
        /// The base version returns Success without reading anything, and the parameter is ignored;
        /// subclasses override it to do the real read.
        /// </summary>
        public virtual AuthAppResult ReadFile( string FilePath )
        {
            return new AuthAppResult( AuthAppResultCode.Success );
        }

        public DateTime LastWriteTime
        {
            get
            {
                return this.m_lastwritetime;
            }
            set
            {
                this.m_lastwritetime = value;
            }
        }

        public long FileSize
        {
            get
            {
                return this.m_filesize;
            }
            set
            {
                this.m_filesize = value;
            }
        }

        /// <summary>
        /// Returns false for a null path or when the lookup throws, for example on an invalid path,
        /// and the stored time is then left unchanged. For a path that does not exist,
        /// File.GetLastWriteTime returns a fixed placeholder time rather than throwing, so this
        /// still returns true.
        /// </summary>
        public bool SetLastWriteTime(string filepath)
        {
            if (filepath == null)
            {
                return false;
            }
            else
            {
                try
                {
                    this.m_lastwritetime = System.IO.File.GetLastWriteTime(filepath);
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// FileInfo.Length throws FileNotFoundException for a missing file; the catch turns that
        /// into false and keeps the previous m_filesize.
        /// </summary>
        public bool SetFileSize(string filepath)
        {
            if (filepath == null)
            {
                return false;
            }
            else
            {
                try
                {
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(filepath);
                    this.m_filesize = fileInfo.Length;
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        public bool IsCreatedAUMap
        {
            get
            {
                return m_isCreatedAUMap;
            }
            set
            {
                m_isCreatedAUMap = value;
            }
        }
    }
}
