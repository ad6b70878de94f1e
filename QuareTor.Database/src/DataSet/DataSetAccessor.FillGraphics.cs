/*
 * Copies rows of the shared m_dataSet onto database-layer graphics objects and computes time
 * ranges over the graphics hierarchies. Each Fill method sets one object's fields from its
 * DataRow; columns that are null-checked are left unset on DBNull, and child id lists come from
 * lookup tables keyed by the object's id whose ChildIdList column holds an ArrayList. Wrapper Fill
 * methods walk DataRelations up to the DbObjects row and fill the shared base parts before calling
 * the matching Core method. The time methods recurse from IG down to epochs and display sets, and
 * from PG down to epochs, display sets and pages. They merge child ranges with Math.Min and
 * Math.Max and return false when no child contributes.
 */
using System;
using System.Data;
using System.Collections;

using QuareTor.Library;
using QuareTor.Resource;
using QuareTor.Common;

namespace QuareTor.Database.DataSet
{
	public partial class DataSetAccessor
	{
		#region protected method for fill instance

		/// <summary>
		/// Fills an interactive graphics page from its row. PageID, PageVersionNumber,
		/// AnimationFrameRateCode and DefaultActivatedButtonState are unboxed without a DBNull
		/// check, so each must hold a value of exactly that type or the cast throws. The optional
		/// references are set only when present, so a DBNull leaves the page's existing value in
		/// place.
		/// </summary>
		protected void FillParamsOfIGPageCore(DbIgPage igPage, DataRow row)
		{
			igPage.SetPageId((byte)row["PageID"]);
			igPage.SetPageVersionNumber((byte)row["PageVersionNumber"]);

			if (row["UoMaskTableID"] != DBNull.Value)
			{
				// UoMaskTableID goes through ConvertToID, while the reference columns below go
				// through ConvertToIDRef.
				igPage.SetUoMaskTableId(ConvertToID(row["UoMaskTableID"]));
			}

			if (row["InEffectIDRef"] != DBNull.Value)
			{
				igPage.SetInEffectIdRef(ConvertToIDRef(row["InEffectIDRef"]));
			}

			if (row["OutEffectIDRef"] != DBNull.Value)
			{
				igPage.SetOutEffectIdRef(ConvertToIDRef(row["OutEffectIDRef"]));
			}

			igPage.SetAnimationFrameRateCode((byte)row["AnimationFrameRateCode"]);

			if (row["DefaultSelectedButtonIDRef"] != DBNull.Value)
			{
				igPage.SetDefaultSelectedButtonIdRef(ConvertToIDRef(row["DefaultSelectedButtonIDRef"]));
			}

			igPage.SetDefaultActivatedButtonState((int)row["DefaultActivatedButtonState"]);

			if (row["DefaultActivatedButtonIDRef"] != DBNull.Value)
			{
				igPage.SetDefaultActivatedButtonIdRef(ConvertToIDRef(row["DefaultActivatedButtonIDRef"]));
			}

			if (row["PaletteIDRef"] != DBNull.Value)
			{
				igPage.SetPalletIdRef(ConvertToIDRef(row["PaletteIDRef"]));
			}

			// The lookup keys on the id already held by igPage, not on the row, so that id must be
			// set before this call; when no row matches, the button overlap group list is left as
			// it was.
			DataRow childRow = m_dataSet.IGBogToIGPageTable.Rows.Find(igPage.GetId());
			if (childRow != null)
			{
				igPage.SetBogIdList((ArrayList)childRow["ChildIdList"]);
			}

			// The back color is looked up by the row's own ID column, which is unboxed as long
			// with no DBNull check.
			DbBackColorInfo dbBackColorInfo = GetBackColorInfo((long)row["ID"]);
			if (dbBackColorInfo != null)
			{
				igPage.SetBackColorInfo(dbBackColorInfo);
			}
		}

		/// <summary>
		/// A new DbAWindow is built on each call and replaces whatever AWindow the window held; all
		/// five window columns are unboxed without null checks.
		/// </summary>
		protected void FillParamsOfDbWindowCore(DbWindow window, DataRow row)
		{
			DbAWindow window1 = new DbAWindow();

			window1.SetWindowId((byte)row["WindowID"]);
			window1.SetWindowHorizontalPos((ushort)row["WindowHorizontalPos"]);
			window1.SetWindowVarticalPos((ushort)row["WindowVerticalPos"]);
			window1.SetWindowWidth((ushort)row["WindowWidth"]);
			window1.SetWindowHeight((ushort)row["WindowHeight"]);

			window.SetAWindow(window1);
		}

		protected void FillParamsOfDbEffectSequenceCore(DbEffectSequence effectSequence, DataRow row)
		{
			// Effects and windows come from two separate lookup tables, both keyed by the
			// sequence's id, and either list may stay unset.
			DataRow childRow = m_dataSet.IGEffectToIGEffectSequenceTable.Rows.Find(effectSequence.GetId());
			if (childRow != null)
			{
				effectSequence.SetEffectIdList((ArrayList)childRow["ChildIdList"]);
			}

			// IGPGWindowToParentTable is also read by FillParamsOfDbPgEpochCore, so window lists
			// are keyed only by the parent's id, whatever kind of parent it is.
			childRow = m_dataSet.IGPGWindowToParentTable.Rows.Find(effectSequence.GetId());
			if (childRow != null)
			{
				effectSequence.SetWindowIdList((ArrayList)childRow["ChildIdList"]);
			}
		}

