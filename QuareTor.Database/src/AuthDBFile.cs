using System;

namespace QuareTor.Database
{
    /// <summary>
    /// Class provides for Processing of Authentication DB File[AuthDBFile]
    /// </summary>
    public class AuthDBFile
    {
        /// <summary>
        /// Null means no version has been given; there is no separate set flag.
        /// </summary>
        private string version;
       
        /// <summary>
        /// Constructor
        /// </summary>
        public AuthDBFile()
        {
            version = null;
        }

        /// <summary>
        /// Return AD File Version
        /// </summary>
        /// <returns>AD File Version</returns>
        public string GetVersion()
        {
            return version;
        }

        /// <summary>
        /// Set AD File Version
        /// </summary>
        /// <param name="version"></param>
        public void SetVersion(string version)
        {
            // A null argument is stored as is and makes the version read as unset again.
            this.version = version;
        }
    }
    
}
