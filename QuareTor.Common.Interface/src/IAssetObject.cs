/*
 * Asset contract with a readable type, name and virtual flag, and settable id, parent folder id
 * and parent object id.
 */
namespace QuareTor.Common.Interface
{
    public interface IAssetObject
    {
			long ID
			{
				get;set;
			}

			ObjectType ObjectType
			{
				get;
			}

			string Name
			{
				get;
			}

			bool IsVirtual
			{
				get;
			}

			long ParentFolderID
			{
				get;set;
			}

			long ParentObjectID
			{
				get;set;
			}
   }
}
