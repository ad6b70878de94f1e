/*
 * Wraps a file-based ResourceManager over one .resources file in a directory and offers object and
 * string lookup by key, along with the path and file name it was built with. Subclasses supply the
 * file name and their key constants.
 */
using System.Text;
using System.Resources;
using System.IO;

namespace QuareTor.Resource
{
    public class ResourceAccesser
    {
        private string m_resFileName;
        private string m_resPath;
        private ResourceManager m_resMng;

        public ResourceAccesser(string resPath, string resFileName)
        {
            m_resPath = resPath;
            m_resFileName = resFileName;

            // The manager expects a base name, so the extension is stripped;
            // editor_Common.resources becomes editor_Common, and culture-specific files are
            // matched against that base.
            m_resMng = ResourceManager.CreateFileBasedResourceManager(
                Path.GetFileNameWithoutExtension(resFileName), resPath, null);
        }

        public virtual object GetObject(string key)
        {
            // A null key returns null and never reaches the resource manager.
            if (m_resMng != null && key != null)
            { return m_resMng.GetObject(key); }
            return null;
        }

        public virtual string GetString(string key)
        {
            // Same null-key guard as GetObject, but this path asks the manager for a string value.
            if (m_resMng != null && key != null)
            { return m_resMng.GetString(key); }
            return null;
        }

        public string ResourceFilePath
        {
            get { return m_resPath; }
        }

        public string ResourceFileName
        {
            get { return m_resFileName; }
        }
    }
}
