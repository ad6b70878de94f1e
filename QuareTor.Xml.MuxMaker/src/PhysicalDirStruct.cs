using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using QuareTor.Xml;

namespace QuareTor.Xml.MuxMaker
{	
	/// <summary>
	/// PhysicalDirStruct構造体クラス
	/// </summary>
	public class PhysicalDirStruct  
	{
		/// <summary>
		/// Items are stored as object, so any type can be added. Readers of GetPhysicalDirStruct
		/// must check each item's type, for example SequenceUnit or InterleavedUnit.
		/// </summary>
		protected ArrayList physicalDirStruct;	//	PhysicalDirStruct構造体格納配列

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PhysicalDirStruct()
		{
			physicalDirStruct = new ArrayList();
		}

		/// <summary>
		/// Appends in call order; nothing here checks the type or removes duplicates.
		/// </summary>
		public void SetPhysicalDirStruct( object obj )
		{
			physicalDirStruct.Add(obj);
		}

		public ArrayList GetPhysicalDirStruct()
		{
			return physicalDirStruct;
		}
	}

	/// <summary>
	/// SequenceUnit構造体クラス
	/// </summary>
	public class SequenceUnit
	{
		protected ArrayList sequenceFileId;		//	SequenceFileId構造体格納配列
		protected uint groupId;					//	グループ識別子
		protected bool groupIdFlg;				//	グループ識別子存在フラグ
		/// <summary>
		/// Stays null until SetTypeAttribute succeeds.
		/// </summary>
		protected string type;						//	パック名

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SequenceUnit()
		{
			sequenceFileId = new ArrayList();
			groupIdFlg = false;
			type = null;
		}

		/// <summary>
		/// Appends; the order of calls is the order of the list.
		/// </summary>
		public void SetSequenceFileId( SequenceFileId sequenceFileId )
		{
			this.sequenceFileId.Add(sequenceFileId);
		}

		public ArrayList GetSequenceFileId()				// SequenceUnit.sequenceFileId 取得
		{
			return sequenceFileId;
		}

		public void SetGroupId(uint groupId)
		{
			this.groupId = groupId;
			groupIdFlg = true;
		}

		public uint GetGroupId()						// SequenceUnit.groupId 取得
		{
			return groupId;
		}

		public bool IsGroupIdFlg()						// SequenceUnit.groupId 存在フラグ取得
		{
			return(groupIdFlg);
		}

		/// <summary>
		/// pack.type設定
		/// </summary>
		/// <param name="type">pack.type フラグ</param>
		public bool SetTypeAttribute(string type)
		{	
			bool rtn	= false;
			// Unlike the other string setters, null is refused here. The limit is fewer than 32
			// characters, so length 31 passes and length 32 fails; an empty string is accepted.
			if(type != null && type.Length < 32)
			{
				this.type	= type;
				rtn			=true;
			}
			// On false the earlier type is kept.
			return rtn;
		}
		/// <summary>
		/// pack.type取得
		/// </summary>
		/// <returns>パック名</returns>
		public string GetTypeAttribute()					// pack.type 取得
		{
			return type;
		}

	}

	/// <summary>
	/// InterleavedUnit構造体クラス
	/// </summary>
	public class InterleavedUnit
	{
		protected ArrayList interleavedFileId;		//	InterleavedFileId構造体格納配列
		protected uint groupId;						//	グループ識別子
		protected bool groupIdFlg;					//	グループ識別子存在フラグ
		/// <summary>
		/// Both the value and its flag start false. Check IsSeamlessAngleChangeFlg to tell "false"
		/// apart from "not given".
		/// </summary>
		protected bool seamlessAngleChange;			//	マルチアングル時IPパケット追尾連結不要フラグ          // 20190225 ST Add
		protected bool seamlessAngleChangeFlg;		//	マルチアングル時IPパケット追尾連結不要フラグ存在フラグ  // 20190225 ST Add

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public InterleavedUnit()
		{
			interleavedFileId = new ArrayList();
			groupIdFlg = false;
			// 2019/01/02 マルチアングル対応 Add by 2019/02/15 ST START 
			seamlessAngleChange = false;				//	マルチアングル時IPパケット追尾連結不要フラグ
			seamlessAngleChangeFlg = false;				//	マルチアングル時IPパケット追尾連結不要フラグ存在フラグ
			// 2019/01/02 マルチアングル対応 Add by 2019/02/15 ED END 
		}

