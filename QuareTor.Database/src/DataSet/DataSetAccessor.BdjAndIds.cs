/*
 * Gives the accessor typed read, write and delete access to tables of the typed DataSet in
 * m_dataSet, plus a file-record table in m_fileRecordsDataSet, and hands out and takes back
 * numeric identifiers. Readers look rows up by primary key or scan rows while skipping those
 * marked Deleted, then copy each row into a new Db* object through a FillParamsOf* helper. Writers
 * check the incoming object first and pass it to a matching Set*ToDataSet helper. Identifiers are
 * reserved by adding a row that holds the value to a per-kind table and released by deleting that
 * row. New values come either from the m_assignableID cursor or from a gap search over a sorted
 * DataView cached per table and column.
 */
using System;
using System.Data;
using System.Collections;
using QuareTor;
using QuareTor.Library; 
using QuareTor.Common;
using QuareTor.Resource;
using QuareTor.Database;

namespace QuareTor.Database.DataSet
{
	public partial class DataSetAccessor
	{
		/// <summary>
		/// ã¦ããã¯ãªãããªå¤æ°ããã¤ å®ç¾©å¯è½
		/// </summary>
		const int MaskCount =64 ;

		#region ã·ããªãªã¤ã³ãã¼ã ä»»æé åºã§ã®åå¾
		/// <summary>
		/// æå®ãã¼ã¿ã®ã¤ã³ãã¼ã åå¾
		/// </summary>
		/// <param name="id">ã¤ã³ãã¼çªå·</param>
		/// <param name="type">ã¤ã³ãã¼çªå·ã®ç¨®é</param>
		/// <param name="parentId">è¦ªã¤ã³ãã¼çªå·</param>
		/// <param name="parentType">ã¤ã³ãã¼çªå·ã®ç¨®é</param>
		/// <param name="index">APIãIndexãã©ã¡ã¼ã¿</param>
		/// <returns>æææ 0:æå¦:-1</returns>
		public DbScenarioObjectInfo GetDbScenarioObjectInfo(long id, DbDataObjectType type, long parentId, DbDataObjectType parentType, int index)
		{
			// Candidate rows come from SearchDbScenarioObjectInfo, which already drops Deleted
			// rows and matches object, parent and, for play-item parents, index. Only the first
			// match is converted, so when several rows match, the rest are ignored.
			ArrayList ar = SearchDbScenarioObjectInfo(id, parentId, parentType, index);
			// No matching row gives null rather than an empty object, so callers must null-check
			// the result.
			if (ar.Count == 0) return null;

			/// ãã£ãåæ®ãã¿ã¤ã³ãã¼ã ä»»æé åºã§ã®åå¾
			/// ï¼ãã£ããã·ããªãªãã¤ã³ã¿ã»ã¼ã¹
			/// ï¼ãã£ãããã¦ã¼ãã£ãªãã£
			/// ï¼ãã£ãããã¼ãã£ã¢ã¤ãã ã
			DbScenarioObjectInfo info = null;

			/// æ°ã¯ãã¡ã¤ã£ã¦ãããªã¢ããæãããããªã¨ã©ã¼åºããªãããå¾ã¼ã©
			info = new DbScenarioObjectInfo();

			/// ãã©ã¡ã¼ã¿ã®è¨­å®
			FillParamsOfDbScenarioObjectInfo(info, (DataRow)ar[0]);			
			
			// The list is local and holds only references to rows, so clearing it leaves the table
			// untouched.
			ar.Clear();				/// ã¢ã¸ã¥ãã©ãªã¼ãã³ã«ä¸å¿è¦ãªé¢æ°

			return info;			/// æå ±ã®è¿åå¤
		}

		/// <summary>
		/// Writes only when the object's IsIdFlg reports true. Otherwise nothing reaches the
		/// DataSet and false is returned, so the result tells the caller whether the store
		/// happened.
		/// </summary>
		public bool SetDbScenarioObjectInfo(DbScenarioObjectInfo data)
		{
			bool ret = false;

			/// ãã¼ã¿ã»ãã¯åè¼ãã¦ãããæç¤ºçã«ããåºå
			if(data.IsIdFlg() == true)
			{
				/// ãã¼ã¿ã»ãã«ãç»é²ãã
				SetDbScenarioObjectInfoToDataSet(data);

				ret = true;
			}
			return ret;
		}
		#endregion

		#region ãã£ãããã¼ãã£ãªãã£ï¼ä½å¨ãã£ã¡åç»ç¨ã¡ã¿ã¼ãµãã¿ã¤ãã«ï¼ã

		/// <summary>
		/// Builds one new DbScenarioObjectInfo per live row of ScenarioObjectInfosTable, in table
		/// order. An empty table, or one holding only Deleted rows, yields an empty list, never
		/// null.
		/// </summary>
		public ArrayList GetAllScenarioInfo()
		{
			// ï¼æè¿ï¼ãã£ãã·ããªãª
			ArrayList retArray = new ArrayList();
			DbScenarioObjectInfo info;

			foreach(DataRow row in m_dataSet.ScenarioObjectInfosTable.Rows){
  				// Deleted rows stay in Rows until the changes are accepted, and reading their
  				// current values throws, so they must be skipped here.
  				if(row.RowState != DataRowState.Deleted){
  					info = new DbScenarioObjectInfo();

 						/// ãã¼ã¿ã»ãããåå¾ãã
 					FillParamsOfDbScenarioObjectInfo(info, row);
 					retArray.Add(info);
   				}
   			}

   			return retArray;
   		}

		#endregion

		#region ãã£ãããã¼ãã£ãªãã£ã®åé¤

		/// <summary>
		/// æå®ãã¼ã¿ã®åé¤
		/// </summary>
		/// <param name="id">ã¤ã³ãã¼çªå·</param>
		/// <param name="parentId">è¦ªã¤ã³ãã¼çªå·</param>
		/// <param name="parentType">ãªããã§ã¯ããæï¼¤ã®ç¨®é</param>
		/// <param name="index">APIãIndexãã©ã¡ã¼ã¿</param>
		public void RemoveDbScenarioObjectInfo(long id, DbDataObjectType type, long parentId, DbDataObjectType parentType, int index)
		{
			DeleteDbScenarioObjectInfoFromDataSet(id, type, parentId, parentType, index);
		}


		#endregion
				
		#region ãã£ãããã¼ãã£ãªãã£ä¸æ¬åé¤

		/// <summary>
		/// è¦ªãã¼ã¿ã®åé¤ã«ä¼´ãåãã¼ã¿ãããã«åé¤
		/// </summary>
		/// <param name="parentId">è¦ªã¤ã³ãã¼çªå·</param>
		public void RemoveDbChildScenarioObjectInfoByParentID(long parentId)
		{
			DeleteDbChildScenarioObjectInfoFromDataSetByParentID(parentId);
		}

		#endregion

		#region ãã­ãã¼SQLè¨­å®ç¨éæ°æ¸

		/// <summary>
		/// æå®ã¤ã³ãã¼ã®ãã£ãããã¼ãã£ãªãã£ã®åå¾
		/// </summary>
		/// <param name="id">ã¤ã³ãã¼çªå·</param>
		/// <param name="parentId">è¦ªã¤ã³ãã¼çªå·</param>
		/// <param name="parentType">è¦ªã¤ã³ãã¼çªå·ã®ç¨®é</param>
		/// <param name="index">APIãIndexãã©ã¡ã¼ã¿</param>
		/// <returns>ãã£ãããã¼ãã£ãªãã£å</returns>
		private ArrayList SearchDbScenarioObjectInfo(long id, long parentId, DbDataObjectType parentType, int index)
		{
			// Looks rows up by ObjectID first, then narrows them in memory. A row is kept only
			// when it is not Deleted and its ParentID equals parentId, and, when the parent is a
			// PLAYITEM or SUB_PLAYITEM, its Index also equals index. For other parent kinds index
			// is not checked, so two rows for object 7 under parent 3 with Index 0 and 1 are both
			// returned.
			ArrayList ar = new ArrayList();

			/// ãã¡ã¤ã«ã¬ã·ã¼ãåºå®å
			/// ãªãã¸ã§ã¯ãï¼¤ã§ä¸æ¬æ¢ç´¢
			ArrayList rowAr = SelectDataRows(
				m_dataSet.ScenarioObjectInfosTable, "ObjectID", id);
			foreach(DataRow  row in rowAr){
			    if(row.RowState != DataRowState.Deleted){
					// long.Equals(object) is true only for a boxed Int64 of the same value, so
					// ParentID must be stored as a 64-bit value for a row to match. Index likewise
					// must be a boxed Int32 to match index.
					if(parentId.Equals(row["ParentID"])){
						if(parentType == DbDataObjectType.PLAYITEM || parentType == DbDataObjectType.SUB_PLAYITEM ){
							if(index.Equals(row["Index"])){
								ar.Add(row);	
							}
						}
						else{
							ar.Add(row);	
						}	
					}
				}
			}
			return ar;
		}
		#endregion

