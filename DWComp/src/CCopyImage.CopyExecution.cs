/*
 * Copies the disc image files named by a DW descriptor to up to two destinations per layer and
 * then copies the BDCMF file, stopping at the first failure with an error code that names the
 * layer and the step. ExecCopy first has readDescriptor and the set helpers fill the descriptor
 * fields, then builds each source and destination path with makePath and hands them to copyFile.
 * copyFile and the BDCMF step follow one sequence through shared fields: set m_srcPath and
 * m_dstPath, call OpenFiles, then ReadWriteFiles, then CloseFiles. CheckFreeSpace answers 1 or 0
 * for room on the destination volume.
 */
using System;
using System.IO;
using System.Xml;

namespace DWComp
{
public partial class CCopyImage
{
    /// <summary>
    /// Reads the DW descriptor (DWDefinition: Source, BD_Destination, SONY_Destination, CP_Info,
    /// CMF_Info) and copies each layer's image file: into its SONY_Destination Name folder when
    /// SONY_CMF is on, and into the BD_Destination directory, together with the BDCMF file, when
    /// BDROM_CMF is on.
    /// </summary>
    public DWComp_ErrorCode ExecCopy()
    {
        // The descriptor fields must be filled before any path is built; a descriptor that cannot
        // be loaded ends the run here with nothing copied.
        DWComp_ErrorCode result = readDescriptor();
        if (result != DWComp_ErrorCode.DWCOMP_SUCCESSFUL)
        {
            return result;
        }
        // A switch counts as on only for 1 or true in any case, so a missing CMF_Info value leaves
        // both off and then nothing is copied at all.
        sonycmf = isOn(m_SonyCMF);
        bdcmf = isOn(m_BDCMF);

        // Layer 0 is handled fully before layer 1, and within a layer the SONY_Destination copy
        // comes before the BD_Destination copy; the first failing copy returns at once, so later
        // copies are not attempted.
        for (byte layer = 0; layer < 2; layer++)
        {
            string image = (layer == 0) ? m_p0SourceImageFile : m_p1SourceImageFile;
            // A layer with no ImageFile is skipped, so a descriptor with one ImageFile gives
            // copies for that layer only.
            if (image == null || image.Length == 0)
            {
                continue;
            }
            // The source keeps the image path as written under Device and IGOutputDirectory, while
            // each destination uses only its file name: an ImageFile of sub\a.img is read from
            // Device\IGOutputDirectory\sub\a.img and written as a.img.
            string src = makePath(m_pSourceDevice, m_pSourceOutputDirectory, image);
            if (sonycmf)
            {
                string name = (layer == 0) ? m_p0SonyDestinationName : m_p1SonyDestinationName;
                // A layer without a Name under SONY_Destination gets no SONY copy, even with
                // SONY_CMF on.
                if (name != null && name.Length != 0)
                {
                    result = copyFile(layer, src, makePath(m_pSonyDestinationDevice, name, Path.GetFileName(image)));
                    if (result != DWComp_ErrorCode.DWCOMP_SUCCESSFUL)
                    {
                        return result;
                    }
                }
            }
            if (bdcmf)
            {
                result = copyFile(layer, src, makePath(m_pBDDestinationDevice, m_pBDDestinationName, Path.GetFileName(image)));
                if (result != DWComp_ErrorCode.DWCOMP_SUCCESSFUL)
                {
                    return result;
                }
            }
        }

        // The BDCMF goes only to BD_Destination, and only after every image copy has succeeded.
        if (bdcmf && m_bdcmfPath != null && m_bdcmfPath.Length != 0)
        {
            m_srcPath = m_bdcmfPath;
            m_dstPath = makePath(m_pBDDestinationDevice, m_pBDDestinationName, Path.GetFileName(m_bdcmfPath));
            // Here -1 is reported as a missing BDCMF and -3 as no free space; any other nonzero
            // result, like a failed ReadWriteFiles, becomes DWCOMP_ERROR_BDCMF_COPY.
            int ret = OpenFiles();
            if (ret == -1)
            {
                return DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_FILE_NOT_FOUND;
            }
            if (ret == -3)
            {
                return DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_COPY_NO_FREE_SPACE;
            }
            if (ret != 0 || ReadWriteFiles(0, 0) == 0)
            {
                CloseFiles();
                return DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_COPY;
            }
            CloseFiles();
        }

        // An abort that did not make a copy fail is still reported here once the work is done, so
        // the caller sees DWCOMP_DW_ABORT rather than success.
        if (m_prog.IsAborted() == true)
        {
            return DWComp_ErrorCode.DWCOMP_DW_ABORT;
        }
        return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
    }

