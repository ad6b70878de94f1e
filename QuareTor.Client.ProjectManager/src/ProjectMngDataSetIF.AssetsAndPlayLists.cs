/*
 * Wraps one shared database accessor, m_accessor, for asset and playlist work, and takes
 * lock(m_accessor) around every accessor call so that concurrent callers of these methods run one
 * at a time. Reference lookups return their results by filling a Hashtable that the caller
 * supplies. Asset get, remove and set calls choose a type-specific accessor call or Set method by
 * object type. The upstream searches climb parent links with GetDbDataObjectTypeFromID and
 * GetParentID until they reach the wanted type. Write and remove calls report through an
 * AuthAppResult that starts with code -1 and becomes Success only on a successful path.
 */
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Database;
using QuareTor.Database.DataSet;
using QuareTor.Xml.SysInfoMaker;

namespace QuareTor.Client.ProjectManager {
	/// <summary>
	/// DataSetアクセサを介してプロジェクト管理データを操作するインタフェース
	/// </summary>
	public partial class ProjectMngDataSetIF : IProjectMngDBIF {
		#region イニシャライズ
		/// <summary>
		/// バックカラーの参照オブジェクトIDをスチルイメージから取得する
		/// </summary>
		/// <param name="objectID"></param>
		/// <param name="idList"></param>
		public void GetBackColorRefIDsByRefStillImageId(long objectID, Hashtable idList) {
			// The accessor call happens while holding the lock on m_accessor, so it cannot overlap
			// with any other accessor call made from this class. Results go into the caller's
			// idList instead of a returned collection, so one Hashtable can gather the results of
			// several lookups.
			lock(m_accessor) {
				m_accessor.GetBackColorRefIDsByRefStillImageId(objectID, idList);

			}
		}

		/// <summary>
		/// オブジェクトIDが利用されているインタラクティブグラフィックスのオブジェクトIDリストを取得する
		/// </summary>
		/// <param name="objectID"></param>
		/// <param name="idList"></param>
		public void GetIDsByRefBogId(long objectID, Hashtable idList) { 
			// Uses the same pattern as the lookup above: lock the accessor, delegate, and deliver
			// the results through idList.
			lock(m_accessor) {
				m_accessor.GetIDsByRefBogId(objectID, idList);
			}
		}

		/// <summary>
		/// ボタン参照先オブジェクトIDから参照元オブジェクトIDリストを取得する
		/// </summary>
		/// <param name="objectID"></param>
		/// <param name="idList"></param>
		public void GetIDsByRefButtonId(long objectID, Hashtable idList) {
			// The IDs that refer to the given button are delivered through idList. Nothing is
			// returned.
			lock(m_accessor) {
				m_accessor.GetIDsByRefButtonId(objectID, idList);
			}
		}

		/// <summary>
		/// リージョンスタイル参照先オブジェクトIDから参照元オブジェクトIDリストを取得する
		/// </summary>
		/// <param name="objectID"></param>
		/// <param name="idList"></param>
		public void GetDialogRegionIDsByRefRegionStyleId(long objectID, Hashtable idList) {
			// Uses the same pattern for dialog regions that refer to a region style ID.
			lock(m_accessor) {
				m_accessor.GetDialogRegionIDsByRefRegionStyleId(objectID, idList);
			}
		}

		/// <summary>
		/// パレット参照先オブジェクトIDから参照元オブジェクトIDリストを取得する
		/// </summary>
		/// <param name="objectID"></param>
		/// <param name="idList"></param>
		public void GetIDsByRefPaletteId(long objectID, Hashtable idList) {
			// Uses the same pattern for objects that refer to a palette ID.
			lock(m_accessor) {
				m_accessor.GetIDsByRefPaletteId(objectID, idList);
			}
		}
		/// <summary>
		/// Finds the play items that refer to the given clip ID, using the same lock-and-delegate
		/// pattern. The results arrive in idList.
		/// </summary>
		public void GetPlayItemIDsByRefClipId(long objectID, Hashtable idList) {
			lock(m_accessor) {
				m_accessor.GetPlayItemIDsByRefClipId(objectID, idList);
			}
		}

		/// <summary>
		/// Does the same for sub play items that refer to the clip ID. It is kept separate from the
		/// play-item lookup above, so a caller that wants both must make both calls.
		/// </summary>
		public void GetSubPlayItemIDsByRefClipId(long objectID, Hashtable idList) {
			lock(m_accessor) {
				m_accessor.GetSubPlayItemIDsByRefClipId(objectID, idList);
			}
		}

