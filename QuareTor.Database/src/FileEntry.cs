/*
 * Keeps a list of FileEntry records, each describing one file or directory by name, source path,
 * numeric id and binding unit name, plus directory, user and disc markers. Flag fields record
 * which of these values have been set. The string setters cap length at 512 characters and report
 * a rejection through their return value instead of throwing.
 */
namespace QuareTor.Database
{
    using System.Collections;
    using System.Security.Cryptography;
    
	
	public class FileEntryList : DbLayoutObjectBase
	{
		protected ArrayList fileEntryList;
		protected bool fileEntryListFlg;
		public FileEntryList()
		{
			fileEntryList = new ArrayList();
			fileEntryListFlg = false;
		}
		public void SetFileEntryList(FileEntry fileEntry)
		{
			fileEntryList.Add(fileEntry);
			fileEntryListFlg = true;
		}
		public ArrayList GetFileEntryList()
		{
			return fileEntryList;
		}
		public bool IsFileEntryListFlg()
		{
			return fileEntryListFlg;
		}
		/// <summary>
		/// Replaces the whole list and marks it as set even when the new list is empty; the
		/// caller's ArrayList is kept by reference, so later changes to it show here.
		/// </summary>
		public void UpdateFileEntryList(ArrayList fileEntryList)
        {
            this.fileEntryList = fileEntryList;
            this.fileEntryListFlg = true ;
        }
	}
	public class FileEntry
	{
		protected string filename;
		protected string sourcepath;
		protected uint fileId;   
		protected string bindingUnitName;
		protected bool isDir;
		protected bool isUser;
        protected bool isDisc;
        protected bool isDiscFlg;
        protected bool isDirFlg;
		protected bool isUserFlg;
		protected bool fileIdFlg;
		public FileEntry()
		{
			filename = null;
			sourcepath = null;
			isDirFlg = false;
			isUserFlg = false;
			fileIdFlg = false;
		}

		/// <summary>
		/// Null is accepted and clears the name. A 512-character name is stored, but 513 or more
		/// returns false and leaves the previous name in place.
		/// </summary>
		public bool SetFilename(string filename)
		{
			bool ret = false;

			if(filename == null)
			{
				this.filename = null;
				ret = true ;
			}
			else if(filename.Length <= 512)
			{
				this.filename = filename;
				ret = true ;
			}

			return ret;
		}
		public string GetFilename()
		{
			return filename;
		}
		/// <summary>
		/// Same rule as SetFilename: null or up to 512 characters is stored, and anything longer is
		/// refused with the old path kept.
		/// </summary>
		public bool SetSourcepath(string sourcepath)
		{
			bool ret = false;

			if(sourcepath == null)
			{
				this.sourcepath = null;
				ret = true;
			}
			else if(sourcepath.Length <= 512)
			{
				this.sourcepath = sourcepath;
				ret = true;
			}
			return ret;
		}
		public string GetSourcepath()
		{
			return sourcepath;
		}
		public void SetIsDir(bool isDir)
		{
			this.isDir = isDir;
			isDirFlg = true;
		}
		public bool GetIsDir()
		{
			return isDir;
		}
		public bool IsIsDirFlg()
		{
			return isDirFlg;
		}
		public void SetIsUser(bool isUser)
		{
			this.isUser = isUser;
			isUserFlg = true;
		}
		public bool GetIsUser()
		{
			return isUser;
		}
		public bool IsIsUserFlg()
		{
			return isUserFlg;
		}
		public void SetFileId(uint fileId)
		{
			this.fileId = fileId;
			fileIdFlg = true;
		}
		public uint GetFileId()
		{
			return fileId;
		}
		public bool IsfileIdFlg()
		{
			return fileIdFlg;
		}
		/// <summary>
		/// Like the filename and source path, this value has no flag, so a null result cannot tell
		/// an unset name from one cleared with null.
		/// </summary>
		public bool SetBindingUnitName(string bindingUnitName)
		{
			bool ret = false;

			if(bindingUnitName == null)
			{
				this.bindingUnitName = null;
				ret = true ;
			}
			else if(bindingUnitName.Length <= 512)
			{
				this.bindingUnitName = bindingUnitName;
				ret = true ;
			}
			return ret;
		}
		public string GetBindingUnitName()
		{
			return bindingUnitName;
		}
        public void SetIsDisc(bool isDisc)
        {
            this.isDisc = isDisc;
            this.isDiscFlg = true ;
        }
        public bool GetIsDisc()
        {
            return isDisc;
        }
        public bool IsIsDiscFlg()
        {
            return isDiscFlg;
        }
	}
}
