/*
 * Folder record built with data object type 0 that makes setting its parent folder id public.
 */
namespace QuareTor.Database
{
	public class DbFolder : DbDataObjectBase
	{
		public	DbFolder() : base(0)
		{
		}
		
		public void SetId(long id)
		{	
			base.SetId(id);
		}
		
		public void SetParentFolderId(long parentFolderId)
		{	
			base.SetParentFolderId(parentFolderId);
		}
	}
}
