/*
 * Packs values of primitive types into big-endian byte arrays and unpacks them, taking each
 * field's width from the runtime type of the boxed value. ToByteArray sizes its output with
 * getByteArrayLength and writes the values back to back after an nOfs-byte gap. FromByteArray
 * walks the same layout, using the objects it is given as a type template, and replaces each
 * object with the decoded value. The fixed-width helpers write and read 16, 32 and 64-bit integers
 * high byte first, and the Swap methods reverse byte order, in the isSwap overloads only when
 * isSwap is true.
 */
using System;
using QuareTor.Resource;

namespace QuareTor.Library
{
	/// <summary>
	/// 基本型クラスを提供するクラス。
	/// </summary>
	/// <remarks>すべての演算はビッグ・エンディアンで行われます。</remarks>
	public class ConvertTypes
	{
		/// <summary>
		/// バイト配列に格納するパラメータの配列の長さを返します。
		/// </summary>
		/// <param name="src">パラメータの配列。</param>
		/// <returns>バイト配列に格納するパラメータの配列の長さ。</returns>
		private static int getByteArrayLength(params object[] src)
		{
			// Counts 1 byte for byte, sbyte and bool; 2 for short, ushort and char; 4 for int,
			// uint and float; 8 for long, ulong and double; 12 for decimal; and 2 per UTF-16 code
			// unit of a string. So (byte)1, 7 and "ab" give 1 + 4 + 4 = 9.
			int nLength = 0;
			for (int i = 0; i < src.Length; ++i)
			{
				try
				{
					if (src[i].GetType() == typeof(SByte) ||
						src[i].GetType() == typeof(Byte))
					{
						++nLength;
						continue;
					}
					else if (src[i].GetType() == typeof(UInt16) ||
						src[i].GetType() == typeof(Int16) ||
						src[i].GetType() == typeof(Char))
					{
						nLength += 2;
						continue;
					}
					else if (src[i].GetType() == typeof(UInt32) ||
						src[i].GetType() == typeof(Int32) ||
						src[i].GetType() == typeof(Single))
					{
						nLength += 4;
						continue;
					}
					else if (src[i].GetType() == typeof(UInt64) ||
						src[i].GetType() == typeof(Int64) ||
						src[i].GetType() == typeof(Double))
					{
						nLength += 8;
						continue;
					}
					else if (src[i].GetType() == typeof(Decimal))
					{
						nLength += 12;
						continue;
					}
					else if (src[i].GetType() == typeof(Boolean))
					{
						++nLength;
						continue;
					}
					else if (src[i].GetType() == typeof(String))
					{
						nLength += ((String)src[i]).Length * 2;
						continue;
					}
				}
				catch (Exception)
				{
					// A null element makes GetType throw, and the whole length becomes 0.
					return 0;
				}

				// 以外はすべて例外
				throw new InvalidCastException(
					string.Format(MessageResourceAccessor.GetMessage("ConvertError_InvalidType"),
						src[i].GetType().ToString()));
			}
			return nLength;
		}

		#region バイト配列変換

		/// <summary>
		/// バイト配列を基本型クラスに変換します。
		/// </summary>
		/// <param name="src">基本型クラスに変換するバイト配列。</param>
		/// <param name="dest">基本型クラスに変換された値を格納するパラメータの配列。</param>
		/// <returns>変換できた場合はTrue、できなかった場合はFalseを返します。</returns>
		public static bool FromByteArray(byte[] src, params object[] dest)
		{
			return FromByteArray(src, 0, dest);
		}

