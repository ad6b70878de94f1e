/*
 * Holds a text subtitle stream's data on top of GraphicsBase: an ordered list of Int64 dialog
 * presentation ids, a dialog style reference, a character code byte and optional background colour
 * info. The style reference and character code setters raise flags that the matching Is...Flg
 * methods read. The background colour has no flag and stays null until it is set.
 */
using System;
using System.Collections;

namespace QuareTor.Database
{
	/// <summary>
	/// DbTextSubtitle の概要の説明です。
	/// </summary>
	public class DbTextSubtitle : GraphicsBase
	{
		#region メンバ
		
		/// <summary>
		/// テキスト表示群リスト
		/// </summary>
		protected ArrayList m_dialogPresentationIdList;
		
		/// <summary>
		/// テキスト表示定義情報参照ID
		/// </summary>
		protected Int64 m_dialogStyleIdRef;
		
		/// <summary>
		/// テキスト表示の文字コードの種類
		/// </summary>
		protected byte m_charactorCode;
		
		/// <summary>
		/// フィールドフラグ
		/// </summary>
		protected bool m_dialogStyleIdRefFlg;
		protected bool m_charactorCodeFlg;
		
		/// <summary>
		/// 背景色情報
		/// </summary>
		protected DbBackColorInfo m_backColorInfo;

		#endregion

		#region メソッド

		public DbTextSubtitle() : base(DbDataObjectType.TEXT_SUBTITLE, DbEncodeType.TextSubtitle)
		{
			//メンバの初期化
			this.m_dialogPresentationIdList = new ArrayList();
			this.m_dialogStyleIdRefFlg = false;
			this.m_charactorCodeFlg = false;
			// A null background colour means none was supplied.
			this.m_backColorInfo = null;
		}

		#region プロジェクション用メソッド

		/// <summary>
		/// テキスト表示群リストにプレゼンテーション表示定義IDを追加登録します
		/// </summary>
		/// <param name="dialogPresentationId">プレゼンテーション表示定義ID</param>
		public void AddDialogPresentationIdList(Int64 dialogPresentationId)
		{
			// Appends without a duplicate check, so the order follows the call order.
			m_dialogPresentationIdList.Add(dialogPresentationId);
		}

		public ArrayList GetDialogPresentationIdList()
		{
			// Returns the live list, so edits by the caller change this object.
			return m_dialogPresentationIdList;
		}

		public void SetDialogPresentationIdList(ArrayList dialogPresentationIdList)
		{
			// Swaps in the given list reference without copying it, and null is accepted.
			this.m_dialogPresentationIdList = dialogPresentationIdList;
		}

		public void SetDialogStyleIdRef(Int64 dialogStyleId)
		{
			this.m_dialogStyleIdRef = dialogStyleId;
			// The flag lets a dialog style reference of 0 that was set be told apart from the
			// default 0.
			this.m_dialogStyleIdRefFlg = true;
		}

		public Int64 GetDialogStyleIdRef()
		{
			return this.m_dialogStyleIdRef;
		}

		public bool IsDialogStyleIdRefFlg()
		{
			return this.m_dialogStyleIdRefFlg;
		}

		public void SetCharactorCode(byte charactorCode)
		{
			this.m_charactorCode = charactorCode;
			this.m_charactorCodeFlg = true;
		}

		public byte GetCharactorCode()
		{
			return this.m_charactorCode;
		}

		public bool IsCharactorCodeFlg()
		{
			return this.m_charactorCodeFlg;
		}

		public void SetBackColorInfo(DbBackColorInfo backColorInfo)
		{
			this.m_backColorInfo = backColorInfo;
		}

		public DbBackColorInfo GetBackColorInfo()
		{
			return this.m_backColorInfo;
		}

		#endregion //プロジェクション用メソッド

		#endregion //メソッド
	}
}
