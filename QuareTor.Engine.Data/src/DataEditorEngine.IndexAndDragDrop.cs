/*
 * Supports deleting, moving and importing assets in the project tree. GetGraphicObjectIndex finds
 * the zero-based position of a removed child under its parent, so a list-only delete can map an
 * index back to an ID. SetObjectRefODS and the move helpers rewrite image references: still images
 * get new IDs recorded in an old-to-new ID list, and references to 12-bit IG ODS assets are
 * switched back to their original still images. Other members pick the lowest free button numeric
 * value, compare or re-time frame rates, and reject an import whose graphic ES file path is
 * already used. Project lookups and saves go through the projectManager field.
 */
using System;
using System.Collections;


using QuareTor.Client;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.Library.BDNImport;
using QuareTor.Library.BdAnalyze;
using QuareTor.Library.EncDec;
using QuareTor.Library.Mui;
using QuareTor.Objects.Asset;

namespace QuareTor.Engine.Data
{
	/// <summary>
	/// DataEngineクラスです。
	/// </summary>
	public partial class DataEditorEngine : IEngineControlIF
	{
		#region 削除リストアイテムが何番目であるか調査する。これは、Treeで選択した時に、対象のID
		// 	を保持するためであり、リスト表示中に、リストだけ削除した時に、IndexからIDを得るのに
		// 	使用している。
		// ・リストの削除・・・（公開メソッド：WrapDelListAsset）からの使用

