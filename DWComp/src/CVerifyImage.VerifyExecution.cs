/*
 * Checks that the copies made from a DW descriptor match their sources, walking the layers and
 * destinations in the same order as CCopyImage.ExecCopy and stopping at the first open failure or
 * mismatch with an error code that names the layer and the step. ExecVerify has readDescriptor and
 * the set helpers fill the descriptor fields, builds each source and destination with makePath and
 * passes them to verifyFile. verifyFile and the BDCMF step set m_srcPath and m_dstPath, then call
 * OpenFiles, compare lengths, run VerifyFiles and call CloseFiles. The descriptor helpers read the
 * same elements in the same way as those of CCopyImage, so both resolve the same paths.
 */
using System;
using System.IO;
using System.Xml;

namespace DWComp
{
public partial class CVerifyImage
{
    /// <summary>
    /// Reads the DW descriptor as CCopyImage.ExecCopy does and compares each copy it made with
    /// its source: the image files of each layer in their SONY_Destination Name folder (SONY_CMF on) and
    /// in the BD_Destination directory, and there the BDCMF file too (BDROM_CMF on).
    /// </summary>
    public DWComp_ErrorCode ExecVerify()
    {
        // A descriptor that cannot be loaded ends the run before any file is opened.
        DWComp_ErrorCode result = readDescriptor();
        if (result != DWComp_ErrorCode.DWCOMP_SUCCESSFUL)
        {
            return result;
        }
        // Only 1 or true in any case turn a switch on; with both off nothing is compared, and the
        // result is success unless an abort is pending.
        sonycmf = isOn(m_SonyCMF);
        bdcmf = isOn(m_BDCMF);

        // The order matches the copy: layer 0 before layer 1, SONY_Destination before
        // BD_Destination, and the first failing comparison ends the run.
        for (byte layer = 0; layer < 2; layer++)
        {
            string image = (layer == 0) ? m_p0SourceImageFile : m_p1SourceImageFile;
            if (image == null || image.Length == 0)
            {
                continue;
            }
            // The source path keeps the ImageFile text as written, while each destination uses
            // only its file name, which gives the same paths the copy wrote.
            string src = makePath(m_pSourceDevice, m_pSourceOutputDirectory, image);
            if (sonycmf)
            {
                string name = (layer == 0) ? m_p0SonyDestinationName : m_p1SonyDestinationName;
                // Without a Name for this layer no SONY copy is checked, even with SONY_CMF on.
                if (name != null && name.Length != 0)
                {
                    result = verifyFile(layer, src, makePath(m_pSonyDestinationDevice, name, Path.GetFileName(image)));
                    if (result != DWComp_ErrorCode.DWCOMP_SUCCESSFUL)
                    {
                        return result;
                    }
                }
            }
            if (bdcmf)
            {
                result = verifyFile(layer, src, makePath(m_pBDDestinationDevice, m_pBDDestinationName, Path.GetFileName(image)));
                if (result != DWComp_ErrorCode.DWCOMP_SUCCESSFUL)
                {
                    return result;
                }
            }
        }

        // The BDCMF is checked only in BD_Destination, and only after every image comparison has
        // passed.
        if (bdcmf && m_bdcmfPath != null && m_bdcmfPath.Length != 0)
        {
            m_srcPath = m_bdcmfPath;
            m_dstPath = makePath(m_pBDDestinationDevice, m_pBDDestinationName, Path.GetFileName(m_bdcmfPath));
            int ret = OpenFiles();
            if (ret == -1)
            {
                return DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_VERIFY_SOURCE_OPEN;
            }
            if (ret == -2)
            {
                return DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_VERIFY_DESTINATION_OPEN;
            }
            // The length check comes first and short-circuits, so VerifyFiles runs only on files
            // of equal length; a failure here is reported as DWCOMP_ERROR_BDCMF_VERIFY even while
            // an abort is pending.
            if (m_src0Len != m_src1Fs.Length || VerifyFiles(0, 0) == 0)
            {
                CloseFiles();
                return DWComp_ErrorCode.DWCOMP_ERROR_BDCMF_VERIFY;
            }
            CloseFiles();
        }

        // An abort that made no comparison fail is still returned as DWCOMP_DW_ABORT instead of
        // success.
        if (m_prog.IsAborted() == true)
        {
            return DWComp_ErrorCode.DWCOMP_DW_ABORT;
        }
        return DWComp_ErrorCode.DWCOMP_SUCCESSFUL;
    }

    // 1 ファイルの比較 (進捗はレイヤ毎)
    private DWComp_ErrorCode verifyFile(byte layer, string src, string dst)
    {
        // OpenFiles, VerifyFiles and CloseFiles work on these fields, so they must be set before
        // OpenFiles; m_layer holds the layer being checked.
        m_srcPath = src;
        m_dstPath = dst;
        m_layer = layer;
        // Each open failure returns at once without calling CloseFiles, mapped to the error code
        // of this layer.
        int ret = OpenFiles();
        if (ret == -1)
        {
            return (layer == 0) ? DWComp_ErrorCode.DWCOMP_ERROR_IMAGE0_VERIFY_SOURCE_OPEN : DWComp_ErrorCode.DWCOMP_ERROR_IMAGE1_VERIFY_SOURCE_OPEN;
        }
        if (ret == -2)
        {
            return (layer == 0) ? DWComp_ErrorCode.DWCOMP_ERROR_IMAGE0_VERIFY_DESTINATION_OPEN : DWComp_ErrorCode.DWCOMP_ERROR_IMAGE1_VERIFY_DESTINATION_OPEN;
        }
        // A copy of another length differs even where the shorter one matches.
        if (m_src0Len != m_src1Fs.Length || VerifyFiles(layer, 1) == 0)
        {
            CloseFiles();
            // A mismatch found while an abort is pending is reported as DWCOMP_DW_ABORT, not as a
            // verify error.
            if (m_prog.IsAborted() == true)
            {
                return DWComp_ErrorCode.DWCOMP_DW_ABORT;
            }
            return (layer == 0) ? DWComp_ErrorCode.DWCOMP_ERROR_IMAGE0_VERIFY : DWComp_ErrorCode.DWCOMP_ERROR_IMAGE1_VERIFY;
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
            doc.Load(m_xmlPath);
        }
        catch (Exception e)
        {
            return DWComp_ErrorCode.DWCOMP_ERROR_DW_DESCRIPTOR_READ;
        }
        // Only the root's direct children are read, by local name; unknown sections and
        // non-element nodes are skipped, and a repeated section overwrites the values of an
        // earlier one.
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
                // Only Layer 1 selects layer 1, any other or missing Layer selects layer 0, and
                // the text is kept untrimmed.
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
        XmlAttribute attr = node.Attributes["Layer"];
        // Trimming lets a Layer of " 1 " count as layer 1.
        return (attr != null && string.Equals(attr.Value.Trim(), "1"));
    }

    private static bool isOn(string value)
    {
        if (value == null)
        {
            return false;
        }
        // "true" is matched in any case after trimming, so " TRUE " is on and "yes" is off.
        string v = value.Trim();
        return string.Equals(v, "1") || string.Equals(v, "true", StringComparison.OrdinalIgnoreCase);
    }

    private static string makePath(string device, string dir, string name)
    {
        // Null parts become empty, so makePath("D:\", null, "a.img") gives D:\a.img; a rooted
        // later part replaces the earlier ones.
        return Path.Combine(Path.Combine(device == null ? "" : device, dir == null ? "" : dir), name == null ? "" : name);
    }
}
}