		/// <summary>
		/// バイト配列を基本型クラスに変換します。
		/// </summary>
		/// <param name="src">基本型クラスに変換するバイト配列。</param>
		/// <param name="nOfs">変換開始オフセット。</param>
		/// <param name="dest">基本型クラスに変換された値を格納するパラメータの配列。</param>
		/// <returns>変換できた場合はTrue、できなかった場合はFalseを返します。</returns>
		public static bool FromByteArray(byte[] src, int nOfs, params object[] dest)
		{
			// The current type of each dest element decides how many bytes are read and how they
			// are decoded, so a plain 0 is an Int32 and takes 4 bytes, while (short)0 takes 2.
			// Results are stored into the params array itself, so the caller sees them only when
			// it passes an object[] rather than separate arguments. For example, bytes 01 02 00 00
			// 00 05 with dest { (short)0, 0 } give 258 and 5.
			int j = 0;
			for (int i = 0; i < dest.Length; ++i)
			{
				try
				{
					if (dest[i].GetType() == typeof(SByte) ||
						dest[i].GetType() == typeof(Byte))
					{
						// For SByte the byte is reinterpreted, so 0xFF gives -1.
						dest[i] = dest[i] is SByte ? (object)(sbyte)src[nOfs + j] : src[nOfs + j];
						++j;
						continue;
					}
					else if (dest[i].GetType() == typeof(UInt16) ||
						dest[i].GetType() == typeof(Int16) ||
						dest[i].GetType() == typeof(Char))
					{
						Int16 n16 = ByteArrayToInt16(src, nOfs + j);
						// All three 2-byte types share one big-endian read; UInt16 and Char
						// reinterpret the same 16 bits.
						dest[i] = dest[i] is Int16 ? (object)n16 : dest[i] is UInt16 ? (object)(UInt16)n16 : (object)(Char)n16;
						j += 2;
						continue;
					}
					else if (dest[i].GetType() == typeof(UInt32) ||
						dest[i].GetType() == typeof(Int32) ||
						dest[i].GetType() == typeof(Single))
					{
						Int32 n32 = ByteArrayToInt32(src, nOfs + j);
						// A float is rebuilt from its bit pattern; GetBytes and ToSingle use the
						// same machine byte order, so the two cancel out.
						dest[i] = dest[i] is Int32 ? (object)n32 : dest[i] is UInt32 ? (object)(UInt32)n32 : (object)BitConverter.ToSingle(BitConverter.GetBytes(n32), 0);
						j += 4;
						continue;
					}
					else if (dest[i].GetType() == typeof(UInt64) ||
						dest[i].GetType() == typeof(Int64) ||
						dest[i].GetType() == typeof(Double))
					{
						Int64 n64 = ByteArrayToInt64(src, nOfs + j);
						dest[i] = dest[i] is Int64 ? (object)n64 : dest[i] is UInt64 ? (object)(UInt64)n64 : (object)BitConverter.Int64BitsToDouble(n64);
						j += 8;
						continue;
					}
					else if (dest[i].GetType() == typeof(Decimal))
					{
						// 12 bytes are stepped over, and the decimal element keeps its old value.
						j += 12;
						continue;
					}
					else if (dest[i].GetType() == typeof(Boolean))
					{
						// Any non-zero byte reads as true.
						dest[i] = (src[nOfs + j] == 0 ? false : true);
						++j;
						continue;
					}
				}
				catch (Exception)
				{
					// Index overruns and null elements end here with false, but elements converted
					// before the failure keep their new values.
					return false;
				}

				// 以外はすべて例外
				throw new InvalidCastException(
					string.Format(MessageResourceAccessor.GetMessage("ConvertError_InvalidType"),
						dest[i].GetType().ToString()));
			}
			return true;
		}

		/// <summary>
		/// 基本型クラスをバイト配列に変換します。
		/// </summary>
		/// <param name="dest">パラメータを格納するバイト配列。</param>
		/// <param name="src">バイト配列に変換するパラメータの配列。</param>
		/// <returns>変換できた場合はTrue、できなかった場合はFalseを返します。</returns>
		public static bool ToByteArray(ref byte[] dest, params object[] src)
		{
			return ToByteArray(ref dest, 0, src);
		}