		/// <summary>
		///  削除リストアイテムが何番目であるか調査する。これは、Treeで選択した時に、対象のID
		///  を保持するためであり、リスト表示中に、リストだけ削除した時に、IndexからIDを得るのに
		///  使用している。
		/// </summary>
		/// <param name="parentObject">削除するものの親オブジェクト</param>
		/// <param name="removeObj">削除するオブジェクト</param>
		/// <param name="removeIndex">削除するオブジェクトのインデックス０オリジン</param>
		/// <returns>処理結果の取得（失敗する場合は、削除するオブジェクトのIndexを-1にして返す）</returns>
		public AuthAppResult GetGraphicObjectIndex(object parentObject, object removeObj, ref int removeIndex)
		{
			// The result starts as Success and becomes Error only when the parent or child is not
			// of the expected type. Not finding the child is still Success.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// A null parent returns Success without writing removeIndex, so the caller's value is
			// left as it was.
			if (parentObject == null)
			{
				return result;
			}

			int index = 0;

			if (!(parentObject is QuareTor.Common.Interface.IAssetObject))
			{
				result.Code = AuthAppResultCode.Error;
				return result;
			}

			QuareTor.Common.Interface.IAssetObject parent = (QuareTor.Common.Interface.IAssetObject)parentObject;

			// An Al parent is treated as having no indexable children. Success is returned and
			// removeIndex is not touched.
			if (ObjectType.Al == parent.ObjectType)
			{
				return result;
			}

			if (!(removeObj is QuareTor.Common.Interface.IAssetObject))
			{
				result.Code = AuthAppResultCode.Error;
				return result;
			}

			QuareTor.Common.Interface.IAssetObject assetObj = (QuareTor.Common.Interface.IAssetObject)removeObj;


			// Each case first checks that the parent has the concrete type that owns this kind of
			// child. It then counts entries in that child collection until the IDs match. For
			// example, if an IGAsset has Epochs with IDs 10, 20 and 30, removing the epoch with ID
			// 20 sets removeIndex to 1. If no ID matches, the loop ends at break and removeIndex
			// keeps its incoming value.
			switch (assetObj.ObjectType)
			{
				case ObjectType.IGEpoch:
					if (!(parentObject is IGAsset))
					{
						result.Code = AuthAppResultCode.Error;
						return result;
					}
					IGAsset igAsset = (IGAsset)parentObject;
					foreach (IGEpoch epoch in igAsset.Epochs)
					{
						if (assetObj.ID == epoch.ID)
						{
							removeIndex = index;
							return result;      // 終了
						}
						index++;
					}
					break;
				case ObjectType.IGDisplaySet:
					if (!(parentObject is IGEpoch))
					{
						result.Code = AuthAppResultCode.Error;
						return result;
					}
					IGEpoch igEpoch = (IGEpoch)parentObject;
					foreach (IGDisplaySet ds in igEpoch.DisplaySets)
					{
						if (assetObj.ID == ds.ID)
						{
							removeIndex = index;
							return result;      // 終了
						}
						index++;
					}
					break;
				case ObjectType.IGPage:
					if (!(parentObject is IGDisplaySet))
					{
						result.Code = AuthAppResultCode.Error;
						return result;
					}
					IGDisplaySet igDs = (IGDisplaySet)parentObject;
					foreach (IGPage page in igDs.Pages)
					{
						if (assetObj.ID == page.ID)
						{
							removeIndex = index;
							return result;      // 終了
						}
						index++;
					}
					break;
				case ObjectType.IGEffect:
					if (!(parentObject is EffectSequence))
					{
						result.Code = AuthAppResultCode.Error;
						return result;
					}

					EffectSequence effectSequence = (EffectSequence)parentObject;
					foreach (Effect effect in effectSequence.Effects)
					{
						if (assetObj.ID == effect.ID)
						{
							removeIndex = index;
							return result;      // 終了
						}
						index++;
					}
					break;
				case ObjectType.IGButtonOverlapGroup:
					if (!(parentObject is IGPage))
					{
						result.Code = AuthAppResultCode.Error;
						return result;
					}
					IGPage igPage = (IGPage)parentObject;
					foreach (ButtonOverlapGroup overlapGroup in igPage.ButtonOverlapGroup)
					{
						if (assetObj.ID == overlapGroup.ID)
						{
							removeIndex = index;
							return result;      // 終了
						}
						index++;
					}
					break;

				case ObjectType.IGButton:
					if (!(parentObject is ButtonOverlapGroup))
					{
						result.Code = AuthAppResultCode.Error;
						return result;
					}

					ButtonOverlapGroup buttonOverlapGroup = (ButtonOverlapGroup)parentObject;
					foreach (Button button in buttonOverlapGroup.Buttons)
					{
						if (assetObj.ID == button.ID)
						{
							removeIndex = index;
							return result;      // 終了
						}
						index++;
					}
					break;

				case ObjectType.PGEpoch:
					if (!(parentObject is PGAsset))
					{
						result.Code = AuthAppResultCode.Error;
						return result;
					}

					PGAsset pGAsset = (PGAsset)parentObject;
					// PG parents go through FetchGraphicAsset before their collections are
					// enumerated, unlike the IG parents above. The PG epoch and PG display set
					// branches below do the same.
					FetchGraphicAsset(pGAsset, false);

					foreach (PGEpoch epoch in pGAsset.Epochs)
					{
						if (assetObj.ID == epoch.ID)
						{
							removeIndex = index;
							return result;      // 終了
						}
						index++;
					}
					break;

				case ObjectType.PGDisplaySet:
					if (!(parentObject is PGEpoch))
					{
						result.Code = AuthAppResultCode.Error;
						return result;
					}

					PGEpoch pGEpoch = (PGEpoch)parentObject;
					FetchGraphicAsset(pGEpoch, false);

					foreach (PGDisplaySet ds in pGEpoch.DisplaySets)
					{
						if (assetObj.ID == ds.ID)
						{
							removeIndex = index;
							return result;      // 終了
						}
						index++;
					}
					break;

				// A Dual object always reports position 0, whatever its parent is.
				case ObjectType.Dual:
					removeIndex = 0;
					return result;

				case ObjectType.TextSTDialogPresentation:
					if (!(parentObject is TextSTAsset))
					{
						result.Code = AuthAppResultCode.Error;
						return result;
					}

					TextSTAsset textSTAsset = (TextSTAsset)parentObject;

					foreach (TextSTDialogPresentation dialogPresentation in textSTAsset.DialogPresentations)
					{
						if (assetObj.ID == dialogPresentation.ID)
						{
							removeIndex = index;
							return result;      // 終了
						}
						index++;
					}
					break;

				case ObjectType.TextSTRegionStyle:
					if (!(parentObject is TextSTDialogStyle))
					{
						result.Code = AuthAppResultCode.Error;
						return result;
					}

					TextSTDialogStyle textSTDialogStyle = (TextSTDialogStyle)parentObject;

					foreach (TextSTRegionStyle regionStyle in textSTDialogStyle.RegionStyles)
					{
						if (assetObj.ID == regionStyle.ID)
						{
							removeIndex = index;
							return result;      // 終了
						}
						index++;
					}
					break;

				case ObjectType.TextSTUserControlStyle:
					if (!(parentObject is TextSTRegionStyle))
					{
						result.Code = AuthAppResultCode.Error;
						return result;
					}

					TextSTRegionStyle textSTRegionStyle = (TextSTRegionStyle)parentObject;

					foreach (TextSTUserControlStyle userControlStyle in textSTRegionStyle.UserControls)
					{
						if (assetObj.ID == userControlStyle.ID)
						{
							removeIndex = index;
							return result;      // 終了
						}
						index++;
					}
					break;

				case ObjectType.TextSTDialogRegion:
					if (!(parentObject is TextSTDialogPresentation))
					{
						result.Code = AuthAppResultCode.Error;
						return result;
					}

					TextSTDialogPresentation textSTDialogPresentation = (TextSTDialogPresentation)parentObject;

					foreach (TextSTDialogRegion dialogRegion in textSTDialogPresentation.DialogRegions)
					{
						if (assetObj.ID == dialogRegion.ID)
						{
							removeIndex = index;
							return result;      // 終了
						}
						index++;
					}
					break;

				// Palettes are searched only under an IGDisplaySet. Under a PGDisplaySet the index
				// is reported as -1, and under any other parent type removeIndex is left
				// unchanged.
				case ObjectType.IGPGPalette:
					if (ObjectType.IGDisplaySet == parent.ObjectType)
					{
						if (!(parentObject is IGDisplaySet))
						{
							result.Code = AuthAppResultCode.Error;
							return result;
						}

						IGDisplaySet igDisplaySet = (IGDisplaySet)parentObject;

						foreach (IGPGPalette igPgPalette in igDisplaySet.Palettes)
						{
							if (assetObj.ID == igPgPalette.ID)
							{
								removeIndex = index;
								return result;      // 終了
							}
							index++;
						}
					}
					else if (ObjectType.PGDisplaySet == parent.ObjectType)
					{
						removeIndex = -1;
					}
					break;

				// A window can belong to an IG effect sequence or a PG epoch. The branch is
				// therefore chosen by the parent's ObjectType before the concrete type is checked.
				case ObjectType.IGPGWindow:
					if (ObjectType.IGEffectSequence == parent.ObjectType)
					{
						if (!(parentObject is EffectSequence))
						{
							result.Code = AuthAppResultCode.Error;
							return result;
						}
						EffectSequence effSeq = (EffectSequence)parentObject;
						foreach (Window window in effSeq.Windows)
						{
							if (assetObj.ID == window.ID)
							{
								removeIndex = index;
								return result;      // 終了
							}
							index++;
						}
					}
					else if (ObjectType.PGEpoch == parent.ObjectType)
					{
						if (!(parentObject is PGEpoch))
						{
							result.Code = AuthAppResultCode.Error;
							return result;
						}

						PGEpoch pGEpoch2 = (PGEpoch)parentObject;
						FetchGraphicAsset(pGEpoch2, false);

						foreach (Window window in pGEpoch2.Windows)
						{
							if (assetObj.ID == window.ID)
							{
								removeIndex = index;
								return result;      // 終了
							}
							index++;
						}
					}
					break;

				// Composition objects are looked up in the same way, in an Effect or a
				// PGDisplaySet depending on the parent's ObjectType.
				case ObjectType.IGPGCompositionObject:
					if (ObjectType.IGEffect == parent.ObjectType)
					{
						if (!(parentObject is Effect))
						{
							result.Code = AuthAppResultCode.Error;
							return result;
						}
						QuareTor.Objects.Asset.Effect effect = (QuareTor.Objects.Asset.Effect)parentObject;
						foreach (CompositionObject comp in effect.CompositionObjects)
						{
							if (assetObj.ID == comp.ID)
							{
								removeIndex = index;
								return result;      // 終了
							}
							index++;
						}
					}
					else if (ObjectType.PGDisplaySet == parent.ObjectType)
					{
						if (!(parentObject is PGDisplaySet))
						{
							result.Code = AuthAppResultCode.Error;
							return result;
						}
						PGDisplaySet pGDisplaySet = (PGDisplaySet)parentObject;
						FetchGraphicAsset(pGDisplaySet, false);

						foreach (CompositionObject comp in pGDisplaySet.CompositionObject)
						{
							if (assetObj.ID == comp.ID)
							{
								removeIndex = index;
								return result;      // 終了
							}
							index++;
						}
					}
					break;

				// 上記資料仕様書にないため -1 を返す
				case ObjectType.Object:						// 未定義
				case ObjectType.Header:						// 未定義
				case ObjectType.IGEffectSequence:
				case ObjectType.RelatedAssetID:				// 未定義
				case ObjectType.TextSTDialogStyle:			// 未定義
				case ObjectType.AssetKeyList:				// 未定義
					// These types report -1 as their index. A type not named in the switch leaves
					// removeIndex unchanged and still returns Success.
					removeIndex = -1;
					break;

			} // switch( assetObj.ObjectType )

			return result;
		} // public Common.Error.AuthAppResult GetGraphicObjectIndex(object parentObject, object removeObj, ref int removeIndex)
		#endregion