		/// <summary>
		/// グラフィックオブジェクトの参照関係の参照オブジェクトIDからグラフィックオブジェクトで利用されているIDリストを取得する
		/// </summary>
		/// <param name="objectID"></param>
		/// <param name="idList"></param>
		public void GetGraphicObjectIDsByRefStillImageId(long objectID, Hashtable idList) {
			// Uses the same pattern for graphic objects that refer to a still image ID.
			lock(m_accessor) {
				m_accessor.GetGraphicObjectIDsByRefStillImageId(objectID, idList);
			}
		}

		/// <summary>
		/// コンポジションオブジェクトの参照関係の参照オブジェクトIDからコンポジションオブジェクトで利用されているIDリストを取得する
		/// </summary>
		/// <param name="objectID"></param>
		/// <param name="idList"></param>
		public void GetCompositionObjectIDsByRefWindowId(long objectID, Hashtable idList) {
			// Uses the same pattern for composition objects that refer to a window ID.
			lock(m_accessor) {
				m_accessor.GetCompositionObjectIDsByRefWindowId(objectID, idList);
			}
		}

		/// <summary>
		/// ダイアログプレゼンテーションの参照関係のパレット参照IDからプロパティで利用されているIDリストを取得する
		/// </summary>
		/// <param name="objectID"></param>
		/// <param name="idList"></param>
		public void GetDialogPresentationIDsByRefPaletteId(long objectID, Hashtable idList) {
			// Uses the same pattern for dialog presentations that refer to a palette ID.
			lock(m_accessor) {
				m_accessor.GetDialogPresentationIDsByRefPaletteId(objectID, idList);
			}
		}

		/// <summary>
		/// iD指定で仮想フラグを判定する
		/// </summary>
		/// <param name="objectID"></param>
		/// <returns>true-仮想 </returns>
		public bool IsVirtualAsset(long objectID) {
			// The flag is read while holding the lock and returned after the lock is released.
			bool bRet;

			lock(m_accessor) {
				bRet = m_accessor.GetDbDataObjectIsVirtualByID(objectID);
			}

			return bRet;
		}
		
		/// <summary>
		/// 指定のassetIDの仮想フラグをセットする.
		/// 全てのStatus系のassetに対して対応
		/// </summary>
		/// <param name="id">assetID</param>
		/// <param name="virtualFlag">仮想フラグ</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult SetVirtualFlagByAssetID(long id, bool virtualFlag) {
			// The result starts with code -1, which is not Success. Only a true return from the
			// accessor changes it, so a false return leaves the failure code. Exceptions from the
			// accessor are not caught here and reach the caller.
			AuthAppResult result = new AuthAppResult((AuthAppResultCode)(-1));

			lock(m_accessor) {
				// データベースのフラグをセットする.
				if (m_accessor.SetVirtualFlagByAssetID(id, virtualFlag) == true) {
					result.Code = AuthAppResultCode.Success;
				}
			}

			return result;
		}

		/// <summary>
		/// 上流アセットの検索.
		/// </summary>
		/// <param name="startId">開始ID</param>
		/// <param name="targetType">検索アセットType</param>
		/// <param name="searchedID">検索アセット</param>
		/// <returns>検索結果TRUE-該当アセットあり、FALSE-該当アセットなし</returns>
		public bool SearchUpstreamAssetObjectID(long startId, ObjectType targetType, out long searchedID) {
			// 検知対象
			DbDataObjectType searchType = ConvertToDbDataObjectType(targetType);
			// 戻り値
			bool bRet = false;			
			// When no match is found, searchedID stays -1 and the method returns false.
			searchedID = -1;

			// Walks upward from startId one parent at a time. The loop stops on a type match, on
			// an object whose type resolves to UNKNOWN, or when GetParentID returns false. For
			// example, if startId is a BO object whose parent chain leads to an IG object and
			// targetType converts to IG, the walk climbs until curtype is IG and returns that ID.
			long curId = startId;
			// The loop has no counter. It ends only through one of the three break statements.
			while (true) {
				// 現在のIDからDbDataObjectTypeを取得する。
				DbDataObjectType curtype = GetDbDataObjectTypeFromID(curId);
				// 種別不明に行きついたら抜ける。
				if (curtype == DbDataObjectType.UNKNOWN) {
					break;
				}
				// 検索対象が不明の場合は、PG・IG・テキスト字幕を検索対象とする。
				if (searchType == DbDataObjectType.UNKNOWN) {
					// When targetType converted to UNKNOWN, the first PG, IG or TEXT_SUBTITLE
					// object met on the way up becomes the target. Because searchType then equals
					// curtype, the match succeeds in the same iteration. Objects of any other type
					// leave searchType as UNKNOWN, so the walk keeps climbing.
					if (curtype == DbDataObjectType.PG) {
						searchType = DbDataObjectType.PG;
					} else if (curtype == DbDataObjectType.IG) {
						searchType = DbDataObjectType.IG;
					} else if (curtype == DbDataObjectType.TEXT_SUBTITLE) {
						searchType = DbDataObjectType.TEXT_SUBTITLE;
					}
				}

				// 判定
				if (curtype == searchType) {
					// The found ID is the object where the walk stopped, which can be startId
					// itself when startId already has the wanted type.
					bRet = true;
					searchedID = curId;
					break;
				} else {					
					long parentId;
					// A false return means the current object has no parent. The search ends
					// without a match.
					if (GetParentID(curId, out parentId) == false) {
						// 親なし
						break;
					} else {
						// 親オブジェクトへ移る.
						curId = parentId;
					}
				}
			}
			return bRet;
		}

