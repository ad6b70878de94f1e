using System;
using System.Collections;
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;

namespace QuareTor.Library.BDNImport
{
	/// <summary>
	/// タイプ
	/// </summary>
	public enum PaletteType
	{
		/// <summary>
		/// テキスト
		/// </summary>
		Text,
		/// <summary>
		/// グラフィック
		/// </summary>
		Graphic
	}

	/// <summary>
	/// BdnPalette の概要の説明です。
	/// </summary>
	public class BdnPalette
	{
		/// <summary>
		/// 最大パレットエントリー数（スタートエフェクト）
		/// </summary>
		public const int MAX_NUMBEROF_ENTRIES_STARTEFFECT = 127;
		/// <summary>
		/// 最大パレットエントリー数
		/// </summary>
		public const int MAX_NUMBEROF_ENTRIES = 255;
		private string m_colorMode = null;
		private SortedList m_entryList = null;

		/// <summary>
		/// コンストラク
		/// </summary>
		public BdnPalette()
		{
			// パレットエントリを格納するハッシュテーブルを初期化
			m_entryList = new SortedList();
		}

		/// <summary>
		/// カラーモード
		/// </summary>
		public string ColorMode
		{
			get 
			{
				return m_colorMode;
			}
			set 
			{
				// The value is lowercased before it is stored, so a rejected value is still kept
				// before the throw. The error reports the original casing.
				m_colorMode = value.ToLower();
				if(string.Compare(m_colorMode,"rgb")  !=0  &&
					string.Compare(m_colorMode,"ycrcb") !=0 )
				{
					// Invalid cololr mode
                    BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidColorMode, value);
					throw new QuareTor.Common.Exceptions.InvalidDataException(value);
				}
			}
		}

		/// <summary>
		/// パレットエントリー数
		/// </summary>
		public int NumberOfEntry
		{
			get
			{
				return m_entryList.Count;
			}
		}

		/// <summary>
		/// パレット情報の追加
		/// </summary>
		/// <param name="paletteEntry">BdnPaletteEntry</param>
		/// <returns></returns>
		public AuthAppResult addEntry(BdnPaletteEntry paletteEntry, byte index, string type)
		{
			// initialize result
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// パレットエントリは順番に記述しているかチェックする
			if( string.Compare(type.ToLower(), "text") == 0 && m_entryList.Count != index)
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidPaletteNum);
				return result;
			}

			// パレットエントリ数が 256以下かをチェックする
			if(m_entryList.Count == MAX_NUMBEROF_ENTRIES)
			{
				// BDN_PALETTE_IS_FULL
				BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidPaletteEntryNum);
				return result;
			}

			// 一意のインデックスになっているかをチェック（配列だから勝手に000～II でユニーク？）
			if(m_entryList.ContainsKey(index))
			{
				// index is unique
				BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidPaletteNum);
				return result;
			}

			// パレット情報の追加
			m_entryList.Add(index, paletteEntry);
				
			// setting succeed code
			result.Code = AuthAppResultCode.Success;

			return result;
		}

		public BdnPaletteEntry GetPaletteEntryByEntryID(byte entryID)
		{
			BdnPaletteEntry result = null;

			// Takes an entry ID, which is a key. For graphic palettes this can differ from the
			// list position.
			if(m_entryList.Contains(entryID))
			{
				result = (BdnPaletteEntry)m_entryList[entryID];
			}
			return result;
		}


		/// <summary>
		/// パレットエントリー取得
		/// </summary>
		/// <param name="idx">idx</param>
		/// <returns></returns>
		public BdnPaletteEntry GetPaletteEntryByIdx(byte idx, ref byte entryID)
		{
			BdnPaletteEntry result = null;

			// Takes a position in key order, and entryID returns that position's key. If idx is
			// out of range, the method returns null and leaves entryID unchanged.
			if(m_entryList.Count > idx)
			{
				result = (BdnPaletteEntry)m_entryList.GetByIndex(idx);
				entryID = 	(byte)m_entryList.GetKey(idx);
			}
			return result;
		}

	}
}