    /// <summary>
    /// Returns 1 when the volume of the destination has room for the rest of the source
    /// (the source length less what the destination already holds), else 0.
    /// </summary>
    public int CheckFreeSpace(FileStream src, FileStream dst)
    {
        try
        {
            // The volume is found from the root of the destination's full path, so a relative
            // destination name is first resolved against the current directory.
            string root = Path.GetPathRoot(Path.GetFullPath(dst.Name));
            DriveInfo drive = new DriveInfo(root);
            // Only the bytes from the source's current position onward are counted: a 100-byte
            // source read up to position 40 needs 60 bytes free.
            long need = src.Length - src.Position;
            if (drive.AvailableFreeSpace < need)
            {
                return 0;
            }
        }
        catch (Exception e)
        {
            // Any failure to build the DriveInfo or read its free space counts as no room.
            return 0;
        }
        return 1;
    }

    // 1 ファイルのコピー (進捗はレイヤ毎)
    private DWComp_ErrorCode copyFile(byte layer, string src, string dst)
    {
        // OpenFiles, ReadWriteFiles and CloseFiles work on these fields, so they must be set
        // before OpenFiles; m_layer holds the layer being copied.
        m_srcPath = src;
        m_dstPath = dst;
        m_layer = layer;
        // Each OpenFiles failure maps to the error code of this layer and returns without calling
        // CloseFiles.
        int ret = OpenFiles();
        if (ret == -1)
        {
            return (layer == 0) ? DWComp_ErrorCode.DWCOMP_ERROR_IMAGE0_COPY_SOURCE_OPEN : DWComp_ErrorCode.DWCOMP_ERROR_IMAGE1_COPY_SOURCE_OPEN;
        }
        if (ret == -2)
        {
            return (layer == 0) ? DWComp_ErrorCode.DWCOMP_ERROR_IMAGE0_COPY_DESTINATION_OPEN : DWComp_ErrorCode.DWCOMP_ERROR_IMAGE1_COPY_DESTINATION_OPEN;
        }
        if (ret == -3)
        {
            return (layer == 0) ? DWComp_ErrorCode.DWCOMP_ERROR_IMAGE0_COPY_NO_FREE_SPACE : DWComp_ErrorCode.DWCOMP_ERROR_IMAGE1_COPY_NO_FREE_SPACE;
        }
        // When ReadWriteFiles fails while an abort is pending, the failure is reported as
        // DWCOMP_DW_ABORT instead of a copy error.
        if (ReadWriteFiles(layer, 1) == 0)
        {
            CloseFiles();
            if (m_prog.IsAborted() == true)
            {
                return DWComp_ErrorCode.DWCOMP_DW_ABORT;
            }
            return (layer == 0) ? DWComp_ErrorCode.DWCOMP_ERROR_IMAGE0_COPY : DWComp_ErrorCode.DWCOMP_ERROR_IMAGE1_COPY;
        }
        CloseFiles();
        return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
    }