		/// <summary>
		/// 上流アセットの取得.
		/// </summary>
		/// <param name="curId">ID</param>
		/// <param name="curType">現在のオブジェクト種別</param>
		/// <param name="upstreamType">検索アセットオブジェクト種別</param>
		/// <returns>検索アセット</returns>
		public object SearchUpstreamAssetObject(long curId, ObjectType curType, ObjectType upstreamType) {
			// Returns null when the upstream search finds nothing.
			object dbData = null;
			long searchId;
			if (SearchUpstreamAssetObjectID(curId, upstreamType, out searchId) == true) {
				// upstreamType is converted again here. If it converts to UNKNOWN, DBIFGetAsset
				// works out the real type from searchId, which in that case is the PG, IG or text
				// subtitle object that the search found.
				DbDataObjectType selectDbDataObjectType = ConvertToDbDataObjectType(upstreamType);
				dbData = DBIFGetAsset(searchId, ref selectDbDataObjectType);
			}
			return dbData;
		}

		/// <summary>
		/// 上流BDJ IDの取得.
		/// </summary>
		/// <param name="curId">ID</param>
		/// <param name="curType">現在のオブジェクト種別</param>
		/// <returns>上流のBDJオブジェクト</returns>
		public object SearchUpstreamBDJObject(long curId, ObjectType curType) {
			object dbData = null;
			long searchId;
			// Searches upward for a BDJObject. When there is no match, GetBDJObject is never
			// called and the method returns null.
			if (SearchUpstreamAssetObjectID(curId, ObjectType.BDJObject, out searchId) == true) {
				dbData = GetBDJObject(searchId);
			}

			return dbData;
		}

		/// <summary>
		/// ボタンIDに紐づいているポップアップメニューを取得する。
		/// </summary>
		/// <param name="buttonID"></param>
		/// <returns></returns>
		public DbIgPage GetIgPageByChildButtonID(long buttonID) { 
			DbIgPage dbRet;

			// Looks up the IG page for the child button while holding the lock. Whatever the
			// accessor returns, including null, is passed on unchanged.
			lock(m_accessor) {
				dbRet = m_accessor.GetDbIgPageByChildButtonID(buttonID);
			}

			return dbRet;
		}

		/// <summary>
		/// 上流フレームレートの取得.
		/// </summary>
		/// <param name="curId">ID</param>
		/// <param name="curType">現在のオブジェクト種別</param>
		/// <param name="upstreamType">検索アセットオブジェクト種別</param>
		/// <returns></returns>
		public int GetUpstreamFrameRate(long curId, ObjectType curType, ObjectType upstreamType) {
			// Stays -1 when no upstream match exists or when the matched type has no frame rate.
			int nFrameRate = -1;

			// 上流アセットからフレームレートを取得する。
			long searchId;
			if (SearchUpstreamAssetObjectID(curId, upstreamType, out searchId) == true) {
				// When upstreamType converts to UNKNOWN, DBIFGetFrameRate works out the type from
				// searchId, just as DBIFGetAsset does.
				DbDataObjectType selectDbDataObjectType = ConvertToDbDataObjectType(upstreamType);
				nFrameRate = DBIFGetFrameRate(searchId, ref selectDbDataObjectType);
			}

			return nFrameRate;
		}

		/// <summary>
		/// フレームレート情報を取得する.
		/// </summary>
		/// <param name="objectType">要求データタイプ</param>
		/// <param name="id">要求データID</param>
		/// <returns>フレームレート</returns>
		protected int DBIFGetFrameRate(long id, ref DbDataObjectType objectType) {
			// -1 means that no frame rate was read.
			int nFrameRate = -1;

			DbDataObjectType reqDataType = objectType;

			// 指定のオブジェクトタイプが未知オブジェクトの場合、指定のIDのオブジェクトをIDから割り出す。
			if (objectType == DbDataObjectType.UNKNOWN) {
				reqDataType = GetDbDataObjectTypeFromID(id);
				objectType = reqDataType;
			}

			// グラフィックス系アセットの場合のみフレームレートを取得する。
			switch (reqDataType) {
				case DbDataObjectType.IG:
				case DbDataObjectType.PG:
				case DbDataObjectType.TEXT_SUBTITLE:
					lock(m_accessor) {
						nFrameRate = m_accessor.GetDbGraphicAssetFrameRate(id);
					}
					break;
			}

			return nFrameRate;
		}

