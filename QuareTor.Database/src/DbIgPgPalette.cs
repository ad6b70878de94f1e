using System ;
using System.Data.SqlClient ;
using System.Text ;
using System.Collections ;
using QuareTor.Common;
using QuareTor.Library;
using QuareTor.Resource;

namespace QuareTor.Database
{
	/// <summary>
	/// IG_PG_Paletteのコンテキスト情報部テーブル 論理定義(エレメンタリストリームデータ固有の格納的なデータ)クラスです。
	/// </summary>
	public class DbIgPgPalette : DbAssetSubordinate
	{
		//メンバ変数
		protected byte  m_paletteVersionNumber;				// パレットバージョン番号
		/// <summary>
		/// The identifier is unsigned 16-bit, wider than the byte version number.
		/// </summary>
		protected UInt16 m_paletteId;						// パレット識別子
		/// <summary>
		/// The entry count is kept equal to the byte length divided by five whenever the palette
		/// bytes are set, because each entry takes five bytes.
		/// </summary>
		protected int		m_paletteEntryCount;			// パレットエントリー数
		protected bool      m_paletteVersionNumberFlg;		// パレットバージョン番号フラグ
		protected bool      m_paletteIdFlg;					// パレット識別子フラグ
		protected byte[]	m_palettesValues;				// Palletテーブル値
		/// <summary>
		/// This flag goes up with the palette bytes and is never lowered in this class.
		/// </summary>
		protected bool		m_isPalettesValuesFlg;			// Palletテーブル値フラグ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DbIgPgPalette() : base(25)
		{
			m_paletteVersionNumberFlg	= false;
			m_paletteIdFlg				= false;
			m_isPalettesValuesFlg		= false;
		}
		#region パレットバージョン番号 設定・取得
		/// <summary>
		/// IG_PG_Paletteのパレットバージョン番号Setメソッドです。
		/// </summary>
		/// <param name="paletteVersionNumber">パレットバージョン番号</param>
		public void SetPaletteVersionNumber(byte paletteVersionNumber)
		{
			m_paletteVersionNumber = paletteVersionNumber;
			m_paletteVersionNumberFlg = true;
		}
		/// <summary>
		/// IG_PG_Paletteのパレットバージョン番号Getメソッドです。
		/// </summary>
		/// <returns> パレットバージョン番号</returns>
		public byte GetPaletteVersionNumber()
		{
			return m_paletteVersionNumber;
		}
		/// <summary>
		/// パレットバージョン番号有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsPaletteVersionNumberFlg()
		{
			return m_paletteVersionNumberFlg;
		}
		#endregion
		#region IG_PG_PaletteのPalette識別子 設定・取得
		/// <summary>
		/// IG_PG_Paletteのパレット識別子Setメソッドです。
		/// </summary>
		/// <param name="paletteId">パレット識別子</param>
		public void SetPaletteId(UInt16 paletteId)
		{
			m_paletteId = paletteId;
			m_paletteIdFlg = true;
		}
		/// <summary>
		/// IG_PG_Paletteのパレット識別子Getメソッドです。
		/// </summary>
		/// <returns> パレット識別子</returns>
		public UInt16 GetPaletteId()
		{
			return m_paletteId;
		}
		/// <summary>
		/// パレット識別子有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsPaletteIdFlg()
		{
			return m_paletteIdFlg;
		}
		#endregion

		#region パレットエントリー数 設定
		/// <summary>
		/// パレットエントリー数を返します。
		/// </summary>
		/// <returns>パレットエントリー数</returns>
		public int GetPaletteEntryCount()
		{
			return this.m_paletteEntryCount;
		}
		/// <summary>
		/// パレットエントリー数を設定します。
		/// </summary>
		/// <param name="count">パレットエントリー数</param>
		public void SetPaletteEntryCount(int count)
		{
			this.m_paletteEntryCount = count;
		}
		#endregion

		#region PalletesValue取得有無取得
		/// <summary>
		/// PalletesValue取得の有無を取得
		/// </summary>
		/// <returns>PalletesValue取得有無</returns>
		public bool IsValidPalettesValue()
		{
			return this.m_isPalettesValuesFlg ;
		}
		#endregion

