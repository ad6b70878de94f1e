/*
 * Keeps one FontAsset per font ID. Regist returns the stored asset for a known ID, or asks the
 * AssetFactory for a new one and stores it. FontAssetList exposes the SortedList, ordered by ID,
 * to callers.
 */
using System;
using System.Collections;

using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.UI.Log;
using QuareTor.Common.Exceptions;
using QuareTor.Client.ProjectManager;

namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// フォント情報アセットクラス
	/// </summary>
	public class FontRegister
	{
		/// <summary>
		/// アセット製造クラス
		/// </summary>
		private AssetFactory m_assetFactory = null;
		/// <summary>
		/// 製造したフォントアセットの配列
		/// </summary>
		private SortedList m_fontAssetArray = null;

		/// <summary>
		/// フォント情報アセットクラスのコンストラクタ
		/// </summary>
		/// <param name="assetFactory">アセット製造クラス</param>
		public FontRegister(AssetFactory assetFactory)
		{
			m_assetFactory = assetFactory;
			m_fontAssetArray = new SortedList();
		}

		/// <summary>
		/// フォントIDごとにフォントアセットを作成し、配列に登録します。
		/// </summary>
		/// <param name="fontID">フォントID</param>
		/// <param name="fontAsset">出力するフォントアセット</param>
		public AuthAppResult Regist(byte fontID, out FontAsset fontAsset)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			fontAsset = null;
			// A byte key already present returns the stored asset, so repeated IDs share one
			// FontAsset.
			if (m_fontAssetArray.Contains(fontID))
			{
				fontAsset = (FontAsset)m_fontAssetArray[fontID];
			}
			else
			{
				// On factory failure nothing is stored, so a later call with the same ID tries
				// again.
				if ((result = m_assetFactory.NewFont(ref fontAsset, null)).IsResultSuccess == false)
				{
					return result;
				}
				// Reached only for an ID not yet present, so Add never meets a duplicate key.
				m_fontAssetArray.Add(fontID, fontAsset);
			}
			return result;
		}

		/// <summary>
		/// 製造したフォントアセットの配列を
		///	お返しします。
		/// </summary>
		public System.Collections.SortedList FontAssetList
		{
			get { return m_fontAssetArray; }
		}
	}
}
