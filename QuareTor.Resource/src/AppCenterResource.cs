/*
 * Reads application-name and license text from the editor_AppCenter resource file, using the flat
 * key constants below with the lookup inherited from ResourceAccesser.
 */
using System.Text;

namespace QuareTor.Resource
{
    public class AppCenterResource : ResourceAccesser
    {
        #region 各顔のリソースのタグ名
        /// <summary>
        /// The base class strips the extension, so the resource manager looks in resPath for
        /// resources with base name editor_AppCenter.
        /// </summary>
        private const string m_editorResFileName = "editor_AppCenter.resources";
        /// <summary>
        /// These keys have no view prefix and are passed to the lookup exactly as written.
        /// </summary>
        public const string ResKey_ApplicationName = "ApplicationName";
        public const string ResKey_License_Key = "License_Key";
        public const string ResKey_License_Main = "License_Main";
        public const string ResKey_License_Notes = "License_Notes";
        public const string ResKey_License_1 = "License_1";
        public const string ResKey_License_1_1 = "License_1_1";
        #endregion

        public AppCenterResource(string resPath)
            : base(resPath, m_editorResFileName)
        { }

        public override string GetString(string key)
        {
            return base.GetString(key);
        }
    }
}
