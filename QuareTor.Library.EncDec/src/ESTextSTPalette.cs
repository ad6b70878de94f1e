/*
 * Writes and reads the length-prefixed palette block of a TextST stream. Encode reserves a
 * two-byte length, lets ESPalette.Encode write the entries after it and then fills the length in.
 * Decode reads that length and pulls five-byte entries through ESPalette.DecodePaletteEntry into a
 * TextSTPalette.
 */
using System.Windows.Forms;
using QuareTor.Resource;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.UI.Log;
using QuareTor.UI.ProgressBar;
using QuareTor.Common.Exceptions;
using QuareTor.Client.ProjectManager;

namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// ES TextST Palette クラス
	/// </summary>
	public class ESTextSTPalette
	{
		/// <summary>
		/// パレットのESエンコードをおこないます。
		/// </summary>
		/// <param name="palette">エンコードするタイトル定義セグメントのパレットアセット</param>
		/// <param name="pDst">エンコードデータ格納用バッファ</param>
		/// <param name="offset">エンコードデータ格納用バッファのポインタ</param>
		public static void Encode(BasePalette palette, byte[] pDst, ref ulong offset)
		{
			// TextST Palette
			// length 2バイト

			ulong palette_len_pos = offset;
			// The two length bytes are skipped now and filled in at the end, because the size of
			// what ESPalette.Encode writes is only known after it returns.
			offset += 2;
			ESPalette.Encode(palette, pDst, ref offset);

			// パレットデータ長セット
			ushort palette_length = (ushort)(offset - (palette_len_pos + 2));
			// The length counts only the bytes after the two-byte field and is stored high byte
			// first; e.g. at offset 100 with a 10-byte body, offset ends at 112, so 112 − 102 = 10
			// is written as 0x00, 0x0A.
			pDst[palette_len_pos] = (byte)(palette_length >> 8);
			pDst[palette_len_pos + 1] = (byte)(palette_length);
		}

		/// <summary>
		/// パレットセグメントのデコードをおこないます。
		/// </summary>
		/// <param name="palette">デコードするタイトル定義セグメントのパレット</param>
		/// <param name="bitAccess">エンコードデータアクセスクラス</param>
		/// <param name="isNeedReEncode">再エンコードが必要かどうか</param>
		public static void Decode(TextSTPalette palette, ODS.CBitAccess bitAccess, ref bool isNeedReEncode)
		{
			// Starts true and is cleared only when an entry with ID 0 is met.
			isNeedReEncode = true;
			ushort palette_len = (ushort)bitAccess.GetValue(16);

			// 1エントリーは5バイト
			ushort num_of_entries = (ushort)(palette_len / 5);
			// Integer division drops any remainder, so a length of 12 yields 2 entries.
			for (int i = 0; i < num_of_entries; i++)
			{
				YUVPaletteEntry yuv_entry = new YUVPaletteEntry();
				ESPalette.DecodePaletteEntry(ref yuv_entry, bitAccess);

				// entry_ID=254 は既存のエントリーを置き換える
				// entry_ID=0 は既存のエントリーを置き換え、再エンコード不要
				if (yuv_entry.entry_id == 0xFE)
				{
					palette.Remove(0xFE);
				}
				if (yuv_entry.entry_id == 0x000)
				{
					palette.Remove(0x000);
					isNeedReEncode = false;
				}
				palette.Add(yuv_entry);
			}
		}

	}

}
