/*
 * Collects the distinct fonts used by a TextST asset into a SortedList keyed by font asset ID. A
 * font's index in that list serves as its one-byte font ID. MakeFontList must run before
 * GetFontID. It registers each region style's font and then scans every dialog region's text data
 * for inline font references. Registration ignores duplicates, stops at 255 fonts, and looks up by
 * ID any font known only by that ID. The first failing step returns its result at once.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using MUI;

using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.UI.Log;
using QuareTor.Common;
using QuareTor.Objects.Asset;
using QuareTor.Library.ODS;
using QuareTor.Library;
using QuareTor.Resource;
using QuareTor.Client.ProjectManager;

namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// フォントアセットのリストクラス
	/// </summary>
	public class TextSTFontList
	{
		#region メンバ変数

		/// <summary>フォントアサーションリスト</summary>
		private SortedList				m_fontAssetArray	= null;

		/// <summary>
		/// Used only to look up fonts that the text data names by ID.
		/// </summary>
		private ProjectMng				m_pmng				= null;

		#endregion

		#region 定数値

		/// <summary>フォント数上限</summary>
		private const int MAX_NUMBEROF_FONTS = 255;

		#endregion

		/// <summary>
		/// The list is not created here, so FontAssetArray stays null until MakeFontList runs.
		/// </summary>
		public TextSTFontList(ProjectMng pmng)
		{
			m_pmng = pmng;
		}

		/// <summary>フォント数</summary>
		public SortedList FontAssetArray
		{
			get { return m_fontAssetArray; }
		}

		/// <summary>
		/// フォントリスト作成
		/// </summary>
		/// <param name="textST"></param>
		/// <returns></returns>
		public AuthAppResult MakeFontList(TextSTAsset textST)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// The list is rebuilt on every call, which discards fonts from any earlier TextST.
			m_fontAssetArray = new SortedList();

			int regionNum = textST.DialogStyle.RegionStyles.Count;
			for(int n = 0; n < regionNum; ++n)
			{
				TextSTRegionStyle regionStyle = (TextSTRegionStyle)textST.DialogStyle.RegionStyles[n];
				FontAsset font = regionStyle.Font.FontRef;
				// A region style without a font stops the whole build with FontNotSpecified.
				if(font == null)
				{
					return new AuthAppResult((AuthAppResultCode.FontNotSpecified));
				}

				if(! (result = RegistFont(font.ID, font)).IsResultSuccess)
				{
					return result;
				}
			}

			for(int pr = 0; pr < textST.DialogPresentations.Count; ++pr)
			{
				TextSTDialogPresentation presentation = (TextSTDialogPresentation)textST.DialogPresentations[pr];
				// Region分ループ
				for(int rg = 0; rg < presentation.DialogRegions.Count; ++rg)
				{
					TextSTDialogRegion region = (TextSTDialogRegion)presentation.DialogRegions[rg];
					TextSTRegionSubtitle regionSubTitle = region.RegionSubtitle;
					// Region text data with no bytes array fails with InvalidValue_RegionSubTitle.
					if(regionSubTitle.TextData == null)
					{
						return new AuthAppResult((AuthAppResultCode.InvalidValue_RegionSubTitle));
					}
					if(! (result = RegistFont_RegionSubTitle(regionSubTitle.TextData)).IsResultSuccess)
					{
						return result;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// フォントID
		/// </summary>
		/// <param name="fontAssetID"></param>
		/// <returns></returns>
		public byte GetFontID(long fontAssetID)
		{
			// SortedList keeps keys in ascending order, so the ID is the rank of the asset ID.
			// With registered IDs 70, 12 and 40, ID 12 gives 0, 40 gives 1 and 70 gives 2. An
			// unregistered ID gives IndexOfKey -1, which the byte cast turns into 255.
			int fontID = m_fontAssetArray.IndexOfKey(fontAssetID);

			return (byte)fontID;
		}

		/// <summary>
		/// Textデータから、フォントIDを取得
		/// </summary>
		/// <param name="textData"></param>
		/// <returns></returns>
		private AuthAppResult RegistFont_RegionSubTitle(byte[] textData)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// Reads the text as records made of an ID byte, a type byte, a size byte and then size
			// bytes of payload. Only type 0x02 payloads are read, as a 64-bit font asset ID in
			// machine byte order.
			int remainCount = textData.Length;

			int position = 0;
			int startPos = 0;
			byte dataType = 0;
			byte size = 0;
			while(remainCount > 0)
			{
				startPos = position;

				position++;				// dataID
				dataType = textData[position++];
				size = textData[position++];

				if(dataType == 0x02)
				{
					long assetID = BitConverter.ToInt64(textData, position);
					if(! (result = RegistFont(assetID, null)).IsResultSuccess)
					{
						return result;
					}
				}

				// Each record uses 3 + size bytes. A type 0x02 record with size 8 advances
				// position by 11 and lowers remainCount by 11.
				position += size;
				remainCount -= (position - startPos);
			}

			return result;
		}

		/// <summary>
		/// フォントの登録
		/// </summary>
		/// <param name="assetID"></param>
		/// <param name="fontAsset"></param>
		/// <returns></returns>
		private AuthAppResult RegistFont(long assetID, FontAsset fontAsset)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			// A font already listed returns success without a lookup, so a font used by many
			// regions counts once.
			if(m_fontAssetArray.Contains(assetID))
			{
				return result;
			}
			// This check comes after the duplicate check, so a known font still succeeds when the
			// list is full. The cap keeps every index within one byte.
			if(m_fontAssetArray.Count >= MAX_NUMBEROF_FONTS)
			{
				result.Code = AuthAppResultCode.TooManyFonts;
				return result;
			}

			if(fontAsset == null)
			{
				// The ID comes from the text data, so the font object has to be fetched. A font
				// the project does not have gives FontNotFound.
				FontAsset fontAssetTmp = (FontAsset)m_pmng.GetAsset(assetID, ObjectType.Font);

				if(fontAssetTmp != null)
				{
					m_fontAssetArray.Add(fontAssetTmp.ID, fontAssetTmp);
				}
				else
				{
					result.Code = AuthAppResultCode.FontNotFound;
				}
			}
			else
			{
				m_fontAssetArray.Add(fontAsset.ID, fontAsset);
			}

			return result;
		}

	}
}
