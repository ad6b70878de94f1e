/*
 * Forwards file-state lookups by ID to one registered implementation, held by a lazily created
 * shared instance; lookups made before any registration return the default FileState.
 */
using QuareTor.Objects;

namespace QuareTor.Library.FileTracking
{
    public sealed class FileTracker : IFileTracker
    {
        private static FileTracker _instance;
        public static FileTracker Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new FileTracker();

                return _instance;
            }
        }
        private FileTracker() { }

        private IFileTrackerImpl m_fileTrackerImpl;
        /// <summary>
        /// Replaces the current implementation and returns the one it replaced, which is null on
        /// the first registration.
        /// </summary>
        public IFileTrackerImpl RegisterFileTrackerImpl(IFileTrackerImpl fileTrackerImpl)
        {
            var temp = m_fileTrackerImpl;
            m_fileTrackerImpl = fileTrackerImpl;
            return temp;
        }

        public FileState GetFileStateByID(long id)
        {
            return m_fileTrackerImpl != null ? m_fileTrackerImpl.GetFileStateByID(id) : default(FileState);
        }
    }
}
