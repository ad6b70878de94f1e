using System;
using System.Collections;
using System.IO;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Database;
using static QuareTor.Database.DbButton;
using QuareTor.Environment;
using QuareTor.Objects;
using QuareTor.Objects.Asset;


namespace QuareTor.Client.ProjectManager {
	public partial class ProjectMngCore {
		/// <summary>
		/// Change the file path of the asset.
		/// </summary>
		/// <param name="id">The ID of the asset</param>
		/// <param name="filePath">New file path of the asset</param>
		/// <returns></returns>
		public AuthAppResult RewriteFilePath( long id, string filePath ) {
			// リザルト
			AuthAppResult res = new AuthAppResult( AuthAppResultCode.Error );

			// 変更対象のアセットを取得する
			object assetObj = null;

			// IDからオブジェクトタイプを取得する
			ObjectType objType = this.GetObjectType( id );

			// IG and PG assets have no file path of their own to move here; instead every ODS
			// still image they reference is repointed at the new file and saved before the asset's
			// own file details are set below.
			switch ( objType ) {
				case ObjectType.IG:	// IGアセットの場合

					// IGアセットを取得する
					assetObj = this.access.GetAsset( id, ObjectType.IG );

					// 変更対象のアセットを列挙する
					ArrayList objDataIdList = new ArrayList();	// 列挙したIDを保持する配列
					ArrayList compositionList = new ArrayList();	// DbCompositionの配列
					ArrayList buttonList = new ArrayList();	// DbButtonの配列
					this.access.GetIGObjectRefList( id, ref compositionList, ref buttonList );	// 参照情報を取得する

					// 個々の合成情報のIDを格納していく
					foreach ( DbComposition composition in compositionList ) {
						// Each referenced ID is collected once, so a still image used by several
						// compositions or button states is loaded and saved only once.
						if ( !objDataIdList.Contains( composition.GetObjectIdRef() ) ) {
							objDataIdList.Add( composition.GetObjectIdRef() );
						}
					}

					// 個々のボタン情報のIDを格納していく
					foreach ( DbButton button in buttonList ) {
						// Any of the three button states may be missing, so each is null-checked
						// on its own and the IDs of all present states go into the same list.
						ButtonStateInfo normalState = button.GetNormalStateInfo();	// 通常状態
						if ( normalState != null ) {
							// A state's object IDs are added only if no earlier composition or
							// state already contributed them.
							foreach ( long normalId in normalState.GetObjectDataIdList() ) {
								if ( !objDataIdList.Contains( normalId ) ) {
									objDataIdList.Add( normalId );
								}
							}
						}

						ButtonStateInfo selectedState = button.GetSelectedStateInfo();	// 選択状態
						if ( selectedState != null ) {
							foreach ( long selectedId in selectedState.GetObjectDataIdList() ) {
								if ( !objDataIdList.Contains( selectedId ) ) {
									objDataIdList.Add( selectedId );
								}
							}
						}

						ButtonStateInfo activatedState = button.GetActivatedStateInfo();	// 実行状態
						if ( activatedState != null ) {
							foreach ( long activatedId in activatedState.GetObjectDataIdList() ) {
								if ( !objDataIdList.Contains( activatedId ) ) {
									objDataIdList.Add( activatedId );
								}
							}
						}
					}

					// 変更対象のアセットの参照情報を変更する
					foreach ( long refId in objDataIdList ) {
						// 参照情報のアセットを取得する
						StillImage stillImage = ( StillImage ) this.GetAsset( refId, ObjectType.StillImage );

						// ODSアセットならば
						if ( stillImage is OdsAsset ) {
							// ODSアセットに型変更
							OdsAsset odsAsset = ( OdsAsset ) stillImage;

							// パスを変更する
							odsAsset.FilePath = filePath;

							// DBにオブジェクトを更新する
							res = this.SetAsset( odsAsset );
						}
					}
					// At this point res holds only the result of the last still image save. It is
					// overwritten below if the new file exists.
					break;

				case ObjectType.PG:	// PGアセットの場合

					// PGアセットを取得する
					assetObj = this.access.GetAsset( id, ObjectType.PG );

					// 変更対象のアセットを列挙する
					objDataIdList = new ArrayList();
					// These lists are reused from the IG case, so they must be recreated here or
					// IG references would leak into the PG update.
					compositionList = new ArrayList();
					this.access.GetPGObjectRefList( id, ref compositionList );	// 参照情報を取得する

					// 個々の合成情報のIDを格納していく
					foreach ( DbComposition composition in compositionList ) {
						if ( !objDataIdList.Contains( composition.GetObjectIdRef() ) ) {
							objDataIdList.Add( composition.GetObjectIdRef() );
						}
					}

					// 変更対象のアセットの参照情報を変更する
					foreach ( long refId in objDataIdList ) {
						// 参照情報のアセットを取得する
						StillImage stillImage = ( StillImage ) this.GetAsset( refId, ObjectType.StillImage );

						// ODSアセットならば
						if ( stillImage is OdsAsset ) {
							// ODSアセットに型変更
							OdsAsset odsAsset = ( OdsAsset ) stillImage;

							// パスを変更する
							odsAsset.FilePath = filePath;

							// DBにオブジェクトを更新する
							res = this.SetAsset( odsAsset );
						}
					}
					break;

				// A TextST asset is only loaded here. Its path changes only in the file-details
				// step below.
				case ObjectType.TextST:	// TextSTアセットのとき

					// 変更対象のアセットを取得する
					assetObj = this.access.GetAsset( id, objType );
					break;

				case ObjectType.Jar:	// JARのとき

					assetObj = this.access.GetJar( id );
					break;

				// Any other object type is left untouched and the result stays undetermined.
				default:
					return res;
			}

			// ファイル情報の設定
			if ( File.Exists( filePath ) ) {
				long fileSize;
				string fileTime;
				// If the file cannot be read, the method returns before the asset itself is
				// updated. Still images saved above are not rolled back.
				try {
					FileInfo cFileInfo = new FileInfo( filePath );
					fileSize = cFileInfo.Length;				// ファイルサイズ
					fileTime = DateTimeToString( cFileInfo.LastWriteTime );	// 最終更新時刻
				} catch {
					return res;
				}
				// TextST assets also go through this branch, since the IG and PG assets do.
				if ( assetObj is GraphicsBase ) {

					// IGアセットのファイル情報をセットする
					( ( GraphicsBase ) assetObj ).SetFilePath( filePath );
					( ( GraphicsBase ) assetObj ).SetFileSize( fileSize );
					( ( GraphicsBase ) assetObj ).SetFileTime( fileTime );

					// DBにオブジェクトを更新する
					res = this.access.SetAsset( assetObj );

				} else if ( assetObj is DbJar ) {

					// JARパッケージの仮想パッケージも書き変える
					ArrayList packageList = this.access.GetVirtualPackageList();
					// Only the virtual package entry with directory ID 10u is searched for files
					// sourced from this JAR.
					foreach ( DirEntry packageEntry in packageList ) {
						// ファイルのパスも修正する
						if ( packageEntry.GetDirId() == 10u ) {
							foreach ( uint fileId in packageEntry.GetDirIdList() ) {
								FileEntry fileEntry = this.access.GetFileEntry( fileId );
								string srcFilePath = fileEntry.GetSourcepath();
								if ( srcFilePath != null ) {
									// ファイルのパスが古いものならば
									if ( ( ( DbJar ) assetObj ).GetFilePath() == srcFilePath ) {
										fileEntry.SetSourcepath( filePath );
										// DBにオブジェクトを更新する
										this.access.AddFileEntry( fileEntry );
									}
								}
							}
						}
					}

					// JARパッケージのファイル情報をセットする
					( ( DbJar ) assetObj ).SetFilePath( filePath );
					( ( DbJar ) assetObj ).SetFileSize( fileSize );
					( ( DbJar ) assetObj ).SetFileTime( fileTime );

					// When assetObj is neither GraphicsBase nor DbJar, res is not touched by this
					// block.
					res = this.access.SetJar( ( DbJar ) assetObj );
				}
			}

			// The project is marked as changed only when the final result is success, so a failed
			// or undetermined rewrite leaves the project state alone.
			if ( res.IsResultSuccess ) {
				this.SetProjectState( ProjectState.Updated );
			}

			return res;
		}

