/*
 * Pairs a button read from the DB with the raw IDs of its left, lower, right and upper neighbours,
 * so they can be resolved afterwards.
 */
using QuareTor.Objects.Asset;

namespace QuareTor.Client.ProjectManager
{
	public partial class ProjectMngCore
	{
		/// <summary>
		/// DBから読み出したボタンと、まだ解決していない隣接ボタンのID (なしは -1)
		/// </summary>
		protected class ButtonInfoStruct
		{
			public Button btn;
			public long leftButtonIdRef;
			public long lowerButtonIdRef;
			public long rightButtonIdRef;
			public long upperButtonIdRef;
		}
	}
}
