/*
 * Holds a palette table as a flat byte array of five-byte entries and converts it to and from a
 * hex string and a list of DbYUVPalette objects. Each setter ends in SetPalettesValue, which
 * stores the array, marks it present and recomputes the entry count from its length. The getters
 * and the list builder read the stored array, so a setter must run first.
 */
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
	/// TEXT_ST_Paletteのコンテキスト情報部論理表現のクラスです。
	/// </summary>
	public class DbTextStPalette : DbAssetSubordinate
	{
		//メンバ変数
		protected int		m_paletteEntryCount;		// パレットエントリー数
		/// <summary>
		/// Entry n occupies bytes 5n to 5n+4, in the order entry id, Y, Cr, Cb, T.
		/// </summary>
		protected byte[]	m_palettesValues;			// Palletテーブル値
		protected bool		m_isPalettesValuesFlg;		// Palletテーブル値フラグ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DbTextStPalette() : base(26)
		{
			// Stays false until SetPalettesValue runs; nothing here sets it back to false.
			this.m_isPalettesValuesFlg = false;
		}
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
			// A count set directly is replaced by the next SetPalettesValue call, which derives it
			// from the array length.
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
			byte[] by = GetPalettesValue();

			StringBuilder retStr = new StringBuilder();
			for (int i = 0 ; i < by.Length ; i++)
			{
				// "X2" writes each byte as two uppercase hex digits, so 0x0A becomes "0A" and a
				// 10-byte table gives a 20-character string in the form SetPalettesValueStr reads.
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
			// Integer division drops a partial trailing entry, so a 12-byte array counts as 2
			// entries.
			SetPaletteEntryCount(this.m_palettesValues.Length/5);
		}

		/// <summary>
		/// PalletesValue設定
		/// </summary>
		/// <param name="palettesValueStr">PalletesValue文字列</param>
		public void SetPalettesValueStr(string palettesValueStr)
		{
			// Two hex characters make one byte and five bytes make one entry, so a 20-character
			// string gives arrSize 2 and a 10-byte array.
			int arrSize = palettesValueStr.Length / 2 / 5;
			byte[] palettesValueByte = new byte[arrSize * 5];

			for (int j = 0 ; j < palettesValueStr.Length ; j += 2)
			{
				// Each pair is parsed as base 16, so non-hex text throws a FormatException.
				palettesValueByte[j / 2] = Convert.ToByte(palettesValueStr.Substring(j, 2), 16);
			}
			SetPalettesValue(palettesValueByte);
		}

		/// <summary>
		/// PaletteListをm_palettesValueに設定する
		/// </summary>
		public void SetPaletteListToPalettesValue(ArrayList paletteList)
		{
			byte[] palettesValuesByte = new byte[paletteList.Count * 5];

			long setPalettesValueCnt = 0;
			foreach (DbYUVPalette dbPalette in paletteList)
			{
				// Fields are written in the same order that GetPaletteListFromPalettesValue reads
				// them back; an element that is not a DbYUVPalette throws InvalidCastException in
				// the foreach.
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

			for (long i = 0; i < m_palettesValues.Length; i += 5)
			{
				// Every setter is called on the new entry, so all five of its flags end up true.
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
