using System;
using System.Collections;
using System.Globalization;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Layout;
using QuareTor.Library;
using QuareTor.Client.ProjectManager;

namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// The kernel of the Project Manager. Mainly, it takes responsibility for communicating
	/// with DB.
	/// </summary>
	public partial class ProjectMngCore
	{

		#region GetChildIAssetInfo

		/// <summary>
		/// Get information of a child object of a composite asset. 
		/// </summary>
		/// <param name="objType">Object type</param>
		/// <param name="assetObject">Asset object</param>
		/// <param name="flag">Indicate whether to get information from child objects in the asset object recursively with ture or not with false</param>
		/// <param name="getAssetList">Information list of asset objects should be obtained and giving with argument</param>
		/// <returns>Result of getting asset objects with true or false</returns>
		public bool GetChildIAssetInfo(ObjectType objType, object assetObject, bool flag, ref ArrayList getAssetList)
		{
			// This method always returns true. Unsupported or unused types simply add nothing to
			// the list.
			bool result = true;
			switch (objType)
			{
				case ObjectType.IG:		// Only available function
					{
						GraphBaseAsset iGAsset = (GraphBaseAsset)assetObject;
						foreach (IGPGEpoch epoch in iGAsset.Epochs)
						{
							// Each parent is added before its children, so the list comes out in
							// depth-first pre-order. When flag is false, only the direct children
							// are collected.
							getAssetList.Add(epoch);
							if (flag == true)
							{
								this.GetChildIAssetInfo(epoch.ObjectType, epoch, flag, ref getAssetList);
							}
						}
					}
					break;
				case ObjectType.PG:		// Only available function
					{
						PGAsset pGAsset = (PGAsset)assetObject;
						if (pGAsset.HasValidEpochs == false)
						{
							// A PG asset whose epochs are not loaded is re-read from the DB with
							// instance level 1 before its children are walked. The same pattern is
							// used for PG epochs and PG display sets.
							pGAsset = (PGAsset)this.GetAssetWithInstance(pGAsset.ID, ObjectType.PG, 1);
						}
						foreach (IGPGEpoch epoch in pGAsset.Epochs)
						{
							getAssetList.Add(epoch);
							if (flag == true)
							{
								this.GetChildIAssetInfo(epoch.ObjectType, epoch, flag, ref getAssetList);
							}
						}
					}
					break;
				case ObjectType.IGEpoch:		// Only available function
					{
						IGEpoch iGEpoch = (IGEpoch)assetObject;
						foreach (IGDisplaySet displaySet in iGEpoch.DisplaySets)
						{
							getAssetList.Add(displaySet);
							if (flag == true)
							{
								this.GetChildIAssetInfo(displaySet.ObjectType, displaySet, flag, ref getAssetList);
							}
						}
					}
					break;
				case ObjectType.PGEpoch:		// Only available function
					{
						PGEpoch pGEpoch = (PGEpoch)assetObject;
						if ((pGEpoch.HasValidDisplaySets == false) || (pGEpoch.HasValidWindows == false))
						{
							pGEpoch = (PGEpoch)this.GetAssetWithInstance(pGEpoch.ID, ObjectType.PGEpoch, 1);
						}
						foreach (IGPGDisplaySet displaySet in pGEpoch.DisplaySets)
						{
							getAssetList.Add(displaySet);
							if (flag == true)
							{
								this.GetChildIAssetInfo(displaySet.ObjectType, displaySet, flag, ref getAssetList);
							}
						}
						// Windows are leaves, so they are added without recursing into them.
						foreach (Window window in pGEpoch.Windows)
						{
							getAssetList.Add(window);
						}
					}
					break;
				case ObjectType.IGDisplaySet:	// Only available function
					{
						IGDisplaySet iGDisplaySet = (IGDisplaySet)assetObject;
						foreach (IGPGPalette palette in iGDisplaySet.Palettes)
						{
							getAssetList.Add(palette);
						}
						foreach (IGPage page in iGDisplaySet.Pages)
						{
							getAssetList.Add(page);
							if (flag == true)
							{
								this.GetChildIAssetInfo(page.ObjectType, page, flag, ref getAssetList);
							}

						}
					}
					break;
				case ObjectType.PGDisplaySet:	// Only available function
					{
						PGDisplaySet pGDisplaySet = (PGDisplaySet)assetObject;
						if (pGDisplaySet.HasValidCompositions == false)
						{
							pGDisplaySet = (PGDisplaySet)this.GetAssetWithInstance(pGDisplaySet.ID, ObjectType.PGDisplaySet, 1);
						}
						if (pGDisplaySet.PaletteRef != null)
						{
							getAssetList.Add(pGDisplaySet.PaletteRef);
						}
						foreach (CompositionObject compositionObject in pGDisplaySet.CompositionObject)
						{
							getAssetList.Add(compositionObject);
						}
						if (pGDisplaySet.Page != null)
						{
							getAssetList.Add(pGDisplaySet.Page);
						}
					}
					break;
				case ObjectType.IGPage:			// Only available function
					{
						IGPage iGPage = (IGPage)assetObject;
						if (iGPage.UOMaskTable != null)
						{
							getAssetList.Add(iGPage.UOMaskTable);
						}
						if (iGPage.InEffect != null)
						{
							getAssetList.Add(iGPage.InEffect);
							if (flag == true)
							{
								this.GetChildIAssetInfo(iGPage.InEffect.ObjectType, iGPage.InEffect, flag, ref getAssetList);
							}
						}
						if (iGPage.OutEffect != null)
						{
							getAssetList.Add(iGPage.OutEffect);
							if (flag == true)
							{
								this.GetChildIAssetInfo(iGPage.OutEffect.ObjectType, iGPage.OutEffect, flag, ref getAssetList);
							}
						}
						foreach (ButtonOverlapGroup buttonOverlapGroup in iGPage.ButtonOverlapGroup)
						{
							getAssetList.Add(buttonOverlapGroup);
							if (flag == true)
							{
								this.GetChildIAssetInfo(buttonOverlapGroup.ObjectType, buttonOverlapGroup, flag, ref getAssetList);
							}
						}

					}
					break;
				case ObjectType.IGEffectSequence:	// Only available function
					{
						EffectSequence effectSequence = (EffectSequence)assetObject;
						foreach (Window window in effectSequence.Windows)
						{
							getAssetList.Add(window);
						}
						foreach (Effect effect in effectSequence.Effects)
						{
							getAssetList.Add(effect);
							if (flag == true)
							{
								this.GetChildIAssetInfo(effect.ObjectType, effect, flag, ref getAssetList);
							}
						}
					}
					break;
				case ObjectType.IGEffect:		// Only available function
					{
						Effect effect = (Effect)assetObject;
						foreach (CompositionObject compositionObject in effect.CompositionObjects)
						{
							getAssetList.Add(compositionObject);
						}
					}
					break;
				case ObjectType.IGButtonOverlapGroup:	// Only available function
					{
						ButtonOverlapGroup buttonOverlapGroup = (ButtonOverlapGroup)assetObject;
						foreach (Button button in buttonOverlapGroup.Buttons)
						{
							getAssetList.Add(button);
							if (flag == true)
							{
								this.GetChildIAssetInfo(button.ObjectType, button, flag, ref getAssetList);
							}
						}
					}
					break;
				case ObjectType.IGButton:		// Only available function
					{
						Button button = (Button)assetObject;
						if (button.NaviCmdList != null)
						{
							getAssetList.Add(button.NaviCmdList);
						}
					}
					break;
				case ObjectType.TextST:	// Only available function
					{
						TextSTAsset textSTAsset = (TextSTAsset)assetObject;
						if (textSTAsset.DialogStyle != null)
						{
							getAssetList.Add(textSTAsset.DialogStyle);
						}
						// Recursion into the dialog style runs when flag is true and DialogStyle
						// is not null.
						if ((flag == true) && (textSTAsset.DialogStyle != null))
						{
							this.GetChildIAssetInfo(textSTAsset.DialogStyle.ObjectType, textSTAsset.DialogStyle, flag, ref getAssetList);
						}
						foreach (TextSTDialogPresentation dialogPresentation in textSTAsset.DialogPresentations)
						{
							getAssetList.Add(dialogPresentation);
							if (flag == true)
							{
								this.GetChildIAssetInfo(dialogPresentation.ObjectType, dialogPresentation, flag, ref getAssetList);
							}
						}
					}
					break;
				case ObjectType.TextSTDialogStyle:	// Only available function
					{
						TextSTDialogStyle textSTDialogStyle = (TextSTDialogStyle)assetObject;
						if (textSTDialogStyle.Palette != null)
						{
							getAssetList.Add(textSTDialogStyle.Palette);
						}
						foreach( TextSTRegionStyle regionStyle in textSTDialogStyle.RegionStyles )
						{
							getAssetList.Add(regionStyle);
							if (flag == true)
							{
								this.GetChildIAssetInfo(regionStyle.ObjectType, regionStyle, flag, ref getAssetList);
							}
						}
					}
					break;
				case ObjectType.TextSTRegionStyle:	// Only available function
					{
						TextSTRegionStyle textSTRegionStyle = (TextSTRegionStyle)assetObject;
						foreach( TextSTUserControlStyle userControlStyle in textSTRegionStyle.UserControls )
						{
							getAssetList.Add(userControlStyle);
						}
					}
					break;
				case ObjectType.TextSTDialogPresentation:	// Only available function
					{
						TextSTDialogPresentation dialogPresentation = (TextSTDialogPresentation)assetObject;
						if (dialogPresentation.Palette != null)
						{
							getAssetList.Add(dialogPresentation.Palette);
						}
						foreach( TextSTDialogRegion dialogRegion in dialogPresentation.DialogRegions )
						{
							getAssetList.Add(dialogRegion);
							if (flag == true)
							{
								this.GetChildIAssetInfo(dialogRegion.ObjectType, dialogRegion, flag, ref getAssetList);
							}
						}
					}
					break;
				case ObjectType.TextSTDialogRegion:	// Only available function
					{
						TextSTDialogRegion dialogRegion = (TextSTDialogRegion)assetObject;
						if (dialogRegion.RegionSubtitle != null)
						{
							getAssetList.Add(dialogRegion.RegionSubtitle);
						}
					}
					break;
				#region Unused
				#endregion
				default:
					break;
			}
			return result;
		}

		#endregion


		#region HasTargetChildObjects

		/// <summary>
		/// This function determines whether there is any of the child objects that match a given object type
		/// in the specified folder. This function also finds objects in the recursive mode.
		/// </summary>
		/// <param name="folderID">Folder object ID</param>
		/// <param name="searchTypes">List of target object types</param>
		/// <param name="isRecursive">"true", if this function should find the target objects in the recursive mode, "false" otherwise</param>
		/// <returns>Result of this function is returned</returns>
		public bool HasTargetChildObjects(long folderID, ArrayList searchTypes, bool isRecursive)
		{
			bool result = false;
			ArrayList childIDList = null;
			try
			{
				// Every direct child is checked before any subfolder is searched. A match at this
				// level therefore avoids all DB reads for deeper folders.
				childIDList = this.access.GetChildIDListInParent(folderID, true);
				if (childIDList != null)
				{
					ArrayList childFolderIDList = new ArrayList();

					foreach (long id in childIDList)
					{
						ObjectType objType = this.access.GetObjectTypeFromID(id);
						result = searchTypes.Contains(objType);
						if (result == true)
						{
							break;
						}
						else
						{
							if ((isRecursive == true) && (objType == ObjectType.Folder))
							{
								childFolderIDList.Add(id);
							}
						}
					}

					// Subfolders are searched only when recursion was requested and no direct
					// child matched. The first match ends the search.
					if ((result == false) && (childFolderIDList.Count > 0))
					{
						foreach (long id in childFolderIDList)
						{
							result = this.HasTargetChildObjects(id, searchTypes, isRecursive);
							if (result == true)
							{
								break;
							}
						}
					}

					childFolderIDList.Clear();
				}
			}
			catch
			{
			}
			// Any exception from the DB interface is swallowed, and the result found so far is
			// returned, which is false unless a match was already seen.
			if (childIDList != null)
			{
				childIDList.Clear();
			}
			return result;
		}

		#endregion


		#region Project DB State

		/// <summary>
		/// Enable to update Project DB or not
		/// </summary>
		public bool EnableUpdateDB
		{
			get
			{
				return m_projectDBState == ProjectDBState.UpdatePermission;
			}
		}

		/// <summary>
		/// Get Error Result code of Project DB update sate
		/// </summary>
		/// <returns></returns>
		public AuthAppResultCode GetProjectDBStateErrorResultCode()
		{
			// When updates are permitted, or the state is not one of the two prohibitions, this
			// returns ExeE_Other.
			AuthAppResultCode resultCode = AuthAppResultCode.Error;
			switch (m_projectDBState)
			{
				case ProjectDBState.Prohibit_DuringMUX:
					resultCode = AuthAppResultCode.ProhibitUpdateDBDuringMUX;
					break;
				case ProjectDBState.Prohibit_DuringDL:
					resultCode = AuthAppResultCode.ProhibitUpdateDBDuringDL;
					break;
			}
			return resultCode;
		}

		/// <summary>
		/// Update Project DB state 
		/// </summary>
		private void UpdateProjectDBState()
		{
			// Muxing is checked first, so an active mux is reported even if a download is also
			// running. The download state is read only when muxing does not block.
			bool updateDB = true;
			object info = this.GetMuxInfo();
			if (info is MUXInfo)
			{
				MUXInfo mux = (MUXInfo)info;
				if (mux.IsMuxing == true)
				{
					// Direct-write muxing with an empty request id does not block updates. It is
					// controlled by the Player Manager.
					if ((mux.OutputType == MUXInfo.MuxOutputType.DirectWrite) &&
						(mux.MuxRequestID == Guid.Empty))
					{
						// Continue
						// Because Direct Write is controled by Player Manager
					}
					else
					{
						this.SetProjectDBState(ProjectDBState.Prohibit_DuringMUX);
						updateDB = false;
					}
				}
			}
			if (updateDB == true)
			{
				info = this.GetDownloaderInfo();
				if (info is DownloaderInfo)
				{
					DownloaderInfo downloaderInfo = (DownloaderInfo)info;
					if (downloaderInfo.IsDownloading == true)
					{
						this.SetProjectDBState(ProjectDBState.Prohibit_DuringDL);
						updateDB = false;
					}
				}
			}
			// Permission is granted only when neither muxing nor downloading blocked it, so the
			// state is rewritten on every call.
			if (updateDB == true)
			{
				this.SetProjectDBState(ProjectDBState.UpdatePermission);
			}
		}
		/// <summary>
		/// Set Protect DB State 
		/// </summary>
		/// <param name="projectDBState"></param>
		private void SetProjectDBState(ProjectDBState projectDBState)
		{
			this.m_projectDBState = projectDBState;
		}

		/// <summary>
		/// Judge Name is too long by Length
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		private bool IsNameTooLong(string name)
		{
			// A null name is never too long. A name of 256 characters is accepted, and one of 257
			// characters is rejected.
			if ((name != null) && (name.Length > OBJECT_NAME_MAX_LENTH))
			{
				return true;
			}
			return false;
		}

		#endregion


		#region Devide Interleave Grouping
		/// <summary>
		/// Devide interleave grouping and add new group(normal)ALTERNATING
		/// </summary>
		/// <param name="list"></param>
		/// <param name="interleaveGrouping"></param>
		public void SetInterleaveGrouping(ArrayList list, ref InterleaveGroupingAsset interleaveGrouping)
		{
			ArrayList layoutGroupList = interleaveGrouping.InterleaveGroupList;
			// At least one group must already exist. Files are always appended to the last group,
			// or to a new Normal group when the last group is Alternative.
			LayoutGroupEntry layoutGroup = (LayoutGroupEntry)layoutGroupList[layoutGroupList.Count - 1];
			if (layoutGroup.GroupType == InterGroupType.Interleave)
			{
				layoutGroup = interleaveGrouping.AddGroup(InterGroupType.Sequence);
			}
			foreach (int fileId in list)
			{
				// Every file is added with -1 as its first argument.
				layoutGroup.AddFileEntry(-1, fileId);
			}
		}

		#endregion


		#region SetIsUsedContentFlag

		/// <summary>
		/// Set flag "Is used content"
		/// </summary>
		/// <param name="table"></param>
		/// <returns>Authoring application result</returns>
		public AuthAppResult SetIsUsedContentFlag(Hashtable table)
		{

			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			try{
				// Processing stops at the first failure and returns that result. Entries handled
				// before it keep their changes.
				foreach (long id in table.Keys)
				{
					ObjectType type = this.access.GetObjectTypeFromID(id);

					// The table values go through Convert.ToBoolean, so each value must be
					// convertible to a boolean.
					result = this.access.SetIsUsedContentFlag(id, type, Convert.ToBoolean(table[id]));

					if (result.IsResultSuccess)
					{
						// The update flag is set only after the used-content flag has been stored
						// successfully.
						result = this.SetUpdateFlag(id, type, true);
					}
					if (result.IsResultSuccess == false)
					{
						return result;
					}
				}
			}catch{
				// On an exception, the code is set on the last result obtained rather than on a
				// new result object.
				result.Code = AuthAppResultCode.Error;
			}
			return result;
		}

		/// <summary>
		/// Get flag "Is used content"
		/// </summary>
		/// <param name="id"></param>
		/// <param name="type"></param>
		/// <returns>"Is used content" value of asset which corresponded with id
		/// False, if the object of an Id cannot be found</returns>
		public bool GetIsUsedContentFlag(long id, ObjectType type){
			return access.GetIsUsedContentFlag(id, type);
		}

		#endregion


		#region Get Start and End Time / Calculate Time

		/// <summary>
		/// Get start and end time for compile, convert or MAKE.
		/// The start time is fixed to the zero, 
		/// the end time is the summation of the length of all Epochs.
		/// </summary>
		/// <param name="id">PG Asset ID</param>
		/// <param name="startTime">Fixed = 0</param>
		/// <param name="endTime">Summation of the length of all Epochs</param>
		/// <returns>Search result</returns>
		public bool GetStartAndEndTimeOfPG(long id, ref ulong startTime, ref ulong endTime)
		{
			PGAsset asset = (PGAsset)this.GetAsset(id, ObjectType.PG);
			if (asset != null)
			{
				// The times are copied from the loaded asset. When the asset is not found, both
				// outputs are left untouched and false is returned.
				startTime = asset.StartTime;
				endTime = asset.EndTime;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Get min and max PTS in Interactive Graphic Asset
		/// </summary>
		/// <param name="id"></param>
		/// <param name="minPts"></param>
		/// <param name="maxPts"></param>
		/// <returns></returns>
		public bool GetMinAndMaxPtsOfIG(long id, ref ulong minPts, ref ulong maxPts)
		{
			return this.access.GetMinAndMaxPtsOfIG(id, ref minPts, ref maxPts);
		}

		/// <summary>
		/// Get min and max PTS in Interactive Graphic Epoch Asset
		/// </summary>
		/// <param name="id"></param>
		/// <param name="minPts"></param>
		/// <param name="maxPts"></param>
		/// <returns></returns>
		public bool GetMinAndMaxPtsOfIGEpoch(long id, ref ulong minPts, ref ulong maxPts)
		{
			return this.access.GetMinAndMaxPtsOfIGEpoch(id, ref minPts, ref maxPts);
		}

		/// <summary>
		/// Get PTS of Interactive Graphic Display Set
		/// </summary>
		/// <param name="id"></param>
		/// <param name="pts"></param>
		/// <returns></returns>
		public bool GetPtsOfIGDisplaySet(long id, ref ulong pts)
		{
			return this.access.GetPtsOfIGDisplaySet(id, ref pts);
		}

		/// <summary>
		/// Get start and end time in Text subtitle Asset
		/// </summary>
		/// <param name="id"></param>
		/// <param name="startTime"></param>
		/// <param name="endTime"></param>
		/// <returns></returns>
		public bool GetStartAndEndTimeOfTextST(long id, ref ulong startTime, ref ulong endTime)
		{
			return this.access.GetStartAndEndTimeOfTextST(id, ref startTime, ref endTime);
		}

		/// <summary>
		/// Get start and end time in Text subtitle Dialog Presentation
		/// </summary>
		/// <param name="id"></param>
		/// <param name="startTime"></param>
		/// <param name="endTime"></param>
		/// <returns></returns>
		public bool GetStartAndEndTimeOfDialogPresentation(long id, ref ulong startTime, ref ulong endTime)
		{
			return this.access.GetStartAndEndTimeOfDialogPresentation(id, ref startTime, ref endTime);
		}

		/// <summary>
		/// Get start and end time in Interactive Graphic Asset
		/// </summary>
		/// <param name="id"></param>
		/// <param name="startTime"></param>
		/// <param name="endTime"></param>
		/// <returns></returns>
		public bool GetStartAndEndTimeOfIG(long id, ref ulong startTime, ref ulong endTime)
		{
			return this.access.GetStartAndEndTimeOfIG(id, ref startTime, ref endTime);
		}

		/// <summary>
		/// Get start and end time in Interactive Graphic Epoch Asset
		/// </summary>
		/// <param name="id"></param>
		/// <param name="startTime"></param>
		/// <param name="endTime"></param>
		/// <returns></returns>
		public bool GetStartAndEndTimeOfIGEpoch(long id, ref ulong startTime, ref ulong endTime)
		{
			return this.access.GetStartAndEndTimeOfIGEpoch(id, ref startTime, ref endTime);
		}

		/// <summary>
		/// Get start and end time in Interactive Graphic Display Set
		/// </summary>
		/// <param name="id"></param>
		/// <param name="startTime"></param>
		/// <param name="endTime"></param>
		/// <returns></returns>
		public bool GetStartAndEndTimeOfIGDisplaySet(long id, ref ulong startTime, ref ulong endTime)
		{
			return this.access.GetStartAndEndTimeOfIGDisplaySet(id, ref startTime, ref endTime);
		}

		#endregion


		#region Convert/Check TextST PaletteEntryIDRef(0xFF or 0xFEFF)
		// v1.0 -> v1.2
		// 1.Convert the palette(TextST DialogStyle's palette and TextST DialogPresentation's palette) entry ID in Region structure
		// from 0xFF to 0xFE, and from 0xFEFF to 0xFE. 
		// 2.Convert the palette(TextST DialogStyle's palette and TextST DialogPresentation's palette) entry ID in SubString structure
		// from 0xFEFF to 0xFE
		// 3.Change the palette entry info.
		/// <summary>
		/// Convert the palette(TextST DialogStyle's palette and TextST DialogPresentation's palette) entry ID in Region structure
		/// from 0xFF to 0xFE, and from 0xFEFF to 0xFE
		/// </summary>
		/// <param name="asset"></param>
		/// <returns>
		///  true: has been conveted
		/// false: no changes or failed
		/// </returns>
		public bool ConvertTextSTPaletteEntryIDRef(TextSTAsset asset)
		{
			bool result = false;
			SortedList paletteList_FEFF = new SortedList();		// that the entryIDRef is 0xFEFF 
			SortedList paletteList_FF = new SortedList();		// that the entryIDRef is 0xFF
			SortedList paletteNewEntryIDList = new SortedList();// that the OldEntryID 0xFF's NewEntryID

			// The palettes must be checked and changed before any reference is rewritten. The
			// rewrite below reads the new ids that ChangeTextSTPaletteEntry records in
			// paletteNewEntryIDList.
			this.CheckTextSTPaletteEntryIDRef(asset, ref paletteList_FEFF, ref paletteList_FF);
			if( (paletteList_FEFF.Count > 0) || (paletteList_FF.Count > 0) )
			{
				this.ChangeTextSTPaletteEntry(paletteList_FEFF, ref paletteNewEntryIDList, paletteList_FF);
				result = true;
			}

			// 0xFE here means no remap. A 0xFE reference is redirected only when its palette's
			// 0xFE entry was moved to a new id.
			byte dialogStylePaletteEntryIDRef = 0xFE;

			// dialog style
			if (paletteNewEntryIDList.Contains(asset.DialogStyle.Palette.ID) == true)
			{
				dialogStylePaletteEntryIDRef = (byte)paletteNewEntryIDList[asset.DialogStyle.Palette.ID];
			}
			TextSTDialogStyle style = asset.DialogStyle;
			for(int i=0; i<style.RegionStyles.Count; i++)
			{
				TextSTRegionStyle regionStyle = (TextSTRegionStyle)style.RegionStyles[i];
				RegionRectStruct region = regionStyle.RegionRectDB;
				if ((region.BackgroundPaletteEntryIDRef == 0xFF)||
					(region.BackgroundPaletteEntryIDRef == 0xFE))
				{
					// A 0xFF background always becomes 0xFE. A 0xFE background changes only when
					// the palette got a new id for its old 0xFE entry.
					if (region.BackgroundPaletteEntryIDRef == 0xFF)
					{
						region.BackgroundPaletteEntryIDRef = 0xFE;
						result = true;
					}
					else if (dialogStylePaletteEntryIDRef != 0xFE)			//-2 : undefined
					{
						region.BackgroundPaletteEntryIDRef = dialogStylePaletteEntryIDRef;
						result = true;
					}
					// The region is a local copy, so it is assigned back for the change to reach
					// the region style.
					regionStyle.RegionRectDB = region;
				}

				FontStruct font = regionStyle.FontDB;
				if (font.PaletteEntryIDRef == 0xFF)
				{
					font.PaletteEntryIDRef = 0xFE;
					result = true;
				}
				else if ((font.PaletteEntryIDRef == 0xFE) && (dialogStylePaletteEntryIDRef != 0xFE))
				{
					font.PaletteEntryIDRef = dialogStylePaletteEntryIDRef;
					result = true;
				}
				if (font.OutLinePaletteEntryIDRef == 0xFF)
				{
					font.OutLinePaletteEntryIDRef = 0xFE;
					result = true;
				}
				else if ((font.OutLinePaletteEntryIDRef == 0xFE) && (dialogStylePaletteEntryIDRef != 0xFE))
				{
					font.OutLinePaletteEntryIDRef = dialogStylePaletteEntryIDRef;
					result = true;
				}
				// As with the region, the font copy must be written back or its changes are lost.
				regionStyle.FontDB = font;
			}//dialog style end

			// dialog presentation
			TextSTPalette dialogPresentationPalette = null;
			// A presentation with no palette of its own uses the dialog style palette, the same
			// choice CheckTextSTPaletteEntryIDRef makes. Both methods must agree on this, or the
			// remap lookup misses.
			for(int i=0; i<asset.DialogPresentations.Count; i++)
			{
				TextSTDialogPresentation dialogPresentation = (TextSTDialogPresentation)asset.DialogPresentations[i];
				if (dialogPresentation.Palette == null)
				{
					dialogPresentationPalette = asset.DialogStyle.Palette;
				}else{
					dialogPresentationPalette = dialogPresentation.Palette;
				}
				// This is reset for each presentation so that one palette's new id is never
				// applied to another presentation's subtitles.
				dialogStylePaletteEntryIDRef = 0xFE;
				if(paletteNewEntryIDList.Contains(dialogPresentationPalette.ID) == true)
				{
					dialogStylePaletteEntryIDRef = (byte)paletteNewEntryIDList[dialogPresentationPalette.ID];
				}
				
				// Only the first NumberOfDialogRegions regions are converted, matching the range
				// the check covers.
				for(int j=0; j<dialogPresentation.NumberOfDialogRegions; j++)
				{
					TextSTDialogRegion dialogRegion = (TextSTDialogRegion)dialogPresentation.DialogRegions[j];
					// sub title start

					if (RegionSubTitleLib.ConvertPaletteEntryIDRef(dialogRegion.RegionSubtitle.TextData, dialogStylePaletteEntryIDRef) == true)
					{
						result = true;
					}

					// sub title end
				}
			}//dialog presentation end

			return result;
		}

		/// <summary>
		/// Check the palette(TextST DialogStyle's palette and TextST DialogPresentation's palette) entry ID in Region structure 
		/// about whether 0xFF or 0xFEFF, and the palette(TextST DialogPresentation's palette) entry ID in SubTitle's SubString structure about whether 0xFEFF.
		/// </summary>
		/// <param name="asset"></param>
		/// <param name="paletteList_FEFF">[out] that the entryIDRef is 0xFEFF</param>
		/// <param name="paletteList_FF">[out] that the entryIDRef is 0xFF</param>
		public void CheckTextSTPaletteEntryIDRef(TextSTAsset asset, ref SortedList paletteList_FEFF, ref SortedList paletteList_FF)
		{
			bool uFF = false;
			bool uFEFF = false;

			// dialog style
			TextSTDialogStyle style = asset.DialogStyle;
			for(int i=0; i<style.RegionStyles.Count; i++)
			{
				TextSTRegionStyle regionStyle = (TextSTRegionStyle)style.RegionStyles[i];
				if (regionStyle.RegionRectDB.BackgroundPaletteEntryIDRef == 0xFF)
				{
					uFF = true;
				}
				else if (regionStyle.RegionRectDB.BackgroundPaletteEntryIDRef == 0xFE)
				{
					uFEFF = true;
				}

				FontStruct font = regionStyle.FontDB;
				if (font.PaletteEntryIDRef == 0xFF || font.OutLinePaletteEntryIDRef == 0xFF)
				{
					uFF = true;
				}
				if (font.PaletteEntryIDRef == 0xFE || font.OutLinePaletteEntryIDRef == 0xFE)
				{
					uFEFF = true;
				}

				// The scan stops once both kinds are seen, because the palette's category cannot
				// change after that.
				if (uFF)
				{
					if (uFEFF)
					{
						break;
					}
				}
			}//dialog style end

			// A palette goes into exactly one list. Seeing both kinds puts it in the FEFF list,
			// seeing only 0xFF puts it in the FF list, and seeing only 0xFE adds it to neither.
			if (uFF)
			{
				if (uFEFF)
				{
					// This adds without a Contains check, so the lists must arrive without this
					// id. The convert method passes in new, empty lists.
					paletteList_FEFF.Add(asset.DialogStyle.Palette.ID, asset.DialogStyle.Palette);
				}else{
					paletteList_FF.Add(asset.DialogStyle.Palette.ID, asset.DialogStyle.Palette);
				}
			}

			// dialog presentation
			TextSTPalette dialogPresentationPalette = null;
			for(int i=0; i<asset.DialogPresentations.Count; i++)
			{
				dialogPresentationPalette = null;
				TextSTDialogPresentation dialogPresentation = (TextSTDialogPresentation)asset.DialogPresentations[i];
				if (dialogPresentation.Palette == null)
				{
					dialogPresentationPalette = asset.DialogStyle.Palette;
				}else{
					dialogPresentationPalette = dialogPresentation.Palette;
				}
				// The flags are reset per presentation, so each palette is classified only from
				// the regions that use it.
				uFF = false;
				uFEFF = false;

				for(int j=0; j<dialogPresentation.NumberOfDialogRegions; j++)
				{
					TextSTDialogRegion dialogRegion = (TextSTDialogRegion)dialogPresentation.DialogRegions[j];

					// region start
					if (dialogRegion.RegionStyleRef.RegionRectDB.BackgroundPaletteEntryIDRef == 0xFF)
					{
						uFF = true;
					}
					else if (dialogRegion.RegionStyleRef.RegionRectDB.BackgroundPaletteEntryIDRef == 0xFE)
					{
						uFEFF = true;
					}

					FontStruct regionFont = dialogRegion.RegionStyleRef.FontDB;
					if (regionFont.PaletteEntryIDRef == 0xFF || regionFont.OutLinePaletteEntryIDRef == 0xFF)
					{
						uFF = true;
					}
					if (regionFont.PaletteEntryIDRef == 0xFE || regionFont.OutLinePaletteEntryIDRef == 0xFE)
					{
						uFEFF = true;
					}

					if (uFF)
					{
						if (uFEFF)
						{
							// Breaking here also skips the subtitle check for this region. Nothing
							// more is needed once both kinds are found.
							break;
						}
					}
					// region end

					// sub title start
					bool subFF = false;
					bool subFEFF = false;
					RegionSubTitleLib.CheckPaletteEntryIDRef(dialogRegion.RegionSubtitle.TextData, ref subFF, ref subFEFF);
					if (subFF)
					{
						uFF = true;
					}
					if (subFEFF)
					{
						uFEFF = true;
					}
					if (uFF)
					{
						if (uFEFF)
						{
							break;
						}
					}
					// sub title end
				}

				if(uFF == true)
				{
					if(uFEFF == true)
					{
						// Several presentations can share one palette, including the dialog style
						// palette. SortedList.Add throws on a duplicate key, so the Contains check
						// is required.
						if (paletteList_FEFF.Contains(dialogPresentationPalette.ID) == false)
						{
							paletteList_FEFF.Add(dialogPresentationPalette.ID, dialogPresentationPalette);
						}
					}else{
						if (paletteList_FF.Contains(dialogPresentationPalette.ID) == false)
						{
							paletteList_FF.Add(dialogPresentationPalette.ID, dialogPresentationPalette);
						}
					}
				}
			}//dialog presentation end
		}

		/// <summary>
		/// The function is to change the palette entry info. 
		/// </summary>
		/// <param name="paletteList_FEFF">that the entryIDRef is 0xFEFF</param>
		/// <param name="paletteNewEntryIDList">that the OldEntryID 0xFF's NewEntryID</param>
		/// <param name="paletteList_FF">that the entryIDRef is 0xFF</param>
		private void ChangeTextSTPaletteEntry(SortedList paletteList_FEFF, ref SortedList paletteNewEntryIDList, SortedList paletteList_FF)
		{
			// Handles palettes that are referenced both by 0xFF and by 0xFE. The entry stored at
			// 0xFE is moved to the highest free id, searching down from 0xFD. Its new id is
			// recorded per palette so that 0xFE references can be redirected to it, and then a
			// transparent entry is added. For example, if 0xFD and 0xFC are taken, the entry moves
			// to 0xFB. If no id from 0xFD down to 0 is free, the palette is left unchanged and no
			// mapping is recorded.
			for(int j=0; j<paletteList_FEFF.Count; j++)
			{
				TextSTPalette palette = (TextSTPalette)paletteList_FEFF.GetByIndex(j);
				YUVPaletteEntry entry = palette.GetYUVPaletteEntry((byte)0xFE);
				for(int k=0xFD; k>=0; k--)
				{
					if (palette.FindPaletteByEntryId((byte)k) == -1)
					{
						palette.Remove ((byte)0xFE);
						entry.entry_id = (byte)k;
						palette.Add(entry);
						paletteNewEntryIDList.Add(palette.ID, (byte)k);

						palette.AddTransparentPaletteEntry();
						break;
					}
				}
			}
			// Palettes referenced only by 0xFF drop their 0xFE entry and gain a transparent entry.
			// Palettes already handled in the loop above are skipped so they are not changed
			// twice.
			for(int j=0; j<paletteList_FF.Count; j++)
			{
				TextSTPalette palette = (TextSTPalette)paletteList_FF.GetByIndex(j);
				if (paletteList_FEFF.Contains(palette.ID) == false)
				{
					palette.Remove ((byte)0xFE);
					palette.AddTransparentPaletteEntry();
				}
			}
		}
		#endregion


		#region DateTimeへのSting変換
		/// <summary>
		/// String type to DateTime type 
		/// </summary>
		/// <param name="dateTimeStr"></param>
		/// <returns></returns>
		private DateTime StringToDateTime(string dateTimeStr)
		{
			DateTime dateTime = System.DateTime.Now;

			// A null or empty string, like a string that no attempt below can parse, yields the
			// current local time.
			if (dateTimeStr == null || dateTimeStr.Equals(string.Empty))
			{
				return dateTime;
			}

			// Convert to US format by invariant culture info.
			try
			{
				// This pattern is the same one DateTimeToString writes, so stored values
				// round-trip on this first attempt. The fallbacks below handle other layouts.
				dateTime = DateTime.ParseExact(dateTimeStr, @"M/d/yyyy h:mm:ss tt",
				DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None);
			}
			catch
			{
				// Convert by the specified express.
				try
				{
					string[] convertExpress = new string[] { 
							"G",
							"M/d/yyyy h:mm:ss tt",
							"dd/MM/yyyy HH:mm:ss",
							"yyyy/MM/dd H:mm:ss",
							"yyyy/MM/dd HH:mm",
							"d",
							"D",
							"f",
							"F",
							"g",
							"m",
							"r",
							"s",
							"t",
							"T",
							"u",
							"U",
							"y"
					};
					dateTime = DateTime.ParseExact(dateTimeStr, convertExpress,
						DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None);
				}
				catch
				{
					// Convert by CultureInfo.
					try
					{
						// Get all culture info
						CultureInfo[] cltArray = CultureInfo.GetCultures(CultureTypes.AllCultures);

						// Convert by CulutreInfo
						foreach (CultureInfo cltInfo in cltArray)
						{
							try
							{
								// The "G" pattern is tried in every culture, and the first culture
								// that parses the string wins. Because cultures can read day and
								// month in different orders, an ambiguous string gets the reading
								// of whichever culture comes first.
								dateTime = DateTime.ParseExact(dateTimeStr, "G", cltInfo);
								break;
							}
							catch
							{
							}
						}
					}
					catch
					{
					}
				}
			}

			return dateTime;
		}

		/// <summary>
		/// DateTimeType to string type.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		private string DateTimeToString(DateTime dateTime)
		{
			string result = null;

			try
			{
				// The invariant culture keeps the output independent of the machine's regional
				// settings, so StringToDateTime can read it back.
				result = dateTime.ToString(@"M/d/yyyy h:mm:ss tt", DateTimeFormatInfo.InvariantInfo);
			}
			catch
			{
			}

			return result;
		}
		#endregion


		#region BDMV-Specific Logic
		/// <summary>
		/// Reset version project db "updateFlag" all true when file switch changed.
		/// </summary>
		public void ChangeBdRomVersionSequence()
		{
			// Playlists, clips, movie objects and titles are all flagged for update. The calls go
			// directly to the DB interface and their results are not checked.
			ArrayList objIdList;

			// Playlist
			objIdList = this.access.GetPlayListIdList();
			foreach (long id in objIdList)
			{
				this.access.SetUpdateFlag(id, ObjectType.PlayList, true);
			}
			// Clip
			objIdList = this.access.GetClipInfoIdList();
			foreach (long id in objIdList)
			{
				this.access.SetUpdateFlag(id, ObjectType.ClipInfo, true);
			}
			// Movie Object
			objIdList = this.access.GetMovieObjectIdList();
			foreach (long id in objIdList)
			{
				this.access.SetUpdateFlag(id, ObjectType.MovieObject, true);
			}
			// Title
			objIdList = this.access.GetTitleIdList();
			foreach (long id in objIdList)
			{
				this.access.SetUpdateFlag(id, ObjectType.Title, true);
			}
		}
		#endregion


		#region GetFilePathByID

		/// <summary>
		/// Get the file path on PC from the file ID stored in DB. 
		/// </summary>
		/// <param name="id">File ID</param>
		/// <returns>File path on PC</returns>
		public string GetFilePathByID(long id)
		{
			return access.GetFilePathByID( id );
		}

		#endregion
    }
}