    // DW Descriptor の読込
    private DWComp_ErrorCode readDescriptor()
    {
        XmlDocument doc = new XmlDocument();
        try
        {
            // A load failure of any kind maps to DWCOMP_ERROR_DW_DESCRIPTOR_READ; once the XML is
            // loaded, this method always reports success.
            doc.Load(m_xmlPath);
        }
        catch (Exception e)
        {
            return DWComp_ErrorCode.DWCOMP_ERROR_DW_DESCRIPTOR_READ;
        }
        // Only the root's direct children are read, matched by local name so a namespace prefix
        // makes no difference; unknown elements and non-element nodes are skipped, and a repeated
        // section overwrites the values of an earlier one.
        XmlNodeList cNodeList = doc.DocumentElement.ChildNodes;
        for (int counter = 0; counter < cNodeList.Count; counter++)
        {
            XmlNode node = cNodeList.Item(counter);
            if (node.NodeType != XmlNodeType.Element)
            {
                continue;
            }
            string str = node.LocalName;
            if (string.Equals(str, "Source"))
            {
                setSourceInfo(node);
            }
            else if (string.Equals(str, "BD_Destination"))
            {
                setBDDestinationInfo(node);
            }
            else if (string.Equals(str, "SONY_Destination"))
            {
                setSonyDestinationInfo(node);
            }
            else if (string.Equals(str, "CP_Info"))
            {
                setCPInfo(node);
            }
            else if (string.Equals(str, "CMF_Info"))
            {
                setCMFInfo(node);
            }
        }
        return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
    }

    private void setSourceInfo(XmlNode pNode)
    {
        XmlNodeList cNodeList = pNode.ChildNodes;
        for (int counter = 0; counter < cNodeList.Count; counter++)
        {
            XmlNode node = cNodeList.Item(counter);
            if (node.NodeType != XmlNodeType.Element)
            {
                continue;
            }
            string str = node.LocalName;
            if (string.Equals(str, "ImageFile"))
            {
                // The text is kept untrimmed; only Layer 1 selects layer 1, any other or missing
                // Layer selects layer 0, and of two ImageFile elements for one layer the last
                // wins.
                if (isLayer1(node))
                    m_p1SourceImageFile = node.InnerText;
                else
                    m_p0SourceImageFile = node.InnerText;
            }
            else if (string.Equals(str, "IGOutputDirectory"))
            {
                m_pSourceOutputDirectory = node.InnerText;
            }
            else if (string.Equals(str, "Device"))
            {
                m_pSourceDevice = node.InnerText;
            }
        }
    }

    private void setSonyDestinationInfo(XmlNode pNode)
    {
        XmlNodeList cNodeList = pNode.ChildNodes;
        for (int counter = 0; counter < cNodeList.Count; counter++)
        {
            XmlNode node = cNodeList.Item(counter);
            if (node.NodeType != XmlNodeType.Element)
            {
                continue;
            }
            string str = node.LocalName;
            if (string.Equals(str, "Name"))
            {
                if (isLayer1(node))
                    m_p1SonyDestinationName = node.InnerText;
                else
                    m_p0SonyDestinationName = node.InnerText;
            }
            else if (string.Equals(str, "Device"))
            {
                m_pSonyDestinationDevice = node.InnerText;
            }
        }
    }

    private static bool isLayer1(XmlNode node)
    {
        // The attribute value is trimmed, so a Layer of " 1 " still counts as layer 1.
        XmlAttribute attr = node.Attributes["Layer"];
        return (attr != null && string.Equals(attr.Value.Trim(), "1"));
    }

    private static bool isOn(string value)
    {
        if (value == null)
        {
            return false;
        }
        // After trimming, "1" and "true" in any case are on; "yes", "0", an empty string or null
        // are off.
        string v = value.Trim();
        return string.Equals(v, "1") || string.Equals(v, "true", StringComparison.OrdinalIgnoreCase);
    }

    private static string makePath(string device, string dir, string name)
    {
        // A null part becomes empty, so makePath(null, "out", "a.img") gives out\a.img;
        // Path.Combine drops the earlier parts when a later one is rooted.
        return Path.Combine(Path.Combine(device == null ? "" : device, dir == null ? "" : dir), name == null ? "" : name);
    }
}
}