		/// <summary>
		/// Appends in call order, and duplicates are kept.
		/// </summary>
		public void SetInterleavedFileId( InterleavedFileId interleavedFileId )
		{
			this.interleavedFileId.Add(interleavedFileId);
		}

		public ArrayList GetInterleavedFileId()				// InterleavedUnit.interleavedFileId 取得
		{
			return interleavedFileId;
		}

		public void SetGroupId(uint groupId)
		{
			this.groupId = groupId;
			groupIdFlg = true;
		}

		public uint GetGroupId()						// InterleavedUnit.groupId 取得
		{
			return groupId;
		}
		public bool IsGroupIdFlg()						// InterleavedUnit.groupId 存在フラグ取得
		{
			return(groupIdFlg);
		}

		// 2019/01/02 マルチアングル対応 Add by 2019/02/15 ST START 
		public void SetSeamlessAngleChange( bool seamlessAngleChange )
		{
			this.seamlessAngleChange = seamlessAngleChange;
			// The flag becomes true even when false is passed.
			seamlessAngleChangeFlg = true;				//	マルチアングル時IPパケット追尾連結不要フラグ存在フラグON
		}

		public bool GetSeamlessAngleChange()				// InterleavedUnit.seamlessAngleChange 取得
		{
			return seamlessAngleChange;
		}
		public bool IsSeamlessAngleChangeFlg()						// InterleavedUnit.seamlessAngleChange 存在フラグ取得
		{
			return(seamlessAngleChangeFlg);
		}
		// 2019/01/02 マルチアングル対応 Add by 2019/02/15 ED END 
	}

	/// <summary>
	/// sequenceFileId構造体・InterleavedFileId構造体クラスの基底クラス
	/// </summary>
	/// @date 2008/08/15 visserd.dtd -> visserd.xsd
	public class FileIdBase
	{
		/// <summary>
		/// Shared by SequenceFileId and InterleavedFileId. Both identifiers are uints that default
		/// to 0, so each has its own flag to mark that it was set.
		/// </summary>
		protected  uint fileId;					//	ファイル識別子

		protected  uint seqId;					//	シーケンス識別子
		protected bool fileIdFlg;				//	ファイル識別子存在フラグ
		protected bool seqIdFlg;					//	シーケンス識別子存在フラグ

		public FileIdBase()
		{
			fileIdFlg = false;						//	ファイル識別子存在フラグ
			seqIdFlg = false;						//	シーケンス識別子存在フラグ
		}
		public void SetFileId(uint fileId)
		{
			this.fileId = fileId;
			fileIdFlg = true;	//	ファイル識別子存在フラグ
		}
		public uint GetFileId()						// xxxFileId.fileId 取得
		{
			return fileId;
		}
		public bool IsFileIdFlg()						// xxxFileId.fileId 存在フラグ取得
		{
			return(fileIdFlg);
		}

		/// <summary>
		/// Setting seqId does not touch fileIdFlg; the two are tracked on their own.
		/// </summary>
		public void SetSeqId(uint seqId)
		{
			this.seqId = seqId;
			seqIdFlg = true;	//	シーケンス識別子存在フラグ
		}

		public uint GetSeqId()						// xxxFileId.seqId 取得
		{
			return seqId;
		}
		public bool IsSeqIdFlg()						// xxxFileId.seqId 存在フラグ取得
		{
			return(seqIdFlg);
		}
	}

	/// <summary>
	/// SequenceFileId構造体クラス
	/// </summary>
	public class SequenceFileId :	FileIdBase
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SequenceFileId()
		{
		}
	}

	/// <summary>
	/// InterleavedFileId構造体クラス
	/// </summary>
	public class InterleavedFileId : FileIdBase
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public InterleavedFileId()
		{
		}
	}
}