		#region PalletesValueメソッド
		/// <summary>
		/// PalletesValue取得
		/// </summary>
		/// <returns>PalletesValue</returns>
		public byte[] GetPalettesValue()
		{
			return this.m_palettesValues;
		}
		/// <summary>
		/// PalletesValueメソッド
		/// </summary>
		/// <returns>PalletesValue</returns>
		public string GetPalettesValueStr()
		{
			// This throws if no palette bytes were ever set, since the array is then null.
			byte[] by = GetPalettesValue();

			StringBuilder retStr = new StringBuilder();
			for (int i = 0 ; i < by.Length ; i++)
			{
				// Each byte becomes exactly two upper-case hex digits, so the text is twice the
				// byte length, for example five bytes give ten characters.
				retStr.Append(by[i].ToString("X2"));
			}

			return retStr.ToString();
		}

		/// <summary>
		/// PalletesValue設定
		/// </summary>
		/// <param name="palettesValue">PalletesValue配列</param>
		public void SetPalettesValue(byte[] palettesValue)
		{
			this.m_palettesValues = palettesValue;
			this.m_isPalettesValuesFlg = true;
			// Integer division drops any partial entry from the count, so 12 bytes count as 2
			// entries with 2 bytes left over.
			SetPaletteEntryCount(this.m_palettesValues.Length/5);
		}

		/// <summary>
		/// PalletesValue設定
		/// </summary>
		/// <param name="palettesValueStr">PalletesValue文字列</param>
		public void SetPalettesValueStr(string palettesValueStr)
		{
			// The array is sized down to whole five-byte entries, so a 24-character string gives
			// 12 bytes but an array of 10, and the loop reads only the characters that fill it.
			int arrSize = palettesValueStr.Length / 2 / 5;
			byte[] palettesValueByte = new byte[arrSize * 5];

			for (int j = 0 ; j < palettesValueByte.Length * 2 ; j += 2)
			{
				// Each pair of characters is parsed as base-16, so non-hex text throws a
				// FormatException.
				palettesValueByte[j / 2] = Convert.ToByte(palettesValueStr.Substring(j, 2), 16);
			}
			SetPalettesValue(palettesValueByte);
		}

		/// <summary>
		/// PaletteListをm_palettesValueに設定する
		/// </summary>
		public void SetPaletteListToPalettesValue(ArrayList paletteList)
		{
			// Every list item must be a DbYUVPalette, or the foreach cast throws
			// InvalidCastException.
			byte[] palettesValuesByte = new byte[paletteList.Count * 5];

			long setPalettesValueCnt = 0;
			foreach (DbYUVPalette dbPalette in paletteList)
			{
				// The byte order per entry is entry id, Y, Cr, Cb, T, and
				// GetPaletteListFromPalettesValue reads it back in the same order.
				palettesValuesByte[setPalettesValueCnt]		= dbPalette.GetEntryId();
				palettesValuesByte[setPalettesValueCnt + 1] = dbPalette.GetY();
				palettesValuesByte[setPalettesValueCnt + 2] = dbPalette.GetCr();
				palettesValuesByte[setPalettesValueCnt + 3] = dbPalette.GetCb();
				palettesValuesByte[setPalettesValueCnt + 4] = dbPalette.GetT();

				setPalettesValueCnt += 5;
			}
			this.SetPalettesValue(palettesValuesByte);
		}

		/// <summary>
		/// m_palettesValueからPaletteListを作成する
		/// </summary>
		/// <returns>ArrayList</returns>
		public ArrayList GetPaletteListFromPalettesValue()
		{
			ArrayList paletteList = new ArrayList();

			// This reads five bytes at a time, so a byte length not a multiple of five runs past
			// the end and throws.
			for (long i = 0; i < m_palettesValues.Length; i += 5)
			{
				DbYUVPalette dbPalette = new DbYUVPalette();

				dbPalette.SetEntryId(m_palettesValues[i]);
				dbPalette.SetY(m_palettesValues[i + 1]);
				dbPalette.SetCr(m_palettesValues[i + 2]);
				dbPalette.SetCb(m_palettesValues[i + 3]);
				dbPalette.SetT(m_palettesValues[i + 4]);

				paletteList.Add(dbPalette);
			}
			return paletteList;
		}

		#endregion
	}
}