		/// <summary>
		/// Update related information of the asset objects. This method should be called when related objects are deleted.
		/// </summary>
		/// <param name="refObjects">List of referrer objects</param>
		/// <param name="relatedObjects">List of referred objects</param>
		/// <param name="updatedObjects">List of updated objects</param>
		/// <returns>Result of the process. If one or more objects were updated, this method returns success.</returns>
		public AuthAppResult UpdateAssetRelatedInfo(ArrayList refObjects, ArrayList relatedObjects, ref ArrayList updatedObjects) {
			// リザルト
			AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);

			// リストの型を見て処理を変える。
			ArrayList updatedIDs = new ArrayList();
			// Every referrer is checked against every related object, and the first failing
			// referrer stops the whole update with its result.
			foreach (IAssetObject refObject in refObjects) {
				res = UpdateAssetRelatedInfoProc(refObject, relatedObjects, ref updatedIDs);
				if (!res.IsResultSuccess) {
					return res;
				}
			}

			// 実際に更新があったオブジェクトのみを返却リストに格納する。
			foreach (IAssetObject asset in relatedObjects) {
				// The returned list keeps the order of relatedObjects. It holds each object whose
				// handler succeeded, whether or not it held a reference. updatedObjects must be
				// non-null on entry, and entries are appended to what it already contains.
				if (updatedIDs.Contains(asset.ID)) {
					updatedObjects.Add(asset);
				}
			}

