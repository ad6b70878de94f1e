using System;
using System.IO;
using System.Windows.Forms;

using QuareTor.UI.Log;
using QuareTor.Common.Error;

namespace QuareTor.Library.EncDec
{
    /// <summary>
    /// This class is used for MUI file management.
    /// It supports up to 2^32 elementary stream MUI items (see structure definition at below).
    /// (MUI file can include up to 4G - 512 MUI items) 
    /// </summary>
    public class MUIManager
    {
        /// <summary>
        /// Each item packs 8+32+33+33+6 = 112 bits, which is exactly 14 bytes, so items never
        /// straddle a byte boundary.
        /// </summary>
        private const uint SIZEOF_MUIITEM = 14;
        private const uint MAX_NUMBEROF_IO_ITEMS = 512;
        /// <summary>
        /// One I/O batch is 14 * 512 = 7168 bytes; read and write buffers hold at most this many
        /// items before a flush or refill.
        /// </summary>
        private const uint SIZEOF_DATABUFF = SIZEOF_MUIITEM * MAX_NUMBEROF_IO_ITEMS;
        /// <summary>
        /// The terminate item is this type byte followed by 13 zero bytes; it is appended once by
        /// Close on a successful encode.
        /// </summary>
        private const byte TERMINATE_CODE = 0xFF;
        /// <summary>
        /// typedef struct _MUI_ITEM
        /// {
        ///   byte xMUIType;                          // 8 bits
        ///   uint32 xSegmentSize;                    // 32 bits
        ///   uint64 xDecodingTimeStamp;              // 33 bits
        ///   uint64 xPresentationTimeStamp;          // 33 bits
        ///   uint32 xReserved;                       // 6 bits
        /// } MUI_ITEM;
        /// </summary>

        #region Private members (Common)
        private String m_muiFileName = null;
        private EncDecMode m_mode = EncDecMode.UnKnown;
        /// <summary>
        /// Target stream type of this MUI instance
        /// </summary>
        private StreamType m_streamType = StreamType.UnKnown;
        /// <summary>
        /// Must be set before Open, because Open picks plain-create or read-and-rewrite mode from
        /// this flag.
        /// </summary>
        private bool m_isChangePTS = false;
        #endregion

        #region Private members (Read/Write tool)
        private FileStream m_fs = null;
        private FileStream m_fs2 = null;
        private BinaryWriter m_bw = null;
        private BinaryReader m_br = null;

        /// <summary>
        /// For "Read" = Read buffer
        /// </summary>
        private byte[] m_dataBuff_rd = null;
        /// <summary>
        /// For "Write" = Write buffer
        /// </summary>
        private byte[] m_dataBuff_wt = null;
        private byte[] m_muiItemBuff = null;
        private ODS.CBitAccess m_bitAccess_rd = null;
        private ODS.CBitAccess m_bitAccess_wt = null;
        #endregion Private members (Read(and ChangeItem)/Write tool)

        #region Private members (Counter)
        /// <summary>
        /// For "Read"
        /// </summary>
        private uint m_numberOfMUIItems_Total = 0;
        /// <summary>
        /// For "Read"
        /// </summary>
        private uint m_numberOfMUIItems_Transaction_rd = 0;
        /// <summary>
        /// For "Write"
        /// </summary>
        private uint m_numberOfMUIItems_Transaction_wt = 0;
        /// <summary>
        /// For "Read"
        /// </summary>
        private uint m_numberOfMUIItems_Readed = 0;
        /// <summary>
        /// For "Write"
        /// </summary>
        private uint m_numberOfMUIItems_Writed = 0;
        /// <summary>
        /// For "Read"
        /// </summary>
        private uint m_numberOfMUIItems_Buffering_rd = 0;
        /// <summary>
        /// For "Write"
        /// </summary>
        private uint m_numberOfMUIItems_Buffering_wt = 0;
        #endregion Private members (Counter)

        /// <summary>
        /// Set by Open in plain encode mode only; nothing shown reads it back.
        /// </summary>
        private bool m_isAlreadyExist = false;


        #region Constructor & Destructor

        /// <summary>
        /// Open must be called before any Add, Change or Get call, since the buffers and bit
        /// accessors are created there.
        /// </summary>
        public MUIManager(StreamType streamType, EncDecMode mode)
        {
            m_streamType = streamType;
            m_mode = mode;
        }
        /// <summary>
        /// This only drops buffer references; streams are released by Close, so Close must still be
        /// called.
        /// </summary>
        public void Dispose()
        {
            m_dataBuff_rd = null;
            m_dataBuff_wt = null;
            m_muiItemBuff = null;
            m_bitAccess_rd = null;
            m_bitAccess_wt = null;
        }

