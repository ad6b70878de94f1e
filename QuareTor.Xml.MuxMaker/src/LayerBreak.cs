using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using QuareTor.Xml;

namespace QuareTor.Xml.MuxMaker
{
	/// <summary>
	/// DL設定
    /// </summary>
    /// @date 2023/02/15 DL対応(XML取込編集_明細連続再生パック増設_mux-maker+σ対応_案件対応) Add
	public class LayerBreak
	{
		/// <summary>
		/// Each of the four main values has a matching flag, because 0 is a legal uint or ushort
		/// and cannot mean "absent".
		/// </summary>
		protected uint fileId;							//	ファイル識別子
		/// <summary>
		/// stcId is a ushort, so callers passing a wider value must narrow it first.
		/// </summary>
		protected ushort stcId;							//	ストリーム識別子
		protected uint layerBreakPts;					//	DL位置
		protected uint breakBeforeFileId;				//	DL直前識別子
		protected bool fileIdFlg;						//	ファイル識別子存在フラグ
		protected bool stcIdFlg;						//	ストリーム識別子存在フラグ
		protected bool layerBreakPtsFlg;				//	DL位置存在フラグ
		protected bool breakBeforeFileIdFlg;			//	DL直前識別子存在フラグ
		/// <summary>
		/// permissionScope has its own flag and is independent of the layer-break position fields.
		/// </summary>
		protected uint permissionScope;					//	明細連続再生パック連結対象識別子
		protected bool permissionScopeFlg;				//	明細連続再生パック連結対象識別子存在フラグ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LayerBreak()
		{
			fileIdFlg				= false;			//	ファイル識別子存在フラグ
			stcIdFlg				= false;			//	ストリーム識別子存在フラグ
			layerBreakPtsFlg		= false;			//	DL位置存在フラグ
			breakBeforeFileIdFlg	= false;			//	DL直前識別子存在フラグ
			permissionScopeFlg		= false;			//	明細連続再生パック連結対象識別子存在フラグ
		}

		/// <summary>
		/// fileId情報設定
		/// </summary>
		/// <param name="fileId">fileId情報</param>
		public void SetFileId(uint fileId)
		{
			this.fileId = fileId;
			fileIdFlg = true;							//	ファイル識別子存在フラグON
		}

		/// <summary>
		/// fileId情報取得
		/// </summary>
		/// <returns>fileId情報</returns>
		public uint GetFileId()
		{
			return fileId;
		}

		/// <summary>
		/// fileIdFlg情報取得
		/// </summary>
		/// <returns>fileIdFlg情報</returns>
		public bool IsFileIdFlg()
		{
			return(fileIdFlg);
		}

		/// <summary>
		/// stcId情報設定
		/// </summary>
		/// <param name="stcId">stcId情報</param>
		public void SetStcId(ushort stcId)
		{
			this.stcId = stcId;
			stcIdFlg = true;							//	ストリーム識別子存在フラグON
		}

		/// <summary>
		/// stcId情報取得
		/// </summary>
		/// <returns>stcId情報</returns>
		public ushort GetStcId()
		{
			return stcId;
		}

		/// <summary>
		/// stcIdFlg情報取得
		/// </summary>
		/// <returns>stcIdFlg情報</returns>
		public bool IsStcIdFlg()
		{
			return(stcIdFlg);
		}

		/// <summary>
		/// layerBreakPts情報設定
		/// </summary>
		/// <param name="layerBreakPts">layerBreakPts情報</param>
		public void SetLayerBreakPts(uint layerBreakPts)
		{
			this.layerBreakPts = layerBreakPts;
			// The flag is set even for 0, so a break position of 0 counts as given.
			layerBreakPtsFlg = true;					//	DL位置存在フラグON
		}

		/// <summary>
		/// layerBreakPts情報取得
		/// </summary>
		/// <returns>layerBreakPts情報</returns>
		public uint GetLayerBreakPts()
		{
			return layerBreakPts;
		}

		/// <summary>
		/// layerBreakPtsFlg情報取得
		/// </summary>
		/// <returns>layerBreakPtsFlg情報</returns>
		public bool IsLayerBreakPtsFlg()
		{
			return(layerBreakPtsFlg);
		}

		/// <summary>
		/// breakBeforeFileId情報設定
		/// </summary>
		/// <param name="breakBeforeFileId">breakBeforeFileId情報</param>
		public void SetBreakBeforeFileId(uint breakBeforeFileId)
		{
			this.breakBeforeFileId = breakBeforeFileId;
			// Setting this does not clear or check fileId; the two identifiers may be set in any
			// order.
			breakBeforeFileIdFlg = true;				//	DL直前識別子存在フラグON
		}

		/// <summary>
		/// breakBeforeFileId情報取得
		/// </summary>
		/// <returns>breakBeforeFileId情報</returns>
		public uint GetBreakBeforeFileId()
		{
			return breakBeforeFileId;
		}

		/// <summary>
		/// breakBeforeFileIdFlg情報取得
		/// </summary>
		/// <returns>breakBeforeFileIdFlg情報</returns>
		public bool IsBreakBeforeFileIdFlg()
		{
			return(breakBeforeFileIdFlg);
		}

		/// <summary>
		/// permissionScope情報設定
		/// </summary>
		/// <param name="permissionScope">permissionScope情報</param>
		public void SetPermissionScope(uint permissionScope)
		{
			this.permissionScope = permissionScope;
			permissionScopeFlg = true;					//	明細連続再生パック連結対象識別子存在フラグON
		}

		/// <summary>
		/// permissionScope情報取得
		/// </summary>
		/// <returns>permissionScope情報</returns>
		public uint GetPermissionScope()
		{
			return permissionScope;
		}

		/// <summary>
		/// permissionScopeFlg情報取得
		/// </summary>
		/// <returns>permissionScopeFlg情報</returns>
		public bool IsPermissionScopeFlg()
		{
			return(permissionScopeFlg);
		}
	}
}
