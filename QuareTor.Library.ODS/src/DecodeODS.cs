/*
 * Loads a block of data that is split across consecutive packets in a file, skipping a header
 * before each packet's payload. The joined payload is then expanded with CRunLength into one byte
 * per pixel. The static Decode opens and closes the file within a single call. The instance
 * methods instead keep a reader open between OpenESFile and CloseESFile and reuse one buffer for
 * every Decode. Both paths share ReadODSData, which seeks to the data offset and reads the payload
 * chunk by chunk through ReadESFile. Read and decode failures come back as AuthAppResult codes.
 */
using System;
using QuareTor.Common.Error;

namespace QuareTor.Library.ODS
{
    public class DecodeODS
    {
        /// <summary>
        /// Used for the header bytes skipped: 13 + 1 before the first chunk and 13 - 6 before each
        /// later chunk.
        /// </summary>
        public const uint SIZEOF_PES_HEADER_BODY = 13;
        /// <summary>
        /// Upper bound on one chunk, counting its skipped header bytes, so a full chunk's payload
        /// is this value minus the skip.
        /// </summary>
        public const uint MAX_SIZEOF_SEGMENT_DATA = 65522;

        /// <summary>
        /// The file handles of the file this instance opened; the static Decode opens its own.
        /// </summary>
        private System.IO.FileStream m_fs = null;
        /// <summary>
        /// Kept open by OpenESFile so that each instance Decode can seek within the same file.
        /// </summary>
        private System.IO.BinaryReader m_br = null;

        /// <summary>
        /// Allocated by OpenESFile with 1920*1080 bytes and reused as the packed buffer by every
        /// instance Decode. A payload larger than this makes the read return an error.
        /// </summary>
        private Byte[] m_segmentDataBuff = null;

        public DecodeODS()
        {
        }

        /// <summary>
        /// Read ES file -> Unpack Run-length
        /// </summary>
        ///<param name="filePath">Target ES file path.</param>
        ///<param name="dataLength">Data size.</param>
        ///<param name="dataOffset">Data offset.</param>
        ///<param name="width">Image width.</param>
        ///<param name="height">Image height.</param>
        ///<param name="unpackData">Decoded data buffer.</param>
        ///<retval>Cdcgentype</retval>
        public static AuthAppResult Decode(string filePath, ulong dataLength, ulong dataOffset, uint width, uint height, out Byte[] unpackData )
        {
            unpackData = null;
            AuthAppResult appResult = null;

            // Packed buffer sized at two bytes per pixel; a payload larger than this makes
            // ReadESFile return an error.
            Byte[] packData = new Byte[width * height * 2];
            System.IO.FileStream fs = null;
            System.IO.BinaryReader br = null;


            try
            {
                fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                br = new System.IO.BinaryReader(fs);

                appResult = ReadODSData(br, dataLength, dataOffset, packData);
            }
            catch (System.IO.DirectoryNotFoundException e)
            {
                fs = null;
                br = null;
                packData = null;

                System.Console.WriteLine(e.Message);
                // Only a missing directory maps to FileNotFound. A missing file in an existing
                // directory throws FileNotFoundException, which falls to the general Error branch.
                return new AuthAppResult(AuthAppResultCode.FileNotFound);
            }
            catch (System.Exception e)
            {
                if (fs != null)
                {
                    fs.Close();
                }

                if (br != null)
                {
                    br.Close();
                }

                fs = null;
                br = null;
                packData = null;

                System.Console.WriteLine(e.Message);
                return new AuthAppResult(AuthAppResultCode.Error);

            }

            // Reached only when no exception was thrown, so both streams exist here.
            fs.Close();
            br.Close();

            fs = null;
            br = null;

            // ReadODSData always returns a result object. On a failed read, unpackData stays null
            // and that failure is returned as is.
            if (appResult.IsResultSuccess == true)
            {
                // One byte per pixel; a decoded image longer than width*height makes
                // Unpack_RunLength return false.
                unpackData = new Byte[width * height];

                if (CRunLength.Unpack_RunLength(packData, (int)height, unpackData) == false)
                {
                    packData = null;
                    return new AuthAppResult(AuthAppResultCode.DataEngine_DecodeFailed);
                }
            }

            packData = null;
            return appResult;
        }

