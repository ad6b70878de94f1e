/*
 * Common core for stored objects: a numeric id, a type byte fixed at construction, a name, parent
 * folder and parent object ids, and virtual and update states. Each optional value has a companion
 * flag that its setter raises and that no method here lowers. A false flag therefore means the
 * value was never assigned, which the getter alone cannot show because it returns the default 0 or
 * false. The parent and virtual setters are protected, so each subclass decides which of them to
 * expose.
 */
namespace QuareTor.Database
{
	public abstract class DbDataObjectBase : IDbDataObject
	{
		protected long m_id;
		protected byte m_dataObjectType;
		protected string m_name;
		protected long m_parentFolderId;
		protected long m_parentObjectId;
		protected bool m_isVirtual;
		protected bool m_isUpdate;
		protected bool m_idFlg;
		protected bool m_parentFolderIdFlg;
		protected bool m_parentObjectIdFlg;
		protected bool m_isVirtualFlg;
		protected bool m_isUpdateFlg;
		
		public	DbDataObjectBase(byte dataObjectType)
		{
			this.m_name = null;
			this.m_dataObjectType = dataObjectType;
			this.m_isVirtual = false;
			this.m_idFlg = false;
			this.m_parentFolderIdFlg = false;
			this.m_parentObjectIdFlg = false;
			this.m_isVirtualFlg = false;
			this.m_isUpdateFlg = false;
		}
		
		public void SetId(long id)
		{
			this.m_id = id;
			this.m_idFlg = true;
		}
		
		public long GetId()
		{
			return this.m_id;
		}
		
		public bool IsIdFlg()
		{
			return this.m_idFlg;
		}
		
		public byte GetDataObjectType()
		{
			return this.m_dataObjectType;
		}
		
		/// <summary>
		/// Accepts null or a name of up to 256 characters and returns true. Longer names return
		/// false and keep the earlier name.
		/// </summary>
		public bool SetName(string name)
		{
			bool f = false;
			if(name == null){
				this.m_name = name;
				f = true;
			} else if(name.Length <= 256){
				this.m_name = name;
				f = true;
			}
			return f;
		}
		
		public string GetName()
		{
			return this.m_name;
		}
		
		protected void SetParentFolderId(long parentFolderId)
		{
			this.m_parentFolderId = parentFolderId;
			this.m_parentFolderIdFlg = true;
		}
		
		public long GetParentFolderId()
		{
			return this.m_parentFolderId;
		}
		
		public bool IsParentFolderIdFlg()
		{
			return this.m_parentFolderIdFlg;
		}
		
		protected void SetParentObjectId(long parentObjectId)
		{
			this.m_parentObjectId = parentObjectId;
			this.m_parentObjectIdFlg = true;
		}
		
		public long GetParentObjectId()
		{
			return this.m_parentObjectId;
		}
		
		public bool IsParentObjectIdFlg()
		{
			return this.m_parentObjectIdFlg;
		}
		
		protected void SetIsVirtual(bool isVirtual)
		{
			this.m_isVirtual = isVirtual;
			this.m_isVirtualFlg = true;
		}
		
		protected bool GetIsVirtual()
		{
			return this.m_isVirtual;
		}
		
		protected bool IsIsVirtualFlg()
		{
			return this.m_isVirtualFlg;
		}
		
		public void SetIsUpdate(bool isUpdate)
		{
			this.m_isUpdate = isUpdate;
			this.m_isUpdateFlg = true;
		}
		
		public bool GetIsUpdate()
		{
			return this.m_isUpdate;
		}
		
		public bool IsIsUpdateFlg()
		{
			return this.m_isUpdateFlg;
		}
	}
}