		#region å­baseãã¼ã¿ã¢ã¯ã»ã¹ã¡ã½ãã

		#region BDJã¡ã½ãã

		/// <summary>
		/// BDJãªãã¸ã§ã¯ãã®ãã¼ã¿æ´æ°
		/// </summary>
		/// <param name="bdjObject">BDJãªãã¸ã§ã¯ãã®ãã¼ã¿</param>
		/// <returns>æææ 0:æå¦:-1</returns>
		public bool SetDbBDJObject(DbBDJObject bdjObject)
		{				
			// Same gate as the other setters: an object without IsIdFlg set is dropped and false
			// comes back.
			bool ret = false;

			if(bdjObject.IsIdFlg() == true){

				/// ãã¼ã¿ã»ãã«ãç»é²ãã
				SetDbBDJObjectToDataSet(bdjObject);

				ret = true;
			}
			return ret;

		}

		/// <summary>
		/// IDçªå·ãã¦ã¼ã¶æå®ã§BDJãªãã¸ã§ã¯ããªãã¸ã§ã¯ãã®åå¾
		/// </summary>
		/// <param name="id">æå®IDçªå·</param>
		/// <returns>BDJãªãã¸ã§ã¯ããªãã¸ã§ã¯ããã©ã¡ã¼ã¿</returns>
		public DbBDJObject GetDbBDJObjectByID(long id)
		{
			// Rows.Find uses the table's primary key, so this is an indexed lookup by id. An
			// unknown id gives null instead of an exception.
			DataRow row = m_dataSet.BDJObjectsTable.Rows.Find(id);
			if (row == null) return null;

			DbBDJObject bdjObject = new DbBDJObject();
			FillParamsOfDbBDJObject(bdjObject, row);

			return bdjObject;
		}

		/// <summary>
		/// BDJãªãã¸ã§ã¯ãã®ãã¼ã¿åé¤
		/// </summary>
		/// <param name="id">æå®ãã§ã¼ã¿å¯¾è±¡ã®ID</param>
		public void RemoveDbBDJObjectByID(long id)
		{
			DeleteDbBDJObjectFromDataSetByID(id);
		}


		#endregion
		#region BD-J ID Conversion
		/// <summary>
		/// ID to BD-JObject.bdid
		/// </summary>
		/// <returns></returns>
		public long ConvertIDToBDJOBDID(long id)
		{
			// -1 is the not-found result. It comes back both when SearchUniqueIDRowByID finds no
			// row and when anything inside the try throws. For example, a DBNull BDID makes
			// Convert.ToInt64 throw InvalidCastException, which the empty catch turns into -1.
			long ret = -1;

			try
			{
				DataRow row = SearchUniqueIDRowByID(m_dataSet.BDJObjectBDIDsTable, id);
				if(row != null)
				{
					ret=Convert.ToInt64(row["BDID"]);
				}

			}catch{}

			return ret;			
		}
		#endregion

		#region BDJApplicationãã¼ã¿æä½ã¡ã½ãã

		/// <summary>
		/// BDJApplicationãªãã¸ã§ã¯ãã®ãã¼ã¿æ´æ°
		/// </summary>
		/// <param name="bdjApp">BDJApplicationãªãã¸ã§ã¯ãã®ãã¼ã¿</param>
		/// <returns>æææ 0:æå¦:-1</returns>
		public bool SetDbBDJApplication(DbBDJApplication bdjApp)
		{
			bool ret = false;

			if(bdjApp.IsIdFlg() == true){

				/// ãã¼ã¿ã»ãã«ãç»é²ãã
				SetDbBDJApplicationToDataSet(bdjApp);

				ret = true;
			}

			return ret;

		}

		/// <summary>
		/// IDçªå·ãã¦ã¼ã¶æå®ã§BDJApplicationãªãã¸ã§ã¯ããªãã¸ã§ã¯ãã®åå¾
		/// </summary>
		/// <param name="id">æå®IDçªå·</param>
		/// <returns>BDJApplicationãªãã¸ã§ã¯ããªãã¸ã§ã¯ããã©ã¡ã¼ã¿</returns>
		public DbBDJApplication GetDbBDJApplicationByID(long id)
		{
			// Key lookup on the application table, same shape as GetDbBDJObjectByID; null when the
			// id is absent.
			DataRow row = m_dataSet.BDJApplicationsTable.Rows.Find(id);
			if (row == null) return null;

			DbBDJApplication bdjApp = new DbBDJApplication();
			FillParamsOfDbBDJApplication(bdjApp, row);

			return bdjApp;
		}

		/// <summary>
		/// BDJApplicationãªãã¸ã§ã¯ãã®ãã¼ã¿åé¤
		/// </summary>
		/// <param name="id">æå®ãã§ã¼ã¿å¯¾è±¡ã®ID</param>
		public void RemoveDbBDJApplicationByID(long id)
		{
			DeleteDbBDJApplicationFromDataSetByID(id);
		}

		#endregion

		#region BDJProfileãã¼ã¿æä½ã¡ã½ãã

		/// <summary>
		/// BDJProfileãªãã¸ã§ã¯ãã®ãã¼ã¿æ´æ°
		/// </summary>
		/// <param name="bdjProf">BDJProfileãªãã¸ã§ã¯ãã®ãã¼ã¿</param>
		/// <returns>æææ 0:æå¦:-1</returns>
		public bool SetDbBDJProfile(DbBDJProfile bdjProf)
		{
			bool ret = false;

			// Profiles follow the same IsIdFlg gate: a false flag writes nothing and returns
			// false.
			if(bdjProf.IsIdFlg() == true){

				/// ãã¼ã¿ã»ãã«ãç»é²ãã
				SetDbBDJProfileToDataSet(bdjProf);

				ret = true;
			}

			return ret;

		}

		/// <summary>
		/// IDçªå·ãã¦ã¼ã¶æå®ã§BDJProfileãªãã¸ã§ã¯ããªãã¸ã§ã¯ãã®åå¾
		/// </summary>
		/// <param name="id">æå®IDçªå·</param>
		/// <returns>BDJProfileãªãã¸ã§ã¯ããªãã¸ã§ã¯ããã©ã¡ã¼ã¿</returns>
		public DbBDJProfile GetDbBDJProfileByID(long id)
		{
			DataRow row = m_dataSet.BDJProfilesTable.Rows.Find(id);
			if (row == null) return null;

			DbBDJProfile bdjProf = new DbBDJProfile();
			FillParamsOfDbBDJProfile(bdjProf, row);

			return bdjProf;
		}

		/// <summary>
		/// BDJProfileãªãã¸ã§ã¯ãã®ãã¼ã¿åé¤
		/// </summary>
		/// <param name="id">æå®ãã§ã¼ã¿å¯¾è±¡ã®ID</param>
		public void RemoveDbBDJProfileByID(long id)
		{
			DeleteDbBDJProfileFromDataSetByID(id);
		}

		#endregion

		#region BDJApplicationNameãã¼ã¿æä½ã¡ã½ãã

		/// <summary>
		/// BDJApplicationNameãªãã¸ã§ã¯ãã®ãã¼ã¿æ´æ°
		/// </summary>
		/// <param name="bdjApp">BDJApplicationNameãªãã¸ã§ã¯ãã®ãã¼ã¿</param>
		/// <returns>æææ 0:æå¦:-1</returns>
		public bool SetDbBDJApplicationName(DbBDJApplicationName bdjApp)
		{
			bool ret = false;

			if(bdjApp.IsIdFlg() == true){

				/// ãã¼ã¿ã»ãã«ãç»é²ãã
				SetDbBDJApplicationNameToDataSet(bdjApp);

				ret = true;
			}

			return ret;

		}

		/// <summary>
		/// IDçªå·ãã¦ã¼ã¶æå®ã§BDJApplicationNameãªãã¸ã§ã¯ããªãã¸ã§ã¯ãã®åå¾
		/// </summary>
		/// <param name="id">æå®IDçªå·</param>
		/// <returns>BDJApplicationNameãªãã¸ã§ã¯ããªãã¸ã§ã¯ããã©ã¡ã¼ã¿</returns>
		public DbBDJApplicationName GetDbBDJApplicationNameByID(long id)
		{
			DataRow row = m_dataSet.BDJApplicationNamesTable.Rows.Find(id);
			if (row == null) return null;

			DbBDJApplicationName bdjApp = new DbBDJApplicationName();
			FillParamsOfDbBDJApplicationName(bdjApp, row);

			return bdjApp;
		}

		/// <summary>
		/// BDJApplicationNameãªãã¸ã§ã¯ãã®ãã¼ã¿åé¤
		/// </summary>
		/// <param name="id">æå®ãã§ã¼ã¿å¯¾è±¡ã®ID</param>
		public void RemoveDbBDJApplicationNameByID(long id)
		{
			DeleteDbBDJAppNameFromDataSetByID(id);
		}

		#endregion