		/// <summary>
		/// 素材・コンテンツを取得する.
		/// </summary>
		/// <param name="objectType">要求データタイプ</param>
		/// <param name="id">要求データID</param>
		/// <returns>取得したDB資産オブジェクト</returns>
		protected object DBIFGetAsset(long id, ref DbDataObjectType objectType) {
			// Stays null for an unresolved type or for a type that has no case below.
			object retObj = null;

			DbDataObjectType reqDataType = objectType;

			// 指定のオブジェクトタイプが未知オブジェクトの場合、指定のIDのオブジェクトをIDから割り出す。
			if (objectType == DbDataObjectType.UNKNOWN) {
				// The type resolved from the ID is also written back through the ref parameter for
				// the caller.
				reqDataType = GetDbDataObjectTypeFromID(id);
				objectType = reqDataType;
			}
			// If the type is still UNKNOWN after resolution, the accessor is never called and null
			// is returned.
			if(reqDataType != DbDataObjectType.UNKNOWN) {
				lock(m_accessor) {

					// Maps each listed DbDataObjectType to its own accessor getter while holding
					// the lock. A type that is not listed leaves retObj null.
					switch (reqDataType) {
						case DbDataObjectType.AUDIO:
							retObj = m_accessor.GetDbAudioByID(id);
							break;
						case DbDataObjectType.VIDEO:
							retObj = m_accessor.GetDbVideoByID(id);
							break;
						case DbDataObjectType.PG:
							retObj = m_accessor.GetDbPresentationGraphicsByID(id);
							break;
						case DbDataObjectType.IG:
							retObj = m_accessor.GetDbInteractiveGraphicsByID(id);
							break;
						case DbDataObjectType.TEXT_SUBTITLE:
							retObj = m_accessor.GetDbTextSubtitleByID(id);
							break;
						case DbDataObjectType.STILL_IMAGE:
							retObj = m_accessor.GetDbStillImageByID(id);
							break;
						case DbDataObjectType.FONT:
							retObj = m_accessor.GetDbFontByID(id);
							break;
						case DbDataObjectType.SOUND:
							retObj = m_accessor.GetDbSoundByID(id);
							break;
						case DbDataObjectType.BO:
							retObj = m_accessor.GetDbButtonByID(id);
							break;
						case DbDataObjectType.BOG:
							retObj = m_accessor.GetDbBogByID(id);
							break;
						case DbDataObjectType.IG_EPOCH:
							retObj = m_accessor.GetDbIgEpochByID(id);
							break;
						case DbDataObjectType.PG_EPOCH:
							retObj = m_accessor.GetDbPgEpochByID(id);
							break;
						case DbDataObjectType.IG_PAGE:
							retObj = m_accessor.GetDbIgPageByID(id);
							break;
						case DbDataObjectType.PG_PAGE:
							retObj = m_accessor.GetDbPgPageByID(id);
							break;
						case DbDataObjectType.IG_DISPLAY_SET:
							retObj = m_accessor.GetDbIgDisplaySetByID(id);
							break;
						case DbDataObjectType.PG_DISPLAY_SET:
							retObj = m_accessor.GetDbPgDisplaySetByID(id);
							break;
						case DbDataObjectType.EFFECT:
							retObj = m_accessor.GetDbEffectByID(id);
							break;
						case DbDataObjectType.IGPG_PALETTE:
							retObj = m_accessor.GetDbIgPgPaletteByID(id);
							break;
						case DbDataObjectType.TEXTST_PALETTE:
							retObj = m_accessor.GetDbTextStPaletteByID(id);
							break;
						case DbDataObjectType.COMPOSITION_OBJECT:
							retObj = m_accessor.GetDbCompositionByID(id);
							break;
						case DbDataObjectType.EFFECT_SEQUENCE:
							retObj = m_accessor.GetDbEffectSequenceByID(id);
							break;
						case DbDataObjectType.DIALOG_PRESENTATION:
							retObj = m_accessor.GetDbDialogPresentationByID(id);
							break;
						case DbDataObjectType.DIALOG_REGION:
							retObj = m_accessor.GetDbDialogRegionByID(id);
							break;
						case DbDataObjectType.DIALOG_STYLE:
							retObj = m_accessor.GetDbDialogStyleByID(id);
							break;
						case DbDataObjectType.REGION_STYLE:
							retObj = m_accessor.GetDbRegionStyleByID(id);
							break;
						case DbDataObjectType.REGION_SUBTITLE:
							retObj = m_accessor.GetDbRegionSubtitleByID(id);
							break;
						case DbDataObjectType.USER_CONTROL_STYLE:
							retObj = m_accessor.GetDbUserControlStyleByID(id);
							break;
						case DbDataObjectType.WINDOW:
							retObj = m_accessor.GetDbWindowByID(id);
							break;
						case DbDataObjectType.UO_MASK_TABLE:
							retObj = m_accessor.GetDbUoMaskTableByID(id);
							break;
						case DbDataObjectType.CMD_LIST:
							retObj = m_accessor.GetCmdListByID(id);
							break;
						case DbDataObjectType.FOLDER:
							retObj = m_accessor.GetDbFolderByID(id);
							break;
						case DbDataObjectType.JAR:
							retObj = m_accessor.GetDbJarByID(id);
							break;
						default:
							break;
					}

				}
			}
			return retObj;
		}

