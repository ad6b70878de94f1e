using System;
using System.Text;
using System.IO;

namespace FileAllocator
{
    public partial class CBDCMFBomRemover
    {
        /// <summary>
        /// srcPath is the XML file written with enc; its byte order mark is what Remove takes off.
        /// </summary>
        public CBDCMFBomRemover(string srcPath, Encoding enc)
        {
            m_srcPath = srcPath;
            m_dstPath = srcPath + ".tmp";
            m_enc = enc;
            m_bom = (enc != null) ? enc.GetPreamble() : new byte[0];
            m_errStr = null;
        }

        /// <summary>
        /// Takes the byte order mark off the start of the file: the rest is written to a temporary
        /// file, which is copied back over the file and deleted. A file that does not start with
        /// the mark is left as it is. On failure the exception message is kept for GetErrorStr.
        /// </summary>
        public bool Remove()
        {
            bool rv = true;
            byte[] data = null;

            try
            {
                data = File.ReadAllBytes(m_srcPath);
            }
            catch (Exception e)
            {
                this.m_errStr = e.Message;
                return false;
            }

            if (m_bom.Length == 0 || data.Length < m_bom.Length)
            {
                return true;
            }
            byte[] head = new byte[m_bom.Length];
            Array.Copy(data, head, m_bom.Length);
            if (!CompareBom(head, m_bom))
            {
                return true;
            }

            try
            {
                using (FileStream fs = new FileStream(m_dstPath, FileMode.Create, FileAccess.Write))
                {
                    fs.Write(data, m_bom.Length, data.Length - m_bom.Length);
                }
            }
            catch (Exception e)
            {
                this.m_errStr = e.Message;
                RemoveTempFile();
                return false;
            }

            rv = FileCopy();
            RemoveTempFile();

            return rv;
        }
    }
}