		/// <summary>
		/// 基本型クラスをバイト配列に変換します。
		/// </summary>
		/// <param name="dest">パラメータを格納するバイト配列。</param>
		/// <param name="nOfs">パラメータ格納開始オフセット。</param>
		/// <param name="src">バイト配列に変換するパラメータの配列。</param>
		/// <returns>変換できた場合はTrue、できなかった場合はFalseを返します。</returns>
		public static bool ToByteArray(ref byte[] dest, int nOfs, params object[] src)
		{
			// The incoming array is replaced: the new one has nOfs plus the packed length, and its
			// first nOfs bytes stay zero.
			dest = null;
			dest = new byte[nOfs + getByteArrayLength(src)];
			int j = 0;
			for (int i = 0; i < src.Length; ++i)
			{
				try
				{
					if (src[i].GetType() == typeof(SByte) ||
						src[i].GetType() == typeof(Byte))
					{
						// An sbyte keeps its bit pattern, so -1 is stored as 0xFF.
						dest[j + nOfs] = src[i] is SByte ? (byte)(SByte)src[i] : (byte)src[i];
						++j;
						continue;
					}
					else if (src[i].GetType() == typeof(UInt16) ||
						src[i].GetType() == typeof(Int16) ||
						src[i].GetType() == typeof(Char))
					{
						// UInt16 and Char are cast to Int16 only to share one writer; the stored
						// bits are the same.
						Int16ToByteArray(src[i] is Int16 ? (Int16)src[i] : src[i] is UInt16 ? (Int16)(UInt16)src[i] : (Int16)(Char)src[i], ref dest, j + nOfs);
						j += 2;
						continue;
					}
					else if (src[i].GetType() == typeof(UInt32) ||
						src[i].GetType() == typeof(Int32) ||
						src[i].GetType() == typeof(Single))
					{
						// A float is stored as its IEEE bit pattern, high byte first.
						Int32ToByteArray(src[i] is Int32 ? (Int32)src[i] : src[i] is UInt32 ? (Int32)(UInt32)src[i] : BitConverter.ToInt32(BitConverter.GetBytes((Single)src[i]), 0), ref dest, j + nOfs);
						j += 4;
						continue;
					}
					else if (src[i].GetType() == typeof(UInt64) ||
						src[i].GetType() == typeof(Int64) ||
						src[i].GetType() == typeof(Double))
					{
						Int64ToByteArray(src[i] is Int64 ? (long)src[i] : src[i] is UInt64 ? (long)(UInt64)src[i] : BitConverter.DoubleToInt64Bits((Double)src[i]), ref dest, j + nOfs);
						j += 8;
						continue;
					}
					else if (src[i].GetType() == typeof(Decimal))
					{
						// Decimal.GetBits holds the 96-bit integer in elements 0 to 2, low to
						// high, and sign and scale in element 3. Only the integer is written,
						// highest part first, so 1.5m and 15m produce the same 12 bytes.
						int[] bits = Decimal.GetBits((Decimal)src[i]);
						int p1 = bits[2];
						int p2 = bits[1];
						int p3 = bits[0];
						Int32ToByteArray(p1, ref dest, j + nOfs);
						Int32ToByteArray(p2, ref dest, j + nOfs + 4);
						Int32ToByteArray(p3, ref dest, j + nOfs + 8);
						j += 12;
						continue;
					}
					else if (src[i].GetType() == typeof(Boolean))
					{
						dest[j + nOfs] = (Boolean)src[i] ? (byte)1 : (byte)0;
						++j;
						continue;
					}
					else if (src[i].GetType() == typeof(String))
					{
						String str = src[i] as String;
						for (int x = 0; x < str.Length; ++x)
						{
							// Each UTF-16 code unit is stored high byte first with no length or
							// terminator, so "A" becomes 00 41.
							dest[j + nOfs] = (byte)((int)str[x] >> 8);
							dest[j + nOfs + 1] = (byte)((int)str[x] & 0xff);
							j += 2;
						}
						continue;
					}
				}
				catch (Exception)
				{
					// A null element ends here with false. It also made getByteArrayLength return
					// 0, so dest is only nOfs bytes long and holds whatever was written before the
					// failure.
					return false;
				}

				// 以外はすべて例外
				throw new InvalidCastException(
					string.Format(MessageResourceAccessor.GetMessage("ConvertError_InvalidType"),
						src[i].GetType().ToString()));
			}
			return true;
		}

		/// <summary>
		/// 16ビット整数をバイト配列に変換します。
		/// </summary>
		/// <param name="src">バイト配列に変換する16ビット整数。</param>
		/// <returns>値を格納したバイト配列を返します。</returns>
		public static byte[] Int16ToByteArray(Int16 src)
		{
			byte[] dest = new byte[2];
			// The shift is arithmetic, but the byte cast keeps only the low 8 bits, so -2 becomes
			// FF FE.
			dest[0] = (byte)(src >> 8);
			dest[1] = (byte)(src & 0xff);
			return dest;
		}
		
