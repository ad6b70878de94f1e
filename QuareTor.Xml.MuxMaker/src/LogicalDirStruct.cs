using System.IO;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using QuareTor.Xml;

namespace QuareTor.Xml.MuxMaker
{
	/// <summary>
	/// LogicalDirStruct構造体クラス			
	/// </summary>
	public class LogicalDirStruct
	{
		/// <summary>
		/// Directories are kept in the order they are added, and the same Directory may be added
		/// more than once.
		/// </summary>
		protected ArrayList directory;				//	Directory構造体格納配列

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LogicalDirStruct()
		{
			directory = new ArrayList();
		}
		
		/// <summary>
		/// Despite the Set name, this appends to the list and never replaces it; there is no way to
		/// remove an entry here.
		/// </summary>
		public void SetDirectory( Directory directory )
		{
			this.directory.Add(directory);
		}

		/// <summary>
		/// Returns the live list, not a copy, so callers that change it change this object.
		/// </summary>
		public ArrayList GetDirectory()
		{
			return directory;
		}

	}

	/// <summary>
	/// Directory構造体クラス
	/// </summary>
	public class Directory
	{
		protected ArrayList fileEntry;				//	fileEntry構造体格納配列
		protected uint fileId;						//	ファイル識別子
		/// <summary>
		/// fileId is a uint and defaults to 0, so this flag is what shows whether an identifier was
		/// given; 0 is also a valid value once the flag is set.
		/// </summary>
		protected bool fileIdFlg;					//	ファイル識別子存在フラグ
		
		//	コンストラクタ
		public Directory()
		{
			fileEntry = new ArrayList();
			fileIdFlg = false;							//	ファイル識別子存在フラグ
		}
		/// <summary>
		/// Appends rather than replaces, so calling it twice with the same entry stores that entry
		/// twice.
		/// </summary>
		public void SetFileEntry( FileEntry fileEntry )
		{
			this.fileEntry.Add(fileEntry);
		}
		/// <summary>
		/// Returns the live list, so changes by callers are seen by this Directory.
		/// </summary>
		public ArrayList GetFileEntry()				// Directory.fileEntry 取得
		{
			return fileEntry;
		}
		public void SetFileId(uint fileId)
		{
			this.fileId = fileId;
			fileIdFlg = true;							//	ファイル識別子存在フラグ
		}
		public uint GetFileId()						// Directory.fileId 取得
		{
			return fileId;
		}
		public bool IsFileIdFlg()						// Directory.fileId 存在フラグ取得
		{
			return(fileIdFlg);
		}

	}

	/// <summary>
	/// fileEntry構造体クラス
	/// </summary>
	public class FileEntry
	{
		protected string fileName;						//	ファイル名
		protected string sourcePath;					//	自機記憶媒体のファイルパス
		/// <summary>
		/// isDir defaults to false, and isDirFlg tells "not a directory" apart from "not given".
		/// </summary>
		protected bool isDir;							//	ディレクトリ対象かどうか
		protected uint fileId;							//	ファイル識別子
		protected bool isDirFlg;						//	ディレクトリ対象かどうか存在フラグ
		protected bool fileIdFlg;						//	ファイル識別子存在フラグ
		protected string tsIntermediatefileDir;				//	TS中間ファイル作業ディレクトリ
		/// <summary>
		/// Attributes and mask are plain uints whose default 0 looks like a given value, so the
		/// matching Flg fields must be checked first.
		/// </summary>
		protected uint m_fileAttributes;				//	ファイル属性  
		protected uint m_mask;							//	マスク		
		protected bool m_fileAttributesFlg;				//	ファイル属性 存在フラグ 
		protected bool m_maskFlg;						//	マスク 存在フラグ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FileEntry()
		{
			fileName				= null;
			sourcePath				= null;
			isDirFlg				= false;			//	ディレクトリ対象かどうか存在フラグ
			fileIdFlg				= false;			//	ファイル識別子存在フラグ
			tsIntermediatefileDir	= null;
			m_fileAttributesFlg		= false;			//	ファイル属性 存在フラグ 
			m_maskFlg				= false;			//	マスク 存在フラグ
		}

