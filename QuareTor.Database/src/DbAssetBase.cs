/*
 * Holds the state shared by file-backed assets: a path, a size, a time string, an encode type and
 * an AUMap choice, on top of the identity fields of the data object base. Values that need an
 * unset state are paired with a flag that their setter raises, so callers test the matching
 * Is...Flg method before trusting the getter. The public wrappers expose members that the base
 * class keeps protected.
 */
namespace QuareTor.Database
{
	public abstract class DbAssetBase : DbDataObjectBase
	{
		protected string m_filePath;
		protected long m_fileSize;
		protected string m_fileTime;
		protected DbEncodeType m_dbEncodeType;
		protected bool m_isCreateAUMap;
		protected bool m_isCreateAUMapFlag;
		protected bool m_fileSizeFlg = false;

		public	DbAssetBase(byte dataObjectType, DbEncodeType dbEncodeType) : base(dataObjectType)
		{
			this.m_filePath=null;
			this.m_fileTime=null;

			this.m_isCreateAUMapFlag=false;

			this.m_dbEncodeType = dbEncodeType;
		}
		
		/// <summary>
		/// Accepts null or a path of at most 512 characters and returns true. A 513-character path
		/// returns false and leaves the earlier path in place.
		/// </summary>
		public bool SetFilePath(string filePath)
		{
			bool f = false;
			if(filePath == null){
				this.m_filePath = null;
				f = true;
			} else if(filePath.Length <= 512){
				this.m_filePath = filePath;
				f = true;
			}
			return f;
		}
		
		public string GetFilePath()
		{
			return this.m_filePath;
		}
		
		public void SetIsVirtual(bool isVirtual)
		{
			base.SetIsVirtual(isVirtual);
		}
		
		public bool GetIsVirtual()
		{
			return base.GetIsVirtual();
		}
		
		public bool IsIsVirtualFlg()
		{
			return base.IsIsVirtualFlg();
		}
		
		/// <summary>
		/// There is no range check. SetFileSize(0) raises the flag like any other value, so a size
		/// of 0 can still be told apart from one never set.
		/// </summary>
		public void SetFileSize(long fileSize)
		{
			this.m_fileSize = fileSize;
			this.m_fileSizeFlg = true;
		}
		
		public long GetFileSize()
		{
			return this.m_fileSize;
		}
		
		public bool IsFileSizeFlg()
		{
			return this.m_fileSizeFlg;
		}
		
		public void SetFileTime(string fileTime)
		{
			this.m_fileTime = fileTime;
		}
		
		public string GetFileTime()
		{
			return this.m_fileTime;
		}
		
		public void SetParentFolderId(long parentFolderId)
		{	
			base.SetParentFolderId(parentFolderId);
		}
		
		public DbEncodeType GetDbEncodeType()
		{
			return this.m_dbEncodeType;
		}

		public void SetIsCreateAUMap(bool isCreateAUMap)
		{
			this.m_isCreateAUMap = isCreateAUMap;
			this.m_isCreateAUMapFlag = true;
		}

		public bool GetIsCreateAUMap()
		{
			return this.m_isCreateAUMap;
		}

		public bool IsIsCreateAUMapFlg()
		{
			return this.m_isCreateAUMapFlag;
		}
	}
}
