/*
 * Moves a child element from one parent container to a position in the same or another container,
 * and propagates a still image replacement to PG composition objects that reference it. Each Move
 * method checks runtime types, finds the child's position by ID in the source collection, removes
 * it, and then appends or inserts it. It returns false on any failure and logs caught exceptions
 * through WrapErrMsgOutPut. Because removal comes first, dstIndex is measured against the
 * shortened list when the source and destination parents are the same. The replacement path
 * updates PG objects, then IGCpm objects, then removes unreferenced ODS; it keeps the palette
 * confirmation dialog in a field that is shared across calls.
 */
using System;
using System.Collections;

using QuareTor.Client.ProjectManager;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;

using QuareTor.Environment;

using QuareTor.Library.BdAnalyze;
using QuareTor.Library.BD;
using QuareTor.Library.Mui;
using QuareTor.Library.EncDec;
using QuareTor.Library.BDNImport;

using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Resource;

using QuareTor.UI.Common;
using QuareTor.UI.ProgressBar;
using QuareTor.UI.Log;

namespace QuareTor.Engine.Data
{
	public partial class DataEditorEngine : IEngineControlIF
	{
		/// <summary>
		/// Moves a composition object out of an IGEffect or PGDisplaySet and into an IGEffect or
		/// PGDisplaySet. The source parent's ObjectType picks the removal path and the
		/// destination's ObjectType picks the add path, and any other type returns false. Returns
		/// true only when both the removal and the add report success.
		/// </summary>
		private bool MoveCompositionObject(object srcParentObj, object moveAssetObj, object dstParentObj, int dstIndex)
		{
			// Position of the moved object in the source list, found by ID match; it counts the
			// entries that come before the match.
			int srcDelIndex = 0;
			PGDisplaySet srcPgDisplaySet = null;
			Effect srcEffect = null;

			if (!(moveAssetObj is CompositionObject)) { return false; }
			CompositionObject moveCompObj = (CompositionObject)moveAssetObj;
			AbstractAsset aaSrcParent = (AbstractAsset)srcParentObj;
			AbstractAsset aaDstParent = (AbstractAsset)dstParentObj;

			// DEL
			if (ObjectType.IGEffect == aaSrcParent.ObjectType)
			{
				// Effect
				if (!(srcParentObj is Effect)) { return false; }
				srcEffect = (Effect)srcParentObj;

				// If no entry matches, the loop ends with the index equal to the list's count, and
				// the outcome depends on how RemoveCompositionObject treats that index.
				foreach (CompositionObject co in srcEffect.CompositionObjects)
				{
					if (moveCompObj.ID == co.ID) { break; }
					srcDelIndex++;
				}

				if (!srcEffect.RemoveCompositionObject(srcDelIndex))
				{
					return false;
				}
			}
			else if (ObjectType.PGDisplaySet == aaSrcParent.ObjectType)
			{
				// PGDisplaySet
				if (!(srcParentObj is PGDisplaySet)) { return false; }
				srcPgDisplaySet = (PGDisplaySet)srcParentObj;
				// The display set's graphic asset is fetched before its CompositionObject list is
				// read; the same call precedes each later read of a PGDisplaySet list in this
				// method.
				FetchGraphicAsset(srcPgDisplaySet, false);

				foreach (CompositionObject co in srcPgDisplaySet.CompositionObject)
				{
					if (moveCompObj.ID == co.ID) { break; }
					srcDelIndex++;
				}

				if (!srcPgDisplaySet.RemoveCompositionObject(srcDelIndex))
				{
					return false;
				}
			}
			else
			{
				return false;
			}

			// ADD
			try
			{

				// The add runs after the removal, so for the same parent dstIndex counts the
				// shortened list. For example, with four objects, moving the one at 1 with
				// dstIndex 3 finds Count equal to 3 and appends. A dstIndex of -1 always appends.
				if (ObjectType.IGEffect == aaDstParent.ObjectType)
				{
					// Cast without a type check; an InvalidCastException here is caught below,
					// logged, and turned into false.
					Effect dstEffect = (Effect)dstParentObj;

					// Same parent is decided by ID, and the object goes back through srcEffect,
					// the instance it was removed from.
					if (aaSrcParent.ID == aaDstParent.ID)
					{
						//=====================
						// 同一Effect

						// 末尾追加
						if ((-1 == dstIndex) || (dstIndex == srcEffect.CompositionObjects.Count))
						{
							if (!srcEffect.AddCompositionObject(moveCompObj))
							{
								return false;
							}
						}
						// 挿入
						else
						{
							if (!srcEffect.InsertCompositionObject(dstIndex, moveCompObj))
							{
								return false;
							}
						}
					}
					else
					{
						//========================
						// 別Effect

						// 末尾追加
						if ((-1 == dstIndex) || (dstIndex == dstEffect.CompositionObjects.Count))
						{
							if (!dstEffect.AddCompositionObject(moveCompObj))
							{
								return false;
							}
						}
						// 挿入
						else
						{
							if (!dstEffect.InsertCompositionObject(dstIndex, moveCompObj))
							{
								return false;
							}
						}
					}
				}
				else if (ObjectType.PGDisplaySet == aaDstParent.ObjectType)
				{
					PGDisplaySet dstPgDisplaySet = (PGDisplaySet)dstParentObj;

					// As with effects, a matching ID returns the object to the display set it was
					// just removed from.
					if (aaSrcParent.ID == aaDstParent.ID)
					{
						//================================
						// 同一PGDisplaySet
						FetchGraphicAsset(srcPgDisplaySet, false);

						// 末尾追加
						if ((-1 == dstIndex) || (dstIndex == srcPgDisplaySet.CompositionObject.Count))
						{
							if (!srcPgDisplaySet.AddCompositionObject(moveCompObj))
							{
								return false;
							}
						}
						// 挿入
						else
						{
							if (!srcPgDisplaySet.InsertCompositionObject(dstIndex, moveCompObj))
							{
								return false;
							}
						}
					}
					else
					{
						//==================================
						// 別PGDisplaySet

						FetchGraphicAsset(dstPgDisplaySet, false);
						
						// 末尾追加
						if ((-1 == dstIndex) || (dstIndex == dstPgDisplaySet.CompositionObject.Count))
						{
							if (!dstPgDisplaySet.AddCompositionObject(moveCompObj))
							{
								return false;
							}
						}
						// 挿入
						else
						{
							if (!dstPgDisplaySet.InsertCompositionObject(dstIndex, moveCompObj))
							{
								return false;
							}
						}
					}
				}
				else
				{
					return false;
				}
			}
			catch (Exception ex)
			{
				// Exceptions from the add step are logged with result code -1 and the exception's
				// message.
				WrapErrMsgOutPut( (AuthAppResultCode)(-1), ex.Message);
				return false;
			}

			return true;
		}


