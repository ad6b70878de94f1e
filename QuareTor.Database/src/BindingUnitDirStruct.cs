/*
 * Holds a list of DirEntry records, each carrying one directory id and a list of further directory
 * ids. Every value has a companion flag that turns true on the first set and is never reset.
 */
namespace QuareTor.Database
{
    using System.Collections;
    using System.Security.Cryptography;
    
	
	public class BindingUnitDirStruct
	{
		protected ArrayList bindingUnitList;
		protected bool bindingUnitListFlg;
		public BindingUnitDirStruct()
		{
			bindingUnitList = new ArrayList ();
			bindingUnitListFlg = false;
		}
		/// <summary>
		/// Appends rather than replaces, so two calls keep both entries; the flag only tells that
		/// at least one entry was added.
		/// </summary>
		public void SetBindingUnitList(DirEntry dirEntry)
		{
			bindingUnitList.Add(dirEntry);
			bindingUnitListFlg = true;
		}
		public ArrayList GetBindingUnitList()
		{
			return bindingUnitList;
		}
		public bool IsBindingUnitListFlg()
		{
			return bindingUnitListFlg;
		}
	}
	
	public class DirEntry
	{
		protected uint dirId;
		protected ArrayList dirIdList;
		protected bool dirIdFlg;
		protected bool dirIdListFlg;
		public DirEntry()
		{
			dirIdList = new ArrayList ();
			dirIdListFlg = false;
		}
		public void SetDirId(uint dirId)
		{
			this.dirId = dirId;
			dirIdFlg = true;
		}
		public uint GetDirId()
		{
			return dirId;
		}
		public bool IsDirIdFlg()
		{
			return dirIdFlg;
		}
		/// <summary>
		/// Each call appends one id, stored boxed as uint in the ArrayList, so readers must cast
		/// elements back to uint.
		/// </summary>
		public void SetDirIdList(uint dirId)
		{
			dirIdList.Add(dirId);
			dirIdListFlg = true;
		}
		public ArrayList GetDirIdList()
		{
			return dirIdList;
		}
		public bool IsDirIListFlg()
		{
			return dirIdListFlg;
		}
	}
}
