using System;

namespace QuareTor.Objects.BD
{
    /// <summary>
    /// Summary description for BDJFileAccessInfo.
    /// </summary>
    [Serializable]
    public class BDJFileAccessInfo
    {
        /// <summary>
        /// All paths are held in one string, and its length is reported separately.
        /// </summary>
        string m_directoryPaths;

        public BDJFileAccessInfo()
        {

        }
        #region "Properties"
        /// <summary>
        /// Gets the length of the directory paths.
        /// </summary>
        /// <value>The length of the directory paths.</value>
        public ushort	DirectoryPathsLength
        {
            // A null value reports 0; the length is counted in characters and wraps past 65535, so
            // 65536 characters report 0.
            get
            {
                if(DirectoryPaths == null) return (ushort)0;
                return (ushort) this.DirectoryPaths.Length;
            }
	    }
        /// <summary>
        /// Gets or sets directory paths.
        /// </summary>
        /// <value>Directory Paths.</value>
        public string DirectoryPaths
        {
            get { return m_directoryPaths; }
            set { m_directoryPaths = value; }
        }
        #endregion
    }
}