        /// <summary>
        /// Open ES file
        /// </summary>
        ///<param name="filePath">Target ES file path.</param>
        ///<retval>Cdcgentype</retval>
        public AuthAppResult OpenESFile(string filePath)
        {
            try
            {
                m_segmentDataBuff   = new Byte[1920*1080];
                m_fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                m_br = new System.IO.BinaryReader(m_fs);
            }
            catch (System.IO.DirectoryNotFoundException)
            {
                return new AuthAppResult(AuthAppResultCode.FileNotFound);
            }
            catch (System.Exception)
            {
                return new AuthAppResult(AuthAppResultCode.Error);

            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// Needs both handles from a successful OpenESFile.
        /// </summary>
        public void CloseESFile()
        {
            m_fs.Close();
            m_br.Close();
        }

        /// <summary>
        /// Read ES file -> Unpack Run-length
        /// </summary>
        ///<param name="dataLength">Data size.</param>
        ///<param name="dataOffset">Data offset.</param>
        ///<param name="width">Image width.</param>
        ///<param name="height">Image height.</param>
        ///<param name="unpackData">Decoded data buffer.</param>
        ///<retval>Cdcgentype</retval>
        public AuthAppResult Decode(ulong dataLength, ulong dataOffset, uint width, uint height,  Byte[] unpackData)
        {
            AuthAppResult appResult = null;

            // Read binary data.
            if ((appResult = ReadODSData(m_br, dataLength, dataOffset, m_segmentDataBuff)).IsResultSuccess == false)
            {
                return appResult;
            }

            if (CRunLength.Unpack_RunLength(m_segmentDataBuff, (int)height, unpackData) == false)
            {
                return new AuthAppResult(AuthAppResultCode.DataEngine_DecodeFailed);
            }

            return appResult;
        }

        /// <summary>
        /// Read ODS data
        /// </summary>
        ///<param name="br">BinaryReader of the open file.</param>
        ///<param name="dataLength">Data size.</param>
        ///<param name="dataOffset">Data offset.</param>
        ///<param name="packData">Pack data buffer.</param>
        ///<retval>Cdcgentype</retval>
        private static AuthAppResult ReadODSData(System.IO.BinaryReader br, ulong dataLength, ulong dataOffset, Byte[] packData)
        {
            AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                // Only the low 32 bits of dataLength are used.
                uint remainingDataSize = (uint)dataLength;

                uint seekSize = SIZEOF_PES_HEADER_BODY + 1;
                uint readSize = 0;
                uint writeOffset = 0;

                br.BaseStream.Seek((long)dataOffset, System.IO.SeekOrigin.Begin);

                while (remainingDataSize > 0)
                {
                    // The seek is relative to the current position, so each header is skipped
                    // directly after the previous payload.
                    br.BaseStream.Seek(seekSize, System.IO.SeekOrigin.Current);

                    if (remainingDataSize >= MAX_SIZEOF_SEGMENT_DATA)
                    {
                        // Worked case, dataLength 70000: the first chunk skips 14 and reads 65508,
                        // leaving 70000 - 65522 = 4478. The next chunk skips 7 and reads 4471,
                        // leaving 0.
                        readSize = MAX_SIZEOF_SEGMENT_DATA - seekSize;
                    }
                    else
                    {
                        readSize = remainingDataSize - seekSize;
                    }

                    // A failed or short read stops the loop, and its error result is returned.
                    if ((appResult = ReadESFile(br, packData, writeOffset, readSize)).IsResultSuccess == false)
                    {
                        break;
                    }

                    writeOffset += readSize;
                    // Removes both the payload and the skipped header. The loop ends when these
                    // add up exactly to dataLength; for example, 100 bytes is one chunk of 14
                    // skipped plus 86 read.
                    remainingDataSize -= (readSize + seekSize);
                    seekSize = SIZEOF_PES_HEADER_BODY - 6;

                }

            }
            catch (System.Exception)
            {
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            // If dataLength is zero, the loop never runs and the error result is returned.
            return appResult;
        }

        /// <summary>
        /// Read ES file
        /// </summary>
        ///<param name="br">BinaryReader.</param>
        ///<param name="buff">Read buffer.</param>
        ///<param name="offset">Read offset.</param>
        ///<param name="length">Read length.</param>
        ///<retval>Cdcgentype</retval>
        private static AuthAppResult ReadESFile(System.IO.BinaryReader br, Byte[] buff, uint offset, uint length)
        {
            int n = 0;

            try
            {
                // A single Read call with no retry. Getting fewer bytes than requested, including
                // at end of file, counts as an error, and an offset or length beyond buff throws
                // and also returns Error.
                n = br.Read(buff, (int)offset, (int)length);
            }
            catch (System.Exception)
            {
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            if (n == (int)length)
            {
                return new AuthAppResult(AuthAppResultCode.Success);
            }

            return new AuthAppResult(AuthAppResultCode.Error);

        }
    }
}
