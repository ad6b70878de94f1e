/*
 * Helpers for a byte-order-mark remover that hold two paths, an encoding, a mark and the last
 * error. FileCopy overwrites the file at m_srcPath with the one at m_dstPath. CompareBom checks
 * two byte arrays for equality. RemoveTempFile deletes m_dstPath.
 */
using System;
using System.Text;
using System.IO;

namespace FileAllocator
{
    public partial class CBDCMFBomRemover
    {
        private string m_srcPath;
        private string m_dstPath;
        private Encoding m_enc;
        private byte[] m_bom;
        private string m_errStr;

        /// <summary>
        /// Returns the message saved by the last failed FileCopy, or null if none has failed.
        /// </summary>
        public string GetErrorStr()
        {
            string tmp = m_errStr;
            
            return tmp;
        }

        private bool FileCopy()
        {
            bool rv = true;
            Exception ex = null;

            rv = true;
            try
            {
                // Copies from m_dstPath onto m_srcPath and overwrites it, so the source path ends
                // up with the destination's content.
                File.Copy(m_dstPath, m_srcPath, true);
                rv = true;
            }
            catch (Exception e)
            {
                ex = e;
                this.m_errStr = ex.Message;
                rv = false;
            }

            return rv;
        }

        private bool CompareBom(byte[] b1, byte[] b2)
        {
            bool rv = false;

            // A null array or a length mismatch gives false, while two empty arrays give true.
            if( (null != b1) && (null != b2) && (b1.Length == b2.Length) )
            {
                int i;
                for(i = 0; i < b1.Length; i++)
                {
                    if(b1[i] != b2[i])
                    {
                        break;
                    }
                }

                // The loop reaches the full length only when no byte differed.
                if(i == b1.Length)
                {
                    rv = true;
                }
            }

            return rv;
        }

        private void RemoveTempFile()
        {
            Exception ex = null;
            // Any delete failure is caught and dropped, so this method never reports an error.
            try
            {
                File.Delete(m_dstPath);
            }
            catch (Exception e)
            {
                ex = e;
            }
        }

    }
}