		#region Jarãã¼ã¿æä½ã¡ã½ãã

		/// <summary>
		/// Jarãªãã¸ã§ã¯ãã®ãã¼ã¿æ´æ°
		/// </summary>
		/// <param name="jar">Jarãªãã¸ã§ã¯ãã®ãã¼ã¿</param>
		/// <returns>æææ 0:æå¦:-1</returns>
		public bool SetDbJar(DbJar jar)
		{
			bool ret = false;

			if(jar.IsIdFlg() == true){

				/// ãã¼ã¿ã»ãã«ãç»é²ãã
				SetDbJarToDataSet(jar);

				ret = true;
			}

			return ret;

		}

		/// <summary>
		/// IDçªå·ãã¦ã¼ã¶æå®ã§Jarãªãã¸ã§ã¯ããªãã¸ã§ã¯ãã®åå¾
		/// </summary>
		/// <param name="id">æå®IDçªå·</param>
		/// <returns>Jarãªãã¸ã§ã¯ããªãã¸ã§ã¯ããã©ã¡ã¼ã¿</returns>
		public DbJar GetDbJarByID(long id)
		{
			DataRow row = m_dataSet.JarsTable.Rows.Find(id);
			if (row == null) return null;

			DbJar jar = new DbJar();
			FillParamsOfDbJar(jar, row);

			return jar;
		}

		/// <summary>
		/// Jarãªãã¸ã§ã¯ãã®ãã¼ã¿åé¤
		/// </summary>
		/// <param name="id">æå®ãã§ã¼ã¿å¯¾è±¡ã®ID</param>
		public void RemoveDbJarByID(long id)
		{
			DeleteDbJarFromDataSetByID(id);
		}

		#endregion

		#region Jar ID Conversion
		/// <summary>
		/// ID to Jar.bdid
		/// </summary>
		/// <returns></returns>
		public long ConvertIDToJarBDID(long id)
		{
			// Mirrors ConvertIDToBDJOBDID against JarBDIDsTable: -1 means no row or a failed read.
			long ret = -1;

			try
			{				
				DataRow row = SearchUniqueIDRowByID(m_dataSet.JarBDIDsTable, id);
				if(row != null)
				{
					ret=Convert.ToInt64(row["BDID"]);
				}

			}catch{}

			return ret;			
		}

		#endregion


		#region BD-J SIMULATOR

		#region INSERT, UPDATE

		public string GetDbCommand()
		{
			// Only the first row of SimulatorInfoTable is ever read, so the command is kept as a
			// single stored value. An empty table or a Deleted first row gives null, even if later
			// rows exist.
			if((m_dataSet.SimulatorInfoTable.Rows.Count == 0) || 
					(m_dataSet.SimulatorInfoTable.Rows[0].RowState==System.Data.DataRowState.Deleted))
			{
				return null;
			}

			string command = null;
			DataRow row = m_dataSet.SimulatorInfoTable.Rows[0];
			// FillParamsOfCommand writes the result through the ref argument, so command stays
			// null if the helper leaves it unset.
			FillParamsOfCommand(ref command, row);

			return command;

		}


		public bool SetDbCommand(string command)
		{
			bool ret = false;

			// Only null is refused. An empty string passes the check and is stored.
			if(command != null)
			{

				/// ãã¼ã¿ã»ãã«ãç»é²ãã
				SetDbCommandToDataSet(command);

				ret = true;
			}

			return ret;

		}
		#endregion

		#region ã¦ããã¯ãªãããªè¨å®ç¨ï¼PSRè¨å®å¤ï¼éæ°æ¸
		/// <summary>
		/// ãã¼ã¿ãªãã¸ã§ã¯ãã®åå¾
		/// </summary>
		/// <returns>ãã¡ã¤ã«æå ±ãã©ã¡ã¼ã¿</returns>
		public Hashtable GetDbPSRs()
		{
			Hashtable gprs = new Hashtable();

			// Each live row is handed to FillParamsOfDbPSRs, which fills the one Hashtable created
			// for this call. A table with no live rows gives an empty Hashtable, not null.
			foreach(DataRow row in m_dataSet.PsrsTable.Rows)
			{
				if(row.RowState != DataRowState.Deleted)
				{
					FillParamsOfDbPSRs( gprs,row);
				}
			}
			return gprs;
		}


		public bool SetDbPSRs( Hashtable psrs )
		{
			bool ret = false;
			// At most MaskCount (64) entries are accepted: 65 entries are refused before anything
			// is written, while 64 pass. A null argument skips this test and falls through to
			// return false.
			if( psrs != null && psrs.Count > MaskCount)   return false;
			if(psrs != null)
			{
				SetDbPsrsToDataSet(psrs);

				ret = true;
			}

			return ret;

		}

		#endregion

		#region ã¦ããã¯ãªãããªè¨å®ç¨ï¼GPRè¨å®å¤ï¼éæ°æ¸
		/// <summary>
		/// ãã¼ã¿ãªãã¸ã§ã¯ãã®åå¾
		/// </summary>
		/// <returns>ãã¡ã¤ã«æå ±ãã©ã¡ã¼ã¿</returns>
		public Hashtable GetDbGPRs()
		{
			Hashtable gprs = new Hashtable();

			// Same per-row fill as GetDbPSRs, reading GprsTable through FillParamsOfDbGPRs.
			foreach(DataRow row in m_dataSet.GprsTable.Rows)
			{
				if(row.RowState != DataRowState.Deleted)
				{
					FillParamsOfDbGPRs( gprs,row);
				}
			}
			return gprs;
		}
		public bool SetDbGPRs( Hashtable gprs )
		{
			bool ret = false;
			// The GPR limit is 4096 entries, checked the same way as the PSR limit: 4097 entries
			// are refused without writing, while 4096 pass.
			if( gprs != null && gprs.Count > 4096)   return false;
			if(gprs != null)
			{

				SetDbGprsToDataSet(gprs);

				ret = true;
			}

			return ret;

		}
		#endregion
		#endregion

		#region ãã£ã¬ã¯ããªéç¤ºåä½ç¨æ¸

		#region INSERT, UPDATE
		/// <summary>
		/// ãã¡ã¤ã«æå ±ãã¼ã¿ãªãã¸ã§ã¯ãã®åå¾
		/// </summary>
		/// <param name="filePath">ãã¼ã¿è€¤ã§ãã¡ã¤ã«ãã¨ã«ç®¡çç¨ãã¹å</param>
		/// <returns>ãã¡ã¤ã«æå ±ãã©ã¡ã¼ã¿</returns>
		public DbFileRecord GetDbFileRecord(string filePath)
		{
			// File records live in m_fileRecordsDataSet, not m_dataSet, and are keyed by the path
			// string itself. A missing path and a Deleted row both give null.
			DataRow row = m_fileRecordsDataSet.FileRecordsTable.Rows.Find(filePath);
			if (row != null  && row.RowState != DataRowState.Deleted)
			{
				DbFileRecord file = new DbFileRecord();
				FillParamsOfDbFileRecord(file, row);

				return file;
			}
			return null;
		}

		/// <summary>
		/// ãã¡ã¤ã«æå ±ãã¼ã¿ãªãã¸ã§ã¯ãã®æ´æ°
		/// </summary>
		/// <param name="data">ãã¡ã¤ã«æå ±ãã©ã¡ã¼ã¿</param>
		/// <returns>æææ 0:æå¦:-1</returns>
		public bool SetDbFileRecord(DbFileRecord data )
		{
			bool ret = false;
			if(data != null)
			{
				SetDbFileRecordToDataSet(data);
			}
			// true is returned whether or not a record was written, so a null argument is accepted
			// without storing anything.
			ret = true;

			return ret;

		}
		#endregion
		#region DELETE

		public void RemoveDbFileRecord(string filePath)
		{

			DeleteDbFileRecord( filePath );
		}

		#endregion

		#endregion
		#region ã¢ã³ãªã³ã¯ç¨éæ¸ã¡ã½ãã
		public void UnlinkDbFileRecord(string filePath)
		{
			// Sets the Unlinked flag on the row for the path. A path with no row is ignored and no
			// row is created, so the flag can only be set on records already stored.
			DataRow row = m_fileRecordsDataSet.FileRecordsTable.Rows.Find(filePath);
			if(row != null){
				row["Unlinked"] = true;
			}
		}
		public bool IsUnlinkDbFileRecord(string filePath)
		{
			bool ret = false;

			DataRow row = m_fileRecordsDataSet.FileRecordsTable.Rows.Find(filePath);
			// A missing row and an Unlinked value of DBNull both read as false. Otherwise the cell
			// is unboxed as bool, which requires the column to hold a Boolean.
			if(row != null && row["Unlinked"] != System.DBNull.Value){
				ret = (bool)row["Unlinked"];
			}
			return ret;

		}