		protected void FillParamsOfDbEffectCore(DbEffect effect, DataRow row)
		{
			// EffectDuration must be stored as uint; the cast has no DBNull check.
			effect.SetEffectDuration((uint)row["EffectDuration"]);

			if (row["PaletteIDRef"] != DBNull.Value)
			{
				effect.SetPalletIdRef(ConvertToIDRef(row["PaletteIDRef"]));
			}

			// CompositionToParentTable is shared with FillParamsOfDbPgDisplaySetCore and keyed the
			// same way, by the parent's id.
			DataRow childRow = m_dataSet.CompositionToParentTable.Rows.Find(effect.GetId());
			if (childRow != null)
			{
				effect.SetCompositionObjectIdList((ArrayList)childRow["ChildIdList"]);
			}

			DbBackColorInfo dbBackColorInfo = GetBackColorInfo((long)row["ID"]);
			if (dbBackColorInfo != null)
			{
				effect.SetBackColorInfo(dbBackColorInfo);
			}
		}

		/// <summary>
		/// Both references are optional, but the cropping flag, the six position and size values
		/// and ForcedOnFlag are unboxed directly and must be present.
		/// </summary>
		protected void FillParamsOfDbCompositionCore(DbComposition composition, DataRow row)
		{
			if (row["ObjectDataIDRef"] != DBNull.Value)
			{
				composition.SetObjectIdRef(ConvertToIDRef(row["ObjectDataIDRef"]));
			}

			if (row["WindowIDRef"] != DBNull.Value)
			{
				composition.SetWindowIdRef(ConvertToIDRef(row["WindowIDRef"]));
			}

			composition.SetCroppingFlag((bool)row["CroppingFlag"]);
			composition.SetObjectHorizontalPosition((ushort)row["ObjectHorizontalPosition"]);
			composition.SetObjectVerticalPosition((ushort)row["ObjectVerticalPosition"]);
			composition.SetHorizontalPosition((ushort)row["HorizontalPosition"]);
			composition.SetVerticalPosition((ushort)row["VerticalPosition"]);
			composition.SetWidth((ushort)row["Width"]);
			composition.SetHeight((ushort)row["Height"]);
			composition.SetForcedOnFlag((bool)row["ForcedOnFlag"]);
		}

		/// <summary>
		/// With withContents false the YuvPaletteInfo byte array is not read, so only version, id
		/// and entry count are set and the palette value keeps whatever it held.
		/// </summary>
		protected void FillParamsOfIGPGPaletteCore(DbIgPgPalette palette, DataRow row, bool withContents)
		{
			palette.SetPaletteVersionNumber((byte)row["PaletteVersionNumber"]);
			palette.SetPaletteId((ushort)row["PaletteID"]);
			palette.SetPaletteEntryCount((int)row["PaletteEntryCount"]);

			if (withContents)
			{
				palette.SetPalettesValue((byte[])row["YuvPaletteInfo"]);
			}
		}

		protected void FillParamsOfDbBogCore(DbBog bog, DataRow row)
		{
			if (row["DefaultValidButtonIDRef"] != DBNull.Value)
			{
				bog.SetDefaultValidButtonIdRef(ConvertToIDRef(row["DefaultValidButtonIDRef"]));
			}

			DataRow childRow = m_dataSet.IGButtonToIGBogTable.Rows.Find(bog.GetId());
			if (childRow != null)
			{
				bog.SetButtonIdList((ArrayList)childRow["ChildIdList"]);
			}
		}