		/// <summary>
		/// Moves a TextSTRegionStyle between TextSTDialogStyle parents, or reorders it within one.
		/// A wrong runtime type on any of the three objects returns false before anything is
		/// removed.
		/// </summary>
		private bool MoveRegionStyle(object srcParentObj, object moveAssetObj, object dstParentObj, int dstIndex)
		{
			int delIndex = 0;

			if (!(srcParentObj is TextSTDialogStyle)) { return false; }
			TextSTDialogStyle srcDialogStyle = (TextSTDialogStyle)srcParentObj;

			if (!(dstParentObj is TextSTDialogStyle)) { return false; }
			TextSTDialogStyle dstDialogStyle = (TextSTDialogStyle)dstParentObj;
	
			if (!(moveAssetObj is TextSTRegionStyle)) { return false; }
			TextSTRegionStyle moveRegionStyle = (TextSTRegionStyle)moveAssetObj;

			// Index of the matching region style by ID; with no match it ends at the collection's
			// count.
			foreach (TextSTRegionStyle rs in srcDialogStyle.RegionStyles)
			{
				if (moveRegionStyle.ID == rs.ID) { break; }
				delIndex++;
			}

			if (!srcDialogStyle.RemoveRegionStyle(delIndex)) 
			{
				return false;
			}

			// ADD
			try
			{

				// For the same dialog style, dstIndex refers to the list after removal, so a value
				// equal to the reduced count appends instead of inserting.
				if (srcDialogStyle.ID == dstDialogStyle.ID)
				{
					// 同一DialogStyle

					// 末尾追加
					if ((-1 == dstIndex) || (dstIndex == srcDialogStyle.RegionStyles.Count))
					{
						if (!srcDialogStyle.AddRegionStyle(moveRegionStyle))
						{
							return false;
						}
					}
					// 挿入
					else
					{
						if (!srcDialogStyle.InsertRegionStyle(dstIndex, moveRegionStyle))
						{
							return false;
						}
					}
				}
				else
				{
					// 別DialogStyle

					// 末尾追加
					if ((-1 == dstIndex) || (dstIndex == dstDialogStyle.RegionStyles.Count))
					{
						if (!dstDialogStyle.AddRegionStyle(moveRegionStyle))
						{
							return false;
						}
					}
					// 挿入
					else
					{
						if (!dstDialogStyle.InsertRegionStyle(dstIndex, moveRegionStyle))
						{
							return false;
						}
					}
				}
			}
			catch (Exception ex)
			{
				WrapErrMsgOutPut( (AuthAppResultCode)(-1), ex.Message);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Moves a TextSTUserControlStyle between TextSTRegionStyle parents or within one,
		/// following the same remove-then-add order as the other Move methods.
		/// </summary>
		private bool MoveUserControlStyle(object srcParentObj, object moveAssetObj, object dstParentObj, int dstIndex)
		{
			int delIndex = 0;

			if (!(srcParentObj is TextSTRegionStyle)) { return false; }
			TextSTRegionStyle srcRegionStyle = (TextSTRegionStyle)srcParentObj;

			if (!(dstParentObj is TextSTRegionStyle)) { return false; }
			TextSTRegionStyle dstRegionStyle = (TextSTRegionStyle)dstParentObj;
	
			if (!(moveAssetObj is TextSTUserControlStyle)) { return false; }
			TextSTUserControlStyle moveUserControl = (TextSTUserControlStyle)moveAssetObj;

			// Index of the matching user control by ID, which is used as the removal position.
			foreach (TextSTUserControlStyle uc in srcRegionStyle.UserControls)
			{
				if (moveUserControl.ID == uc.ID) { break; }
				delIndex++;
			}

			if (!srcRegionStyle.RemoveUserControlStyle(delIndex)) 
			{
				return false;
			}

			// ADD
			try
			{

				if (srcRegionStyle.ID == dstRegionStyle.ID)
				{
					// 同一RegionStyle

					// 末尾追加
					if ((-1 == dstIndex) || (dstIndex == srcRegionStyle.UserControls.Count))
					{
						if (!srcRegionStyle.AddUserControlStyle(moveUserControl))
						{
							return false;
						}
					}
					// 挿入
					else
					{
						if (!srcRegionStyle.InsertUserControlStyle(dstIndex, moveUserControl))
						{
							return false;
						}
					}
				}
				else
				{
					// 別RegionStyle

					// 末尾追加
					if ((-1 == dstIndex) || (dstIndex == dstRegionStyle.UserControls.Count))
					{
						if (!dstRegionStyle.AddUserControlStyle(moveUserControl))
						{
							return false;
						}
					}
					// 挿入
					else
					{
						if (!dstRegionStyle.InsertUserControlStyle(dstIndex, moveUserControl))
						{
							return false;
						}
					}
				}
			}
			catch (Exception ex)
			{
				WrapErrMsgOutPut( (AuthAppResultCode)(-1), ex.Message);
				return false;
			}

			return true;
		}


		/// <summary>
		/// Moves a dialog presentation between TextSTAsset parents or within one. A move across
		/// assets must pass the frame rate check, and afterwards it clears the region style
		/// references of the moved presentation's dialog regions.
		/// </summary>
		private bool MoveDialogPresentation(object srcParentObj, object moveAssetObj, object dstParentObj, int dstIndex)
		{
			int delIndex = 0;

			if (!(srcParentObj is TextSTAsset)) { return false; }
			TextSTAsset srcTextSTAsset = (TextSTAsset)srcParentObj;

			if (!(dstParentObj is TextSTAsset)) { return false; }
			TextSTAsset dstTextSTAsset = (TextSTAsset)dstParentObj;

			if (!(moveAssetObj is TextSTDialogPresentation)) { return false; }
			TextSTDialogPresentation moveDialogPresentation = (TextSTDialogPresentation)moveAssetObj;

			// The background video must share the destination asset's frame rate. This
			// check runs before the presentation is removed from the source.
			if ((srcTextSTAsset.ID != dstTextSTAsset.ID) &&
				(null != moveDialogPresentation.BackColorInfo.VideoRef) &&
				(moveDialogPresentation.BackColorInfo.VideoRef.FrameRateCode != dstTextSTAsset.FrameRate))
			{
				WrapErrMsgOutPut( (AuthAppResultCode)(-1), DataEngineErrMsg.MoveErrorBackColorInfo);
				return false;
			}

			// Index of the matching presentation by ID, which is used as the removal position.
			foreach (TextSTDialogPresentation dp in srcTextSTAsset.DialogPresentations)
			{
				if (moveDialogPresentation.ID == dp.ID) { break; }
				delIndex++;
			}

			if (!srcTextSTAsset.RemoveDialogPresentation(delIndex)) 
			{
				return false;
			}
			
			// ADD
			try
			{

				// A move within the same asset only reorders, so the regions keep their region
				// style references.
				if (srcTextSTAsset.ID == dstTextSTAsset.ID)
				{
					// 同一TextAsset

					// 末尾追加
					if ((-1 == dstIndex) || (dstIndex == srcTextSTAsset.DialogPresentations.Count))
					{
						if (!srcTextSTAsset.AddDialogPresentation(moveDialogPresentation))
						{
							return false;
						}
					}
					// 挿入
					else
					{
						if (!srcTextSTAsset.InsertDialogPresentation(dstIndex, moveDialogPresentation))
						{
							return false;
						}
					}
				}
				else
				{
					// 別TextAsset

					// 末尾追加
					if ((-1 == dstIndex) || (dstIndex == dstTextSTAsset.DialogPresentations.Count))
					{
						if (!dstTextSTAsset.AddDialogPresentation(moveDialogPresentation))
						{
							return false;
						}
					}
					// 挿入
					else
					{
						if (!dstTextSTAsset.InsertDialogPresentation(dstIndex, moveDialogPresentation))
						{
							return false;
						}
					}

					// Only moves across assets reach this loop. The first failing save returns
					// false, and by then the presentation already sits in the destination asset.
					foreach(TextSTDialogRegion dr in moveDialogPresentation.DialogRegions)
					{
						// 移動したダイアログリージョンの参照をクリアする
						dr.RegionStyleRef = null;
						// AuthApp用文字列変換
						AuthAppResult result = WrapSetAsset(dr);

						if (!result.IsResultSuccess)
						{
							return false;
						}
					}
				}

			}
			catch (Exception ex)
			{
				WrapErrMsgOutPut( (AuthAppResultCode)(-1), ex.Message);
				return false;
			}

			return true;
		}


		/// <summary>
		/// Moves a palette from one dialog presentation to another. It fails when the destination
		/// already holds a palette or when both presentations have the same ID; dstIndex plays no
		/// part here.
		/// </summary>
		private bool MoveTextSTPalette(object srcParentObj, object moveAssetObj, object dstParentObj, int dstIndex)
		{
			if (!(srcParentObj is TextSTDialogPresentation)) { return false; }
			TextSTDialogPresentation srcDialogPresentation = (TextSTDialogPresentation)srcParentObj;

			if (!(dstParentObj is TextSTDialogPresentation)) { return false; }
			TextSTDialogPresentation dstDialogPresentation = (TextSTDialogPresentation)dstParentObj;

			if (!(moveAssetObj is TextSTPalette)) { return false; }
			TextSTPalette moveTextSTPalette = (TextSTPalette)moveAssetObj;

			// An occupied destination stops the move before either presentation changes.
			if (null != dstDialogPresentation.Palette) { return false; }

			if (srcDialogPresentation.ID != dstDialogPresentation.ID)
			{
				try
				{
					if (!dstDialogPresentation.AddPalette(moveTextSTPalette))
					{
						return false;
					}
				}
				catch (Exception ex)
				{
					WrapErrMsgOutPut( (AuthAppResultCode)(-1), ex.Message);
					return false;
				}

				// The source reference is cleared only after AddPalette succeeds, so a failed or
				// throwing add leaves the palette on the source.
				srcDialogPresentation.Palette = null;
			}
			else
			{
				return false;
			}
	
			return true;
		}


		/// <summary>
		/// Moves a dialog region between or within dialog presentations. It then compares the
		/// graphic top object IDs of the two presentations to decide whether the region's style
		/// reference must be cleared.
		/// </summary>
		private bool MoveTextSTDialogRegion(object srcParentObj, object moveAssetObj, object dstParentObj, int dstIndex)
		{
			int delIndex = 0;
			if (!(srcParentObj is TextSTDialogPresentation)) { return false; }
			TextSTDialogPresentation srcDialogPresentation = (TextSTDialogPresentation)srcParentObj;

			if (!(dstParentObj is TextSTDialogPresentation)) { return false; }
			TextSTDialogPresentation dstDialogPresentation = (TextSTDialogPresentation)dstParentObj;

			if (!(moveAssetObj is TextSTDialogRegion)) { return false; }
			TextSTDialogRegion moveDialogRegion = (TextSTDialogRegion)moveAssetObj;

			

			// Index of the matching region by ID, which is used as the removal position.
			foreach (TextSTDialogRegion dpr in srcDialogPresentation.DialogRegions)
			{
				if (moveDialogRegion.ID == dpr.ID) { break; }
				delIndex++;
			}

			if (!srcDialogPresentation.RemoveDialogRegion(delIndex)) 
			{
				return false;
			}

			// ADD
			try
			{
				if (srcDialogPresentation.ID == dstDialogPresentation.ID)
				{
					// 同一DialogPresentation

					// 末尾追加
					if ((-1 == dstIndex) || (dstIndex == srcDialogPresentation.DialogRegions.Count))
					{
						if (!srcDialogPresentation.AddDialogRegion(moveDialogRegion))
						{
							return false;
						}
					}
					// 挿入
					else
					{
						if (!srcDialogPresentation.InsertDialogRegion(dstIndex, moveDialogRegion))
						{
							return false;
						}
					}
				}
				else
				{
					// 別DialogPresentation

					// 末尾追加
					if ((-1 == dstIndex) || (dstIndex == dstDialogPresentation.DialogRegions.Count))
					{
						if (!dstDialogPresentation.AddDialogRegion(moveDialogRegion))
						{
							return false;
						}
					}
					// 挿入
					else
					{
						if (!dstDialogPresentation.InsertDialogRegion(dstIndex, moveDialogRegion))
						{
							return false;
						}
					}

				}
			}
			catch (Exception ex)
			{
				WrapErrMsgOutPut( (AuthAppResultCode)(-1), ex.Message);
				return false;
			}

			// DelリージョンがあるPresentationControlGraphicのODSのTopIDを取得
			long ioTopObjectIDDel = 0;
			// Both top IDs are looked up after the move, in the same-parent case too; there the
			// two lookups use the same presentation ID.
			long ioTopObjectIDAdd = 0;
			AuthAppResult authResult = new AuthAppResult(AuthAppResultCode.Success);
			// GetGraphicEsTopObjectID fills the ref argument, which starts at 0.
			authResult = GetGraphicEsTopObjectID(srcDialogPresentation.ID, ref ioTopObjectIDDel);
			if(!authResult.IsResultSuccess)
			{
				WrapErrMsgOutPut( (AuthAppResultCode)(-1), DataEngineErrMsg.ApplicationError);
				return false;
			}
			// ADDリージョンがあるPresentationControlGraphicのODSのTopIDを取得
			authResult = GetGraphicEsTopObjectID(dstDialogPresentation.ID, ref ioTopObjectIDAdd);
			if(!authResult.IsResultSuccess)
			{
				WrapErrMsgOutPut( (AuthAppResultCode)(-1), DataEngineErrMsg.ApplicationError);
				return false;
			}
			// 登録先が削除元と異なる場合は、登録したDIalogRegionの参照をクリアする
			if(ioTopObjectIDDel != ioTopObjectIDAdd)
			{
				// The reference is cleared only when the two presentations resolve to different
				// top object IDs; two presentations under the same top ID keep the region's style
				// reference.
				moveDialogRegion.RegionStyleRef = null;
				// AuthApp用文字列変換
				authResult = WrapSetAsset(moveAssetObj);
			}
			// When the top IDs match, authResult still holds the successful second lookup, so this
			// check can fail only after a failed WrapSetAsset.
			if(!authResult.IsResultSuccess)
			{
				WrapErrMsgOutPut( (AuthAppResultCode)(-1), DataEngineErrMsg.ApplicationError);
				return false;
			}

			return true;
		}


		/// <summary>
		/// Moves a button overlap group between IGPage parents or within one. Unlike the other Move
		/// methods, a wrong runtime type here logs an ApplicationError before returning false.
		/// </summary>
		private bool MoveButtonOverlapGroup(object srcParentObj, object moveAssetObj, object dstParentObj, int dstIndex)
		{
			int delIndex = 0;

			if (!(srcParentObj is IGPage)) 
			{
				WrapErrMsgOutPut( (AuthAppResultCode)(-1), DataEngineErrMsg.ApplicationError);
				return false; 
			}
			IGPage srcIGPage = (IGPage)srcParentObj;

			if (!(dstParentObj is IGPage)) 
			{
				WrapErrMsgOutPut( (AuthAppResultCode)(-1), DataEngineErrMsg.ApplicationError);
				return false; 
			}
			IGPage dstIGPage = (IGPage)dstParentObj;

			if (!(moveAssetObj is ButtonOverlapGroup)) 
			{
				WrapErrMsgOutPut( (AuthAppResultCode)(-1), DataEngineErrMsg.ApplicationError);
				return false; 
			}
			ButtonOverlapGroup moveButtonOverlapGroup = (ButtonOverlapGroup)moveAssetObj;

			// Index of the matching group by ID, which is used as the removal position.
			foreach (ButtonOverlapGroup bog in srcIGPage.ButtonOverlapGroup)
			{
				if (moveButtonOverlapGroup.ID == bog.ID) { break; }
				delIndex++;
			}

			if (!srcIGPage.RemoveBOG(delIndex)) 
			{
				return false;
			}

			// ADD
			try
			{

				// Within the same page, dstIndex counts the groups after removal, so a value equal
				// to the reduced count appends.
				if (srcIGPage.ID == dstIGPage.ID)
				{
					// 同一IGPage

					// 末尾追加
					if ((-1 == dstIndex) || (dstIndex == srcIGPage.ButtonOverlapGroup.Count))
					{
						if (!srcIGPage.AddBOG(moveButtonOverlapGroup))
						{
							return false;
						}
					}
					// 挿入
					else
					{
						if (!srcIGPage.InsertBOG(dstIndex, moveButtonOverlapGroup))
						{
							return false;
						}
					}
				}
				else
				{
					// 別IGPage

					// 末尾追加
					if ((-1 == dstIndex) || (dstIndex == dstIGPage.ButtonOverlapGroup.Count))
					{
						if (!dstIGPage.AddBOG(moveButtonOverlapGroup))
						{
							return false;
						}
					}
					// 挿入
					else
					{
						if (!dstIGPage.InsertBOG(dstIndex, moveButtonOverlapGroup))
						{
							return false;
						}
					}
				}
			}
			catch (Exception ex)
			{
				WrapErrMsgOutPut( (AuthAppResultCode)(-1), ex.Message);
				return false;
			}
	
			return true;
		}


		/// <summary>
		/// Moves a Button between button overlap groups or reorders it within one.
		/// </summary>
		private bool MoveButton(object srcParentObj, object moveAssetObj, object dstParentObj, int dstIndex)
		{
			int delIndex = 0;

			if (!(srcParentObj is ButtonOverlapGroup)) { return false; }
			ButtonOverlapGroup srcButtonOverlapGroup = (ButtonOverlapGroup)srcParentObj;

			if (!(dstParentObj is ButtonOverlapGroup)) { return false; }
			ButtonOverlapGroup dstButtonOverlapGroup = (ButtonOverlapGroup)dstParentObj;

			if (!(moveAssetObj is Button)) { return false; }
			Button moveButton = (Button)moveAssetObj;

			// Index of the matching button by ID, which is used as the removal position.
			foreach (Button b in srcButtonOverlapGroup.Buttons)
			{
				if (moveButton.ID == b.ID) { break; }
				delIndex++;
			}

			if (!srcButtonOverlapGroup.RemoveButton(delIndex)) 
			{
				return false;
			}

			// ADD
			try
			{

				if (srcButtonOverlapGroup.ID == dstButtonOverlapGroup.ID)
				{
					// 同一ButtonOverlapGroup

					// 末尾追加
					if ((-1 == dstIndex) || (dstIndex == srcButtonOverlapGroup.Buttons.Count))
					{
						if (!srcButtonOverlapGroup.AddButton(moveButton))
						{
							return false;
						}
					}
					// 挿入
					else
					{
						if (!srcButtonOverlapGroup.InsertButton(dstIndex, moveButton))
						{
							return false;
						}
					}
				}
				else
				{
					// 別ButtonOverlapGroup
					// DEF有効ボタン参照の除去
					if (null != srcButtonOverlapGroup.DefaultValidButtonRef)
					{
						// Runs only for a move to a different group whose source has a default
						// valid button reference set. It gets the source group and the moved
						// button's ID, after the button has left the source list and before it
						// joins the destination.
						ClearPageBogRefButton(srcButtonOverlapGroup, moveButton.ID);
					}

					// 末尾追加
					if ((-1 == dstIndex) || (dstIndex == dstButtonOverlapGroup.Buttons.Count))
					{
						if (!dstButtonOverlapGroup.AddButton(moveButton))
						{
							return false;
						}
					}
					// 挿入
					else
					{
						if (!dstButtonOverlapGroup.InsertButton(dstIndex, moveButton))
						{
							return false;
						}
					}
				}
			}
			catch (Exception ex)
			{
				WrapErrMsgOutPut( (AuthAppResultCode)(-1), ex.Message);
				return false;
			}
	
			return true;
		}


		// StillImageの結合から和紡変換を行ったODSを参照しているオブジェクトの和紡変換を行う
		/// <summary>
		/// 和紡化オブジェクト更新
		/// </summary>
		/// <param name="stillImage">対象のStillImage</param>
		/// <param name="bcInfoList">変更したオブジェクトのリスト</param>
		/// <param name="stillImage_replaced">置き換え先のStillImage</param>
		/// <returns>処理結果</returns>
		private AuthAppResult UpdateObjectByStillImageReplace(StillImage stillImage, ref ArrayList bcInfoList, StillImage stillImage_replaced)
		{
			// PG objects are updated before IGCpm objects, and both append the objects they change
			// to bcInfoList. The first failure returns at once and skips the later steps.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// PGの変更
			result = PGUpdateByStillImageReplace(stillImage, ref bcInfoList, stillImage_replaced);

			if (!result.IsResultSuccess)
			{
				return result;
			}

			// IGCpmの変更
			result = IGCpmUpdateByStillImageReplace(stillImage, ref bcInfoList);

			if (!result.IsResultSuccess)
			{
				return result;
			}

			// Reached only after both updates succeed, when the references have already moved off
			// the replaced image.
			projectManager.RemoveUnreferencedODS();

			return result;
	
		} // AuthAppResult UpdateObjectByStillImageReplace(StillImage stillImage, ref ArrayList bcInfoList, StillImage stillImage_replaced);

		// StillImageの結合から和紡変換を行ったODSを参照しているPGオブジェクトの和紡変換を行う
		/// <summary>
		/// PG和紡化オブジェクト更新
		/// </summary>
		/// <param name="stillImage">対象のStillImage</param>
		/// <param name="bcInfoList">変更したオブジェクトのリスト</param>
		/// <param name="stillImage_replaced">置き換え先のStillImage</param>
		/// <returns>処理結果</returns>
		private AuthAppResult PGUpdateByStillImageReplace(StillImage stillImage, ref ArrayList bcInfoList, StillImage stillImage_replaced)
		{
			// Holds the last result, which is returned after every PG has been processed.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// 全てのPGのIDとPG主オブジェクトのリストを取得
			ArrayList pgObjectIDList = projectManager.GetAllPGObjectID();

			// Each PG's composition objects are scanned separately, and its virtual flag is set at
			// most once.
			foreach (long pgObjectID in pgObjectIDList)
			{
				ArrayList pgObjectList = new ArrayList();																// IDに該当するPGの主オブジェクトリスト
				result = projectManager.GetPGObjectRefList(pgObjectID, ref pgObjectList);
				if (!result.IsResultSuccess)
				{
					return result;
				}

				// diIDList is created for each PG, so the palette decisions recorded in it cover
				// only this PG's display sets; the next PG starts with an empty list.
				Hashtable diIDList = new Hashtable();																	// DisplaySetのID
				PGAsset pg = (PGAsset)projectManager.GetAsset(pgObjectID, ObjectType.PG);	// 該当のPGアセット

				// Set when any composition object of this PG references the replaced image.
				bool virtual_flag = false;
				// 主オブジェクトの参照ODSアセット地が変更前のOdsでオブジェクトが更新処理対象であれば更新
				foreach (CompositionObject co in pgObjectList)
				{
					bool update_object = false;
					if (null != co.ObjectRef)
					{
						// There are two ways to match. A still image ODS whose OrigImage has the
						// replaced image's ID is repointed to stillImage_replaced and saved. Any
						// other ObjectRef that has the image's own ID is only marked, and its
						// reference is kept.
						if (CodingType.STILLIMAGE == co.ObjectRef.CodingType)
						{
							OdsAsset ods = (OdsAsset)co.ObjectRef;
							if ((null != ods.OrigImage) && (ods.OrigImage.ID == stillImage.ID))
							{
								virtual_flag = true;
								update_object = true;

								// CO.ObjectRefのODSを更新
								co.ObjectRef = stillImage_replaced;
								result = WrapSetAsset(co);
								if (!result.IsResultSuccess)
								{
									return result;
								}
							}
						}
						else
						{
							if (stillImage.ID == co.ObjectRef.ID)
							{
								virtual_flag = true;
								update_object = true;
							}
						}
					}
					
					// Marked objects go through the palette step only when the replacement is not
					// virtual; they are recorded in bcInfoList either way.
					if (update_object)
					{
						// 和紡化したODSにパレットがあり、置き換え前のStillImageにパレットがなかった場合
						if (false == stillImage_replaced.IsVirtual)
						{
							// PGのパレット変換の処理を行う
							if (!(result = UpdatePGPalette(pg, co, stillImage, stillImage_replaced, diIDList)).IsResultSuccess)
							{
								// ダイアログを廃棄
								m_paletteUpdateConfirmDialog.Dispose();
								// UpdatePGPalette creates the dialog before any other step, so it
								// exists whenever this failure or cancel path runs.
								m_paletteUpdateConfirmDialog = null;
								return result;
							}
						}
						
						bcInfoList.Add(new ObjectInfo(co.ObjectType, co.ID));
					}

				} // End foreach (CompositionObject co in pgObjectList)

				// STにODS変換したodsが参照されいているかを見る
				if ((true == virtual_flag) && (false == projectManager.IsVirtualAsset(pgObjectID)))
				{
					// Only a PG that is not yet virtual is flagged and recorded, so a PG appears
					// in bcInfoList at most once through this path.
					result = projectManager.SetVirtualFlagByAssetID(pgObjectID, true);
					if (!result.IsResultSuccess)
					{
						return result;
					}

					bcInfoList.Add(new ObjectInfo(ObjectType.PG, pgObjectID));
				}

				pg = null;

			} // End foreach (long pgObjectID in pgObjectIDList)

			// ダイアログを廃棄
			if (null != m_paletteUpdateConfirmDialog)
			{
				// Disposing here means the next replacement run builds a new dialog, so the
				// choices made on this one don't carry over.
				m_paletteUpdateConfirmDialog.Dispose();
				m_paletteUpdateConfirmDialog = null;
			}

			return result;

		} // AuthAppResult PGUpdateByStillImageReplace(StillImage stillImage, ref ArrayList bcInfoList, StillImage stillImage_replaced)

		// PGの和紡変換でndso変換が行われたODSに置き換わった場合
		/// <summary>
		/// PGパレット更新
		/// </summary>
		/// <param name="pg">対象PG</param>
		/// <param name="pgCompObject">対象のCO</param>
		/// <param name="stillImage_notReplaced">置き換え前</param>
		/// <param name="stillImage_replaced">置き換え後</param>
		/// <param name="displaySetIDList">更新対象DisplaySetIDリスト</param>
		/// <returns>処理結果</returns>
		private AuthAppResult UpdatePGPalette(PGAsset pg, CompositionObject pgCompObject, StillImage stillImage_notReplaced, StillImage stillImage_replaced, Hashtable displaySetIDList)
		{
			// ダイアログが無い場合、作成
			if (null == m_paletteUpdateConfirmDialog)
			{
				// The dialog is built once per replacement run with the first call's still images.
				// It is then reused across PGs and display sets, so its ApplyAllPG, ApplyThisPG
				// and UpdateYes values persist between calls.
				m_paletteUpdateConfirmDialog = new PaletteUpdateConfirmDialog(projectManager, stillImage_notReplaced, stillImage_replaced);
			}

			// 既に確認が行われていたら、処理しない
			if(true == displaySetIDList.Contains(pgCompObject.ParentObjectID))
			{
				// The palette belongs to the display set, so later composition objects in a
				// display set that was already handled return success with no new decision.
				return new AuthAppResult(AuthAppResultCode.Success);
			}

			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			PGDisplaySet displaySet = (PGDisplaySet)projectManager.GetAsset(pgCompObject.ParentObjectID, ObjectType.PGDisplaySet);
			// Cast without a type check; the palette count read next decides whether the user is
			// asked.
			IGPGPalette pgPalette = (IGPGPalette)displaySet.PaletteRef;

			bool update_yes = false;

			// 更新パレットが１個の場合は、ダイアログを出さない
			if (1 == pgPalette.NumberOfPalette)
			{
				// A single palette is updated without asking.
				update_yes = true;
			}
			else
			{
				// ダイアログで表示するか？
				bool view_mode = true;
				// すべてのPGに適用している場合
				if ((true == m_paletteUpdateConfirmDialog.ApplyAllPG) || ((true == m_paletteUpdateConfirmDialog.ApplyThisPG) && (0 != displaySetIDList.Count)))
				{
					// For example, take a PG whose display sets A and B each have two palettes.
					// The dialog shows for A, and if ApplyThisPG is ticked, A's ID is in the list,
					// so B reuses UpdateYes with no dialog. The next PG has an empty list, so it
					// asks again unless ApplyAllPG is set.
					view_mode = false;
					update_yes = m_paletteUpdateConfirmDialog.UpdateYes;
				}
			
				if (view_mode)
				{
					// ダイアログのソース設定
					m_paletteUpdateConfirmDialog.SetStillImageReferenceObjejct(pg, displaySet);

					// ダイアログを表示する
					System.Windows.Forms.DialogResult dResult = m_paletteUpdateConfirmDialog.ShowDialog(ACU.MainForm);
			
					// Cancel returns without updating and without recording the display set; the
					// caller then disposes the dialog and stops.
					if (System.Windows.Forms.DialogResult.Cancel == dResult)
					{
						// 処理をユーザーキャンセルする。
						result.Code = AuthAppResultCode.Cancel;
						return result;
					}
					else
					{
						// Any result other than Yes or Cancel leaves update_yes false, so the
						// display set is recorded as handled with its palette unchanged.
						if (System.Windows.Forms.DialogResult.Yes == dResult)
						{
							update_yes = true;
						}
					}

					m_paletteUpdateConfirmDialog.Close() ;
				}
			}

			if (true == update_yes)
			{
				// Calls the three-argument overload, which performs the palette update on the PG.
				result = UpdatePGPalette(pg, pgPalette, stillImage_replaced);
			}

			// 確認したDisplaySetをリストに追加する
			displaySetIDList.Add(displaySet.ID, null);

			// The Contains check above ensures that Hashtable.Add never sees a duplicate key, and
			// the ID is recorded even when the update result is a failure.
			return result;
		}



	}
}
