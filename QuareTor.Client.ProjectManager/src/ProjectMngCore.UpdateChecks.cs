/*
 * Works out what must be refreshed after an object is edited. GetDstUpdateObject maps an edited
 * object to the tree node that represents it, looking up owners through the shared access field.
 * IsObjectUpdate and IsVirtualFlagUpdate compare a new and an old copy of the same object field by
 * field, and both call IsUpdateBackColorInfo for types that carry background information.
 * SetVirtualFlagByAssetID and UpdateRelationalObject write through access only while
 * EnableUpdateDB is true, and report the outcome as an AuthAppResult.
 */
using System;
using QuareTor.Common;
using QuareTor.Database;
using Commonlib = QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Environment;
using QuareTor.Library;
using AssetObject = QuareTor.Objects.Asset;
using BDObject = QuareTor.Objects.BD;

using QuareTor.Client;

namespace QuareTor.Client.ProjectManager
{
	public partial class ProjectMngCore
	{
		/// <summary>
		/// Maps an edited object to the tree node that has to be refreshed, returning its ID and
		/// type through dstId and dstType. Types shown in the tree, and the layout assets, map to
		/// themselves. Child definitions resolve to the asset that owns them. Returns false,
		/// leaving dstId and dstType as the caller passed them, when the type is not listed or no
		/// owner is found.
		/// </summary>
		public bool GetDstUpdateObject(long objectId, ObjectType objectType, ref long dstId, ref ObjectType dstType)
		{
			// Starts as false, and each case sets it to true only after it has set dstId and
			// dstType. A type with no case skips the switch and returns false.
			bool blResult = false;
			// Shared by the NaviCmdList and UOMaskTable branches, which both fall back to
			// searching for an IG owner.
			long small_cImageID;

			switch(objectType)
			{
				//以下のオブジェクト種別の場合は、引数の外部変数dstIdに引数のobjectIdをセットして、
				//引数の外部変数dstTypeに引数のobjectTypeをセットして、戻り値にtrueをセットして、処理を終了する。
				case ObjectType.Folder:
				case ObjectType.Audio:
				case ObjectType.PG:
				case ObjectType.IG:
				case ObjectType.TextST:
				case ObjectType.PlayItem:
				case ObjectType.PlayList:
				case ObjectType.MovieObject:
				case ObjectType.ClipInfo:
				case ObjectType.BDJObject:
				case ObjectType.Jar:
				case ObjectType.Title:
				case ObjectType.FirstPlayback:
				case ObjectType.TopMenu:
				case ObjectType.LayoutVolue:
				case ObjectType.LayoutLayer:
				case ObjectType.LayoutFileEntryList:
				case ObjectType.VirtualPackage:
				case ObjectType.InterleaveGrouping:
					// These types are their own refresh target, so no database lookup is made and
					// the call always succeeds.
					dstId = objectId;
					dstType = objectType;
					blResult = true;
					break;
				//オブジェクト種別が「ナビゲーションコマンドリスト」の場合
				case ObjectType.NaviCmdList:
				{
					//引数のobjectIdを使用して、Accessクラスのメソッドを使って、ナビゲーションコマンドリスト情報テーブルインスタンスの取得を行い、
					//ローカル変数dbCmdListインスタンスにセットする。
					CmdList dbCmdList = (CmdList)access.GetNaviCmdList(objectId);
					// A null record or a false parent flag leaves the result false with dstId
					// untouched. Once the flag is true, dstId is overwritten with the parent ID
					// before any owner is confirmed. If neither the movie lookup nor the IG search
					// then succeeds, the method returns false while dstId holds that parent ID.
					if(dbCmdList != null)
					{
						//ナビゲーションコマンドリスト情報テーブルインスタンスの親オブジェクトフラグがTRUEの場合は、
						if(dbCmdList.IsParentObjectIdFlg() == true)
						{
							//dbCmdListから親オブジェクトIDを取得して、引数の外部変数dstIdにセットする。
							dstId = dbCmdList.GetParentObjectId();
							//引数のdstIdを使用して、Accessクラスのメソッドを使って、ムービーテーブルインスタンスの取得を行い、
							//戻り値がNULLでない場合は、
							if(access.GetMovieObject(dstId) != null)
							{
								//引数の外部変数dstTypeにMOVIEを、戻り値にTRUEをセットして、処理を終了する。
								dstType = ObjectType.MovieObject;
								blResult = true;
							}
							else //取得した結果がNULLであった場合
							{
								//引数のdstIdを使用して、Accessクラスのメソッドを使って、定義ファイルの上流素材IDの探索を行う。
								if(access.SearchUpstreamAssetObjectID(dstId, ObjectType.IG, out small_cImageID))
								{
									//外部変数dstId、外部変数dstTypeにそれぞれ小画像ID、IGを入力して、
									//関数の戻り値にTRUE を入力して処理を終了する。
									dstId = small_cImageID;
									// Reached only when the parent ID names no movie object. The
									// search starts from the parent ID, not from objectId. For
									// example, parent 42 whose IG owner is 7 ends with dstId 7 and
									// dstType IG.
									dstType = ObjectType.IG;
									blResult = true;
								}
							}
						}
					}
				}
				// This break sits outside the braced block and ends the NaviCmdList case.
				break;

				//オブジェクト種別が「マスク関数リスト」の場合
				case ObjectType.UOMaskTable:
				{
					//引数のobjectIdを使用して、Accessクラスのメソッドを使って、プレイアイテムのマスク関数リスト情報テーブルインスタンスの取得を行い、
					//ローカル変数dbUoMaskTableインスタンスにセットする。
					DbUoMaskTable dbUoMaskTable = (DbUoMaskTable)access.GetUoMaskTable(objectId);
					//戻り値がNULLでない場合は、
					if(dbUoMaskTable != null)
					{
						//プレイアイテムのマスク関数リスト情報テーブルインスタンスの親オブジェクトフラグがTRUEの場合は、
						if(dbUoMaskTable.IsParentObjectIdFlg() == true)
						{
							//dbUoMaskTableから親オブジェクトIDを取得して、引数の外部変数dstIdにセットする。
							dstId = dbUoMaskTable.GetParentObjectId();
							//引数のdstIdを使用して、Accessクラスのメソッドを使って、プレイリストテーブルインスタンスの取得を行い、
							//ローカル変数dbPLインスタンスにセットする。
							object dbPL = access.GetPlayList(dstId);
							//戻り値がNULLでない場合は、
							if(dbPL != null)
							{
								//引数の外部変数dstTypeにPLを、戻り値にTRUEをセットして、処理を終了する。
								dstType = ObjectType.PlayList;
								// Lookups run in a fixed order: play list first, then play item,
								// then an IG owner. The first lookup that finds a record decides
								// dstType. In the first two cases dstId stays the parent ID.
								blResult = true;
							}
							else //取得した結果がNULLであった場合
							{
								//引数のdstIdを使用して、Accessクラスのメソッドを使って、プレイアイテムテーブルインスタンスの取得を行い、
								//ローカル変数dbPIインスタンスにセットする。
								object dbPI = access.GetPlayItem(dstId);
								//戻り値がNULLでない場合は、
								if(dbPI != null)
								{
									//引数の外部変数dstTypeにPIを、戻り値にTRUEをセットして、処理を終了する。
									dstType = ObjectType.PlayItem;
									blResult = true;
								}
								else //取得した結果がNULLであった場合
								{
									//引数のdstIdを使用して、Accessクラスのメソッドを使って、定義ファイルの上流素材IDの探索を行う。
									if(access.SearchUpstreamAssetObjectID(dstId, ObjectType.IG, out small_cImageID))
									{
										//外部変数dstId、外部変数dstTypeにそれぞれ小画像ID、IGを入力して、
										//関数の戻り値にTRUE を入力して処理を終了する。
										dstId = small_cImageID;
										dstType = ObjectType.IG;
										// Here the parent ID is replaced by the owning IG asset's
										// ID. For example, a parent 42 that is neither a play list
										// nor a play item, with IG owner 9, ends with dstId 9.
										blResult = true;
									}
								}
							}
						}
					}
				}
				break;

				//オブジェクト種別が[インタラクティブグラフィックス文書]、[ページ]、[エフェクトシーケンス]、[フレーム]、[見栄え定義]、[ボタンエフェクト]、[オブジェクト]の場合
				case ObjectType.IGEpoch:
				case ObjectType.IGPage:
				case ObjectType.IGEffect:
				{
					//定義ファイルの上流素材IDの探索を行い、見つかった素材IDを外部変数dstIdに格納し、外部変数dstTypeにIGを格納し、戻り値にTRUEを格納して、処理を終了する。
					long small_igImageID;
					// The search starts from objectId itself, because these records hang directly
					// under an IG asset. When nothing is found, dstId and dstType keep the
					// caller's values.
					if(access.SearchUpstreamAssetObjectID(objectId, ObjectType.IG, out small_igImageID))
					{
						dstId = small_igImageID;
						dstType = ObjectType.IG;
						blResult = true;
					}
				}
				break;

				//オブジェクト種別が[プレゼンテーショングラフィックス文書]、[ディスプレイセット]、[コンポジション]の場合
				case ObjectType.PGEpoch:
				case ObjectType.PGDisplaySet:
				case ObjectType.PGPage:
				{
					//定義ファイルの上流素材IDの探索を行い、見つかった素材IDを外部変数dstIdに格納し、外部変数dstTypeにPGを格納し、戻り値にTRUEを格納して、処理を終了する。
					long small_pgImageID;
					// Same pattern as the IG case, but the owner is searched for as a PG asset.
					if(access.SearchUpstreamAssetObjectID(objectId, ObjectType.PG, out small_pgImageID))
					{
						dstId = small_pgImageID;
						dstType = ObjectType.PG;
						blResult = true;
					}
				}
				break;

				//オブジェクト種別がテキスト字幕素材の配下の定義の場合
				case ObjectType.TextSTDialogStyle:
				case ObjectType.TextSTRegionStyle:
				case ObjectType.TextSTUserControlStyle:
				case ObjectType.TextSTDialogPresentation:
				case ObjectType.TextSTDialogRegion:
				case ObjectType.TextSTRegionSubtitle:
				{
					//定義ファイルの上流素材IDの探索を行い、見つかった素材IDを外部変数dstIdに格納し、外部変数dstTypeにテキスト字幕素材を格納し、戻り値にTRUEを格納して、処理を終了する。
					long small_krImageID;
					// Text subtitle definitions resolve to the owning TextST asset in the same
					// way.
					if(access.SearchUpstreamAssetObjectID(objectId, ObjectType.TextST, out small_krImageID))
					{
						dstId = small_krImageID;
						dstType = ObjectType.TextST;
						blResult = true;
					}
				}
				break;

				//オブジェクト種別がIGとPGで共用される定義の場合
				case ObjectType.IGPGPalette:
				case ObjectType.IGPGObject:
				case ObjectType.IGPGWindow:
				{
					//定義ファイルの上流素材IDの探索をIG、PGの順に行い、見つかった素材IDを外部変数dstIdに格納し、見つかった素材の種別を外部変数dstTypeに格納し、戻り値にTRUEを格納して、処理を終了する。
					long small_sharedImageID;
					// IG is tried first, and the PG search runs only when the IG search fails. A
					// definition reachable from both kinds of asset therefore resolves to its IG
					// owner.
					if(access.SearchUpstreamAssetObjectID(objectId, ObjectType.IG, out small_sharedImageID))
					{
						dstId = small_sharedImageID;
						dstType = ObjectType.IG;
						blResult = true;
					}
					else if(access.SearchUpstreamAssetObjectID(objectId, ObjectType.PG, out small_sharedImageID))
					{
						dstId = small_sharedImageID;
						dstType = ObjectType.PG;
						blResult = true;
					}
				}
				break;

				//オブジェクト種別が[アドオンリソース]、[ファイルパス情報]、[ファイル実体情報]の場合
				case ObjectType.BDJApplication:
				case ObjectType.BDJApplicationName:
				case ObjectType.BDJProfile:
				{
					//定義ファイルの上流素材IDの探索を行い、見つかったIDを外部変数dstIdに格納し、外部変数dstTypeにBD-Jを格納し、戻り値にTRUEを格納して、処理を終了する。
					long small_bdjObjectID;
					// BD-J application, application name and profile records resolve to the BD-J
					// object that contains them, not to an asset.
					if(access.SearchUpstreamAssetObjectID(objectId, ObjectType.BDJObject, out small_bdjObjectID))
					{
						dstId = small_bdjObjectID;
						dstType = ObjectType.BDJObject;
						blResult = true;
					}
				}
				break;
				
			}

			// False here means the caller has no node to refresh for this object.
			return blResult;
		}

