/*
 * Holds a sub path: a type byte and a repeat flag, each with a presence flag, plus an ordered list
 * of sub play item ids. The class passes 15 to the DbPLSubordinate constructor.
 */
using System;
using System.Collections;

namespace QuareTor.Database {
	/// <summary>
	/// SubPathを格納するデータベースのデータ保持クラス
	/// </summary>
	public class DbSubPath : DbPLSubordinate {
		private byte subPathType;
		private bool isRepeatSubPath;
		private ArrayList		m_subPlayItemIdList;
		private bool subPathTypeFlg;
		private bool isRepeatSubPathFlg;

		public DbSubPath() : base(15) {
			this.m_subPlayItemIdList	= new ArrayList();
			this.subPathTypeFlg			= false;
			this.isRepeatSubPathFlg		= false;
		}

		public byte GetSubPathType() {
			return subPathType;
		}

		public void SetSubPathType(byte subPathType) {
			this.subPathType			= subPathType;
			this.subPathTypeFlg			= true;
		}
		public Boolean IsSubPathTypeFlg() {
			return this.subPathTypeFlg;
		}

		public Boolean GetIsRepeatSubPath() {
			return this.isRepeatSubPath;
		}

		public void SetIsRepeatSubPath(Boolean isRepeatSubPath) {
			this.isRepeatSubPath		= isRepeatSubPath;
			this.isRepeatSubPathFlg		= true;
		}
		public Boolean IsIsRepeatSubPathFlg() {
			return this.isRepeatSubPathFlg;
		}

		public ArrayList GetSubPlayItemIdList() {
			return m_subPlayItemIdList;
		}
		
		/// <summary>
		/// Despite its name, this appends one id rather than replacing the list. Ids are boxed as
		/// long, so readers must unbox them as long.
		/// </summary>
		public void SetSubPlayItemIdList(long subPlayitemId) {
			this.m_subPlayItemIdList.Add(subPlayitemId);
		}

	}

}
