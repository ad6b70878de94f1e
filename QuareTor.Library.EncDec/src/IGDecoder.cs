using System;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects.Asset;
using QuareTor.UI.Log;
using QuareTor.UI.ProgressBar;
using QuareTor.Resource;

namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// IG decoder
	/// </summary>
	public class IGDecoder : Decoder
	{
		#region private members

		/// <summary> The handle of IGAsset. </summary>
		private IGAsset						m_ig				= null;

		/// <summary> Segment managers(IGSegmentManager is derived from SegmentManager). </summary>
		private IGSegmentManager[]			m_segmentManager	= null;

		/// <summary> The handle of ODSManager. </summary>
		private ODSManager_IG				m_odsManager		= null;

		/// <summary> The handle of PDSManager. </summary>
		private PDSManager_IG				m_pdsManager		= null;

		/// <summary> The handle of SoundRegister. </summary>
		private SoundRegister				m_soundRegister		= null;

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pmng"> The handle of ProjectManager object. </param>
		/// <param name="ig"> The handle of IGAsset object. </param>
		/// <param name="esFileName"> File path of ES file. </param>
		public IGDecoder( ProjectMng pmng, IGAsset ig, string esFileName, string muiFileName) : base( pmng, CodingType.InteractiveGraphics, esFileName, muiFileName)
		{
			m_soundRegister = new SoundRegister( m_assetFactory, pmng);

			// odsMng
			m_odsManager = new ODSManager_IG( EncDecMode.Dec, m_assetFactory, esFileName);

			// pdsMng
			m_pdsManager = new PDSManager_IG( m_assetFactory);

			// segment
			m_segmentManager = new IGSegmentManager[2];
			// Two segment managers share one ODS manager, one PDS manager and one sound register.
			// They are also stored in the base class array so the base code can switch between
			// them.
			for( int i = 0; i < 2; i++)
			{
				m_segmentManager[i] = new IGSegmentManager( ig.FrameRate, m_assetFactory, m_soundRegister, m_esFileName);
				m_segmentManager[i].StreamAsset = ig;
				m_segMng[ i] = m_segmentManager[i];

				m_segmentManager[i].ODSManager = m_odsManager;
				m_segmentManager[i].PDSManager = m_pdsManager;
			}

			m_ig = ig;
			// The base class references point at the same managers that this class disposes.
			base.m_odsManager = m_odsManager;
			base.m_pdsManager = m_pdsManager;
		}


		#region public member functions

		/// <summary>
		/// Described releasing the allocated resources.
		/// </summary>
		public new void Dispose()
		{
			// The base class is disposed first, then the managers this class created.
			base.Dispose();

			if( m_odsManager != null)
			{
				m_odsManager.Dispose();
				m_odsManager = null;
			}

			if( m_pdsManager != null)
			{
				m_pdsManager.Dispose();
				m_pdsManager = null;
			}

			if( m_segmentManager[0] != null)
			{
				m_segmentManager[0].Dispose();
				m_segmentManager[0] = null;
			}
			if( m_segmentManager[1] != null)
			{
				m_segmentManager[1].Dispose();
				m_segmentManager[1] = null;
			}

			if( m_soundRegister != null)
			{
				m_soundRegister.Dispose();
				m_soundRegister = null;
			}
		}

		/// <summary> 
		/// Decoding procedure.
		/// </summary>
		public void Decode()
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );

			try
			{
				// 1-1 Open ES
				if( !(result = OpenESFile()).IsResultSuccess)
				{
					// Finished is called exactly once on every path, including failures to open
					// the files.
					Finished( result);
					return;
				}

				// 1-2 Open MUI
				if( !(result = OpenMUIFile()).IsResultSuccess)
				{
					// The ES file is already open at this point and must be closed before
					// returning.
					CloseESFile();
					Finished( result);
					return;
				}
				//-------------------------
				StartProgress();
				// Check MUI, Making Segment, Sound Decoding 
				result = DecodeMain();
				//-------------------------

				// 1-4 Close  XML, ES 
				CloseESFile();
				// The MUI file is closed with the decode result, so it is closed on failure as
				// well.
				CloseMUIFile( result);

				// Compute hash value of ODS asset.
				if( result.IsResultSuccess)
				{
					// Hashing runs only after a successful decode, and assets are added only if
					// hashing succeeds.
					if( (result = ComputeHashOfODSAsset()).IsResultSuccess)
					{
						result = AddAsset();
					}

				}
			}
			catch( Exception e)
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, e.Message );
				result.Code = AuthAppResultCode.Error;
			}
			Finished( result);
		}// DecodeProcess

		#endregion

		/// <summary>
		/// Reads segments in MUI order until the items run out or a step fails. It builds epochs
		/// and display sets, and links palettes and objects at each END segment. On failure the ES
		/// offset of the failing segment is logged.
		/// </summary>
		AuthAppResult DecodeMain()
		{
			AuthAppResult	result = new AuthAppResult( AuthAppResultCode.Success );

			MUIManager.MuiItem	mui_item = null;
			IGEpoch				current_epoch = null;

			bool			already_read = false;
			long			error_offset = -1;
			long			offset_ics = 0;
			try
			{
				do
				{
					// Reset on every segment so that a failure without a known position is not
					// logged with a previous segment's offset.
					error_offset = -1;

					if( IsCancel() )
					{
						result.Code = AuthAppResultCode.Cancel;
						break;
					}

					// 1-5 Mui_ino send UIManager
					if( !(result = GetNextMUIItem( ref mui_item )).IsResultSuccess )
					{
						break;
					}

					// 2. Deciding the Display Set break because cannot found first ICS.
					if( m_totalSegmentCount == 0 && mui_item.segment_type != ESSegmentType.ICS )
					{
						LogCtrl.OutPutByKey( 
							LogWindowType.Result, 
							LogType.Error, 
							"InvalidSegmentTypeWasFound" );
						result.Code = AuthAppResultCode.DataEngine_DecodeFailed;
						error_offset = (long)m_esFileOffset;
						break;
					}


					//-----------------------------------
					// 3. Segment each reading and decoding.
					if( mui_item != null)
					{
						// 3-1. Reading Segment
						if( !(result = ReadSegment( mui_item )).IsResultSuccess )
						{
							// ReadSegment has already advanced the offset, so subtracting the size
							// gives the segment's start. For example, offset 1000 with size 40
							// reports 960.
							error_offset = (long)m_esFileOffset - mui_item.segment_size;
							break;
						}

						// 3-2. Decode Segment
						if( !(result = DecodeSegment( mui_item, ref already_read )).IsResultSuccess )
						{
							error_offset = (long)m_esFileOffset - mui_item.segment_size;
							break;
						}

						//-----------------------------------
						IGSegmentManager segMng = (IGSegmentManager) CurrentSegmentManager;
						if( mui_item.segment_type == ESSegmentType.ICS )
						{
							// An ICS already read is not registered again as a new epoch or
							// display set.
							if( already_read )
							{
								continue;
							}

							EpochFlag epoch_flag = segMng.CompositionState;
							// An EpochContinue with no epoch yet still opens one, so current_epoch
							// is never null when the display set is added below.
							if( epoch_flag == EpochFlag.EpochStart || ( epoch_flag == EpochFlag.EpochContinue && m_ig.Epochs.Count == 0))
							{
								if( !(result = m_assetFactory.NewIGEpoch( ref current_epoch )).IsResultSuccess )
								{
									break;
								}
								m_ig.AddEpoch( current_epoch );

								SetFrameRate( m_ig.FrameRate );
							}

							//   Regist the Display Set asset in the epoch
							current_epoch.AddDisplaySet( (IGPGDisplaySet) segMng.GetCS().Asset );

							//   Save offset of ICS
							offset_ics = (long)m_esFileOffset - mui_item.segment_size;
						}
						else if( mui_item.segment_type == ESSegmentType.END )
						{
							// Any failure from here until the next segment is logged at the ICS
							// offset.
							error_offset = offset_ics;
							if( !(result = CheckPTSDTS( ((IGPGDisplaySet) segMng.GetCS().Asset).EpochFlag )).IsResultSuccess )
							{
								break;
							}
							// Linking happens at END because by then every PDS and ODS of the
							// display set has been read.
							result = SetPDSODS();
						}
						AddProgress();
					} // if
				}while( mui_item != null && result.IsResultSuccess);


				// 4. Make Parent Object Id
				if( result.IsResultSuccess )
				{
					// Parent IDs are set only once all epochs are complete, since every level
					// needs its parent's ID.
					result = SetParentObjectID();

					// Set APInterval
					m_ig.APInterval = APInterval;
				}
				else if( error_offset != -1 )
				{
					LogCtrl.OutPutByKey( 
						LogWindowType.Result, 
						LogType.Error, 
						"IGDecodeError",
						m_ig.FilePath,
						error_offset );
				}
			}
			catch( InvalidDataException e)
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, e.Message );
				result.Code = AuthAppResultCode.DataEngine_DecodeFailed;
				// Without a current MUI item, the current ES offset is the only position
				// available.
				if( mui_item != null)
				{
					error_offset = (long)m_esFileOffset - mui_item.segment_size;
				}
				else
				{
					error_offset = (long)m_esFileOffset;
				}
				LogCtrl.OutPutByKey( 
					LogWindowType.Result, 
					LogType.Error, 
					"IGDecodeError",
					m_ig.FilePath,
					error_offset );
			}
			catch( OutOfRangeException e)
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, e.Message );
				result.Code = AuthAppResultCode.DataEngine_DecodeFailed;
				if( mui_item != null)
				{
					error_offset = (long)m_esFileOffset - mui_item.segment_size;
				}
				else
				{
					error_offset = (long)m_esFileOffset;
				}
				LogCtrl.OutPutByKey( 
					LogWindowType.Result, 
					LogType.Error, 
					"IGDecodeError",
					m_ig.FilePath,
					error_offset );
			}
			catch( MaxOverException e)
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, e.Message );
				result.Code = AuthAppResultCode.DataEngine_DecodeFailed;
				if( mui_item != null)
				{
					error_offset = (long)m_esFileOffset - mui_item.segment_size;
				}
				else
				{
					error_offset = (long)m_esFileOffset;
				}
				LogCtrl.OutPutByKey( 
					LogWindowType.Result, 
					LogType.Error, 
					"IGDecodeError",
					m_ig.FilePath,
					error_offset );
			}
			catch( Exception e)
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, e.Message );
				result.Code = AuthAppResultCode.Error;
			}
			return result;
		}


		/// <summary>
		/// Set ParentObjectID for the upper object.
		/// </summary>
		/// <returns> Return the result code. </returns>
		AuthAppResult SetParentObjectID()
		{
			// Walks epoch, display set, page, button group and button, setting each parent ID.
			// Palettes and objects are parented to the display set, not to the page or effect that
			// uses them. The first failing AddAsset stops the walk.
			AuthAppResult ret =	new AuthAppResult( AuthAppResultCode.Success );
			long temp_id = 0;
			for( int i = 0; i < m_ig.Epochs.Count; i++)
			{
				IGEpoch epoch = (IGEpoch) m_ig.Epochs[i];
				epoch.ParentObjectID = m_ig.ID;

				for( int j = 0; j < epoch.DisplaySets.Count; j++)
				{
					IGDisplaySet disp_set = (IGDisplaySet) epoch.DisplaySets[j];
					disp_set.ParentObjectID = epoch.ID;

					for( int k = 0; k < disp_set.Pages.Count; k++)
					{
						IGPage page = (IGPage) disp_set.Pages[k];
						page.ParentObjectID = disp_set.ID;

						page.PaletteRef.ParentObjectID = disp_set.ID;

						// Effect
						SetParentObjectID_EffectSequence( disp_set, page.InEffect);
						SetParentObjectID_EffectSequence( disp_set, page.OutEffect);

						// The ID returned by AddAsset is not needed here.
						if( !(ret = m_pmng.AddAsset( page.InEffect, ref temp_id)).IsResultSuccess)
						{
							return ret;
						}
						if( !(ret = m_pmng.AddAsset( page.OutEffect, ref temp_id)).IsResultSuccess)
						{
							return ret;
						}
						// BOG
						if( !(ret = m_pmng.AddAsset( page.UOMaskTable, ref temp_id)).IsResultSuccess)
						{
							return ret;
						}

						for( int n = 0; n < page.ButtonOverlapGroup.Count; n++)
						{
							ButtonOverlapGroup group = (ButtonOverlapGroup) page.ButtonOverlapGroup[n];
							group.ParentObjectID = page.ID;

							for( int m = 0; m < group.Buttons.Count; m++)
							{
								Button button = (Button) group.Buttons[m];
								button.ParentObjectID = group.ID;
								SetParentObjectID_Button( disp_set, button);
								button.NaviCmdList.ParentObjectID = group.ID;
								if( !(ret = m_pmng.AddAsset( button.NaviCmdList, ref temp_id)).IsResultSuccess)
								{
									return ret;
								}
							}
						}
					}// page
				}// disp_set
			}//epoch
			return ret;
		}

		/// <summary>
		/// Setting ParentObjectID in the Effect Window, CompositionObject and Palette of PG Effect Sequence
		/// </summary>
		/// <param name="displaySet"> The Handle of PG Display Set. </param>
		/// <param name="effectSequence"> The Handle of PG Effect Sequece. </param>
		void SetParentObjectID_EffectSequence( IGDisplaySet displaySet, EffectSequence effectSequence)
		{
			for( int i = 0; i < effectSequence.Windows.Count; i++)
			{
				Window window = (Window) effectSequence.Windows[i];
				window.ParentObjectID = effectSequence.ID;
			}

			for( int i = 0; i < effectSequence.Effects.Count; i++)
			{
				Effect effect = (Effect) effectSequence.Effects[i];
				effect.ParentObjectID = effectSequence.ID;
				effect.PaletteRef.ParentObjectID = displaySet.ID;

				for( int j = 0; j < effect.CompositionObjects.Count; j++)
				{
					CompositionObject comp = (CompositionObject) effect.CompositionObjects[j];
					comp.ParentObjectID = effect.ID;
					comp.ObjectRef.ParentObjectID = displaySet.ID;
				}
			}
		}

		/// <summary>
		/// Setting ParentObjectID in the ODS asset that button has.
		/// </summary>
		/// <param name="displaySet"> The Handle of PG Display Set. </param>
		/// <param name="button"> The Handle of Button. </param>
		void SetParentObjectID_Button( IGDisplaySet displaySet, Button button)
		{
			NormalStateInfoStruct normal =  button.GetNormalStateInfo();
			SetParentObjectID_ObjectArray( displaySet, normal.ObjectRef);
			button.SetNormalStateInfo( normal);

			SelectedStateInfoStruct selected = button.GetSelectedStateInfo();
			SetParentObjectID_ObjectArray( displaySet, selected.ObjectRef);
			button.SetSelectedStateInfo( selected);

			ActivatedStateInfoStruct activated = button.GetActivatedStateInfo();
			SetParentObjectID_ObjectArray( displaySet, activated.ObjectRef);
			button.SetActivatedStateInfo( activated);
		}

		/// <summary> 
		/// Setting ParentObjectID in the ODS Asset.
		/// </summary>
		/// <param name="displaySet"> The handle of PG Display Set Asset. </param>
		/// <param name="objArray"> The ODS Asset of array .</param>
		void SetParentObjectID_ObjectArray( IGDisplaySet displaySet, ArrayList objArray)
		{
			for( int i = 0; i < objArray.Count; i++)
			{
				OdsAsset odsAsset = (OdsAsset) objArray[i];
				odsAsset.ParentObjectID = displaySet.ID;
			}
		}

		/// <summary>
		/// Set PalleteRef in the Page of IGDisplaySet and Palette Ref in the Effect. In addition, Add Pallet Asset list in the IGPGSet Asset.
		/// </summary>
		/// <returns> Return the result code. </returns>
		AuthAppResult SetPDSODS()
		{
			AuthAppResult ret =	new AuthAppResult( AuthAppResultCode.Success );

			IGSegmentManager segMng = (IGSegmentManager) CurrentSegmentManager;
			// Works on the display set of the current segment manager, which is the one whose END
			// was just read.
			IGDisplaySet disp_set = (IGDisplaySet) segMng.GetCS().Asset;

			SortedList palette_list = new SortedList();
			for( int i = 0; i < disp_set.Pages.Count; i++)
			{
				IGPage page = (IGPage) disp_set.Pages[i];
				Segment_PDS s_pds = segMng.GetPDSByPaletteID( page.PaletteIDRef);
				// A page that refers to a palette ID absent from this display set fails the whole
				// decode.
				if( s_pds == null)
				{
					LogCtrl.OutPutByKey( 
						LogWindowType.Result, 
						LogType.Error, 
						"InvalidPage_PaletteIdRefWasFound" );
					return new AuthAppResult( AuthAppResultCode.DataEngine_DecodeFailed );
				}
				page.PaletteRef = (IGPGPalette) s_pds.Asset;
				AddPaletteList( palette_list, page.PaletteRef);
				
				// Decoding PG Effect Sequence. Setting CompositionRef and PaletteRef in the PG Effect and Add Palette Asset list in the PG Set Asset.
				if( !( ret = SetPDSODS_EffectSequence( page.InEffect, palette_list)).IsResultSuccess)
				{
					return ret;
				}
				if( !( ret = SetPDSODS_EffectSequence( page.OutEffect, palette_list)).IsResultSuccess)
				{
					return ret;
				}
				for( int j = 0; j < page.ButtonOverlapGroup.Count; j++)
				{
					ButtonOverlapGroup group = (ButtonOverlapGroup) page.ButtonOverlapGroup[j];
					for( int k = 0; k < group.Buttons.Count; k++)
					{
						Button button = (Button) group.Buttons[k];

						NormalStateInfoStruct normal =  button.GetNormalStateInfo();
						if( !( ret = SetPDSODS_ButtonObj( normal.ObjectRef, normal.start_object_id_ref, normal.end_object_id_ref)).IsResultSuccess)
						{
							return ret;
						}
						SelectedStateInfoStruct selected = button.GetSelectedStateInfo();
						if( !( ret = SetPDSODS_ButtonObj( selected.ObjectRef, selected.start_object_id_ref, selected.end_object_id_ref)).IsResultSuccess)
						{
							return ret;
						}
						ActivatedStateInfoStruct activated = button.GetActivatedStateInfo();
						if( !( ret = SetPDSODS_ButtonObj( activated.ObjectRef, activated.start_object_id_ref, activated.end_object_id_ref)).IsResultSuccess)
						{
							return ret;
						}
					}
				}
			} // page


			// Every PDS of the display set is added, including palettes no page or effect refers
			// to.
			for( byte i = 0; i < segMng.NumberOfPDS; i++)
			{
				Segment_PDS pds = (Segment_PDS) segMng.PDSArray[i];
				IGPGPalette palette = (IGPGPalette) pds.Asset;
				palette.ParentObjectID = disp_set.ID;
				disp_set.AddPalette( palette);
			}

			return new AuthAppResult( AuthAppResultCode.Success );
		}

		/// <summary>
		/// Setting EffectSequenceRef
		/// </summary>
		/// <param name="effect_sequence"> The Handle of IGPGEffectSequence. </param>
		/// <param name="palatteList"> Palette List. </param>
		/// <returns> Return the result code. </returns>
		AuthAppResult SetPDSODS_EffectSequence( EffectSequence effect_sequence, SortedList palatteList)
		{
			IGSegmentManager segMng = (IGSegmentManager) CurrentSegmentManager;
			for( int i = 0; i < effect_sequence.Effects.Count; i++)
			{
				Effect effect = (Effect) effect_sequence.Effects[i];
				Segment_PDS s_pds = segMng.GetPDSByPaletteID( effect.PaletteIDRef);
				if( s_pds == null)
				{
					LogCtrl.OutPutByKey( 
						LogWindowType.Result, 
						LogType.Error, 
						"InvalidEffect_PaletteIdRefWasFound" );
					return new AuthAppResult( AuthAppResultCode.DataEngine_DecodeFailed );
				}
				effect.PaletteRef = (IGPGPalette) s_pds.Asset;
				AddPaletteList( palatteList, effect.PaletteRef);

				for( int j = 0; j < effect.CompositionObjects.Count; j++)
				{
					CompositionObject comp = (CompositionObject) effect.CompositionObjects[j];

					Segment_ODS s_ods = segMng.GetODSByObjectID( comp.ObjectIDRef);
					if( s_ods == null)
					{
						LogCtrl.OutPutByKey( 
							LogWindowType.Result, 
							LogType.Error, 
							"InvalidCompositionObject_ObjectIdRefWasFound" );
						return new AuthAppResult( AuthAppResultCode.DataEngine_DecodeFailed );
					}
					comp.ObjectRef = (StillImage) s_ods.Asset;

					try
					{
						// The value is assigned back to itself so the setter validates it now that
						// ObjectRef is set. An exception from the setter is turned into a decode
						// error.
						comp.CompositionPosition = comp.CompositionPosition;
						if( comp.ObjectCroppingFlag)
						{
							comp.CroppingRect = comp.CroppingRect;
						}
					}
					catch( Exception e)
					{
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, e.Message );
						return new AuthAppResult( AuthAppResultCode.DataEngine_DecodeFailed );
					}
				}
			}
			return new AuthAppResult( AuthAppResultCode.Success );
		}

		/// <summary>
		/// Setting ODS Asset.
		/// </summary>
		/// <param name="list"> IGPGODSAsset list. </param>
		/// <param name="start_object_id_ref"> Start point for search IGPGODSAsset. </param>
		/// <param name="end_object_id_ref"> End point for search IGPGODSAsset. </param>
		/// <returns> Return the result code. </returns>
		AuthAppResult SetPDSODS_ButtonObj( ArrayList list, ushort start_object_id_ref, ushort end_object_id_ref)
		{
			AuthAppResult ret =	new AuthAppResult( AuthAppResultCode.Success );

			IGSegmentManager segMng = (IGSegmentManager) CurrentSegmentManager;
			Segment_ODS s_ods = null;
			// 0xffff in either bound means the state has no objects, which counts as success.
			if( start_object_id_ref == 0xffff || end_object_id_ref == 0xffff)
			{
				return ret;
			}
			// The range is inclusive and may run either way. For example, 3 to 5 adds objects 3, 4
			// and 5, and 5 to 3 adds 5, 4 and 3.
			if( start_object_id_ref <= end_object_id_ref)
			{
				for( int i = start_object_id_ref; i <= end_object_id_ref; i++)
				{
					s_ods = segMng.GetODSByObjectID( (ushort)i);
					if( s_ods == null)
					{
						LogCtrl.OutPutByKey( 
							LogWindowType.Result, 
							LogType.Error, 
							"InvalidStartObjectIdRefOrEndObjectIdRefWasFound" );
						// Objects added before the missing ID stay in the list.
						ret.Code = AuthAppResultCode.DataEngine_DecodeFailed; 
						break;
					}
					list.Add( s_ods.Asset);
				}
			}
			else
			{
				for( int i = start_object_id_ref; i >= end_object_id_ref; i--)
				{
					s_ods = segMng.GetODSByObjectID( (ushort)i);
					if( s_ods == null)
					{
						LogCtrl.OutPutByKey( 
							LogWindowType.Result, 
							LogType.Error, 
							"InvalidStartObjectIdRefOrEndObjectIdRefWasFound" );
						ret.Code = AuthAppResultCode.DataEngine_DecodeFailed; 
						break;
					}
					list.Add( s_ods.Asset);
				}
			}
			return ret;
		}

		/// <summary>
		/// Adding the palette in the PaletteList.
		/// </summary>
		/// <param name="list"> List of IGPGPalette asset. </param>
		/// <param name="palette"> Handle of IGPGPalette asset. </param>
		public void AddPaletteList( SortedList list, IGPGPalette palette)
		{
			// Palettes are deduplicated by ID, and the first instance is kept.
			if( !list.Contains( palette.ID))
			{
				list.Add( palette.ID, palette);
			}
		}

	} // class
}
