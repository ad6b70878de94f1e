/*
 * Abstract layer passing a data object type straight to DbDataObjectBase.
 */
namespace QuareTor.Database
{
	public abstract class DbStreamBase : DbDataObjectBase
	{
		public DbStreamBase(byte dataObjectType)
			: base(dataObjectType)
		{
         }
    }
}
