/*
 * Supplies still-image data for an asset whose pixels are stored as an encoded segment inside a
 * stream file, located by a byte offset and a length. Every pixel or bitmap request decodes that
 * segment again through DecodeODS at the asset's Width and Height. When the file is absent or
 * decoding fails, the request is handed to an optional original StillImage. Integer results follow
 * one scheme: 0 for success, 1 when there is no stream file and no original, and 2 for a decode
 * failure or an overload that produces nothing. A static helper hashes many such assets grouped by
 * stream file, opening each file once.
 */
using System;
using System.Drawing;
using System.Collections;
using QuareTor;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Library;
using QuareTor.Library.ODS;
using QuareTor.Resource;
using System.Security.Cryptography;
using QuareTor.Library.Unsafe;

namespace QuareTor.Objects.Asset
{
	[Serializable]
	public class OdsAsset : StillImage
	{
		/// <summary>
		/// Byte position of this asset's encoded segment inside FilePath; it is passed to DecodeODS
		/// together with m_DataLength.
		/// </summary>
		protected UInt64	m_DataOffset;
		/// <summary>
		/// Length in bytes of the encoded segment; it is also reported as PixelData.DataLength when
		/// GetImageData succeeds.
		/// </summary>
		protected UInt64	m_DataLength;
		/// <summary>
		/// Fallback image used when the stream file is missing or cannot be decoded. When set, it
		/// also supplies the name returned by GetName and the hash used in HashCalc_ODSList.
		/// </summary>
		private StillImage m_origImage = null; // 元のビットマップ画像
	//	===============================================================
	//	Create/Destroy
	//	---------------------------------------------------------------
		public OdsAsset()
		{
		}

		/// <summary>
		/// Fixes the coding type to Still_OSDImage; the offset, length and original image are set
		/// afterwards through their properties.
		/// </summary>
		public OdsAsset(Int64 id, string name, bool isVirtualAsset, string filePath)
			: base(id, name, CodingType.Still_OSDImage, isVirtualAsset, filePath)
		{
		}

	//	===============================================================
	//	Properties
	//	---------------------------------------------------------------


	//	===============================================================
	//	Public Operations
	//	---------------------------------------------------------------
		public override AuthAppResult ReadFile(string FilePath)
		{
			// Always reports Error, so no file is read here; pixel data comes from the stream
			// segment at request time.
			return new AuthAppResult(AuthAppResultCode.Error);
		}

		// サムネイル用にいったん高速にデータを取得する
		// 素材のビットマップはインデックスカラーで持っている。
		public void GetSettingImageData(out PixelData PixelData)
		{
			// Hands back the cached m_PixelData without decoding; the GetImageData overloads below
			// neither read nor fill this cache.
			PixelData = m_PixelData;
		}

		// デコードされたサムネイルイメージをセットする
		public void SetImageData(PixelData PixelData)
		{
			m_PixelData = PixelData;
		}

		/// <summary>
		/// The rereading flag is ignored, and every call decodes again through the overload below.
		/// </summary>
		public override int GetImageData(out PixelData PixelData, bool b_Rereading)
		{
		 	return GetImageData(out PixelData);			
		}

		public override int GetImageData(out PixelData PixelData)
		{
			//OSD画像エレメンタリストリームのファイルが無ければ、元の画像ファイルから画像データを作ってかえす。
			if (IsFileExist() == false)
			{
				if (m_origImage != null)
				{
					// Copies this asset's ColorMode onto the original so that the original is
					// asked for data in the same color mode.
					m_origImage.ColorMode = this.ColorMode;
					return m_origImage.GetImageData(out PixelData);
				}

				// With no stream file and no original, the outputs are zeroed or null and 1 is
				// returned.
				PixelData.DataLength =  0;
				PixelData.width =       0;
				PixelData.height =      0;
				PixelData.data =        null;

				return 1;
			}

			//OSD画像エレメンタリストリームをデコードする。
			byte[] pixelDataArray;
			// Decodes DataLength bytes starting at DataOffset in FilePath into a Width by Height
			// array. Width and Height are later cast to UInt16, so a Width of 70000 would be
			// reported as 4464.
			AuthAppResult res = DecodeODS.Decode(this.FilePath, this.DataLength, this.DataOffset, (uint)this.Width, (uint)this.Height, out pixelDataArray);
			if (!res.IsResultSuccess)
			{
				// On a decode failure, the original image is tried before 2 is returned.
				if (m_origImage != null)
				{
					return m_origImage.GetImageData(out PixelData);
				}

				PixelData.DataLength =  0;
				PixelData.width =       0;
				PixelData.height =      0;
				PixelData.data =        null;
				return 2;
			}

			// DataLength carries the encoded segment length, not the length of the decoded array.
			PixelData.DataLength = this.DataLength;
			PixelData.width = (UInt16)this.Width;
			PixelData.height = (UInt16)this.Height;
			PixelData.data = pixelDataArray;

			return 0;
		}


