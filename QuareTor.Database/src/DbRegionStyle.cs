using System;
using System.Collections;

namespace QuareTor.Database
{
	/// <summary>
	/// データベースオブジェクト 領域スタイルセットクラスです
	/// </summary>
	public class DbRegionStyle : DbAssetSubordinate
	{
		#region メンバ
		
		/// <summary>
		/// 領域スタイル識別子
		/// </summary>
		protected byte m_regionStyleId;
		
		/// <summary>
		/// 領域情報
		/// </summary>
		protected RegionInfo m_regionInfo;
		
		/// <summary>
		/// テキストボックス
		/// </summary>
		protected TextBox m_textBox;
		
		/// <summary>
		/// 行間(ピクセル単位)(リージョンスタイルセット:行間(ピクセル単位))
		/// </summary>
		protected byte m_lineSpace;
		
		/// <summary>
		/// フォント定義情報(リージョンスタイルセット:フォント定義情報)
		/// </summary>
		protected FontInfo m_fontInfo;
		
		/// <summary>
		/// ユーザ表示定義情報参照ID
		/// </summary>
		protected ArrayList m_userControlStyleIdList;

		/// <summary>
		/// フィールドフラグ
		/// </summary>
		protected bool m_regionStyleIdFlg;
		protected bool m_lineSpaceFlg;

		#endregion

		#region メソッド

		/// <summary>
		/// Only the ID and line space have flags; region, text box and font stay null until set.
		/// </summary>
		public DbRegionStyle() : base((byte)DbDataObjectType.REGION_STYLE)
		{
			//メンバの初期化
			this.m_regionStyleIdFlg = false;
			this.m_lineSpaceFlg = false;
			// The user-style list starts empty, never null.
			this.m_userControlStyleIdList = new ArrayList();
		}

		/// <summary>
		/// 領域スタイル識別子をセットします
		/// </summary>
		/// <param name="regionStyleId">領域スタイル識別子</param>
		public void SetRegionStyleId(byte regionStyleId)
		{
			this.m_regionStyleId = regionStyleId;
			this.m_regionStyleIdFlg = true;
		}

		/// <summary>
		/// 領域情報をセットします
		/// </summary>
		/// <param name="regionInfo">領域情報</param>
		public void SetRegionInfo(RegionInfo regionInfo)
		{
			// Keeps the given object, not a copy, so later changes to it show through this style.
			m_regionInfo = regionInfo;
		}

		/// <summary>
		/// テキストボックスをセットします
		/// </summary>
		/// <param name="textBox">テキストボックス</param>
		public void SetTextBox(TextBox textBox)
		{
			this.m_textBox = textBox;
		}

		/// <summary>
		/// 行間(ピクセル単位)をセットします
		/// </summary>
		/// <param name="lineSpace">行間(ピクセル単位)</param>
		public void SetLineSpace(byte lineSpace)
		{
			// The line space is a byte, so values run from 0 to 255 pixels.
			this.m_lineSpace = lineSpace;
			this.m_lineSpaceFlg = true;
		}

		/// <summary>
		/// フォント定義情報をセットします
		/// </summary>
		/// <param name="fontInfo">フォント定義情報</param>
		public void SetFontInfo(FontInfo fontInfo)
		{
			this.m_fontInfo = fontInfo;
		}

		/// <summary>
		/// ユーザ表示定義情報参照IDリストに、ユーザ表示定義情報参照IDを追加登録します
		/// </summary>
		/// <param name="userControlStyleId">ユーザ表示定義情報参照ID</param>
		public void AddUserControlStyleIdList(Int64 userControlStyleId)
		{
			// Appends in call order, with no duplicate check.
			this.m_userControlStyleIdList.Add(userControlStyleId);
		}

		/// <summary>
		/// 領域スタイル識別子を取得します
		/// </summary>
		/// <returns>領域スタイル識別子</returns>
		public byte GetRegionStyleId()
		{
			return this.m_regionStyleId;
		}

		/// <summary>
		/// 領域情報を取得します
		/// </summary>
		/// <returns>領域情報</returns>
		public RegionInfo GetRegionInfo()
		{
			return this.m_regionInfo;
		}

		/// <summary>
		/// テキストボックスを取得します
		/// </summary>
		/// <returns>テキストボックス</returns>
		public TextBox GetTextBox()
		{
			return this.m_textBox;
		}

		/// <summary>
		/// 行間(ピクセル単位)を取得します
		/// </summary>
		/// <returns>行間(ピクセル単位)</returns>
		public byte GetLineSpace()
		{
			return this.m_lineSpace;
		}

		/// <summary>
		/// フォント定義情報を取得します
		/// </summary>
		/// <returns>フォント定義情報</returns>
		public FontInfo GetFontInfo()
		{
			return this.m_fontInfo;
		}

		/// <summary>
		/// ユーザ表示定義情報参照IDリストを取得します
		/// </summary>
		/// <returns>ユーザ表示定義情報参照IDリスト</returns>
		public ArrayList GetUserControlStyleIdList()
		{
			// Returns the live list, so callers that change it change this object.
			return this.m_userControlStyleIdList;
		}


		/// <summary>
		/// 領域スタイル識別子がセットされているか
		/// </summary>
		/// <returns>領域スタイル識別子がセットされているか</returns>
		public bool IsRegionStyleIdFlg()
		{
			return this.m_regionStyleIdFlg;
		}

		/// <summary>
		/// 行間(ピクセル単位)がセットされているか
		/// </summary>
		/// <returns>行間(ピクセル単位)がセットされているか</returns>
		public bool IsLineSpaceFlg()
		{
			return this.m_lineSpaceFlg;
		}

		#region プロジェクション用メソッド

		/// <summary>
		/// ユーザ表示定義情報参照IDリストをそっくり入れ替えます
		/// </summary>
		/// <param name="userControlStyleIdList">ユーザ表示定義情報参照IDリスト</param>
		public void SetUserControlStyleIdList(ArrayList userControlStyleIdList)
		{
			// Stores the reference without copying; a null here makes AddUserControlStyleIdList
			// throw.
			this.m_userControlStyleIdList = userControlStyleIdList;
		}

		#endregion //プロジェクション用メソッド
		
		#endregion //メソッド
	}
}