		/// <summary>
		/// Every scalar and reference column is null-checked, so a sparse row leaves the matching
		/// fields untouched. The three state infos come from parent rows reached through separate
		/// relations; each present parent gets a fresh state object, and a missing one leaves that
		/// state unset.
		/// </summary>
		protected void FillParamsOfDbButtonCore(DbButton button, DataRow row)
		{
			if (row["ButtonID"] != DBNull.Value)
			{
				button.SetButtonId((ushort)row["ButtonID"]);
			}
			
			if (row["ButtonNumericSelectValue"] != DBNull.Value)
			{
				button.SetButtonNumericSelectValue((ushort)row["ButtonNumericSelectValue"]);
			}
			
			if (row["AutoActionFlag"] != DBNull.Value)
			{
				button.SetAutoActionFlag((byte)row["AutoActionFlag"]);
			}

			if (row["ButtonHorizontalPos"] != DBNull.Value)
			{
				button.SetButtonHorizontalPos((ushort)row["ButtonHorizontalPos"]);
			}

			if (row["ButtonVerticalPos"] != DBNull.Value)
			{
				button.SetButtonVerticalPos((ushort)row["ButtonVerticalPos"]);
			}

			if (row["UpperButtonIDRef"] != DBNull.Value)
			{
				button.SetUpperButtonIdRef(ConvertToIDRef(row["UpperButtonIDRef"]));
			}

			if (row["LowerButtonIDRef"] != DBNull.Value)
			{
				button.SetLowerButtonIdRef(ConvertToIDRef(row["LowerButtonIDRef"]));
			}

			if (row["LeftButtonIDRef"] != DBNull.Value)
			{
				button.SetLeftButtonIdRef(ConvertToIDRef(row["LeftButtonIDRef"]));
			}

			if (row["RightButtonIDRef"] != DBNull.Value)
			{
				button.SetRightButtonIdRef(ConvertToIDRef(row["RightButtonIDRef"]));
			}

			if (row["NaviCmdListIDRef"] != DBNull.Value)
			{
				button.SetNaviCmdListIdRef(ConvertToIDRef(row["NaviCmdListIDRef"]));
			}

			DataRow parentRow = row.GetParentRow(m_dataSet.NormalStateInfoToButtonStateInfoRelation);

			if (parentRow != null)
			{
				// The concrete state type is created here and filled through its ButtonStateInfo
				// base, so one filler serves the normal, selected and activated states.
				DbButton.NormalStateInfo normalStateInfo = new DbButton.NormalStateInfo();
				FillParamsOfButtonStateInfo(normalStateInfo, parentRow);
				button.SetNormalStateInfo(normalStateInfo);
			}

			parentRow = row.GetParentRow(m_dataSet.SelectedStateInfoToButtonStateInfoRelation);

			if (parentRow != null)
			{
				DbButton.SelectedStateInfo selectedStateInfo = new DbButton.SelectedStateInfo();
				FillParamsOfButtonStateInfo(selectedStateInfo, parentRow);
				button.SetSelectedStateInfo(selectedStateInfo);
			}

			parentRow = row.GetParentRow(m_dataSet.ActivatedStateInfoToButtonStateInfoRelation);

			if (parentRow != null)
			{
				DbButton.ActivatedStateInfo activatedStateInfo = new DbButton.ActivatedStateInfo();
				FillParamsOfButtonStateInfo(activatedStateInfo, parentRow);
				button.SetActivatedStateInfo(activatedStateInfo);
			}
		}

		/// <summary>
		/// SoundIDRef is unboxed straight to long rather than passed through ConvertToIDRef. The
		/// object data ids come from the child rows through GetObjectsWithSortedByOrder and are
		/// appended in the order it returns them.
		/// </summary>
		protected void FillParamsOfButtonStateInfo(DbButton.ButtonStateInfo buttonStateInfo, DataRow row)
		{
			if (row["SoundIDRef"] != DBNull.Value)
			{
				buttonStateInfo.SetSoundIdRef((long)row["SoundIDRef"]);
			}

			if (row["RepeatFlag"] != DBNull.Value)
			{
				buttonStateInfo.SetRepeatFlag((byte)row["RepeatFlag"]);
			}

			DataRow[] childRows = row.GetChildRows(m_dataSet.ObjectDataToOwnerButtonStateInfoRelation);

			if (childRows.Length > 0)
			{
				object[] objDataIds = GetObjectsWithSortedByOrder(childRows, "ObjectDataID");

				for (int j = 0; j < objDataIds.Length; j ++)
				{
					// Each returned ObjectDataID is looked up again in ObjectDatasTable, and the
					// id appended is that row's ObjectDataIDRef; an id with no row is skipped
					// silently.
					DataRow objDataRow = m_dataSet.ObjectDatasTable.Rows.Find(objDataIds[j]);

					if (objDataRow != null)
					{
						// Convert.ToInt64 accepts whatever numeric type the column holds, unlike
						// the direct unboxing casts used elsewhere.
						buttonStateInfo.AddObjectDataIdList(Convert.ToInt64(objDataRow["ObjectDataIDRef"]));
					}
				}
			}
		}

		// time calculation
		public bool GetStartAndEndTimeOfIG(long id, ref ulong startTime, ref ulong endTime)
		{
			// Merges the ranges of every epoch listed for this IG. For epochs [100,200] and
			// [50,150] the result is [50,200]. The ref outputs are written only when some epoch
			// succeeds, so on a false return they keep the caller's values.
			DataRow row = m_dataSet.IGEpochToIGTable.Rows.Find(id);
			if (row != null)
			{
				ulong epochBeginTime = 0;
				ulong epochEndTime = 0;
				int iCount = 0;
				foreach (long id1 in (ArrayList)row["ChildIdList"])
				{
					if (GetStartAndEndTimeOfIGEpoch(id1, ref epochBeginTime, ref epochEndTime))
					{
						iCount ++;
						// The first successful child seeds the range, so the incoming ref values
						// never take part in the min and max.
						if (iCount == 1)
						{
							startTime = epochBeginTime;
							endTime = epochEndTime;
						}
						else
						{
							startTime = Math.Min(startTime, epochBeginTime);
							endTime = Math.Max(endTime, epochEndTime);
						}
					}
				}

				if (iCount > 0)
				{
					return true;
				}
			}

			return false;
		}

