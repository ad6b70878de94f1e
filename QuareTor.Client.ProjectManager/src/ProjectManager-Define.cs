using	QuareTor.Common;
using	QuareTor.Common.Error;
using	QuareTor.Objects.Project;

namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// The editor kinds the project manager distinguishes.
	/// </summary>
	public enum EditorType
	{
		DataEditor,
		StreamEditor,
		ScenarioEditor,
		/// <summary> No editor is named (EventMng lists a folder's children with it; GetChildObjects ignores the editor). </summary>
		UNNECESSARY
	}

	/// <summary>
	/// Callback for converting a database; receives the project info asset and reports the outcome
	/// as an AuthAppResult.
	/// </summary>
	public delegate AuthAppResult DBConvertHandler( ProjectInfoAsset info );
}
