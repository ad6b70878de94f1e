/*
 * Holds the output file paths and completed-file records that DbMuxInfo carries. FsOutputFiles
 * keeps six path strings, for layer 0 and layer 1 FS images, layer 0 and layer 1 MDCFS images, a
 * PIC info mux file and a file address map file, each null until set. CompletedFiles gathers
 * MuxFileInfo entries in an ArrayList, and each MuxFileInfo carries a type code and a use code
 * with presence flags, a path limited to 512 characters and a creation string.
 */
using System;
using System.Collections;

namespace QuareTor.Database
{
    public class FsOutputFiles
    {
        #region 宣言

        protected string fsImageLayer0File;
        protected string fsImageLayer1File;
        protected string mDCFSImageLayer0File;
        protected string mDCFSImageLayer1File;
        protected string picInfoMuxFile;
        protected string fileAddrMapFile;

        #endregion
        #region コンストラクタ
        public FsOutputFiles()
        {
            // Every path starts null; unlike MuxFileInfo.SetFilePath, these setters apply no
            // validation or length limit.
            this.fsImageLayer0File = null;
            this.fsImageLayer1File = null;
            this.mDCFSImageLayer0File = null;
            this.mDCFSImageLayer1File = null;
            this.picInfoMuxFile = null;
            this.fileAddrMapFile = null;
        }
        #endregion

        #region メソッド

        public void SetFsImageLayer0File(string fsImageLayer0File)
        {
            this.fsImageLayer0File = fsImageLayer0File;
        }
        public string GetFsImageLayer0File()
        {
            return this.fsImageLayer0File;
        }

        public void SetFsImageLayer1File(string fsImageLayer1File)
        {
            this.fsImageLayer1File = fsImageLayer1File;
        }
        public string GetFsImageLayer1File()
        {
            return this.fsImageLayer1File;
        }

        public void SetMDCFSImageLayer0File(string mDCFSImageLayer0File)
        {
            this.mDCFSImageLayer0File = mDCFSImageLayer0File;
        }
        public string GetMDCFSImageLayer0File()
        {
            return this.mDCFSImageLayer0File;
        }

        public void SetMDCFSImageLayer1File(string mDCFSImageLayer1File)
        {
            this.mDCFSImageLayer1File = mDCFSImageLayer1File;
        }
        public string GetMDCFSImageLayer1File()
        {
            return this.mDCFSImageLayer1File;
        }

        public void SetPicInfoMuxFile(string picInfoMuxFile)
        {
            this.picInfoMuxFile = picInfoMuxFile;
        }
        public string GetPicInfoMuxFile()
        {
            return this.picInfoMuxFile;
        }

        public void SetFileAddrMapFile(string fileAddrMapFile)
        {
            this.fileAddrMapFile = fileAddrMapFile;
        }
        public string GetFileAddrMapFile()
        {
            return this.fileAddrMapFile;
        }
        #endregion
    }

    public class CompletedFiles
    {
        #region 宣言

        /// <summary>
        /// An untyped ArrayList: AddFileInfo appends only MuxFileInfo, but SetFileInfoList can
        /// install a list holding any objects, so readers cast each entry.
        /// </summary>
        protected ArrayList m_fileInfoList;
        #endregion
        #region コンストラクタ

        public CompletedFiles()
        {
            // Created empty so that AddFileInfo works on a new object without a prior
            // SetFileInfoList call.
            this.m_fileInfoList = new ArrayList();
        }
        #endregion

        #region メソッド

        public void AddFileInfo(MuxFileInfo muxFileInfo)
        {
            // Appends in call order; duplicates are kept, so the same MuxFileInfo can appear
            // twice.
            m_fileInfoList.Add(muxFileInfo);
        }
        public void SetFileInfoList(ArrayList fileInfoList)
        {
            // Replaces the whole list by reference, dropping entries added earlier; passing null
            // makes later AddFileInfo calls throw NullReferenceException.
            this.m_fileInfoList = fileInfoList;
        }
        public ArrayList GetFileInfoList()
        {
            // Returns the live list, so additions made through it show up here too.
            return m_fileInfoList;
        }
        #endregion
    }

    public class MuxFileInfo
    {
        #region 宣言

        protected Int32 type;
        protected Int32 fileUse;
        protected string filePath;
        protected string dataOfCreate;

        protected bool typeFlg;
        protected bool fileUseFlg;
        #endregion
        #region コンストラクタ

        /// <summary>
        /// type and fileUse are not set here and start at 0; their flags tell whether 0 was given
        /// or is only the default.
        /// </summary>
        public MuxFileInfo()
        {
            this.filePath = null;
            this.dataOfCreate = null;
            typeFlg = false;
            fileUseFlg = false;
        }
        #endregion

        #region メソッド

        public void SetFileType(Int32 type)
        {
            this.type = type;
            typeFlg = true;
        }
        public Int32 GetFileType()
        {
            return this.type;
        }
        public bool IsFileTypeFlg()
        {
            return typeFlg;
        }

        public void SetFileUse(Int32 fileUse)
        {
            this.fileUse = fileUse;
            fileUseFlg = true;
        }
        public Int32 GetFileUse()
        {
            return this.fileUse;
        }
        public bool IsFileUseFlg()
        {
            return this.fileUseFlg;
        }

        public bool SetFilePath(string filePath)
        {
            bool f = false;

            if (filePath == null)
            {
                this.filePath = null;
                f = true;
            }
            else
            {
                // Length is counted in UTF-16 chars: 512 is stored and returns true, while 513
                // returns false and keeps the previous path. Null always succeeds and clears the
                // path.
                if (filePath.Length <= 512)
                {
                    this.filePath = filePath;
                    f = true;
                }
            }

            return f;
        }
        public string GetFilePath()
        {
            return this.filePath;
        }

        public void SetDataOfCreate(string dataOfCreate)
        {
            // Stored as plain text, with no format check.
            this.dataOfCreate = dataOfCreate;
        }
        public string GetDataOfCreate()
        {
            return this.dataOfCreate;
        }
        #endregion
    }
}