		public bool GetStartAndEndTimeOfIGEpoch(long id, ref ulong startTime, ref ulong endTime)
		{
			// Same merge one level down, over the display sets listed for this epoch.
			DataRow row = m_dataSet.IGDisplaySetToIGEpochTable.Rows.Find(id);
			if (row != null)
			{
				ulong displaySetBeginTime = 0;
				ulong displaySetEndTime = 0;
				int iCount = 0;
				foreach (long id1 in (ArrayList)row["ChildIdList"])
				{
					if (GetStartAndEndTimeOfIGDisplaySet(id1, ref displaySetBeginTime, ref displaySetEndTime))
					{
						iCount ++;
						if (iCount == 1)
						{
							startTime = displaySetBeginTime;
							endTime = displaySetEndTime;
						}
						else
						{
							startTime = Math.Min(startTime, displaySetBeginTime);
							endTime = Math.Max(endTime, displaySetEndTime);
						}
					}
				}

				if (iCount > 0)
				{
					return true;
				}
			}

			return false;
		}

		public bool GetStartAndEndTimeOfIGDisplaySet(long id, ref ulong startTime, ref ulong endTime)
		{
			// A DBNull Pts leaves startTime holding whatever value came in, yet the method still
			// returns true.
			DataRow row = m_dataSet.IGDisplaySetsTable.Rows.Find(id);
			if (row != null)
			{
				object objData = row["Pts"];
				if (objData != DBNull.Value)
				{
					startTime = (ulong)objData;
				}

				// endTime is reset so the zero test below can tell that no end value was found.
				endTime = 0;
				objData = row["StreamModel"];
				// CompositionTimeOutPts counts only when StreamModel is 0. With Pts 9000,
				// StreamModel 0 and timeout 18000 the range is [9000,18000]; with StreamModel 1 it
				// collapses to [9000,9000]. A timeout stored as 0 also collapses to the start.
				if (objData != DBNull.Value && (byte)objData == 0)
				{
					objData = row["CompositionTimeOutPts"];
					if (objData != DBNull.Value)
					{
						endTime = (ulong)objData;
					}
				}

				if (endTime == 0)
				{
					endTime = startTime;
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// Like GetStartAndEndTimeOfIG, but only each display set's Pts counts, so composition
		/// time-outs never widen the range.
		/// </summary>
		public bool GetMinAndMaxPtsOfIG(long id, ref ulong minPts, ref ulong maxPts)
		{
			DataRow row = m_dataSet.IGEpochToIGTable.Rows.Find(id);
			if (row != null)
			{
				ulong epochMinPts = 0;
				ulong epochMaxPts = 0;
				int iCount = 0;
				foreach (long id1 in (ArrayList)row["ChildIdList"])
				{
					if (GetMinAndMaxPtsOfIGEpoch(id1, ref epochMinPts, ref epochMaxPts))
					{
						iCount ++;
						if (iCount == 1)
						{
							minPts = epochMinPts;
							maxPts = epochMaxPts;
						}
						else
						{
							minPts = Math.Min(minPts, epochMinPts);
							maxPts = Math.Max(maxPts, epochMaxPts);
						}
					}
				}

				if (iCount > 0)
				{
					return true;
				}
			}

			return false;
		}
		
		/// <summary>
		/// Display sets whose row is missing or whose Pts is DBNull are skipped here instead of
		/// contributing. For Pts values 300, 100 and 200 the result is min 100 and max 300.
		/// </summary>
		public bool GetMinAndMaxPtsOfIGEpoch(long id, ref ulong minPts, ref ulong maxPts)
		{
			DataRow row = m_dataSet.IGDisplaySetToIGEpochTable.Rows.Find(id);
			if (row != null)
			{
				ulong displaySetPts = 0;
				int iCount = 0;
				foreach (long id1 in (ArrayList)row["ChildIdList"])
				{
					if (GetPtsOfIGDisplaySet(id1, ref displaySetPts))
					{
						iCount ++;
						if (iCount == 1)
						{
							minPts = displaySetPts;
							maxPts = displaySetPts;
						}
						else
						{
							minPts = Math.Min(minPts, displaySetPts);
							maxPts = Math.Max(maxPts, displaySetPts);
						}
					}
				}

				if (iCount > 0)
				{
					return true;
				}
			}

			return false;
		}

		public bool GetPtsOfIGDisplaySet(long id, ref ulong pts)
		{
			// Returns true only when the row exists and Pts is not DBNull; otherwise pts keeps its
			// incoming value.
			DataRow row = m_dataSet.IGDisplaySetsTable.Rows.Find(id);
			if (row != null)
			{
				object objData = row["Pts"];
				if (objData != DBNull.Value)
				{
					pts = (ulong)objData;

					return true;
				}
			}

			return false;
		}

		///////////////////////////////////////////////////////////////////////////////
		protected void FillParamsOfDbPresentationGraphics(DbPresentationGraphics dbPG, DataRow row)
		{
			// Walks from the PG row to its Graphics parent and then to the DbObjects row, and
			// takes the first FileResources child of that row. Each parent and at least one file
			// resource row must exist, or the chained calls and childRows[0] throw.
			// FillParamsOfDbObject runs before the Core step, whose lookups key on pg.GetId().
			DataRow parentRow1 = row.GetParentRow(m_dataSet.PGsToGraphicsRelation);
			DataRow parentRow2 = parentRow1.GetParentRow(m_dataSet.GraphicsToDbObjectsRelation);
			DataRow[] childRows = parentRow2.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

			FillParamsOfDbObject(dbPG, parentRow2);
			FillParamsOfDbAssetBase(dbPG, childRows[0]);
			FillParamsOfGraphicsBase(dbPG, parentRow1);
			FillParamsOfDbPresentationGraphicsCore(dbPG, row);
		}

		protected void FillParamsOfDbPgEpoch(DbPgEpoch dbPGEpoch, DataRow row)
		{
			// Epochs, display sets and pages each hang directly off a DbObjects row, so they need
			// only the object part and their Core fill.
			DataRow parentRow1 = row.GetParentRow(m_dataSet.PGEpochsToDbObjectsRelation);
	
			FillParamsOfDbObject(dbPGEpoch, parentRow1);
			FillParamsOfDbPgEpochCore(dbPGEpoch, row);
		}

		protected void FillParamsOfDbPgDisplaySet(DbPgDisplaySet dbPGDisplaySet, DataRow row)
		{
			DataRow parentRow1 = row.GetParentRow(m_dataSet.PGDisplaySetsToDbObjectsRelation);
		
			FillParamsOfDbObject(dbPGDisplaySet, parentRow1);
			FillParamsOfDbPgDisplaySetCore(dbPGDisplaySet, row);
		}

		protected void FillParamsOfDbPgPage(DbPgPage dbPGPage, DataRow row)
		{
			DataRow parentRow1 = row.GetParentRow(m_dataSet.PGPagesToDbObjectsRelation);

			FillParamsOfDbObject(dbPGPage, parentRow1);
			FillParamsOfDbPgPageCore(dbPGPage, row);
		}

		/// <summary>
		/// ApInterval, FirstEpochCompositionState, NonDisplayChildrenFlag, StartTime and EndTime
		/// are all unboxed without DBNull checks. The back color is looked up by pg.GetId() rather
		/// than by the row's ID column, unlike the other Core methods.
		/// </summary>
		protected void FillParamsOfDbPresentationGraphicsCore(DbPresentationGraphics pg, DataRow row)
		{
			pg.SetAPInterval((ulong)row["ApInterval"]);

			DataRow childRow = m_dataSet.PGEpochToPGTable.Rows.Find(pg.GetId());
			if (childRow != null)
			{
				pg.SetEpochIdList((ArrayList)childRow["ChildIdList"]);
			}

			DbBackColorInfo dbBackColorInfo = GetBackColorInfo(pg.GetId());
			if (dbBackColorInfo != null)
			{
				pg.SetBackColorInfo(dbBackColorInfo);
			}

			pg.SetFirstEpochCompositionState((byte)row["FirstEpochCompositionState"]);
			pg.SetNonDisplayChildrenFlag((bool)row["NonDisplayChildrenFlag"]);

			// add for time support
			pg.SetStartTime((ulong)row["StartTime"]);
			pg.SetEndTime((ulong)row["EndTime"]);
		
		}

		protected void FillParamsOfDbPgEpochCore(DbPgEpoch pgEpoch, DataRow row)
		{
			DataRow childRow = m_dataSet.PGDisplaySetToPGEpochTable.Rows.Find(pgEpoch.GetId());
			if (childRow != null)
			{
				pgEpoch.SetDisplaySetIdList((ArrayList)childRow["ChildIdList"]);
			}

			// Windows come from the same shared IGPGWindowToParentTable that interactive effect
			// sequences use.
			childRow = m_dataSet.IGPGWindowToParentTable.Rows.Find(pgEpoch.GetId());
			if (childRow != null)
			{
				pgEpoch.SetWindowIdList((ArrayList)childRow["ChildIdList"]);
			}
		}

		/// <summary>
		/// All four scalar columns are optional. The ID column is unboxed for the back color
		/// lookup, and compositions come from the shared CompositionToParentTable keyed by this
		/// display set's id.
		/// </summary>
		protected void FillParamsOfDbPgDisplaySetCore(DbPgDisplaySet pgDisplaySet, DataRow row)
		{
			if (row["PageIDRef"] != DBNull.Value)
			{
				pgDisplaySet.SetPageIdRef(ConvertToIDRef(row["PageIDRef"]));
			}
			if (row["PaletteUpdateFlag"] != DBNull.Value)
			{
				pgDisplaySet.SetPaletteUpdateFlag((byte)row["PaletteUpdateFlag"]);
			}
			if (row["PaletteIDRef"] != DBNull.Value)
			{
				pgDisplaySet.SetPalletIdRef(ConvertToIDRef(row["PaletteIDRef"]));
			}
			if (row["EpochFlag"] != DBNull.Value)
			{
				pgDisplaySet.SetEpochFlag((byte)row["EpochFlag"]);
			}

			DbBackColorInfo dbBackColorInfo = GetBackColorInfo((long)row["ID"]);
			if (dbBackColorInfo != null)
			{
				pgDisplaySet.SetBackColorInfo(dbBackColorInfo);
			}

			DataRow childRow = m_dataSet.CompositionToParentTable.Rows.Find(pgDisplaySet.GetId());
			if (childRow != null)
			{
				pgDisplaySet.SetCompositionObjectIdList((ArrayList)childRow["ChildIdList"]);
			}
		}

		/// <summary>
		/// Start and end times are set independently here, whereas GetStartAndEndTimeOfPGPage
		/// reports a range only when both are present.
		/// </summary>
		protected void FillParamsOfDbPgPageCore(DbPgPage pgPage, DataRow row)
		{
			if (row["StartTime"] != DBNull.Value)
			{
				pgPage.SetStartTime((ulong)row["StartTime"]); 
			}
			if (row["EndTime"] != DBNull.Value)
			{
				pgPage.SetEndTime((ulong)row["EndTime"]);
			}
		}

		// time calculation
		public bool GetStartAndEndTimeOfPG(long id, ref ulong startTime, ref ulong endTime)
		{
			// Merges the epoch ranges for this PG in the same way as the IG version. For epochs
			// [0,500] and [400,900] it yields [0,900], and it returns false with the refs
			// untouched when no epoch succeeds.
			DataRow row = m_dataSet.PGEpochToPGTable.Rows.Find(id);
			if (row != null)
			{
				ulong epochBeginTime = 0;
				ulong epochEndTime = 0;
				int iCount = 0;
				foreach (long id1 in (ArrayList)row["ChildIdList"])
				{
					if (GetStartAndEndTimeOfPGEpoch(id1, ref epochBeginTime, ref epochEndTime))
					{
						iCount ++;
						if (iCount == 1)
						{
							startTime = epochBeginTime;
							endTime = epochEndTime;
						}
						else
						{
							startTime = Math.Min(startTime, epochBeginTime);
							endTime = Math.Max(endTime, epochEndTime);
						}
					}
				}

				if (iCount > 0)
				{
					return true;
				}
			}

			return false;
		}

		public bool GetStartAndEndTimeOfPGEpoch(long id, ref ulong startTime, ref ulong endTime)
		{
			// Merges the ranges of the display sets listed for this epoch; each display set's
			// range is that of its referenced page.
			DataRow row = m_dataSet.PGDisplaySetToPGEpochTable.Rows.Find(id);
			if (row != null)
			{
				ulong displaySetBeginTime = 0;
				ulong displaySetEndTime = 0;
				int iCount = 0;
				foreach (long id1 in (ArrayList)row["ChildIdList"])
				{
					if (GetStartAndEndTimeOfPGDisplaySet(id1, ref displaySetBeginTime, ref displaySetEndTime))
					{
						iCount ++;
						if (iCount == 1)
						{
							startTime = displaySetBeginTime;
							endTime = displaySetEndTime;
						}
						else
						{
							startTime = Math.Min(startTime, displaySetBeginTime);
							endTime = Math.Max(endTime, displaySetEndTime);
						}
					}
				}

				if (iCount > 0)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The range comes only from the referenced page; the display set's own row supplies
		/// nothing but PageIDRef. A null PageIDRef gives false, just as
		/// FillParamsOfDbPgDisplaySetCore skips it.
		/// </summary>
		public bool GetStartAndEndTimeOfPGDisplaySet(long id, ref ulong startTime, ref ulong endTime)
		{
			DataRow row = m_dataSet.PGDisplaySetsTable.Rows.Find(id);
			if (row != null)
			{
				ulong pgStartTime = 0;
				ulong pgEndTime = 0;
				// PageIDRef is unboxed straight to long here, while the Core fill uses
				// ConvertToIDRef; the outputs are copied only after the page lookup succeeds.
				if (row["PageIDRef"] != DBNull.Value && GetStartAndEndTimeOfPGPage((long)row["PageIDRef"], ref pgStartTime, ref pgEndTime))
				{
					startTime = pgStartTime;
					endTime = pgEndTime;

					return true;
				}
			}

			return false;
		}

		public bool GetStartAndEndTimeOfPGPage(long id, ref ulong startTime, ref ulong endTime)
		{
			// Both StartTime and EndTime must be non-null; if either is DBNull the method returns
			// false and leaves both refs as they were.
			DataRow row = m_dataSet.PGPagesTable.Rows.Find(id);
			if (row != null)
			{
				object objTime = row["StartTime"];
				object objTime1 = row["EndTime"];

				if (objTime != DBNull.Value && objTime1 != DBNull.Value)
				{
					startTime = (ulong)objTime;
					endTime = (ulong)objTime1;

					return true;
				}
			}

			return false;
		}

		/////////////////////////////////////////////////////////////////////
		protected void FillParamsOfDbTextSubtitle(DbTextSubtitle dbTextSubtitle, DataRow row)
		{
			// Follows the same walk as the PG wrapper. The Graphics parent is fetched a second
			// time for FillParamsOfGraphicsBase through the same relation, so it is the same row
			// as parentRow1.
			DataRow parentRow1 = row.GetParentRow(m_dataSet.TextSTsToGraphicsRelation);
			DataRow parentRow2 = parentRow1.GetParentRow(m_dataSet.GraphicsToDbObjectsRelation);
			DataRow[] childRows = parentRow2.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

			FillParamsOfDbObject(dbTextSubtitle, parentRow2);
			FillParamsOfDbAssetBase(dbTextSubtitle, childRows[0]);
			FillParamsOfGraphicsBase(dbTextSubtitle, row.GetParentRow(m_dataSet.TextSTsToGraphicsRelation));
			FillParamsOfDbTextSubtitleCore(dbTextSubtitle, row);
		}

		protected void FillParamsOfDbDialogStyle(DbDialogStyle dbDialogStyle, DataRow row)
		{
			// The style, presentation, region and palette wrappers below each fill the DbObjects
			// part from a single parent relation, then their Core part.
			DataRow parentRow1 = row.GetParentRow(m_dataSet.DialogStylesToDbObjectsRelation);

			FillParamsOfDbObject(dbDialogStyle, parentRow1);
			FillParamsOfDbDialogStyleCore(dbDialogStyle, row);
		}

		protected void FillParamsOfDbRegionStyle(DbRegionStyle dbRegionStyle, DataRow row)
		{
			DataRow parentRow1 = row.GetParentRow(m_dataSet.RegionStylesToDbObjectsRelation);

			FillParamsOfDbObject(dbRegionStyle, parentRow1);
			FillParamsOfDbRegionStyleCore(dbRegionStyle, row);
		}

		protected void FillParamsOfDbUserControlStyle(DbUserControlStyle dbUserControlStyle, DataRow row)
		{
			DataRow parentRow1 = row.GetParentRow(m_dataSet.UserControlStylesToDbObjectsRelation);

			FillParamsOfDbObject(dbUserControlStyle, parentRow1);
			FillParamsOfDbUserControlStyleCore(dbUserControlStyle, row);
		}

		protected void FillParamsOfDbDialogPresentation(DbDialogPresentation dbDialogPresentation, DataRow row)
		{
			DataRow parentRow1 = row.GetParentRow(m_dataSet.DialogPresentationsToDbObjectsRelation);

			FillParamsOfDbObject(dbDialogPresentation, parentRow1);
			FillParamsOfDbDialogPresentationCore(dbDialogPresentation, row);
		}

		protected void FillParamsOfDbDialogRegion(DbDialogRegion dbDialogRegion, DataRow row)
		{
			DataRow parentRow1 = row.GetParentRow(m_dataSet.DialogRegionsToDbObjectsRelation);

			FillParamsOfDbObject(dbDialogRegion, parentRow1);
			FillParamsOfDbDialogRegionCore(dbDialogRegion, row);
		}

		protected void FillParamsOfDbRegionSubtitle(DbRegionSubtitle dbRegionSubtitle, DataRow row)
		{
			DataRow parentRow1 = row.GetParentRow(m_dataSet.RegionSubtitlesToDbObjectsRelation);

			FillParamsOfDbObject(dbRegionSubtitle, parentRow1);
			FillParamsOfDbRegionSubtitleCore(dbRegionSubtitle, row);
		}

		protected void FillParamsOfDbTextStPalette(DbTextStPalette dbTextSTPalette, DataRow row, bool withContents)
		{
			// withContents is passed through to the Core fill, which decides whether the palette
			// contents are loaded.
			DataRow parentRow1 = row.GetParentRow(m_dataSet.TextSTPalettesToDbObjectsRelation);

			FillParamsOfDbObject(dbTextSTPalette, parentRow1);
			FillParamsOfDbTextStPaletteCore(dbTextSTPalette, row, withContents);
		}

		/// <summary>
		/// Both scalar columns are optional, but the ID column used for the back color lookup is
		/// unboxed with no check. Dialog presentations come from a lookup table keyed by the
		/// subtitle's id.
		/// </summary>
		protected void FillParamsOfDbTextSubtitleCore(DbTextSubtitle dbTextSubtitle, DataRow row)
		{
			if (row["DialogStyleIDRef"] != DBNull.Value)
			{
				dbTextSubtitle.SetDialogStyleIdRef(ConvertToIDRef(row["DialogStyleIDRef"]));
			}
			if (row["CharactorCode"] != DBNull.Value)
			{
				dbTextSubtitle.SetCharactorCode((byte)row["CharactorCode"]);
			}

			DataRow childRow = m_dataSet.DialogPresentationToTextSTTable.Rows.Find(dbTextSubtitle.GetId());
			if (childRow != null)
			{
				dbTextSubtitle.SetDialogPresentationIdList((ArrayList)childRow["ChildIdList"]);
			}

			DbBackColorInfo dbBackColorInfo = GetBackColorInfo((long)row["ID"]);
			if (dbBackColorInfo != null)
			{
				dbTextSubtitle.SetBackColorInfo(dbBackColorInfo);
			}
		}

		/// <summary>
		/// StartPts and EndPts are each optional and set independently. PaletteIDRef is unboxed
		/// straight to long instead of going through ConvertToIDRef.
		/// </summary>
		protected void FillParamsOfDbDialogPresentationCore(DbDialogPresentation dbDialogPresentation, DataRow row)
		{
			if (row["StartPts"] != DBNull.Value)
			{
				dbDialogPresentation.SetStartPts((ulong)row["StartPts"]);
			}

			if (row["EndPts"] != DBNull.Value)
			{
				dbDialogPresentation.SetEndPts((ulong)row["EndPts"]);
			}

			if (row["PaletteUpdateFlag"] != DBNull.Value)
			{
				dbDialogPresentation.SetPaletteUpdateFlag((byte)row["PaletteUpdateFlag"]);
			}

			if (row["PaletteIDRef"] != DBNull.Value)
			{
				dbDialogPresentation.SetPaletteIdRef((long)row["PaletteIDRef"]);
			}

			DbBackColorInfo dbBackColorInfo = GetBackColorInfo((long)row["ID"]);
			if (dbBackColorInfo != null)
			{
				dbDialogPresentation.SetBackColorInfo(dbBackColorInfo);
			}

			DataRow childRow = m_dataSet.DialogRegionToDialogPresentationTable.Rows.Find(dbDialogPresentation.GetId());
			if (childRow != null)
			{
				dbDialogPresentation.SetDialogRegionIdList((ArrayList)childRow["ChildIdList"]);
			}
		}

		/// <summary>
		/// Every column is null-checked, so a row of DBNulls leaves the region unchanged.
		/// </summary>
		protected void FillParamsOfDbDialogRegionCore(DbDialogRegion dbDialogRegion, DataRow row)
		{
			if (row["ContinuousPresentFlag"] != DBNull.Value)
			{
				dbDialogRegion.SetContinuousPresentFlag((bool)row["ContinuousPresentFlag"]);
			}

			if (row["RegionStyleIDRef"] != DBNull.Value)
			{
				dbDialogRegion.SetRegionStyleIdRef(ConvertToIDRef(row["RegionStyleIDRef"]));
			}

			if (row["RegionSubtitleIDRef"] != DBNull.Value)
			{
				dbDialogRegion.SetRegionSubtitleIdRef(ConvertToIDRef(row["RegionSubtitleIDRef"]));
			}

			if (row["ForcedOnFlag"] != DBNull.Value)
			{
				dbDialogRegion.SetForcedOnFlag((bool)row["ForcedOnFlag"]);
			}
		}

		/// <summary>
		/// The region style list is keyed by this dialog style's id in
		/// RegionStyleToDialogStyleTable.
		/// </summary>
		protected void FillParamsOfDbDialogStyleCore(DbDialogStyle dialogStyle, DataRow row)
		{
			if (row["PlayerStyleFlag"] != DBNull.Value)
			{
				dialogStyle.SetPlayerStyleFlag((byte)row["PlayerStyleFlag"]);
			}

			if (row["PaletteIDRef"] != DBNull.Value)
			{
				dialogStyle.SetPalletIdRef((long)row["PaletteIDRef"]);
			}

			DataRow childRow = m_dataSet.RegionStyleToDialogStyleTable.Rows.Find(dialogStyle.GetId());
			if (childRow != null)
			{
				dialogStyle.SetRegionStyleIdList((ArrayList)childRow["ChildIdList"]);
			}
		}

		/// <summary>
		/// Region info, text box and font info each come from their own parent relation and are
		/// built fresh only when that parent exists. LineSpace is read from the row itself between
		/// them, and a DBNull there leaves it unset.
		/// </summary>
		protected void FillParamsOfDbRegionStyleCore(DbRegionStyle regionStyle, DataRow row)
		{
			if (row["RegionStyleID"] != DBNull.Value)
			{
				regionStyle.SetRegionStyleId((byte)row["RegionStyleID"]);
			}

			DataRow parentRow = row.GetParentRow(m_dataSet.RegionInfoOfRegionStylesToRegionInfosRelation);

			if (parentRow != null)
			{
				RegionInfo regionInfo = new RegionInfo();
				FillParamsOfRegionInfo(regionInfo, parentRow);
				regionStyle.SetRegionInfo(regionInfo);
			}

			parentRow = row.GetParentRow(m_dataSet.TextBoxOfRegionStylesToTextBoxesRelation);

			if (parentRow != null)
			{
				TextBox textbox = new TextBox();
				FillParamsOfTextBox(textbox, parentRow);
				regionStyle.SetTextBox(textbox);
			}

			if (row["LineSpace"] != DBNull.Value)
			{
				regionStyle.SetLineSpace((byte)row["LineSpace"]);
			}

			parentRow = row.GetParentRow(m_dataSet.FontInfoOfRegionStylesToFontInfosRelation);

			if (parentRow != null)
			{
				FontInfo fontInfo = new FontInfo();
				FillParamsOfFontInfo(fontInfo, parentRow);
				regionStyle.SetFontInfo(fontInfo);
			}

			DataRow childRow = m_dataSet.UserControlStyleToRegionStyleTable.Rows.Find(regionStyle.GetId());
			if (childRow != null)
			{
				regionStyle.SetUserControlStyleIdList((ArrayList)childRow["ChildIdList"]);
			}
		}

		protected void FillParamsOfRegionInfo(RegionInfo regionInfo, DataRow row)
		{
			// The rect base is found by primary key in RectBasesTable rather than through a
			// relation, and the key object is passed in as read from the row.
			DataRow parentRow = m_dataSet.RectBasesTable.Rows.Find(row["RectBaseID"]);

			if (parentRow != null)
			{
				FillParamsOfRectBase(regionInfo, parentRow);
			}

			// BackgroundPaletteEntryIDRef is unboxed as a byte rather than converted like the
			// other references.
			if (row["BackgroundPaletteEntryIDRef"] != DBNull.Value)
			{
				regionInfo.SetBackgroundPaletteEntryIdRef((byte)row["BackgroundPaletteEntryIDRef"]);
			}
		}

		#endregion
	}

	}