		#endregion
		#region AACSåä½ç¨éæ¸
		/// <summary>
		/// AACSæå ±ãã¼ã¿ãªãã¸ã§ã¯ãã®æ´æ°
		/// </summary>
		/// <param name="aacsInfo">AACSæå ±ãã©ã¡ã¼ã¿</param>
		/// <returns>æææ 0:æå¦:-1</returns>
		public bool SetDbAACSInfo(DbAACSInfo aacsInfo )
		{
			bool ret = false;
			// Existing AACS data is removed before the new object is written, so passing null
			// simply clears it. true is returned either way.
			RemoveDbAACSInfo();
			if(aacsInfo != null)
			{
				SetDbAACSInfoToDataSet(aacsInfo);
			}
			ret = true;

			return ret;

		}


		/// <summary>
		/// AACSæå ±ãã¼ã¿ãªãã¸ã§ã¯ãã®åå¾
		/// </summary>
		/// <returns>AACSæå ±ãã©ã¡ã¼ã¿</returns>
		public DbAACSInfo GetDbAACSInfo()
		{
			if(m_dataSet.AACSInfosTable.Rows.Count == 0) return null;
			DataRow row = null;	
			// The loop does not stop at the first live row: it keeps the last non-Deleted row in
			// table order. If every row is Deleted, row stays null and null is returned.
			foreach(DataRow tempRow in m_dataSet.AACSInfosTable.Rows)
			{
				if(tempRow.RowState != DataRowState.Deleted)
				{
					row = tempRow;
				}
			} 
			if(row == null)
			{
				return null;
			}

			DbAACSInfo aacsInfo = new DbAACSInfo();
			FillParamsOfDbAACSInfo(aacsInfo, row);

			return aacsInfo;
		}


		/// <summary>
		/// AACSæå ±ãã¼ã¿ãªãã¸ã§ã¯ãã®ãã¼ã¿åé¤
 		/// </summary>
		public void RemoveDbAACSInfo()
		{
			DeleteDbAACSInfoFromDataSet();
		}

		#endregion

		#region CPCMF
		/// <summary>
		/// CPCMF
		/// </summary>
		/// <param name="cpCmf">CPCMF</param>
		/// <returns>æææ 0:æå¦:-1</returns>
		public bool SetDbCPCMF(DbCPCMF cpCmf )
		{
			bool ret = false;
			// Same replace-then-write order as SetDbAACSInfo: null clears the CPCMF data, and the
			// result is always true.
			RemoveDbCPCMF();
			if(cpCmf != null)
			{
				SetDbCPCMFToDataSet(cpCmf);
			}
			ret = true;

			return ret;

		}
		/// <summary>
		/// CPCMF
		/// </summary>
		/// <returns>CPCMF</returns>
		public DbCPCMF GetDbCPCMF()
		{
			if(m_dataSet.CPCMFsTable.Rows.Count == 0) return null;
			DataRow row = null;	
			// Picks the last live row in table order, as GetDbAACSInfo does.
			foreach(DataRow tempRow in m_dataSet.CPCMFsTable.Rows)
			{
				if(tempRow.RowState != DataRowState.Deleted)
				{
					row = tempRow;
				}
			} 
			if(row == null)
			{
				return null;
			}

			DbCPCMF cpCmf = new DbCPCMF();
			FillParamsOfDbCPCMF(cpCmf, row);

			return cpCmf;
		}
		/// <summary>
		/// CPCMF
 		/// </summary>
		public void RemoveDbCPCMF()
		{
			DeleteDbCPCMFFromDataSet();
		}
		#endregion

		#region å³ç.Utilé¢æ°ç¾¤
		/// <summary>
		/// DataViewã«å¯¾ãã¦ãæå®ã®åã®ååå²ç¨ã®å¤ãæ¤ç´¢ãã
		/// </summary>
		/// <param name="dv">å¯¾è±¡ã®DataView</param>
		/// <param name="columnName">å¯¾è±¡ã®ã«ã©ã åã</param>
		/// <param name="startIndex">æ¤ç´¢ã®éå§ã¤ã³ãã¯ã¹</param>
		/// <param name="endIndex">æ¤ç´¢ã®çµäºã¤ã³ãã¯ã¹</param>
		/// <param name="slotValue">åå²ç¨ã®å¤</param>
		/// <returns>false:ååå²ç¨ã®å¤ãåãã¦ããªã <br>true:ååå²ç¨ã®å¤ãè¿ãã¾ã</br></returns>
		private bool FindSmallestSlotInRange(DataView dv, string columnName, int startIndex, int endIndex, ref object slotValue)
		{
			// ç¯å²ã®ãµã¤ãºã¨ç¯å²ã®å¤ã®ç¯å²ãåå¾
			int rangeSize = endIndex - startIndex;
			// Searches positions startIndex..endIndex of a view sorted ascending on columnName for
			// the smallest free value. It relies on distinct non-negative values, where a value
			// equal to its position means no gap before it. It returns true with the value in
			// slotValue, or false when the segment has no gap. The endpoint values show whether
			// the segment is a contiguous run, because the value span then equals the position
			// span.
			long startValue = Convert.ToInt64(dv[startIndex][columnName]);
			long endValue = Convert.ToInt64(dv[endIndex][columnName]);
			long valueRangeSize = endValue - startValue;
			// ç¯å²ã¨å¤ã®ç¯å²ãåãã§ãããã°ãä¸è¬åãªã
			if (rangeSize == valueRangeSize)
			{
				// A contiguous run that starts at its own position, such as values 0..4 at
				// positions 0..4, has no free value, so false lets the caller try the next
				// segment. A run offset from its positions, such as 5..7 at positions 3..5 after a
				// left part holding 0..2, means the value equal to startIndex is free, so that
				// position is returned.
				if (startIndex == startValue) return false;
				slotValue = startIndex;
				return true;
			}
			// ç¯å²ãå°ãããªãã°ãé çªã«è¦ãã¦ãã®ä¸ã§ããç¨ãã®ã¹ã­ãããè¦ã¤ãã
			const int searchRangeLimit = 10;
			// Segments of fewer than ten positions are scanned linearly for the first step larger
			// than one between neighbours. For example, values 0,1,2,4 have the step from 2 to 4,
			// which gives slot 3. Because the segment is not contiguous, such a step exists when
			// the values are distinct.
			long searchStartValue = 0;
			if (rangeSize < searchRangeLimit)
			{
				long lastBegin = startValue;
				for (int i = startIndex + 1; i <= endIndex; ++i)
				{
					long begin = Convert.ToInt64(dv[i][columnName]);
					if (begin - lastBegin > 1)
					{
						searchStartValue = lastBegin + 1;
						break;
					}
					lastBegin = begin;
				}
				slotValue = searchStartValue;
				return true;
			}
			// ä¸­éã§åå²ãã¦æ¤ç´¢ãã
			int middle = rangeSize / 2 + startIndex;
			// Larger segments are split at middle, for example positions 0..20 into 0..10 and
			// 11..20. The left half is searched first so the smaller free value wins. A gap lying
			// exactly at the split shows up as the right half being offset from its positions.
			if (FindSmallestSlotInRange(dv, columnName, startIndex, middle, ref slotValue))
				return true;
			if (FindSmallestSlotInRange(dv, columnName, middle + 1, endIndex, ref slotValue))
				return true;
			return false;
		}

		/// <summary>
		/// æå®ã®ã«ã©ã ã«ãã£ã¦ä¸æã«ååé¤ã«å­å¨ããªãå¤ãæ¤ç´¢ããåå¾ãã¾ãã
		/// </summary>
		/// <param name="dt">æå®ã®ã«ã©ã ã®ãã¼ã¿ãã¼ãã«</param>
		/// <param name="columnName">åæ¤ç´¢ã®åã®åå</param>
		/// <param name="maxValue">å¯¾è±¡ã«ãªãæå¤§å¤</param>
		/// <returns>èªæµã®ãªãå¤</returns>
		protected object GetNewUniqueID(DataTable dt, string columnName, long maxValue)
		{
			// Returns the smallest free value of columnName in dt below maxValue and reserves it
			// by adding a row that holds it. The sorted DataView is built once per table and
			// column and cached under the XOR of their hash codes. A DataView follows later row
			// changes, so the cached view stays current. It includes Deleted rows, so a value
			// whose deletion is not yet accepted still counts as taken.
			DataView dv = m_dataViewTableForUniqueIDSearch[dt.GetHashCode() ^ columnName.GetHashCode()] as DataView;
			if (dv == null)
			{
				// The filter keeps only rows whose value is 0 or more, so negative values never
				// take part in the search.
				string filter = columnName + " >= '0'";
				dv = new DataView(dt, filter, columnName, DataViewRowState.CurrentRows | DataViewRowState.Deleted);
				m_dataViewTableForUniqueIDSearch.Add(dt.GetHashCode() ^ columnName.GetHashCode(), dv);
			}
			// The starting guess is Count, the value after a dense run 0..Count-1: an empty view
			// gives 0, and values 0,1,2 with no gap give 3. If the lowest value is above 0, then 0
			// itself is free. With two or more rows the gap search may replace the guess; if it
			// finds no gap, the guess stands.
			object slotValue = dv.Count;
			if (dv.Count > 0 && Convert.ToInt64(dv[0][columnName]) > 0)
			{
				slotValue = 0;
			}
			else if (dv.Count > 1)
			{
				FindSmallestSlotInRange(dv, columnName, 0, dv.Count - 1, ref slotValue);
			}
			// maxValue is an exclusive bound. For sound IDs it is 0x7F, so values 0..126 can be
			// issued and the 128th request throws.
			if (Convert.ToInt64(slotValue) >= maxValue)
			{
				throw new Exception(MessageResourceAccessor.GetMessage("IDWasNotAbleToBeAllotted"));
			}
			// The value is reserved by adding a row, which also makes the cached view see it on
			// the next call. The returned object is read back from the row, so it carries the
			// column's type rather than the int or long used during the search.
			DataRow row = dt.NewRow();
			row[columnName] = slotValue;
			if (row.RowState == DataRowState.Detached)
			{
				dt.Rows.Add(row);
			}
			return row[columnName];
		}

