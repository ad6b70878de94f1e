/*
 * Runs the IG component's commands on a single worker thread, with a mutex guarding thread start
 * and the status fields that GetProgress reads. Each command reads XML descriptors, hashes files
 * or rewrites the BDCMF. Each step returns an IGComp_ErrorCode, and a sequence stops at the first
 * one that is not success. setDWPath and setIGDescriptor fill member fields from the DW and IG
 * descriptors. The hashing steps pass each layer's file through calculateSHA1 and keep size and
 * hash strings in members, which SetImageData later writes into the BDCMF. loadXml turns load
 * failures into caller-chosen codes, isLayer1 reads the Layer attribute, and setImageDataFile
 * updates one File entry.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using System.Security.Cryptography;
using System.Text;

namespace IGComp
{
    public partial class CProcThread
    {
        /// <summary>
        /// Starts the worker thread (ProcThreadMain); only one may run.
        /// </summary>
        public IGComp_ErrorCode StartThread()
        {
            // Holding the mutex across both the check and the start keeps two callers from each
            // seeing no thread and each starting one.
            m_pMutex.WaitOne();
            if (m_pProcThread != null)
            {
                m_pError.SetError(IGComp_ErrorCode.IGCOMP_ERROR_DUPLICATE_THREAD);
                m_pMutex.ReleaseMutex();
                return IGComp_ErrorCode.IGCOMP_ERROR_DUPLICATE_THREAD;
            }

            try
            {
                // An existing progress object is kept, so only the first start creates one.
                if (m_pProgress == null)
                {
                    m_pProgress = new CProgress();
                }
                // If creating or starting the thread throws, the field is reset so a later
                // StartThread can try again. The mutex is released on each of the three exits.
                m_pProcThread = new Thread(new ThreadStart(ProcThreadMain));
                m_pProcThread.Name = "IG Comp Process Thread";
                m_pProcThread.Start();
            }
            catch (Exception)
            {
                m_pProcThread = null;
                m_pError.SetError(IGComp_ErrorCode.IGCOMP_ERROR_FAIL_CREATE_THREAD);
                m_pMutex.ReleaseMutex();
                return IGComp_ErrorCode.IGCOMP_ERROR_FAIL_CREATE_THREAD;
            }

            m_pMutex.ReleaseMutex();
            return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
        }

        /// <summary>
        /// The commands run to their end inside the call that gives them, so a command is either
        /// under way (0) or done (1); pSts is the state of the last one.
        /// </summary>
        public IGComp_ErrorCode GetProgress(ref float pProgress, ref IGComp_ErrorCode pSts)
        {
            m_pMutex.WaitOne();
            pSts = m_eError;
            // While a command runs this reports 0.0, and afterwards 1.0, with no value in between.
            // The method itself always returns success; the command's status goes out through
            // pSts.
            pProgress = m_bExecute ? 0.0f : 1.0f;
            m_pMutex.ReleaseMutex();
            return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
        }

        /// <summary>
        /// As above; pName[0] gets the output directory the files are written to.
        /// </summary>
        public IGComp_ErrorCode GetProgress(string[] pName, ref float pProgress, ref IGComp_ErrorCode pSts)
        {
            GetProgress(ref pProgress, ref pSts);
            // pName[0] is filled only for a non-null, non-empty array, and a null or empty one is
            // silently ignored. The value is whatever setIGDescriptor last read from
            // OutputDirectoryname.
            if (pName != null && pName.Length > 0)
            {
                pName[0] = m_pOutputDirectoryname;
            }
            return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
        }

        /// <summary>
        /// Reads the Source element of the DW descriptor (DWDefinition): the image, CPTBL, UCD
        /// and SKTBL files of each layer, FAI, IGOutputDirectory and Device.
        /// </summary>
        IGComp_ErrorCode setDWPath()
        {
            XmlDocument doc = new XmlDocument();
            // loadXml maps each kind of load failure to its own DW descriptor code, and that code
            // is returned unchanged.
            IGComp_ErrorCode eError = loadXml(doc, m_pDwDescriptorXml,
                IGComp_ErrorCode.IGCOMP_ERROR_DW_DESCRIPTOR_READ,
                IGComp_ErrorCode.IGCOMP_ERROR_DW_DESCRIPTOR_FILE_NOT_FOUND,
                IGComp_ErrorCode.IGCOMP_ERROR_DW_DESCRIPTOR_DIRECTORY_NOT_FOUND,
                IGComp_ErrorCode.IGCOMP_ERROR_DW_DESCRIPTOR_IO_EXCEPTION,
                IGComp_ErrorCode.IGCOMP_ERROR_DW_DESCRIPTOR_XML_EXCEPTION);
            if (eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
            {
                return eError;
            }

            // Only direct children of the root named Source are read. If several Source elements
            // exist, a value in a later one overwrites the same value from an earlier one.
            XmlNodeList pRoot = doc.DocumentElement.ChildNodes;
            for (int i = 0; i < pRoot.Count; i++)
            {
                if (pRoot.Item(i).NodeType != XmlNodeType.Element
                    || !string.Equals(pRoot.Item(i).LocalName, "Source"))
                {
                    continue;
                }
                XmlNodeList pChild = pRoot.Item(i).ChildNodes;
                for (int j = 0; j < pChild.Count; j++)
                {
                    XmlNode node = pChild.Item(j);
                    if (node.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }
                    string str = node.LocalName;
                    // A child counts as layer 1 only when its Layer attribute is "1". A missing
                    // attribute or any other value stores the path as layer 0.
                    bool layer1 = isLayer1(node);
                    if (string.Equals(str, "ImageFile"))
                    {
                        if (layer1) m_p1SourceImageFile = node.InnerText; else m_p0SourceImageFile = node.InnerText;
                    }
                    else if (string.Equals(str, "CPTBL"))
                    {
                        if (layer1) m_p1CPTBLFile = node.InnerText; else m_p0CPTBLFile = node.InnerText;
                    }
                    else if (string.Equals(str, "UCD"))
                    {
                        if (layer1) m_p1UCDFile = node.InnerText; else m_p0UCDFile = node.InnerText;
                    }
                    else if (string.Equals(str, "SKTBL"))
                    {
                        if (layer1) m_p1SKTBLFile = node.InnerText; else m_p0SKTBLFile = node.InnerText;
                    }
                    else if (string.Equals(str, "FAI"))
                    {
                        // FAI, IGOutputDirectory and Device have no layer; when one appears more
                        // than once, the last one read wins.
                        m_pFAI = node.InnerText;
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
            // Only the layer 0 image and the output directory are required here. A missing layer 0
            // UCD or SKTBL path surfaces later, when that file is hashed, as its layer 0 open
            // error, because calculateSHA1 turns the failed open into the open code.
            if (m_p0SourceImageFile == null || m_pSourceOutputDirectory == null)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_DW_DESCRIPTOR_FORMAT;
            }
            return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
        }

        /// <summary>
        /// Reads the IG descriptor (IGDefinition) into the members through the set* readers.
        /// </summary>
        IGComp_ErrorCode setIGDescriptor()
        {
            XmlDocument doc = new XmlDocument();
            IGComp_ErrorCode eError = loadXml(doc, m_pIgDescriptorXml,
                IGComp_ErrorCode.IGCOMP_ERROR_IG_DESCRIPTOR_READ,
                IGComp_ErrorCode.IGCOMP_ERROR_IG_DESCRIPTOR_FILE_NOT_FOUND,
                IGComp_ErrorCode.IGCOMP_ERROR_IG_DESCRIPTOR_DIRECTORY_NOT_FOUND,
                IGComp_ErrorCode.IGCOMP_ERROR_IG_DESCRIPTOR_IO_EXCEPTION,
                IGComp_ErrorCode.IGCOMP_ERROR_IG_DESCRIPTOR_XML_EXCEPTION);
            if (eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
            {
                return eError;
            }

            XmlNodeList pChild = doc.DocumentElement.ChildNodes;
            // The loop condition stops at the first reader that fails. Later elements are then not
            // read, and that reader's code is returned.
            for (int i = 0; i < pChild.Count && eError == IGComp_ErrorCode.IGCOMP_SUCCESSFUL; i++)
            {
                XmlNode node = pChild.Item(i);
                if (node.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                string str = node.LocalName;
                if (string.Equals(str, "PIC_DI_Info"))
                {
                    eError = setPIC_DIInfo(node);
                }
                else if (string.Equals(str, "PAC"))
                {
                    eError = setPACInformation(node);
                }
                else if (string.Equals(str, "BD9Info"))
                {
                    eError = setBD9Info(node);
                }
                else if (string.Equals(str, "InputFilename"))
                {
                    eError = setInputFilename(node);
                }
                else if (string.Equals(str, "OutputDirectoryname"))
                {
                    // The output directory is copied as plain text with no check, and never fails
                    // the read.
                    m_pOutputDirectoryname = node.InnerText;
                }
                else if (string.Equals(str, "CP_Info"))
                {
                    eError = setCPInfo(node);
                }
                else if (string.Equals(str, "CMF_Info"))
                {
                    eError = setCMFInfo(node);
                }
            }
            return eError;
        }

        /// <summary>
        /// CreatePIC: reads the IG descriptor and PIC_Info_mux.dat, checks them and writes
        /// CPTBL0.DAT/CPTBL1.DAT.
        /// </summary>
        IGComp_ErrorCode ReadWritePIC()
        {
            // Each step runs only if every earlier one succeeded, so writeCPTBL is reached only
            // after the descriptor, the mux file and both checks pass.
            IGComp_ErrorCode eError = setIGDescriptor();
            if (eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
                return eError;
            eError = readPICInfoMux(m_pPIC_Info_mux);
            if (eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
                return eError;
            eError = checkPICDAT();
            if (eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
                return eError;
            eError = checkCPTBL();
            if (eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
                return eError;
            return writeCPTBL();
        }

        /// <summary>
        /// CreateCONTROL: reads the IG descriptor and PIC_Info_mux.dat, checks them and writes
        /// CONTROL.DAT and its CONTROL.SHA.
        /// </summary>
        IGComp_ErrorCode ReadWriteCONTROL()
        {
            // Same chain as ReadWritePIC, ending in writeControlDAT only after checkControlDAT
            // passes.
            IGComp_ErrorCode eError = setIGDescriptor();
            if (eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
                return eError;
            eError = readPICInfoMux(m_pPIC_Info_mux);
            if (eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
                return eError;
            eError = checkControlDAT();
            if (eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
                return eError;
            return writeControlDAT();
        }

        /// <summary>
        /// CreateHASH: the SHA-1 of each layer's image file (the disc's data area, DAL0/DAL1),
        /// written as DAL0.SHA/DAL1.SHA into the IG output directory; keeps size, sector count
        /// and hash for UpdateBDCMF.
        /// </summary>
        IGComp_ErrorCode ReadWriteOutFile()
        {
            // Uses the image paths that setDWPath stores, and does not read the DW descriptor
            // itself. Returned sizes are decimal byte counts.
            IGComp_ErrorCode eError = hashLayerFiles("DAL", m_p0SourceImageFile, m_p1SourceImageFile, ref m_ud0_size, ref m_ud0_hash, ref m_ud1_size, ref m_ud1_hash,
                IGComp_ErrorCode.IGCOMP_ERROR_IMAGE0_SHA_OPEN, IGComp_ErrorCode.IGCOMP_ERROR_IMAGE0_SHA_COPY,
                IGComp_ErrorCode.IGCOMP_ERROR_IMAGE1_SHA_OPEN, IGComp_ErrorCode.IGCOMP_ERROR_IMAGE1_SHA_COPY);
            if (eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
            {
                return eError;
            }
            // Converts bytes to 2048-byte sectors by integer division. For example, 4096000 bytes
            // gives "2000", and 5000 bytes gives "2" because the remainder is dropped. Layer 1 is
            // converted only when its path exists, since its size is not set here otherwise.
            m_ud0_sector_size = Convert.ToString(Convert.ToInt64(m_ud0_size) / 2048);
            if (m_p1SourceImageFile != null)
            {
                m_ud1_sector_size = Convert.ToString(Convert.ToInt64(m_ud1_size) / 2048);
            }
            return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
        }

        /// <summary>
        /// CreateUCD and CreateMSTBL (sktbl): the SHA-1 of each layer's UCD file or sequence-key
        /// table (the allocator's ucd0/ucd1.dat, SKTBL.DAT), as the DW descriptor lists them,
        /// written as UCD0/1.SHA or SKTBL0/1.SHA into the IG output directory; keeps each size
        /// and hash.
        /// </summary>
        IGComp_ErrorCode hashLayerFiles(bool sktbl)
        {
            // The DW descriptor is re-read on every call, so the paths reflect its current
            // contents. sktbl picks which kind of file is hashed, one kind per call.
            IGComp_ErrorCode eError = setDWPath();
            if (eError == IGComp_ErrorCode.IGCOMP_SUCCESSFUL && sktbl)
            {
                eError = hashLayerFiles("SKTBL", m_p0SKTBLFile, m_p1SKTBLFile, ref m_sktbl0_size, ref m_sktbl0_hash, ref m_sktbl1_size, ref m_sktbl1_hash,
                    IGComp_ErrorCode.IGCOMP_ERROR_SKTBL0_SHA_OPEN, IGComp_ErrorCode.IGCOMP_ERROR_SKTBL0_SHA_COPY,
                    IGComp_ErrorCode.IGCOMP_ERROR_SKTBL1_SHA_OPEN, IGComp_ErrorCode.IGCOMP_ERROR_SKTBL1_SHA_COPY);
            }
            else if (eError == IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
            {
                eError = hashLayerFiles("UCD", m_p0UCDFile, m_p1UCDFile, ref m_ucd0_size, ref m_ucd0_hash, ref m_ucd1_size, ref m_ucd1_hash,
                    IGComp_ErrorCode.IGCOMP_ERROR_UCD0_SHA_OPEN, IGComp_ErrorCode.IGCOMP_ERROR_UCD0_SHA_COPY,
                    IGComp_ErrorCode.IGCOMP_ERROR_UCD1_SHA_OPEN, IGComp_ErrorCode.IGCOMP_ERROR_UCD1_SHA_COPY);
            }
            if (eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
            {
                // Only this overload records the failure in m_pError; ReadWriteOutFile just
                // returns its code.
                m_pError.SetError(eError);
            }
            return eError;
        }

        IGComp_ErrorCode hashLayerFiles(string name, string file0, string file1, ref string size0, ref string hash0, ref string size1, ref string hash1,
            IGComp_ErrorCode open0, IGComp_ErrorCode copy0, IGComp_ErrorCode open1, IGComp_ErrorCode copy1)
        {
            // calculateSHA1 returns one shared open or write code, which is mapped to the caller's
            // per-layer code. For example, an open failure on the layer 0 UCD file becomes
            // IGCOMP_ERROR_UCD0_SHA_OPEN. The .SHA file lands in the DW output directory under a
            // name such as UCD0.SHA.
            IGComp_ErrorCode eError = calculateSHA1(file0, Path.Combine(m_pSourceOutputDirectory, name + "0.SHA"), ref size0, ref hash0);
            if (eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
            {
                return (eError == IGComp_ErrorCode.IGCOMP_ERROR_CONTROL_SHA_OPEN) ? open0 : copy0;
            }
            // A null layer 1 path means a single-layer source. The layer 1 size and hash are then
            // left untouched, and success is returned after layer 0 alone.
            if (file1 != null)
            {
                eError = calculateSHA1(file1, Path.Combine(m_pSourceOutputDirectory, name + "1.SHA"), ref size1, ref hash1);
                if (eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
                {
                    return (eError == IGComp_ErrorCode.IGCOMP_ERROR_CONTROL_SHA_OPEN) ? open1 : copy1;
                }
            }
            return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
        }

        /// <summary>
        /// UpdateBDCMF: writes the sizes and SHA-1 hashes found by CreateCONTROL and CreateHASH
        /// into the ImageData File entries (CONTROL.DAT, DAL0.DAT, DAL1.DAT) of the BDCMF.
        /// Entries with no value found yet are left as they are.
        /// </summary>
        IGComp_ErrorCode SetImageData()
        {
            XmlDocument doc = new XmlDocument();
            IGComp_ErrorCode eError = loadXml(doc, m_pBDCMFXml,
                IGComp_ErrorCode.IGCOMP_ERROR_BDCMF_READ,
                IGComp_ErrorCode.IGCOMP_ERROR_BDCMF_FILE_NOT_FOUND,
                IGComp_ErrorCode.IGCOMP_ERROR_BDCMF_DIRECTORY_NOT_FOUND,
                IGComp_ErrorCode.IGCOMP_ERROR_BDCMF_IO_EXCEPTION,
                IGComp_ErrorCode.IGCOMP_ERROR_BDCMF_XML_EXCEPTION);
            if (eError != IGComp_ErrorCode.IGCOMP_SUCCESSFUL)
            {
                return eError;
            }

            // GetElementsByTagName finds ImageData elements at any depth, not only under the root.
            // Only their direct File children are examined.
            XmlNodeList pImageData = doc.GetElementsByTagName("ImageData");
            for (int i = 0; i < pImageData.Count; i++)
            {
                XmlNodeList pChild = pImageData.Item(i).ChildNodes;
                for (int j = 0; j < pChild.Count; j++)
                {
                    XmlNode node = pChild.Item(j);
                    if (node.NodeType != XmlNodeType.Element || !string.Equals(node.LocalName, "File"))
                    {
                        continue;
                    }
                    // File entries without a Name attribute, or with a name other than the three
                    // below, are skipped rather than treated as errors.
                    XmlAttribute name = node.Attributes["Name"];
                    if (name == null)
                    {
                        continue;
                    }
                    if (string.Equals(name.Value, "CONTROL.DAT"))
                    {
                        setImageDataFile(node, m_control_size, m_control_hash);
                    }
                    else if (string.Equals(name.Value, "DAL0.DAT"))
                    {
                        setImageDataFile(node, m_ud0_size, m_ud0_hash);
                    }
                    else if (string.Equals(name.Value, "DAL1.DAT"))
                    {
                        setImageDataFile(node, m_ud1_size, m_ud1_hash);
                    }
                }
            }

            try
            {
                // The document is written back to the same path even when no entry changed. Any
                // failure while saving becomes IGCOMP_ERROR_BDCMF_WRITE.
                doc.Save(m_pBDCMFXml);
            }
            catch (Exception)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_BDCMF_WRITE;
            }
            return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
        }

        /// <summary>
        /// Writes the SHA-1 of pDatFile, as 40 upper-case hex digits, into pShaFile; size gets
        /// the length of pDatFile and hash the hex digits.
        /// </summary>
        IGComp_ErrorCode calculateSHA1(string pDatFile, string pShaFile, ref string size, ref string hash)
        {
            byte[] digest;
            long length;
            try
            {
                // The length is taken before hashing, and the whole stream is hashed in one call.
                // Any failure to open or read, including a null path, becomes the shared open
                // code.
                using (FileStream fs = new FileStream(pDatFile, FileMode.Open, FileAccess.Read))
                {
                    length = fs.Length;
                    using (SHA1 sha = SHA1.Create())
                    {
                        digest = sha.ComputeHash(fs);
                    }
                }
            }
            catch (Exception)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_CONTROL_SHA_OPEN;
            }

            // Each digest byte becomes two upper-case hex digits, so a 20-byte SHA-1 gives 40
            // characters; for example, byte 0x0A gives "0A".
            StringBuilder sb = new StringBuilder(digest.Length * 2);
            foreach (byte b in digest)
            {
                sb.Append(b.ToString("X2"));
            }

            try
            {
                // WriteAllText replaces any existing .SHA file, and the text is written with no
                // line ending.
                File.WriteAllText(pShaFile, sb.ToString(), Encoding.ASCII);
            }
            catch (Exception)
            {
                return IGComp_ErrorCode.IGCOMP_ERROR_CONTROL_SHA_COPY;
            }

            // size and hash are set only after both the hash and the .SHA write succeed. On
            // failure, the caller's earlier values stay as they were.
            size = Convert.ToString(length);
            hash = sb.ToString();
            return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
        }

        static void setImageDataFile(XmlNode node, string size, string hash)
        {
            // A null size or hash means that value has not been found yet, so the entry is left
            // unchanged.
            if (size == null || hash == null)
            {
                return;
            }
            // A missing Size attribute is added. HashValue children are only updated, never
            // created, and every HashValue child gets the same hash.
            XmlAttribute attr = node.Attributes["Size"];
            if (attr == null)
            {
                attr = node.OwnerDocument.CreateAttribute("Size");
                node.Attributes.Append(attr);
            }
            attr.Value = size;
            XmlNodeList pChild = node.ChildNodes;
            for (int i = 0; i < pChild.Count; i++)
            {
                if (pChild.Item(i).NodeType == XmlNodeType.Element
                    && string.Equals(pChild.Item(i).LocalName, "HashValue"))
                {
                    pChild.Item(i).InnerText = hash;
                }
            }
        }

        static bool isLayer1(XmlNode node)
        {
            XmlAttribute attr = node.Attributes["Layer"];
            // Surrounding whitespace is trimmed, so " 1 " counts as layer 1, while "01" does not.
            return (attr != null && string.Equals(attr.Value.Trim(), "1"));
        }

        static IGComp_ErrorCode loadXml(XmlDocument doc, string path,
            IGComp_ErrorCode eRead, IGComp_ErrorCode eFileNotFound, IGComp_ErrorCode eDirectoryNotFound,
            IGComp_ErrorCode eIO, IGComp_ErrorCode eXml)
        {
            try
            {
                // FileNotFoundException and DirectoryNotFoundException derive from IOException, so
                // they must be caught before it to keep their own codes. XmlException covers
                // malformed content, and any other exception falls back to eRead.
                doc.Load(path);
            }
            catch (FileNotFoundException)
            {
                return eFileNotFound;
            }
            catch (DirectoryNotFoundException)
            {
                return eDirectoryNotFound;
            }
            catch (IOException)
            {
                return eIO;
            }
            catch (XmlException)
            {
                return eXml;
            }
            catch (Exception)
            {
                return eRead;
            }
            // A load that yields no root element is reported as the general read error, eRead.
            if (doc.DocumentElement == null)
            {
                return eRead;
            }
            return IGComp_ErrorCode.IGCOMP_SUCCESSFUL;
        }
    }
}
