/*
 * Checks the BDCProtect.cmf XML held in m_xml against the layout: the layer count against the
 * allocator's layer break, the CPS unit count, the clip list against the stream files in m_files,
 * and the Kmv attributes under Key. Most lookups start from the AACS node in m_aacsNode.
 * SetClipFileInfs then copies each clip's CPS unit number and plain-text flag from ClipAVFileInfo
 * onto the matching CAllocationFile. Each check stops at the first mismatch, reports it through
 * SetCheckError and returns false.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Xml;
using MuxBase;
using MuxCommon;

namespace FileAllocator
{
    /// <summary>
    /// Checks BDCProtect.cmf against the FS descriptor before allocation and hands its CPS units
    /// over to the clips.
    /// </summary>
    public partial class CBDCMFChecker
    {
        /// <summary>
        /// DiscInfo/LayerInfo Total must be the number of layers of the layout (2 with a layer
        /// break).
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool CheckLayerNum()
        {
            XmlNode root = m_xml.GetDocument().DocumentElement;
            XmlNode layerInfo = m_xml.FindElement(m_xml.FindElement(root, "DiscInfo"), "LayerInfo");
            XmlAttribute total = (layerInfo == null) ? null : m_xml.FindAttribute(layerInfo, "Total");
            // Two layers are expected only when an allocator is set and it has a layer break;
            // otherwise one. With a break, Total="2" passes and Total="1" fails.
            int nLayers = (m_allocator != null && m_allocator.LayerBreak != null) ? 2 : 1;
            int nTotal;

            // A missing DiscInfo, LayerInfo or Total, or a value that is not an integer, all fail
            // with the same message. Trim lets a value such as " 2 " parse.
            if (total == null || !int.TryParse(total.Value.Trim(), out nTotal))
            {
                SetCheckError("<DiscInfo><LayerInfo Total> is not found in BDCMF.");
                return false;
            }
            if (nTotal != nLayers)
            {
                SetCheckError(string.Format("The number of layers does not match. BDCMF={0}, FSDescriptor={1}", nTotal, nLayers));
                return false;
            }
            return true;
        }

        /// <summary>
        /// ClipAVFileInfo NumOfCPSUnit must be the number of distinct CPSUnitNo of its clips.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool CheckNumOfCpsUnit()
        {
            XmlNode info = m_xml.FindElement(m_aacsNode, "ClipAVFileInfo");
            ArrayList units = new ArrayList();
            string strNum = GetText(info, "NumOfCPSUnit");
            ushort nNum;
            ushort nUnit;

            // Fails when ClipAVFileInfo is missing, when NumOfCPSUnit is missing, or when it is
            // not a number from 0 to 65535.
            if (info == null || strNum == null || !ushort.TryParse(strNum, out nNum))
            {
                SetCheckError("<ClipAVFileInfo><NumOfCPSUnit> is not found in BDCMF.");
                return false;
            }
            for (int i = 0; i < info.ChildNodes.Count; i++)
            {
                XmlNode file = info.ChildNodes[i];
                // Only File child elements count; comments, text and other elements are skipped.
                if (file.NodeType != XmlNodeType.Element || file.LocalName != "File")
                {
                    continue;
                }
                // A File without a parsable CPSUnitNo fails the whole check rather than being
                // skipped.
                if (!ushort.TryParse(GetText(file, "CPSUnitNo"), out nUnit))
                {
                    SetCheckError(string.Format("<CPSUnitNo> is not found in BDCMF. Name={0}", GetName(file)));
                    return false;
                }
                // The values are boxed ushorts, and Contains compares them with Equals, so equal
                // numbers match. Clips with units 1, 1 and 2 give a Count of 2, so NumOfCPSUnit
                // must then be 2.
                if (!units.Contains(nUnit))
                {
                    units.Add(nUnit);
                }
            }
            if (units.Count != nNum)
            {
                SetCheckError(string.Format("NumOfCPSUnit does not match. NumOfCPSUnit={0}, CPS units of clips={1}", nNum, units.Count));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each clip of the layout must be defined once in ClipAVFileInfo, and each clip defined
        /// there must be in the layout.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool CheckClipDefine()
        {
            XmlNode info = m_xml.FindElement(m_aacsNode, "ClipAVFileInfo");
            ArrayList names = new ArrayList();
            string name;

            if (info != null)
            {
                for (int i = 0; i < info.ChildNodes.Count; i++)
                {
                    XmlNode file = info.ChildNodes[i];
                    if (file.NodeType != XmlNodeType.Element || file.LocalName != "File")
                    {
                        continue;
                    }
                    name = GetName(file);
                    // Every File defined here must match a clip of the layout before duplicates
                    // are looked at.
                    if (FindClipFile(name) == null)
                    {
                        SetCheckError(string.Format("The clip defined in BDCMF is not found. Name={0}", name));
                        return false;
                    }
                    // Names are stored upper-cased, so 00001.m2ts and 00001.M2TS count as the same
                    // clip.
                    if (names.Contains(name.ToUpperInvariant()))
                    {
                        SetCheckError(string.Format("The clip is defined twice in BDCMF. Name={0}", name));
                        return false;
                    }
                    names.Add(name.ToUpperInvariant());
                }
            }
            // This is the reverse check: every file flagged IsStreamFile must be named in
            // ClipAVFileInfo. Only the file name is compared, not the path. If ClipAVFileInfo is
            // missing, names stays empty and the first stream file fails.
            for (int i = 0; i < m_files.Count; i++)
            {
                CAllocationFile file = m_files[i] as CAllocationFile;
                if (file != null && file.IsStreamFile && !names.Contains(file.FileName.ToUpperInvariant()))
                {
                    SetCheckError(string.Format("The clip is not defined in BDCMF. File={0}", file.PathInImage));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ContentProtection must hold Key, and each Kmv of it its SKBNumber and VariantNumber.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool CheckKeyElement()
        {
            XmlNode key = m_xml.FindElement(m_aacsNode, "Key");
            uint n;

            // A missing ContentProtection node and a missing Key element fail with one message.
            if (m_aacsNode == null || key == null)
            {
                SetCheckError("<ContentProtection><Key> is not found in BDCMF.");
                return false;
            }
            // A Key with no Kmv children passes.
            for (int i = 0; i < key.ChildNodes.Count; i++)
            {
                XmlNode kmv = key.ChildNodes[i];
                if (kmv.NodeType != XmlNodeType.Element || kmv.LocalName != "Kmv")
                {
                    continue;
                }
                XmlAttribute skb = m_xml.FindAttribute(kmv, "SKBNumber");
                XmlAttribute variant = m_xml.FindAttribute(kmv, "VariantNumber");
                // Both attributes must parse as unsigned integers. n only takes the parsed value,
                // which is then dropped.
                if (skb == null || variant == null
                    || !uint.TryParse(skb.Value.Trim(), out n) || !uint.TryParse(variant.Value.Trim(), out n))
                {
                    SetCheckError("<Kmv> lacks SKBNumber or VariantNumber in BDCMF.");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Gives each clip its CPS unit number and whether it is plain text ("Plain-text") from
        /// ClipAVFileInfo. Without AACS there is nothing to give.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetClipFileInfs()
        {
            XmlNode info = null;
            ushort nUnit;

            // Without AACS use, without the AACS node, or without ClipAVFileInfo, the method
            // returns true and leaves every clip unchanged.
            if (!IsUseAACS() || m_aacsNode == null)
            {
                return true;
            }
            info = m_xml.FindElement(m_aacsNode, "ClipAVFileInfo");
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
                CAllocationFile clip = FindClipFile(GetName(file));
                if (clip == null || !ushort.TryParse(GetText(file, "CPSUnitNo"), out nUnit))
                {
                    SetCheckError(string.Format("The clip or its CPSUnitNo in BDCMF is not found. Name={0}", GetName(file)));
                    return false;
                }
                clip.CpsUnitNo = nUnit;
                // The comparison ignores case. A missing Encryption element or any other value
                // makes the clip not plain, because a null string never compares equal.
                clip.IsPlain = (string.Compare(GetText(file, "Encryption"), "Plain-text", true) == 0);
            }
            return true;
        }

        private string GetName(XmlNode file)
        {
            XmlAttribute name = m_xml.FindAttribute(file, "Name");
            // A File without a Name attribute gives an empty string rather than null, so callers
            // can format and upper-case the result safely.
            return (name == null) ? "" : name.Value.Trim();
        }

        private void SetCheckError(string msg)
        {
            // Every check failure in this class is reported with the FS XML analyze error code and
            // status.
            SetErrorMsg(CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL, MuxStatusCode.MUX_STS_FS_XML_ANALYZE_FAIL, msg);
        }
    }
}