		/// <summary>
		/// BDIDã®äºç´(Core)
		/// </summary>
		/// <param name="dt">ãã¼ã¿ãã¼ãã«</param>
		/// <param name="bdid">bdå¤</param>
		/// <returns></returns>
		private bool ReservedBDIDCore(DataTable dt, int bdid)
		{
			// Reserves a BDID chosen by the caller. If the table already has a row with that key,
			// nothing changes and false is returned; otherwise a row with only BDID set is added
			// and true is returned.
			DataRow row = dt.Rows.Find(bdid);
			if (row != null) return false;
			row = dt.NewRow();
			row["BDID"] = bdid;
			if (row.RowState == DataRowState.Detached)
			{
				dt.Rows.Add(row);
			}
			return true;
		}

		/// <summary>
		/// Unique IDã®äºç´(Core)
		/// </summary>
		/// <param name="dt">ãã¼ã¿ãã¼ãã«</param>
		/// <param name="columnStr">ã«ã©ã å</param>
		/// <param name="bdid">bdå¤</param>
		/// <returns></returns>
		private bool ReservedUniqueIDCore(DataTable dt, string columnStr, object bdid)
		{
			// Same as ReservedBDIDCore, but writes the value into the column named by columnStr,
			// for tables whose key column is not BDID.
			DataRow row = dt.Rows.Find(bdid);
			if (row != null) return false;
			row = dt.NewRow();
			row[columnStr] = bdid;
			if (row.RowState == DataRowState.Detached)
			{
				dt.Rows.Add(row);
			}
			return true;
		}

		/// <summary>
		/// BDIDã®äºç´
		/// </summary>
		/// <param name="type">DBã¤ã³ãã¼ã ã®ç¨®é</param>
		/// <param name="bdid">BDID</param>
		public bool ReservedBDID(DBNumberingType type, int bdid)
		{
			bool ret = false;
			// Each numbering kind maps to its own table. A kind not listed here returns false
			// without reserving anything.
			switch (type)
			{
				case DBNumberingType.ClipInfoBDID:
					ret = ReservedBDIDCore(m_dataSet.ClipInfoBDIDsTable, bdid);
					break;
				case DBNumberingType.MovieObjectBDID:
					ret = ReservedBDIDCore(m_dataSet.MovieObjectBDIDsTable, bdid);
					break;
				case DBNumberingType.PlayListBDID:
					ret = ReservedBDIDCore(m_dataSet.PlayListBDIDsTable, bdid);
					break;
				case DBNumberingType.TitleBDID:
					ret = ReservedBDIDCore(m_dataSet.TitleBDIDsTable, bdid);
					break;
				case DBNumberingType.BDJObjectBDID:
					ret = ReservedBDIDCore(m_dataSet.BDJObjectBDIDsTable, bdid);
					break;
				case DBNumberingType.JarBDID:
					ret = ReservedBDIDCore(m_dataSet.JarBDIDsTable, bdid);
					break;
				case DBNumberingType.FontFileNameID:
					ret = ReservedUniqueIDCore(m_dataSet.FontFileNameIDsTable, "FontFileNameID", bdid);
					break;
				default:
					break;
			}
			return ret;
		}
	

		/// <summary>
		/// ä½¿ç¨ä¸­ã®IDã§ãããå¤å®
		/// </summary>
		/// <param name="dt">ãã¼ã¿ãã¼ãã«</param>
		/// <param name="uniqueId">ã¶ããã¼ã¯ãªID</param>
		/// <returns>ä½¿ç¨æ¸ã¿ID false:æªä½¿ç¨</returns>
		private bool IsUsedIdCore(DataTable dt, long uniqueId)
		{
			// True when any row with that key exists in the table. No other column of the row is
			// examined.
			DataRow row = dt.Rows.Find(uniqueId);
			if (row != null) return true;
			return false;
		}

		/// <summary>
		/// ä½¿ç¨ä¸­ã®IDã§ãããå¤å®
		/// </summary>
		/// <param name="uniqueId">ã¶ããã¼ã¯ãªID</param>
		/// <returns>ä½¿ç¨æ¸ã¿ID false:æªä½¿ç¨</returns>
		public bool IsUsedId(long uniqueId, DBNumberingType type)
		{
			bool ret = false;
			// Uses the same kind-to-table mapping as ReservedBDID. Unlisted kinds report false,
			// which reads as unused.
			switch (type)
			{
				case DBNumberingType.ClipInfoBDID:
					ret = IsUsedIdCore(m_dataSet.ClipInfoBDIDsTable, uniqueId);
					break;
				case DBNumberingType.MovieObjectBDID:
					ret = IsUsedIdCore(m_dataSet.MovieObjectBDIDsTable, uniqueId);
					break;
				case DBNumberingType.PlayListBDID:
					ret = IsUsedIdCore(m_dataSet.PlayListBDIDsTable, uniqueId);
					break;
				case DBNumberingType.TitleBDID:
					ret = IsUsedIdCore(m_dataSet.TitleBDIDsTable, uniqueId);
					break;
				case DBNumberingType.BDJObjectBDID:
					ret = IsUsedIdCore(m_dataSet.BDJObjectBDIDsTable, uniqueId);
					break;
				case DBNumberingType.JarBDID:
					ret = IsUsedIdCore(m_dataSet.JarBDIDsTable, uniqueId);
					break;
				case DBNumberingType.FontFileNameID:
					ret = IsUsedIdCore(m_dataSet.FontFileNameIDsTable, uniqueId);
					break;
				default:
					break;
			}
			return ret;
		}

		/// <summary>
		/// 1ç¹ç®1ç¹ç®ãã®ç´¹ä»æ¬ç²å¾ä»£æææ¸
		/// ã©ã®ãã¼ã¿ãªãã¸ã§ã¯ãã§ã使ç¨ããè¬äº1ç¹ç®åè¼ÇIDã®è¬æ¤ç´¢ãè¡ãã
		/// </summary>
		/// <returns>2ç¹ç¦ã®è¤ç¼ãªãè¤ç¤ç¤ç¤</returns>
		public long GetNewID()
		{
			// Fast path: m_assignableID is a cursor to the next object id to try. If it is below
			// the table limit and no row holds it yet, it is taken and the cursor moves on; for
			// example, a free cursor value of 5 gives id 5 and leaves the cursor at 6.
			long id = -1;

			try{
				DataTable tbl = GetIDTable(m_assignableID);
				if(tbl != null){
					DataRow row=null;
					
					row = tbl.Rows.Find(m_assignableID); 
					if(row == null){
						DataRow newRow = tbl.NewRow();
						newRow["ID"]=m_assignableID;
						if(newRow.RowState == DataRowState.Detached) tbl.Rows.Add(newRow);
						id=m_assignableID;
						m_assignableID+=1;
					}
				}

				// When the cursor value is taken or past the limit, the gap search over
				// DbObjectsTable supplies the smallest free id and the cursor restarts just after
				// it. For example, cursor 5 taken with 3 free gives id 3 and cursor 4.
				if(id==-1){	/// åè­°Iã®è¤ç¦æ¢çå£å åè¼ÇIDã®è¬æ¤ç´¢ 
					id = GetNewUnuseID();
					if(id!=-1) m_assignableID = id+1;
				}
			}catch{
				// Any failure ends in -1 instead of propagating, including the exception
				// GetNewUniqueID throws when no id below MaxIDCoutPerTable is left.
				id=-1;
			}


			return id;
		}

		/// <summary>
		/// IDé¤ã®ãã¼ãã«åå¾
		/// </summary>
		/// <param name="id">è¤è­°ID</param>
		/// <returns>è¤è­°éè¤ãã»ãã«ãIDãåºæ¬¡IDã»ã№ã­ãã</returns>
		private System.Data.DataTable GetIDTable(long id)
		{
			System.Data.DataTable tbl = null;

			// Only ids below MaxIDCoutPerTable map to DbObjectsTable. A larger id gives null,
			// which GetNewID treats as a miss on the fast path.
			if((id) < MaxIDCoutPerTable)	tbl = m_dataSet.DbObjectsTable;	/// projectä¸­æ¬¡ãªè¿ãçç¨éåè¦ãã¥ãã¥ãã¼ 
			return tbl;
		}