        // 上流の素材情報リストを検索するかどうか判断する。（背景にて使用している場合）
        //・指定されたオブジェクトの背景情報にて、データが入っているかを判断する。引数の背景情報が無い場合は、trueを返す。
        //・判定のある、引数に指定されたオブジェクトの背景情報との比較を行い、異なる場合は、trueを返す。
        //・背景情報に使われている画像、動画素材情報が変更されている場合は、trueを返す。
        public bool IsUpdateBackColorInfo(AssetObject.BackColorInfo newBk, AssetObject.BackColorInfo oldBk)
        {
            // 背景情報にて、データが入っているかを判断する。
            if ((newBk != null && oldBk == null) || (newBk == null && oldBk != null))
            {
                // Exactly one side being null counts as a change. Both sides null counts as no
                // change.
                return true;
            }
            // When both are null there is nothing to compare, so the result is no change. Past
            // this point both objects are non-null, which the member accesses below rely on.
            if (newBk == null && oldBk == null)
            {
                return false;
            }

            // <背景色> 指定されたオブジェクトの背景情報との比較を行い、異なる場合は、trueを返す。
            if (newBk != null && oldBk != null)
            {
                // A difference in any of the four colour components, in ImageType or in SetPTS is
                // reported as a change.
                if (newBk.BackColor.Y != oldBk.BackColor.Y ||
                    newBk.BackColor.Cr != oldBk.BackColor.Cr ||
                    newBk.BackColor.Cb != oldBk.BackColor.Cb ||
                    newBk.BackColor.T != oldBk.BackColor.T ||
                    newBk.ImageType != oldBk.ImageType ||
                    newBk.SetPTS != oldBk.SetPTS)
                {
                    return true;
                }
            }

            // 背景情報に使われている画像素材情報が変更されていると、IDが異なるので、trueを返す。
            // 背景情報にて、画像素材情報のデータが入っているかを判断する。
            if ((null != newBk.StillImageRef && null == oldBk.StillImageRef) || (null == newBk.StillImageRef && null != oldBk.StillImageRef))
            {
                // Exactly one side having a still image reference counts as a change.
                return true;
            }
            // 背景情報に使われている画像素材情報のIDが変更している場合は、trueを返す。
            else if (null != newBk.StillImageRef && null != oldBk.StillImageRef && newBk.StillImageRef.ID != oldBk.StillImageRef.ID)
            {
                // When both sides have a still image, they are compared by ID only, so a replaced
                // image with a new ID counts as a change.
                return true;
            }

            // 背景情報に使われている動画素材情報が変更されていると、IDが異なるので、trueを返す。
            // 背景情報にて、動画素材情報のデータが入っているかを判断する。
            if ((null != newBk.VideoRef && null == oldBk.VideoRef) || (null == newBk.VideoRef && null != oldBk.VideoRef))
            {
                // The video reference is checked the same way as the still image: presence first,
                // then ID.
                return true;
            }
            // 背景情報に使われている動画素材情報のIDが変更している場合は、trueを返す。
            else if (null != newBk.VideoRef && null != oldBk.VideoRef && newBk.VideoRef.ID != oldBk.VideoRef.ID)
            {
                return true;
            }

            // Only reached when colour, image type, PTS and both references all match.
            return false;
        }

