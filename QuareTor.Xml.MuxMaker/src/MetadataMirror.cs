using System.Xml;
using System.Xml.Serialization;
using QuareTor.Xml;

namespace QuareTor.Xml.MuxMaker
{
	/// <summary>
	/// BD-MV Metadata Mirror情報クラス
	/// </summary>
	/// @date 2024/11/15 RTN_TS_XML.379 Metadata Mirror 情報対応
	public class MetadataMirror
	{
		/// <summary>
		/// This identifier is an int, unlike the uint file identifiers elsewhere, so negative
		/// values can be stored.
		/// </summary>
		protected int mirrorBeforeFileId;						//	MirrorBeforeFileId
		protected bool mirrorBeforeFileIdFlg;					//	MirrorBeforeFileId存在フラグ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MetadataMirror()
		{
			// The flag, not the value, shows whether a position was given, because an unset int
			// reads as 0.
			mirrorBeforeFileIdFlg		= false;				//	MirrorBeforeFileId存在フラグ
		}

		/// <summary>
		/// mirrorBeforeFileId情報設定
		/// </summary>
		/// <param name="mirrorBeforeFileId">mirrorBeforeFileId情報</param>
		public void SetMirrorBeforeFileId(int mirrorBeforeFileId)
		{
			this.mirrorBeforeFileId = mirrorBeforeFileId;
			// Marks the value as given, including 0 and negative values.
			mirrorBeforeFileIdFlg = true;							//	MirrorBeforeFileId存在フラグON
		}

		/// <summary>
		/// mirrorBeforeFileId情報取得
		/// </summary>
		/// <returns>mirrorBeforeFileId情報</returns>
		public int GetMirrorBeforeFileId()
		{
			return mirrorBeforeFileId;
		}

		/// <summary>
		/// mirrorBeforeFileIdへのFlg情報取得
		/// </summary>
		/// <returns>mirrorBeforeFileId情報flg</returns>
		public bool IsMirrorBeforeFileIdFlg()
		{
			return(mirrorBeforeFileIdFlg);
		}
	}
}
