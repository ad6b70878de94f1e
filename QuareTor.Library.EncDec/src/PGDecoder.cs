/*
 * Decodes a presentation graphics elementary stream into a PGAsset tree of epochs, display sets,
 * palettes, composition objects and windows. Decode opens the ES and MUI files, then DecodeMain
 * walks the MUI items one segment at a time. Each PCS starts or continues an epoch and closes the
 * previous page's display time, and each END binds palette and object segments to the display set
 * through SetPDSODS. After the loop, SetParentObjectID links and names the hierarchy, and Decode
 * then hashes the ODS assets and adds the asset. Two segment managers share one ODS manager and
 * one PDS manager, and the outcome is reported through Finished.
 */
using System;
using System.Text;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Common.Interface;

using QuareTor.Objects.Asset;
using QuareTor.Client.ProjectManager;

using QuareTor.Library.ODS;

using QuareTor.UI.Log;
using QuareTor.UI.ProgressBar;

namespace QuareTor.Library.EncDec
{
    public class PGDecoder : Decoder
	{
		/// <summary>
		/// Write-only switch read in SetPDSODS; when true, objects that already have a name get
		/// fresh ODS assets copied field by field instead of being renamed.
		/// </summary>
		public bool IsTempDecode
		{
			set { m_isTempDecode = value; }
		}

		private PGAsset m_pg = null;
		private PGSegmentManager[] m_segmentManager = null;

		private ODSManager_PG m_odsManager = null;
		private PDSManager_PG m_pdsManager = null;

		/// <summary>
		/// True when the last PCS was a blank display set, which has already set the previous
		/// page's end time, so the next PCS must not overwrite it.
		/// </summary>
		private bool m_isDetectedBlank = false;
		/// <summary>
		/// Running number for generated ODS names; it is never reset between display sets or
		/// epochs, so names stay unique for the life of this decoder.
		/// </summary>
		private ulong m_odsCount = 0;

		private bool m_isTempDecode = false;

		#region Constructor
		/// <summary>
		/// Builds two segment managers on the stream's frame rate and puts them in the base
		/// m_segMng slots; both share one ODS manager and one PDS manager, which the base class
		/// also receives.
		/// </summary>
		public PGDecoder(ProjectMng pmng, PGAsset pg, string esFileName, string muiFileName)
			: base(pmng, CodingType.PresentionGraphics, esFileName, muiFileName)
		{
			m_odsManager = new ODSManager_PG(m_assetFactory, esFileName, null);
			m_pdsManager = new PDSManager_PG(m_assetFactory, null);

			m_segmentManager = new PGSegmentManager[2];

			for (int i = 0; i < 2; i++)
			{
				m_segmentManager[i] = new PGSegmentManager(pg.FrameRate, m_assetFactory, m_esFileName);
				m_segmentManager[i].StreamAsset = pg;

				m_segMng[i] = m_segmentManager[i];

				m_segmentManager[i].ODSManager = m_odsManager;
				m_segmentManager[i].PDSManager = m_pdsManager;
			}

			m_pg = pg;

			base.m_odsManager = m_odsManager;
			base.m_pdsManager = m_pdsManager;

			// Display sets reuse names such as Palette#1 and Page#1, so duplicate asset names are
			// expected.
			m_assetFactory.CheckDuplicateAssetName = false;
		}
		#endregion

		/// <summary>
		/// Releases the base resources first, then each manager; each field is set to null so a
		/// second call skips what was already released.
		/// </summary>
		public void Dispose()
		{
			base.Dispose();

			if (m_odsManager != null)
			{
				m_odsManager.Dispose();
				m_odsManager = null;
			}

			if (m_pdsManager != null)
			{
				m_pdsManager.Dispose();
				m_pdsManager = null;
			}

			if (m_segmentManager[0] != null)
			{
				m_segmentManager[0].Dispose();
				m_segmentManager[0] = null;
			}

			if (m_segmentManager[1] != null)
			{
				m_segmentManager[1].Dispose();
				m_segmentManager[1] = null;
			}
		}