		// ========== ここから：StillImage のODSに対応 ==========
		public AuthAppResult SetObjectRefODS(ref ArrayList compareObjectIdList, StillImage stillImage, AbstractAsset topObject, out OdsAsset setStillImage)
		{
			// compareObjectIdList holds CheckIDStruct pairs of old and new IDs and is shared
			// across calls. A still image seen again reuses the asset created the first time
			// instead of being registered twice.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			// The out parameter always gets a fresh OdsAsset first. On the Error path the caller
			// therefore receives an object with no path or ID copied in.
			setStillImage = new OdsAsset();

			foreach (CheckIDStruct id in compareObjectIdList)
			{
				if (id.OldObjectID == stillImage.ID)
				{
					// For an image that is already mapped, the new ID is looked up as an
					// IGPGObject. Only an OdsAsset result fills the out object; anything else
					// turns the result into Error.
					object retAsset = projectManager.GetAsset(id.NewObjectID, ObjectType.IGPGObject);
					if (retAsset is OdsAsset)
					{
						setStillImage.FilePath = ((OdsAsset)retAsset).FilePath;
						setStillImage.ID = ((OdsAsset)retAsset).ID;
					}
					else
					{
						result.Code = AuthAppResultCode.Error;

					}
					return result;
				}
			}

			// The old ID must be captured here, because the next lines overwrite stillImage.ID in
			// place.
			CheckIDStruct setId = new CheckIDStruct();
			setId.OldObjectID = stillImage.ID;

			// The passed-in still image itself is modified: it takes the top object's file path
			// and a new application ID.
			stillImage.FilePath = topObject.FilePath;
			stillImage.ID = projectManager.GetNewId(NumberingType.ApplicationId);

			setId.NewObjectID = stillImage.ID;
			compareObjectIdList.Add(setId);
			long retSetID = 0;

			setStillImage.FilePath = stillImage.FilePath;
			setStillImage.ID = stillImage.ID;
			// The mapping is added before WrapAddAsset runs. The ID returned through retSetID is
			// not used, and the method returns whatever WrapAddAsset returns.
			return WrapAddAsset(stillImage, ref retSetID);
		}
		#region SetButtonNumericSelectValue
		/// <summary>
		///  ボタンの番号数値選択値(ButtonNumericSelectValue)を空き番号にセットする
		/// </summary>
		/// <param name="button">ボタンオブジェクト</param>
		/// <param name="prjmng">プロジェクトマネージャ</param>
		/// <returns>処理結果</returns>
		public static AuthAppResult SetButtonNumericSelectValue(Button button, ProjectMng prjmng)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// 親のPageを取得
			object parent;
			// The page is reached from the button's parent ID, going up through the overlap group.
			// Anything other than an IGPage gives Error and leaves the button unchanged.
			parent = prjmng.GetUpstreamAssetObject(button.ParentObjectID, ObjectType.IGButtonOverlapGroup, ObjectType.IGPage);
			if (!(parent is IGPage))
			{
				result.Code = AuthAppResultCode.Error;
				return result;
			}
			IGPage parentPage = (IGPage)parent;