		//指定されたオブジェクトの更新（編集）を行った際に、左側ビューのツリーにて表示されている
		//オブジェクトを更新するかどうか判断する。
		public bool IsObjectUpdate(object newObj, object oldObj)
		{
			// Starts as true, so any type with no case below returns true without comparison.
			bool update = true;

			// A missing copy on either side gives true without any comparison.
			if(newObj == null || oldObj == null)
			{
				return true;
			}

			// Both arguments must implement IAssetObject. These casts run before the try, so a
			// failure here reaches the caller instead of giving true.
			Commonlib.Interface.IAssetObject newAssetObject = (Commonlib.Interface.IAssetObject)newObj;
			Commonlib.Interface.IAssetObject oldAssetObject = (Commonlib.Interface.IAssetObject)oldObj;
			try
			{
				// The switch uses the new object's type, and the old object is cast to the same
				// concrete type. If the old object is of another type the cast throws, and the
				// catch returns true.
				switch(newAssetObject.ObjectType)
				{
					case Commonlib.ObjectType.Folder:
					case Commonlib.ObjectType.PlayList:
						if( ( newAssetObject.Name != oldAssetObject.Name ) ||
							( newAssetObject.ParentFolderID != oldAssetObject.ParentFolderID ) )
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.Audio:
						AssetObject.AudioAsset newAudio = (AssetObject.AudioAsset)newObj;
						AssetObject.AudioAsset oldAudio = (AssetObject.AudioAsset)oldObj;
						// For example, two audio assets with the same name and folder but
						// different language codes give false.
						if(( newAudio.Name != oldAudio.Name ) ||
							( newAudio.ParentFolderID != oldAudio.ParentFolderID ) ||
							( newAudio.LanguageCode != oldAudio.LanguageCode ))
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.PG:
						AssetObject.PGAsset newPG = (AssetObject.PGAsset)newObj;
						AssetObject.PGAsset oldPG = (AssetObject.PGAsset)oldObj;
						// Besides name, folder and language, a change in background information
						// alone is enough to give false.
						if(( newPG.Name != oldPG.Name ) ||
							( newPG.ParentFolderID != oldPG.ParentFolderID ) ||
							( newPG.LanguageCode != oldPG.LanguageCode ) ||
							//指定されたオブジェクトの背景情報との比較を行い、異なる場合は、falseを返す。
							( IsUpdateBackColorInfo(newPG.BackColorInfo, oldPG.BackColorInfo) == true ))
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.IG:
						AssetObject.IGAsset newIG = (AssetObject.IGAsset)newObj;
						AssetObject.IGAsset oldIG = (AssetObject.IGAsset)oldObj;
						if(( newIG.Name != oldIG.Name ) ||
							( newIG.ParentFolderID != oldIG.ParentFolderID ) ||
							( newIG.LanguageCode != oldIG.LanguageCode ) ||
							//指定されたオブジェクトの背景情報との比較を行い、異なる場合は、falseを返す。
							( IsUpdateBackColorInfo(newIG.BackColorInfo, oldIG.BackColorInfo) == true ))
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.TextST:
						AssetObject.TextSTAsset newST = (AssetObject.TextSTAsset)newObj;
						AssetObject.TextSTAsset oldST = (AssetObject.TextSTAsset)oldObj;
						if(( newST.Name != oldST.Name ) ||
							( newST.ParentFolderID != oldST.ParentFolderID ) ||
							( newST.LanguageCode != oldST.LanguageCode ) ||
							//指定されたオブジェクトの背景情報との比較を行い、異なる場合は、falseを返す。
							( IsUpdateBackColorInfo(newST.BackColorInfo, oldST.BackColorInfo) == true ))
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.PlayItem:
					case Commonlib.ObjectType.Title:
					case Commonlib.ObjectType.MovieObject:
					case Commonlib.ObjectType.NaviCmdList:
					case Commonlib.ObjectType.UOMaskTable:
						// This group compares ParentObjectID instead of ParentFolderID, because
						// these objects sit under another object rather than a folder.
						if( ( newAssetObject.Name != oldAssetObject.Name ) ||
							( newAssetObject.ParentObjectID != oldAssetObject.ParentObjectID ) )
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.ClipInfo:
						Objects.BD.ClipInfo clipInfo = (Objects.BD.ClipInfo)newObj;
						Objects.BD.ClipInfo clipInfoBefore = (Objects.BD.ClipInfo)oldObj;

						// In this case the test is reversed: false is given when both fields are
						// equal. For example, the same ApplicationType with a changed
						// TSRecordingRate keeps true.
						if (clipInfo.ApplicationType == clipInfoBefore.ApplicationType &&
							clipInfo.TSRecordingRate == clipInfoBefore.TSRecordingRate)
						{
							update = false;
						}
						break;

					// IG pages, effects, display sets and dialog presentations have no folder or
					// language, so only the name and background are compared.
					case Commonlib.ObjectType.IGPage:
						AssetObject.IGPage newPage = (AssetObject.IGPage)newObj;
						AssetObject.IGPage oldPage = (AssetObject.IGPage)oldObj;
						if(( newPage.Name != oldPage.Name ) ||
							//指定されたオブジェクトの背景情報との比較を行い、異なる場合は、falseを返す。
							( IsUpdateBackColorInfo(newPage.BackColorInfo, oldPage.BackColorInfo) == true ))
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.IGEffect:
						AssetObject.Effect newEffect = (AssetObject.Effect)newObj;
						AssetObject.Effect oldEffect = (AssetObject.Effect)oldObj;
						if(( newEffect.Name != oldEffect.Name ) ||
							//指定されたオブジェクトの背景情報との比較を行い、異なる場合は、falseを返す。
							( IsUpdateBackColorInfo(newEffect.BackColorInfo, oldEffect.BackColorInfo) == true ))
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.PGDisplaySet:
						AssetObject.PGDisplaySet newSet = (AssetObject.PGDisplaySet)newObj;
						AssetObject.PGDisplaySet oldSet = (AssetObject.PGDisplaySet)oldObj;
						if(( newSet.Name != oldSet.Name ) ||
							//指定されたオブジェクトの背景情報との比較を行い、異なる場合は、falseを返す。
							( IsUpdateBackColorInfo(newSet.BackColorInfo, oldSet.BackColorInfo) == true ))
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.TextSTDialogPresentation:
						AssetObject.TextSTDialogPresentation newPre = (AssetObject.TextSTDialogPresentation)newObj;
						AssetObject.TextSTDialogPresentation oldPre = (AssetObject.TextSTDialogPresentation)oldObj;
						if(( newPre.Name != oldPre.Name ) ||
							//指定されたオブジェクトの背景情報との比較を行い、異なる場合は、falseを返す。
							( IsUpdateBackColorInfo(newPre.BackColorInfo, oldPre.BackColorInfo) == true ))
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.IGEpoch:
					case Commonlib.ObjectType.PGEpoch:
					case Commonlib.ObjectType.PGPage:
					case Commonlib.ObjectType.TextSTDialogStyle:
					case Commonlib.ObjectType.TextSTRegionStyle:
					case Commonlib.ObjectType.TextSTUserControlStyle:
					case Commonlib.ObjectType.TextSTDialogRegion:
					case Commonlib.ObjectType.TextSTRegionSubtitle:
					case Commonlib.ObjectType.IGPGPalette:
					case Commonlib.ObjectType.IGPGObject:
					case Commonlib.ObjectType.IGPGWindow:
					case Commonlib.ObjectType.BDJApplication:
					case Commonlib.ObjectType.BDJApplicationName:
					case Commonlib.ObjectType.BDJProfile:
						// For these child definitions only the name is compared.
						if( newAssetObject.Name != oldAssetObject.Name )
						{
							update = false;
						}
						break;

					// Jar情報
					case Commonlib.ObjectType.Jar:
						// The Jar casts are inline, so a non-Jar object of this type throws, and
						// the catch gives true.
						if( ( newAssetObject.Name != oldAssetObject.Name ) ||
							( newAssetObject.ParentFolderID != oldAssetObject.ParentFolderID ) ||
							( ( (Objects.BD.Jar)newObj ).LanguageCode != ( (Objects.BD.Jar)oldObj ).LanguageCode ) )
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.BDJObject:
						Objects.BD.BDJObject newBDJObject = ( Objects.BD.BDJObject )newObj;
						Objects.BD.BDJObject oldBDJObject = ( Objects.BD.BDJObject )oldObj;
						if( newAssetObject.Name != oldAssetObject.Name )
						{
							update = false;
						}
						break;
				}
			}
			catch
			{
				// Any exception raised inside the switch, including a failed cast of the old
				// object, gives true.
				update = true;
			}


			return update;
		}

