/*
 * Builds and sizes binary files for an allocation run and holds shared disc-layout helpers.
 * CContentCertFile.Update reads the layer number from its file name and gathers counts from the
 * assigned content hash table and CCI file list. It keeps a few header fields from the current
 * bytes, rewrites the whole layout, then syncs its allocation entry's size and extent. ResizeFile
 * pads or trims the file to the size that layout needs. CSegmentKeyFile reads one 16-bit count,
 * CBDCMFFile keeps layer-break and drive settings, converts LBNs to LSNs and PSNs and wraps an XML
 * document, CBDCMFChecker chains its checks, and CStaff supplies static helpers.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
using MuxBase;
using MuxCommon;

namespace FileAllocator
{
    public partial class CContentCertFile : CBinFile
    {
        /// <summary>
        /// Must be assigned through ContentHashTable before Update, because GetHeaderData copies
        /// its clip and HU counts and its layer break LBN.
        /// </summary>
        private CContentHashTable m_contentHashTable;
        private CUKInfFile m_UKInf;
        private ArrayList m_files;
        private CAllocationFile m_allocFile;
        /// <summary>
        /// Parsed from the file name by GetLayerNo. 0 selects the _0 counts and any other value
        /// selects the _1 counts, both in Update and in WriteContentHashTableDigest.
        /// </summary>
        private byte m_layerNo;
        /// <summary>
        /// Set by GetHeaderData to 1 when the hash table's layer break LBN is 0, and to 2
        /// otherwise.
        /// </summary>
        private byte m_totalLayerNum;
        private uint m_TotalNumOfHU;
        private uint m_NumOfHU_0;
        private uint m_NumOfHU_1;
        private uint m_NumOfClipFiles_0;
        private uint m_NumOfClipFiles_1;
        private ushort m_CPSUnitCount;
        private bool m_busEncryptionEnabled;
        /// <summary>
        /// This field and the four after m_Applicant_ID are read from the existing file by
        /// ReadHeaderData and written back unchanged by Update.
        /// </summary>
        private byte m_Certificate_Type;
        private byte m_reserved01;
        private ushort m_Applicant_ID;
        private uint m_Content_Sequence_Number;
        private ushort m_Minimum_CRL_Version;
        private ushort m_reserved02;

        public override void SetPath(string path)
        {
            base.SetPath(path);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Update()
        {
            bool flag;
            string msg = null;
            FileInfo fi = null;
            msg = null;
            bool exists = File.Exists(m_path);
            // The attributes are captured before any write so they can be restored afterwards;
            // this happens only when the file already existed.
            FileAttributes attributes = default(FileAttributes);
            if (exists)
            {
                attributes = File.GetAttributes(m_path);
            }

            fi = new FileInfo(m_path);
            // The exists test comes first, so Length is never read for a missing path.
            if (!exists || fi.Length == 0L)
            {
                msg = string.Format("File is not found, or File length is 0. {0}", m_path);
                m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL, this, msg);
                ThrowMuxErr((MuxStatusCode)2002, msg);
                return false;
            }

            // GetLayerNo leaves m_layerNo unchanged when the file name is shorter than 14
            // characters.
            GetLayerNo();
            if (!CheckLayerNo())
            {
                return false;
            }

            // GetHeaderData must run before the writes because it fills the counts and
            // m_CPSUnitCount that size the header value and the hash sections.
            if (!GetHeaderData())
            {
                return false;
            }

            // ReadHeaderData must finish before OpenWrite, since the fields it reads come from the
            // very bytes the writes then overwrite.
            if (!ReadHeaderData())
            {
                return false;
            }

            // OpenOrCreate does not truncate, so writing starts at offset 0 over the existing
            // bytes.
            if (!OpenWrite(FileMode.OpenOrCreate, false))
            {
                return false;
            }

            uint NumOfHU;
            ushort NumOfClipf;
            // Picks the per-layer counts. The clip file count is narrowed to 16 bits because the
            // header stores it in two bytes.
            if (m_layerNo == 0)
            {
                NumOfHU = m_NumOfHU_0;
                NumOfClipf = (ushort)m_NumOfClipFiles_0;
            }
            else
            {
                NumOfHU = m_NumOfHU_1;
                NumOfClipf = (ushort)m_NumOfClipFiles_1;
            }

            // The header value is 20 per CPS unit plus 42; for example, 3 units give 102. The
            // ushort cast keeps only the low 16 bits.
            ushort FileHandle = (ushort)(m_CPSUnitCount * 20u + 42u);
            // Each write runs only if every earlier one succeeded, and the order fixes the byte
            // layout. ReadHeaderData relies on it: bytes 0 and 1, then the applicant ID at 14, the
            // sequence number at 16, the CRL version at 20 and the second reserved field at 22.
            flag = Write(m_Certificate_Type);
            if (flag)
            {
                flag = Write(m_reserved01);
            }

            if (flag)
            {
                flag = Write(m_TotalNumOfHU);
            }

            if (flag)
            {
                flag = Write(m_totalLayerNum);
            }

            if (flag)
            {
                flag = Write(m_layerNo);
            }

            if (flag)
            {
                flag = Write(NumOfHU);
            }

            if (flag)
            {
                flag = Write(NumOfClipf);
            }

            if (flag)
            {
                flag = Write(m_Applicant_ID);
            }

            if (flag)
            {
                flag = Write(m_Content_Sequence_Number);
            }

            if (flag)
            {
                flag = Write(m_Minimum_CRL_Version);
            }

            if (flag)
            {
                flag = Write(m_reserved02);
            }

            if (flag)
            {
                flag = Write(FileHandle);
            }

            if (flag)
            {
                flag = WriteManifestHash();
            }

            if (flag)
            {
                flag = WriteBDJRootCertHash();
            }

            if (flag)
            {
                // The CPS unit count directly precedes the 20-byte hashes that WriteCciHash emits,
                // one per entry of MakeCciFileList.
                flag = Write(m_CPSUnitCount);
            }

            if (flag)
            {
                flag = WriteCciHash();
            }

            if (flag)
            {
                flag = WriteContentHashTableDigest();
            }

            if (flag)
            {
                flag = WriteSignatureData();
            }

            // Close runs whether or not the writes succeeded. Attributes are restored only after a
            // complete successful write, and only if the file existed beforehand.
            Close();
            if (flag && exists)
            {
                File.SetAttributes(m_path, attributes);
            }

            if (flag)
            {
                // ResetFileSize runs after Close, so the FileInfo it creates sees the final length
                // on disk.
                flag = ResetFileSize();
            }

            return flag;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ResizeFile(uint layerBreakFileID)
        {
            bool t;
            string msg = null;
            FileInfo fi = null;
            int cutOff;
            byte[] b = null;
            byte[] buf;
            ArrayList c = null;
            buf = null;
            b = null;
            t = true;
            msg = null;
            if (!File.Exists(m_path))
            {
                msg = string.Format("File is not found. {0}", m_path);
                t = false;
            }

            // For a missing path the length test is skipped because t is already false.
            fi = new FileInfo(m_path);
            if (t && fi.Length == 0L)
            {
                msg = string.Format("File length is 0. {0}", m_path);
                t = false;
            }

            if (!t)
            {
                m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL, this, msg);
                ThrowMuxErr((MuxStatusCode)2002, msg);
                return false;
            }

            GetLayerNo();
            // Unlike Update, the parsed layer number is not checked here, and ResizeFile stops
            // only if CreateUKInfFileObject fails.
            t = CreateUKInfFileObject();
            if (!t)
            {
                return false;
            }

            c = MakeCciFileList();
            // The stream file count comes from Module.CountStreamFiles, using the layer break file
            // ID and the parsed layer number.
            int num = Module.CountStreamFiles(m_files, layerBreakFileID, m_layerNo);
            int num2 = c.Count;
            int num3 = 0;
            num3 = num2 * 20 + 68 + num * 8 + 40;
            // Positive means bytes are missing and negative means the file is longer than the
            // layout; 0 leaves the file untouched.
            cutOff = (int)(num3 - fi.Length);
            if (cutOff > 0)
            {
                b = new byte[cutOff];
                // A new byte array is already zero-filled, so the appended padding is all zero
                // bytes.
                b.Initialize();
                buf = b;
                t = OpenWrite(FileMode.Append, false);
                if (t)
                {
                    t = Write(buf);
                }

                Close();
            }
            else if (cutOff < 0)
            {
                // The shrink path reads exactly the layout size from the start, closes the file,
                // then reopens it for writing and writes those bytes back at offset 0.
                t = OpenRead();
                if (t)
                {
                    buf = ReadBytes((uint)num3);
                    if (buf == null)
                    {
                        t = false;
                    }
                }

                Close();
                if (t)
                {
                    t = OpenWrite(FileMode.OpenOrCreate, false);
                }

                if (t)
                {
                    t = Write(buf);
                }

                Close();
            }

            if (t)
            {
                // Attributes come from fi, which cached them when its Length was read before any
                // write.
                m_allocFile.FileSize = num3;
                File.SetAttributes(m_path, fi.Attributes);
            }

            return t;
        }

        /// <summary>
        /// Must be set before Update; GetHeaderData reads it without a null check.
        /// </summary>
        public CContentHashTable ContentHashTable
        {
            get
            {
                CContentHashTable table = m_contentHashTable;
                return table;
            }
            set
            {
                m_contentHashTable = value;
            }
        }

        /// <summary>
        /// Must be set before ResizeFile, FindFileAACS or FindFileCert; each of them reads m_files.
        /// </summary>
        public ArrayList Files
        {
            set
            {
                m_files = value;
            }
        }

        /// <summary>
        /// Must be set before Update and ResizeFile, which both change this entry's FileSize, and
        /// ResetFileSize also rebuilds its extents.
        /// </summary>
        public CAllocationFile AllocFile
        {
            set
            {
                m_allocFile = value;
            }
        }

        public bool BusEncryptionEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool enabled = m_busEncryptionEnabled;
                return enabled;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_busEncryptionEnabled = value;
            }
        }

        /// <summary>
        /// Takes characters 7 to 9 of the file name as a decimal layer number; "000" there gives 0.
        /// Convert.ToByte throws on non-digits or on values above 255.
        /// </summary>
        private void GetLayerNo()
        {
            string text = null;
            string text2 = null;
            text = Path.GetFileName(m_path);
            if (text.Length < 14)
            {
                return;
            }

            text2 = text.Substring(7, 3);
            m_layerNo = Convert.ToByte(text2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool GetHeaderData()
        {
            ArrayList a = null;
            bool result;
            m_TotalNumOfHU = m_contentHashTable.TotalNumOfHU;
            m_NumOfHU_0 = m_contentHashTable.NumOfHU_0;
            m_NumOfHU_1 = m_contentHashTable.NumOfHU_1;
            m_NumOfClipFiles_0 = m_contentHashTable.NumOfClipFiles_0;
            m_NumOfClipFiles_1 = m_contentHashTable.NumOfClipFiles_1;
            m_totalLayerNum = (m_contentHashTable.LayerBreakLBN == 0U) ? (byte)1 : (byte)2;
            if (!CreateUKInfFileObject())
            {
                result = false;
            }
            else if (!CheckCPSUnitNoAndCci())
            {
                result = false;
            }
            else
            {
                a = MakeCciFileList();
                // Narrowed to ushort, so a list of more than 65535 entries would wrap.
                m_CPSUnitCount = (ushort)a.Count;
                result = true;
            }

            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool ReadHeaderData()
        {
            bool flag;
            long num = default(long);
            byte[] value = null;
            bool result;
            if (!OpenRead())
            {
                result = false;
            }
            else
            {
                flag = true;
                num = m_fs.Length;
                // If the first read fails, flag stays false, which blocks the assignment of the
                // second byte and every read after it.
                if (num >= 1L)
                {
                    value = ReadBytes(1u);
                    if (value == null)
                    {
                        flag = false;
                    }

                    if (flag)
                    {
                        m_Certificate_Type = value[0];
                    }
                }

                if (num >= 2L)
                {
                    value = ReadBytes(1u);
                    if (value == null)
                    {
                        flag = false;
                    }

                    if (flag)
                    {
                        m_reserved01 = value[0];
                    }
                }

                if (num >= 16L)
                {
                    if (flag)
                    {
                        // Jumps over bytes 2 to 13 to reach the applicant ID at offset 14.
                        flag = Seek(14L);
                    }

                    if (flag)
                    {
                        flag = Read16(ref m_Applicant_ID);
                    }
                }

                if (num >= 20L && flag)
                {
                    flag = Read32(ref m_Content_Sequence_Number);
                }

                if (num >= 22L && flag)
                {
                    flag = Read16(ref m_Minimum_CRL_Version);
                }

                if (num >= 24L && flag)
                {
                    flag = Read16(ref m_reserved02);
                }

                // Close runs on every path once OpenRead has succeeded.
                Close();
                result = flag;
            }

            return result;
        }

        private CAllocationFile FindFileAACS(string name, [MarshalAs(UnmanagedType.U1)] bool back)
        {
            int num = 0;
            while (num < m_files.Count)
            {
                CBaseFile cBaseFile = m_files[num] as CBaseFile;
                if (cBaseFile.FileType == 2 && string.Compare(cBaseFile.FileName, name) == 0)
                {
                    CAllocationFile aloc = cBaseFile as CAllocationFile;
                    CAllocationDirectory dir = aloc.ParentDir as CAllocationDirectory;
                    if (dir.IsAACSDirectory && dir.IsBackUpDirectory == back)
                    {
                        return aloc;
                    }
                }

                num++;
            }

            CAllocationFile result = null;
            return result;
        }

        private CAllocationFile FindFileCert(string name, [MarshalAs(UnmanagedType.U1)] bool back)
        {
            int num = 0;
            while (num < m_files.Count)
            {
                CBaseFile cBaseFile = m_files[num] as CBaseFile;
                if (cBaseFile.FileType == 2 && string.Compare(cBaseFile.FileName, name) == 0)
                {
                    CAllocationFile aloc = cBaseFile as CAllocationFile;
                    CAllocationDirectory dir = aloc.ParentDir as CAllocationDirectory;
                    if (dir.IsCertDirectory && dir.IsBackUpDirectory == back)
                    {
                        return aloc;
                    }
                }

                num++;
            }

            CAllocationFile result = null;
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool WriteCciHash()
        {
            ArrayList al = null;
            byte[] hash;
            al = MakeCciFileList();
            // A null list is reported as an allocation failure before ThrowMuxErr is called.
            if (al == null)
            {
                m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL, this, "There is no CCI File.");
                ThrowMuxErr((MuxStatusCode)2002, "There is no CCI File.");
                return false;
            }

            byte[] array = new byte[20];
            array.Initialize();
            hash = array;
            CAllocationFile cAllocationFile = default(CAllocationFile);
            int num = 0;
            while (num < al.Count)
            {
                cAllocationFile = (al[num] as CAllocationFile);
                // The same buffer is reused, and each hash is written before the next one
                // overwrites it.
                if (!CreateFileHash(cAllocationFile.FilePath, hash))
                {
                    return false;
                }

                if (!Write(hash))
                {
                    return false;
                }

                num++;
            }

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool WriteContentHashTableDigest()
        {
            byte[] array = new byte[8];
            array.Initialize();
            byte[] hash = array;
            uint num2 = default(uint);
            if (m_layerNo == 0)
            {
                num2 = m_NumOfClipFiles_0;
            }
            else
            {
                num2 = m_NumOfClipFiles_1;
            }

            uint num3 = 0U;
            while (num3 < num2)
            {
                if (!Write(hash))
                {
                    return false;
                }

                num3 += 1U;
            }

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool WriteSignatureData()
        {
            byte[] array = new byte[40];
            array.Initialize();
            byte[] buf = array;
            return Write(buf);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool ResetFileSize()
        {
            CAllocationFile file = null;
            CExtent ext = null;
            uint numSectors;
            string msg = null;
            FileInfo fi = null;
            ext = null;
            msg = null;
            file = m_allocFile;
            // The length is taken from the allocation entry's own FilePath, not from m_path.
            fi = new FileInfo(file.FilePath);
            if (file.FileSize == fi.Length)
            {
                return true;
            }

            file.FileSize = fi.Length;
            // The first extent is read before RemoveAllExtent so that its layer and LBN survive
            // the rebuild.
            ext = file.GetExtent(0);
            if (ext == null)
            {
                msg = string.Format("File length is 0. {0}", file.FilePath);
                m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL, this, msg);
                ThrowMuxErr((MuxStatusCode)2002, msg);
                return false;
            }

            numSectors = (uint)(file.FileSize / 2048L);
            if (file.FileSize % 2048L != 0L)
            {
                numSectors += 1u;
            }

            file.RemoveAllExtent();
            file.AddExtent(ext.Layer, ext.LBN, (uint)file.FileSize, numSectors);
            return true;
        }

        public void __dtor()
        {
            GC.SuppressFinalize(this);
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
        }
    }

    /// <summary>
    /// Reads one 16-bit count from the start of a binary file and exposes it as NumOfSKB.
    /// </summary>
    public class CSegmentKeyFile : CBinFile
    {
        private ushort m_numOfSKB;

        public CSegmentKeyFile(ErrorDelegate pED, WarningDelegate pWD) : base(pED, pWD)
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ReadInfo()
        {
            if (!OpenRead())
            {
                return false;
            }

            bool result = Read16(ref m_numOfSKB);
            Close();
            return result;
        }

        public ushort NumOfSKB
        {
            get
            {
                ushort numOfSKB = m_numOfSKB;
                return numOfSKB;
            }
        }

        public void __dtor()
        {
            GC.SuppressFinalize(this);
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
        }
    }

    public partial class CBDCMFFile : CMuxBase
    {
        protected CErrorDetail m_pError;
        protected ErrorDelegate m_pED;
        protected WarningDelegate m_pWD;
        protected string m_path;
        protected CXmlBase m_xml;
        protected uint m_layerBreakFileID;
        protected bool m_layerBreakIsPTS;
        /// <summary>
        /// A value of 0 means there is no layer break, and LBN2PSN then maps every block with the
        /// first-layer formula.
        /// </summary>
        protected uint m_layerBreakLBN;
        protected uint m_sectorCount;
        protected ArrayList m_files;
        protected int m_clipCount;
        protected XmlNode m_generalNode;
        protected string m_cmfVersion;
        protected string m_cmfType;
        protected string m_contentCategory;
        protected bool m_isUseAACS;
        protected bool m_isUseBDP;
        protected XmlNode m_aacsNode;
        /// <summary>
        /// This field and m_layerFAU are used only by LBN2PSN, and only for blocks at or past the
        /// layer break.
        /// </summary>
        protected uint m_offsetLSN;
        protected uint m_layerFAU;
        protected MuxDriveType m_driveType;
        protected CAllocator m_allocator;
        protected CContentHashTable m_cht;
        protected CUKInfFile m_ukInfFile;
        protected CSegmentKeyFile m_skFile;

        public void SetError(CErrorDetail pError)
        {
            m_pError = pError;
        }

        public void SetSectorCount(uint count)
        {
            m_sectorCount = count;
        }

        /// <summary>
        /// m_clipCount is recomputed immediately, so the list must be non-null and every entry must
        /// be a CAllocationFile.
        /// </summary>
        public void SetFileList(ArrayList list)
        {
            m_files = list;
            m_clipCount = GetClipFileCount();
        }

        public void SetOffsetLSN(uint nLSN)
        {
            m_offsetLSN = nLSN;
        }

        public void SetLayerFAU(uint nFAU)
        {
            m_layerFAU = nFAU;
        }

        public void SetDriveType(MuxDriveType type)
        {
            m_driveType = type;
        }

        /// <summary>
        /// Copies the break file ID, break LBN and LayerOver flag from the allocator. A null
        /// allocator or a missing layer break leaves the previous values in place.
        /// </summary>
        public void SetAllocator(CAllocator aloc)
        {
            m_allocator = aloc;
            if (aloc != null)
            {
                CLayerBreak layerBreak = aloc.LayerBreak;
                if (layerBreak != null)
                {
                    m_layerBreakFileID = layerBreak.LayerBreak_FileId;
                    m_layerBreakIsPTS = layerBreak.LayerOver;
                    m_layerBreakLBN = layerBreak.LayerBreakPoint;
                }
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Close()
        {
            bool b = m_xml.Close();
            if (!b)
            {
                SetErrorMsg(CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, (MuxStatusCode)2002, m_xml.GetErrorStr());
            }
            return b;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Save()
        {
            if (!m_xml.Save())
            {
                SetErrorMsg(CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, (MuxStatusCode)2002, m_xml.GetErrorStr());
                return false;
            }
            CBDCMFBomRemover cBDCMFBomRemover = new CBDCMFBomRemover(m_path, m_xml.GetEncoding());
            bool flag = cBDCMFBomRemover.Remove();
            if (!flag)
            {
                SetErrorMsg(CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, (MuxStatusCode)2002, cBDCMFBomRemover.GetErrorStr());
            }
            return flag;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Validation()
        {
            bool b = m_xml.Open(m_path);
            if (!b)
            {
                SetErrorMsg(CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, (MuxStatusCode)2002, m_xml.GetErrorStr());
            }
            m_xml.Close();
            return b;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsUseAACS()
        {
            bool featureAACS = m_isUseAACS;
            return featureAACS;
        }

        protected CAllocationFile FindAACSFile(string name, [MarshalAs(UnmanagedType.U1)] bool back)
        {
            int num = 0;
            while (num < m_files.Count)
            {
                CBaseFile cBaseFile = (m_files[num] as CBaseFile);
                if (cBaseFile.FileType == 2 && string.Compare(cBaseFile.FileName, name) == 0)
                {
                    CAllocationFile aloc = (cBaseFile as CAllocationFile);
                    CAllocationDirectory dir = aloc.ParentDir as CAllocationDirectory;
                    if (dir.IsAACSDirectory && dir.IsBackUpDirectory == back)
                    {
                        return aloc;
                    }
                }
                num++;
            }

            return null;
        }

        protected long GetFileSize(CAllocationFile pFile)
        {
            long size = 0L;
            if (pFile != null)
            {
                size = pFile.FileSize;
            }
            return size;
        }

        /// <summary>
        /// Returns 0 for a null file or a file without a first extent; otherwise it converts the
        /// first extent's LBN.
        /// </summary>
        protected uint GetFilePSN(CAllocationFile pFile)
        {
            CExtent ext = null;
            uint psn = 0u;
            if (pFile != null)
            {
                ext = pFile.GetExtent(0);
                if (ext != null)
                {
                    psn = LBN2PSN(ext.LBN);
                }
            }
            return psn;
        }

        protected uint GetFileLSN(CAllocationFile pFile)
        {
            CExtent ext = null;
            uint lsn = 0u;
            if (pFile != null)
            {
                ext = pFile.GetExtent(0);
                if (ext != null)
                {
                    lsn = LBN2LSN(ext.LBN);
                }
            }
            return lsn;
        }

        /// <summary>
        /// LBN 0 maps to 0. Without a layer break, or before it, PSN = data zone size + 288 + LBN;
        /// for a BDROM drive, LBN 100 gives 196608 + 288 + 100 = 196996. At or past the break, PSN
        /// = LBN2LSN(LBN) - m_offsetLSN + m_layerFAU.
        /// </summary>
        protected uint LBN2PSN(uint nLBN)
        {
            uint nRet = 0u;
            if (nLBN != 0u)
            {
                if (m_layerBreakLBN > 0u)
                {
                    if (nLBN < m_layerBreakLBN)
                    {
                        nRet = GetDataZoneSize() + 288u + nLBN;
                    }
                    else
                    {
                        nRet = LBN2LSN(nLBN) - m_offsetLSN + m_layerFAU;
                    }
                }
                else
                {
                    nRet = GetDataZoneSize() + 288u + nLBN;
                }
            }
            return nRet;
        }

        /// <summary>
        /// Adds 288 to any non-zero LBN and keeps 0 as 0; LBN 1000, for example, gives 1288.
        /// </summary>
        protected uint LBN2LSN(uint nLBN)
        {
            int n = 0;
            if (nLBN != 0u)
            {
                n = (int)nLBN + 288;
            }
            return (uint)n;
        }

        /// <summary>
        /// Supplies the first-layer offset for LBN2PSN: a BDROM drive gives 196608, and any other
        /// drive type gives 1048576.
        /// </summary>
        protected uint GetDataZoneSize()
        {
            int n;
            if (m_driveType != MuxDriveType.BDROM)
            {
                n = 1048576;
            }
            else
            {
                n = 196608;
            }
            return (uint)n;
        }

        /// <summary>
        /// Counts the entries whose IsStreamFile is set; every entry must be a CAllocationFile.
        /// </summary>
        protected int GetClipFileCount()
        {
            int result2 = 0;
            int num = 0;
            while (num < m_files.Count)
            {
                CAllocationFile cAllocationFile = m_files[num] as CAllocationFile;
                if (cAllocationFile.IsStreamFile)
                {
                    result2 = result2 + 1;
                }
                num++;
            }
            int result = result2;
            return result;
        }

        /// <summary>
        /// Uses the XML object's own error text and falls back to msg only when that text is empty.
        /// It records the text in m_pError, then passes the full error list to SetErrorInfo;
        /// GetErrorStr must not return null.
        /// </summary>
        protected void SetErrorMsg(CErrorDetail.FileAllocatorErrorCode fsErrCode, MuxStatusCode cmnErrCode, string msg)
        {
            string errCause = null;
            errCause = m_xml.GetErrorStr();
            if (errCause.Length <= 0)
            {
                errCause = msg;
            }
            m_pError.SetErrorList(fsErrCode, this, errCause);
            SetErrorInfo(cmnErrCode, m_pError.GetErrorList());
        }
    }

    public partial class CBDCMFChecker : CBDCMFFile
    {
        public CBDCMFChecker(ErrorDelegate pED, WarningDelegate pWD) : base(pED, pWD)
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool DoCheck()
        {
            bool b = CheckLayerNum();
            if (IsUseAACS())
            {
                if (b)
                {
                    b = CheckNumOfCpsUnit();
                }
                if (b)
                {
                    b = CheckClipDefine();
                }
                if (b)
                {
                    b = CheckKeyElement();
                }
            }
            return b;
        }
    }

    public partial class CStaff
    {
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool GetBusEncryptionEnabled(NewDataSet root)
        {
            bool num = false;
            return num;
        }

        public static string GetMyPath()
        {
            Assembly executingAssembly = null;
            executingAssembly = Assembly.GetExecutingAssembly();
            return executingAssembly.Location;
        }

        public static string GetMyFolder()
        {
            string tM = null;
            tM = GetMyPath();
            return Path.GetDirectoryName(tM);
        }
    }
}
