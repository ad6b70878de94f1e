/*
 * Holds DirEntry records for a virtual package in a list that grows by appending through
 * SetVirtualPackageList, with a flag that turns true after the first addition.
 */
namespace QuareTor.Database
{
    using System.Collections;
    using System.Security.Cryptography;
    
	
	public class VirtualPackageDirStruct : DbLayoutObjectBase
	{
		protected ArrayList virtualPackageList;
		protected bool virtualPackageListFlg;
		public VirtualPackageDirStruct()
		{
			virtualPackageList = new ArrayList ();
			virtualPackageListFlg = false;
		}
		public void SetVirtualPackageList(DirEntry dirEntry)
		{
			virtualPackageList.Add(dirEntry);
			virtualPackageListFlg = true;
		}
		public ArrayList GetVirtualPackageList()
		{
			return virtualPackageList;
		}
		public bool IsVirtualPackageListFlg()
		{
			return virtualPackageListFlg;
		}
	}
}