		/// <summary>
		/// 16ビット整数をバイト配列に変換します。
		/// </summary>
		/// <param name="src">バイト配列に変換する16ビット整数。</param>
		/// <param name="dest">値を格納するバイト配列。</param>
		/// <param name="nOfs">書き込み開始オフセット。</param>
		/// <returns>値を格納したバイト配列を返します。</returns>
		public static bool Int16ToByteArray(Int16 src, ref byte[] dest, int nOfs)
		{
			// nOfs must leave room for 2 bytes, or an IndexOutOfRangeException is thrown instead
			// of a false result.
			dest[nOfs] = (byte)(src >> 8);
			dest[nOfs + 1] = (byte)(src & 0xff);
			return true;
		}

		/// <summary>
		/// 符号なし16ビット整数をバイト配列に変換します。
		/// </summary>
		/// <param name="src">バイト配列に変換する16ビット整数。</param>
		/// <returns>値を格納したバイト配列を返します。</returns>
		public static byte[] UInt16ToByteArray(UInt16 src)
		{
			// The cast keeps the bits, so 65534 is written as FF FE.
			return Int16ToByteArray((Int16)src);
		}

		/// <summary>
		/// 32ビット整数をバイト配列に変換します。
		/// </summary>
		/// <param name="src">バイト配列に変換する32ビット整数。</param>
		/// <returns>値を格納したバイト配列を返します。</returns>
		public static byte[] Int32ToByteArray(Int32 src)
		{
			byte[] dest = new byte[4];
			// 0x11223344 becomes 11 22 33 44.
			dest[0] = (byte)(src >> 24);
			dest[1] = (byte)(src >> 16 & 0xff);
			dest[2] = (byte)(src >> 8 & 0xff);
			dest[3] = (byte)(src & 0xff);
			return dest;
		}
		
		/// <summary>
		/// 32ビット整数をバイト配列に変換します。
		/// </summary>
		/// <param name="src">バイト配列に変換する32ビット整数。</param>
		/// <param name="dest">値を格納するバイト配列。</param>
		/// <param name="nOfs">書き込み開始オフセット。</param>
		/// <returns>値を格納したバイト配列を返します。</returns>
		public static bool Int32ToByteArray(Int32 src, ref byte[] dest, int nOfs)
		{
			dest[nOfs] = (byte)(src >> 24);
			dest[nOfs + 1] = (byte)(src >> 16 & 0xff);
			dest[nOfs + 2] = (byte)(src >> 8 & 0xff);
			dest[nOfs + 3] = (byte)(src & 0xff);
			return true;
		}

		/// <summary>
		/// 符号なし32ビット整数をバイト配列に変換します。
		/// </summary>
		/// <param name="src">バイト配列に変換する32ビット整数。</param>
		/// <returns>値を格納したバイト配列を返します。</returns>
		public static byte[] UInt32ToByteArray(UInt32 src)
		{
			return Int32ToByteArray((Int32)src);
		}

		/// <summary>
		/// 符号なし64ビット整数をバイト配列に変換します。
		/// </summary>
		/// <param name="src">バイト配列に変換する64ビット整数。</param>
		/// <param name="dest">値を格納するバイト配列。</param>
		/// <param name="nOfs">書き込み開始オフセット。</param>
		/// <returns>値を格納したバイト配列を返します。</returns>
		public static bool Int64ToByteArray(Int64 src, ref byte[] dest, int nOfs)
		{
			// Eight bytes, high first; -1 gives eight FF bytes.
			dest[nOfs] = (byte)(src >> 56);
			dest[nOfs + 1] = (byte)(src >> 48 & 0xff);
			dest[nOfs + 2] = (byte)(src >> 40 & 0xff);
			dest[nOfs + 3] = (byte)(src >> 32 & 0xff);
			dest[nOfs + 4] = (byte)(src >> 24 & 0xff);
			dest[nOfs + 5] = (byte)(src >> 16 & 0xff);
			dest[nOfs + 6] = (byte)(src >> 8 & 0xff);
			dest[nOfs + 7] = (byte)(src & 0xff);
			return true;
		}