		/// <summary>
		/// 1ç¹ç®1ç¹ç®ãã®ç´¹ä»æ¬ç²å¾ä»£æææ¸ä»£æææ¸
		/// åè¼ÇIDã®æ¯ä¸­ã¨èãè¿ä¸­ç»çè¶³ãã¦æ¤ç´¢ã»åå¾ãã
		/// </summary>
		/// <returns>ç¤ç¦ã®æ°çå·´ã³ç¤</returns>
		private long GetNewUnuseID()
		{
			// Gap search over the ID column of DbObjectsTable, bounded by MaxIDCoutPerTable. It
			// reserves the id it returns.
			long id = Convert.ToInt64(GetNewUniqueID(m_dataSet.DbObjectsTable, "ID", MaxIDCoutPerTable));
			return id;
		}

		/// <summary>
		/// PlayListçªå·(ç´¹ä»æ¬ï¼)ä»£æææ¸
		/// </summary>
		/// <returns>PlayListçªå·(ç´¹ä»æ¬ï¼)åä¸ã®1ç¥¿ç¤ç¤</returns>
		public int GetNewPlayListBDID()
		{
			// Int32.MaxValue is the exclusive bound, so every value handed out fits the int
			// conversion.
			return Convert.ToInt32(GetNewUniqueID(m_dataSet.PlayListBDIDsTable, "BDID", Int32.MaxValue));
		}

		/// <summary>
		/// Titleçªå·(ç´¹ä»æ¬ï¼)ä»£æææ¸
		/// </summary>
		/// <returns>Titleçªå·(ç´¹ä»æ¬ï¼)åä¸ã®1ç¥¿ç¤ç¤</returns>
		public int GetNewTitleBDID()
		{
			return Convert.ToInt32(GetNewUniqueID(m_dataSet.TitleBDIDsTable, "BDID", Int32.MaxValue));
		}

		/// <summary>
		/// MovieObjectçªå·(ç´¹ä»æ¬ï¼)ä»£æææ¸
		/// </summary>
		/// <returns>MovieObjectçªå·(ç´¹ä»æ¬ï¼)åä¸ã®1ç¥¿ç¤ç¤</returns>
		public int GetNewMovieObjectBDID()
		{
			return Convert.ToInt32(GetNewUniqueID(m_dataSet.MovieObjectBDIDsTable, "BDID", Int32.MaxValue));
		}

		/// <summary>
		/// ClipInformationçªå·(ç´¹ä»æ¬ï¼)ä»£æææ¸
		/// </summary>
		/// <returns>ClipInformationçªå·(ç´¹ä»æ¬ï¼)åä¸ã®1ç¥¿ç¤ç¤</returns>
		public int GetNewClipInfoBDID()
		{
			return Convert.ToInt32(GetNewUniqueID(m_dataSet.ClipInfoBDIDsTable, "BDID", Int32.MaxValue));
		}

		/// <summary>
		/// Soundçªå·0ï½127ï¼ä»£æææ¸
		/// </summary>
		/// <returns>Soundçªå·0ï½127åä¸ã®1ç¥¿ç¤ç¤</returns>
		public uint GetNewSoundID()
		{
			return Convert.ToUInt32(GetNewUniqueID(m_dataSet.SoundIDsTable, "SoundID", 0x7F));
		}

		/// <summary>
		/// Soundãã¡ã¤ã«åIDçªå·0ï½99999ï¼ä»£æææ¸
		/// </summary>
		/// <returns>Soundãã¡ã¤ã«åIDçªå·0ï½99999åä¸ã®1ç¥¿ç¤ç¤</returns>
		public uint GetNewFontFileNameID()
		{
			// The bound 99999 is exclusive, so values 0..99998 can be issued.
			return Convert.ToUInt32(GetNewUniqueID(m_dataSet.FontFileNameIDsTable, "FontFileNameID", 99999));
		}

		/// <summary>
		/// BD-J Object BD ID 0~(2^63)-1
		/// </summary>
		/// <returns>BD-J Object BD_ID 0~(2^63)-1</returns>
		public long GetNewBDJObjectBDID()
		{
			// With Int64.MaxValue as the bound, the limit check can only trip at the largest long
			// value.
			return Convert.ToInt64(GetNewUniqueID(m_dataSet.BDJObjectBDIDsTable, "BDID", Int64.MaxValue)); 
		}

		/// <summary>
		/// Jar BD ID 0~(2^63)-1
		/// </summary>
		/// <returns>Jar BD 0~(2^63)-1</returns>
		public long GetNewJarBDID()
		{
			return Convert.ToInt64(GetNewUniqueID(m_dataSet.JarBDIDsTable, "BDID", Int64.MaxValue));
		}

		/// <summary>
		/// ç¢ã³ã¡ã¼ãçªå·è¿é»°
		/// </summary>
		/// <param name="uniqueId">ã¶ããã¼ã¯ãªID</param>
		/// <param name="dt">ãã¼ã¿ãã¼ãã«</param>
		/// <param name="columnName">ã«ã©ã å</param>
		protected void ReturnUniqueID(object uniqueId, DataTable dt, string columnName)
		{
			// Releasing a value means deleting its row, and an unknown value is ignored. Delete on
			// a row added since the last AcceptChanges removes it at once, so the value is free
			// immediately. On an accepted row, Delete leaves a Deleted row, which GetNewUniqueID's
			// view still counts until the change is accepted.
			DataRow row = dt.Rows.Find(uniqueId);
			if(row != null)
			{
				row.Delete();
			}
		}

		/// <summary>
		/// 1ç¹ç®1ç¹ç®ãã®ç´¹ä»æ¬ç²å¾ä¿¡è¿é»°
		/// </summary>
		/// <param name="id">è¤è­°ID</param>
		public void ReturnID(long id)
		{
			// Same release rule as ReturnUniqueID, applied to DbObjectsTable. m_assignableID is
			// not moved back, so a freed id below the cursor is reached only through the gap
			// search.
			DataRow row = m_dataSet.DbObjectsTable.Rows.Find(id);
			if(row != null){
				row.Delete();
			}
		}

		/// <summary>
		/// PlayListçªå·(ç´¹ä»æ¬ï¼)ä¿¡è¿é»°
		/// </summary>
		/// <param name="bdid">ç¾çªå·</param>
		public void ReturnPlayListBDID(int bdid)
		{
			DataRow row = m_dataSet.PlayListBDIDsTable.Rows.Find(bdid);
			if(row != null){
				row.Delete();
			}
		}

		/// <summary>
		/// Titleçªå·(ç´¹ä»æ¬ï¼)ä¿¡è¿é»°
		/// </summary>
		/// <param name="bdid">ç¾çªå·</param>
		public void ReturnTitleBDID(int bdid)
		{
			DataRow row = m_dataSet.TitleBDIDsTable.Rows.Find(bdid);
			if(row != null){
				row.Delete();
			}

		}

		/// <summary>
		/// MovieObjectçªå·(ç´¹ä»æ¬ï¼)ä¿¡è¿é»°
		/// </summary>
		/// <param name="bdid">ç¾çªå·</param>
		public void ReturnMovieObjectBDID(int bdid)
		{
			DataRow row = m_dataSet.MovieObjectBDIDsTable.Rows.Find(bdid);
			if(row != null){
				row.Delete();
			}

		}

		/// <summary>
		/// ClipInformationçªå·(ç´¹ä»æ¬ï¼)ä¿¡è¿é»°
		/// </summary>
		/// <param name="bdid">ç¾çªå·</param>
		public void ReturnClipInfoBDID(int bdid)
		{
			DataRow row = m_dataSet.ClipInfoBDIDsTable.Rows.Find(bdid);
			if(row != null){
				row.Delete();
			}
		}

		/// <summary>
		/// Soundçªå·ä¿¡è¿é»°
		/// </summary>
		/// <param name="soundID">Soundçªå·</param>
		public void ReturnSoundID(uint soundID)
		{
			DataRow row = m_dataSet.SoundIDsTable.Rows.Find(soundID);
			if(row != null){
				row.Delete();
			}
		}

		/// <summary>
		/// Soundãã¡ã¤ã«åIDçªå·ä¿¡è¿é»°
		/// </summary>
		/// <param name="fontFileNameID">Soundãã¡ã¤ã«åIDçªå·</param>
		public void ReturnFontFileNameID(uint fontFileNameID)
		{
			DataRow row = m_dataSet.FontFileNameIDsTable.Rows.Find(fontFileNameID);
			if(row != null){
				row.Delete();
			}
		}