			// ワークリストをクリアしておく
			updatedIDs.Clear();

			// 結果を返却する
			res.Code = AuthAppResultCode.Success;
			// Success is reported even when refObjects is empty, in which case nothing is added to
			// updatedObjects.
			return res;
		}


		/// <summary>
		/// Update related information of the asset list. This method operates internally.
		/// </summary>
		/// <param name="refObject">a referrer of the objects</param>
		/// <param name="relatedObjects">list of referred objects</param>
		/// <param name="updatedIDs">list of updated objects</param>
		/// <returns>Result of the process. If one or more objects were updated, this method returns success.</returns>
		private AuthAppResult UpdateAssetRelatedInfoProc(IAssetObject refObject, ArrayList relatedObjects, ref ArrayList updatedIDs) {
			// リザルト
			AuthAppResult res = new AuthAppResult( AuthAppResultCode.Error );

			// リストの型を見て処理を変える。
			foreach (IAssetObject asset in relatedObjects) {
				// Types not listed here fall through without a handler call, so res keeps the
				// value from the previous iteration.
				switch (asset.ObjectType) {
					case ObjectType.IG:
						res = UpdateAssetRelatedInfoIG((IGAsset) asset, refObject);
						break;
					case ObjectType.IGPage:
						res = UpdateAssetRelatedInfoIGPage((IGPage) asset, refObject);
						break;
					case ObjectType.IGEffect:
						res = UpdateAssetRelatedInfoIGEffect((Effect) asset, refObject);
						break;
					case ObjectType.PG:
						res = UpdateAssetRelatedInfoPG((PGAsset) asset, refObject);
						break;
					case ObjectType.PGDisplaySet:
						res = UpdateAssetRelatedInfoPGDisplaySet((PGDisplaySet) asset, refObject);
						break;
					case ObjectType.TextST:
						res = UpdateAssetRelatedInfoTextST((TextSTAsset) asset, refObject);
						break;
					case ObjectType.TextSTDialogPresentation:
						res = UpdateAssetRelatedInfoDialogPresentation((TextSTDialogPresentation) asset, refObject);
						break;
					case ObjectType.IGButton:
						res = UpdateAssetRelatedInfoIGButton((Button) asset, refObject);
						break;
					case ObjectType.IGButtonOverlapGroup:
						res = UpdateAssetRelatedInfoIGBOG((ButtonOverlapGroup) asset, refObject);
						break;
					case ObjectType.IGPGCompositionObject:
						res = UpdateAssetRelatedInfoCompositionObject((CompositionObject) asset, refObject);
						break;
					case ObjectType.TextSTRegionStyle:
						res = UpdateAssetRelatedInfoRegionStyle((TextSTRegionStyle) asset, refObject);
						break;
					case ObjectType.TextSTRegionSubtitle:
						res = UpdateAssetRelatedInfoRegionSubtitle((TextSTRegionSubtitle) asset, refObject);
						break;
					case ObjectType.TextSTDialogRegion:
						res = UpdateAssetRelatedInfoDialogRegion((TextSTDialogRegion) asset, refObject);
						break;
					// These types hold no references that are cleared here.
					case ObjectType.IGPGPalette:
					case ObjectType.IGPGWindow:
					case ObjectType.Video:
					case ObjectType.StillImage:
					case ObjectType.Font:
					case ObjectType.TextSTDialogStyle:
						// Don't do anything.
						break;
				}

				// The first failing related object ends this referrer's pass, and its ID is not
				// recorded.
				if (!res.IsResultSuccess) {
					return res;
				}

				// 処理に成功したのなら
				if (!updatedIDs.Contains(asset.ID)) {
					// An ID is recorded once per successful handler call, even if nothing in the
					// object referred to refObject.
					updatedIDs.Add(asset.ID);
				}
			}

			// 結果を返却する
			res.Code = AuthAppResultCode.Success;
			// With an empty relatedObjects list this still returns success.
			return res;
		}

