/*
 * Fixed negative identifiers: DefinedId marks an unknown id, and FolderId lists fixed folder ids,
 * with -100 meaning Unknown.
 */
namespace QuareTor.Common.Interface
{
    public enum DefinedId
    {
        Unknown = -1,
    }

	/// <summary>
	/// フォルダの固定ID
	/// </summary>
	public enum FolderId
	{
		Unknown					= -100,
		DataEditor				= -1,

		StreamEditor			= -2,
		ScenarioEditor			= -3,
		ScenarioReserved		= -4,
		ScenarioBDJTitle		= -5,
		ScenarioBDJO			= -6,
		ScenarioJar				= -7,
		StreamClip				= -8,
		StreamSequenceKey		= -9,
		NonDisplay				= -10,
		ScenarioUsedJar			= -20,
	}
}