		/// <summary>
		/// BD-J Objectãã¡ã¤ã«BD IDä¿¡è¿é»°
		/// </summary>
		/// <param name="bdid">BD ID</param>
		public void ReturnBDJObjectBDID(long bdid)
		{
			DataRow row = m_dataSet.BDJObjectBDIDsTable.Rows.Find(bdid);
			if(row != null){
				row.Delete();
			}
		}

		/// <summary>
		/// Jarãã¡ã¤ã«BD IDä¿¡è¿é»°
		/// </summary>
		/// <param name="bdid">BD ID</param>
		public void ReturnJarBDID(long bdid)
		{
			DataRow row = m_dataSet.JarBDIDsTable.Rows.Find(bdid);
			if(row != null){
				row.Delete();
			}
		}

		/// <summary>
		/// Titleçªå·(ç´¹ä»æ¬ï¼)æ´æ°
		/// </summary>
		/// <param name="bdid">ç¾çªå·</param>
		/// <param name="id">ID</param>
		public void UpdateTitleBDID(int bdid, long id)
		{
			// Upsert keyed by BDID: an existing row gets its ID replaced, otherwise a new row with
			// both values is created. Only a row not yet in the table is added, so an existing row
			// is updated in place.
			DataRow row = m_dataSet.TitleBDIDsTable.Rows.Find(bdid);
			if(row == null){
				row = m_dataSet.TitleBDIDsTable.NewRow();
				row["BDID"]=bdid;
			}
			if(row != null){
				row["ID"]=id;
				if(row.RowState == DataRowState.Detached) m_dataSet.TitleBDIDsTable.Rows.Add(row);
			}
		}

		/// <summary>
		/// MovieObjectçªå·(ç´¹ä»æ¬ï¼)æ´æ°
		/// </summary>
		/// <param name="bdid">ç¾çªå·</param>
		/// <param name="id">ID</param>
		public void UpdateMovieObjectBDID(int bdid, long id)
		{
			// Same upsert as UpdateTitleBDID, on MovieObjectBDIDsTable.
			DataRow row = m_dataSet.MovieObjectBDIDsTable.Rows.Find(bdid);
			if(row == null){
				row = m_dataSet.MovieObjectBDIDsTable.NewRow();
				row["BDID"]=bdid;

			}
			if(row != null){
				row["ID"]=id;
				if(row.RowState == DataRowState.Detached) m_dataSet.MovieObjectBDIDsTable.Rows.Add(row);
			}

		}


		#endregion

		#region GetDbObjectList
		/// <summary>
		/// æå®ãã¼ãã«ã»æå®ã«ã©ã ã®ãªã¹ãåå¾
		/// </summary>
		/// <param name="ColumnStr">åå</param>
		/// <param name="table">ãã¼ãã«</param>
		/// <returns>ã™ã¹ã¦ã«ã©ã ããªã¹ã </returns>
		public ArrayList GetColumnObjectList(string ColumnStr, DataTable table)
		{
			// Collects the named column from every live row in table order, keeping duplicates and
			// DBNull values as they are. An empty table gives an empty list.
			ArrayList list = new ArrayList();

			foreach(DataRow row in table.Rows){
				if(row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached)
				{
					list.Add(row[ColumnStr]);
				}
			}
			return list; 

		}
		public int GetDbGraphicAssetFrameRate(long id)
		{
			int frameRate = -1;
			DataRow row = m_dataSet.GraphicsTable.Rows.Find(id);
			if(row != null){
				// The cell is unboxed straight to byte, so the column must hold a Byte. An unknown
				// id gives -1.
				frameRate = (byte)row["VideoFrameRate"];
			}	
			return frameRate;
		}
		/// <summary>
		/// æå®ãã¼ãã«ã»æå®ã«ã©ã ã®ãªã¹ãåå¾
		/// </summary>
		/// <param name="ColumnStr">åå</param>
		/// <param name="table">ãã¼ãã«</param>
		/// <returns>ã™ã¹ã¦ã«ã©ã ããªã¹ã ãã ããéè¤ãªã</returns>
		public ArrayList GetColumnObjectList_PiPMeta(string ColumnStr, DataTable table)
		{
			ArrayList list = new ArrayList();

			foreach(DataRow row in table.Rows){
				// Duplicates are dropped with ArrayList.Contains, which compares by Equals, so the
				// first occurrence keeps its place. The check is linear, which makes the whole
				// pass quadratic in the row count.
				if(row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached
					&& !list.Contains(row[ColumnStr]))
				{
					list.Add(row[ColumnStr]);
				}
			}
			return list; 

		}

		/// <summary>
		/// ããªãã§ã£ã¡ASSETã­ã¹ãåå¾
		/// </summary>
		/// <returns>ããªãã§ã£ã¡asset</returns>
		public ArrayList GetFolderIdList()
		{
			ArrayList list = GetColumnObjectList("ID", m_dataSet.FoldersTable);
			if(list!=null){
				// Remove matches by Equals and deletes only the first occurrence. So each of these
				// negative IDs is dropped once, and only when the column holds Int64 values.
				list.Remove(Convert.ToInt64(-1));
				list.Remove(Convert.ToInt64(-2));
				list.Remove(Convert.ToInt64(-3));
				list.Remove(Convert.ToInt64(-10));/// LogGenic Dir ID:Not a DbDataObjects
			}
			return list;
		}

		public ArrayList GetAssetIdListByDbDataObjectTypes(DbDataObjectType[] dbObjectTypes)
		{
			ArrayList list = new ArrayList();

			if(dbObjectTypes != null && dbObjectTypes.Length != 0)
			{
				// Builds one OR filter on the numeric type codes; two types with codes 3 and 7
				// give DataObjectType = '3'OR DataObjectType = '7'. A null or empty array skips
				// the query and returns an empty list.
				string filter = string.Format("{0} = '{1}'", "DataObjectType", (int)(byte)dbObjectTypes[0]);
				for(int i = 1; i < dbObjectTypes.Length; ++i)
				{
					filter += string.Format("OR {0} = '{1}'", "DataObjectType", (int)(byte)dbObjectTypes[i]);
				}
				// Select with a filter returns only current rows, so Deleted objects are left out.
				foreach(DataRow row in m_dataSet.DbObjectsTable.Select(filter))
				{
					list.Add(row["ID"]);
				}
			}
			return list;
		}
			
		/// <summary>
		/// ãã©ã³ãã®IDãªã¹ãåå¾
		/// </summary>
		/// <returns>ãã©ã³ãã®IDä¸è¦§</returns>
		public ArrayList GetFontIdList()
		{
			// Plain live-row list of the ID column. This and the following list methods each read
			// one column of their own table through GetColumnObjectList.
			return GetColumnObjectList("ID", m_dataSet.FontsTable);
		}
			
		/// <summary>
		///  ãµã¦ã³ããã¡ã¤ã«æ¸ã®åå¾
		/// </summary>
		/// <returns>ãµã¦ã³ããã¡ã¤ã«æ¸ã®ä¸è¦§</returns>
		public ArrayList GetSoundIdList()
		{
			return GetColumnObjectList("ID", m_dataSet.SoundsTable);
		}
		
		/// <summary>
		/// ãã¬ã¤ãªã¹ãæ¸ã®åå¾
		/// </summary>
		/// <returns>ãã¬ã¤ãªã¹ãæ¸ã®ä¸è¦§</returns>
		public ArrayList GetPlayListIdList()
		{
			return GetColumnObjectList("ID", m_dataSet.PlayListsTable);
		}
			
		/// <summary>
		/// Play itemã®åå¾
		/// </summary>
		/// <returns>Play itemã®ä¸è¦§</returns>
		public ArrayList GetPlayItemIdList()
		{
			return GetColumnObjectList("ID", m_dataSet.PlayItemsTable);
		}
			
		/// <summary>
		/// UO Mask table
		/// </summary>
		/// <returns>UO Maskæ¸ã®ä¸è¦§</returns>
		public ArrayList GetUoMaskTableIdList()
		{
			return GetColumnObjectList("ID", m_dataSet.UoMaskTablesTable);
		}
		
		/// <summary>
		/// PiPãNJç¨æ¸ã®åå¾
		/// </summary>
		/// <returns>PiPãNJç¨æ¸ã®ä¸è¦§</returns>
		public ArrayList GetPiPMetadataIDList()
		{
			// Uses the deduplicating variant, so an ID that appears on several header rows is
			// listed once.
			return GetColumnObjectList_PiPMeta("ID", m_dataSet.PiPMetadataHeaderTable);
		}
			
		/// <summary>
		/// Playãã¼ã¯ã®åå¾
		/// </summary>
		/// <returns>Playãã¼ã¯ã®ä¸è¦§</returns>
		public ArrayList GetPlMarkIdList()
		{
			return GetColumnObjectList("ID", m_dataSet.PlMarksTable);
		}
			