		/// <summary>
		/// Update related information of the IG asset.
		/// </summary>
		/// <param name="asset">IG asset</param>
		/// <param name="refObject">a referrer of the object</param>
		/// <returns></returns>
		private AuthAppResult UpdateAssetRelatedInfoIG(IGAsset asset, IAssetObject refObject) {
			// 結果格納用変数を初期化する
			AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);

			UpdateAssetRelatedInfoBackColorInfo(asset.BackColorInfo, refObject);

			return res;
		}

		/// <summary>
		/// IG PageアセットのBackGroundImage情報を更新する
		/// </summary>
		/// <param name="asset">IG Pageアセット</param>
		/// <param name="refObject">参照先オブジェクト</param>
		/// <returns>処理の結果</returns>
		private AuthAppResult UpdateAssetRelatedInfoIGPage(IGPage asset, IAssetObject refObject) {
			// 結果格納用変数を初期化する
			AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);

			// ボタンの場合
			if (refObject.ObjectType == ObjectType.IGButton) {
				// The activated button is cleared through SetDefaultActivatedButton, which also
				// marks its state Invalid, rather than by assigning the reference directly.
				if (asset.ActivatedButtonRef != null && asset.ActivatedButtonRef.ID == refObject.ID) {
					asset.SetDefaultActivatedButton(DefaultActivatedButtonState.NoButton, (Button)null);
				}
				if (asset.SelectedButtonRef != null && asset.SelectedButtonRef.ID == refObject.ID) {
					asset.SelectedButtonRef = (Button)null;
				}
			}
			// ボタンオーバーラップグループの場合
			if (refObject.ObjectType == ObjectType.IGButtonOverlapGroup) {
				// For a deleted button overlap group, both default buttons are cleared whatever
				// their IDs, since the page's buttons may have belonged to that group.
				asset.SetDefaultActivatedButton(DefaultActivatedButtonState.NoButton, (Button)null);
				asset.SelectedButtonRef = (Button)null;
			}
			// IGPGパレットの場合
			if (refObject.ObjectType == ObjectType.IGPGPalette) {
				if (asset.PaletteRef != null && asset.PaletteRef.ID == refObject.ID) {
					asset.PaletteRef = null;
				}
			}
			// Background image references are cleared for every referrer type. The helper itself
			// checks the type.
			UpdateAssetRelatedInfoBackColorInfo(asset.BackColorInfo, refObject);

			return res;
		}

		/// <summary>
		/// Update related information of the IG effect asset.
		/// </summary>
		/// <param name="asset">IG effect asset</param>
		/// <param name="refObject">a referrer of the object</param>
		/// <returns></returns>
		private AuthAppResult UpdateAssetRelatedInfoIGEffect(Effect asset, IAssetObject refObject) {
			// 結果格納用変数を初期化する
			AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);

			// IGPGパレットを削除した時
			if (refObject.ObjectType == ObjectType.IGPGPalette) {
				// The match is checked on PaletteRef, but the clearing is written through
				// PaletteRefDB.
				if (asset.PaletteRef != null && asset.PaletteRef.ID == refObject.ID) {
					asset.PaletteRefDB = null;
				}
			}
			UpdateAssetRelatedInfoBackColorInfo(asset.BackColorInfo, refObject);

			return res;
		}

		/// <summary>
		/// Update related information of the PG asset.
		/// </summary>
		/// <param name="asset">PG asset</param>
		/// <param name="refObject">a referrer of the object</param>
		/// <returns></returns>
		private AuthAppResult UpdateAssetRelatedInfoPG(PGAsset asset, IAssetObject refObject) {
			// 結果格納用変数を初期化する
			AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);

			UpdateAssetRelatedInfoBackColorInfo(asset.BackColorInfo, refObject);

			return res;
		}

		/// <summary>
		/// Update related information of the PG display set asset.
		/// </summary>
		/// <param name="asset">PG display set asset</param>
		/// <param name="refObject">a referrer of the object</param>
		/// <returns></returns>
		private AuthAppResult UpdateAssetRelatedInfoPGDisplaySet(PGDisplaySet asset, IAssetObject refObject) {
			// 結果格納用変数を初期化する
			AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);

			UpdateAssetRelatedInfoBackColorInfo(asset.BackColorInfo, refObject);
			return res;
		}

		/// <summary>
		/// Update related information of TextST.
		/// </summary>
		/// <param name="asset">TextST asset</param>
		/// <param name="refObject">a referrer of the object</param>
		/// <returns></returns>
		private AuthAppResult UpdateAssetRelatedInfoTextST(TextSTAsset asset, IAssetObject refObject) {
			// 結果格納用変数を初期化する
			AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);
			UpdateAssetRelatedInfoBackColorInfo(asset.BackColorInfo, refObject);

			return res;
		}

		/// <summary>
		/// Update related information of the TextST Dialog Presentation.
		/// </summary>
		/// <param name="asset">TextST Dialog Presentation asset</param>
		/// <param name="refObject">a referrer of the object</param>
		/// <returns></returns>
		private AuthAppResult UpdateAssetRelatedInfoDialogPresentation(TextSTDialogPresentation asset, IAssetObject refObject) {
			// 結果格納用変数を初期化する
			AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);

			UpdateAssetRelatedInfoBackColorInfo(asset.BackColorInfo, refObject);
			return res;
		}

		/// <summary>
		/// Update related information of RegionSubtitle.
		/// </summary>
		/// <param name="asset">RegionSubtitle asset</param>
		/// <param name="refObject">a referrer of the object</param>
		/// <returns></returns>
		private AuthAppResult UpdateAssetRelatedInfoRegionSubtitle(TextSTRegionSubtitle asset, IAssetObject refObject) {
			// 結果格納用変数を初期化する
			AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);
			// Font removal rewrites the subtitle's text data as a whole rather than clearing a
			// single reference.
			if (refObject.ObjectType == ObjectType.Font) {
				//リストリージョンのデータいじる
				byte[] text = TextSTCheck.RemoveFontInfo(asset, refObject.ID);
				asset.TextData = text;

			}
			return res;
		}

		/// <summary>
		/// Update related information of DialogRegion
		/// </summary>
		/// <param name="asset"></param>
		/// <param name="refObject">a referrer of the object</param>
		/// <returns></returns>
		private AuthAppResult UpdateAssetRelatedInfoDialogRegion(TextSTDialogRegion asset, IAssetObject refObject) {
			// 結果格納用変数を初期化する
			AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);
			if (refObject.ObjectType == ObjectType.TextSTRegionStyle) {
				//リストリージョンのデータいじる
				if ((asset.RegionStyleRef != null) && (asset.RegionStyleRef.ID == refObject.ID)) {
					asset.RegionStyleRef = null;
				}

			}
			return res;
		}


		/// <summary>
		/// Update related information of RegionStyle
		/// </summary>
		/// <param name="asset"></param>
		/// <param name="refObject">a referrer of the object</param>
		/// <returns></returns>
		private AuthAppResult UpdateAssetRelatedInfoRegionStyle(TextSTRegionStyle asset, IAssetObject refObject) {
			// 結果格納用変数を初期化する
			AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);
			if (refObject.ObjectType == ObjectType.Font) {
				// The font data is read out, edited and always written back through FontDB, even
				// when FontRef did not match.
				FontStruct fontData = asset.Font;
				if ((fontData.FontRef != null) && (fontData.FontRef.ID == refObject.ID)) {
					//リストリージョンのデータいじる
					fontData.FontRef = null;
				}
				asset.FontDB = fontData;
			}
			return res;
		}

		/// <summary>
		/// Update related information of the IG button asset.
		/// </summary>
		/// <param name="asset">IG button asset</param>
		/// <param name="refObject">a referrer of the object</param>
		/// <returns></returns>
		private AuthAppResult UpdateAssetRelatedInfoIGButton(Button asset, IAssetObject refObject) {
			// 結果格納用変数を初期化する
			AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);

			// 近接情報
			if (refObject.ObjectType == ObjectType.IGButton) {
				// A neighbour that pointed at the deleted button is redirected to this button
				// itself instead of being cleared. The edited info is written back through
				// NeigborInfoDB.
				NeigborInfoStruct neigborInfo = asset.GetNeigborInfo();
				if (neigborInfo.UpperButtonRef != null && neigborInfo.UpperButtonRef.ID == refObject.ID) {
					neigborInfo.UpperButtonRef = asset;
				}
				if (neigborInfo.LowerButtonRef != null && neigborInfo.LowerButtonRef.ID == refObject.ID) {
					neigborInfo.LowerButtonRef = asset;
				}
				if (neigborInfo.LeftButtonRef != null && neigborInfo.LeftButtonRef.ID == refObject.ID) {
					neigborInfo.LeftButtonRef = asset;
				}
				if (neigborInfo.RightButtonRef != null && neigborInfo.RightButtonRef.ID == refObject.ID) {
					neigborInfo.RightButtonRef = asset;
				}
				asset.NeigborInfoDB = neigborInfo;
			}

			// 通常状態
			if (refObject.ObjectType == ObjectType.StillImage) {
				NormalStateInfoStruct normalInfo = asset.GetNormalStateInfo();
				if (normalInfo != null) {
					ArrayList newArray = new ArrayList();
					// Only StillImage entries survive the rebuild. ODS images are always kept,
					// after their original-image link is checked and saved. Any other image is
					// dropped only when its ID matches the deleted one.
					foreach (object o in normalInfo.ObjectRef) {
						if (o is StillImage) {
							StillImage stillImage = (StillImage) o;
							if (stillImage.CodingType == CodingType.Still_OSDImage) {
								// ODSの場合
								res = UpdateRelatedInfoODS(stillImage, refObject);
								// An ODS save failure returns at once, leaving this state and any
								// later states unmodified on the button.
								if (!res.IsResultSuccess) {
									return res;
								}
								newArray.Add(o);
							} else if (stillImage.ID != refObject.ID) {
								newArray.Add(o);
							}
						}
					}
					// 一度OjbectRefを空にしてから再設定しています。そうしないと要素数が1つ分ずれてしまいます。
					if (normalInfo.ObjectRef != null) {
						// The old list is cleared only after the loop over it has finished
						// building newArray.
						normalInfo.ObjectRef.Clear();
					}
					normalInfo.ObjectRef = newArray;
					asset.SetNormalStateInfo(normalInfo);
				}
			}

			// 選択状態
			if (refObject.ObjectType == ObjectType.StillImage) {
				SelectedStateInfoStruct selectedInfo = asset.GetSelectedStateInfo();
				if (selectedInfo != null) {
					ArrayList newArray = new ArrayList();
					// The same keep-or-drop rules as the normal state apply here.
					foreach (object o in selectedInfo.ObjectRef) {
						if (o is StillImage) {
							StillImage stillImage = (StillImage) o;
							if (stillImage.CodingType == CodingType.Still_OSDImage) {
								// ODSの場合
								res = UpdateRelatedInfoODS(stillImage, refObject);
								if (!res.IsResultSuccess) {
									return res;
								}
								newArray.Add(o);
							} else if (stillImage.ID != refObject.ID) {
								newArray.Add(o);
							}
						}
					}
					// 一度OjbectRefを空にしてから再設定しています。そうしないと要素数が1つ分ずれてしまいます。
					if (selectedInfo.ObjectRef != null) {
						selectedInfo.ObjectRef.Clear();
					}
					selectedInfo.ObjectRef = newArray;
					asset.SetSelectedStateInfo(selectedInfo);
				}
			}

			// 実行状態
			if (refObject.ObjectType == ObjectType.StillImage) {
				ActivatedStateInfoStruct activatedInfo = asset.GetActivatedStateInfo();
				if (activatedInfo != null) {
					ArrayList newArray = new ArrayList();
					// The same keep-or-drop rules as the normal state apply here.
					foreach (object o in activatedInfo.ObjectRef) {
						if (o is StillImage) {
							StillImage stillImage = (StillImage) o;
							if (stillImage.CodingType == CodingType.Still_OSDImage) {
								// ODSの場合
								res = UpdateRelatedInfoODS(stillImage, refObject);
								if (!res.IsResultSuccess) {
									return res;
								}
								newArray.Add(o);
							} else if (stillImage.ID != refObject.ID) {
								newArray.Add(o);
							}
						}
					}
					// 一度OjbectRefを空にしてから再設定しています。そうしないと要素数が1つ分ずれてしまいます。
					if (activatedInfo.ObjectRef != null) {
						activatedInfo.ObjectRef.Clear();
					}
					activatedInfo.ObjectRef = newArray;
					asset.SetActivatedStateInfo(activatedInfo);
				}
			}

			// 選択SE
			if (refObject.ObjectType == ObjectType.Audio) {
				// Selected and activated sounds are cleared separately. Each is null-checked,
				// because either state or sound may be missing.
				SelectedStateInfoStruct selectedInfo = asset.GetSelectedStateInfo();
				if (selectedInfo != null && selectedInfo.SoundRef != null && selectedInfo.SoundRef.ID == refObject.ID) {
					selectedInfo.SoundRef = null;
				}

				// 実行SE
				ActivatedStateInfoStruct activatedInfo = asset.GetActivatedStateInfo();
				if (activatedInfo != null && activatedInfo.SoundRef != null && activatedInfo.SoundRef.ID == refObject.ID) {
					activatedInfo.SoundRef = null;
				}
			}

			// 結果を返却する
			return res;
		}

		/// <summary>
		/// Update related information of the IG BOG asset.
		/// </summary>
		/// <param name="asset">IG BOG asset</param>
		/// <param name="refObject">a referrer of the object</param>
		/// <returns></returns>
		private AuthAppResult UpdateAssetRelatedInfoIGBOG(ButtonOverlapGroup asset, IAssetObject refObject) {
			// 結果格納用変数を初期化する
			AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);

			if (refObject.ObjectType == ObjectType.IGButton) {
				// Only a default valid button whose ID matches is cleared. Other buttons in the
				// group are untouched.
				if (asset.DefaultValidButtonRef != null && asset.DefaultValidButtonRef.ID == refObject.ID) {
					asset.DefaultValidButtonRef = null;
				}
			}

			return res;
		}

		/// <summary>
		/// Update related information of the composition.
		/// </summary>
		/// <param name="asset">Composition asset</param>
		/// <param name="refObject">a referrer of the object</param>
		/// <returns></returns>
		private AuthAppResult UpdateAssetRelatedInfoCompositionObject(CompositionObject asset, IAssetObject refObject) {
			// 結果格納用変数を初期化する
			AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);

			// 画像アセットを参照していた場合は参照切りをする
			if (refObject.ObjectType == ObjectType.StillImage) {
				if (asset.ObjectRef != null) {
					// ODSの場合
					StillImage stillImage = asset.ObjectRef;
					// An ODS image stays attached and only its original-image link is cleared.
					// Other image types are detached when the ID matches, and cropping is turned
					// off along with them.
					if (stillImage.CodingType == CodingType.Still_OSDImage) {
						res = UpdateRelatedInfoODS(stillImage, refObject);
						if (!res.IsResultSuccess) {
							return res;
						}
					} else if (stillImage.ID == refObject.ID) {
						asset.ObjectRef = null;
						asset.ObjectCroppingFlag = false;
					}
				}
			}

			// ウィンドウを参照していた場合は参照切りをする
			if (refObject.ObjectType == ObjectType.IGPGWindow) {
				// A window reference is cleared only when it points at the deleted window.
				if (asset.WindowRef != null && asset.WindowRef.ID == refObject.ID) {
					asset.WindowRef = null;
				}
			}
			return res;
		}

		/// <summary>
		/// Update related information of backColorInfo
		/// </summary>
		/// <param name="backColorInfo">BackColorInfo object</param>
		/// <param name="refObject">a referrer of the object</param>
		private void UpdateAssetRelatedInfoBackColorInfo(BackColorInfo backColorInfo, IAssetObject refObject) {
			// A null BackColorInfo is skipped. When a reference is cleared, the image name and
			// type are reset together so no stale name remains.
			if (backColorInfo != null) {
				// 動画アセット
				if (refObject.ObjectType == ObjectType.Video) {
					if ((backColorInfo.VideoRef != null) && (backColorInfo.VideoRef.ID == refObject.ID)) {
						backColorInfo.VideoRef = null;
						backColorInfo.ImageName = null;
						backColorInfo.ImageType = BackColorImageType.None;
					}
				}
				// ODSアセット
				if (refObject.ObjectType == ObjectType.StillImage) {
					if ((backColorInfo.StillImageRef != null) && (backColorInfo.StillImageRef.ID == refObject.ID)) {
						backColorInfo.StillImageRef = null;
						backColorInfo.ImageName = null;
						backColorInfo.ImageType = BackColorImageType.None;
					}
				}
			}
		}

		/// <summary>
		/// Update related information of the ODS asset.
		/// </summary>
		/// <param name="image">still image</param>
		/// <param name="refObject">a referrer of the object</param>
		/// <returns>Result of the process</returns>
		private AuthAppResult UpdateRelatedInfoODS(StillImage image, IAssetObject refObject) {
			// 結果格納用変数を初期化する
			AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);
			// ODSの場合
			if (image is OdsAsset) {
				OdsAsset odsImage = (OdsAsset) image;
				// The ODS image is saved even when OrigImage did not match, and a non-ODS image is
				// returned as success without any save.
				if (odsImage.OrigImage != null && odsImage.OrigImage.ID == refObject.ID) {
					odsImage.OrigImage = null;
				}
				res = SetStillImage(odsImage);
			}

			return res;
		}

		/// <summary>
		/// 関連する画像アセットのIDを列挙する
		/// </summary>
		/// <param name="stillImageID">対象画像アセットのID</param>
		/// <param name="relatedGraphicIDs">関連するグラフィクスのID</param>
		/// <returns></returns>
		public AuthAppResult UpdateRelatedGraphics(long stillImageID, ArrayList relatedGraphicIDs) {
			// graphicIDs collects object data IDs from UpdateRelatedInfo. It is a working list
			// cleared before returning.
			ArrayList graphicIDs = new ArrayList();

			AuthAppResult res = this.UpdateRelatedInfo(stillImageID, ref graphicIDs);

			// On failure, relatedGraphicIDs is left as the caller passed it.
			if (res.IsResultSuccess) {
				// 関連するグラフィクスの各アセットのIDを取得する
				long graphicsID;

				// 配列のすべてのIDについて、関連するグラフィックスのオブジェクトのIDを取得する
				foreach (long objDataID in graphicIDs) {
					// graphicsID is reset before each search. It is used only when the search
					// reports success.
					graphicsID = -1;

					// 上流のアセットを取得し、IDが重複しなければ関連するグラフィクスとして格納する
					if (this.access.SearchUpstreamAssetObjectID(
						objDataID, ObjectType.Unknown, out graphicsID)) {
						// IDs already in the caller's list are not added again, so calls can
						// accumulate into one list without duplicates.
						if (!relatedGraphicIDs.Contains(graphicsID)) {
							relatedGraphicIDs.Add(graphicsID);
						}
					}
				}
				res.Code = AuthAppResultCode.Success;
			}

			graphicIDs.Clear();

			return res;
		}

		/// <summary>
		/// 指定したIDのアセットに関連するグラフィックスのIDを取得する
		/// </summary>
		/// <param name="stillImageID"></param>
		/// <param name="relatedGraphics"></param>
		/// <returns></returns>
		public AuthAppResult GetRelatedGraphics(long stillImageID, out ArrayList relatedGraphics) {
			// リザルト
			AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);
			// relatedGraphics is always a new, non-null list, even when the ID is not a still
			// image or has no reference table. In those cases the result stays undetermined.
			relatedGraphics = new ArrayList();
	
			// 指定したIDは画像アセットのIDと仮定して、該当するオブジェクトのリストを取得する
			if (this.access.GetObjectTypeFromID(stillImageID) == ObjectType.StillImage) {
				Hashtable refTable = this.GetRefInfoByRefObjectId(stillImageID, ObjectType.StillImage);
				
				if (refTable != null) {
					ArrayList graphicsIDs = new ArrayList();

					long graphicsID;

					// 配列のすべてのIDについて、関連するグラフィックスのオブジェクトのIDを取得する
					foreach (long objDataID in refTable.Keys) {
						graphicsID = -1;

						// 上流のアセットを取得し、IDが重複しなければ関連するグラフィクスとして格納する
						if (this.access.SearchUpstreamAssetObjectID(
							objDataID, ObjectType.Unknown, out graphicsID)) {
							if (!graphicsIDs.Contains(graphicsID)) {
								graphicsIDs.Add(graphicsID);
							}
						}
					}

					object graphics;

					foreach (long graphID in graphicsIDs) {
						graphics = this.GetAsset(graphID, ObjectType.Unknown);
						// Graphics IDs whose asset cannot be loaded are skipped rather than
						// failing the call.
						if (graphics != null) {
							relatedGraphics.Add(graphics);
						}
					}
					refTable.Clear();
					graphicsIDs.Clear();
					res.Code = AuthAppResultCode.Success;
				}
			}

			return res;
		}
	}// end of class ProjectMngCore
}// end of namespace QuareTor.Client.ProjectManager