			// 全ボタンの番号数値を取得
			ArrayList numericList = new ArrayList();
			// Values are gathered from every overlap group on the page. This includes the button
			// itself if it is already attached there.
			foreach (ButtonOverlapGroup overlapGroup in parentPage.ButtonOverlapGroup)
			{
				foreach (Button but in overlapGroup.Buttons)
				{
					numericList.Add(but.ButtonNumericSelectValue);
				}
			}

			// 空き番号のSelectValueを取得
			for (ushort numeric = 0; numeric < 10000; numeric++)
			{
				// The lowest value from 0 to 9999 that is not in the list is chosen. For example,
				// if buttons use 0, 1 and 3, the button gets 2. If all 10000 values are taken, the
				// result is Error and the button keeps its old value.
				bool isUsed = false;
				foreach (ushort num in numericList)
				{
					if (num == numeric)
					{
						isUsed = true;
						break;
					}
				}
				if (!isUsed)
				{
					button.ButtonNumericSelectValue = numeric;
					return result;
				}
			}
			// ここまで来たら空きなし
			result.Code = AuthAppResultCode.Error;
			return result;
		}
		#endregion

		/// <summary>
		/// ページの使ってない番号数値を取得する
		/// </summary>
		/// <param name="pageObject">ページオブジェクト</param>
		/// <returns>取得番号値（ushortだけど、intで返す）</returns>
		public static int GetButtonNumericSelectValue(object pageObject)
		{
			// Runs the same search as SetButtonNumericSelectValue but only reports the value,
			// without assigning it. It returns the lowest free number from 0 to 9999 as an int, or
			// -1 when the object is not an IGPage or every number is used. For example, with used
			// values 0 and 2 it returns 1.
			if (!(pageObject is IGPage))
			{
				return -1;
			}
			IGPage parentPage = (IGPage)pageObject;

			// 全ボタンの番号数値を取得
			ArrayList numericList = new ArrayList();
			foreach (ButtonOverlapGroup overlapGroup in parentPage.ButtonOverlapGroup)
			{
				foreach (Button but in overlapGroup.Buttons)
				{
					numericList.Add(but.ButtonNumericSelectValue);
				}
			}

			// 空き番号のSelectValueを取得
			for (ushort numeric = 0; numeric < 10000; numeric++)
			{
				bool isUsed = false;
				foreach (ushort num in numericList)
				{
					if (num == numeric)
					{
						isUsed = true;
						break;
					}
				}
				if (!isUsed)
				{
					return (int)numeric;
				}
			}
			// ここまで来たら空きなし
			return -1;
		}
		#region IsVideoRefBackColorUpdate
		/// <summary>
		/// オブジェクトのビデオリファレンスを見てフレームレートのチェックをする
		/// </summary>
		/// <param name="oldObj">変更前のオブジェクト</param>
		/// <param name="newObj">変更するオブジェクト</param>
		/// <returns>変更OKならTrue</returns>
		public bool IsVideoRefBackColorUpdate(object oldObj, object newObj)
		{
			// Each failing check reports an error through WrapErrMsgOutPut before returning false,
			// so callers need only the boolean.
			if (!(oldObj is VideoAsset))
			{
				this.WrapErrMsgOutPut(AuthAppResultCode.Error);
				return false;
			}
			if (!(newObj is VideoAsset))
			{
				this.WrapErrMsgOutPut(AuthAppResultCode.Error);
				return false;
			}
			VideoAsset oldAsset = (VideoAsset)oldObj;
			VideoAsset newAsset = (VideoAsset)newObj;

			// Only FrameRateCode is compared. A replacement video with a different rate is
			// rejected with the frame-rate-different message.
			if (oldAsset.FrameRateCode != newAsset.FrameRateCode)
			{
				this.WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.FrameRateDifferent);
				return false;
			}
			return true;
		}

		/// <summary>
		/// オブジェクトから直下のオブジェクトリストを取得し、
		/// IGDisplaySetとPageのビデオリファレンスを見てフレームレートのチェックをする
		/// </summary>
		/// <param name="checkObject">チェックするオブジェクト（変更しようとしたオブジェクト）</param>
		/// <param name="frameRate">変更しようとするフレームレート</param>
		/// <param name="childObjectList">チェックするオブジェクトの直下のオブジェクトリスト</param>
		/// <returns>変更OKならTrue</returns>
		private bool IsSameFrameRateBackColorInfo(object checkObject, VideoFrameRate frameRate, ArrayList childObjectList)
		{
			// checkObject is used only for the type check. The actual comparison is done by the
			// ArrayList overload on childObjectList.
			if (!(checkObject is IAssetObject))
			{
				return false;
			}
			IAssetObject assetObj = (IAssetObject)checkObject;

			if (!this.IsSameFrameRateBackColorInfo(childObjectList, frameRate))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// リストからオブジェクトを取得し、IGPage / ODSのビデオリファレンスを見てフレームレートのチェックをする
		/// </summary>
		/// <param name="srcList">チェックするオブジェクトが入ったリスト</param>
		/// <param name="frameRate">変更しようとするフレームレート</param>
		/// <returns>変更OKならTrue</returns>
		private bool IsSameFrameRateBackColorInfo(ArrayList srcList, VideoFrameRate frameRate)
		{
			// Collects back colors from pages, effects, PG display sets and Text ST dialog
			// presentations, but only when their BackColorInfo has a video reference. Other object
			// types are ignored.
			ArrayList backColorList = new ArrayList();
			foreach (IAssetObject assetObj in srcList)
			{
				switch (assetObj.ObjectType)
				{
					case ObjectType.IGPage:
						IGPage page = (IGPage)assetObj;
						if (null != page.BackColorInfo.VideoRef)
						{
							backColorList.Add(page.BackColorInfo);
						}
						break;
					case ObjectType.IGEffect:
						Effect effect = (Effect)assetObj;
						if (null != effect.BackColorInfo.VideoRef)
						{
							backColorList.Add(effect.BackColorInfo);
						}
						break;
					case ObjectType.PGDisplaySet:
						PGDisplaySet pdialogPresentation = (PGDisplaySet)assetObj;
						if (null != pdialogPresentation.BackColorInfo.VideoRef)
						{
							backColorList.Add(pdialogPresentation.BackColorInfo);
						}
						break;
					case ObjectType.TextSTDialogPresentation:
						TextSTDialogPresentation dialogPresentation = (TextSTDialogPresentation)assetObj;
						if (null != dialogPresentation.BackColorInfo.VideoRef)
						{
							backColorList.Add(dialogPresentation.BackColorInfo);
						}
						break;

					default:
						break;
				}
			}

			// With no video-referenced back colors there is nothing to conflict with, so any frame
			// rate is accepted.
			if (0 == backColorList.Count)
			{
				return true;
			}

			// Every collected entry has a non-null VideoRef, so the loop always replaces this
			// initial value with the first entry's frame rate. Later entries are not compared.
			VideoFrameRate compareFrame = (VideoFrameRate)(-1);
			foreach (BackColorInfo backColorInfo in backColorList)
			{
				if (null != backColorInfo.VideoRef)
				{
					compareFrame = backColorInfo.VideoRef.FrameRateCode;
					break;
				}
			}
			// For example, if the first collected page references a video whose FrameRateCode
			// differs from frameRate, the change is refused even when other entries match.
			if (frameRate != compareFrame)
			{
				return false;
			}
			return true;
		}
		#endregion

		#region ドラッグ＆ドロップ用
		#region DisplaySetUpdateByMove
		/// <summary>
		/// IGDisplaySetとPGDisplaySetのフレームレートを指定したフレームレートに変更する
		/// </summary>
		/// <param name="childObjectList">IGDisplaySetとPGDisplaySetが入っているリスト</param>
		/// <param name="srcFrameRate">現在のフレームレート</param>
		/// <param name="dstFrameRate">指定フレームレート</param>
		/// <returns>OK ならTrue</returns>
		private bool DisplaySetUpdateByMove(ArrayList childObjectList, VideoFrameRate srcFrameRate, VideoFrameRate dstFrameRate)
		{
			// TimeBase取得
			TCFrameMode srcTimeBase = VideoAsset.ConvertToTCFrameMode(srcFrameRate);
			// Each time value is converted twice: the PTS becomes a timecode under the source time
			// base, then a PTS under the destination time base. The timecode stays the same while
			// the tick value follows the new rate.
			TCFrameMode dstTimeBase = VideoAsset.ConvertToTCFrameMode(dstFrameRate);

			foreach (IAssetObject assetObj in childObjectList)
			{
				switch (assetObj.ObjectType)
				{
					case ObjectType.IGDisplaySet:
						if (!(assetObj is IGDisplaySet))
						{
							return false;
						}
						IGDisplaySet ds = (IGDisplaySet)assetObj;

						// TimeConverter 使用して TimeCode へ変換し、現在の動画のフレームレートから変換したいレートに変更する
						TimeCode lTC = TimeConverter.PTSToTimeCode(ds.GetPts(), srcTimeBase, false);
						// All four display set times (PTS, selection timeout, composition timeout
						// and user timeout) are converted the same way. Each setter also receives
						// dstFrameRate.
						ds.SetPts(dstFrameRate, TimeConverter.TimeCodeToPTS(lTC, dstTimeBase, false));
						TimeCode lTCS = TimeConverter.PTSToTimeCode(ds.GetSelectionTimeoutPts(), srcTimeBase, false);
						ds.SetSelectionTimeoutPts(dstFrameRate, TimeConverter.TimeCodeToPTS(lTCS, dstTimeBase, false));
						TimeCode lTCC = TimeConverter.PTSToTimeCode(ds.GetCompositionTimeoutPts(), srcTimeBase, false);
						ds.SetCompositionTimeoutPts(dstFrameRate, TimeConverter.TimeCodeToPTS(lTCC, dstTimeBase, false));
						TimeCode lTCSu = TimeConverter.PTSToTimeCode(ds.GetUserTumeoutDuration(), srcTimeBase, false);
						// The user timeout setter takes a uint, so the converted PTS is cast down
						// before it is stored.
						ds.SetUserTumeoutDuration(dstFrameRate, (uint)TimeConverter.TimeCodeToPTS(lTCSu, dstTimeBase, false));
						// Each display set is saved as soon as it is converted. A failed save
						// returns false at once, and earlier items in the list stay saved.
						if (!projectManager.SetAsset(ds).IsResultSuccess)
						{
							return false;
						}
						break;
					case ObjectType.PGDisplaySet:
						if (!(assetObj is PGDisplaySet))
						{
							return false;
						}
						PGDisplaySet pgDs = (PGDisplaySet)assetObj;

						// For PG display sets, only the page's start and end times are re-timed.
						TimeCode lTCST = TimeConverter.PTSToTimeCode(pgDs.Page.StartTime, srcTimeBase, false);
						pgDs.Page.StartTime = TimeConverter.TimeCodeToPTS(lTCST, dstTimeBase, false);

						TimeCode lTCET = TimeConverter.PTSToTimeCode(pgDs.Page.EndTime, srcTimeBase, false);
						pgDs.Page.EndTime = TimeConverter.TimeCodeToPTS(lTCET, dstTimeBase, false);

						if (!projectManager.SetAsset(pgDs).IsResultSuccess)
						{
							return false;
						}
						break;

					// Objects other than IG and PG display sets pass through unchanged.
					default:
						break;
				}
			}
			return true;
		}
		#endregion

		/// <summary>
		/// リストの中にあるオブジェクトを順番に判断し、参照のアセットが12BitIG のものは参照をスチルアセットにセットする
		///  （１２ｂｉｔのものはエンコードしませんのでスチルアセットを参照させます）
		/// </summary>
		/// <param name="childObjectList">オブジェクトが入ったリスト</param>
		/// <returns>OK ならTrue</returns>
		private bool refImageUpdateByMove(ArrayList childObjectList)
		{
			// Only composition objects and buttons are touched. The first type mismatch or failed
			// save stops the loop with false.
			foreach (IAssetObject assetObj in childObjectList)
			{
				switch (assetObj.ObjectType)
				{
					case ObjectType.IGPGCompositionObject:
						if (!(assetObj is CompositionObject))
						{
							return false;
						}
						CompositionObject comp = (CompositionObject)assetObj;
						// References that are missing, or not coded as NinetyTwelveBitIg, are left
						// alone. Only those ODS assets are replaced by their original still image.
						if (null == comp.ObjectRef || CodingType.NinetyTwelveBitIg != comp.ObjectRef.CodingType)
						{
							continue;
						}
						if (null != ((OdsAsset)comp.ObjectRef).OrigImage)
						{
							comp.ObjectRef = ((OdsAsset)comp.ObjectRef).OrigImage;
						}
						// The save runs for every 12-bit reference, including when no original
						// image exists and ObjectRef stays as it was.
						if (!projectManager.SetAsset(comp).IsResultSuccess)
						{
							return false;
						}
						break;
					case ObjectType.IGButton:
						if (!(assetObj is Button))
						{
							return false;
						}
						Button button = (Button)assetObj;
						// All three state lists are processed before the results are combined, so
						// every state is rewritten even if an earlier one already changed. The
						// button is saved only if at least one list held a 12-bit ODS.
						bool bNormal = UpdateButtonImageRef(button.NormalStateInfoDB.ObjectRef);
						bool bSelect = UpdateButtonImageRef(button.SelectedStateInfoDB.ObjectRef);
						bool bAction = UpdateButtonImageRef(button.ActivatedStateInfoDB.ObjectRef);
						if (bNormal || bSelect || bAction)
						{
							if (!projectManager.SetAsset(button).IsResultSuccess)
							{
								return false;
							}
						}
						break;

					default:
						break;
				}
			}
			return true;
		}

		/// <summary>
		/// ボタンにぶら下がる画像からＯＤＳを探して、ＯＤＳに紐つく元画像に切り替える
		/// </summary>
		/// <param name="buttonObjRefList">ＯＤＳを検索するリスト</param>
		/// <returns>ＯＤＳがあったらTrue</returns>
		private bool UpdateButtonImageRef(ArrayList buttonObjRefList)
		{
			// Rewrites the given list in place and keeps the order of its entries.
			bool bRet = false;

			// ＯＤＳを探してリストの位置を退避させる
			ArrayList odsIndexList = new ArrayList();
			// Positions of 12-bit IG entries are recorded first, because the list is cleared and
			// then rebuilt from a clone.
			int index = 0;
			foreach (object obj in buttonObjRefList)
			{
				AbstractAsset asset = (AbstractAsset)obj;
				if (CodingType.NinetyTwelveBitIg == asset.CodingType)
				{
					odsIndexList.Add(index);
					bRet = true;
				}
				index++;
			}
			// バックアップをとっておく
			ArrayList refList = (ArrayList)buttonObjRefList.Clone();

			// ODSを消す
			buttonObjRefList.Clear();

			// idxList分だけ位置を元画像へ切り替える
			foreach (int idx in odsIndexList)
			{
				// An ODS that has an original image is replaced by it. One without an original is
				// set to null and dropped when the list is rebuilt. For example, [A, ODS1 with
				// original X, ODS2 without one] becomes [A, X], and the method returns true.
				if (null != ((OdsAsset)refList[idx]).OrigImage)
				{
					refList[idx] = ((OdsAsset)refList[idx]).OrigImage;
				}
				else
				{
					refList[idx] = null;
				}
			}
			// 切り替わったアセットをCompObjにつめる
			foreach (StillImage stillImg in refList)
			{
				if (null != stillImg)
				{
					buttonObjRefList.Add(stillImg);
				}
			}
			return bRet;
		}
		#endregion
		// ========== ここまで：StillImage のODSに対応 ==========

		#region IsGraphicEsSameFilePathImport グラフィックESのファイルパスの同じものを取り込みツールで取り込まないようにチェックする。
		/// <summary>
		/// グラフィックESのファイルパスの同じものを取り込みツールで取り込まないようにチェックする。
		/// </summary>
		/// <param name="objectType">取り込むオブジェクトタイプ</param>
		/// <param name="filePath">取り込むファイルパス</param>
		/// <returns>同じファイルパスのものがあればTrue</returns>
		private bool IsGraphicEsSameFilePathImport(ObjectType objectType,string filePath)
		{
			bool bIsRetSucceeded = false;

			// Only IG, PG and Text ST imports are checked; any other object type returns false.
			if (objectType == ObjectType.IG
				|| objectType == ObjectType.PG
				|| objectType == ObjectType.TextST)
			{
				ObjectType[] objList = {objectType};
				// Every existing asset of the same type is looked up by ID, and its file path is
				// compared with the incoming one.
				ArrayList retInfo = projectManager.GetAssetIdListByObjectTypes(objList);

				foreach (long id in retInfo)
				{
					string tmpFilePath = projectManager.GetFilePathByID(id);
					if (tmpFilePath != null)
					{
						// Equality means String.CompareTo returns 0, which is a culture-sensitive
						// comparison. Assets without a file path are skipped, and the loop stops
						// at the first match.
						if (tmpFilePath.CompareTo(filePath) == 0)
						{
							bIsRetSucceeded = true;
							break;
						}
					}
				}
			}

			return bIsRetSucceeded;
		}
		#endregion
	}
}