		/// <summary>
		/// 資産情報を削除する
		/// </summary>
		/// <param name="assetId">資産ID</param>
		/// <param name="objectType">ObjectType</param>
		/// <returns>AuthAppResult</returns>

		public AuthAppResult RemoveAsset(long assetId, ObjectType objectType) {
			// The result stays at code -1 unless the flag below survives the switch and the try
			// block.
			AuthAppResult result = new AuthAppResult((AuthAppResultCode)(-1));
			bool isCheckResult = true;

			try {
				lock(m_accessor) {
					// Dispatches on ObjectType, not DbDataObjectType. The removal call is chosen
					// directly from the caller's enum, and the type is not resolved from the ID.
					switch (objectType) {
						case ObjectType.Audio:
							m_accessor.RemoveDbAudioByID(assetId);
							break;
						case ObjectType.Video:
							// For video, the asset row is removed and then back-color references
							// to that ID are cleared. Both steps run under one lock, so no other
							// accessor call from this class can run between them.
							m_accessor.RemoveDbVideoByID(assetId);
							// バックカラー情報のビデオ参照をクリアする
							m_accessor.ClearBackColorInfoVideoRefs(assetId);
							break;
						case ObjectType.PG:
							m_accessor.RemoveDbPresentationGraphicsByID(assetId);
							break;
						case ObjectType.IG:
							m_accessor.RemoveDbInteractiveGraphicsByID(assetId);
							break;
						case ObjectType.TextST:
							m_accessor.RemoveDbTextSubtitleByID(assetId);
							break;
						// Still images follow the same two-step pattern as video: the removal is
						// followed by clearing back-color references to the same ID.
						case ObjectType.StillImage:
							m_accessor.RemoveDbStillImageByID(assetId);
							// バックカラー情報のスチルイメージ参照をクリアする
							m_accessor.ClearBackColorInfoStillImageRefs(assetId);
							break;
						case ObjectType.Sound:
							m_accessor.RemoveDbSoundByID(assetId);
							break;
						case ObjectType.Font:
							m_accessor.RemoveDbFontByID(assetId);
							break;
						case ObjectType.IGEpoch:
							m_accessor.RemoveDbIgEpochByID(assetId);
							break;
						case ObjectType.PGEpoch:
							m_accessor.RemoveDbPgEpochByID(assetId);
							break;
						case ObjectType.IGDisplaySet:
							m_accessor.RemoveDbIgDisplaySetByID(assetId);
							break;
						case ObjectType.PGDisplaySet:
							m_accessor.RemoveDbPgDisplaySetByID(assetId);
							break;
						case ObjectType.IGPage:
							m_accessor.RemoveDbIgPageByID(assetId);
							break;
						case ObjectType.PGPage:
							m_accessor.RemoveDbPgPageByID(assetId);
							break;
						case ObjectType.IGEffectSequence:
							m_accessor.RemoveDbEffectSequenceByID(assetId);
							break;
						case ObjectType.IGEffect:
							m_accessor.RemoveDbEffectByID(assetId);
							break;
						case ObjectType.IGButtonOverlapGroup:
							m_accessor.RemoveDbBogByID(assetId);
							break;
						case ObjectType.IGButton:
							m_accessor.RemoveDbButtonByID(assetId);
							break;
						case ObjectType.IGPGCompositionObject:
							m_accessor.RemoveDbCompositionByID(assetId);
							break;
						case ObjectType.IGPGPalette:
							m_accessor.RemoveDbIgPgPaletteByID(assetId);
							break;
						case ObjectType.TextSTDialogPresentation:
							m_accessor.RemoveDbDialogPresentationByID(assetId);
							break;
						case ObjectType.TextSTDialogRegion:
							m_accessor.RemoveDbDialogRegionByID(assetId);
							break;
						case ObjectType.TextSTDialogStyle:
							m_accessor.RemoveDbDialogStyleByID(assetId);
							break;
						case ObjectType.TextSTPalette:
							m_accessor.RemoveDbTextStPaletteByID(assetId);
							break;
						case ObjectType.TextSTRegionStyle:
							m_accessor.RemoveDbRegionStyleByID(assetId);
							break;
						case ObjectType.TextSTRegionSubtitle:
							m_accessor.RemoveDbRegionSubtitleByID(assetId);
							break;
						case ObjectType.TextSTUserControlStyle:
							m_accessor.RemoveDbUserControlStyleByID(assetId);
							break;
						case ObjectType.IGPGWindow:
							m_accessor.RemoveDbWindowByID(assetId);
							break;
						case ObjectType.UOMaskTable:
							m_accessor.RemoveDbUoMaskTableByID(assetId);
							break;
						case ObjectType.NaviCmdList:
							m_accessor.RemoveCmdListByID(assetId);
							break;
						case ObjectType.Jar:
							m_accessor.RemoveDbJarByID(assetId);
							break;
						default:
							// This, or an exception from the accessor, keeps the result from becoming
							// OK. The outcome of the accessor call itself is not checked.
							isCheckResult = false;
							break;
					}
				}//end of Lock
			} catch {
				// Any exception from the accessor is swallowed and reported only as the -1 code.
				// The exception details are not kept.
				isCheckResult = false;
			}
			// The OK code depends on whether objectType was one of the listed cases and the removal did not throw.
			if (isCheckResult)
				result.Code = AuthAppResultCode.Success;
			return result;
		}

