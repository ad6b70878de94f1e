using System;
using System.Collections;
using System.IO;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Objects.Project;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Database;

namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// Summary description for ProjectMngCore.
	/// </summary>
	public partial class ProjectMngCore
	{
		#region Protected

		protected void UpdatePlayItemByRelationalObject( object newObj, object oldObj)
		{
			if (newObj == null || oldObj == null) {
				return;
			}

			IAssetObject newIaobj = (IAssetObject)newObj;
			IAssetObject oldIaobj = (IAssetObject)oldObj;

			ArrayList seriesList = new ArrayList();

			try{
				switch (newIaobj.ObjectType)
				{
					case Common.ObjectType.Audio:		// AudioAsset
					{
						AudioAsset	newAudioA = (AudioAsset)newObj;
						AudioAsset	oldAudioA = (AudioAsset)oldObj;

						if (newAudioA.LanguageCode != oldAudioA.LanguageCode) {
							seriesList = access.GetAudioReferenceOriginIdList( newAudioA.ID );
						}
						break;
					}
					case Common.ObjectType.PG:		// PgAsset
					{
						PGAsset		newPgA = (PGAsset)newObj;
						PGAsset		oldPgA = (PGAsset)oldObj;

						if (newPgA.LanguageCode != oldPgA.LanguageCode) {
							seriesList = access.GetPgTextStReferenceOriginIdList( newPgA.ID );
						}
						break;
					}
					case Common.ObjectType.IG:		// IgAsset
					{
						IGAsset		newIgA = (IGAsset)newObj;
						IGAsset		oldIgA = (IGAsset)oldObj;

						if (newIgA.LanguageCode != oldIgA.LanguageCode) {
							seriesList = access.GetIgReferenceOriginIdList( newIgA.ID );
						}
						break;
					}
					case Common.ObjectType.TextST:	// TextSTAsset
					{
						TextSTAsset		newTextAsset = (TextSTAsset)newObj;
						TextSTAsset		oldTextAsset = (TextSTAsset)oldObj;

						if (newTextAsset.LanguageCode != oldTextAsset.LanguageCode) {
							seriesList = access.GetPgTextStReferenceOriginIdList( newTextAsset.ID );
						}
						break;
					}
				}

				foreach(long playItemId in seriesList) {
					access.SetUpdateFlag( playItemId, true );
				}
			}
			catch {
			}
		}
		#endregion

		#region Method of Asset management Interface

		/// <summary>
		/// The existence of Asset whether it examines.
		/// </summary>
		/// <param name="id">Asset ID</param>
		/// <param name="type">Asset Type</param>
		/// <returns>It is presence existence in case of TRUE. </returns>
		public bool IsExistAsset( long id, ObjectType type)
		{
			return ( access.IsExistAsset( id, type) );
		}

		/// <summary>
		/// Whether Asset is used for the play item is examined.
		/// </summary>
		/// <param name="assetId">Asset ID</param>
		/// <returns>When it is used it is in case of TRUE. </returns>
		public bool IsAssetRefByPlayItem( long assetId )
		{
			return ( access.IsAssetRefByPlayItem( assetId ) );
		}

		/// <summary>
		/// Whether Asset is used by any place is examined.
		/// </summary>
		/// <param name="assetId">Asset ID</param>
		/// <returns>When it is used it is in case of TRUE. </returns>
		public bool IsAssetReferenced( long assetId )
		{
			return ( access.IsAssetRef( assetId ) );
		}

		/// <summary>
		/// Whether Asset is used for BD.Composition Object is examined.
		/// </summary>
		/// <param name="assetId">Asset ID</param>
		/// <returns>When it is used it is in case of TRUE. </returns>
		public bool IsAssetReferencedByCompositionObject( long assetId )
		{
			return ( access.IsAssetRefByCompositionObject( assetId ) );
		}

		/// <summary>
		/// Whether Asset is used for BD.BDJ Object is examined.
		/// </summary>
		/// <param name="assetId">Asset ID</param>
		/// <returns>When it is used it is in case of TRUE. </returns>
		public bool IsAssetReferencedByBDJO( long assetId )
		{
			return ( access.IsAssetRefByBDJO( assetId ) );
		}

		/// <summary>
		/// Whether BD-J Jar file is used for Bd. BDJ Object is examined.
		/// </summary>
		/// <param name="jarBDID">Jar BD ID</param>
		/// <returns>When it is used it is in case of TRUE. </returns>
		public bool IsJarReferencedByBDJO(long jarBDID)
		{
			return (access.IsJarRefByBDJO(jarBDID));
		}

		/// <summary>
		/// Whether Video Asset is used for the background color is examined.
		/// </summary>
		/// <param name="assetId">Asset ID</param>
		/// <returns>When it is used it is in case of TRUE. </returns>
		public bool IsVideoRefByBackColorInfo( long assetId )
		{
			return ( access.IsVideoRefByBackColorInfo( assetId ) );
		}

		/// <summary>
		/// It gets to know whether it is the picture Asset which is handled by IG or PG and is used.
		/// </summary>
		/// <param name="objectType">The object of objectId</param>
		/// <param name="objectID"> Id of Asset</param>
		/// <returns>When it is used it is in case of TRUE</returns>
		public bool IsGraphicAssetReferenced(ObjectType objectType, long objectID)
		{
			return (access.IsGraphicAssetReferenced(objectType, objectID));
		}

		/// <summary>
		/// It gets to know by ID being referred to from the object.
		/// </summary>
		/// <param name="objectId">The ID of handled object</param>
		/// <param name="objectType">The object of objectId</param>
		/// <returns>Reference destination ID and reference destination type table of objectId</returns>
		public Hashtable GetRefInfoByRefObjectId( long objectId, ObjectType objectType)
		{
			Hashtable	idTable = new Hashtable();

			try{
				switch( objectType )
				{
					// PictureAsset
					case Common.ObjectType.StillImage: // StillImageAsset
					{
						access.GetButtonIDsByRefStillImageId( objectId, idTable );
						access.GetCompositionObjectIDsByRefStillImageId( objectId, idTable );
						access.GetBackColorRefIDsByRefStillImageId( objectId, idTable );
						access.GetGraphicObjectIDsByRefStillImageId( objectId, idTable );
						break;
					}
					// VideoAsset
					case Common.ObjectType.Video:		// VideoAsset
					{
						access.GetClipInfoIDsByRefAssetId( objectId, idTable );
						access.GetBackColorRefIDsByRefVideoId( objectId, idTable );
						break;
					}
					// AudioAsset
					case Common.ObjectType.Audio:		// AudioAsset
					{
						access.GetClipInfoIDsByRefAssetId( objectId, idTable );
						break;
					}
					// SoundAsset
					case Common.ObjectType.Sound:		// SoundAsset
					{
						access.GetButtonIDsByRefSoundId( objectId, idTable );
						break;
					}
					// FontAsset
					case Common.ObjectType.Font:		// FontAsset
					{
						access.GetRegionStyleIDsByRefFontId( objectId, idTable );
						access.GetRegionSubTitleIDsByRefFontId( objectId, idTable );
						break;
					}
					// PGAsset
					case Common.ObjectType.PG:		// PgAsset
					{
						access.GetClipInfoIDsByRefAssetId( objectId, idTable );
						break;
					}
					// IGAsset
					case Common.ObjectType.IG:		// IgAsset
					{
						access.GetClipInfoIDsByRefAssetId( objectId, idTable );
						break;
					}
					// TextSTAsset
					case Common.ObjectType.TextST:	// TextSTAsset
					{
						access.GetClipInfoIDsByRefAssetId( objectId, idTable );
						break;
					}

					// BOG
					case ObjectType.IGButtonOverlapGroup:	// BOG
					{
						access.GetIDsByRefBogId( objectId, idTable );
						break;
					}
					// Button
					case ObjectType.IGButton:	// Button
					{
						access.GetIDsByRefButtonId( objectId, idTable );
						break;
					}
					// ClipInfo
					case Common.ObjectType.ClipInfo:	// BD.ClipInfo
					{
						access.GetPlayItemIDsByRefClipId( objectId, idTable );
						access.GetSubPlayItemIDsByRefClipId( objectId, idTable );
						break;
					}
					// PagePalette
					case ObjectType.IGPGPalette:	// PagePalette
					{
						access.GetIDsByRefPaletteId( objectId, idTable );
						break;
					}
					// DialogPresentation
					case ObjectType.TextSTDialogPresentation:	// DialogPresentation
					{
						access.GetDialogPresentationIDsByRefPaletteId( objectId, idTable );
						break;
					}
					// DialogStyle
					case ObjectType.TextSTDialogStyle:	// DialogStyle
					{
						access.GetDialogRegionIDsByRefRegionStyleId( objectId, idTable );
						break;
					}
					// TimelineWindow
					case ObjectType.IGPGWindow:	// TimelineWindow
					{
						access.GetCompositionObjectIDsByRefWindowId( objectId, idTable );
						break;
					}
				}
			}catch{
				idTable = null;
			}

			return ( idTable );
		}

		/// <summary>
		/// It gets to know by ID being referred to from the object.
		/// </summary>
		/// <param name="objectId">The ID of handled object</param>
		/// <param name="objectType">The object of objectId</param>
		/// <returns>Reference destination ID and reference destination type table of objectId</returns>
		public Hashtable GetBackColorRefIDsByRefObjectId( long objectId, ObjectType objectType)
		{
			Hashtable	idTable = new Hashtable();

			try{
				switch( objectType )
				{
					// VideoAsset
					case Common.ObjectType.Video:		// VideoAsset
					{
						access.GetBackColorRefIDsByRefVideoId( objectId, idTable );
						break;
					}
					// StillImageAsset
					case Common.ObjectType.StillImage: // StillImageAsset
					{
						access.GetBackColorRefIDsByRefStillImageId( objectId, idTable );
						break;
					}
					default:
					{
						idTable = null;
						break;
					}
				}
			}catch{
				idTable = null;
			}

			return ( idTable );
		}

		public AuthAppResult GetButtonId( long bogId, ref ushort buttonId ) 
		{
			AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);

			try
			{
				DbIgPage page = (DbIgPage)access.SearchUpstreamAssetObject(bogId, Common.ObjectType.IGButtonOverlapGroup, Common.ObjectType.IGPage);
				if(page!=null)
				{
					NumberingMng idMng = new NumberingMng();
					idMng.InitIdStatus(8159 );

					foreach(long boId in page.GetBOGIdList())
					{
						DbBog bog = access.GetBog(boId);
						if(bog!=null)
						{
							foreach(long btnId in bog.GetButtonIdList())
							{
								DbButton btn = access.GetButton(btnId);
								if(btn!=null && btn.IsButtonIdFlg())
								{
									ushort id = btn.GetButtonId();
									idMng.UpdateUsedId( id );
								}
							}
						}
					}

					long newId = idMng.GetNewId();
					if (newId != -1) {
						buttonId = (ushort)newId;
						res.Code = AuthAppResultCode.Success;
					}
				}
			}
			catch (Exception e)
			{
				res.Code = ConvertExceptionToPmngCode(e);
			}
			return res;
		}
		public AuthAppResult GetButtonIdList( long pageId, int cnt, ref ArrayList buttonIdList )
		{
			AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);

			try
			{
				DbIgPage page = (DbIgPage)access.GetIgPage(pageId);
				if(page!=null)
				{
					NumberingMng idMng = new NumberingMng();
					idMng.InitIdStatus(8159 );

					foreach(long boId in page.GetBOGIdList())
					{
						DbBog bog = access.GetBog(boId);
						if(bog!=null)
						{
							foreach(long btnId in bog.GetButtonIdList())
							{
								UInt16 id = access.GetButtonIDByID(btnId);
								idMng.UpdateUsedId( id );
							}
						}
					}

					for(int i=0; i<cnt; i++)
					{
						try
						{
							long newId = idMng.GetNewId();
							if (newId != -1) {
								buttonIdList.Add( (ushort)newId );
								res.Code = AuthAppResultCode.Success;
							} else {
								break;
							}
						}
						catch
						{
							break;
						}
					}
				}
			}
			catch(Exception ex)
			{
				res.Code = ConvertExceptionToPmngCode(ex);
			}
			return res;
		}

		/// <summary>
		/// Do specified buttonIDs already exists in BDMV?
		/// </summary>
		/// <param name="pageId">IG page ID</param>
		/// <param name="buttonID">button ID to look for</param>
		/// <returns>TRUE when the button ID is already used in the page</returns>
		public bool ContainsOccupiedButtonID( long pageId, UInt16 buttonID )
		{
			DbIgPage page = (DbIgPage)access.GetIgPage(pageId);
			if(page!=null)
			{
				NumberingMng idMng = new NumberingMng();
				idMng.InitIdStatus(8159 );

				foreach(long boId in page.GetBOGIdList())
				{
					DbBog bog = access.GetBog(boId);
					if(bog!=null)
					{
						foreach(long btnId in bog.GetButtonIdList())
						{
							UInt16 id = access.GetButtonIDByID(btnId);
							if ( buttonID == id) 
								return ( true );

						}
					}
				}
			}
			return ( false );
		}

		public AuthAppResult GetEmptyPageIDList(long parentDisplaysetID, ref ArrayList pageIDList)
		{
			AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);

			try
			{
				DbIgDisplaySet ds = (DbIgDisplaySet)access.GetIgDisplaySet(parentDisplaysetID);
				if(ds!=null)
				{
					pageIDList = new ArrayList();

					NumberingMng idMng = new NumberingMng();
					idMng.InitIdStatus(254);

					foreach(long pgId in ds.GetPageIdList())
					{
						DbIgPage page = (DbIgPage)access.GetIgPage(pgId);
						if(page!=null)
						{
							byte id = page.GetPageId();
							idMng.UpdateUsedId( id );
						}
					}

					for(int i=0; i<254; i++)
					{
						try
						{
							long newId = idMng.GetNewId();
							if (newId != -1) {
								pageIDList.Add( (byte)newId );
								res.Code = AuthAppResultCode.Success;
							} else {
								break;
							}
						}
						catch
						{
							break;
						}
					}
				}
			}
			catch(Exception ex)
			{
				res.Code = ConvertExceptionToPmngCode(ex);
			}
			return res;
		}

		public bool ContainsOccupiedPageID(IGPage page, byte inputPageID)
		{
			DbIgDisplaySet ds = (DbIgDisplaySet)access.GetIgDisplaySet(page.ParentObjectID);
			if(ds!=null)
			{
				NumberingMng idMng = new NumberingMng();
				idMng.InitIdStatus(254);

				foreach(long pgId in ds.GetPageIdList())
				{
					DbIgPage dbPage = (DbIgPage)access.GetIgPage(pgId);
					if(dbPage!=null)
					{
						byte pageID = dbPage.GetPageId();
						if(inputPageID==pageID) return (true);
					}
				}
			}
			return (false);
		}

		public ArrayList GetAssetIdListByObjectTypes( ObjectType[] objectTypes)
		{
			ArrayList	dbTypeList = new ArrayList();

			// Each ObjectType is converted into DbDataObjectType
			foreach( ObjectType objectType in objectTypes )
			{
				DbDataObjectType dbType = access.ConvertToDbDataObjectType( objectType );
				dbTypeList.Add(dbType);
			}

			// The Database I/F is invoked
			DbDataObjectType[]	dbTypes = (DbDataObjectType[])dbTypeList.ToArray(typeof(DbDataObjectType));
			return ( access.GetAssetIdListByDbDataObjectTypes( dbTypes ) );
		}

		/// <summary>
		/// BDJObject/Jar/ClipInfo/Font/MovieObject/PlayList/Sound/Title
		/// It gets unique IDList of BD.
		/// </summary>
		/// <param name="type">numbering type</param>
		/// <returns>unique IDList</returns>
		public ArrayList GetUniqueIDListByTypes( NumberingType type )
		{
			ArrayList	ret = new ArrayList();
			try{
				switch( type )
				{
					// BD_BDJOBJECT
					case NumberingType.BDJObjectBDID:		// getBDJObjectBDIDList
					{
						ret = access.GetBDJObjectBDIDList();
						break;
					}
					// BD_JAR
					case NumberingType.JarBDID:		// getJarBDIDList
					{
						ret = access.GetJarBDIDList();
						break;
					}
					// BD_CLIP_INFO
					case NumberingType.ClipInfoBDID:		// getClipInfoBDIDList
					{
						ret = access.GetClipInfoBDIDList();
						break;
					}
					// BD_FONT
					case NumberingType.FontFileNameID:		// getFontFileNameIdList
					{
						ret = access.GetFontFileNameIdList();
						break;
					}
					// BD_MOVIEOBJECT
					case NumberingType.MovieObjectBDID:		// getMovieObjectBDIDList
					{
						ret = access.GetMovieObjectBDIDList();
						break;
					}
					// BD_PLAYLIST
					case NumberingType.PlayListBDID:		// getPlayListBDIDList
					{
						ret = access.GetPlayListBDIDList();
						break;
					}
					// BD_SOUND
					case NumberingType.SoundID:		// getSoundIDIdList
					{
						ret = access.GetSoundIDIdList();
						break;
					}
					// BD_TITLE
					case NumberingType.TitleBDID:		// getTitleBDIDList
					{
						ret = access.GetTitleBDIDList();
						break;
					}
				}
			}catch{
			}
			return (ret);
		}

		/// <summary>
		/// All of IG object ID are acquired.
		/// </summary>
		/// <returns>all IG object ID</returns>
		public ArrayList GetAllIGObjectID()
		{
			return ( access.GetIGIdList() );
		}

		/// <summary>
		/// All of PG object ID are acquired.
		/// </summary>
		/// <returns>all PG object ID</returns>
		public ArrayList GetAllPGObjectID()
		{
			return ( access.GetPGIdList() );
		}

		/// <summary>
		/// Reference information of Compsition and Button is acquired from IG object ID.
		/// </summary>
		/// <param name="id">IG object ID</param>
		/// <param name="compositionList">Composition List</param>
		/// <param name="buttonList">Button List</param>
		/// <returns>The processing result of getIGObjectRefList</returns>
		public AuthAppResult GetIGObjectRefList( long id, ref ArrayList compositionList, ref ArrayList buttonList )
		{
			AuthAppResult	ret = new AuthAppResult(AuthAppResultCode.Error);
			ArrayList	dbCompList = new ArrayList();
			ArrayList	dbButtonList = new ArrayList();

			ret = access.GetIGObjectRefList(id,ref dbCompList,ref dbButtonList);

			foreach( DbComposition tmp in dbCompList)
			{
				compositionList.Add(GetCompositionObject(tmp));
			}

			foreach( DbButton tmp in dbButtonList)
			{
				buttonList.Add(GetButton(tmp));
			}

			return ( ret );
		}

		/// <summary>
		/// Reference information of Compsition is acquired from PG object ID.
		/// </summary>
		/// <param name="id">PG object ID</param>
		/// <param name="compositionList">Composition List</param>
		/// <returns>The processing result of getPGObjectRefList</returns>
		public AuthAppResult GetPGObjectRefList( long id, ref ArrayList compositionList )
		{
			AuthAppResult	ret = new AuthAppResult(AuthAppResultCode.Error);
			ArrayList	dbCompList = new ArrayList();

			ret = access.GetPGObjectRefList(id,ref dbCompList);

			foreach( DbComposition tmp in dbCompList)
			{
				compositionList.Add(GetCompositionObject(tmp));
			}

			return ( ret );
		}

		/// <summary>
		/// Sequence information of Navi is acquired from IG object ID.
		/// </summary>
		/// <param name="id">IG object ID</param>
		/// <param name="naviCmdList">NaviCmd List</param>
		/// <returns>The processing result of getAllNaviCmdListByIGID</returns>
		public AuthAppResult GetAllNaviCmdListByIGID( long id, ref ArrayList naviCmdList )
		{
			AuthAppResult	ret = new AuthAppResult(AuthAppResultCode.Error);
			ArrayList	dbCmdList = new ArrayList();

			ret = access.GetAllNaviCmdListByIGID(id,ref dbCmdList);
			if(ret.IsResultSuccess==false)
			{
				return (ret);
			}

			foreach( CmdList tmp in dbCmdList )
			{
				naviCmdList.Add(GetNaviCmdList(tmp));
			}

			return ( ret );
		}

		/// <summary>
		/// All of TextST object ID are acquired.
		/// </summary>
		/// <returns>all TextST object ID</returns>
		public ArrayList GetAllTextSTObjectID()
		{
			return ( access.GetTextSTIdList() );
		}

		/// <summary>
		/// RegionStyle List is acquired from TextST object ID.
		/// </summary>
		/// <param name="id">TextST object ID</param>
		/// <param name="regionStyleList">RegionStyle object List</param>
		/// <returns>The processing result of GetRegionStyleListByTextSTId</returns>
		public AuthAppResult GetRegionStyleListByTextSTId( long id, ref ArrayList regionStyleList )
		{
			AuthAppResult	ret = new AuthAppResult(AuthAppResultCode.Error);
			ArrayList	dbRegionStyleList = new ArrayList();

			ret = access.GetRegionStyleListByTextSTId(id,ref dbRegionStyleList);
			if(ret.IsResultSuccess==false)
			{
				return (ret);
			}

			foreach( DbRegionStyle tmp in dbRegionStyleList )
			{
				regionStyleList.Add(GetTextSTRegionStyle(tmp));
			}

			return ( ret );
		}

		// getUpstreamAssetObject
		/// <summary>
		/// The Asset object of relevant id and type is acquired.
		/// </summary>
		/// <param name="curId">current asset Id</param>
		/// <param name="curType">current asset type</param>
		/// <param name="upstreamType">type of search object</param>
		/// <returns>Asset objct which looked for</returns>
		public Object GetUpstreamAssetObject( long curId, ObjectType curType, ObjectType upstreamType )
		{
			Object		retObj = null;

			try
			{
				Object assetObj = access.SearchUpstreamAssetObject( curId, curType, upstreamType );
				if( assetObj != null )
				{
					IDbDataObject	idboAsset = assetObj as IDbDataObject;
					if (idboAsset != null)
					{
						ObjectType assetType = access.ConvertToObjectType( (DbDataObjectType) idboAsset.GetDataObjectType() );
						if( ( upstreamType == ObjectType.Unknown ) ||
							( assetType == upstreamType ) )
						{
							retObj = ((AssetFunc)assetFunc[assetType]).GetFunc(assetObj);
						}
					}
				}
			}
			catch
			{
				retObj = null;
			}

			return ( retObj );
		}


		/// <summary>
		/// The IGPage object of relevant id and type is acquired.
		/// </summary>
		/// <param name="curId">current asset Id</param>
		/// <returns>IGPage objct which looked for</returns>
		public IGPage GetIgPageByChildButtonID(long curId)
		{
			IGPage retObj = null;

			try
			{
				object dbPage = access.GetIgPageByChildButtonID(curId);

				if(dbPage!=null) {
					retObj = (IGPage)GetIgPage (dbPage);
				}
			}
			catch
			{
				retObj = null;
			}

			return ( retObj );
		}
		// getFrameRate
		/// <summary>
		/// The framerate of parent video object is acquired.
		/// </summary>
		/// <param name="curId">asset object ID</param>
		/// <param name="curType">current asset type</param>
		/// <param name="upstreamType">type of search object</param>
		/// <returns>The framerate of parent video object</returns>
		public int GetUpstreamFrameRate( long curId, ObjectType curType, ObjectType upstreamType )
		{
			return ( access.GetUpstreamFrameRate( curId, curType, upstreamType ) );
		}

		// getObjectType
		public ObjectType GetObjectType(long id)
		{
			return ( access.GetObjectTypeFromID( id ) );
		}

		// getObjectName
		public string GetObjectName(long id)
		{
			return ( access.GetObjectName( id ) );
		}

		// convertUniqueIDToID
		/// <summary>
		/// BD ID is changed into Database ID by DB.
		/// </summary>
		/// <param name="uniqueId">BD ID</param>
		/// <param name="type">BD ID type</param>
		/// <returns>Database ID</returns>
		public long ConvertUniqueIDToID( long uniqueId, NumberingType type )
		{
			bool		flag = true;
			UniqueIDType	conv = UniqueIDType.PlayListBDID;

			switch( type )
			{
				// BD_PLAYLIST
				case NumberingType.PlayListBDID:		// getPlayListBDIDList
					conv = UniqueIDType.PlayListBDID;
					break;
				// BD_MOVIEOBJECT
				case NumberingType.MovieObjectBDID:		// getMovieObjectBDIDList
					conv = UniqueIDType.MovieObjectBDID;
					break;
				// BD_TITLE
				case NumberingType.TitleBDID:		// getTitleBDIDList
					conv = UniqueIDType.TitleBDID;
					break;
				// BD_CLIP_INFO
				case NumberingType.ClipInfoBDID:		// getClipInfoBDIDList
					conv = UniqueIDType.ClipInfoBDID;
					break;
				// BD_SOUND
				case NumberingType.SoundID:		// getSoundIDIdList
					conv = UniqueIDType.SoundID;
					break;
				// BD_FONT
				case NumberingType.FontFileNameID:		// getFontFileNameIdList
					conv = UniqueIDType.FontFileNameID;
					break;
				// BD_BDJOBJECT
				case NumberingType.BDJObjectBDID:		// getBDJObjectBDIDList
					conv = UniqueIDType.BDJObjectBDID;
					break;
				// BD_JAR
				case NumberingType.JarBDID:		// getJarBDIDList
					conv = UniqueIDType.JarBDID;
					break;
				default:
					flag = false;
					break;
			}

			if( flag == true )
			{
				return ( access.ConvertUniqueIDToID( uniqueId, conv ) );
			}

			return ( -1 );
		}

		/// <summary>
		/// PlayListBDID is changed into DB_ID.
		/// </summary>
		/// <param name="playListBDID">BD_ID of PlayList</param>
		/// <returns>PlayList Database ID</returns>
		public long ConvertPlayListBDIDToID( int playListBDID )
		{
			return ( access.ConvertUniqueIDToID( playListBDID, UniqueIDType.PlayListBDID ) );
		}

		/// <summary>
		/// ClipInfoBDID is changed into DB_ID.
		/// </summary>
		/// <param name="clipInfoBDID">BD_ID of ClipInfo</param>
		/// <returns>ClipInfo Database ID</returns>
		public long ConvertClipInfoBDIDToID( int clipInfoBDID )
		{
			return ( access.ConvertUniqueIDToID( clipInfoBDID, UniqueIDType.ClipInfoBDID ) );
		}

		/// <summary>
		/// TitleBDID is changed into DB_ID.
		/// </summary>
		/// <param name="titleBDID">BD_ID of Title</param>
		/// <returns>Title Database ID</returns>
		public long ConvertTitleBDIDToID( int titleBDID )
		{
			long	id = -1;

			// zero value of TitleBDID is top menu title
			if( titleBDID == 0 )
			{
				id =  access.GetTopMenuID();
			}
			else if( titleBDID == 65535 )
			{	
				id = access.GetFirstPlaybackID();
			}
			else
			{
				id = access.ConvertUniqueIDToID( titleBDID, UniqueIDType.TitleBDID );
			}

			return ( id );
		}

		/// <summary>
		/// MovieObjectBDID is changed into DB_ID.
		/// </summary>
		/// <param name="movieObjectBDID">BD_ID of MovieObject</param>
		/// <returns>MovieObject Database ID</returns>
		public long ConvertMovieObjectBDIDToID( int movieObjectBDID)
		{
			return ( access.ConvertUniqueIDToID( movieObjectBDID, UniqueIDType.MovieObjectBDID ) );
		}

		/// <summary>
		/// The object of PlayItem is acquired.
		/// </summary>
		/// <param name="playListId">playlist id</param>
		/// <param name="playItemIndex">playItem ID</param>
		/// <returns>PlayItem Database ID</returns>
		public long GetPlayItemIDFromIndex(long playListId, long playItemIndex)
		{
			return ( access.GetPlayItemIDFromIndex( playListId, playItemIndex ) );
		}

		/// <summary>
		/// The object of Plmark is acquired.
		/// </summary>
		/// <param name="playListId">playlist id</param>
		/// <param name="plmarkIndex">plmark ID</param>
		/// <returns>Plmark Database ID</returns>
		public long GetPlmarkIDFromIndex(long playListId, long plmarkIndex)
		{
			return ( access.GetPlmarkIDFromIndex( playListId, plmarkIndex ) );
		}

		/// <summary>
		/// The PlayItemIndex is acquired.
		/// </summary>
		/// <param name="playListId">playlist id</param>
		/// <param name="playItemId">playItem ID</param>
		/// <returns>play item index</returns>
		public int GetPlayItemIndexFromID(long playListId, long playItemId)
		{
			return ( access.GetPlayItemIndexFromID( playListId, playItemId ) );
		}

		/// <summary>
		/// The SubPathIndex is acquired.
		/// </summary>
		/// <param name="playListId">playlist id</param>
		/// <param name="subPathId">subPath ID</param>
		/// <returns>sub path index</returns>
		public int GetSubPathIndexFromID(long playListId, long subPathId)
		{
			return ( access.GetSubPathIndexFromID( playListId, subPathId ) );
		}

		/// <summary>
		/// The PlMarkIndex is acquired.
		/// </summary>
		/// <param name="playListId">playlist id</param>
		/// <param name="plmarkId">plmark ID</param>
		/// <returns>pl mark index</returns>
		public int GetPlMarkIndexFromID(long playListId, long plmarkId)
		{
			return ( access.GetPlMarkIndexFromID( playListId, plmarkId ) );
		}

		/// <summary>
		/// All of Video Asset that it is relegated in the project is acquired.
		/// </summary>
		/// <returns>The Video Asset list that it is relegated in the project</returns>
		public ArrayList GetAllVideo()
		{
			ArrayList ret = new ArrayList();
			ArrayList dbVideos = access.GetAllVideo();

			foreach(DbVideo dbVideo in dbVideos)
			{
				object video = GetVideo(dbVideo);
				if (video != null) {
					ret.Add(video);
				}
			}
			
			dbVideos.Clear();
			return (ret);
		}

		/// <summary>
		/// All of StillImage Asset that it is relegated in the project is acquired.
		/// </summary>
		/// <returns>The StillImage Asset list that it is relegated in the project</returns>
		public ArrayList GetAllStillImage()
		{
			ArrayList ret = new ArrayList();
			ArrayList dbImages = access.GetAllStillImage();

			foreach(DbStillImage dbImage in dbImages)
			{
				object image = GetStillImage(dbImage);
				if (image != null) {
					ret.Add(image);
				}
			}
			
			dbImages.Clear();
			return (ret);
		}

		/// <summary>
		/// All of ODS Asset that it is relegated in the project is acquired.
		/// </summary>
		/// <param name="isFilteringExt">flag of filtering file extension</param>
		/// <returns>The ODS Asset list that it is relegated in the project</returns>
		public ArrayList GetAllODSAsset(bool isFilteringExt)
		{
			ArrayList ret = new ArrayList();
			ArrayList odsIdList = access.GetODSIdList();

			foreach (long odsId in odsIdList) 
			{
				QuareTor.Objects.Asset.OdsAsset odsAsset = GetAsset(odsId, Common.ObjectType.StillImage) as QuareTor.Objects.Asset.OdsAsset;

				if (odsAsset != null) {
					bool isAdd = false;

					if (isFilteringExt) {

						if (odsAsset.FilePath != null) {
							string specificExt = ".ods";
							string targetExt = System.IO.Path.GetExtension( odsAsset.FilePath.ToLower() );

							if (specificExt.Equals(targetExt)) {
								isAdd = true;
							}
						}

					} else {
						isAdd = true;
					}

					if (isAdd)
						ret.Add(odsAsset);
				}
			}

			return (ret);
		}

		/// <summary>
		/// All of actual Video Asset that it is relegated in the project is acquired.
		/// </summary>
		/// <returns>The Video Asset list that it is relegated in the project</returns>
		public ArrayList GetAllActualVideo()
		{
			ArrayList ret = new ArrayList();
			ArrayList dbVideos = access.GetAllActualVideo();

			foreach(DbVideo dbVideo in dbVideos)
			{
				object video = GetVideo(dbVideo);
				if (video != null) {
					ret.Add(video);
				}
			}
			
			dbVideos.Clear();
			return (ret);
		}

		/// <summary>
		/// All of actual StillImage Asset that it is relegated in the project is acquired.
		/// </summary>
		/// <returns>The StillImage Asset list that it is relegated in the project</returns>
		public ArrayList GetAllActualStillImage()
		{
			ArrayList ret = new ArrayList();
			ArrayList dbImages = access.GetAllActualStillImage();

			foreach(DbStillImage dbImage in dbImages)
			{
				Object image = GetStillImage(dbImage);
				if (image != null) {
					ret.Add(image);
				}
			}
			
			dbImages.Clear();
			return (ret);
		}


		/// <summary>
		/// hashtable of all movieobject-info is acquired.
		/// </summary>
		/// <returns>hashtable of all movieobject-info</returns>
		public Hashtable GetAllMovieObjectInfoTable()
		{
			return ( access.GetAllMovieObjectInfoTable() );
		}

		/// <summary>
		/// hashtable of all title-info is acquired.
		/// </summary>
		/// <returns>hashtable of all title-info</returns>
		public Hashtable GetAllTitleInfoTable()
		{
			return ( access.GetAllTitleInfoTable() );
		}

		/// <summary>
		/// hashtable of all playlist-info is acquired.
		/// </summary>
		/// <returns>hashtable of all playlist-info</returns>
		public Hashtable GetAllPlayListInfoTable()
		{
			return ( access.GetAllPlayListInfoTable() );
		}
	

		#region IsNeedConvertBDJ, ConvertBDJ
		/// <summary>
		/// It is judged whether conversion of BD-J is need.
		/// </summary>
		/// <param name="info">ProjectInfoAsset object before conversion</param>
		/// <returns>result of judgement</returns>
		public bool IsNeedConvertBDJ(ProjectInfoAsset info)
		{
			bool isConvert = false;
			if (CompareVersion("0.9.9.0000", info.ApplicationVersion) > 0)
			{
				// projectVer < 0.9.9.0000, project version is old.
				// need project convert
				isConvert = true;
			}
			return isConvert;
		}

		/// <summary>
		/// conversion of BD-J is executed.
		/// </summary>
		/// <param name="info">ProjectInfoAsset object before conversion</param>
		/// <param name="convertBDJOList">converted BDJObject object list</param>
		/// <returns>result of conversion</returns>
		public AuthAppResult ConvertBDJ(ProjectInfoAsset info, ref ArrayList convertBDJOList)
		{
			AuthAppResult res = new AuthAppResult( AuthAppResultCode.Success );

			// convert Jar
			foreach (Jar jar in GetJarAll()) {
				// update data to DB
				jar.LanguageCode = info.LanguageCode;
				jar.UpdateFlag = true;
				jar.IsVirtual = false;
				jar.ParentFolderID = -1;
					
				res = SetJar( jar );
				if( res.IsResultSuccess == false ) {
					return res;
				}
			}

			// convert BDJObject
			foreach (BDJObject bdjObj in GetBDJObjectAll()) {
				bdjObj.UpdateFlag = true;
				try
				{
					FileInfo finfo = new FileInfo(bdjObj.FilePath);
					
					bdjObj.FileSize = finfo.Length;
					bdjObj.LastWriteTime = finfo.LastWriteTime;
					bdjObj.IsVirtual = false;
					
					convertBDJOList.Add(bdjObj);
				}
				catch
				{
					// There is no corresponding file
					bdjObj.IsVirtual = true;
					
					res = SetBDJObject( bdjObj );
					if( res.IsResultSuccess == false ) {
						return res;
					}
				}

			}

			m_isConverted = true;

			return res;
		}
		#endregion
		
		#region IsNeedConvertPG
		/// <summary>
		/// It is judged whether conversion of PG is need.
		/// </summary>
		/// <param name="info">ProjectInfoAsset object before conversion</param>
		/// <returns>result of judgement</returns>
		public bool IsNeedConvertPG(ProjectInfoAsset info)
		{
			bool isConvert = false;
			if (CompareVersion("0.9.11.0006", info.ApplicationVersion) > 0)
			{
				// projectVer < 0.9.11.0006, project version is old.
				// need project convert
				isConvert = true;
			}
			return isConvert;
		}

		/// <summary>
		/// It is judged whether conversion of SPI's timeInTime/timeOutTime is need.
		/// </summary>
		/// <param name="info">ProjectInfoAsset object before conversion</param>
		/// <returns>result of judgement</returns>
		public bool IsNeedConvertSPIInOutTime(ProjectInfoAsset info)
		{
			bool isConvert = false;
			if (CompareVersion("0.9.11.0000", info.ApplicationVersion) > 0)
			{
				// projectVer < 0.9.11.0000, project version is old.
				// need project convert
				isConvert = true;
			}
			return isConvert;
		}

		/// <summary>
		/// It converts parent PG's information described in SPI object.
		/// </summary>
		/// <param name="info">ProjectInfoAsset object after conversion</param>
		/// <param name="convertSPIList">converted SPI object list object</param>
		/// <returns>result of conversion</returns>
		public AuthAppResult ConvertSPI(ProjectInfoAsset info, ref ArrayList convertSPIList)
		{
			AuthAppResult res = new AuthAppResult( AuthAppResultCode.Success );

			// convert SubPlayItem
			ArrayList subPIIdList = access.GetSubPlayItemAll();
			foreach (DbSubPlayItem dbSPI in subPIIdList) {
				convertSPIList.Add(GetSubPlayItem(dbSPI));
			}

			if (convertSPIList.Count != 0)
			{
				m_isConverted = true;
			}

			return res;
		}
		#endregion
		#endregion
	}
}
