using System;
using System.Collections;

namespace QuareTor.Common.CopyCutPaste
{
    /// <summary>
    /// Paste data read from the clipboard, sorted by the window it is pasted into.
    /// Every list holds PasteObjInfo items.
    /// </summary>
    public class PasteInfo
    {
        private ArrayList m_dataPastelist = new ArrayList();
        private ArrayList m_refAssetPastelist = new ArrayList();
        private ArrayList m_removeObjlist = new ArrayList();
        private ArrayList m_scenarioPastelist = new ArrayList();
        private ArrayList m_clipPastelist = new ArrayList();
        private ArrayList m_streamPastelist = new ArrayList();
        private ArrayList m_playItemRefObject = new ArrayList();
        private ArrayList m_subPlayItemRefObject = new ArrayList();
        /// <summary>
        /// True when the copied data came from this application.
        /// </summary>
        private bool m_sameIdentity = false;

        // constructor.
        public PasteInfo()
        {
        }

        // data objects (scenario window, menu window)
        public ArrayList DataPastelist
        {
            get { return m_dataPastelist; }
        }
        // assets referenced by the data objects
        public ArrayList RefAssetPastelist
        {
            get { return m_refAssetPastelist; }
        }
        // objects to remove at the paste destination
        public ArrayList RemoveObjlist
        {
            get { return m_removeObjlist; }
        }
        // scenario objects
        public ArrayList ScenarioPastelist
        {
            get { return m_scenarioPastelist; }
        }
        // clips (stream window)
        public ArrayList ClipPastelist
        {
            get { return m_clipPastelist; }
        }
        // streams (stream window)
        public ArrayList StreamPastelist
        {
            get { return m_streamPastelist; }
        }
        // clips to insert into play items
        public ArrayList PlayItemRefObject
        {
            get { return m_playItemRefObject; }
        }
        // clips to insert into sub play items
        public ArrayList SubPlayItemRefObject
        {
            get { return m_subPlayItemRefObject; }
        }
        public bool SameIdentity
        {
            get { return m_sameIdentity; }
            set { m_sameIdentity = value; }
        }
    }
}
