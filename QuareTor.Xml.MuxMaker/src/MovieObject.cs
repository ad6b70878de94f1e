/*
 * Collects the fields of one movie object for MovieObjectFileWriter.AddMovieObject. These are
 * three terminal flags, each paired with a second flag recording that its setter ran, plus an
 * ordered list of navigation command strings. The writer rejects the object unless all three
 * setters were called, and it writes the commands in insertion order along with their count.
 */
using System.Collections;

namespace QuareTor.Xml.MuxMaker
{
	/// <summary>
	/// MovieObject()の情報を追加クラス
	/// </summary>
	public class MovieObject
	{
		protected bool            resumeIntentionFlag;		//< MovieObject()に含まれる[resume_intention_flag]
		protected bool            menuCallMask;				//< MovieObject()に含まれる[menu_call_mask]
		protected bool            titleSearchMask;			//< MovieObject()に含まれる[title_search_mask]
		protected ArrayList       navigationCommand;	//< MovieObject()に含まれる[navigation_command]

		/// <summary>
		/// These record whether the matching setter was called, since false is both the default and
		/// a valid value.
		/// </summary>
		protected bool resumeIntentionFlagFlag;
		protected bool menuCallMaskFlag;
		protected bool titleSearchMaskFlag;

		public MovieObject()
		{
			navigationCommand = new ArrayList();

			resumeIntentionFlag = false;
			menuCallMask = false;
			titleSearchMask = false;

			resumeIntentionFlagFlag = false;
			menuCallMaskFlag = false;
			titleSearchMaskFlag = false;
		}
		/// <summary>
		/// resume_intention_flagをsetする
		/// </summary>
		public void SetResumeIntentionFlag(bool resumeIntentionFlag)
		{
			this.resumeIntentionFlag = resumeIntentionFlag;
			resumeIntentionFlagFlag = true;
		}

		public bool GetResumeIntentionFlag()
		{
			return resumeIntentionFlag;
		}

		public bool IsResumeIntentionFlagFlag()
		{
			return resumeIntentionFlagFlag;
		}

		/// <summary>
		/// menu_call_maskをsetする
		/// </summary>
		public void SetMenuCallMask(bool menuCallMask)
		{
			this.menuCallMask = menuCallMask;
			menuCallMaskFlag = true;
		}

		public bool GetMenuCallMask()
		{
			return menuCallMask;
		}

		public bool IsMenuCallMaskFlag()
		{
			return menuCallMaskFlag;
		}

		/// <summary>
		/// title_search_maskをsetする
		/// </summary>
		public void SetTitleSearchMask(bool titleSearchMask)
		{
			this.titleSearchMask = titleSearchMask;
			titleSearchMaskFlag = true;
		}

		public bool GetTitleSearchMask()
		{
			return titleSearchMask;
		}

		public bool IsTitleSearchMaskFlag()
		{
			return titleSearchMaskFlag;
		}

		/// <summary>
		/// Loop_navigation_commandノード下に配置したnavigation_commandの数
		/// </summary>
		/// <returns>Loop_navigation_commandノード下に配置したnavigation_commandの数</returns>
		public int GetNumberOfNavigationCommands()
		{
			return navigationCommand.Count;
		}

		/// <summary>
		/// mobj_navigation_command文字列配置メソッド
		/// </summary>
		/// <param name="navigationCommand"></param>
		public bool SetNavigationCommand(string navigationCommand)
		{
			// Accepts null or a string of exactly 24 characters and appends it; any other length
			// returns false and leaves the list unchanged. A stored null is counted by
			// GetNumberOfNavigationCommands like any other entry.
			bool ret = false;

			if (navigationCommand == null) {
				this.navigationCommand.Add(null);
				ret = true;
			} else if (navigationCommand.Length == 24) {
				this.navigationCommand.Add(navigationCommand);
				ret = true;
			}

			return ret;
		}

		public ArrayList GetNavigationCommand()
		{
			// Returns the live list, so changes a caller makes to it show up in the count and in
			// what the writer emits.
			return navigationCommand;
		}
	}
}
