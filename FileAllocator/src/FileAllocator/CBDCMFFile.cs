/*
 * Fills layout data into a BD CMF description. Open loads the XML, reads the General part
 * (version, type, category and the AACS/BDPlus flags) and finds the AACS ContentProtection
 * element. Update then writes L0SectorSize into LayerInfo. When AACS is in use, it rewrites the
 * AACS file and clip entries from m_files, closes the reader and saves. Update relies on the
 * document and m_aacsNode that a successful Open leaves behind, so Open must succeed first.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using MuxBase;
using MuxCommon;

namespace FileAllocator
{
    /// <summary>
    /// BDCProtect.cmf, the BD CMF description (root CMFInfo) that the BDCMF maker writes. The
    /// allocator fills in what only the layout knows: the layer 0 size (DiscInfo/LayerInfo
    /// L0SectorSize), the size and LSNs of each AACS file (ContentProtection/AACSFileInfo/File)
    /// and the size and extents of each clip (ContentProtection/ClipAVFileInfo/File).
    /// </summary>
    public partial class CBDCMFFile
    {
        /// <summary>
        /// Starts with an empty file list and the BD-ROM drive type; nothing is read until Open.
        /// </summary>
        public CBDCMFFile(ErrorDelegate pED, WarningDelegate pWD) : base(pED, pWD)
        {
            m_pED = pED;
            m_pWD = pWD;
            m_xml = new CXmlBase(pED, pWD);
            m_files = new ArrayList();
            m_driveType = MuxDriveType.BDROM;
        }

        /// <summary>
        /// Reads the file and its General part. With bWrite the file is going to be updated, so
        /// it must not be read-only.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Open(string path, [MarshalAs(UnmanagedType.U1)] bool bWrite)
        {
            XmlNode root = null;
            XmlNode cps = null;

            m_path = path;
            // The error path is set before any check, so every failure Open reports carries this
            // path.
            m_pError.SetErrorPath(path);
            if (!File.Exists(path))
            {
                SetErrorMsg(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL, MuxStatusCode.ERROR_ALLOCATOR,
                    string.Format("BDCMF file is not found. {0}", path));
                return false;
            }
            // The read-only check runs only with bWrite, so a read-only file can still be opened
            // for reading.
            if (bWrite && (File.GetAttributes(path) & FileAttributes.ReadOnly) != 0)
            {
                SetErrorMsg(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL, MuxStatusCode.ERROR_ALLOCATOR,
                    string.Format("BDCMF file is read-only. {0}", path));
                return false;
            }
            if (!m_xml.Open(path))
            {
                SetErrorMsg(CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, MuxStatusCode.OSError, m_xml.GetErrorStr());
                return false;
            }

            root = m_xml.GetDocument().DocumentElement;
            m_generalNode = m_xml.FindElement(root, "General");
            if (m_generalNode == null)
            {
                SetErrorMsg(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL, MuxStatusCode.ERROR_ALLOCATOR,
                    "<General> is not found in BDCMF.");
                return false;
            }
            // GetText answers null for a missing element, so these three fields may be null after
            // a successful Open.
            m_cmfVersion = GetText(m_generalNode, "CMFVersion");
            m_cmfType = GetText(m_generalNode, "CMFType");
            m_contentCategory = GetText(m_generalNode, "ContentCategory");

            // CPS carries the copy protection systems in use as "True"/"False" attributes.
            cps = m_xml.FindElement(m_generalNode, "CPS");
            // IsTrue answers false when CPS is missing, the attribute is missing or the value is
            // anything but "true" ignoring case and outer spaces; for example, " TRUE " counts as
            // true.
            m_isUseAACS = IsTrue(m_xml.FindAttribute(cps, "AACS"), cps);
            m_isUseBDP = IsTrue(m_xml.FindAttribute(cps, "BDPlus"), cps);

            // Reset first, so a second Open cannot keep a node from an earlier document. Only
            // direct children of the root are searched, and the first one whose trimmed CPType is
            // exactly "AACS" wins; the comparison is case-sensitive.
            m_aacsNode = null;
            for (int i = 0; i < root.ChildNodes.Count; i++)
            {
                XmlNode node = root.ChildNodes[i];
                if (node.NodeType == XmlNodeType.Element && node.LocalName == "ContentProtection")
                {
                    XmlAttribute cpType = m_xml.FindAttribute(node, "CPType");
                    if (cpType != null && cpType.Value.Trim() == "AACS")
                    {
                        m_aacsNode = node;
                        break;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the layout into the opened file and saves it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Update()
        {
            XmlNode root = m_xml.GetDocument().DocumentElement;
            XmlNode discInfo = m_xml.FindElement(root, "DiscInfo");
            XmlNode layerInfo = m_xml.FindElement(discInfo, "LayerInfo");
            bool bRet = true;

            // A file without DiscInfo or LayerInfo gets no L0SectorSize and no error.
            if (discInfo != null && layerInfo != null)
            {
                bRet = (m_xml.InsertAttr(layerInfo, "L0SectorSize", XmlConvert.ToString(m_sectorCount)) != null);
            }
            // AACS files are done before clips, and a failure there skips the clip update. Without
            // AACS, or without an AACS ContentProtection element, only the layer size is written.
            if (bRet && m_isUseAACS && m_aacsNode != null)
            {
                bRet = UpdateAACSFileInfo();
                if (bRet)
                {
                    bRet = UpdateClipAVFileInfo();
                }
            }
            // Any failed step ends here with one general message, and the file is neither closed
            // nor saved.
            if (!bRet)
            {
                SetErrorMsg(CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, MuxStatusCode.ERROR_ALLOCATOR, "Failed in updating BDCMF.");
                return false;
            }
            // The reader holds the file open until Close; the document stays loaded for Save.
            m_xml.Close();
            return Save();
        }

        /// <summary>
        /// Size (bytes) and FileLocation Main/Duplicate (LSN) of each AACS file; a file without a
        /// duplicate gets Duplicate 0.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool UpdateAACSFileInfo()
        {
            // A missing AACSFileInfo is not an error; nothing is written for it.
            XmlNode info = m_xml.FindElement(m_aacsNode, "AACSFileInfo");
            if (info == null)
            {
                return true;
            }
            for (int i = 0; i < info.ChildNodes.Count; i++)
            {
                XmlNode file = info.ChildNodes[i];
                if (file.NodeType != XmlNodeType.Element || file.LocalName != "File")
                {
                    continue;
                }
                // An AACS File element without a Name is skipped, whereas a clip without a Name
                // fails the update.
                XmlAttribute name = m_xml.FindAttribute(file, "Name");
                if (name == null)
                {
                    continue;
                }
                // An AACS file named in the CMF must be in the layout; its duplicate need not be.
                CAllocationFile main = FindAACSFile(name.Value, false);
                if (main == null)
                {
                    SetErrorMsg(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL, MuxStatusCode.ERROR_ALLOCATOR,
                        string.Format("AACS file in BDCMF is not found. Name={0}", name.Value));
                    return false;
                }
                CAllocationFile dup = FindAACSFile(name.Value, true);
                XmlNode loc = m_xml.FindElement(file, "FileLocation");
                if (loc == null)
                {
                    // FileLocation is created when absent, so Main and Duplicate always have a
                    // place to go.
                    loc = m_xml.InsertElement(file, "FileLocation");
                }
                // Size goes on File and Main/Duplicate on FileLocation; the first insert that
                // fails stops the update at once without a message of its own.
                if (m_xml.InsertAttr(file, "Size", XmlConvert.ToString(GetFileSize(main))) == null
                    || m_xml.InsertAttr(loc, "Main", XmlConvert.ToString(GetFileLSN(main))) == null
                    || m_xml.InsertAttr(loc, "Duplicate", XmlConvert.ToString(GetFileLSN(dup))) == null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Size (bytes) of each clip and its extents, replacing those there: Start is the first
        /// PSN and Size the bytes of each extent.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool UpdateClipAVFileInfo()
        {
            XmlNode info = m_xml.FindElement(m_aacsNode, "ClipAVFileInfo");
            if (info == null)
            {
                return true;
            }
            for (int i = 0; i < info.ChildNodes.Count; i++)
            {
                XmlNode file = info.ChildNodes[i];
                if (file.NodeType != XmlNodeType.Element || file.LocalName != "File")
                {
                    continue;
                }
                XmlAttribute name = m_xml.FindAttribute(file, "Name");
                // A missing Name counts as not found, and the message then shows an empty name.
                CAllocationFile clip = (name == null) ? null : FindClipFile(name.Value);
                if (clip == null)
                {
                    SetErrorMsg(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL, MuxStatusCode.ERROR_ALLOCATOR,
                        string.Format("Clip in BDCMF is not found. Name={0}", (name == null) ? "" : name.Value));
                    return false;
                }
                if (m_xml.InsertAttr(file, "Size", XmlConvert.ToString(GetFileSize(clip))) == null)
                {
                    return false;
                }

                // Every existing Extent is deleted before new ones are added, searching again
                // after each delete, so running Update twice does not double the extents.
                XmlNode ext = m_xml.FindElement(file, "Extent");
                while (ext != null)
                {
                    if (!m_xml.DeleteChildElement(file, ext))
                    {
                        return false;
                    }
                    ext = m_xml.FindElement(file, "Extent");
                }
                // The extents follow the clip's own order. For example, a clip with three extents
                // ends with exactly three Extent elements, each with its start as a PSN and its
                // length in bytes.
                for (int n = 0; n < clip.NumOfExtents; n++)
                {
                    CExtent extent = clip.GetExtent(n);
                    ext = m_xml.InsertElement(file, "Extent");
                    if (ext == null
                        || m_xml.InsertAttr(ext, "Start", XmlConvert.ToString(LBN2PSN(extent.LBN))) == null
                        || m_xml.InsertAttr(ext, "Size", XmlConvert.ToString(extent.ExtentLength)) == null)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The clip AV stream file with this name (case ignored), or null.
        /// </summary>
        protected CAllocationFile FindClipFile(string name)
        {
            // Only stream files are matched, so a non-stream file with the same name is ignored;
            // the first match in list order wins.
            for (int i = 0; i < m_files.Count; i++)
            {
                CAllocationFile file = m_files[i] as CAllocationFile;
                if (file != null && file.IsStreamFile && string.Compare(file.FileName, name, true) == 0)
                {
                    return file;
                }
            }
            return null;
        }

        /// <summary>
        /// The text of the child element name of parent, or null when there is none.
        /// </summary>
        protected string GetText(XmlNode parent, string name)
        {
            // A null parent answers null without searching, and the text is trimmed.
            XmlNode node = (parent == null) ? null : m_xml.FindElement(parent, name);
            return (node == null) ? null : node.InnerText.Trim();
        }

        private static bool IsTrue(XmlAttribute attr, XmlNode node)
        {
            // Null checks come first, so a missing node or attribute is never dereferenced.
            return node != null && attr != null && string.Compare(attr.Value.Trim(), "true", true) == 0;
        }
    }
}
