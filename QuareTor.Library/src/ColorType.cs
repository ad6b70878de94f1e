/*
 * Holds YUV palettes with value equality and converts single colors between 8-bit RGB and Y, Cr,
 * Cb. The integer value of a ColorMode picks the first index of the coefficient tables;
 * GetColorModeByScanLine chooses a mode from a line count. RGB to YUV maps each channel to 16 to
 * 235 and then to 0 to 1, applies the matrix, and rescales Y to 16 to 235 and Cr and Cb around
 * 128. YUV to RGB runs the reverse and clamps the result through PackToFullRGB.
 */
using System;
using System.Drawing;

namespace QuareTor.Library
{
	/// <summary>
	/// YUVパレットを保持します。
	/// </summary>
	[Serializable()]
	public struct YUVPalette
	{
		/// <summary>
		/// 初期化されたYUVPaletteの空構造体を返します。
		/// </summary>
		public static readonly YUVPalette Empty;
		/// <summary> カラーパレットの個数 </summary>
		public ushort EntryCount;
		/// <summary> カラーパレットエントリ </summary>
		public YUVPaletteEntry[] entries;

		/// <summary>
		/// 静的コンストラクタ
		/// </summary>
		static YUVPalette()
		{
			// Empty holds a zero-length array, not null, so it does not equal a default
			// YUVPalette, whose entries are null, although both report IsEmpty.
			Empty = new YUVPalette();
			Empty.EntryCount = 0;
			Empty.entries = new YUVPaletteEntry[0];
		}

