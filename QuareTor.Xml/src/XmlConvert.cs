/*
 * Converts between the text stored in XML and typed values, in both directions.
 * ConvertStringToObject picks a conversion by comparing the requested Type against a fixed list of
 * primitive types, byte arrays and Guid, and returns null for any other type.
 * ConvertObjcetToString writes byte arrays as hex digits and booleans in lower case, so the reader
 * can parse them back.
 */
using System;

namespace QuareTor.Xml
{
	// ************************************************************
	/// <summary>
	/// DbNodeのためのデータ型変換クラスです。
	/// DbNodeの内部で使っているので、
	/// ユーザーは直接使わなくてもＯＫです
	/// </summary>
	// ************************************************************
	public class XmlConvert
	{
		// ******************************************************
		/// <summary>
		/// ドキュメント内の文字値を指定された型にする
		/// </summary>
		/// <param name="srcText">文字列元の値</param>
		/// <param name="type">変換先の指定(システム型情報)</param>
		/// <returns>型にした値の結果</returns>
		// ******************************************************
		public static object ConvertStringToObject(string srcText, Type type)
		{
			object destObj = null;

			if(type == typeof(Int32))
			{
				// The Convert methods parse with the current culture and throw FormatException or
				// OverflowException on bad text; for a null string the numeric ones return 0.
				destObj = Convert.ToInt32(srcText);
			}
			else if(type == typeof(UInt32))
			{
				destObj = Convert.ToUInt32(srcText);
			}
			else if(type == typeof(Int64))
			{
				destObj = Convert.ToInt64(srcText);
			}
			else if(type == typeof(UInt64))
			{
				destObj = Convert.ToUInt64(srcText);
			}
			else if(type == typeof(Int16))
			{
				destObj = Convert.ToInt16(srcText);
			}
			else if(type == typeof(UInt16))
			{
				destObj = Convert.ToUInt16(srcText);
			}
			else if(type == typeof(Boolean))
			{
				destObj = Convert.ToBoolean(srcText);
			}
			else if(type == typeof(Byte))
			{
				destObj = Convert.ToByte(srcText);
			}
			else if(type == typeof(SByte))
			{
				destObj = Convert.ToSByte(srcText);
			}
			else if(type == typeof(Char))
			{
				destObj = Convert.ToChar(srcText);
			}
			else if(type == typeof(Decimal))
			{
				destObj = Convert.ToDecimal(srcText);
			}
			else if(type == typeof(Double))
			{
				destObj = Convert.ToDouble(srcText);
			}
			else if(type == typeof(Single))
			{
				destObj = Convert.ToSingle(srcText);
			}
			else if(type == typeof(String))
			{
				destObj = Convert.ToString((string)srcText);
			}
			else if(type == typeof(Byte[]))	// テキストが byte[] 型のとき
			{
				// Each pair of characters is one hex byte: "0AFF" gives {10, 255}, and an odd
				// final character is dropped, so "0A1" gives {10}.
				byte[]	destByteArray = new byte[srcText.Length / 2];

				for(int loop = 0; loop < srcText.Length / 2; loop++)
				{
					string cutString = srcText.Substring(loop * 2, 2);
					destByteArray[loop] = Convert.ToByte(cutString, 16);
				}
				destObj = destByteArray;
			}
			else if(type == typeof(System.Guid))	// テキストが Guid 型のとき
			{
				// Fully qualified because this class shares the name XmlConvert.
				destObj = System.Xml.XmlConvert.ToGuid(srcText);
			}
			else
			{
				destObj = null;
			}
			return destObj;
		}

		// ******************************************************
		/// <summary>
		/// 指定値をドキュメントに格納可能な文字列に変換する
		/// </summary>
		/// <param name="obj">変換前の値</param>
		/// <param name="destString">変換後の値(返す値)</param>
		// ******************************************************
		public static void ConvertObjcetToString(object obj, ref string destString)
		{
			// ファイルに書き出す文字列に変える

			if(obj is System.Array)	// 配列の場合
			{
				// Any array is cast to byte[], so only byte arrays are accepted. For example, {10,
				// 255} gives "0A-FF", and removing the dashes gives "0AFF", the form read back
				// above.
				string byteString = System.BitConverter.ToString((byte[])obj);
				destString = byteString.Replace("-", null);
			}
			else
			{
				// A null value gives an empty string.
				destString = Convert.ToString(obj);
				if(obj is bool)			// 真偽値なら小文字にして代入
				{
					// Convert.ToString writes "True" and "False"; lower case gives "true" and
					// "false", the XML Schema boolean spelling.
					destString = destString.ToLower();
				}
			}
		}
	}
}