		/// <summary>
		///  ãµãã¹ã«ã¸ã®åå¾
		/// </summary>
		/// <returns>ãµãã¹ã«ã¸ã®ä¸è¦§</returns>
		public ArrayList GetSubPathIdList()
		{
			return GetColumnObjectList("ID", m_dataSet.SubPathsTable);
		}
		
		/// <summary>
		///  ãµãã¹ã«ã¸ã®åå¾
		/// </summary>
		/// <returns>ãµãã¹ã«ã¸ã®ä¸è¦§</returns>
		public ArrayList GetSubPlayItemIdList()
		{
			return GetColumnObjectList("ID", m_dataSet.SubPlayItemTable);
		}
		
		/// <summary>
		/// ã¿ã¤ãã«åã®åå¾
		/// </summary>
		/// <returns>ã¿ã¤ãã«åã®ä¸è¦§</returns>
		public ArrayList GetTitleIdList()
		{
			return GetColumnObjectList("ID", m_dataSet.TitlesTable);
		}
		
		/// <summary>
		/// ã¢ã¼ãªã¼ãªãã¸ã§ã¯ãæ¸ã®åå¾
		/// </summary>
		/// <returns>ã¢ã¼ãªã¼ãªãã¸ã§ã¯ãæ¸ã®ä¸è¦§</returns>
		public ArrayList GetMovieObjectIdList()
		{
			return GetColumnObjectList("ID", m_dataSet.MovieObjectsTable);
		}
		
		/// <summary>
		/// ãã§ã³ãå½ä»¤åã®åå¾
		/// </summary>
		/// <returns>ãã§ã³ãå½ä»¤åã®ä¸è¦§</returns>
		public ArrayList GetNaviCmdListIdList()
		{
			return GetColumnObjectList("ID", m_dataSet.NaviCmdListsTable);
		}
		
		/// <summary>
		/// ãã§ã³ããã¸ã¹ã¿ã¼ã®åå¾
		/// </summary>
		/// <returns>ãã§ã³ããã¸ã¹ã¿ã¼ã®ä¸è¦§</returns>
		public ArrayList GetNaviRegisterIdList()
		{
			// Register lists read the NaviRegisterID column rather than ID.
			return GetColumnObjectList("NaviRegisterID", m_dataSet.NaviRegistersTable);
		}
		
		/// <summary>
		/// PlayListBDIDæ¸ã®åå¾
		/// </summary>
		/// <returns>PlayListBDIDæ¸ã®ä¸è¦§</returns>
		public ArrayList GetPlayListBDIDList()
		{
			// BDID lists return every reserved value. This includes values reserved through
			// ReservedBDID, whose rows get no ID from that call.
			return GetColumnObjectList("BDID", m_dataSet.PlayListBDIDsTable);
		}
		
		/// <summary>
		///  TitleBDIDæ¸ã®åå¾
		/// </summary>
		/// <returns>TitleBDIDæ¸ã®ä¸è¦§</returns>
		public ArrayList GetTitleBDIDList()
		{
			return GetColumnObjectList("BDID", m_dataSet.TitleBDIDsTable);
		}
		
		/// <summary>
		/// MovieObjectBDIDæ¸ã®åå¾
		/// </summary>
		/// <returns>MovieObjectBDIDæ¸ã®ä¸è¦§</returns>
		public ArrayList GetMovieObjectBDIDList()
		{
			return GetColumnObjectList("BDID", m_dataSet.MovieObjectBDIDsTable);
		}
		
		/// <summary>
		/// SoundIDæ¸ã®åå¾
		/// </summary>
		/// <returns>SoundIDæ¸ã®ä¸è¦§</returns>
		public ArrayList GetSoundIDIdList()
		{
			return GetColumnObjectList("SoundID", m_dataSet.SoundIDsTable);
		}

		/// <summary>
		///  Soundãã¡ã¤ã«åIDæ¸ã®åå¾
		/// </summary>
		/// <returns>Soundãã¡ã¤ã«åIDæ¸ã®ä¸è¦§</returns>
		public ArrayList GetFontFileNameIdList()
		{
			return GetColumnObjectList("FontFileNameID", m_dataSet.FontFileNameIDsTable);
		}

		/// <summary>
		/// ã¯ãªãã¸ã§ã¢ã¡ã¼ã·ã§ã³æ¨©æ¸ã®åå¾
		/// </summary>
		/// <returns>ã¯ãªãããã¡ã¤ã«ã®ä¸è¦§</returns>
		public ArrayList GetClipInfoIdList()
		{
			return GetColumnObjectList("ID", m_dataSet.ClipInfosTable);
		}
		
		/// <summary>
		/// ã¯ãªãBDIDæ¸ã®åå¾
		/// </summary>
		/// <returns>ã¯ãªãBDIDæ¸ã®ä¸è¦§</returns>
		public ArrayList GetClipInfoBDIDList()
		{
			return GetColumnObjectList("BDID", m_dataSet.ClipInfoBDIDsTable);
		}
		
		/// <summary>
		///  ãã¯ã®æ¥ç¶ä¿æ°ã®åå¾
		/// </summary>
		/// <returns>ãã¯ã«ä¿æ°ã®ä¸è¦§</returns>
		public ArrayList GetDownMixCoefficientIDList()
		{
			return GetColumnObjectList("ID", m_dataSet.CoeffsTable);
		}

		/// <summary>
		///  BDJObjectã®åå¾
		/// </summary>
		/// <returns>BDJObjectã®ä¸è¦§</returns>
		public ArrayList GetBDJObjectIdList()
		{
			return GetColumnObjectList("ID", m_dataSet.BDJObjectsTable);
		}

		/// <summary>
		///  BDJApplicationã®åå¾
		/// </summary>
		/// <returns>BDJApplicationã®ä¸è¦§</returns>
		public ArrayList GetBDJApplicationIdList()
		{
			return GetColumnObjectList("ID", m_dataSet.BDJApplicationsTable);
		}

		/// <summary>
		///  BDJApplicationNameã®åå¾
		/// </summary>
		/// <returns>BDJApplicationNameã®ä¸è¦§</returns>
		public ArrayList GetBDJAppNameIdList()
		{
			return GetColumnObjectList("ID", m_dataSet.BDJApplicationNamesTable);
		}

		/// <summary>
		///  BDJProfileã®åå¾
		/// </summary>
		/// <returns>BDJProfileã®ä¸è¦§</returns>
		public ArrayList GetBDJProfileIdList()
		{
			return GetColumnObjectList("ID", m_dataSet.BDJProfilesTable);
		}

		/// <summary>
		///  Jarã®åå¾
		/// </summary>
		/// <returns>Jarã®ä¸è¦§</returns>
		public ArrayList GetJarIdList()
		{
			return GetColumnObjectList("ID", m_dataSet.JarsTable);
		}

		/// <summary>
		/// BDJObjectBDIDæ¸ã®åå¾
		/// </summary>
		/// <returns>BDJObjectBDIDæ¸ã®ä¸è¦§</returns>
		public ArrayList GetBDJObjectBDIDList()
		{
			return GetColumnObjectList("BDID", m_dataSet.BDJObjectBDIDsTable);
		}

		/// <summary>
		/// JarBDIDæ¸ã®åå¾
		/// </summary>
		/// <returns>JarBDIDæ¸ã®ä¸è¦§</returns>
		public ArrayList GetJarBDIDList()
		{
			return GetColumnObjectList("BDID", m_dataSet.JarBDIDsTable);
		}

		/// <summary>
		/// åç§ããã¦ããªãODSã®åå¾
		/// </summary>
		/// <returns>åç§ããã¦ããªãODSã®ä¸è¦§</returns>
		public ArrayList GetUnreferencedODSIdList()
		{
			ArrayList list = new ArrayList();

			// Starts with every live ODS ID and strips those referenced from ObjectDatasTable and
			// CompositionsTable, so what remains is the unreferenced set.
			list = GetColumnObjectList("ID", m_dataSet.OdsesTable);

			// ObjectDataã§åç§ããã¦ããODS(BD-J Object Data, Image Object Data)ãåé¤
			DataRow[] rows = m_dataSet.ObjectDatasTable.Select();
			foreach(DataRow row in rows)
			{
				// Empty references are skipped. Each reference removes one occurrence, and the
				// Int64 conversion must match the stored ID type for Remove to find it.
				if((row["ObjectDataIDRef"] != System.DBNull.Value)
					&& (row["ObjectDataIDRef"] != null))
				{
					list.Remove(Convert.ToInt64(row["ObjectDataIDRef"]));
				}
			}
			// POP-Up menuã§çç§ããã¦ããODS(Image Object Data)ãåé¤
			rows = m_dataSet.CompositionsTable.Select();
			foreach(DataRow row in rows)
			{
				if((row["ObjectDataIDRef"] != System.DBNull.Value)
					&& (row["ObjectDataIDRef"] != null))
				{
					list.Remove(Convert.ToInt64(row["ObjectDataIDRef"]));
				}
			}

			return list;

		}
		#endregion

		#endregion
	}
}
