/*
 * Decodes and encodes 8-bit run-length pixel data. Unpack reads the source bit by bit and expands
 * each code into repeated colour bytes until it has seen iOrgHeight end-of-line markers. Pack
 * scans the source row by row and emits literal bytes, short run codes or long run codes, with a
 * two-zero-byte marker after each row. It returns the encoded byte count, or 0 on error or when a
 * line grows past the allowed size. Both methods catch any exception, log it and report failure
 * instead of throwing.
 */
using System;
using QuareTor.Common.Interface;
using QuareTor.Objects.Asset;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.UI.Log;

namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// Decoder クラスの概要の説明です。
	/// </summary>
	public class CRunLength
	{
		/// <summary>
		/// Returns true once iOrgHeight end-of-line codes have been read. pDstData must hold every
		/// expanded pixel; an index past its end is caught, logged and turned into false. Example:
		/// bytes 00 83 05 give a zero byte, flag bit 1 (colour run), flag bit 0 (short), a 6-bit
		/// count of 3 and colour 5, so 5,5,5 is written.
		/// </summary>
		public static bool Unpack_RunLength(byte[] pSrcData, int iOrgHeight, byte[] pDstData)
		{
			ODS.CBitAccess	acsSrc = new ODS.CBitAccess(pSrcData);
			try
			{
				// Index 0 is the 6-bit count of short runs and index 1 is the 14-bit count of long
				// runs.
				uint[] base_bits = { 6, 14 };
				uint base_colour_bits = 8;

				int counts;
				int column;
				int cOffROP;
				uint colour;

				counts = 0;
				column = 0;
				cOffROP = 0;

				// column counts completed lines here, not pixels.
				while(column != iOrgHeight)
				{
					colour  = (uint)acsSrc.GetValue(int.Parse(base_colour_bits.ToString()));
					// A nonzero byte is one literal pixel. A zero byte starts an escape, and the
					// next two flag bits choose its form.
					if(colour == 0) //end of line or run-length code string
					{
						if(acsSrc.GetValue(1) == 0)
						{//end of line or run-length code of colour 0
							if(acsSrc.GetValue(1) == 0) //run-length code counts<=63
							{
								//使用不可領域
								counts = int.Parse(acsSrc.GetValue(6).ToString());
								// A zero 6-bit count after two zero flag bits is the end-of-line
								// marker (bytes 00 00). counts stays 0, so nothing is written for
								// it.
								if(counts == 0)
								{
									column++;
								}
							}
							else //run-length code counts>63
							{
								// This is a long run of colour 0, and colour is still 0 from the
								// read above. Example: 00 40 64 gives a 14-bit count of 100, so
								// 100 zero pixels are written.
								counts = int.Parse(acsSrc.GetValue(int.Parse(base_bits[1].ToString())).ToString());
							}
						}
						else
						{//run-length code string and 2byte colour value coding sequence
							// In colour runs an 8-bit colour follows the count.
							if(acsSrc.GetValue(1) == 0) // run-length counts < 63
							{
								counts = int.Parse(acsSrc.GetValue(int.Parse(base_bits[0].ToString())).ToString());
								colour = (uint)acsSrc.GetValue(int.Parse(base_colour_bits.ToString()));
							}
							else // run-length counts > 63
							{
								counts = int.Parse(acsSrc.GetValue(int.Parse(base_bits[1].ToString())).ToString());
								colour = (uint)acsSrc.GetValue(int.Parse(base_colour_bits.ToString()));
							}
						}
					}
					else
					{
						counts = 1;
					}

					// cOffROP never resets between lines, so the rows are packed back to back with
					// no padding.
					for(; counts != 0; counts--)
					{
						pDstData[cOffROP++] = (byte)colour;
					}
				}
			}
			catch(Exception e)
			{
				QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Error, e.Message);
				QuareTor.UI.Log.LogCtrl.OutPutByKey(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Error, "AnErrorOccurredDuringUnpackRunLength");
				return false;	
			}

			return true;
		}

		/// <summary>
		/// Encodes iOrgWidth*iOrgHeight source bytes into pDstData starting at index 0 and returns
		/// the number of bytes written.
		/// </summary>
		public static int Pack_RunLength(byte[] pSrcData, int iOrgHeight, int iOrgWidth, byte[] pDstData, int iOffset, int maximum_uncompressed_line)
		{
			int cOffSR = 0;
			int cOffEN = 0;
			int column, row;
			byte colour_this, colour_next;
			bool is_end_of_line;
			int start_offset_of_line = 0;
			bool is_pass = false;

			try
			{
				row = 0;
				// column starts at 1 because the first pixel is already held in colour_this. count
				// is the length of the current run.
				column = 1;
				is_end_of_line = false;
				int count = 1;
				colour_this	= pSrcData[cOffSR++];

				while(row != iOrgHeight)      	// 行カウンタ
				{
					// At the right edge the run is forced to end, so runs never cross rows.
					// colour_next becomes the first pixel of the next row, or 0 after the last
					// row, so no byte beyond the image is read.
					if(column == iOrgWidth)      // 右端
					{
						is_end_of_line = true;
						column = 0;

						if(row+1 != iOrgHeight)
						{
							colour_next = pSrcData[cOffSR++];
						}
						else
						{
							colour_next = 0;
						}
					}
					else	// 右端には未到達
					{
						colour_next = pSrcData[cOffSR++];

						// An equal pixel lengthens the run, and nothing is emitted yet.
						if(colour_this == colour_next)
						{
							++column;
							++count;
							continue;
						}
					}


					// A 0 pixel can't be written as a literal because a zero byte starts an
					// escape, so even one such pixel becomes a code: count 1 gives 00 01, and
					// count 100 gives 16384|100 = 0x4064, written as 00 40 64.
					if(colour_this == 0)
					{
						//使用不可領域
						pDstData[cOffEN++] = (byte)0;
						if(count <= 63)
						{
							pDstData[cOffEN++] = (byte)(count&63);
						}
						else
						{
							ushort value = (ushort)(16384 | (count&16383));
							pDstData[cOffEN++] = (byte)((value>>8));
							pDstData[cOffEN++] = (byte)(value);
						}
						
					}
					else if(count <= 2)
					{
						// ランレングス出力
						for(int loop = 0; loop < count; loop++)
						{
							pDstData[cOffEN++] = colour_this;
						}
					}
					else if(count <= 63)
					{
						pDstData[cOffEN++] = (byte)(0);
						pDstData[cOffEN++] = (byte)(128 | ((byte)(count)&63));
						pDstData[cOffEN++] = colour_this;
					}
					else
					{
						pDstData[cOffEN++] = (byte)0;
						// 49152 sets both flag bits. Example: 100 pixels of colour 7 give 00 C0 64
						// 07.
						ushort value = (ushort)(49152 | (count&16383));
						pDstData[cOffEN++] = (byte)((value>>8));
						pDstData[cOffEN++] = (byte)(value);
						pDstData[cOffEN++] = colour_this;
					}
					if(column == iOrgWidth)				// 右端
					{
						is_end_of_line = true;
						column = 0;
					}
					if(is_end_of_line)
					{
						//a size of any line after coding does not exceed a size of a line before coding

						if(( cOffEN - start_offset_of_line) > maximum_uncompressed_line + 2)
						{
							is_pass = true;
							LogCtrl.OutPutByKey(
								LogWindowType.Result
								, LogType.Error
								, "TheSizeOfAnyLineAfterCodingExceedsTheSizeOfTheLineBeforeCoding"
								, new object[] {row + 1, (cOffEN - start_offset_of_line) * 8, iOrgWidth * 8}
								);
						}
						start_offset_of_line = cOffEN;
						is_end_of_line = false;
						row++;      	// 行カウンタ
						// These two zero bytes are the end-of-line marker that Unpack counts.
						pDstData[cOffEN++] = (byte)0;
						pDstData[cOffEN++] = (byte)0;
					}

					// The pixel that broke the run starts the next one. After an edge column was
					// reset to 0, so it becomes 1 for the new row's first pixel.
					colour_this	= colour_next;
					++column;
					count = 1;
				}
			}
			catch(Exception e)
			{
				QuareTor.UI.Log.LogCtrl.OutPut(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Error, e.Message);
				QuareTor.UI.Log.LogCtrl.OutPutByKey(QuareTor.UI.Log.LogWindowType.Result, QuareTor.UI.Log.LogType.Error, "AnErrorOccurredDuringPackRunLength");
				// On an exception the method returns 0, the same as for an oversized line.
				cOffEN = 0;
			}

			if(is_pass)
			{
				return 0;
			}
			return (cOffEN);
		}
	}
}
