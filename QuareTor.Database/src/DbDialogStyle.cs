/*
 * Holds a dialog style: a player style flag byte, an ordered list of Int64 region style ids and a
 * palette reference. The two scalar setters raise companion flags, so callers can tell a set 0
 * from the default. The list starts empty and is either appended to or swapped out whole.
 */
using System;
using System.Collections;

namespace QuareTor.Database
{
	/// <summary>
	/// データベースオブジェクトクラスです
	/// </summary>
	public class DbDialogStyle : DbAssetSubordinate
	{
		#region メンバ

		/// <summary>
		/// プレイヤー更新フラグ
		/// </summary>
		protected byte m_playerStyleFlag;
		
		/// <summary>
		/// リージョン定義情報リスト(テキスト字幕ディスプレイセット:領域スタイルセット参照子)
		/// </summary>
		protected ArrayList m_regionStyleIdList;
		
		/// <summary>
		/// パレット参照ID
		/// </summary>
		protected Int64 m_palletIdRef;

		/// <summary>
		/// フィールドフラグ
		/// </summary>
		protected bool m_playerStyleFlagFlg;
		protected bool m_palletIdRefFlg;

		#endregion

		#region メソッド

		public DbDialogStyle() : base((byte)DbDataObjectType.DIALOG_STYLE)
		{
			//メンバの初期化
			this.m_playerStyleFlagFlg = false;
			// Starting with an empty list lets GetRegionStyleIdList be iterated before any id is
			// added.
			this.m_regionStyleIdList = new ArrayList();
			this.m_palletIdRefFlg = false;
		}

		/// <summary>
		/// プレイヤー更新フラグをセットします
		/// </summary>
		/// <param name="playerStyleFlag">プレイヤー更新フラグ</param>
		public void SetPlayerStyleFlag(byte playerStyleFlag)
		{
			m_playerStyleFlag = playerStyleFlag;
			m_playerStyleFlagFlg = true;
		}

		/// <summary>
		/// リージョン定義情報リストにリージョン定義情報参照IDを追加します
		/// </summary>
		/// <param name="regionStyleId">リージョン定義情報参照ID</param>
		public void AddRegionStyleId(Int64 regionStyleId)
		{
			// Appends without checking for duplicates, so the list order follows the call order.
			m_regionStyleIdList.Add(regionStyleId);
		}

		/// <summary>
		/// パレット参照IDをセットします
		/// </summary>
		/// <param name="palletIdRef">パレット参照ID</param>
		public void SetPalletIdRef(Int64 palletIdRef)
		{
			m_palletIdRef = palletIdRef;
			m_palletIdRefFlg = true;
		}

		public byte GetPlayerStyleFlag()
		{
			return m_playerStyleFlag;
		}

		public ArrayList GetRegionStyleIdList()
		{
			// Returns the live list, so changes by the caller affect this object.
			return m_regionStyleIdList;
		}

		/// <summary>
		/// パレット参照IDを取得します
		/// </summary>
		/// <returns>パレット参照ID</returns>
		public Int64 GetPalletIdRef()
		{
			return m_palletIdRef;
		}


		#region プロジェクション用メソッド

		/// <summary>
		/// プレイヤー更新フラグがセットされているかのフラグを取得
		/// </summary>
		/// <returns>プレイヤー更新フラグがセットされているかのフラグ</returns>
		public bool IsPlayerStyleFlagFlg()
		{
			return m_playerStyleFlagFlg;
		}

		/// <summary>
		/// リージョン定義情報リストをそっくり入れかえるメソッドです
		/// </summary>
		/// <param name="regionStyleIdList">リージョン定義情報リスト</param>
		public void SetRegionStyleIdList(ArrayList regionStyleIdList)
		{
			// Keeps the given reference rather than a copy. If null is passed, a later
			// AddRegionStyleId throws a NullReferenceException.
			m_regionStyleIdList = regionStyleIdList;
		}

		/// <summary>
		/// Reports whether SetPalletIdRef has run. GetPalletIdRef returns 0 until then.
		/// </summary>
		public bool IsPalletIdRefFlg()
		{
			return m_palletIdRefFlg;
		}

		#endregion //プロジェクション用メソッド

		#endregion //メソッド
	}
}