		public bool IsVirtualFlagUpdate(object newObj, object oldObj)
		{
			// Differs from IsObjectUpdate in a few ways. Audio is compared only by name and
			// folder, without language. PlayItem, Title, MovieObject, NaviCmdList, UOMaskTable and
			// ClipInfo have no case here, so they return true.
			bool update = true;

			// Null on either side gives true, as in IsObjectUpdate.
			if(newObj == null || oldObj == null)
			{
				return true;
			}

			// These casts also run outside the try, so arguments that do not implement
			// IAssetObject throw to the caller.
			Commonlib.Interface.IAssetObject newAssetObject = (Commonlib.Interface.IAssetObject)newObj;
			Commonlib.Interface.IAssetObject oldAssetObject = (Commonlib.Interface.IAssetObject)oldObj;
			try
			{
				switch(newAssetObject.ObjectType)
				{
					case Commonlib.ObjectType.Folder:
					case Commonlib.ObjectType.Audio:
					case Commonlib.ObjectType.PlayList:
						// Folder, Audio and PlayList give false when the name or parent folder
						// differs.
						if( ( newAssetObject.Name != oldAssetObject.Name ) ||
							( newAssetObject.ParentFolderID != oldAssetObject.ParentFolderID ) )
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.PG:
						AssetObject.PGAsset newPG = (AssetObject.PGAsset)newObj;
						AssetObject.PGAsset oldPG = (AssetObject.PGAsset)oldObj;
						if(( newPG.Name != oldPG.Name ) ||
							( newPG.ParentFolderID != oldPG.ParentFolderID ) ||
							( newPG.LanguageCode != oldPG.LanguageCode ) ||
							//指定されたオブジェクトの背景情報との比較を行い、異なる場合は、falseを返す。
							( IsUpdateBackColorInfo(newPG.BackColorInfo, oldPG.BackColorInfo) == true ))
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.IG:
						AssetObject.IGAsset newIG = (AssetObject.IGAsset)newObj;
						AssetObject.IGAsset oldIG = (AssetObject.IGAsset)oldObj;
						if(( newIG.Name != oldIG.Name ) ||
							( newIG.ParentFolderID != oldIG.ParentFolderID ) ||
							( newIG.LanguageCode != oldIG.LanguageCode ) ||
							//指定されたオブジェクトの背景情報との比較を行い、異なる場合は、falseを返す。
							( IsUpdateBackColorInfo(newIG.BackColorInfo, oldIG.BackColorInfo) == true ))
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.TextST:
						AssetObject.TextSTAsset newST = (AssetObject.TextSTAsset)newObj;
						AssetObject.TextSTAsset oldST = (AssetObject.TextSTAsset)oldObj;
						if(( newST.Name != oldST.Name ) ||
							( newST.ParentFolderID != oldST.ParentFolderID ) ||
							( newST.LanguageCode != oldST.LanguageCode ) ||
							//指定されたオブジェクトの背景情報との比較を行い、異なる場合は、falseを返す。
							( IsUpdateBackColorInfo(newST.BackColorInfo, oldST.BackColorInfo) == true ))
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.IGPage:
						AssetObject.IGPage newPage = (AssetObject.IGPage)newObj;
						AssetObject.IGPage oldPage = (AssetObject.IGPage)oldObj;
						if(( newPage.Name != oldPage.Name ) ||
							//指定されたオブジェクトの背景情報との比較を行い、異なる場合は、falseを返す。
							( IsUpdateBackColorInfo(newPage.BackColorInfo, oldPage.BackColorInfo) == true ))
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.IGEffect:
						AssetObject.Effect newEffect = (AssetObject.Effect)newObj;
						AssetObject.Effect oldEffect = (AssetObject.Effect)oldObj;
						if(( newEffect.Name != oldEffect.Name ) ||
							//指定されたオブジェクトの背景情報との比較を行い、異なる場合は、falseを返す。
							( IsUpdateBackColorInfo(newEffect.BackColorInfo, oldEffect.BackColorInfo) == true ))
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.PGDisplaySet:
						AssetObject.PGDisplaySet newSet = (AssetObject.PGDisplaySet)newObj;
						AssetObject.PGDisplaySet oldSet = (AssetObject.PGDisplaySet)oldObj;
						if(( newSet.Name != oldSet.Name ) ||
							//指定されたオブジェクトの背景情報との比較を行い、異なる場合は、falseを返す。
							( IsUpdateBackColorInfo(newSet.BackColorInfo, oldSet.BackColorInfo) == true ))
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.TextSTDialogPresentation:
						AssetObject.TextSTDialogPresentation newPre = (AssetObject.TextSTDialogPresentation)newObj;
						AssetObject.TextSTDialogPresentation oldPre = (AssetObject.TextSTDialogPresentation)oldObj;
						if(( newPre.Name != oldPre.Name ) ||
							//指定されたオブジェクトの背景情報との比較を行い、異なる場合は、falseを返す。
							( IsUpdateBackColorInfo(newPre.BackColorInfo, oldPre.BackColorInfo) == true ))
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.Jar:
						// Jar also compares the language code, which needs a cast to the concrete
						// Jar type.
						if( ( newAssetObject.Name != oldAssetObject.Name ) ||
							( newAssetObject.ParentFolderID != oldAssetObject.ParentFolderID ) ||
							( ( (Objects.BD.Jar)newObj ).LanguageCode != ( (Objects.BD.Jar)oldObj ).LanguageCode ) )
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.BDJObject:
						if( newAssetObject.Name != oldAssetObject.Name )
						{
							update = false;
						}
						break;

					case Commonlib.ObjectType.IGEpoch:
					case Commonlib.ObjectType.PGEpoch:
					case Commonlib.ObjectType.PGPage:
					case Commonlib.ObjectType.TextSTDialogStyle:
					case Commonlib.ObjectType.TextSTRegionStyle:
					case Commonlib.ObjectType.TextSTUserControlStyle:
					case Commonlib.ObjectType.TextSTDialogRegion:
					case Commonlib.ObjectType.TextSTRegionSubtitle:
					case Commonlib.ObjectType.IGPGPalette:
					case Commonlib.ObjectType.IGPGObject:
					case Commonlib.ObjectType.IGPGWindow:
					case Commonlib.ObjectType.BDJApplication:
					case Commonlib.ObjectType.BDJApplicationName:
					case Commonlib.ObjectType.BDJProfile:
						if( newAssetObject.Name != oldAssetObject.Name )
						{
							update = false;
						}
						break;

				}
			}
			catch
			{
				// Exceptions give true, as in IsObjectUpdate.
				update = true;
			}

			return update;
		}
		public bool IsVirtualAsset(long id)
		{
			// A read-only query, so unlike the writers below it does not check EnableUpdateDB.
			return access.IsVirtualAsset(id);
		}
		public AuthAppResult SetVirtualFlagByAssetID(long id, bool virtualFlag)
		{
			// Starts as Error, so every path that does not overwrite it reports failure.
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
				// Writes are refused while EnableUpdateDB is false. The code from
				// GetProjectDBStateErrorResultCode is returned, and access is not called.
				if(!EnableUpdateDB)
				{
					ret.Code = GetProjectDBStateErrorResultCode();
					return ret;
				}

				// The result from access replaces the initial one, so its code is what the caller
				// sees on a normal return.
				ret = access.SetVirtualFlagByAssetID(id, virtualFlag);
				if(ret.IsResultSuccess)
				{
					// The project is marked Updated only after a successful write, so a failed
					// write leaves the project state as it was.
					SetProjectState(ProjectState.Updated);
				}
			}
			catch(Exception ex)
			{
				// An exception is turned into a project manager result code instead of being
				// rethrown.
				ret.Code = ConvertExceptionToPmngCode(ex);
			}
			return ret;
		}

