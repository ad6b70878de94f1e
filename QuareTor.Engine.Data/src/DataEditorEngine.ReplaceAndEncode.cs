/*
 * Holds the asset replacement and encode helpers of the data editor engine, all working through
 * the shared projectManager. Replacing a PG palette copies the YUV palette from
 * m_paletteUpdateConfirmDialog into the palette asset, sorts it and saves it. Replacing a still
 * image walks every IG object: it repoints composition objects and button state images at the new
 * image, saves the changed assets and marks the IG object virtual. Each object that needs
 * rebuilding is collected in bcInfoList, as it also is by the font replacement and by Encode. The
 * remaining methods check whether an update is allowed, choose output paths through dialogs, map
 * extensions and object types, and build the BdAnalyze checkers for a coding type.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using ODS = QuareTor.Objects.Asset;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Library.EncDec;
using QuareTor.Library.BD;
using QuareTor.Library.Mui;
using QuareTor.Library.BdAnalyze;
using QuareTor.Client.ProjectManager;
using QuareTor.UI.ProgressBar;

using mLibrary = QuareTor.Library;
using oAsset = QuareTor.Objects.Asset;
using oProject = QuareTor.Objects.Project;


using QuareTor.Resource;

namespace QuareTor.Engine.Data
{
	public partial class DataEditorEngine : IEngineControlIF
	{
		#region Encode関連
		#region プレゼンテーショングラフィックスのパレット更新処理
		/// <summary>
		/// プレゼンテーショングラフィックスのパレットを更新します。
		/// </summary>
		/// <param name="pg">プレゼンテーショングラフィックス</param>
		/// <param name="palette">更新対象のパレットアセット</param>
		/// <param name="stillImage_replaced">入れ替え後の静止画アセット</param>
		/// <returns>エラー情報</returns>
		private AuthAppResult UpdatePGPalette(
			ODS.PGAsset pg,
			ODS.IGPGPalette palette,
			ODS.StillImage stillImage_replaced)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			
			// 入れ替え後の静止画から取得したYUVPaletteを取得
			mLibrary.YUVPalette importPalette = new mLibrary.YUVPalette();
			// The assignment inside the condition keeps the dialog's own failure result, so the
			// caller receives that exact code. On failure the asset palette is left untouched,
			// because clearing happens only after this point.
			if (!(result = m_paletteUpdateConfirmDialog.GetYUVPalette(pg, out importPalette)).IsResultSuccess)
			{
				return result;
			}
	
			// サイズ調整
			palette.Clear();

			// lateBindingFlagを解除しておく
			palette.SetLateBindingFlag(false);
	
			// アセットのパレットを更新します。
  			for(int i = 0 ; i < importPalette.EntryCount ; i++)
  			{
  				// Only the first EntryCount entries are copied, in index order. An imported
  				// palette with zero entries leaves the asset palette empty but still sorted and
  				// saved.
  				mLibrary.YUVPaletteEntry entry = importPalette.entries[i];
  				palette.Add(entry);
  			}
			
			// ソートする
			palette.Sort();

			// アセット更新
			result = this.projectManager.SetAsset(palette);
			// The asset is saved after sorting, so the stored palette holds the sorted entries.
			// The result of SetAsset becomes the method's result.
			return  result; 
		}
		#endregion
		#region 挿入ボタンのIGオブジェクト更新処理
		/// <summary>
		/// 挿入ボタンの静止画を差し替える時のIGオブジェクト更新処理
		/// </summary>
		/// <param name="stillImage">差し替える静止画オブジェクト</param>
		/// <param name="bcInfoList">IGデータ再構築が必要なオブジェクト情報のリスト</param>
		/// <returns>エラー情報</returns>
		private AuthAppResult IGCpmUpdateByStillImageReplace(ODS.StillImage stillImage, ref ArrayList bcInfoList)
		{
			// Starts as success, so a project with no IG objects, or none that refers to the
			// image, returns success with bcInfoList unchanged.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			ArrayList igIDList = this.projectManager.GetAllIGObjectID();
			
			// Each IG object is handled in turn. An error at any step returns at once, and assets
			// already written for earlier IG objects are not rolled back here.
			foreach (long igID in igIDList)
			{
				// Fresh lists for each IG object, so composition objects and buttons from one IG
				// object cannot carry over into the next.
				ArrayList compObjectList = new ArrayList();
				ArrayList buttonList = new ArrayList();
				result = this.projectManager.GetIGObjectRefList(igID, ref compObjectList, ref buttonList);
				if (!result.IsResultSuccess)
				{
					return result;
				}
				
				// 該当判定フラグ
				bool isMatch = false;
			
				// Once any composition object or button state image of this IG object matches,
				// isMatch stays true, and it later decides the virtual flag.
				foreach (ODS.CompositionObject compObj in compObjectList)
				{
					// ODSチェック
					bool flg = false;

					if (compObj.ObjectRef != null)
					{
						// For IMAGE_SECONDARY references the match is on the image they were made
						// from (OrigImage), and the reference itself is swapped for the new still
						// image and saved. Other references match on their own ID and are only
						// listed, not rewritten.
						if (ODS.CodingType.IMAGE_SECONDARY == compObj.ObjectRef.CodingType)
						{
							// A reference with coding type IMAGE_SECONDARY is taken to be an
							// OdsAsset; the cast throws InvalidCastException otherwise.
							ODS.OdsAsset ods = (ODS.OdsAsset)compObj.ObjectRef;

							if (ods.OrigImage != null && ods.OrigImage.ID == stillImage.ID)
							{
								isMatch = true;
								flg = true;

								compObj.ObjectRef = stillImage;

								result = WrapSetAsset(compObj);

								if (!result.IsResultSuccess)
								{
									return result;
								}
							}
						}
						else
						{	
							if (compObj.ObjectRef.ID == stillImage.ID)
							{
								isMatch = true;
								flg = true;
							}
						}
					}

					// Every matching composition object is listed for rebuilding, whether it was
					// rewritten or not.
					if (flg == true)
					{
						// IGデータ再構築が必要なオブジェクト情報のリストに登録
						bcInfoList.Add(new ObjectInfo(compObj.ObjectType, compObj.ID));
					}
				}

				foreach (ODS.Button tmpButton in buttonList)
				{
					// Each state is read through its getter, gets a new ObjectRef list, and is
					// written back through its setter only when one of its images matched.
					ODS.NormalStateInfoStruct normalStateInfo = tmpButton.GetNormalStateInfo();
					ODS.SelectedStateInfoStruct selectedStateInfo = tmpButton.GetSelectedStateInfo();
					ODS.ActivatedStateInfoStruct activatedStateInfo = tmpButton.GetActivatedStateInfo();

					ArrayList tmpNormalObjectList = new ArrayList();
					ArrayList tmpSelectedObjectList = new ArrayList();
					ArrayList tmpActivatedObjectList = new ArrayList();

					// ノーマルステート情報の変更
					bool normalFlg = false;

					// The new list keeps every image in its original order and puts stillImage in
					// place of each match. For example, with images A, B, C where only B's
					// OrigImage.ID equals stillImage.ID, the list becomes A, stillImage, C.
					foreach (ODS.StillImage tmpObject in tmpButton.NormalStateInfoDB.ObjectRef)
					{
						ODS.StillImage tmpImage = tmpObject;

						// The foreach cast requires every entry to be a StillImage, and the
						// IMAGE_SECONDARY branch casts further to OdsAsset. An entry matches
						// either as a secondary image derived from the old image or by having the
						// same ID.
						if ((ODS.CodingType.IMAGE_SECONDARY == tmpObject.CodingType
								&& ((ODS.OdsAsset)tmpObject).OrigImage != null
								&& ((ODS.OdsAsset)tmpObject).OrigImage.ID == stillImage.ID)
							|| (tmpObject.ID == stillImage.ID))
						{
							isMatch = true;
							normalFlg = true;
							tmpImage = stillImage;
						}

						tmpNormalObjectList.Add(tmpImage);
					}

					if (normalFlg == true)
					{
						normalStateInfo.ObjectRef.Clear();
						normalStateInfo.ObjectRef = tmpNormalObjectList;
						tmpButton.SetNormalStateInfo(normalStateInfo);
					}

					// セレクトステート情報の変更
					bool selectedFlg = false;

					// Same replacement as for the normal state, applied to the selected-state
					// images.
					foreach (ODS.StillImage tmpObject in tmpButton.SelectedStateInfoDB.ObjectRef)
					{
						ODS.StillImage tmpImage = tmpObject;

						if ((ODS.CodingType.IMAGE_SECONDARY == tmpObject.CodingType
								&& ((ODS.OdsAsset)tmpObject).OrigImage != null
								&& ((ODS.OdsAsset)tmpObject).OrigImage.ID == stillImage.ID)
							|| (tmpObject.ID == stillImage.ID))
						{
							isMatch = true;
							selectedFlg = true;
							tmpImage = stillImage;
						}

						tmpSelectedObjectList.Add(tmpImage);
					}

					if (selectedFlg == true)
					{
						selectedStateInfo.ObjectRef.Clear();
						selectedStateInfo.ObjectRef = tmpSelectedObjectList;
						tmpButton.SetSelectedStateInfo(selectedStateInfo);
					}

					// アクティベートステート情報の変更
					bool activatedFlg = false;

					// Same replacement again, applied to the activated-state images.
					foreach (ODS.StillImage tmpObject in tmpButton.ActivatedStateInfoDB.ObjectRef)
					{
						ODS.StillImage tmpImage = tmpObject;

						if ((ODS.CodingType.IMAGE_SECONDARY == tmpObject.CodingType
								&& ((ODS.OdsAsset)tmpObject).OrigImage != null
								&& ((ODS.OdsAsset)tmpObject).OrigImage.ID == stillImage.ID)
							|| (tmpObject.ID == stillImage.ID))
						{
							isMatch = true;
							activatedFlg = true;
							tmpImage = stillImage;
						}

						tmpActivatedObjectList.Add(tmpImage);
					}

					if (activatedFlg == true)
					{
						activatedStateInfo.ObjectRef.Clear();
						activatedStateInfo.ObjectRef = tmpActivatedObjectList;
						tmpButton.SetActivatedStateInfo(activatedStateInfo);
					}

					// A button is listed and saved once, even when several of its states changed.
					if(normalFlg == true || selectedFlg == true || activatedFlg == true)
					{
						bcInfoList.Add(new ObjectInfo(tmpButton.ObjectType, tmpButton.ID));

						result = WrapSetAsset(tmpButton);
						if (!result.IsResultSuccess)
						{
							// A save failure is returned with code -1 in place of whatever code
							// WrapSetAsset gave.
							result.Code=(AuthAppResultCode)(-1);
							return result;
						}

					}
				}


				// ivifが巻き込みで更新される場合は、virtualフラグをtrueに設定
				if (isMatch == true)
				{
					// Only an IG object that is not yet virtual is flagged and added to
					// bcInfoList. An IG object that is already virtual is not listed here, even
					// though its parts were.
					if (!this.projectManager.IsVirtualAsset(igID))
					{
						result = this.projectManager.SetVirtualFlagByAssetID(igID, true);
						if (!result.IsResultSuccess)
						{
							result.Code=(AuthAppResultCode)(-1);
							return result;
						}
						bcInfoList.Add(new ObjectInfo(ObjectType.IG, igID));
					}
				}
			}
			
			return result;
		}
		#endregion
		#region ボタン情報テキストのIGオブジェクト更新処理
		/// <summary>
		/// ボタン情報テキストのフォントオブジェクトを差し替える時のIGオブジェクト更新処理
		/// </summary>
		/// <param name="fontAsset">差し替えるフォントアセット</param>
		/// <param name="bcInfoList">IGデータ再構築が必要なオブジェクト情報のリスト</param>
		/// <returns>エラー情報</returns>
		private AuthAppResult UpdateObjectByFontReplace(ODS.FontAsset fontAsset, ref ArrayList bcInfoList)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// Lists each region style, across every TextST object, whose font reference has the
			// replaced font's ID. Unlike the still-image case, nothing is rewritten or saved; only
			// bcInfoList grows.
			ArrayList itsIDList = this.projectManager.GetAllTextSTObjectID();

			foreach(long itsID in itsIDList)
			{
				ArrayList compObjectList = new ArrayList();
				result = this.projectManager.GetRegionStyleListByTextSTId(itsID, ref compObjectList);
				if (!result.IsResultSuccess)
				{
					return result;
				}

				foreach (ODS.TextSTRegionStyle tmpRegionStyle  in compObjectList)
				{
					oAsset.FontStruct tmpFontStruct = tmpRegionStyle.Font;
				
					// Region styles without a font reference are skipped.
					if (tmpFontStruct.FontRef != null)
					{
						tmpFontStruct = tmpRegionStyle.Font;
						if (tmpFontStruct.FontRef.ID == fontAsset.ID)
						{
							bcInfoList.Add(new ObjectInfo(ObjectType.TextSTRegionStyle, tmpRegionStyle.ID));
						}
					}
				}
			}
			return result;
		}
		#endregion
		#region オブジェクトの更新可能チェック
		/// <summary>
		/// オブジェクトの更新が可能か判定して、戻り値で応答します。
		/// </summary>
		/// <param name="oldObj">更新前のオブジェクト</param>
		/// <param name="newObj">更新するオブジェクト</param>
		/// <returns>エラー情報</returns>
		public AuthAppResult IsObjectUpdatable(object oldObj, object newObj) 
		{
			// Throwaway lists let callers that need only the verdict use the four-argument
			// overload; what that overload collects is discarded.
			ArrayList updateObjectList = new ArrayList();
			ArrayList updateMsgList = new ArrayList();

			return IsObjectUpdatable(oldObj, newObj, updateObjectList, updateMsgList);
		}

		/// <summary>
		/// オブジェクトの更新が可能か判定して、戻り値で応答します。
		/// </summary>
		/// <param name="oldObj">更新前のオブジェクト</param>
		/// <param name="newObj">更新するオブジェクト</param>
		/// <param name="updateObjectList">うまみ更新可能なオブジェクトリスト</param>
		/// <param name="updateMsgList">うまみ更新不可能な場合の表示用メッセージリスト</param>
		/// <returns>エラー情報</returns>
		public AuthAppResult IsObjectUpdatable(object oldObj, object newObj, ArrayList updateObjectList, ArrayList updateMsgList) 
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			// oldObj must implement IAssetObject; the cast throws otherwise.
			IAssetObject assetObj = (IAssetObject)oldObj;
			
			long objectID = 0;
			// For graphic element types, the reference check runs on the upstream asset found from
			// the object's ID and type. If no upstream asset is found, the check fails with code
			// -1.
			if (IsGraphicElement(assetObj.ObjectType))
			{
				object obj = projectManager.GetUpstreamAssetObject(assetObj.ID, assetObj.ObjectType, ObjectType.Unknown);
				if (obj == null)
				{
					result.Code = (AuthAppResultCode)(-1);
					return result;
				}
				objectID = ((IAssetObject)obj).ID;
			}
			else
			{
				objectID = ((IAssetObject)oldObj).ID;
			}


			// アセットに使用されているかのチェック
			if (this.projectManager.IsAssetReferenced(objectID))
			{
				// A referenced asset must pass IsObjectUpdate. An unreferenced one is checked with
				// IsVideoRefBackColorUpdate only when back color information refers to it;
				// otherwise it passes.
				if (!IsObjectUpdate(oldObj, newObj))
				{
					result.Code = (AuthAppResultCode)(-1);
					return result;
				}
			}
			else
			{
				if (this.projectManager.IsVideoRefByBackColorInfo(objectID))
				{
					if (!IsVideoRefBackColorUpdate(oldObj, newObj))
					{
						result.Code = (AuthAppResultCode)(-1);
						return result;
					}
				}
			}
			

			if (ObjectType.StillImage == assetObj.ObjectType)
			{
				// For still images, each referring object in the table (key is the ID, value is
				// the ObjectType) is fetched and added to updateObjectList. An entry that does not
				// resolve to an IAssetObject stops the check with -1, and entries added before it
				// stay in the list.
				Hashtable retIgUseList = this.projectManager.GetRefInfoByRefObjectId(assetObj.ID, assetObj.ObjectType);
				foreach (DictionaryEntry entry in retIgUseList)
				{					
					object updateObj = this.projectManager.GetAsset((long)entry.Key, (ObjectType)entry.Value);

					if (!(updateObj is IAssetObject))
					{
						result.Code = (AuthAppResultCode)(-1);
						return result;
					}

					updateObjectList.Add((IAssetObject)updateObj);
				}
			}
			else if (ObjectType.Font == assetObj.ObjectType)
			{
				IAssetObject font_new = (IAssetObject)newObj;
				// The font count check applies only when a virtual font is replaced by a
				// non-virtual one. TooManyFonts is shown to the user before returning.
				if (!font_new.IsVirtual && assetObj.IsVirtual)
				{
					// 新フォントの追加条件チェック
					if (!IsAddActualFont(font_new))
					{
						result.Code = AuthAppResultCode.TooManyFonts;
						WrapErrMsgOutPut(result.Code);
						return result;
					}
				}
			}


			return result;
		}
		
		/// <summary>
		/// うまみ対象オブジェクトの更新を実行します。
		/// </summary>
		/// <param name="replaceObj">置き換えるオブジェクト</param>
		/// <returns>エラー情報</returns>
		private AuthAppResult IsObjectUpdatable(object replaceObj)
		{
			// Unlike the public overloads, this one does not judge updatability. It fails only
			// when an upstream asset is missing, and otherwise just records in
			// m_replacedObjectInfo.IsReferenced. That flag is only ever set to true here, so a
			// true value from an earlier call stays.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			
			IAssetObject assetObj = (IAssetObject)replaceObj;
			long objectID = 0;
			if (IsGraphicElement(assetObj.ObjectType))
			{
				object obj = projectManager.GetUpstreamAssetObject(assetObj.ID, assetObj.ObjectType, ObjectType.Unknown);
				if (obj == null)
				{
					result.Code=(AuthAppResultCode)(-1);
					return result;
				}
				objectID = ((IAssetObject)obj).ID;
			}
			else
			{
				objectID = ((IAssetObject)replaceObj).ID;
			}

			
			if (this.projectManager.IsAssetReferenced(objectID))
			{
				m_replacedObjectInfo.IsReferenced = true;
			}

			return result;
		}
		#endregion
		/// <summary>
		/// ファイル出力パスを取得する
		/// <para>EncodedPathが設定されていない場合、EncodedPath指定の為にSaveFileDialogを表示する</para>
		/// </summary>
		/// <param name="objectType">出力ファイルのオブジェクトタイプ</param>
		/// <param name="name">出力ファイル名</param>
		/// <param name="currentPath">現在の出力パス</param>
		/// <returns></returns>
		private string GetEncodePath(ObjectType objectType, string name, string currentPath)
		{
			string path = currentPath;
			string ext;
			// Only IG, PG and TextST have an output extension; any other type returns null before
			// a dialog is shown.
			if (ObjectType.IG == objectType)
			{
				ext = Extension.IG_EX;
			}
			else if (ObjectType.PG == objectType)
			{
				ext = Extension.PG_EX;
			}
			else if (ObjectType.TextST == objectType)
			{
				ext = Extension.TEXTST_EX;
			}
			else
			{
				return null;
			}
			
			// The comparison is case-sensitive, so a name ending in the extension in another
			// letter case gets it appended again. A name without an extension gives an empty
			// string and simply has the extension appended.
			string nameExt = Path.GetExtension(name);
			if (!nameExt.Equals(ext))
			{
				 name += ext;
			}

			// The suggested folder is the current file's folder when that folder exists, and
			// otherwise the project's encode path. Short-circuiting keeps Path.GetDirectoryName
			// from running on a null or empty path.
			if (currentPath == null || currentPath.Length == 0 || !Directory.Exists(Path.GetDirectoryName(currentPath)))
			{
				oProject.ProjectInfoAsset projectInfo = (oProject.ProjectInfoAsset)projectManager.GetProjectInfo();
				if (projectInfo == null)
				{
					return null;
				}
				path = Path.Combine(projectInfo.EncodePath, name);
			}
			else	// currentPath != null
			{
				path = Path.Combine(Path.GetDirectoryName(currentPath), name);
			}
			
			SaveFileDialog sfg = new SaveFileDialog();
			sfg.Filter = "ES File (*" + ext + ") |*" + ext + "|All (*.*)|*.*" ;
			sfg.Title = "Save ES File";
			sfg.DefaultExt = ext;
			sfg.FileName = path;
			sfg.RestoreDirectory = true;
			
			if (sfg.ShowDialog() == DialogResult.OK)
			{
				// Choosing the current path again, or a file that does not exist yet, is accepted.
				// Picking a different existing file shows an error and returns null, as does
				// cancelling the dialog.
				if (currentPath == sfg.FileName ||
					!File.Exists(sfg.FileName))
				{
					return sfg.FileName;
				}
				else
				{
					WrapErrMsgOutPut(AuthAppResultCode.DataEngine_OtherExistingFile, DataEngineErrMsg.OtherExistingFile);
					return null;
				}
			}
			return null;
		}

		/// <summary>
		///  sound.bmdv の出力パスを取得する
		/// </summary>
		/// <param name="projectInfo"></param>
		/// <returns></returns>
		private string GetOutPutPath(oProject.ProjectInfoAsset projectInfo)
		{
			// An empty OutputPath asks the user for a folder, and cancelling that dialog returns
			// null. A null OutputPath is not equal to "" and is returned as is.
			if ("" != projectInfo.OutputPath)
			{
				return projectInfo.OutputPath;
			}

			FolderBrowserDialog dlg = new FolderBrowserDialog();
			dlg.Description = "Please specify the output path of sound.bmdv. ";
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				return dlg.SelectedPath;
			}
			return null;
		}
		#region Encode処理(外部から呼ばれる)
		/// <summary>
		/// Encode処理を行います。
		/// </summary>
		/// <param name="objectType">エンコードするオブジェクトタイプ</param>
		/// <param name="objectID">エンコードするオブジェクトのID</param>
		/// <param name="oldAsset">エンコード前のオブジェクト</param>
		/// <param name="isReferenced">IGObjectで参照しているかどうか</param>
		/// <param name="isRebuildEnc">ENCファイルを再作成するかどうか</param>
		/// <param name="bcInfoList">IGデータ再構築が必要なオブジェクト情報のリスト</param>
		/// <returns>エラー情報</returns>
		public  AuthAppResult Encode(ObjectType objectType ,long objectID ,out object oldAsset, ref bool isReferenced, bool isRebuildEnc, ref ArrayList bcInfoList)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			ArrayList compObjectList = new ArrayList();
			ArrayList buttonList = new ArrayList();

			// oldAsset is assigned before any check, so the caller gets it even on failure. A
			// missing asset, or one that is not an AbstractAsset, fails with -1 before any
			// encoding.
			oldAsset = this.projectManager.GetAsset(objectID, objectType);
			if (oldAsset == null || !(oldAsset is oAsset.AbstractAsset))
			{
				result.Code=(AuthAppResultCode)(-1);
				return result;
			}
				//	IGは別処理
			if (ObjectType.IG == objectType)
			{
				// The button list is filled only after a successful IG encode. For PG and TextST
				// it stays empty, so only an IG encode adds buttons to bcInfoList.
				result = IGEncode(objectType,objectID, isRebuildEnc);
				if (result.IsResultSuccess)
				{
                    //	IGObjectListを取得
					result = this.projectManager.GetIGObjectRefList(objectID, ref compObjectList, ref buttonList);
				}
			}
			else if (ObjectType.PG == objectType)
			{
				result = PGEncode(objectType, objectID,null, isRebuildEnc);
			}
			else if (ObjectType.TextST == objectType)
			{
				#region TextST 20060808追加
				result = TextSTEncode(objectType, objectID);
				#endregion
			}
			else
			{
				result.Code=(AuthAppResultCode)(-1);
				return result;
			}


			if (result.IsResultSuccess)
			{
				// isReferenced is only ever set to true here, never reset, so the caller's initial
				// value carries through when the asset is unreferenced.
				if (this.projectManager.IsAssetReferenced(objectID))
				{
					isReferenced = true;
				}
					foreach (IAssetObject button in buttonList)
					{
						ObjectInfo objInfo = new ObjectInfo(button.ObjectType, button.ID);
						bcInfoList.Add(objInfo);
					}
			}
			return result;
		}
		#endregion
		#region オブジェクトタイプ取得
		/// <summary>
		/// 扱える拡張子かどうかを判定する。
		/// ファイルが存在しているかどうかは対象外。
		/// </summary>
		/// <param name="strPath">判定するファイルパス</param>
		/// <returns>オブジェクトタイプ</returns>
		private ObjectType GetObjectType(string strPath)
		{
			// Null gives Unknown. The extension is lower-cased before matching, and a path without
			// an extension yields an empty string that falls to Unknown.
			ObjectType type = ObjectType.Unknown;

			if (strPath == null)
				return type;

			string strExt = Path.GetExtension(strPath);
			strExt = strExt.ToLower();
			switch (strExt)
			{
				case Extension.IG_EX:
					type =  ObjectType.IG;
					break;
				case Extension.PG_EX:
					type =  ObjectType.PG;
					break;
				case Extension.TEXTST_EX:
					type =  ObjectType.TextST;
					break;
				case Extension.STILL_PNG_EX:
				case Extension.STILL_TIFF_EX:
				case Extension.STILL_TIF_EX:
					type =  ObjectType.StillImage;
					break;
				case Extension.FONT_OTF_EX:
					type =  ObjectType.Font;
					break;
				case Extension.WAV_EX:
					type =  ObjectType.Sound;
					break;
				case Extension.JAR_EX:
					type =  ObjectType.Jar;
					break;
				default:
					type = ObjectType.Unknown;
					break;
			}

			return type;
		}
		#endregion
		#region ファイル拡張子チェック
		/// <summary>
		/// WAVEファイルかどうかを判定します。
		/// </summary>
		/// <param name="strPath">判定するファイルパス</param>
		/// <returns>判定の結果</returns>
		private bool IsWaveFile(string strPath)
		{
			// Unlike GetObjectType, this comparison is case-sensitive, because the extension is
			// not lower-cased.
			string strExt = Path.GetExtension(strPath);
			if (Extension.WAV_EX == strExt)
				return true;
			else
				return false;
		}
		/// <summary>
		/// DTSファイルかどうかを判定します。
		/// </summary>
		/// <param name="strPath">判定するファイルパス</param>
		/// <returns>判定の結果</returns>
		private bool IsDTS(string strPath)
		{
			// Case-sensitive comparison, as in IsWaveFile.
			string strExt = Path.GetExtension(strPath);
			// These extension forms count as DTS: Extension.DTS_EX, Extension.DTSHD_EX (both
			// ".dts") and ".opt".
			if (Extension.DTS_EX == strExt ||
				Extension.DTSHD_EX == strExt ||
				".opt" == strExt)
				return true;
			else
				return false;
		}
		/// <summary>
		/// DDPlusファイルかどうかを判定します。
		/// </summary>
		/// <param name="strPath">判定するファイルパス</param>
		/// <returns>判定の結果</returns>
		private bool IsDDPlus(string strPath)
		{
			string strExt = Path.GetExtension(strPath);
			// DD+ is Extension.DDPLUS_EX (".ec3"), checked on both lines.
			// The second line repeats the first.
			if (Extension.DDPLUS_EX == strExt ||
				Extension.DDPLUS_EX == strExt)
				return true;
			else
				return false;
		}
		#endregion
		#region オブジェクトタイプ取得
		/// <summary>
		/// Returns true for the ten types listed below and false for all others; the initial true
		/// is always overwritten by the switch.
		/// </summary>
		private bool IsParentObjectTypeFolder(ObjectType objectType)
		{
			bool ret = true;

			switch (objectType)
			{
				case ObjectType.Video:
				case ObjectType.Audio:
				case ObjectType.PG:
				case ObjectType.IG:
				case ObjectType.TextST:
				case ObjectType.PICT_ICON:
				case ObjectType.StillImage:
				case ObjectType.Font:
				case ObjectType.Sound:
				case ObjectType.Jar:
					ret = true;
					break;
				default:
					ret = false;
					break;
			}
			return ret;
		}
		/// <summary>
		/// グラフィックFileかどうかのチェック処理
		/// </summary>
		/// <param name="objectType"></param>
		/// <returns></returns>
		public bool IsGraphicElement(ObjectType objectType)
		{
			// True for IG, PG and TextST and their component types. IsObjectUpdatable uses this to
			// check the upstream asset's references instead of the object's own.
			bool ret = true;

			switch (objectType)
			{
				case ObjectType.IG:
				case ObjectType.PG:
				case ObjectType.TextST:
				case ObjectType.IGButton:
				case ObjectType.PGPage:
				case ObjectType.SP_ANI_11:
				case ObjectType.SP_ANI_12:
				case ObjectType.SP_ANI_13:
				case ObjectType.SP_ANI_14:
				case ObjectType.SP_ANI_21:
				case ObjectType.SP_ANI_22:
				case ObjectType.SP_ANI_31:
				case ObjectType.IG_ICS:
				case ObjectType.IG_CLIP:
				case ObjectType.IGPGWindow:
				case ObjectType.IGPGPalette:
				case ObjectType.IGPGObject:
				case ObjectType.PG_IPGOBJECT:
				case ObjectType.IGPGCompositionObject:
				case ObjectType.TextSTDialogStyle:
				case ObjectType.TextSTRegionStyle:
				case ObjectType.TEXTST_USER_CONTENTS:
				case ObjectType.TextSTPalette:
				case ObjectType.TEXTST_SYNCHRONOUS_CTRL:
				case ObjectType.IG_WINCOLOR:
					ret = true;
					break;
				default:
					ret = false;
					break;
			}
			return ret;
		}
		/// <summary>
		/// 更新チェックが必要なアセットかどうかを判定します。
		/// </summary>
		/// <param name="objectType">オブジェクトタイプ</param>
		/// <returns>判定結果</returns>
		private bool IsObjectUpdateCheckAsset(ObjectType objectType)
		{
			// Differs from IsParentObjectTypeFolder: it includes IGButton, PGPage and IG_WINCOLOR
			// but not TextST, PICT_ICON or Jar.
			bool ret = true;

			switch (objectType)
			{
				case ObjectType.Video:
				case ObjectType.Audio:
				case ObjectType.PG:
				case ObjectType.IG:
				case ObjectType.StillImage:
				case ObjectType.Font:
				case ObjectType.Sound:
				case ObjectType.IGButton:
				case ObjectType.PGPage:
				case ObjectType.IG_WINCOLOR:
					ret = true;
					break;
				default:
					ret = false;
					break;
			}
			return ret;
		}
		/// <summary>
		/// MUIファイルが必要なオブジェクトかどうかを判定します。
		/// </summary>
		/// <param name="objectType">オブジェクトタイプ</param>
		/// <returns>判定結果</returns>
		private bool IsObjectTypeNecessaryMuiFile(ObjectType objectType)
		{
			// True only for Video, Audio, PG, IG and TextST.
			bool ret = true;

			switch (objectType)
			{
				case ObjectType.Video:
				case ObjectType.Audio:
				case ObjectType.PG:
				case ObjectType.IG:
				case ObjectType.TextST:
					ret = true;
					break;
				default:
					ret = false;
					break;
			}
			return ret;
		}
		/// <summary>
		/// Bd 規格チェックが必要なオブジェクトかどうかを判定します。
		/// </summary>
		/// <param name="objectType">オブジェクトタイプ</param>
		/// <returns>判定結果</returns>
		private bool IsBdSpecCheckAsset(ObjectType objectType)
		{
			bool ret = true;

			// PG, TextST and PICT_ICON are listed on their own but give the same false as the
			// default.
			switch (objectType)
			{
				case ObjectType.Video:
				case ObjectType.Audio:
				case ObjectType.StillImage:
				case ObjectType.Font:
				case ObjectType.Sound:
					ret = true;
					break;
				case ObjectType.PG:
				case ObjectType.TextST:
				case ObjectType.PICT_ICON:
					ret = false;
					break;
				default:
					ret = false;
					break;
			}
			return ret;
		}
		/// <summary>
		/// BDANAYLYZECLASSを取得する。
		/// null=>出て行く
		/// </summary>
		/// <param name="codingType">オブジェクトタイプ</param>
		/// <param name="assetClass">アセットオブジェクト</param>
		/// <param name="bdAnalyzeClassList">BdAnalyzeクラスのリスト</param>
		private void GetBdAnalyzeClass(oAsset.CodingType codingType, object assetClass, ref ArrayList bdAnalyzeClassList)
		{
			// Appends zero, one or two analyzers. The three video codings add a primary and a
			// secondary analyzer, and the other listed codings add one. An unlisted coding, a
			// non-AbstractAsset, a missing MPEG-2 MUI file or a missing wave path adds none, with
			// no error reported.
			IBdAnalyze bdAnalizeClass = null;
			IBdAnalyze bdAnalizeClassForSecondary = null;

			if (!(assetClass is oAsset.AbstractAsset))
			{
				return;
			}
			switch (codingType)
			{
				case oAsset.CodingType.Video_MPEG2:
					// MPEG-2 needs the VideoAsset's MUIFile for the primary analyzer; without it,
					// neither analyzer is added.
					if (!(assetClass is oAsset.VideoAsset))
					{
						return;
					}
					oAsset.VideoAsset video = (oAsset.VideoAsset)assetClass;
					if (video.MUIFile == null)
					{
						return;
					}
					bdAnalizeClass = new BdMpeg2Analyze(video.MUIFile);
					bdAnalizeClassForSecondary = new BdMpeg2ForSecondaryAnalyze();
					break;

				case oAsset.CodingType.Video_MPEG4AVC:
					bdAnalizeClass = new BdMpeg4AVCAnalyze();
					bdAnalizeClassForSecondary = new BdMpeg4AVCForSecondaryAnalyze();
					break;

				case oAsset.CodingType.Video_VC1:
					bdAnalizeClass = new BdVC1Analyze();
					bdAnalizeClassForSecondary = new BdVC1ForSecondaryAnalyze();
					break;

				case oAsset.CodingType.Audio_Wave:
					if (!(assetClass is oAsset.AudioWave))
					{
						return;
					}
					oAsset.AudioWave wave = (oAsset.AudioWave)assetClass;
					// The wave analyzer is built from the path that GetFilePath derives from the
					// ES file path and the MUI extension. A null path adds nothing.
					string wavePath = GetFilePath(wave.EsFilePath, Extension.MUI_EX);
					if (wavePath == null)
					{
						return;
					}
					bdAnalizeClass = new BdWaveAnalyze(wavePath);
					break;

				case oAsset.CodingType.Audio_AC3:
					bdAnalizeClass = new BdAc3Analyze();
					break;

				case oAsset.CodingType.Audio_DTS:
					bdAnalizeClass = new BdDtsAnalyze();
					break;

				case oAsset.CodingType.Still_PNG:
				case oAsset.CodingType.Still_TIFF:
					bdAnalizeClass = new BdStillImageAnalyze();
					break;

				case oAsset.CodingType.Font_OpenType:
					bdAnalizeClass = new BdFontAnalyze();
					break;

				case oAsset.CodingType.Sound_Wave:
					bdAnalizeClass = new BdSoundWaveAnalyze();
					break;

				case oAsset.CodingType.Audio_DolbyDigitalPlus_Primary:
					bdAnalizeClass = new BdDDPlusForPrimaryAnalyze();
					break;

				case oAsset.CodingType.Audio_DolbyDigitalPlus_Secondary:
					bdAnalizeClass = new BdDDPlusForSecondaryAnalyze();
					break;
					
				case oAsset.CodingType.Audio_DolbyLossless:
					bdAnalizeClass = new BdDolbyLosslessAnalyze();
					break;

                case oAsset.CodingType.Audio_DTSHD:
					bdAnalizeClass = new BdDTSHDForPrimaryAnalyze();
					break;

				case oAsset.CodingType.Audio_DTSHDLBR_Secondary:
					bdAnalizeClass = new BdDTSHDLBRForSecondaryAnalyze();					
					break;

				case oAsset.CodingType.Jar:
					bdAnalizeClass = new BdJarAnalyze();
					break;
			}
			// The primary analyzer is appended before the secondary one, so callers see them in
			// that order.
			if (bdAnalizeClass != null)
			{
				bdAnalyzeClassList.Add(bdAnalizeClass);
			}
			if (bdAnalizeClassForSecondary != null)
			{
				bdAnalyzeClassList.Add(bdAnalizeClassForSecondary);
			}
		}

		#endregion
		#endregion
	}

}
