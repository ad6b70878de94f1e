using System;
using System.Collections;
using System.Diagnostics;
using QuareTor.Client.ProjectManager;
using QuareTor.Common.Interface;

namespace QuareTor.Common.CopyCutPaste
{
    /// <summary>
    /// Puts the objects the user copied or cut on the clipboard.
    /// </summary>
    public class CopyCut
    {
        private ProjectMng m_prgMng;
        /// <summary>
        /// Clipboard state code taken right after the last copy or cut of this process; -1 when
        /// nothing was copied.
        /// </summary>
        private static Int32 s_copiedStateCode = -1;
        private static string s_processIdentity = null;

        // constructor.
        public CopyCut(ProjectMng prgMng)
        {
            m_prgMng = prgMng;
        }

        /// <summary>
        /// Identity of this process, written with the copied data so a paste can tell whether the
        /// data came from this process or another instance.
        /// </summary>
        public static string ProcessIdentity
        {
            get
            {
                if (s_processIdentity == null)
                {
                    Process process = Process.GetCurrentProcess();
                    s_processIdentity = process.Id.ToString() + ":" + process.StartTime.Ticks.ToString();
                }
                return s_processIdentity;
            }
        }

        /// <summary>
        /// Copies or cuts the objects to the clipboard.
        /// </summary>
        /// <param name="list">the selected objects, or ObjectInfo items naming them</param>
        /// <param name="isCut">true for cut, false for copy</param>
        /// <param name="uiType">window the objects are copied from</param>
        public void CopyCutObject(ArrayList list, bool isCut, AuthAppUIType uiType)
        {
            ClipBoardObject clipBoardObject = new ClipBoardObject(ProcessIdentity, uiType);
            clipBoardObject.IsCut = isCut;

            // The position in the selection is kept as ObjectIndex, so a cut can be pasted in the
            // order it was selected.
            int index = 0;
            // The list may hold the objects themselves or ObjectInfo items naming them.
            foreach (object item in list)
            {
                object asset = null;
                if (item is ObjectInfo)
                {
                    asset = GetObject(m_prgMng, ((ObjectInfo)item).ObjectID, ((ObjectInfo)item).ObjectType);
                }
                else if (item is IAssetObject)
                {
                    asset = item;
                }
                if (asset == null)
                {
                    continue;
                }
                ClipBoardAssetObject clipBoardAssetObject = new ClipBoardAssetObject(asset);
                clipBoardAssetObject.ObjectIndex = index;
                clipBoardObject.AddObject(clipBoardAssetObject);
                index++;
            }

            ClipBoardAccesser.WriteObject(ClipBoardFormat.CLIPBOARD_FORMAT_AUTHAPP, clipBoardObject);
            s_copiedStateCode = ClipBoardAccesser.GetClipboardStateCode();
        }

        /// <summary>
        /// True when the clipboard was changed (by this or another application) after the last
        /// copy or cut of this process.
        /// </summary>
        public static bool IsClipboardChangedSinceCopied()
        {
            if (s_copiedStateCode == -1)
            {
                return false;
            }
            return s_copiedStateCode != ClipBoardAccesser.GetClipboardStateCode();
        }

        // Clips, play lists, play items, titles and movie objects are not assets: each is read by
        // its own lookup.
        internal static object GetObject(ProjectMng prgMng, long id, ObjectType objectType)
        {
            switch (objectType)
            {
                case ObjectType.ClipInfo: return prgMng.GetClipInfo(id);
                case ObjectType.PlayList: return prgMng.GetPlayList(id);
                case ObjectType.PlayItem: return prgMng.GetPlayItem(id);
                case ObjectType.Title: return prgMng.GetTitle(id);
                case ObjectType.MovieObject: return prgMng.GetMovieObject(id);
            }
            return prgMng.GetAsset(id, objectType);
        }
    }
}
