namespace QuareTor.Client.EventManager
{
	/// <summary>
	/// Summary description for Enumurators.
	/// </summary>
	public enum CommandType
	{
		Undo,
		Redo
	}
	
	public enum EventType
	{
		/// <summary>
		/// -1 marks an event with no known type. The members that follow start from 0.
		/// </summary>
		Unknown = -1,
		Add,
		Remove,
		Update,
		Rename,
		Move,
		EditorInfo,
        UnnecessaryBC,
        Activated
	}
}