		/// <summary>
		/// バイト配列を16ビット整数型に変換します。
		/// </summary>
		/// <param name="src">16ビット整数に変換するバイト配列。</param>
		/// <param name="nOfs">読み込み開始オフセット。</param>
		/// <returns>変換された16ビット整数を返します。</returns>
		public static Int16 ByteArrayToInt16(byte[] src, int nOfs)
		{
			// The int 0xFFFE is narrowed to Int16 by dropping its upper bits, so in the default
			// unchecked context FF FE reads as -2.
			Int16 nRet = (Int16)(src[nOfs] << 8 |
				src[nOfs + 1]);
			return nRet;

		}

		/// <summary>
		/// バイト配列を16ビット整数型に変換します。
		/// </summary>
		/// <param name="src">16ビット整数に変換するバイト配列。</param>
		/// <returns>変換された16ビット整数を返します。</returns>
		public static Int16 ByteArrayToInt16(byte[] src)
		{
			return ByteArrayToInt16(src, 0);
		}

		/// <summary>
		/// バイト配列を符号付き16ビット整数に変換します。
		/// </summary>
		/// <param name="src">符号付き16ビット整数に変換するバイト配列。</param>
		/// <param name="nOfs">読み込み開始オフセット。</param>
		/// <returns>変換された16ビット整数を返します。</returns>
		public static UInt16 ByteArrayToUInt16(byte[] src, int nOfs)
		{
			// Reinterprets the same 16 bits, so FF FE gives 65534.
			return (UInt16)ByteArrayToInt16(src, nOfs);
		}

		/// <summary>
		/// バイト配列を符号付き16ビット整数に変換します。
		/// </summary>
		/// <param name="src">符号付き16ビット整数に変換するバイト配列。</param>
		/// <returns>変換された16ビット整数を返します。</returns>
		public static UInt16 ByteArrayToUInt16(byte[] src)
		{
			return (UInt16)ByteArrayToInt16(src, 0);
		}

		/// <summary>
		/// バイト配列を32ビット整数型に変換します。
		/// </summary>
		/// <param name="src">32ビット整数に変換するバイト配列。</param>
		/// <param name="nOfs">読み込み開始オフセット。</param>
		/// <returns>変換された32ビット整数を返します。</returns>
		public static Int32 ByteArrayToInt32(byte[] src, int nOfs)
		{
			// A first byte of 0x80 or more lands in the sign bit and makes the result negative.
			Int32 nRet = (Int32)(src[nOfs] << 24 | src[nOfs + 1] << 16 |
				src[nOfs + 2] << 8 | src[nOfs + 3]);
			return nRet;

		}

		/// <summary>
		/// バイト配列を32ビット整数型に変換します。
		/// </summary>
		/// <param name="src">32ビット整数に変換するバイト配列。</param>
		/// <returns>変換された32ビット整数を返します。</returns>
		public static Int32 ByteArrayToInt32(byte[] src)
		{
			return ByteArrayToInt32(src, 0);
		}

		/// <summary>
		/// バイト配列を符号付き32ビット整数に変換します。
		/// </summary>
		/// <param name="src">符号付き32ビット整数に変換するバイト配列。</param>
		/// <param name="nOfs">読み込み開始オフセット。</param>
		/// <returns>変換された32ビット整数を返します。</returns>
		public static UInt32 ByteArrayToUInt32(byte[] src, int nOfs)
		{
			return (UInt32)ByteArrayToInt32(src, nOfs);
		}

		/// <summary>
		/// バイト配列を符号付き32ビット整数に変換します。
		/// </summary>
		/// <param name="src">符号付き32ビット整数に変換するバイト配列。</param>
		/// <returns>変換された32ビット整数を返します。</returns>
		public static UInt32 ByteArrayToUInt32(byte[] src)
		{
			return (UInt32)ByteArrayToInt32(src, 0);
		}

