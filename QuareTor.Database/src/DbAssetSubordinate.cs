/*
 * Base for objects tied to a parent object rather than to a folder. It makes public the
 * parent-object and virtual-state setters that the data object base keeps protected, so callers
 * set them through this type.
 */
namespace QuareTor.Database
{
	public abstract class DbAssetSubordinate : DbDataObjectBase
	{
		public DbAssetSubordinate(byte dataObjectType) : base(dataObjectType)
		{
		}
		
		public void SetParentObjectId(long parentObjectId)
		{
			base.SetParentObjectId(parentObjectId);
		}
		
		public void SetIsVirtual(bool isVirtual)
		{
			base.SetIsVirtual(isVirtual);
		}

		public bool GetIsVirtual()
		{
			return base.GetIsVirtual();
		}

		public bool IsIsVirtualFlg()
		{
			return base.IsIsVirtualFlg();
		}
		
		public void SetCreateDateTime(string createDateTime)
		{
		}
		
		public void SetUpdateDateTime(string updateDateTime)
		{
		}
	}
}
