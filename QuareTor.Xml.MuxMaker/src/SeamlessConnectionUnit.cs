/*
 * Holds seamless-connection data in plain containers. A SeamlessConnectionUnit collects Previous
 * entries in call order, and each Previous keeps one file identifier plus a list of current file
 * identifiers. The lists are created with each object and returned by reference, so a caller
 * holding one sees later additions.
 */
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using QuareTor.Xml;

namespace QuareTor.Xml.MuxMaker
{	
	/// <summary>
	/// seamlessConnectionUnit構造体クラス	
	/// </summary>
	public class SeamlessConnectionUnit
	{
		protected ArrayList previous = new ArrayList();				//	previous格納配列

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SeamlessConnectionUnit()
		{
		}

		public void SetPrevious(Previous previous)
		{
			// Each call appends, with no check for null or duplicates.
			this.previous.Add(previous);
		}
		public ArrayList GetPrevious()			// SeamlessConnectionUnit.previous 取得
		{
			return previous;
		}

	}

	/// <summary>
	/// previous構造体クラス
	/// </summary>
	public class Previous
	{
		protected ArrayList currentFileId = new ArrayList();				//	currentFileId格納配列
		protected uint fileId;												//	ファイル識別子
		protected bool fileIdFlg;											//	ファイル識別子存在フラグ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Previous()
		{
		}

		public void SetCurrentFileId (uint currentFileId)
		{
			// Each uint is boxed into the ArrayList, so readers must cast items back to uint;
			// duplicates are kept.
			this.currentFileId.Add(currentFileId);
		}

		public ArrayList GetCurrentFileId()		// Previous.currentFileId 取得
		{
			return currentFileId;
		}

		public void SetFileId(uint fileId)
		{
			this.fileId = fileId;
			// fileId defaults to 0, so this flag is what tells an unset identifier apart from an
			// explicit 0.
			fileIdFlg = true;		//	ファイル識別子存在フラグ
		}
		public uint GetFileId()									// Previous.fileId 取得
		{
			return fileId;
		}

		public bool IsFileIdFlg()								// Previous.fileId 存在フラグ取得
		{
			return(fileIdFlg);
		}
	}
}