		/// <summary>
		/// バイト配列を64ビット整数型に変換します。
		/// </summary>
		/// <param name="src">64ビット整数に変換するバイト配列。</param>
		/// <param name="nOfs">読み込み開始オフセット。</param>
		/// <returns>変換された64ビット整数を返します。</returns>
		public static Int64 ByteArrayToInt64(byte[] src, int nOfs)
		{
			Int32 nRet1 = (Int32)(src[nOfs] << 24 | src[nOfs + 1] << 16 |
				src[nOfs + 2] << 8 | src[nOfs + 3]);
			Int32 nRet2 = (Int32)(src[nOfs + 4] << 24 | src[nOfs + 5] << 16 |
				src[nOfs + 6] << 8 | src[nOfs + 7]);
			// The low half goes through UInt32 so its sign is not spread into the high half; 00 00
			// 00 01 FF FF FF FF gives 0x1FFFFFFFF.
			return (Int64)nRet1 << 32 | (Int64)(UInt32)nRet2;

		}

		/// <summary>
		/// バイト配列を64ビット整数型に変換します。
		/// </summary>
		/// <param name="src">64ビット整数に変換するバイト配列。</param>
		/// <returns>変換された64ビット整数を返します。</returns>
		public static Int64 ByteArrayToInt64(byte[] src)
		{
			return ByteArrayToInt64(src, 0);
		}

		/// <summary>
		/// バイト配列を符号付き64ビット整数に変換します。
		/// </summary>
		/// <param name="src">符号付き64ビット整数に変換するバイト配列。</param>
		/// <param name="nOfs">読み込み開始オフセット。</param>
		/// <returns>変換された64ビット整数を返します。</returns>
		public static UInt64 ByteArrayToUInt64(byte[] src, int nOfs)
		{
			return (UInt64)ByteArrayToInt64(src, nOfs);
		}

		/// <summary>
		/// バイト配列を符号付き64ビット整数に変換します。
		/// </summary>
		/// <param name="src">符号付き64ビット整数に変換するバイト配列。</param>
		/// <returns>変換された64ビット整数を返します。</returns>
		public static UInt64 ByteArrayToUInt64(byte[] src)
		{
			return (UInt64)ByteArrayToInt64(src, 0);
		}

		#endregion

		#region エンディアン変換

		/// <summary>
		/// 16ビットの値をエンディアン変換します。
		/// </summary>
		/// <param name="src">エンディアン変換する16ビットの値。</param>
		/// <returns>エンディアン変換された値を返す。</returns>
		public static Int16 SwapInt16(Int16 src)
		{
			// Masking with 0xff removes the sign bits a right shift adds to negative values, and
			// the cast drops what the left shift pushes above bit 15; 0x1234 becomes 0x3412.
			return (Int16)((src >> 8) & 0xff | src << 8);
		}

		/// <summary>
		/// 16ビットの値をエンディアン変換します。
		/// </summary>
		/// <param name="src">エンディアン変換する16ビットの値。</param>
		/// <param name="isSwap">変換を行うか行わないか。</param>
		/// <returns>エンディアン変換された値を返す。</returns>
		public static Int16 SwapInt16(Int16 src, Boolean isSwap)
		{
			// With isSwap false the value comes back unchanged; every isSwap overload follows this
			// rule.
			if (!isSwap)
			{
				return src;
			}
			else
			{
				return SwapInt16(src);
			}
		}

		/// <summary>
		/// 符号付き16ビットの値をエンディアン変換します。
		/// </summary>
		/// <param name="src">エンディアン変換する符号付き16ビットの値。</param>
		/// <returns>エンディアン変換された値を返す。</returns>
		public static UInt16 SwapUInt16(UInt16 src)
		{
			return (UInt16)SwapInt16((Int16)src);
		}

		/// <summary>
		/// 符号付き16ビットの値をエンディアン変換します。
		/// </summary>
		/// <param name="src">エンディアン変換する符号付き16ビットの値。</param>
		/// <param name="isSwap">変換を行うか行わないか。</param>
		/// <returns>エンディアン変換された値を返す。</returns>
		public static UInt16 SwapUInt16(UInt16 src, Boolean isSwap)
		{
			if (!isSwap)
			{
				return src;
			}
			else
			{
				return SwapUInt16(src);
			}
		}

