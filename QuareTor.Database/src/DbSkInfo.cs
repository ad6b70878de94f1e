/*
 * Builds a four-level tree. DbSkInfo holds a string and a list of DbSkb; each DbSkb holds a list
 * of DbSegment, each DbSegment a list of DbVariant, and each DbVariant a list of long clip info
 * references. Every list is created empty in its constructor, filled only by its Add method in
 * call order, and returned live by its getter. Scalar ids follow the value-plus-presence-flag
 * pattern, while m_skMap has no flag and stays null until SetSkMap is called.
 */
using System;
using System.Collections;

namespace QuareTor.Database {
	/// <summary>
	/// SkInfoを格納するデータベースのデータ保持クラス
	/// </summary>
	public class DbSkInfo {
		/// <summary>
		/// Has no presence flag: null from the constructor marks it as unset. SetSkMap also accepts
		/// null, which returns the field to that state.
		/// </summary>
		private string					m_skMap;
		private ArrayList				m_skbList;

		public DbSkInfo() {
			this.m_skMap				= null;
			this.m_skbList				= new ArrayList();
		}

		public string GetSkMap() {
			return this.m_skMap;
		}

		public void SetSkMap(string skMap) {
			this.m_skMap				= skMap;
		}

		public ArrayList GetSkbList() {
			return this.m_skbList;
		}

		/// <summary>
		/// Appends without checking for null or duplicates, so the list keeps exactly the order of
		/// the calls.
		/// </summary>
		public void AddSkbList(DbSkb skb) {
			this.m_skbList.Add(skb);
		}
	}

	/// <summary>
	/// Skbを格納するデータベースのデータ保持クラス
	/// </summary>
	public class DbSkb {
		/// <summary>
		/// Playlist references are held as long, except m_startSkPlaylistIdRef, which is int.
		/// Converting a long reference into that field needs an explicit cast and can lose range.
		/// </summary>
		private int				m_id;
		private long			m_basePlaylistIdRef;
		private int				m_startSkPlaylistIdRef;
		private long			m_skbFolderIdRef;
		private ArrayList		m_segmentList;

		private bool			m_idFlg;
		private bool			m_basePlaylistIdRefFlg;
		private bool			m_startSkPlaylistIdRefFlg;
		private bool			m_skbFolderIdRefFlg;

		public DbSkb() {
			this.m_idFlg					= false;
			this.m_basePlaylistIdRefFlg		= false;
			this.m_startSkPlaylistIdRefFlg	= false;
			this.m_skbFolderIdRefFlg		= false;
			this.m_segmentList				= new ArrayList();
		}

		public int GetId() {
			return this.m_id;
		}

		public void SetId(int id) {
			this.m_id						= id;
			this.m_idFlg					= true;
		}
		public Boolean IsIdFlg() {
			return this.m_idFlg;
		}

		public long GetBasePlaylistIdRef() {
			return this.m_basePlaylistIdRef;
		}

		public void SetBasePlaylistIdRef(long basePlaylistIdRef) {
			this.m_basePlaylistIdRef		= basePlaylistIdRef;
			this.m_basePlaylistIdRefFlg		= true;
		}
		public Boolean IsBasePlaylistIdRefFlg() {
			return this.m_basePlaylistIdRefFlg;
		}

		public int GetStartSkPlaylistIdRef() {
			return this.m_startSkPlaylistIdRef;
		}

		public void SetStartSkPlaylistIdRef(int startSkPlaylistIdRef) {
			this.m_startSkPlaylistIdRef		= startSkPlaylistIdRef;
			this.m_startSkPlaylistIdRefFlg	= true;
		}
		public Boolean IsStartSkPlaylistIdRefFlg() {
			return this.m_startSkPlaylistIdRefFlg;
		}

		public long GetSkbFolderIdRef() {
			return this.m_skbFolderIdRef;
		}

		public void SetSkbFolderIdRef(long skbFolderIdRef) {
			this.m_skbFolderIdRef			= skbFolderIdRef;
			this.m_skbFolderIdRefFlg		= true;
		}
		public Boolean IsSkbFolderIdRefFlg() {
			return this.m_skbFolderIdRefFlg;
		}

		/// <summary>
		/// Returns the live list of DbSegment objects, stored as object in the ArrayList. Items
		/// keep the order of the AddSegmentList calls.
		/// </summary>
		public ArrayList GetSegmentList() {
			return this.m_segmentList;
		}

		public void AddSegmentList(DbSegment segment) {
			this.m_segmentList.Add(segment);
		}
	}

	/// <summary>
	/// Segmentを格納するデータベースのデータ保持クラス
	/// </summary>
	public class DbSegment {
		private int				m_id;
		private long			m_basePlayitemIdRef;
		private ArrayList		m_variantList;

		private bool			m_idFlg;
		private bool			m_basePlayitemIdRefFlg;

		public DbSegment() {
			this.m_idFlg					= false;
			this.m_basePlayitemIdRefFlg		= false;
			this.m_variantList				= new ArrayList();
		}

		public int GetId() {
			return this.m_id;
		}

		public void SetId(int id) {
			this.m_id						= id;
			this.m_idFlg					= true;
		}
		public Boolean IsIdFlg() {
			return this.m_idFlg;
		}

		public long GetBasePlayitemIdRef() {
			return this.m_basePlayitemIdRef;
		}

		public void SetBasePlayitemIdRef(long basePlayitemIdRef) {
			this.m_basePlayitemIdRef		= basePlayitemIdRef;
			this.m_basePlayitemIdRefFlg		= true;
		}
		public Boolean IsBasePlayitemIdRefFlg() {
			return this.m_basePlayitemIdRefFlg;
		}

		public ArrayList GetVariantList() {
			return this.m_variantList;
		}

		public void AddVariantList(DbVariant variant) {
			this.m_variantList.Add(variant);
		}
	}

	/// <summary>
	/// Variantを格納するデータベースのデータ保持クラス
	/// </summary>
	public class DbVariant {
		private int				m_id;
		private long			m_clipInfoIdRef;
		/// <summary>
		/// Holds long values boxed by AddMultiAngleList. A reader must unbox each item as long,
		/// since unboxing to int throws InvalidCastException.
		/// </summary>
		private ArrayList		m_maltiAngleList;

		private bool			m_idFlg;
		private bool			m_clipInfoIdRefFlg;

		public DbVariant() {
			this.m_idFlg					= false;
			this.m_clipInfoIdRefFlg			= false;
			this.m_maltiAngleList			= new ArrayList();
		}

		public int GetId() {
			return this.m_id;
		}

		public void SetId(int id) {
			this.m_id						= id;
			this.m_idFlg					= true;
		}
		public Boolean IsIdFlg() {
			return this.m_idFlg;
		}

		public long GetClipInfoIdRef() {
			return this.m_clipInfoIdRef;
		}

		public void SetClipInfoIdRef(long clipInfoIdRef) {
			this.m_clipInfoIdRef			= clipInfoIdRef;
			this.m_clipInfoIdRefFlg			= true;
		}
		public Boolean IsClipInfoIdRefFlg() {
			return this.m_clipInfoIdRefFlg;
		}

		public ArrayList GetMultiAngleList() {
			return this.m_maltiAngleList;
		}

		/// <summary>
		/// Appends one clip info reference per call, duplicates included. Unlike m_clipInfoIdRef,
		/// this list has no flag, so an empty list simply means nothing was added.
		/// </summary>
		public void AddMultiAngleList(long clipInfoIdRef) {
			this.m_maltiAngleList.Add(clipInfoIdRef);
		}
	}
}
