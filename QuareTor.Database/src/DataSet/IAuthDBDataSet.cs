/*
 * Declares a revisioned data set: commit or discard changes, undo and redo by step or to a
 * revision, and allocate new IDs.
 */
namespace QuareTor.Database.DataSet
{
	public interface IAuthDBDataSet
	{
		int Revision{ get; }
		bool HasChanges();
		int CommitChanges( bool takesPostSnapshot );
		void DiscardChanges();
		void ClearDeltas();
		void ClearOldestDelta();
		bool CanUndo{ get;}
		bool CanRedo{ get;}
		void Undo();
		void Redo();
		void Undo( int revision );
		void Redo( int revision );
		void AcceptChanges();
		void CreateSnapshot();
		long AssignNewID();
		long[] AssignNewIDs( int count );
	}
}