		/// <summary>
		/// This combined pixel-and-palette request always returns empty outputs and code 2.
		/// </summary>
		public override int GetImageData(out PixelData PixelData, out YUVPalette PaletteData)
		{
			PixelData.DataLength = 0;
			PixelData.width = 0;
			PixelData.height = 0;
			PixelData.data = null;
			PaletteData.EntryCount = 0;
			PaletteData.entries = null;

			return 2;
		}

		/// <summary>
		/// This asset never supplies palette data; the call returns 2 with an empty palette.
		/// </summary>
		public override int GetPaletteData(out YUVPalette PaletteData)
		{
			PaletteData.EntryCount = 0;
			PaletteData.entries = null;

			return 2;
		}

		//オーバーライド
		protected override Bitmap InternalCreateThumbnail(YUVPalette yuvPalette)
		{
			// An empty palette yields null without rendering. Otherwise the bitmap comes from
			// GetBitmap with that palette; its status code is not checked, so null can be
			// returned.
			if (!yuvPalette.Equals(YUVPalette.Empty))
			{
				Bitmap b;
				//yuvpaletteも元素材のものを使って、再度デコードすれば持ち出し先で再生できる。
				GetBitmap(out b, yuvPalette);
				return b;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// No bitmap is produced without a palette; the result is null and code 2.
		/// </summary>
		public override int GetBitmap(out Bitmap BitmapObj)
		{
			BitmapObj = null;
			return 2;
		}

		// catpionIndicateProcessorクラスで参照される
		// 再描画要求されたときには、ここに置き換える必要あり。
		public override int GetBitmap(out Bitmap BitmapObj, YUVPalette PaletteData)
		{
			//OSD画像エレメンタリストリームのファイルが無ければ、元の画像ファイルから画像データを作る。
			if (IsFileExist() == false)
			{
				if (m_origImage != null)
				{
					m_origImage.ColorMode = this.ColorMode;
					return m_origImage.GetBitmap(out BitmapObj, PaletteData);
				}

				BitmapObj = null;
				return 1;
			}

			//OSD画像エレメンタリストリームをデコードする。
			byte[] pixelDataArray;
			// Same decode as in GetImageData; the pixel array is then wrapped in a PixelData and
			// rendered with the given palette.
			AuthAppResult res = DecodeODS.Decode(this.FilePath, this.DataLength, this.DataOffset, (uint)this.Width, (uint)this.Height, out pixelDataArray);
			if (!res.IsResultSuccess)
			{
				if (m_origImage != null)
				{
					m_origImage.ColorMode = this.ColorMode;
					return m_origImage.GetBitmap(out BitmapObj, PaletteData);
				}

				BitmapObj = null;
				return 2;
			}

			PixelData odsPixelData;
			odsPixelData.DataLength = this.DataLength;
			odsPixelData.width = (UInt16)this.Width;
			odsPixelData.height = (UInt16)this.Height;
			odsPixelData.data = pixelDataArray;

			// ConvBitmap is built with this asset, and the outcome is read back from the inherited
			// m_Status and m_Bitmap, not from the conv object.
			ConvBitmap conv = new ConvBitmap(odsPixelData, PaletteData, this);
			if (m_Status != 0)
			{
				BitmapObj = null;	
			    return m_Status;
			}

            BitmapObj = m_Bitmap;
			return 0;
		}

		/// <summary>
		/// Same flow as the palette-only overload, except that ConvBitmap also receives the
		/// requested width and height.
		/// </summary>
		public override int GetBitmap(out Bitmap BitmapObj, YUVPalette PaletteData, UInt16 width, UInt16 height)
		{
			//OSD画像エレメンタリストリームのファイルが無ければ、元の画像ファイルから画像データを作る。
			if (IsFileExist() == false)
			{
				if (m_origImage != null)
				{
					m_origImage.ColorMode = this.ColorMode;
					return m_origImage.GetBitmap(out BitmapObj, PaletteData, width, height);
				}

				BitmapObj = null;
				return 1;
			}

			//OSD画像エレメンタリストリームをデコードする。
			byte[] pixelDataArray;
			AuthAppResult res = DecodeODS.Decode(this.FilePath, this.DataLength, this.DataOffset, (uint)this.Width, (uint)this.Height, out pixelDataArray);
			if (!res.IsResultSuccess)
			{
				if (m_origImage != null)
				{
					m_origImage.ColorMode = this.ColorMode;
					return m_origImage.GetBitmap(out BitmapObj, PaletteData);
				}

				BitmapObj = null;
				return 2;
			}

			PixelData odsPixelData;
			odsPixelData.DataLength = this.DataLength;
			odsPixelData.width = (UInt16)this.Width;
			odsPixelData.height = (UInt16)this.Height;
			odsPixelData.data = pixelDataArray;

			ConvBitmap conv = new ConvBitmap(odsPixelData, PaletteData, this, width, height);
			if (m_Status != 0)
			{
				BitmapObj = null;	
			    return m_Status;
			}

            BitmapObj = m_Bitmap;
			return 0;
		}

		public UInt64 DataOffset
		{
			set
			{
				m_DataOffset = value;
			}
			get
			{
				return m_DataOffset;
			}
		}

		public UInt64 DataLength
		{
			set
			{
				m_DataLength = value;
			}
			get
			{
				return m_DataLength;
			}
		}

		//元のビットマップ画像の取得設定用
		public StillImage OrigImage
		{
			get { return m_origImage; }
			set { m_origImage = value; }
		}

		/// <summary>
		/// Returns this asset when its stream file exists; otherwise returns OrigImage, which may
		/// be null.
		/// </summary>
		public object GetEnableAsset()
		{
			//odsファイルを持っていれば、odsを返し、
			//持っていなければ変換前ビットマップを返す
			if (this.IsFileExist())
			{
				return this;
			}
			else
			{
				return this.OrigImage;
			}
		}

		// 元のビットマップ画像があればその名前を返す
		public override string GetName()
		{
			// Whenever an original is attached, its Name takes precedence over this asset's own
			// m_name.
			if (m_origImage == null)
			{
				return m_name;
			}
			return m_origImage.Name;
		}

		// ODSファイルごとに素材をデコードしてハッシュ値を計算する
		public static void HashCalc_ODSList(Hashtable odsFileList, SHA1 sha1, byte[] workBuff, ArrayList allImageList)
		{
			// odsFileList maps each stream file path, held as the key, to an ArrayList of the
			// OdsAsset entries stored in that file, so each file is opened once for all its
			// assets.
			IDictionaryEnumerator fileEnum = odsFileList.GetEnumerator();
			while (fileEnum.MoveNext())
			{
				ArrayList odsAssets = (ArrayList)fileEnum.Value;
				DecodeODS decoder = new DecodeODS();
				if (!decoder.OpenESFile((string)fileEnum.Key).IsResultSuccess)
				{
					// ファイルが開けなければ、元の画像のハッシュ値を使う
					foreach (OdsAsset ods in odsAssets)
					{
						// When the file cannot be opened, each asset's hash is cleared and then
						// copied from the first image in allImageList whose ID matches its
						// OrigImage. Assets with no original, or with no matching image, keep a
						// null hash.
						ods.HashValue = null;
						if (ods.OrigImage != null)
						{
							foreach (StillImage image in allImageList)
							{
								if (ods.OrigImage.ID == image.ID)
								{
									ods.HashValue = image.HashValue;
									break;
								}
							}
						}
					}
				}
				else
				{
					foreach (OdsAsset ods in odsAssets)
					{
						// All assets decode into the same workBuff, and each hash is computed
						// before the next decode overwrites the buffer. An asset whose decode
						// fails keeps its previous HashValue, unlike in the open-failure branch.
						if (decoder.Decode(ods.DataLength, ods.DataOffset, ods.Width, ods.Height, workBuff).IsResultSuccess)
						{
							StillImage.ComputeHash(sha1, ods, workBuff, null);
						}
					}
					// The stream file is closed only after all of its assets have been processed.
					decoder.CloseESFile();
				}
			}
		}
	}
}