		/// <summary>
		/// fileEntry.fileName設定
		/// </summary>
		/// <param name="fileName">fileEntry.fileName</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetFileName( string fileName )
		{
			if (fileName != null)
			{
				// File name, source path and working directory all share the 512-character upper
				// limit. Null or empty is accepted and only longer strings are refused.
				if (fileName.Length > 512)
				{
					return false;
				}
			}
			this.fileName = fileName;
			return true;
		}
		/// <summary>
		/// fileEntry.fileName取得
		/// </summary>
		/// <returns>fileEntry.fileName</returns>
		public string GetFileName()					// fileEntry.fileName 取得
		{
			return fileName;
		}
		/// <summary>
		/// fileEntry.sourcePath設定
		/// </summary>
		/// <param name="sourcePath">fileEntry.sourcePath</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetSourcePath( string sourcePath )
		{
			if (sourcePath != null)
			{
				if (sourcePath.Length > 512)
				{
					return false;
				}
			}
			this.sourcePath = sourcePath;
			return true;
		}
		/// <summary>
		/// fileEntry.sourcePath取得
		/// </summary>
		/// <returns>自機記憶媒体のファイルパス</returns>
		public string GetSourcePath()					// fileEntry.sourcePath 取得
		{
			return sourcePath;
		}
		/// <summary>
		/// fileEntry.isDir設定
		/// </summary>
		/// <param name="isDir">fileEntry.isDir フラグ</param>
		public void SetIsDir(bool isDir)
		{
			this.isDir = isDir;
			// The flag is set whether true or false is passed, so it records that the value was
			// given, not what it is.
			isDirFlg = true;							//	ディレクトリ対象かどうか存在フラグ
		}
		/// <summary>
		/// fileEntry.isDir取得
		/// </summary>
		/// <returns>ディレクトリ対象かどうか</returns>
		public bool GetIsDir()							// fileEntry.isDir 取得
		{
			return isDir;
		}
		/// <summary>
		/// fileEntry.isDir存在フラグ取得
		/// </summary>
		/// <returns>fileEntry.isDir存在フラグ</returns>
		/// @date 2008/08/15 visserd.dtd -> visserd.xsd
		public bool IsisDirFlg()							// fileEntry.isDir 存在フラグ取得
		{
			return(isDirFlg);
		}
		/// <summary>
		/// fileEntry.fileId設定
		/// </summary>
		/// <param name="fileId">fileEntry.fileId</param>
		public void SetFileId(uint fileId)
		{
			this.fileId = fileId;
			// Once set, the flag stays true; there is no way to mark the identifier absent again.
			fileIdFlg = true;							//	ファイル識別子存在フラグ
		}
		/// <summary>
		/// fileEntry.fileId取得
		/// </summary>
		/// <returns>ファイル識別子</returns>
		public uint GetFileId()							// fileEntry.fileId 取得
		{
			return fileId;
		}

		/// <summary>
		/// fileEntry.fileId存在フラグ取得
		/// </summary>
		/// <returns>fileEntry.fileId存在フラグ</returns>
		/// @date 2008/08/15 visserd.dtd -> visserd.xsd
		public bool IsFileIdFlg()						// fileEntry.fileId 存在フラグ取得
		{
			return(fileIdFlg);
		}

		/// <summary>
		/// fileEntry.tsIntermediatefileDir設定
		/// </summary>
		/// <param name="tsIntermediatefileDir">fileEntry.tsIntermediatefileDir</param>
		/// <returns>処理結果 (true:正常終了 false:異常終了)</returns>
		public bool SetTsIntermediatefileDir( string tsIntermediatefileDir )
		{
			if (tsIntermediatefileDir != null)
			{
				// The working directory accepts null and empty; only more than 512 characters is
				// refused, and then the old value is kept.
				if (tsIntermediatefileDir.Length > 512)
				{
					return false;
				}
			}
			this.tsIntermediatefileDir = tsIntermediatefileDir;
			return true;
		}
		
		/// <summary>
		/// TS中間ファイル作業ディレクトリ(/muxer時使用)取得
		/// </summary>
		/// <returns>TS中間ファイル作業ディレクトリ</returns>
		public string GetTsIntermediatefileDir()					// fileEntry.tsIntermediatefileDir 取得
		{
			return tsIntermediatefileDir;
		}

		/// <summary>
		/// fileEntry.fileAttributes設定
		/// </summary>
		/// <param name="fileAttributes">fileEntry.FileAttributes</param>
		public void SetFileAttributes(uint fileAttributes)
		{
			// The value and its flag are set together, so IsFileAttributesFlg true always goes
			// with a value set by this method.
			m_fileAttributes = fileAttributes;						//	ファイル属性
			m_fileAttributesFlg = true;								//	ファイル属性存在フラグ
		}
		/// <summary>
		/// fileEntry.fileAttributes取得
		/// </summary>
		/// <returns>ファイル属性</returns>
		public uint GetFileAttributes()
		{
			return m_fileAttributes;
		}

		/// <summary>
		/// fileEntry.fileAttributes存在フラグ取得
		/// </summary>
		/// <returns>fileEntry.FileAttributes存在フラグ</returns>
		public bool IsFileAttributesFlg()						// fileEntry.fileAttributes 存在フラグ取得
		{
			return(m_fileAttributesFlg);
		}

		/// <summary>
		/// fileEntry.mask設定
		/// </summary>
		/// <param name="mask">マスク</param>
		public void SetMask(uint mask)
		{
			// As with attributes, a mask of 0 is stored and marked as given, which differs from
			// never calling SetMask.
			m_mask = mask;									//	マスク
			m_maskFlg = true;								//	マスク存在フラグ
		}
		/// <summary>
		/// fileEntry.mask取得
		/// </summary>
		/// <returns>マスク</returns>
		public uint GetMask()
		{
			return m_mask;
		}

		/// <summary>
		/// fileEntry.mask存在フラグ取得
		/// </summary>
		/// <returns>fileEntry.mask存在フラグ</returns>
		public bool IsMaskFlg()						// fileEntry.mask 存在フラグ取得
		{
			return(m_maskFlg);
		}
	}
}