		public AuthAppResult UpdateRelationalObject(object newObj, object oldObj)
		{
			// Starts as Error, which is also what a null argument returns.
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
			// The database state is checked before the arguments. With updates disabled, even null
			// arguments get the state error code.
			if(!EnableUpdateDB)
			{
				ret.Code = GetProjectDBStateErrorResultCode();
				return ret;
			}
			if(newObj == null || oldObj == null)
			{
				return ret;
			}

			// Unlike the comparison methods, these casts run before the try, so non-IAssetObject
			// arguments throw to the caller.
			Commonlib.Interface.IAssetObject newAssetObject = (Commonlib.Interface.IAssetObject)newObj;
			Commonlib.Interface.IAssetObject oldAssetObject = (Commonlib.Interface.IAssetObject)oldObj;
			try
			{
				switch(newAssetObject.ObjectType)
				{
					case Commonlib.ObjectType.Audio:
					case Commonlib.ObjectType.PG:
					case Commonlib.ObjectType.IG:
					case Commonlib.ObjectType.TextST:
						// Only audio, PG, IG and TextST assets get play item updates. Success is
						// set only if UpdatePlayItemByRelationalObject returns without throwing.
						UpdatePlayItemByRelationalObject( newObj, oldObj );
						ret.Code = AuthAppResultCode.Success;
						break;
					default:
						// Other types need no related updates and are reported as a success
						// without touching the database.
						ret.Code = AuthAppResultCode.Success;
						break;
				}
			}
			catch
			{
				// Any exception from the play item update is reported as a plain Error code.
				ret.Code = AuthAppResultCode.Error;
			}
			return ret;
		}
	}
}
