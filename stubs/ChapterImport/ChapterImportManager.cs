// Stand-in for the chapter-import manager and its plug-ins (not in this code, can't be had): it
// calls no plug-in and reads no chapter file; GetChapter answers null.
using System.Collections;

namespace QuareTor.Library.ChapterImport
{
	/// <summary>
	/// Reads the time stamps of a chapter file through a chapter-import plug-in of the plug-in
	/// folder (StreamEditorEngine.ImportChapterFile). The plug-ins and the interface they
	/// implement are outside this code, so no plug-in can be called here: GetChapter reads no
	/// file and returns null, which the caller reports as an invalid chapter file.
	/// </summary>
	public class ChapterImportManager
	{
		private string m_pluginPath;

		/// <param name="pluginPath">Plug-in folder path, ending in a separator (as PluginInfo.FindPlugins takes it).</param>
		public ChapterImportManager(string pluginPath)
		{
			m_pluginPath = pluginPath;
		}

		/// <summary>
		/// Time stamps (uint, in PlayItem IN_time units) of the chapters in chapterFile, read by plug-in pluginIdx;
		/// null when the file cannot be read.
		/// </summary>
		public ArrayList GetChapter(int pluginIdx, string chapterFile, string fileNameOfVesf, TCFrameMode frameMode)
		{
			return null;
		}
	}
}
