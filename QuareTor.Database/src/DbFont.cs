/*
 * Font asset that fixes its object type to FONT and its encoding to Font_OpenType through the
 * DbAssetBase constructor, adding a name and a flagged numeric file-name id.
 */
using System.Data.OleDb;
using QuareTor.Resource;

namespace QuareTor.Database
{
	/// <summary>
	/// DbFont の概要の説明です。
	/// </summary>
	public class DbFont : DbAssetBase
	{
		#region メンバー変数
		protected string m_fontName;
		protected uint m_fontFileNameId;
		protected bool m_fontFileNameIdFlg;
		#endregion

		#region コンストラクタ、デストラクタ
		public DbFont() : base( (byte)DbDataObjectType.FONT, DbEncodeType.Font_OpenType )
		{
			m_fontFileNameIdFlg = false;
		}
		#endregion

		#region メソッド
		/// <summary>
		/// No flag: null from GetFontName means the name was never set.
		/// </summary>
		public void SetFontName( string fontName )
		{
			m_fontName = fontName;
		}
		public string GetFontName()
		{
			return m_fontName;
		}

		public void SetFontFileNameId( uint fontFileNameId )
		{
			m_fontFileNameId = fontFileNameId;
			m_fontFileNameIdFlg = true;
		}
		public uint GetFontFileNameId()
		{
			return m_fontFileNameId;
		}
		public bool IsFontFileNameIdFlg()
		{
			return m_fontFileNameIdFlg;
		}
		#endregion
	}
}