		/// <summary>
		/// 資産情報を取得する
		/// </summary>
		/// <param name="assetId">資産ID</param>
		/// <param name="objectType">要求データタイプ</param>
		/// <returns>取得したDB資産オブジェクト</returns>
		public object GetAsset(long assetId, ObjectType objectType) {
			// If objectType converts to UNKNOWN, DBIFGetAsset resolves the type from assetId, so
			// the asset can still be found by ID alone.
			DbDataObjectType dbType = ConvertToDbDataObjectType(objectType);

			return DBIFGetAsset(assetId, ref dbType);
		}

		/// <summary>
		/// 資産情報を登録する
		/// </summary>
		/// <param name="dbAsset">DB資産オブジェクト</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult SetAsset(object dbAsset){
			// The registration call is chosen by the object's own reported type, not by any
			// argument.
			return DBIFSetAsset(dbAsset);
		}

		/// <summary>
		/// 素材・コンテンツを登録する.
		/// </summary>
		/// <param name="dbAsset">評価オブジェクト</param>
		/// <returns>評価(AuthAppResult)</returns>
		protected AuthAppResult DBIFSetAsset(object dbAsset) {
			// The result stays at code -1 for an UNKNOWN type or for a type that has no case
			// below.
			AuthAppResult result = new AuthAppResult((AuthAppResultCode)(-1));

			// dbAsset must be a DbDataObjectBase. Any other type throws InvalidCastException, and
			// null throws when GetDataObjectType is called. Nothing here catches these exceptions.
			DbDataObjectBase dbDataObject = (DbDataObjectBase)dbAsset;
			// Dispatch depends on the type the object reports about itself. If that type disagrees
			// with the object's class, the concrete cast in the matching case throws
			// InvalidCastException.
			DbDataObjectType selectDbDataObjectType = (DbDataObjectType)dbDataObject.GetDataObjectType();

			if(selectDbDataObjectType != DbDataObjectType.UNKNOWN) {
				// Some Set methods receive dbAsset uncast and others receive a cast to the
				// concrete class. The chosen Set method's result is returned unchanged.
				switch(selectDbDataObjectType) {
					case DbDataObjectType.AUDIO:
						result = SetAudio(dbAsset);
						break;

					case DbDataObjectType.VIDEO:
						result = SetVideo(dbAsset);
						break;
					case DbDataObjectType.PG:
						result = SetPg((DbPresentationGraphics)dbAsset);
						break;
					case DbDataObjectType.IG:
						result = SetIg((DbInteractiveGraphics)dbAsset);
						break;
					case DbDataObjectType.TEXT_SUBTITLE:
						result = SetTextSubtitle(dbAsset);
						break;
					case DbDataObjectType.STILL_IMAGE:
						result = SetStillImage(dbAsset);
						break;
					case DbDataObjectType.FONT:
						result = SetFont(dbAsset);
						break;
					case DbDataObjectType.SOUND:
						result = SetSound(dbAsset);
						break;
					case DbDataObjectType.BO:
						result = SetButton((DbButton)dbAsset);
						break;
					case DbDataObjectType.BOG:
						result = SetBog((DbBog)dbAsset);
						break;
					case DbDataObjectType.IG_EPOCH:
						result = SetIgEpoch((DbIgEpoch)dbAsset);
						break;
					case DbDataObjectType.PG_EPOCH:
						result = SetPgEpoch((DbPgEpoch)dbAsset);
						break;
					case DbDataObjectType.IG_PAGE:
						result = SetIgPage((DbIgPage)dbAsset);
						break;
					case DbDataObjectType.PG_PAGE:
						result = SetPgPage((DbPgPage)dbAsset);
						break;
					case DbDataObjectType.IG_DISPLAY_SET:
						result = SetIgDisplaySet((DbIgDisplaySet)dbAsset);
						break;
					case DbDataObjectType.PG_DISPLAY_SET:
						result = SetPgDisplaySet((DbPgDisplaySet)dbAsset);
						break;
					case DbDataObjectType.EFFECT:
						result = SetEffect((DbEffect)dbAsset);
						break;
					case DbDataObjectType.IGPG_PALETTE:
						result = SetIgPgPalette((DbIgPgPalette)dbAsset);
						break;
					case DbDataObjectType.TEXTST_PALETTE:
						result = SetTextStPalette(dbAsset);
						break;
					case DbDataObjectType.COMPOSITION_OBJECT:
						result = SetComposition((DbComposition)dbAsset);
						break;
					case DbDataObjectType.EFFECT_SEQUENCE:
						result = SetEffectSequence((DbEffectSequence)dbAsset);
						break;
					case DbDataObjectType.DIALOG_PRESENTATION:
						result = SetDialogPresentation(dbAsset);
						break;
					case DbDataObjectType.DIALOG_REGION:
						result = SetDialogRegion(dbAsset);
						break;
					case DbDataObjectType.DIALOG_STYLE:
						result = SetDialogStyle(dbAsset);
						break;
					case DbDataObjectType.REGION_STYLE:
						result = SetRegionStyle(dbAsset);
						break;
					case DbDataObjectType.REGION_SUBTITLE:
						result = SetRegionSubtitle(dbAsset);
						break;
					case DbDataObjectType.USER_CONTROL_STYLE:
						result = SetUserControlStyle(dbAsset);
						break;
					case DbDataObjectType.WINDOW:
						result = SetWindow((DbWindow)dbAsset);
						break;
					case DbDataObjectType.UO_MASK_TABLE:
						result = SetUoMaskTable(dbAsset);
						break;
					case DbDataObjectType.CMD_LIST:
						result = SetNaviCmdList(dbAsset);
						break;
					case DbDataObjectType.FOLDER:
						result = SetFolder((DbFolder)dbAsset);
						break;
					case DbDataObjectType.JAR:
						result = SetJar((DbJar)dbAsset);
						break;
					default:
						break;
				}
			}

			return result;
		}
		#endregion

		#region プレイリスト
		/// <summary>
		/// 指定のプレイリストを取得する
		/// </summary>
		/// <param name="playListId">プレイリストID</param>
		/// <returns>取得したDBプレイリスト</returns>
		public DbPlayList GetPlayList(long playListId) {
			DbPlayList dbPlayList;

			// Returns whatever the accessor produces for the ID, with no extra check.
			lock(m_accessor) {
				dbPlayList = m_accessor.GetDbPlayListByID(playListId);
			}

			return dbPlayList;
		}

		/// <summary>
		/// BDプレイリストIDを指定して、対応するプレイリストを取得する
		/// </summary>
		/// <param name="bdid">BDプレイリストID</param>
		/// <returns>取得したDBプレイリスト</returns>
		public DbPlayList GetPlayListByBDID(int bdid) {

			long id;
			DbPlayList dbPlayList;
			
			lock(m_accessor) {
				// The BD ID is mapped to an internal ID through UniqueIDType.PlayListBDID, and the
				// playlist is then fetched by that ID. Both steps share one lock, so another
				// accessor call from this class cannot change the mapping between them.
				id = m_accessor.ConvertUniqueIDToID(bdid, UniqueIDType.PlayListBDID);
				dbPlayList = m_accessor.GetDbPlayListByID(id);
			}

			return dbPlayList;
		}

		/// <summary>
		/// 指定のプレイアイテムを取得する
		/// </summary>
		/// <param name="playItemId">プレイアイテムID</param>
		/// <returns>取得したDBプレイアイテム</returns>
		public DbPlayItem GetPlayItem(long playItemId) {
			DbPlayItem dbPlayItem;
		
			lock(m_accessor) {
				dbPlayItem = m_accessor.GetDbPlayItemByID(playItemId);
			}

			return dbPlayItem;
		}

		/// <summary>
		/// 指定のプレイリストを削除する
		/// </summary>
		/// <param name="id">プレイリストID</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult RemovePlayList(long id) {
			// The result starts at -1 and becomes Success only if the removal does not throw.
			AuthAppResult result = new AuthAppResult((AuthAppResultCode)(-1));

			try { 
				lock(m_accessor) {
					// データベースのアクセサにプレイリストの削除をリクエスト
					m_accessor.RemoveDbPlayListByID(id);
				}

				// This line is reached only when the removal did not throw. Any exception jumps to
				// the empty catch and leaves the -1 code.
				result.Code = AuthAppResultCode.Success;
			} catch { }

			return result;
		}

		/// <summary>
		/// 指定のプレイアイテムを削除する
		/// </summary>
		/// <param name="id">プレイアイテムID</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult RemovePlayItem(long id) {
			AuthAppResult result = new AuthAppResult((AuthAppResultCode)(-1));

			// Follows the same pattern as RemovePlayList: Success is set only when the removal
			// does not throw, and exceptions are swallowed.
			try { 
			lock(m_accessor) {
				// データベースのアクセサにプレイアイテムの削除をリクエスト
				m_accessor.RemoveDbPlayItemByID(id);
			}

			result.Code = AuthAppResultCode.Success;
			} catch { }

			return result;
		}

		/// <summary>
		/// プレイリストを登録する
		/// </summary>
		/// <param name="dbPlayList">DBプレイリスト</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult SetPlayList(DbPlayList dbPlayList) {
			// Success requires both a true return from the accessor and no exception. A false
			// return and a thrown exception both end up as code -1.
			AuthAppResult result = new AuthAppResult((AuthAppResultCode)(-1));

			try { 
				lock(m_accessor) {
					// データベースのアクセサにプレイリストの登録をリクエスト
					if(m_accessor.SetDbPlayList(dbPlayList)) {
						result.Code = AuthAppResultCode.Success;
					}
				}
			}catch { }
			return result;
		}

		/// <summary>
		/// プレイアイテムを登録する
		/// </summary>
		/// <param name="dbPlayItem">DBプレイアイテム</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult SetPlayItem(DbPlayItem dbPlayItem) {
			// Follows the same rule as SetPlayList: a true return with no exception gives Success,
			// and anything else leaves -1.
			AuthAppResult result = new AuthAppResult((AuthAppResultCode)(-1));

			try { 
				lock(m_accessor) {
					// データベースのアクセサにプレイアイテムの登録をリクエスト
					if(m_accessor.SetDbPlayItem(dbPlayItem)) {
						result.Code = AuthAppResultCode.Success;
					}
				}
			}catch { }
			return result;
		}
		/// <summary>
		/// プレイリストテーブルに存在するプレイリストの数を取得する
		/// </summary>
		/// <returns>プレイリストの数</returns>
		public int GetNumberOfPlayLists(){
			// Reads a count for the whole table while holding the lock. Nothing is filtered at
			// this level.
			int playLists;

			lock(m_accessor) {
				playLists = m_accessor.GetNumberOfPlayLists();
			}

			return playLists;
		}

		/// <summary>
		/// プレイアイテムテーブルに存在するプレイアイテムの数を取得する
		/// </summary>
		/// <returns>プレイアイテムの数</returns>
		public int GetNumberOfPlayItems(){
			int playItems;

			lock(m_accessor) {
				playItems = m_accessor.GetNumberOfPlayItems();
			}

			return playItems;
		}

		/// <summary>
		/// サブパステーブルに存在するサブパスの数を取得する
		/// </summary>
		/// <returns>サブパスの数</returns>
		public int GetNumberOfSubPaths(){
			// Follows the same pattern as the other table counts above, here for sub paths.
			int numberOfSubPaths;

			lock(m_accessor) {
				numberOfSubPaths = m_accessor.GetNumberOfSubPaths();
			}

			return numberOfSubPaths;
		}

		/// <summary>
		/// プレイリストマークテーブルに存在するプレイリストマークの数を取得する
		/// </summary>
		/// <returns>プレイリストマークの数</returns>
		public int GetNumberOfPlMarks() {
			int plMarks;

			lock(m_accessor) {
				plMarks = m_accessor.GetNumberOfPlMarks();
			}

			return plMarks;
		}

		/// <summary>
		/// 指定プレイリストのプレイアイテム数を返す
		/// </summary>
		/// <returns>そのプレイリストのプレイアイテムの数</returns>
		public int GetNumberOfPlayItems(long playListId) {
			// This overload counts only the play items of the given playlist, not every play item
			// in the table.
			int nRet;

			lock(m_accessor) {
				nRet = m_accessor.GetNumberOfPlayItems(playListId);
			}
			
			return nRet;
		}
		#endregion

	}
}