		/// <summary>
		/// 32ビットの値をエンディアン変換します。
		/// </summary>
		/// <param name="src">エンディアン変換する32ビットの値。</param>
		/// <returns>エンディアン変換された値を返す。</returns>
		public static Int32 SwapInt32(Int32 src)
		{
			Int16 n = SwapInt16((Int16)(src >> 16));
			Int16 m = SwapInt16((Int16)(src & 0xffff));
			// Each half is byte-swapped and the halves trade places; n goes through UInt16 so its
			// sign does not fill the upper half. 0x11223344 becomes 0x44332211.
			return (Int32)m << 16 | (UInt16)n;
		}

		/// <summary>
		/// 32ビットの値をエンディアン変換します。
		/// </summary>
		/// <param name="src">エンディアン変換する32ビットの値。</param>
		/// <param name="isSwap">変換を行うか行わないか。</param>
		/// <returns>エンディアン変換された値を返す。</returns>
		public static Int32 SwapInt32(Int32 src, Boolean isSwap)
		{
			if (!isSwap)
			{
				return src;
			}
			else
			{
				return SwapInt32(src);
			}
		}

		/// <summary>
		/// 符号付き32ビットの値をエンディアン変換します。
		/// </summary>
		/// <param name="src">エンディアン変換する符号付き32ビットの値。</param>
		/// <returns>エンディアン変換された値を返す。</returns>
		public static UInt32 SwapUInt32(UInt32 src)
		{
			// The four masked parts never overlap, so adding them equals OR-ing them; 0x11223344
			// gives 0x44332211.
			return (UInt32)((src >> 24 & 0xff) +
				(src >> 8 & 0xff00) + (src << 8 & 0xff0000) +
				(src << 24 & 0xff000000));
		}

		/// <summary>
		/// 符号付き32ビットの値をエンディアン変換します。
		/// </summary>
		/// <param name="src">エンディアン変換する符号付き32ビットの値。</param>
		/// <param name="isSwap">変換を行うか行わないか。</param>
		/// <returns>エンディアン変換された値を返す。</returns>
		public static UInt32 SwapUInt32(UInt32 src, Boolean isSwap)
		{
			if (!isSwap)
			{
				return src;
			}
			else
			{
				return SwapUInt32(src);
			}
		}

		/// <summary>
		/// 64ビットの値をエンディアン変換します。
		/// </summary>
		/// <param name="src">エンディアン変換する64ビットの値。</param>
		/// <returns>エンディアン変換された値を返す。</returns>
		public static Int64 SwapInt64(Int64 src)
		{
			Int32 s = SwapInt32((Int32)(src >> 32));
			Int32 t = SwapInt32((Int32)(src & 0xffffffff));
			// Same scheme as SwapInt32 one size up; the UInt32 cast keeps s from sign-extending
			// into the upper 32 bits.
			return (Int64)t << 32 | (UInt32)s;
		}

		/// <summary>
		/// 64ビットの値をエンディアン変換します。
		/// </summary>
		/// <param name="src">エンディアン変換する64ビットの値。</param>
		/// <param name="isSwap">変換を行うか行わないか。</param>
		/// <returns>エンディアン変換された値を返す。</returns>
		public static Int64 SwapInt64(Int64 src, Boolean isSwap)
		{
			if (!isSwap)
			{
				return src;
			}
			else
			{
				return SwapInt64(src);
			}
		}

		/// <summary>
		/// 符号付き64ビットの値をエンディアン変換します。
		/// </summary>
		/// <param name="src">エンディアン変換する符号付き64ビットの値。</param>
		/// <returns>エンディアン変換された値を返す。</returns>
		public static UInt64 SwapUInt64(UInt64 src)
		{
			// Reinterprets as Int64 and back, so the bytes are reversed exactly as for a signed
			// value.
			return (UInt64)SwapInt64((Int64)src);
		}

		/// <summary>
		/// 符号付き64ビットの値をエンディアン変換します。
		/// </summary>
		/// <param name="src">エンディアン変換する符号付き64ビットの値。</param>
		/// <param name="isSwap">変換を行うか行わないか。</param>
		/// <returns>エンディアン変換された値を返す。</returns>
		public static UInt64 SwapUInt64(UInt64 src, Boolean isSwap)
		{
			if (!isSwap)
			{
				return src;
			}
			else
			{
				return SwapUInt64(src);
			}
		}

		#endregion
	}
}
