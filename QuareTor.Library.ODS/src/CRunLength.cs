/*
 * Expands run-length coded 8-bit pixel values, reading the source as a bit stream through
 * CBitAccess. Each nonzero byte becomes one pixel, and a zero byte starts an escape that gives a
 * run length and, optionally, a color. Decoding stops after iOrgHeight end-of-line codes, and runs
 * are written back to back into pDstData with no per-line padding. Any exception, such as reading
 * past the source or writing past the destination, makes the method return false.
 */
using System;

namespace QuareTor.Library.ODS
{
    /// <summary>
    /// ランレングス圧縮データを展開するクラス
    /// </summary>
    public class CRunLength
    {
        public static bool Unpack_RunLength(Byte[] pSrcData, int iOrgHeight, Byte[] pDstData)
        {
            CBitAccess bitAccess = new CBitAccess(pSrcData);

            try
            {
                UInt64 ulColorIndex;
                int iRunLength;
                int iDsIndex = 0;

                // The line counter advances only on an end-of-line code, so a height of 0 returns
                // true without reading anything.
                for (int iVIndex = 0; iVIndex != iOrgHeight; )
                {
                    ulColorIndex = bitAccess.GetValue(8);
                    if (ulColorIndex == 0x00)
                    {
                        /* 2-bit flag after a zero byte
                         *
                         * 00+6bit		: 0 = line end, else 6bit pixels of color 0
                         * 01+14bit		: 14bit pixels of color 0
                         * 10+6bit+8bit	: 6bit pixels of 8bit color
                         * 11+14bit+8bit	: 14bit pixels of 8bit color
                        */
                        if (bitAccess.GetValue(1) == 0)
                        {
                            if (bitAccess.GetValue(1) == 0)
                            {
                                iRunLength = (int)bitAccess.GetValue(6);
                                // A zero 6-bit run after the 00 flags marks the end of a line; the
                                // write loop below then writes nothing.
                                if (iRunLength == 0)
                                {
                                    iVIndex++;
                                }
                            }
                            else
                            {
                                iRunLength = (int)bitAccess.GetValue(14);
                            }
                        }
                        else
                        {
                            if (bitAccess.GetValue(1) == 0)
                            {
                                // For example, bytes 0x00 0x83 0x07 give flags 1 and 0, a 6-bit
                                // run of 3, then color 0x07, producing three pixels of 7.
                                iRunLength = (int)bitAccess.GetValue(6);
                                ulColorIndex = bitAccess.GetValue(8);
                            }
                            else
                            {
                                iRunLength = (int)bitAccess.GetValue(14);
                                ulColorIndex = bitAccess.GetValue(8);
                            }
                        }
                    }
                    else
                    {
                        // A nonzero byte is itself the color of a single pixel.
                        iRunLength = 1;
                    }

                    // The post-decrement writes exactly iRunLength copies; a 14-bit run allows up
                    // to 16383.
                    while ((iRunLength--) != 0)
                    {
                        pDstData[iDsIndex++] = (Byte)ulColorIndex;
                    }
                }
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }
    }
}
