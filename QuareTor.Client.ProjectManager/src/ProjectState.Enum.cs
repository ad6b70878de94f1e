using System.Timers;

using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using QuareTor.Library.FileTracking;

namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// Declared order matters if stored or compared numerically: None is 0, Open 1, Updated 2.
	/// </summary>
	public enum ProjectState
	{
		/// <summary> プロジェクトが開いていない </summary>
		None,
		/// <summary> プロジェクトが開いている </summary>
		Open,
		/// <summary> プロジェクトの中身が更新されている</summary>
		Updated,
	}
}