		#region Decode (start point)
		/// <summary>
		/// Entry point that ends every path, including early failures and caught exceptions, with a
		/// Finished call carrying the result.
		/// </summary>
		public void Decode()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			try
			{
				if ((result = OpenESFile()).IsResultSuccess == false)
				{
					Finished(result);
					return;
				}

				// If the MUI file cannot be opened, the ES file that is already open is closed
				// before the failure is reported.
				if ((result = OpenMUIFile()).IsResultSuccess == false)
				{
					CloseESFile();
					Finished(result);
					return;
				}

				StartProgress();

				result = DecodeMain();

				// Both files are closed before hashing and adding the asset; CloseMUIFile receives
				// the decode result.
				CloseESFile();
				CloseMUIFile(result);

				if (result.IsResultSuccess)
				{
					if ((result = ComputeHashOfODSAsset()).IsResultSuccess)
					{
						// Add GraphAsset object.
						result = AddAsset();
					}
				}
			}
			catch (Exception e)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, e.Message);
				// The exception becomes a generic Error code on the current result object.
				result.Code = AuthAppResultCode.Error;
			}

			Finished(result);
		}

		/// <summary>
		/// Reads one MUI item per pass and stops on cancel, on the first failing step, or when
		/// GetNextMUIItem yields no item. processDataPosition holds the ES offset to report on
		/// failure, and -1 means no position is logged.
		/// </summary>
		private AuthAppResult DecodeMain()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			MUIManager.MuiItem muiItem = null;
			PGEpoch epoch = null;
			bool isEndOfDisplay = false;
			long processDataPosition = -1;
			long prevPDSPosition = 0;
			try
			{
				do
				{
					processDataPosition = -1;

					if (IsCancel())
					{
						result.Code = AuthAppResultCode.Cancel;
						break;
					}

					if ((result = GetNextMUIItem(ref muiItem)).IsResultSuccess == false)
					{
						break;
					}
					// While no segment has been counted yet, the stream must begin with a PCS;
					// otherwise the current file offset is reported as the error position.
					if (m_totalSegmentCount == 0 && muiItem.segment_type != ESSegmentType.PCS)
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidSegmentTypeWasFound");
						result.Code = AuthAppResultCode.ESFileContentsError;
						processDataPosition = (long)m_esFileOffset;
						break;
					}
					if (muiItem != null)
					{
						if ((result = ReadSegment(muiItem)).IsResultSuccess == false)
						{
							// After ReadSegment the offset points past the segment, so subtracting
							// its size gives its start: an offset of 1200 and a size of 200 report
							// 1000.
							processDataPosition = (long)m_esFileOffset - muiItem.segment_size;
							break;
						}

						if ((result = DecodeSegment(muiItem, ref isEndOfDisplay)).IsResultSuccess == false)
						{
							processDataPosition = (long)m_esFileOffset - muiItem.segment_size;
							break;
						}

						PGSegmentManager segmentManager = (PGSegmentManager)CurrentSegmentManager;

						if (muiItem.segment_type == ESSegmentType.PCS)
						{
							// In a do-while loop, continue jumps to the loop condition, which
							// skips epoch handling, the recorded PCS position and AddProgress.
							if (isEndOfDisplay)
							{
								continue;
							}
							if (!segmentManager.IsBlankDisplaySet)
							{
								EpochFlag flag = segmentManager.CompositionState;
								// A new epoch is created for an epoch start, or for a normal case
								// when the asset has no epochs yet; any other state appends to the
								// epoch created last.
								if (flag == EpochFlag.EpochStart
									|| (flag == EpochFlag.NormalCase && m_pg.Epochs == null))
								{
									if ((result = m_assetFactory.NewPGEpoch(ref epoch)).IsResultSuccess == false)
									{
										break;
									}
									m_pg.AddEpoch(epoch);

									// The very first epoch has no previous display set, and after
									// a blank display set the previous page end time is already
									// set, so both cases skip it.
									if (m_totalEpochCount != 0
										&& m_isDetectedBlank == false)
									{
										SetPrevPageEndTime();
									}
									PrevSegmentManager.WDS = segmentManager.WDS;
									m_isDetectedBlank = false;
									// Set FrameRate
									SetFrameRate(m_pg.FrameRate);
								}
								else
								{
									if (m_isDetectedBlank == false)
									{
										SetPrevPageEndTime();
									}
									m_isDetectedBlank = false;
								}

								// PGEpoch‚Ö‚Ì’Ç‰Á
								IGPGDisplaySet displayset = (IGPGDisplaySet)segmentManager.GetCS().Asset;

								epoch.AddDisplaySet(displayset);

								// Kept so that the next PCS, a blank display set or the end of the
								// stream can set this display set's page end time.
								m_prevDisplaySet = displayset;
							}
							else
							{
								// A blank display set ends the previous page at its own PTS and
								// adds no display set.
								SetPrevPageEndTime();
								m_isDetectedBlank = true;
							}

							// PDS•ÛŽ‚ÌˆÊ’u‚ð‹L‰¯
							prevPDSPosition = (long)m_esFileOffset - muiItem.segment_size;
						}
						else if (muiItem.segment_type == ESSegmentType.END)
						{
							// Errors while closing a display set are reported at the start of its
							// PCS, which was recorded when that PCS was processed.
							processDataPosition = prevPDSPosition;
							// A blank display set has no palette or objects to bind, so only its
							// timing is checked, as a normal case.
							if (!segmentManager.IsBlankDisplaySet)
							{
								if ((result = SetPDSODS()).IsResultSuccess == false)
								{
									break;
								}
								result = CheckPTSDTS(((IGPGDisplaySet)segmentManager.GetCS().Asset).EpochFlag);
							}
							else
							{
								result = CheckPTSDTS(EpochFlag.NormalCase);
							}
						}

						AddProgress();
					}
				} while (muiItem != null && result.IsResultSuccess);

				if (result.IsResultSuccess)
				{
					// If the stream did not end on a blank display set, the last page has no
					// following PTS, so its end time becomes 0 and a warning is logged.
					if (m_isDetectedBlank == false)
					{
						((PGDisplaySet)m_prevDisplaySet).Page.EndTime = 0;
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "CannotSpecifyTheLastDisplaySetEndTime");
					}
					SetParentObjectID();

					m_pg.APInterval = APInterval;
				}
				else if(processDataPosition != -1)
				{
					// Only failures with a known position log the file and offset; a cancel or a
					// failed GetNextMUIItem leaves the position at -1.
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "PGDecodeError", m_pg.FilePath, processDataPosition);
				}
			}
			catch(InvalidDataException e)
			{
				// Data, range and limit exceptions all map to ESFileContentsError and report the
				// start of the current segment, or the current offset when no item was read.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, e.Message);
				result.Code = AuthAppResultCode.ESFileContentsError;
				if (muiItem != null)
				{
					processDataPosition = (long)m_esFileOffset - muiItem.segment_size;
				}
				else
				{
					processDataPosition = (long)m_esFileOffset;
				}
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "PGDecodeError", m_pg.FilePath, processDataPosition);
			}
			catch(OutOfRangeException e)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, e.Message);
				result.Code = AuthAppResultCode.ESFileContentsError;
				if (muiItem != null)
				{
					processDataPosition = (long)m_esFileOffset - muiItem.segment_size;
				}
				else
				{
					processDataPosition = (long)m_esFileOffset;
				}
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "PGDecodeError", m_pg.FilePath, processDataPosition);
			}
			catch (MaxOverException e)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, e.Message);
				result.Code = AuthAppResultCode.ESFileContentsError;
				if (muiItem != null)
				{
					processDataPosition = (long)m_esFileOffset - muiItem.segment_size;
				}
				else
				{
					processDataPosition = (long)m_esFileOffset;
				}
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "PGDecodeError", m_pg.FilePath, processDataPosition);
			}
			catch (Exception e)
			{
				// Any other exception becomes a generic Error without a position.
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, e.Message);
				result.Code = AuthAppResultCode.Error;
			}
			return result;
		}

		/// <summary>
		/// Ends the previous display set's page at the current PCS PTS, converted with
		/// PTSToPTSClock at the stream frame rate.
		/// </summary>
		private void SetPrevPageEndTime()
		{
			((PGDisplaySet)m_prevDisplaySet).Page.EndTime =
				EncDecCommon.PTSToPTSClock(CurrentSegmentManager.GetCS().PTS, m_pg.FrameRate);
		}

		/// <summary>
		/// Runs after decoding to set parent IDs and 1-based names down the epoch, display set and
		/// composition object tree, and gathers each epoch's windows from its composition objects.
		/// </summary>
		private void SetParentObjectID()
		{
			// Epoch‚ÌŠK‘w
			for (int i = 0; i < m_pg.Epochs.Count; i++)
			{
				PGEpoch epoch = (PGEpoch)m_pg.Epochs[i];
				epoch.ParentObjectID = m_pg.ID;
				epoch.Name = string.Format("Epoch#{0}", i + 1);

				// DisplaySet‚ÌŠK‘w
				for (int j = 0; j < epoch.DisplaySets.Count; j++)
				{
					PGDisplaySet displayset = (PGDisplaySet)epoch.DisplaySets[j];
					displayset.ParentObjectID = epoch.ID;
					displayset.PaletteRef.ParentObjectID = displayset.ID;
					displayset.Page.ParentObjectID = displayset.ID;
					displayset.Name = string.Format("DisplaySet#{0}", j + 1);
					displayset.Page.Name = "Page#1";

					// CompositionObject‚ÌŠK‘w
					for (int k = 0; k < displayset.CompositionObject.Count; k++)
					{
						CompositionObject compositionObject = (CompositionObject)displayset.CompositionObject[k];
						compositionObject.ParentObjectID = displayset.ID;
						compositionObject.ObjectRef.ParentObjectID = compositionObject.ID;
						compositionObject.Name = string.Format("CompositionObject#{0}", k + 1);

						// Window references belong to the epoch, and each window is added once per
						// epoch, matched by ID, so objects that share a window do not duplicate
						// it.
						compositionObject.WindowRef.ParentObjectID = epoch.ID;
						bool isAddWindow = true;
						if (epoch.Windows != null)
						{
							for (int l = 0; l < epoch.Windows.Count; l++)
							{
								Window window = (Window)epoch.Windows[l];
								if (window.ID == compositionObject.WindowRef.ID)
								{
									isAddWindow = false;
									break;
								}
							}
						}
						if (isAddWindow)
						{
							epoch.AddWindow(compositionObject.WindowRef);
						}
					}
				}
			}
		}

		/// <summary>
		/// Called at END to bind the current display set to its palette and objects; a missing
		/// palette or object ID makes the ES contents invalid.
		/// </summary>
		private AuthAppResult SetPDSODS()
		{
			PGSegmentManager manager = (PGSegmentManager)CurrentSegmentManager;

			PGDisplaySet displayset = (PGDisplaySet)manager.GetCS().Asset;

			#region PDSˆ—
			Segment_PDS pds = manager.GetPDSByPaletteID(displayset.PaletteIDRef);

			// When this display set has no PDS for the referenced ID, the palette is copied from
			// an earlier display set of the current epoch.
			if (pds == null)
			{
				// PaletteUpdateFlag = True
				displayset.PaletteRef = GetPaletteFromCurrentEpoch(displayset.PaletteIDRef);
				if (displayset.PaletteRef == null)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error,
						"InvalidPresentationConpositionSegment_PaletteIdRefWasFound");
					return new AuthAppResult(AuthAppResultCode.ESFileContentsError);
				}
			}
			else
			{
				displayset.PaletteRef = (IGPGPalette)pds.Asset;
				displayset.PaletteRef.Name = "Palette#1";
			}
			#endregion

			for (int i = 0; i < displayset.CompositionObject.Count; i++)
			{
				CompositionObject compositionObject = (CompositionObject)displayset.CompositionObject[i];

				#region ODS‚ÌŽæ“¾
				Segment_ODS ods = manager.GetODSByObjectID(compositionObject.ObjectIDRef);
				if (ods == null)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error,
						"InvalidCompositionObject_ObjectIdRefWasFound");
					return new AuthAppResult(AuthAppResultCode.ESFileContentsError);
				}

				compositionObject.ObjectRef = (StillImage)(OdsAsset)ods.Asset;
				#endregion

				#region ODS‚Ì‹L~“‡‚Ìo—
				// In temp decode, an object that already has a name gets a new ODS asset carrying
				// the same ID, file location, size and hash, so this composition object refers to
				// its own instance.
				if (m_isTempDecode && compositionObject.ObjectRef.Name != null)
				{
					OdsAsset prevAsset = (OdsAsset)compositionObject.ObjectRef;

					// New
					OdsAsset odsAsset = null;
					m_assetFactory.NewODS(ref odsAsset);
					compositionObject.ObjectRef = odsAsset;

					// prevAsset‚Ìî•ñ‚ðnewAsset‚É“n‚·
					odsAsset.ID = prevAsset.ID;
					odsAsset.Name = prevAsset.Name;
					odsAsset.FilePath = prevAsset.FilePath;
					odsAsset.FileSize = prevAsset.FileSize;
					odsAsset.DataOffset = prevAsset.DataOffset;
					odsAsset.DataLength = prevAsset.DataLength;
					odsAsset.ParentFolderID = prevAsset.ParentFolderID;
					odsAsset.ParentObjectID = prevAsset.ParentObjectID;
					odsAsset.Width = prevAsset.Width;
					odsAsset.Height = prevAsset.Height;
					odsAsset.HashValue = prevAsset.HashValue;
					odsAsset.IsVirtual = prevAsset.IsVirtual;
				}
				else if (compositionObject.ObjectRef.Name == "StillImage#?"
					|| compositionObject.ObjectRef.Name == null)
				{
					// Unnamed or placeholder-named objects are named from the PG ID and the
					// running counter; with PG ID 3 and a counter of 3, the next name is
					// PG#3_ODS#4.
					compositionObject.ObjectRef.Name = string.Format("PG#{0}_ODS#{1}", m_pg.ID, ++m_odsCount);
				}
				#endregion
			}

			#region ObjectŠÔ‚Ì‹éŒ`ŒvŽZ
			try
			{
				for (int i = 0; i < displayset.CompositionObject.Count; i++)
				{
					CompositionObject cObj = (CompositionObject)displayset.CompositionObject[i];

					// Each position, and the cropping rectangle when cropping is on, is assigned
					// to itself so that its setter runs again; any exception there marks the ES
					// contents as invalid.
					cObj.CompositionPosition = cObj.CompositionPosition;

					if (cObj.ObjectCroppingFlag)
					{
						cObj.CroppingRect = cObj.CroppingRect;
					}
				}
			}
			catch (Exception e)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Error, e.Message);
				return new AuthAppResult(AuthAppResultCode.ESFileContentsError);
			}
			#endregion

			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// Scans the last epoch for the latest display set with this palette ID, stopping at the
		/// first display set with no palette yet, and returns a new palette with its entries, or
		/// null if nothing matches or the factory fails. Example: DS1 uses palette 0, DS2 uses
		/// palette 1, and the current DS refers to 0 with no palette, so DS1's palette is copied.
		/// </summary>
		private IGPGPalette GetPaletteFromCurrentEpoch(byte paletteID)
		{
			IGPGPalette newPalette = null;
			IGPGPalette prevPalette = null;

			PGEpoch epoch = (PGEpoch)m_pg[m_pg.NumberOfEpochs - 1];

			foreach (PGDisplaySet tmpDS in epoch.DisplaySets)
			{
				if (tmpDS.PaletteRef == null)
				{
					break;
				}
				else if (tmpDS.PaletteIDRef == paletteID)
				{
					prevPalette = tmpDS.PaletteRef;
				}
			}

			if (prevPalette != null)
			{
				if (m_assetFactory.NewPalette(ref newPalette).IsResultSuccess == false)
				{
					return null;
				}

				newPalette.Name = "Palette#1";

				for (int i = 0; i < prevPalette.YUVPalette.EntryCount; i++)
				{
					YUVPaletteEntry entry = prevPalette.YUVPalette.entries[i];
					// Entries whose entry_id is 0xFF are left out of the copy.
					if (entry.entry_id != 0xFF)
					{
						newPalette.Add(entry);
					}
				}
			}

			return newPalette;
		}
		#endregion
	}
}
