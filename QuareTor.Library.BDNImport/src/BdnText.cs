/*
 * Text object of an event: holds a region style ID and the region subtitle as bytes. The subtitle
 * is set either from a hex string, parsed after stripping line breaks and tabs, or from a ready
 * byte array.
 */
using System;
using QuareTor.Common.Error;

namespace QuareTor.Library.BDNImport
{
	/// <summary>
	/// BdnText の概要の説明です。
	/// </summary>
	public class BdnText : BdnGraphicTextCommon
	{
        //テキストスタイルID
		private byte m_region_style_id = 0;
		public byte RegionStyleID
		{
			get
			{
				return m_region_style_id;
			}
			set
			{
            	m_region_style_id = value;
			}
		}
        
		// リジョンサブタイトル A
		private byte[] m_regionSubtitle = null;

		/// <summary>
		/// リジョンサブタイトルを取得する。
		/// </summary>
		/// <returns>リジョンサブタイトル</returns>
		public byte[] GetRegionSubtitle()
		{
			return m_regionSubtitle;
		}

		/// <summary>
		/// リジョンサブタイトル設定
		/// </summary>
		/// <param name="data">Data</param>
		public AuthAppResult SetRegionSubtitle(string data)
		{
			// \r\nを取り除く
			string value1 = data.Replace("\r\n", "");
			// \tを取り除く
			string value = value1.Replace("\t", "");

			// valueの長さが偶数かをチェック
			if(value.Length % 2 !=0 )
			{
				BdnError.ErrorOutput(AuthAppResultCode.BdnInvalidTextElementLength);
				return new AuthAppResult(AuthAppResultCode.Error);
			}
			else
			{	// リジョンサブタイトルの長さは4を引いた数を2で割る
				// Skips the first two bytes, which are four hex digits. "0102ABCD" has length 8,
				// so the array holds 8/2-2 = 2 bytes, 0xAB and 0xCD.
				m_regionSubtitle = new byte[((value.Length/2))-2];
				for(int i=2; i<(value.Length/2);i++)
				{
					m_regionSubtitle[i-2] = Convert.ToByte(value.Substring(i*2, 2), 16);
				}
			}
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// リジョンサブタイトル設定
		/// </summary>
		/// <param name="regionSubtitle">byte[]</param>
		public AuthAppResult SetRegionSubtitle(byte[] regionSubtitle)
		{
			// Keeps the caller's array itself, so later changes to it show here, and always
			// reports Success.
			m_regionSubtitle = regionSubtitle;
			return new AuthAppResult(AuthAppResultCode.Success);
		}
	}
}
