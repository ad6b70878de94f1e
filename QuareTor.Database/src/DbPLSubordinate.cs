/*
 * Abstract stream object whose SetParentObjectId forwards unchanged to the inherited setter.
 */
namespace QuareTor.Database
{
    public abstract class DbPLSubordinate : DbStreamBase
    {
    public DbPLSubordinate(byte dataObjectType)
            : base(dataObjectType)
    {
    }
    public void SetParentObjectId(long parentObjectId)
    {
    base.SetParentObjectId(parentObjectId);
    }
    }
}
