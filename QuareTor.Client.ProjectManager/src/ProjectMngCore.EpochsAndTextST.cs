/*
 * Converts epoch, display-set page and text-subtitle assets between in-memory objects and their
 * database record objects. Most asset types here have a group of four methods. New builds an empty
 * object with an initial name. Set copies the object into a fresh Db record through
 * SetAssetSubordinate, writes it with access and, on success, marks the asset updated. Get
 * rebuilds the object from a record, copying only the fields whose presence flag is set and
 * resolving stored IDs through GetAsset. Remove deletes through access.RemoveAsset and calls
 * ReturnUsedId only after a successful delete.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Environment;
using QuareTor.Database;
using QuareTor.Objects.Asset;
using QuareTor.Resource;

namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// Project Management Core Class.
	/// </summary>
	public partial class ProjectMngCore
	{
		/// <summary>
		/// IGPages are acquired.
		/// </summary>
		/// <param name="displaySet">IGDisplaySet</param>
		public bool FetchIGPagesOfDisplaySet(IGDisplaySet displaySet)
		{
			// The as cast gives null when no record comes back or the record is of another type;
			// the method then returns false and leaves Pages untouched.
			DbIgDisplaySet dbIgDisplaySet = access.GetIgDisplaySet(displaySet.ID) as DbIgDisplaySet;
			if(dbIgDisplaySet != null) {
				// A fresh list is built, so pages already held by the display set are not merged
				// with the stored ones.
				ArrayList list = new ArrayList();
				// IDs are taken in stored order, and each GetAsset result is added as is, so the
				// list has exactly one entry per stored ID.
				foreach(long id in dbIgDisplaySet.GetPageIdList()) {
					list.Add(this.GetAsset(id, ObjectType.IGPage));
				}
				// The whole list replaces Pages in one assignment, only after every page has been
				// resolved.
				displaySet.Pages = list;
				return true;
			}
			return false;
		}

		#region IG Epoch
		/// <summary>
		/// Creates a new instance of the IGEpoch class.
		/// </summary>
		protected object NewIgEpoch(CodingType codingType, bool isVirtual, string filePath, long id)
		{
			// ret stays null if the constructor throws, because the empty catch discards the
			// exception; callers must treat null as failure.
			object ret = null;
			try {
				// Only the ID and the initial name are set; display sets are added later by the
				// caller or by GetIgEpoch.
				ret = new IGEpoch(id, "Epoch#?");
			}
			catch {
			}
			return ret;
		}

		/// <summary>
		/// Sets Data of IGEpoch class.
		/// </summary>
		protected AuthAppResult SetIgEpoch(object obj)
		{
			// The Error result is only a starting value and is always replaced by the result of
			// SetAssetSubordinate on the next steps.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			// The direct cast is outside any try block, so a non-IGEpoch argument throws
			// InvalidCastException to the caller instead of returning an error result.
			IGEpoch epoch = (IGEpoch)obj;
			DbIgEpoch dbEpoch = new DbIgEpoch();
			// Common asset fields go into the record first; on failure the method returns before
			// anything is written to the database.
			result = SetAssetSubordinate(obj, dbEpoch);
			if(result.IsResultSuccess == false)
				return result;
			// Display set IDs are appended in the epoch's list order, which becomes the stored
			// order that GetIgEpoch later reads back.
			foreach(IGDisplaySet displaySet in epoch.DisplaySets) {
				dbEpoch.AddDisplaySetIdList(displaySet.ID);
			}
			// The update flag is set only when the write succeeds, so a failed write leaves the
			// asset's flag as it was.
			result = access.SetIgEpoch(dbEpoch);
			if(result.IsResultSuccess == true) {
				SetUpdateFlag(epoch.ID, ObjectType.IGEpoch, true);
			}
			return result;
		}
		
		/// <summary>
		/// Gets data of IGEpoch or PGEpoch class.
		/// </summary>
		protected object GetEpoch(object dbObj)
		{
			// Exceptions from either getter are swallowed here, so any failure and any record that
			// is neither DbIgEpoch nor DbPgEpoch both give null.
			object ret = null;
			try {
				if(dbObj is DbIgEpoch)
					ret = GetIgEpoch(dbObj);
				else if(dbObj is DbPgEpoch)
					ret = GetPgEpoch(dbObj);
			}
			catch {
			}
			return ret;
		}

		/// <summary>
		/// Gets data of IGEpoch  class.
		/// </summary>
		protected object GetIgEpoch(object dbObj)
		{
			IGEpoch epoch = null;
			try {
				// A record of the wrong type, or one whose IsIdFlg is false, returns null without
				// creating an epoch.
				if(dbObj is DbIgEpoch) {
					DbIgEpoch dbEpoch = (DbIgEpoch)dbObj;
					if(dbEpoch.IsIdFlg() == true) {
						epoch = new IGEpoch(dbEpoch.GetId(), dbEpoch.GetName());
						// Common fields are filled in before display sets are attached, so the
						// epoch is complete apart from its children when the loop starts.
						GetAssetSubordinate(epoch, dbEpoch);
						foreach(long displaySetId in dbEpoch.GetDisplaySetIdList()) {
							// Each ID goes through GetAsset and two casts, first to IGDisplaySet
							// and then to IGPGDisplaySet. A result of another type throws, and the
							// catch then discards the whole epoch. A null result passes both
							// casts, since casting a null reference never throws.
							epoch.AddDisplaySet((IGPGDisplaySet)(IGDisplaySet)GetAsset(displaySetId, ObjectType.IGDisplaySet));
						}
					}
				}
			}
			catch {
				// A failure part-way through returns null rather than an epoch with only some
				// display sets.
				return null;
			}
			return epoch;
		}
		
		/// <summary>
		/// Removes data of IGEpoch class.
		/// </summary>
		protected AuthAppResult RemoveIgEpoch(object obj)
		{
			// The cast sits inside the try, so a wrong argument type becomes an error code through
			// ConvertExceptionToPmngCode rather than an exception.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			try {
				IGEpoch epoch = (IGEpoch)obj;
				// The asset's own ObjectType tells RemoveAsset which kind of record to delete.
				result = access.RemoveAsset(epoch.ID, epoch.ObjectType);
				if(result.IsResultSuccess == true) {
					// The ID is released only after the record is gone, so a failed delete never
					// frees an ID that is still stored.
					ReturnUsedId(epoch.ID);
				}
			}
			catch (Exception ex) {
				result.Code = ConvertExceptionToPmngCode(ex);
			}
			return result;
		}
		#endregion // IG Epoch

		#region PG Epoch
		/// <summary>
		/// Creates a new instance of the PGEpoch class.
		/// </summary>
		protected object NewPgEpoch(CodingType codingType, bool isVirtual, string filePath, long id)
		{			
			object ret = null;
			try {
				// Same pattern as NewIgEpoch: a constructor exception is swallowed and null is
				// returned.
				ret = new PGEpoch(id, "Epoch#?");
			}
			catch {
			}
			return ret;
		}
		
		/// <summary>
		/// Sets Data of PGEpoch class.
		/// </summary>
		protected AuthAppResult SetPgEpoch(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			// As in SetIgEpoch, this cast and the writes that follow are not guarded, so
			// exceptions reach the caller.
			PGEpoch epoch = (PGEpoch)obj;
			DbPgEpoch dbEpoch = new DbPgEpoch();
			result = SetAssetSubordinate(obj, dbEpoch);
			if(result.IsResultSuccess == false)
				return result;
			// When the in-memory display set list is valid, its IDs are appended. Otherwise the
			// stored child IDs of type PGDisplaySet are looked up and set as a whole list. If that
			// lookup returns false, the record's display set list is left unset.
			if(epoch.HasValidDisplaySets == true) {
				foreach(PGDisplaySet displaySet in epoch.DisplaySets) {
					dbEpoch.AddDisplaySetIdList(displaySet.ID);
				}
			}
			else {
				ArrayList childIDList;
				if(this.GetChildIDList(epoch.ID, ObjectType.PGEpoch, ObjectType.PGDisplaySet, out childIDList) == true) {
					dbEpoch.SetDisplaySetIdList(childIDList);
				}
			}
			// Windows follow the same rule as display sets: the valid in-memory list is used,
			// otherwise IGPGWindow children are looked up by the epoch's ID.
			if(epoch.HasValidWindows == true) {
				foreach(Window window in epoch.Windows) {
					dbEpoch.AddWindowIdList(window.ID);
				}
			}
			else {
				ArrayList childIDList;
				if(this.GetChildIDList(epoch.ID, ObjectType.PGEpoch, ObjectType.IGPGWindow, out childIDList) == true) {
					dbEpoch.SetWindowIdList(childIDList);
				}
			}
			// The update flag for PGEpoch is set only after a successful write.
			result = access.SetPgEpoch(dbEpoch);
			if(result.IsResultSuccess == true) {
				SetUpdateFlag(epoch.ID, ObjectType.PGEpoch, true);
			}
			return result;
		}
		
		/// <summary>
		/// Gets data of PGEpoch  class.
		/// </summary>
		protected object GetPgEpoch(object dbObj)
		{
			PGEpoch epoch = null;
			try {
				if(dbObj is DbPgEpoch) {
					DbPgEpoch dbEpoch = (DbPgEpoch)dbObj;
					// As with IG epochs, a record without its ID flag yields null.
					if(dbEpoch.IsIdFlg() == true) {
						epoch = new PGEpoch(dbEpoch.GetId(), dbEpoch.GetName());
						// Only the ID, name and common fields are loaded here; display sets and
						// windows are not read from the record in this method.
						GetAssetSubordinate(epoch, dbEpoch);
					}
				}
			}
			catch {
				return null;
			}
			return epoch;
		}
		
		/// <summary>
		/// Removes data of PGEpoch class.
		/// </summary>
		protected AuthAppResult RemovePgEpoch(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			try {
				// The cast inside the try turns a wrong argument type into an error code.
				PGEpoch epoch = (PGEpoch)obj;
				result = access.RemoveAsset(epoch.ID, epoch.ObjectType);
				if(result.IsResultSuccess == true) {
					// The ID is returned for reuse only after the delete succeeds.
					ReturnUsedId(epoch.ID);
				}
			}
			catch (Exception ex) {
				result.Code = ConvertExceptionToPmngCode(ex);
			}
			return result;
		}
		#endregion // PG Epoch

		#region TextST RegionSubtitle
		/// <summary>
		/// Creates a new instance of the TextSTRegionSubtitle class.
		/// </summary>
		protected object NewTextSTRegionSubtitle(CodingType codingType, bool isVirtual, string filePath, long id)
		{
			object ret = null;
			try {
				// The initial name is fixed; a constructor exception is swallowed and gives null.
				ret = new TextSTRegionSubtitle(id, "RegionSubtitle");
			}
			catch {
			}
			return ret;
		}
		
		/// <summary>
		/// Sets Data of TextSTRegionSubtitle class.
		/// </summary>
		protected AuthAppResult SetTextSTRegionSubtitle(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			TextSTRegionSubtitle regionSubtitle = (TextSTRegionSubtitle)obj;
			DbRegionSubtitle dbRegionSubtitle = new DbRegionSubtitle();
			// Common fields are copied first, and a failure stops the method before any text is
			// stored.
			result = SetAssetSubordinate(obj, dbRegionSubtitle);
			if(result.IsResultSuccess == false)
				return result;
			//----------------------------
			// Set TextData
			//----------------------------
			if(regionSubtitle.TextData != null && regionSubtitle.TextData.Length > 0)
			{
				dbRegionSubtitle.SetTextData(regionSubtitle.TextData);
			}

			// A successful write marks the subtitle updated under the TextSTRegionSubtitle object
			// type.
			result = access.SetRegionSubtitle(dbRegionSubtitle);
			if(result.IsResultSuccess == true) {
				SetUpdateFlag(regionSubtitle.ID, ObjectType.TextSTRegionSubtitle, true);
			}
			return result;
		}
		
		/// <summary>
		/// Gets data of TextSTRegionSubtitle  class.
		/// </summary>
		protected object GetTextSTRegionSubtitle(object dbObj)
		{
			TextSTRegionSubtitle regionSubtitle = null;
			try {
				if(dbObj is DbRegionSubtitle) {
					DbRegionSubtitle dbRegionSubtitle = (DbRegionSubtitle)dbObj;
					// Unlike the epoch getters, there is no IsIdFlg check here; the object is
					// built from GetId whatever that flag holds.
					regionSubtitle = new TextSTRegionSubtitle(dbRegionSubtitle.GetId(), dbRegionSubtitle.GetName());
					GetAssetSubordinate(regionSubtitle, dbRegionSubtitle);
					//----------------------------
					// Set TextData
					//----------------------------
					if(dbRegionSubtitle.IsTextDataFlg())
					{
						regionSubtitle.TextData = dbRegionSubtitle.GetTextData();
					}
				}
			}
			catch {
				// Any failure while reading the record returns null rather than a partly filled
				// subtitle.
				return null;
			}
			return regionSubtitle;
		}
		
		/// <summary>
		/// Removes data of TextSTRegionSubtitle class.
		/// </summary>
		protected AuthAppResult RemoveTextSTRegionSubtitle(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			try {
				TextSTRegionSubtitle regionSubtitle = (TextSTRegionSubtitle)obj;
				// The delete uses the subtitle's own ID and type, independent of any dialog region
				// that references it.
				result = access.RemoveAsset(regionSubtitle.ID, regionSubtitle.ObjectType);
				if(result.IsResultSuccess == true) {
					ReturnUsedId(regionSubtitle.ID);
				}
			}
			catch (Exception ex) {
				result.Code = ConvertExceptionToPmngCode(ex);
			}
			return result;
		}
		#endregion // TextST RegionSubtitle

		#region TextST DialogRegion
		/// <summary>
		/// Creates a new instance of the TextSTDialogRegion class.
		/// </summary>
		protected object NewTextSTDialogRegion(CodingType codingType, bool isVirtual, string filePath, long id)
		{
			TextSTDialogRegion ret = null;
			try {
				// Every new dialog region gets its own subtitle asset, created next through
				// NewAsset.
				ret = new TextSTDialogRegion(id, "DialogRegion#?");
				if(ret != null) {
					object obj = null;
					// The subtitle is requested with the TextSubtitle coding type, isVirtual true
					// and null paths. On success it is attached and its ParentObjectID is set to
					// this region's ID. On failure the region itself is dropped and null is
					// returned.
					AuthAppResult result = this.NewAsset(ObjectType.TextSTRegionSubtitle, CodingType.TextSubtitle, true, null, null, ref obj);
					if(result.IsResultSuccess == true) {
						ret.RegionSubtitle = (TextSTRegionSubtitle)obj;
						ret.RegionSubtitle.ParentObjectID = id;
					}
					else {
						ret = null;
					}
				}
			}
			catch {
			}
			return ret;
		}
		
		/// <summary>
		/// Sets Data of TextSTDialogRegion class.
		/// </summary>
		protected AuthAppResult SetTextSTDialogRegion(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			TextSTDialogRegion dialogRegion = (TextSTDialogRegion)obj;
			DbDialogRegion dbDialogRegion = new DbDialogRegion();
			// Common fields go in first; a failure returns before any reference is written.
			result = SetAssetSubordinate(obj, dbDialogRegion);
			if(result.IsResultSuccess == false)
				return result;
			//----------------------------
			// Set RegionSubtitle
			//----------------------------
			dbDialogRegion.SetRegionSubtitleIdRef(dialogRegion.RegionSubtitle.ID);			
			//----------------------------
			// Set ContinuousPresentFlag
			//----------------------------
			dbDialogRegion.SetContinuousPresentFlag(dialogRegion.ContinuousPresentFlag);
			//----------------------------
			// Set RegionStyle
			//----------------------------
			if(dialogRegion.RegionStyleRef != null)
				dbDialogRegion.SetRegionStyleIdRef(dialogRegion.RegionStyleRef.ID);
			//----------------------------
			// Set ForcedOnFlag
			//----------------------------
			dbDialogRegion.SetForcedOnFlag(dialogRegion.ForcedOnFlag);
			// By here the record holds the subtitle reference and both flags. The subtitle
			// reference reads RegionSubtitle.ID with no null check and no try block, so a region
			// without a subtitle throws to the caller. The style reference is written only when
			// RegionStyleRef is set.
			result = access.SetDialogRegion(dbDialogRegion);
			if(result.IsResultSuccess == true) {
				SetUpdateFlag(dialogRegion.ID, ObjectType.TextSTDialogRegion, true);
			}
			return result;
		}
		
		/// <summary>
		/// Gets data of TextSTDialogRegion  class.
		/// </summary>
		protected object GetTextSTDialogRegion(object dbObj)
		{
			TextSTDialogRegion dialogRegion = null;
			try {
				if(dbObj is DbDialogRegion) {
					DbDialogRegion dbDialogRegion = (DbDialogRegion)dbObj;
					// As with subtitles, no ID flag is checked before the region is built.
					dialogRegion = new TextSTDialogRegion(dbDialogRegion.GetId(), dbDialogRegion.GetName());
					GetAssetSubordinate(dialogRegion, dbDialogRegion);
					//----------------------------
					// Set ContinuousPresentFlag
					//----------------------------
					if(dbDialogRegion.IsContinuousPresentFlagFlg())
						dialogRegion.ContinuousPresentFlag = dbDialogRegion.GetContinuousPresentFlag();
					//----------------------------
					// Set Associations
					//----------------------------
					if(dbDialogRegion.IsRegionStyleIdRefFlg())
						dialogRegion.RegionStyleRef = (TextSTRegionStyle)GetAsset(dbDialogRegion.GetRegionStyleIdRef(), ObjectType.TextSTRegionStyle);
					// The stored subtitle reference, when present, replaces the subtitle object. A
					// GetAsset result of the wrong type makes the cast throw, and the catch then
					// returns null for the whole region.
					if(dbDialogRegion.IsRegionSubtitleIdRefFlg())
						dialogRegion.RegionSubtitle = (TextSTRegionSubtitle)GetAsset(dbDialogRegion.GetRegionSubtitleIdRef(), ObjectType.TextSTRegionSubtitle);
					//----------------------------
					// Set ForcedOnFlag
					//----------------------------
					if(dbDialogRegion.IsForcedOnFlagFlg())
						dialogRegion.ForcedOnFlag = dbDialogRegion.GetForcedOnFlag();
				}
			}
			catch {
				// A failed style or subtitle lookup discards the whole region.
				return null;
			}
			return dialogRegion;
		}
		
		/// <summary>
		/// Removes data of TextSTDialogRegion class.
		/// </summary>
		protected AuthAppResult RemoveTextSTDialogRegion(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			try {
				TextSTDialogRegion dialogRegion = (TextSTDialogRegion)obj;
				// Only the region record is deleted here; its subtitle is a separate asset with
				// its own Remove method.
				result = access.RemoveAsset(dialogRegion.ID, dialogRegion.ObjectType);
				if(result.IsResultSuccess == true) {
					ReturnUsedId(dialogRegion.ID);
				}
			}
			catch (Exception ex) {
				result.Code = ConvertExceptionToPmngCode(ex);
			}
			return result;
		}
		#endregion // TextST DialogRegion

		#region TextST DialogPresentation
		/// <summary>
		/// Creates a new instance of the TextSTDialogPresentation class.
		/// </summary>
		protected object NewTextSTDialogPresentation(CodingType codingType, bool isVirtual, string filePath, long id)
		{
			object ret = null;
			try {
				// The initial name is fixed, and any constructor exception gives null.
				ret = new TextSTDialogPresentation(id, "DialogPresentation#?");
			}
			catch {
			}
			return ret;
		}

		/// <summary>
		/// Sets Data of TextSTDialogPresentation class.
		/// </summary>
		protected AuthAppResult SetTextSTDialogPresentation(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			TextSTDialogPresentation dialogPres = (TextSTDialogPresentation)obj;
			DbDialogPresentation dbPres = new DbDialogPresentation();
			// Common fields go in first; a failure returns before any region or palette data is
			// written.
			result = SetAssetSubordinate(obj, dbPres);
			if(result.IsResultSuccess == false)
				return result;
			//----------------------------
			// Set DialogRegions
			//----------------------------
			foreach(TextSTDialogRegion dialogRegion in dialogPres.DialogRegions) {
				// Dialog region IDs are appended in list order, which is the order
				// GetTextSTDialogPresentation adds them back.
				dbPres.AddDialogRegionId(dialogRegion.ID);
			}
			//----------------------------
			// Set Palette
			//----------------------------
			if(dialogPres.Palette != null)
				dbPres.SetPaletteIdRef(dialogPres.Palette.ID);
			else
				dbPres.ResetPaletteIdRef();
			//----------------------------
			// Set PaletteUpdateFlag
			//----------------------------
			dbPres.SetPaletteUpdateFlag((byte)dialogPres.PaletteUpdateFlag);			
			//----------------------------
			// Set StartTime
			// Set EndTime
			//----------------------------
			dbPres.SetStartPts(dialogPres.StartTime);
			// Start and end come from StartTime and EndTime, while the getter fills StartTimeDB
			// and EndTimeDB from the same stored values.
			dbPres.SetEndPts(dialogPres.EndTime);
			//----------------------------
			// Set BackColorInfo
			//----------------------------
			if(dialogPres.BackColorInfo != null) {
				// When conversion returns null, the record's back color is set to null explicitly.
				// When the presentation has no BackColorInfo at all, the record's back color is
				// left untouched, unlike the palette, which is reset when absent.
				DbBackColorInfo backColorInfo = ConvertBackColorInfo(dialogPres.BackColorInfo);
				if(backColorInfo != null)
					dbPres.SetBackColorInfo(backColorInfo);
				else
					dbPres.SetBackColorInfo(null);
			}
			// A successful write marks the presentation updated.
			result = access.SetDialogPresentation(dbPres);
			if(result.IsResultSuccess == true) {
				SetUpdateFlag(dialogPres.ID, ObjectType.TextSTDialogPresentation, true);
			}
			return result;
		}

		/// <summary>
		/// Gets data of TextSTDialogPresentation  class.
		/// </summary>
		protected object GetTextSTDialogPresentation(object dbObj)
		{
			TextSTDialogPresentation dialogPres = null;
			try {
				if(dbObj is DbDialogPresentation) {
					DbDialogPresentation dbPres = (DbDialogPresentation)dbObj;
					dialogPres = new TextSTDialogPresentation(dbPres.GetId(), dbPres.GetName());
					GetAssetSubordinate(dialogPres, dbPres);
					//----------------------------
					// Set StartTimeDB
					// Set EndTimeDB
					//----------------------------
					if(dbPres.IsStartPtsFlg())
						dialogPres.StartTimeDB = dbPres.GetStartPts();
					if(dbPres.IsEndPtsFlg())
						dialogPres.EndTimeDB = dbPres.GetEndPts();

					//----------------------------
					// Set PaletteUpdateFlag
					//----------------------------
					if(dbPres.IsPaletteUpdateFlagFlg())
						dialogPres.PaletteUpdateFlag = (PaletteUpdateFlagType)dbPres.GetPaletteUpdateFlag();
					//----------------------------
					// Set Associations
					//----------------------------
					if(dbPres.IsPaletteIdRefFlg())
						dialogPres.Palette = (TextSTPalette)GetAsset(dbPres.GetPaletteIdRef(), ObjectType.TextSTPalette);
					// Regions are resolved one by one in stored order. A lookup whose result is
					// not a TextSTDialogRegion throws in the cast, and the catch discards the
					// presentation.
					foreach(long dialogRegionId in dbPres.GetDialogRegionIdList()) {
						dialogPres.AddDialogRegion((TextSTDialogRegion)GetAsset(dialogRegionId, ObjectType.TextSTDialogRegion));
					}
					//----------------------------
					// Set BackColorInfo
					//----------------------------
					DbBackColorInfo backColorInfo = dbPres.GetBackColorInfo();
					// A missing back color, or one that converts to null, leaves the
					// presentation's BackColorInfo at its constructor value.
					if(backColorInfo != null) {
						BackColorInfo newBackColorInfo = ConvertBackColorInfo(backColorInfo);
						if(newBackColorInfo != null)
							dialogPres.BackColorInfo = newBackColorInfo;
					}
				}
			}
			catch {
				// Any failure in the lookups or conversions returns null.
				return null;
			}
			return dialogPres;
		}
		
		/// <summary>
		/// Removes data of TextSTDialogPresentation class.
		/// </summary>
		protected AuthAppResult RemoveTextSTDialogPresentation(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			try {
				TextSTDialogPresentation dialogPres = (TextSTDialogPresentation)obj;
				// Only the presentation record is deleted; the dialog regions it lists are
				// separate assets.
				result = access.RemoveAsset(dialogPres.ID, dialogPres.ObjectType);
				if(result.IsResultSuccess == true) {
					ReturnUsedId(dialogPres.ID);
				}
			}
			catch (Exception ex) {
				result.Code = ConvertExceptionToPmngCode(ex);
			}
			return result;
		}
		#endregion // TextST DialogPresentation

		#region TextST UserControlStyle
		/// <summary>
		/// Creates a new instance of the TextSTUserControlStyle class.
		/// </summary>
		protected object NewTextSTUserControlStyle(CodingType codingType, bool isVirtual, string filePath, long id)
		{
			object ret = null;
			try {
				// The initial name is fixed, and a constructor exception yields null.
				ret = new TextSTUserControlStyle(id, "UserControlStyle#?");
			}
			catch {
			}
			return ret;
		}

		/// <summary>
		/// Sets Data of TextSTUserControlStyle class.
		/// </summary>
		protected AuthAppResult SetTextSTUserControlStyle(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			TextSTUserControlStyle controlStyle = (TextSTUserControlStyle)obj;
			DbUserControlStyle dbStyle = new DbUserControlStyle();
			// Common fields go in first; a failure returns before any style data is built.
			result = SetAssetSubordinate(obj, dbStyle);
			if(result.IsResultSuccess == false)
				return result;
			//----------------------------
			// Set FontSize
			//----------------------------
			Database.FontSize fontSize = new Database.FontSize();
			// Each nested database object is filled completely and then attached. Enum values are
			// narrowed to byte for storage, and the getter casts them back to their enum types.
			fontSize.SetSizeDelta(controlStyle.FontInfo.SizeDelta);
			fontSize.SetSizeIncDec((byte)controlStyle.FontInfo.SizeIncDec);
			dbStyle.SetFontSize(fontSize);
			//----------------------------
			// Set LineSpace
			//----------------------------
			Database.LineSpace lineSpc = new Database.LineSpace();
			lineSpc.SetSpaceDelta(controlStyle.LineSpace.SpaceDelta);
			lineSpc.SetSpaceIncDec((byte)controlStyle.LineSpace.SpaceIncDec);
			dbStyle.SetLineSpace(lineSpc);
			//----------------------------
			// Set RegionRect
			//----------------------------
			Database.RegionRect regionRect = new Database.RegionRect();
			// Region position is stored as a delta plus a direction for each axis, both taken from
			// RegionInfo.
			regionRect.SetHorizontalPositionDelta(controlStyle.RegionInfo.HorizontalPositionDelta);
			regionRect.SetHorizontalPositionDirection((byte)controlStyle.RegionInfo.HorizontalPositionDirection);
			regionRect.SetVerticalPositionDelta(controlStyle.RegionInfo.VerticalPositionDelta);
			regionRect.SetVerticalPositionDirection((byte)controlStyle.RegionInfo.VerticalPositionDirection);
			dbStyle.SetRegionRect(regionRect);
			//----------------------------
			// Set TextBoxRect
			//----------------------------
			Database.TextBoxRect textBoxRect = new Database.TextBoxRect();
			// All eight text box values, height, width and both positions, each with a delta and a
			// direction or increase/decrease value, are copied into one TextBoxRect.
			textBoxRect.SetHeightDelta(controlStyle.TextBoxInfo.HeightDelta);
			textBoxRect.SetHeightIncDec((byte)controlStyle.TextBoxInfo.HeightIncDec);
			textBoxRect.SetHorizontalPositionDelta(controlStyle.TextBoxInfo.HorizontalPositionDelta);
			textBoxRect.SetHorizontalPositionDirection((byte)controlStyle.TextBoxInfo.HorizontalPositionDirection);
			textBoxRect.SetVerticalPositionDelta(controlStyle.TextBoxInfo.VerticalPositionDelta);
			textBoxRect.SetVerticalPositionDirection((byte)controlStyle.TextBoxInfo.VerticalPositionDirection);
			textBoxRect.SetWidthDelta(controlStyle.TextBoxInfo.WidthDelta);
			textBoxRect.SetWidthIncDec((byte)controlStyle.TextBoxInfo.WidthIncDec);
			dbStyle.SetTextBoxRect(textBoxRect);
			//----------------------------
			// Set UserStyleID
			//----------------------------
			dbStyle.SetUserStyleId(controlStyle.UserStyleID);
			// The update flag is set only after a successful write.
			result = access.SetUserControlStyle(dbStyle);
			if(result.IsResultSuccess == true) {
				SetUpdateFlag(controlStyle.ID, ObjectType.TextSTUserControlStyle, true);
			}
			return result;
		}

		/// <summary>
		/// Gets data of TextSTUserControlStyle  class.
		/// </summary>
		protected object GetTextSTUserControlStyle(object dbObj)
		{
			TextSTUserControlStyle controlStyle = null;
			try {
				if(dbObj is DbUserControlStyle) {
					DbUserControlStyle dbStyle = (DbUserControlStyle)dbObj;
					controlStyle = new TextSTUserControlStyle(dbStyle.GetId(), dbStyle.GetName());
					// As with the other TextST getters, no ID flag is checked before the object is
					// built.
					GetAssetSubordinate(controlStyle, dbStyle);
					//----------------------------
					// Set UserStyleID
					//----------------------------
					if(dbStyle.IsUserStyleIdFlg())
						controlStyle.UserStyleID = dbStyle.GetUserStyleId();
					//----------------------------
					// Set ParentObjectID
					//----------------------------
					if(dbStyle.IsParentObjectIdFlg())
						controlStyle.ParentObjectID = dbStyle.GetParentObjectId();
					//----------------------------
					// Set FontSize
					//----------------------------
					Database.FontSize fontSize = dbStyle.GetFontSize();
					// A missing FontSize leaves FontInfo as constructed. When FontSize is present,
					// a new struct replaces FontInfo whole, so any field whose flag is not set
					// becomes that struct's default rather than keeping its earlier value.
					if(fontSize != null) {
						FontInfoStruct fontInfo = new FontInfoStruct();
						if(fontSize.IsSizeDeltaFlg())
							fontInfo.SizeDelta = fontSize.GetSizeDelta();
						if(fontSize.IsSizeIncDecFlg())
							fontInfo.SizeIncDec = (IncDecType)fontSize.GetSizeIncDec();
						controlStyle.FontInfo = fontInfo;
					}
					//----------------------------
					// Set LineSpace
					//----------------------------
					Database.LineSpace lineSpc = dbStyle.GetLineSpace();
					// Line spacing follows the same rule: present data replaces LineSpace whole,
					// and unflagged fields take the new struct's defaults.
					if(lineSpc != null) {
						LineSpaceStruct lineSpace = new LineSpaceStruct();
						if(lineSpc.IsSpaceDeltaFlg())
							lineSpace.SpaceDelta = lineSpc.GetSpaceDelta();
						if(lineSpc.IsSpaceIncDecFlg())
							lineSpace.SpaceIncDec = (IncDecType)lineSpc.GetSpaceIncDec();
						controlStyle.LineSpace = lineSpace;
					}
					//----------------------------
					// Set RegionRect
					//----------------------------
					Database.RegionRect regionRect = dbStyle.GetRegionRect();
					// Region position fields are restored one by one; any direction byte is cast
					// back to its direction enum.
					if(regionRect != null) {
						RegionInfoStruct regionInfo = new RegionInfoStruct();
						if(regionRect.IsHorizontalPositionDeltaFlg())
							regionInfo.HorizontalPositionDelta = regionRect.GetHorizontalPositionDelta();
						if(regionRect.IsHorizontalPositionDirectionFlg())
							regionInfo.HorizontalPositionDirection = (HorizontalDirectionType)regionRect.GetHorizontalPositionDirection();
						if(regionRect.IsVerticalPositionDeltaFlg())
							regionInfo.VerticalPositionDelta = regionRect.GetVerticalPositionDelta();
						if(regionRect.IsVerticalPositionDirectionFlg())
							regionInfo.VerticalPositionDirection = (VerticalDirectionType)regionRect.GetVerticalPositionDirection();
						controlStyle.RegionInfo = regionInfo;
					}
					//----------------------------
					// Set TextBoxRect
					//----------------------------
					Database.TextBoxRect textBoxRect = dbStyle.GetTextBoxRect();
					// The text box is rebuilt from up to eight flagged fields and then assigned in
					// one step.
					if(textBoxRect != null) {
						TextBoxInfoStruct textBoxInfo = new TextBoxInfoStruct();
						if(textBoxRect.IsHeightDeltaFlg())
							textBoxInfo.HeightDelta = textBoxRect.GetHeightDelta();
						if(textBoxRect.IsHeightIncDecFlg())
							textBoxInfo.HeightIncDec = (IncDecType)textBoxRect.GetHeightIncDec();
						if(textBoxRect.IsHorizontalPositionDeltaFlg())
							textBoxInfo.HorizontalPositionDelta = textBoxRect.GetHorizontalPositionDelta();
						if(textBoxRect.IsHorizontalPositionDirectionFlg())
							textBoxInfo.HorizontalPositionDirection = (HorizontalDirectionType)textBoxRect.GetHorizontalPositionDirection();
						if(textBoxRect.IsVerticalPositionDeltaFlg())
							textBoxInfo.VerticalPositionDelta = textBoxRect.GetVerticalPositionDelta();
						if(textBoxRect.IsVerticalPositionDirectionFlg())
							textBoxInfo.VerticalPositionDirection = (VerticalDirectionType)textBoxRect.GetVerticalPositionDirection();
						if(textBoxRect.IsWidthDeltaFlg())
							textBoxInfo.WidthDelta = textBoxRect.GetWidthDelta();
						if(textBoxRect.IsWidthIncDecFlg())
							textBoxInfo.WidthIncDec = (IncDecType)textBoxRect.GetWidthIncDec();
						controlStyle.TextBoxInfo = textBoxInfo;
					}
				}
			}
			catch {
				// A failure in any group returns null instead of a partly restored style.
				return null;
			}
			return controlStyle;
		}
		
		/// <summary>
		/// Removes data of TextSTUserControlStyle class.
		/// </summary>
		protected AuthAppResult RemoveTextSTUserControlStyle(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			try {
				TextSTUserControlStyle controlStyle = (TextSTUserControlStyle)obj;
				// The delete uses the style's own ID and ObjectType, and the ID is released only
				// on success.
				result = access.RemoveAsset(controlStyle.ID, controlStyle.ObjectType);
				if(result.IsResultSuccess == true) {
					ReturnUsedId(controlStyle.ID);
				}
			}
			catch (Exception ex) {
				result.Code = ConvertExceptionToPmngCode(ex);
			}
			return result;
		}
		#endregion // TextST UserControlStyle

		#region TextST RegionStyle
		/// <summary>
		/// Creates a new instance of the TextSTRegionStyle class.
		/// </summary>
		protected object NewTextSTRegionStyle(CodingType codingType, bool isVirtual, string filePath, long id)
		{
			object ret = null;
			try {
				// This group has only a New method, which builds the style with its initial name
				// and returns null if the constructor throws.
				ret = new TextSTRegionStyle(id, "RegionStyle#?");
			}
			catch {
			}
			return ret;
		}
		#endregion // TextST RegionStyle
	}
}