        #endregion Constructor Finish

        #region Public members

        public bool IsChangePTS
        {
            set { m_isChangePTS = value; }
        }
        /// <summary>
        /// Read only!(for both enc and dec)
        /// </summary>
        public uint NumberOfMuiItems
        {
            get { return m_numberOfMUIItems_Total; }
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Enc side : Temporary MUI file is created!
        /// Dec side : Read only.
        /// </summary>
        /// <param name="muiFileName">Destination MUI file name</param>
        /// <returns></returns>
        public AuthAppResult Open(String muiFileName)
        {
            // Save original file path name
            m_muiFileName = muiFileName;

            // Every failure is caught and returned as a result code, so callers must check
            // IsResultSuccess rather than expect exceptions.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            try
            {
                if (m_mode == EncDecMode.Enc)
                {
                    // Plain encode writes only to the temp file; the destination is replaced at
                    // Close, so a failed run leaves any existing file untouched.
                    if (m_isChangePTS == false)
                    {
                        if (File.Exists(muiFileName))
                        {
                            m_isAlreadyExist = true;
                        }
                        else
                        {
                            m_isAlreadyExist = false;
                        }

                        // Create temp MUI data and open.
                        m_fs = new FileStream(this.GetTempMUIFileName(), FileMode.Create, FileAccess.Write, FileShare.None);
                        m_bw = new BinaryWriter(m_fs);
                    }
                    else // (m_isChangePTS == true)
                    {
                        // Rewrite mode reads the existing file while writing the temp one;
                        // FileShare.None keeps the source locked until Close.
                        m_fs = new FileStream(this.GetTempMUIFileName(), FileMode.Create, FileAccess.Write, FileShare.None);
                        m_bw = new BinaryWriter(m_fs);

                        m_fs2 = new FileStream(muiFileName, FileMode.Open, FileAccess.Read, FileShare.None);
                        m_br = new BinaryReader(m_fs2);

                        m_bitAccess_rd = new ODS.CBitAccess();
                        m_dataBuff_rd = new byte[SIZEOF_DATABUFF];
                        m_bitAccess_rd.Init(m_dataBuff_rd, 0);

                        // Holds one raw 14-byte item so ChangeMUIItemPTSDTS can copy its type and
                        // size bytes unchanged.
                        m_muiItemBuff = new byte[SIZEOF_MUIITEM];
                    }

                    m_bitAccess_wt = new ODS.CBitAccess();
                    m_dataBuff_wt = new byte[SIZEOF_DATABUFF];
                    m_bitAccess_wt.Init(m_dataBuff_wt, 0);
                }
                else // m_mode == EncDecMode.Dec
                {
                    m_fs = new FileStream(muiFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    m_muiItemBuff = new byte[SIZEOF_MUIITEM];
                    m_br = new BinaryReader(m_fs);

                    m_bitAccess_rd = new ODS.CBitAccess();
                    m_dataBuff_rd = new byte[SIZEOF_DATABUFF];
                    m_bitAccess_rd.Init(m_dataBuff_rd, 0);
                }

               
                // Get total number of MUI items (for Dec side only?!) ... 'Initialized only once while 'Open' operation.
                if (m_br != null)
                {

                    // The count comes from the file length, not the items read. For example, 4 + 3
                    // * 14 = 46 bytes gives (46 - 4) / 14 = 3. A file shorter than 4 bytes wraps
                    // the uint subtraction to a huge count.
                    FileInfo fi = new FileInfo(muiFileName);
                    // "4" (byte) is used stream type indicator.
                    m_numberOfMUIItems_Total = ((uint)fi.Length - 4) / SIZEOF_MUIITEM;
                }
            }
            catch (DirectoryNotFoundException ex)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ex.Message);
                result.Code = AuthAppResultCode.DirectoryNotFound;
            }
            catch (FileNotFoundException ex)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ex.Message);
                result.Code = AuthAppResultCode.FileNotFound;
            }
            catch (Exception ex)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ex.Message);
                result.Code = AuthAppResultCode.Error;
            }

            return result;
        }

        /// <summary>
        /// Enc side : Flush and 'close temporary MUI file.
        /// Dec side : Close sources (such as opened file, reference, etc)
        /// </summary>
        /// <param name="result">Success if it's result code is "succeed"
        /// Failure to undo the opened files</param>
        /// <returns></returns>
        public AuthAppResult Close(AuthAppResult result_in)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            if (m_mode == EncDecMode.Enc)
            {
                if (result_in.IsResultSuccess)
                {
                    // Items still in the buffer must be flushed before the terminate item, or the
                    // terminate item would land before them.
                    if (this.m_numberOfMUIItems_Buffering_wt != 0)
                    {
                        if ((result = this.WriteItems()).IsResultSuccess == false)
                        {
                            return result;
                        }
                    }

                    // Append terminate segment header.(1-segment header)
                    this.AddTerminate();
                }
            }

            // Closing the FileStreams first is harmless, because the later reader and writer Close
            // calls on the same streams do nothing further.
            if (m_fs != null) m_fs.Close();
            if (m_fs2 != null) m_fs2.Close();  

            if (m_bw != null) m_bw.Close();
            if (m_br != null) m_br.Close();

            // The rename happens only when the caller reports success. The result of the flush
            // above is not what decides this.
            if (result_in.IsResultSuccess)
            {
                if (this.m_mode == EncDecMode.Enc)
                {
                    result = this.RenameMUIFile();
                }

            }
            else
            {
                // Both branches delete only the temp file, so after a failure the destination file
                // is left as it was.
                if (m_mode == EncDecMode.Enc)
                {
                    if (m_isChangePTS)
                    {
                        File.Delete(GetTempMUIFileName());
                    }
                    else
                    {
                        File.Delete(GetTempMUIFileName());
                    }
                }

            }

            // to help the garbage collection
            this.m_fs = null;
            this.m_fs2 = null;
            this.m_bw = null;
            this.m_br = null;
            return result;
        }

        /// <summary>
        /// Get the number of MUI items in the specified MUI file.
        /// This method can be called after calling 'Close' method.(Enc side)
        /// </summary>
        /// <param name="muiFileName">Target MUI file name</param>
        /// <returns>Number of MUI items.</returns>
        public static uint GetNumberOfMUIItems(String muiFileName)
        {
            uint numberOfMUIItems = 0;
            FileInfo fi = new FileInfo(muiFileName);
            if (fi != null)
            {
                // This uses the same length formula as Open, so the count includes the trailing
                // terminate item when that item is present.
                numberOfMUIItems = ((uint)fi.Length - 4) / SIZEOF_MUIITEM;
            }
            return numberOfMUIItems;
        }

        /// <summary>
        /// Add a mui item after the last mui item of re-multiplexed elementary stream.
        /// Only for "Enc"!
        /// </summary>
        /// <param name="segment_type"></param>
        /// <param name="segment_size"></param>
        /// <param name="DTS"></param>
        /// <param name="PTS"></param>
        /// <returns></returns>
        public AuthAppResult AddItem(ESSegmentType segment_type, uint segment_size, ulong DTS, ulong PTS)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // Field order and widths must match GetNextMUIItem exactly, since the reader decodes
            // by bit position.
            m_bitAccess_wt.SetValue((byte)segment_type, 8);         // 8-bit (byte)
            m_bitAccess_wt.SetValue(segment_size, 32);              // 32-bit  size
            m_bitAccess_wt.SetValue(DTS, 33);                       // 33-bit  DTS
            m_bitAccess_wt.SetValue(PTS, 33);                       // 33-bit  PTS
            m_bitAccess_wt.SetValue(0x00, 6);                       // 6-bit
            m_numberOfMUIItems_Buffering_wt++;                      // Buffered count of written items.
            m_numberOfMUIItems_Transaction_wt++;                    // Buffered count of written item.

            // A full buffer is flushed at once, so the batch never grows beyond
            // MAX_NUMBEROF_IO_ITEMS.
            if (m_numberOfMUIItems_Buffering_wt == MAX_NUMBEROF_IO_ITEMS)
            {
                if ((result = WriteItems()).IsResultSuccess == false)
                {
                    return result;
                }
            }

            return result; // Succeed
        }

        /// <summary>
        /// Add a mui item after the last mui item of re-multiplexed elementary stream.
        /// (More than a MUI item can be added by using this method!)
        /// Only for "Enc"!
        /// It doesn't add a mui item for segment type END
        /// </summary>
        /// <param name="segment_type"></param>
        /// <param name="DTS"></param>
        /// <param name="PTS"></param>
        /// <returns></returns>
        public AuthAppResult AddItem(ESSegmentType segment_type, ulong DTS, ulong PTS, Byte[] srcData, int srcDataSize)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            ODS.CBitAccess bitAccess = new ODS.CBitAccess(srcData);
            // srcData starts with an 8-bit type byte. Each segment after it has a 16-bit length
            // and a body, and the type byte of the next segment is skipped together with that
            // body.
            bitAccess.AddStartBit(8); // skip type field
            
            while (((bitAccess.GetStartBit() / 8) < srcDataSize)) // End of buffer condition
            {                
                m_bitAccess_wt.SetValue((byte)segment_type, 8);         // 8-bit (byte)
          
                uint segment_size = (uint)bitAccess.GetValue(16);
                // The stored size adds 3 for the type byte and the 16-bit length field. For
                // example, a length of 10 is stored as 13.
                m_bitAccess_wt.SetValue(segment_size + 3, 32);          // 32-bit  size   
                m_bitAccess_wt.SetValue(DTS, 33);                       // 33-bit  DTS
                m_bitAccess_wt.SetValue(PTS, 33);                       // 33-bit  PTS
                m_bitAccess_wt.SetValue(0x00, 6);                       // 6-bit
                // Advancing by (length + 1) bytes skips the body plus the following type byte, so
                // the cursor lands on the next length field.
                bitAccess.AddStartBit((int)((segment_size + 1) * 8)); // move to next segment
                
                m_numberOfMUIItems_Buffering_wt++;                      // Buffered count of written items.
                m_numberOfMUIItems_Transaction_wt++;                    // Buffered count of written item.

                if (m_numberOfMUIItems_Buffering_wt == MAX_NUMBEROF_IO_ITEMS)
                {
                    if ((result = WriteItems()).IsResultSuccess == false)
                    {
                        return result;
                    }
                }
            }

            return result; // Succeed
        }

        /// <summary>
        /// Change PTS and DTS
        /// </summary>
        /// <param name="segment_type">target segment type</param>
        /// <param name="DTS"></param>
        /// <param name="PTS"></param>
        /// <returns></returns>
        public AuthAppResult ChangeMUIItemPTSDTS(ESSegmentType segment_type, ulong DTS, ulong PTS)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // Holds the 5 bytes at offset 5 of the first matched item. Those bytes start the
            // packed DTS, so the comparison is made at byte level.
            byte[] dtsBuff = new byte[5];
            int transactedMuiItems = 0;

            while (true)
            {
                // Get next MUI item header buffering.
                if ((result = GetNextMUIItemHeader()).IsResultSuccess == false)
                {
                    // Running out of items is treated as success only while rewriting END items
                    // and only when every item has been consumed.
                    if (segment_type == ESSegmentType.END &&
                        m_numberOfMUIItems_Transaction_rd == m_numberOfMUIItems_Total)
                    {
                        result.Code = AuthAppResultCode.Success;
                        break;
                    }
                    break;
                }

                if (transactedMuiItems == 0)
                {
                    // The first item must already be of the requested type; otherwise nothing is
                    // rewritten and InvalidSegmentType is returned.
                    if (m_muiItemBuff[0] != (byte) segment_type) // Is end of segment-type?  
                    {
                        result.Code = AuthAppResultCode.MUIFileContentsError;
                        break;
                    }

                    // Get first item's DTS fields.
                    Array.Copy(m_muiItemBuff, 5, dtsBuff, 0, 5);
                }
                else if (segment_type == ESSegmentType.ICS || 
                         segment_type == ESSegmentType.ODS)
                {
                    // ICS and ODS runs continue while the type stays the same and the first DTS
                    // bytes are unchanged. All other types rewrite only one item.
                    if ((m_muiItemBuff[0] != (byte)segment_type) || // Is end of segment-type? 
                        IsDTSChanged(dtsBuff) == true) break;
                    /* -- 'Exit while' structure --*/
                }
                else
                {
                    break;
                }

                // Copy MUI header data into the destination buffer.
                for (int i = 0; i < 5; i++)
                {
                    // Bytes 0 to 4 hold the 8-bit type and the 32-bit size, so they are copied
                    // verbatim and only the times are replaced.
                    m_bitAccess_wt.SetValue(m_muiItemBuff[i], 8); // copy type, size
                }                
                m_bitAccess_wt.SetValue(DTS, 33);                       // 33-bit  DTS
                m_bitAccess_wt.SetValue(PTS, 33);                       // 33-bit  PTS
                m_bitAccess_wt.SetValue(0x00, 6);                       // 6-bit reserved

                // Move to next header.
                SkipToNextHeaderFromHeader();

                m_numberOfMUIItems_Buffering_wt++;                      // Buffered count of written items.
                m_numberOfMUIItems_Transaction_wt++;                    // Buffered count of written item.
                
                if (m_numberOfMUIItems_Buffering_wt == MAX_NUMBEROF_IO_ITEMS)
                {
                    if ((result = WriteItems()).IsResultSuccess == false)
                    {
                        return result;
                    }
                }
                // When the loop stops at a non-matching item, that item stays unconsumed, so the
                // next call starts from it.
                transactedMuiItems++;
            }

            return result;
        }

        /// <summary>
        /// Get MUI Item of buffering (while reading)
        /// Important : temporary buffer has to be initialized before using 'GetNextMUIItem'. 
        ///             In order to do that, use 'GetNextMUIItemHeader' attach 1st 'GetNextMUIItem'
        /// Only valid in "Read" or "ChangePTS"
        /// </summary>
        /// <returns></returns>
        public AuthAppResult GetNextMUIItem(ref MuiItem muiItem)
        {
            AuthAppResult result = null;

            muiItem = null;

            // End of MUI item?
            if (m_numberOfMUIItems_Transaction_rd == this.m_numberOfMUIItems_Total)
            {
                // At the end, success is returned with muiItem set to null; callers treat a null
                // item as the stop signal.
                return new AuthAppResult(AuthAppResultCode.Success);
            }

            // Is buffering consumed by client completely, and again request next item...
            if (m_numberOfMUIItems_Buffering_rd == 0)
            {
                // The buffer is refilled only after the client has consumed every item in it.
                if ((result = ReadItems()).IsResultSuccess == false)
                {
                    return result;
                }
            }
            
            // mui item buffer
            muiItem = new MuiItem();
            muiItem.segment_type = (ESSegmentType)(byte)m_bitAccess_rd.GetValue(8);         // 8-bit (byte)
            muiItem.segment_size = (uint)m_bitAccess_rd.GetValue(32);              // 32-bit  size
            muiItem.DTS = (ulong)m_bitAccess_rd.GetValue(33);                       // 33-bit  DTS
            muiItem.PTS = (ulong)m_bitAccess_rd.GetValue(33);                       // 33-bit  PTS
            // The 6 reserved bits are skipped so the next item starts on a 14-byte boundary.
            m_bitAccess_rd.AddStartBit(6);                                          // 6-bit

            m_numberOfMUIItems_Transaction_rd++;                                    // Total count of read item.
            m_numberOfMUIItems_Buffering_rd--;                                      // one item consumed

            return new AuthAppResult(AuthAppResultCode.Success);
        }


        #endregion


        #region Protected Methods for 'Write'

        private AuthAppResult WriteItems()
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            try
            {
                // If this operation is first time after 'Enc open',
                if (m_numberOfMUIItems_Writed == 0)
                {
                    // The 4-byte header is written only before the first batch. Its last byte is
                    // the stream type, and ReadItems checks that byte.
                    byte[] typeBuff = new byte[4];
                    typeBuff[0] = 0; // validity check
                    typeBuff[1] = 0; // max stream indication
                    typeBuff[2] = 0; // Pid[0]
                    typeBuff[3] = (byte)m_streamType; // Pid[1]  Type
                    m_bw.Write(typeBuff, 0, 4);
                }                
                m_bw.Write(m_dataBuff_wt, 0, (int)m_numberOfMUIItems_Buffering_wt * (int)SIZEOF_MUIITEM);
            }
            catch (Exception ex)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ex.Message);
                result.Code = AuthAppResultCode.MUIFileWriteError;
            }            
            // The counters are reset even when the write fails, so buffered items are dropped
            // rather than retried.
            m_numberOfMUIItems_Writed += m_numberOfMUIItems_Buffering_wt;       // Total count of written item.
            m_numberOfMUIItems_Buffering_wt = 0;                                // MUI item count intiailization
            m_bitAccess_wt.Init(m_dataBuff_wt, 0);                              // data buff initialization
            return result;
        }

        private void AddTerminate()       
        {
            if (m_dataBuff_wt != null)
            {
                // MUI item buffer
                m_dataBuff_wt[0] = TERMINATE_CODE;     // 8-bit (byte)
                for (int i = 1; i < SIZEOF_MUIITEM; i++)
                {
                    m_dataBuff_wt[i] = 0x00;
                }
                // The terminate item overwrites the start of the write buffer, so it must follow
                // the final WriteItems flush.
                m_bw.Write(m_dataBuff_wt, 0, (int)SIZEOF_MUIITEM);
            }
        }

        #endregion


        #region Protected Methods for 'Read'

        /// <summary>
        /// Only valid in "Read" or "ChangePTS"
        /// </summary>
        /// <returns></returns>
        private AuthAppResult ReadItems()
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            int readedBytes = 0;
            try
            {
                if (m_numberOfMUIItems_Readed == 0)
                {
                    // The first read consumes the 4-byte header, so item data in the buffer always
                    // starts at offset 0.
                    readedBytes = m_br.Read(m_dataBuff_rd, 0, 4);

                    // Stream type check (after -read)
                    if(m_dataBuff_rd[3] != (byte) m_streamType)
                    {
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidStreamType");
                        return new AuthAppResult(AuthAppResultCode.MUIFileFormatError);
                    }
                }
                readedBytes = m_br.Read(m_dataBuff_rd, 0, (int)SIZEOF_DATABUFF);
            }
            catch (Exception ex)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ex.Message);
                result.Code = AuthAppResultCode.MUIFileReadError;
            }

            // A trailing partial item is dropped by integer division. For example, 7172 bytes
            // gives 512 items. Fewer than 14 bytes counts as a structure error.
            if (readedBytes >= SIZEOF_MUIITEM)
            {
                uint numberOfMUIItems = (uint)readedBytes / SIZEOF_MUIITEM;
                m_numberOfMUIItems_Readed += numberOfMUIItems;                                  // total count of read item.
                m_numberOfMUIItems_Buffering_rd = numberOfMUIItems;                             // MUI item count intiailization
                m_bitAccess_rd.Init(m_dataBuff_rd, 0);                                          // data buff initialization
            }
            else
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheMuiFileIncludesIncompleteItem");
                result.Code = AuthAppResultCode.MUIFileFormatError;
            }
            return result;
        }
        /// <summary>
        /// Get MUI Item of buffering (while reading)
        /// Only valid in "Read" or "ChangePTS"
        /// </summary>
        /// <returns></returns>
        public AuthAppResult GetNextMUIItemHeader()
        {
            AuthAppResult result = null;

            if (m_numberOfMUIItems_Transaction_rd == m_numberOfMUIItems_Total)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheMuiFileIncludesIncompleteItem");
                return new AuthAppResult(AuthAppResultCode.MUIFileFormatError);
            }

            // Is buffering content of MUI is empty?
            if (m_numberOfMUIItems_Buffering_rd == 0)
            {
                if ((result = ReadItems()).IsResultSuccess == false)
                {
                    return result;
                }
            }

            // Copies the item at the current cursor without advancing it;
            // SkipToNextHeaderFromHeader must then be called to consume the item.
            Array.Copy(m_dataBuff_rd, ((int)m_bitAccess_rd.GetStartBit() / 8), m_muiItemBuff, 0, SIZEOF_MUIITEM);            

            // Set return value
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        public void SkipToNextHeaderFromHeader()
        {
            m_bitAccess_rd.AddStartBit(((int)SIZEOF_MUIITEM * 8));
            m_numberOfMUIItems_Transaction_rd++;                                            // total count of read item.
            m_numberOfMUIItems_Buffering_rd--;                                              // one item consumed.
        }

        #endregion

        #region Private Methods

        private String GetTempMUIFileName()
        {
            return  m_muiFileName + ".tmp";
        }

        protected AuthAppResult RenameMUIFile()
        {
            try
            {
                // The existing destination is deleted first because File.Move fails when the
                // target already exists.
                File.Delete(m_muiFileName);
                File.Move(GetTempMUIFileName(), m_muiFileName);
            }
            catch (Exception ex)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Error, ex.Message);
                return new AuthAppResult(AuthAppResultCode.Error);
            }
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        private bool IsDTSChanged(byte[] dtsBuff)
        {
            bool isDTSChanged = false;
            for (int i = 0; i < 5; i++)
            {
                if (dtsBuff[i] != m_muiItemBuff[i + 5])
                {
                    isDTSChanged = true;
                    break;
                }
            }
            return isDTSChanged;
        }

        public class MuiItem
        {
            public ESSegmentType segment_type;         // 8-bit (byte)
            public uint segment_size;              // 32-bit  size
            public ulong DTS;                       // 33-bit  DTS
            public ulong PTS;                       // 33-bit  PTS
        }
        #endregion
    }
}