		/// <summary>
		/// このYUVPaletteが初期化されていない状態か判定します。
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				// Only the count is checked; entries is not examined, and nothing keeps EntryCount
				// equal to entries.Length.
				return (EntryCount == 0);
			}
		}

		public override bool Equals(object obj)
		{
			// YUVPalette型か
			if (!(obj is YUVPalette))
			{
				return false;
			}

			// YUVPaletteかに変換
			YUVPalette yuvpalette = (YUVPalette)obj;

			// カウントと各パレットが等しいか
			if (EntryCount == yuvpalette.EntryCount)
			{
				// With equal counts, palettes match when both arrays are null, or when both have
				// the same length and match element by element; one null array or differing
				// lengths give false.
				if (entries != null
					&& yuvpalette.entries != null
					&& entries.Length == yuvpalette.entries.Length)
				{
					// 参照が等しい場合
					if (object.Equals(entries, yuvpalette.entries))
					{
						return true;
					}

					// カウントが等しい場合は、要素を比較
					for (int i = 0; i < entries.Length; ++i)
					{
						if (!entries[i].Equals(yuvpalette.entries[i]))
						{
							return false;
						}
					}
					return true;
				}
				else if (entries == null
					&& yuvpalette.entries == null)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// ハッシュ コードを返します。
		/// </summary>
		/// <returns>此のインスタンスのハッシュ値。</returns>
		public override int GetHashCode()
		{
			// XOR of the entry hashes ignores order, so reordered palettes share a hash while
			// Equals still tells them apart.
			return EntryCount.GetHashCode() ^ InternalGetHashCode();
		}

		/// <summary>
		/// パレットのハッシュ値を取得
		/// </summary>
		private int InternalGetHashCode()
		{
			int hash = 0;
			if (entries == null)
			{
				return hash;
			}
			for (int i = 0; i < entries.Length; ++i)
			{
				hash ^= entries[i].GetHashCode();
			}
			return hash;
		}
	}

	/// <summary>
	/// YUVパレットエントリを保持します。
	/// </summary>
	[Serializable()]
	public struct YUVPaletteEntry
	{
		/// <summary> パレットエントリID。0～99。 </summary>
		public byte entry_id;

		/// <summary> 色輝度 [16～235] </summary>
		public byte Y;
		/// <summary> 赤色差 [16～240] </summary>
		public byte Cr;
		/// <summary> 青色差 [16～240] </summary>
		public byte Cb;
		/// <summary> 透過値 [0～255] </summary>
		public byte T;

		public override bool Equals(object obj)
		{
			if (!(obj is YUVPaletteEntry))
			{
				return false;
			}
			YUVPaletteEntry entry = (YUVPaletteEntry)obj;

			return (entry_id == entry.entry_id
				&& Y == entry.Y
				&& Cr == entry.Cr
				&& Cb == entry.Cb
				&& T == entry.T);
		}

		public override int GetHashCode()
		{
			// Y, Cr, Cb and T each fill one byte of an int, from high to low, and the hash of
			// entry_id is XORed in.
			return entry_id.GetHashCode() ^ (Y << 24 | Cr << 16 | Cb << 8 | T);
		}
	}

	/// <summary>
	/// 色の変換式を提供する抽象クラス。
	/// </summary>
	public abstract class ColorCoefficient
	{
		// RGB to YUV 変換係数
		public static float[,,] Clr_YUV = 
		{
			{ { 0.000f, 0.000f,  0.000f }, { 0.000f, 0.000f,  0.000f }, { 0.000f, 0.000f, 0.000f } }, // 不定
			{ { 0.2126f, 0.7152f, 0.0722f }, {-0.1146f,-0.3854f, 0.500f }, { 0.500f,-0.4542f,-0.0458f } }, // ITUR_BT709
			{ { 0.299f, 0.587f,  0.114f }, {-0.169f,-0.331f,  0.500f }, { 0.500f,-0.419f,-0.081f } }  // ITUR_BT601
		};

		// YUV to RGB　変換係数
		public static float[,,] Clr_RGB = 
		{
			{ { 0.000f, 0.000f,  0.000f }, { 0.000f, 0.000f,  0.000f }, { 0.000f, 0.000f,  0.000f } }, // 不定
			{ { 1.000f,-0.0002f, 1.5748f }, { 1.000f,-0.1873f, -0.4681f }, { 1.000f, 1.8556f, 0.0001f } }, // ITUR_BT709
			{ { 1.000f,-0.001f,  1.402f }, { 1.000f,-0.344f, -0.714f }, { 1.000f, 1.772f,  0.001f } }  // ITUR_BT601
		};

		/// <summary>
		/// ライン数に対応する色差の種類を取得します。
		/// </summary>
		/// <param name="nScanLine">ライン数</param>
		/// <returns>対応する色差の種類</returns>
		public static ColorMode GetColorModeByScanLine(ushort nScanLine)
		{
			switch (nScanLine)
			{
			case 480:
			case 576:
				return ColorMode.ITUR_BT601;
			case 720:
			case 1080:
				return ColorMode.ITUR_BT709;
			default:
				return ColorMode.Reserved;
			}
		}
		
		/// <summary>
		/// RGB色をYCrCb色に変換します。
		/// </summary>
		public static bool RGBtoYUV(ColorMode clMode, byte R, byte G, byte B, ref byte Y, ref byte Cr, ref byte Cb)
		{
			float fR = FullToPackRGB(R);
			float fG = FullToPackRGB(G);
			float fB = FullToPackRGB(B);

			// フル幅[0～255]⇒パック幅[16～235]
			fR = (fR - 16) / 219;
			fG = (fG - 16) / 219;
			fB = (fB - 16) / 219;

			// RGB　⇒　YCrCb 変換
			float fY = Clr_YUV[(int)clMode, 0, 0] * fR + Clr_YUV[(int)clMode, 0, 1] * fG + Clr_YUV[(int)clMode, 0, 2] * fB;
			float fCr = Clr_YUV[(int)clMode, 2, 0] * fR + Clr_YUV[(int)clMode, 2, 1] * fG + Clr_YUV[(int)clMode, 2, 2] * fB;
			float fCb = Clr_YUV[(int)clMode, 1, 0] * fR + Clr_YUV[(int)clMode, 1, 1] * fG + Clr_YUV[(int)clMode, 1, 2] * fB;

			// 範囲調整
			Y = (byte)( 219 * fY + 16 + 0.5f);
			Cr = (byte)(224 * fCr + 128 + 0.5f);
			Cb = (byte)(224 * fCb + 128 + 0.5f);
			return true;
		}

		/// <summary>
		/// RGBPaletteEntry構造体の色をYCrCb色に変換します。
		/// </summary>
		public static bool RGBtoYUV(ColorMode clMode, RGBPaletteEntry rgb, ref YUVPaletteEntry yuv)
		{
			// Alpha is copied into T unchanged.
			yuv.T = rgb.A;
			return RGBtoYUV(clMode, rgb.R, rgb.G, rgb.B, ref yuv.Y, ref yuv.Cr, ref yuv.Cb);
		}

		/// <summary>
		/// 色の情報をYCrCbからRGBに変換します。
		/// </summary>
		public static bool YUVtoRGB(ColorMode clMode, byte Y, byte Cr, byte Cb, ref byte R, ref byte G, ref byte B)
		{
			// 範囲調整
			float fY = (float)(Y - 16) / 219;
			float fCr = (float)(Cr - 128) / 224;
			float fCb = (float)(Cb - 128) / 224;

			// YCrCb ⇒ RGB 変換
			float fR = Clr_RGB[(int)clMode, 0, 0] * fY + Clr_RGB[(int)clMode, 0, 1] * fCb + Clr_RGB[(int)clMode, 0, 2] * fCr;
			float fG = Clr_RGB[(int)clMode, 1, 0] * fY + Clr_RGB[(int)clMode, 1, 1] * fCb + Clr_RGB[(int)clMode, 1, 2] * fCr;
			float fB = Clr_RGB[(int)clMode, 2, 0] * fY + Clr_RGB[(int)clMode, 2, 1] * fCb + Clr_RGB[(int)clMode, 2, 2] * fCr;

			// パック幅[16～235] ⇒ フル幅[0～255]
			fR = fR * 219 + 16 + 0.5f;
			fG = fG * 219 + 16 + 0.5f;
			fB = fB * 219 + 16 + 0.5f;
			R = PackToFullRGB(fR);
			G = PackToFullRGB(fG);
			B = PackToFullRGB(fB);
			return true;
		}

		/// <summary>
		/// YUVPaletteEntry構造体の色をRGBPaletteEntry構造体の色に変換します。
		/// </summary>
		public static bool YUVtoRGB(ColorMode clMode, YUVPaletteEntry yuv, ref RGBPaletteEntry rgb)
		{
			rgb.A = yuv.T;
			return YUVtoRGB(clMode, yuv.Y, yuv.Cr, yuv.Cb, ref rgb.R, ref rgb.G, ref rgb.B);
		}

		/// <summary>
		/// YCrCbのパレットをColor型に変換します。
		/// </summary>
		/// <param name="Y"> YUVPaletteEntryの Y </param>
		/// <param name="Cr"> YUVPaletteEntryの Cr </param>
		/// <param name="Cb"> YUVPaletteEntryの Cb </param>
		/// <param name="A"> YUVPaletteEntryの 透過度 </param>
		/// <returns> 現在設定されている形式のCss色を返します。
		/// </returns>
		public static Color YUVtoColor(ColorMode clMode, byte Y, byte Cr, byte Cb, byte T)
		{
			byte R = 0, G = 0, B = 0;
			YUVtoRGB(clMode, Y, Cr, Cb, ref R, ref G, ref B);
			// T becomes the alpha of the Color.
			return Color.FromArgb(T, R, G, B);
		}

		/// <summary>
		/// RGBの値を 0-255 から 16-235 に変換する。
		/// </summary>
		private static float FullToPackRGB(byte rgb)
		{
			float conv;
			// 0 maps to 16, 255 to 235, and values in between map linearly; 128 gives about 125.9.
			if (rgb < 255)
			{
				if (rgb > 0)
				{
					conv = ((float)rgb / 255F) * 219F + 16F;
				}
				else
				{
					conv = 16F;
				}
			}
			else
			{
				conv = 235F;
			}
			return conv;
		}

		/// <summary>
		/// RGBの値を 16-235 から 0-255 に変換する。
		/// </summary>
		private static byte PackToFullRGB(float rgb)
		{
			byte conv;
			// 16 or below gives 0 and 235 or above gives 255. In between the result is truncated,
			// so 125.5 gives 127.
			if (rgb < 235)
			{
				if (rgb > 16)
				{
					conv = (byte)(((float)(rgb - 16) / 219F) * 255F);
				}
				else
				{
					conv = 0;
				}
			}
			else
			{
				conv = 255;
			}
			return conv;
		}

		/// <summary>
		/// RGBの範囲をチェックする。
		/// </summary>
		/// <returns>範囲内 true, 範囲外 false</returns>
		public static bool VerifySpecificRGBRange(RGBPaletteEntry palette)
		{
			if (palette.R < 0 || palette.R > 255)
			{
				return false;
			}
			else if (palette.G < 0 || palette.G > 255)
			{
				return false;
			}
			else if (palette.B < 0 || palette.B > 255)
			{
				return false;
			}
			else if (palette.A < 0 || palette.A > 255)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// YUVの範囲をチェックする。
		/// </summary>
		/// <returns>範囲内 true, 範囲外 false</returns>
		public static bool VerifySpecificYUVRange(YUVPaletteEntry palette)
		{
			// Y must be 16 to 235, and Cr and Cb must be 16 to 240; T is a byte, so only Y, Cr and
			// Cb can fail this check.
			if (palette.Y < 16 || palette.Y > 235)
			{
				return false;
			}
			else if (palette.Cr < 16 || palette.Cr > 240)
			{
				return false;
			}
			else if (palette.Cb < 16 || palette.Cb > 240)
			{
				return false;
			}
			else if (palette.T < 0 || palette.T > 255)
			{
				return false;
			}
			return true;
		}
	}
}
