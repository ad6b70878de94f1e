using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Client.ProjectManager;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using static QuareTor.Library.EncDec.MUIManager;
using QuareTor.UI.Log;

namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// Interactive composition segment
	/// </summary>
    public class Segment_ICS : FragmentalSegment, ISegment_CS
    {
		/// <summary>
		/// Constant for the maximum size of an ICS
		/// </summary>
		private const int MAX_SIZEOF_ICS = 359808;
		
		/// <summary>
		/// composition state
		/// </summary>
        private EpochFlag m_composition_state = EpochFlag.NormalCase;
		
		/// <summary>
		/// holds an unsigned int16
		/// </summary>
        protected UInt16 m_composition_number = 0;
		
		/// <summary>
		/// Abstract class for asset info - rendering information
		/// </summary>
        protected GraphBaseAsset m_streamAsset = null;

		/// <summary>
		/// holds the registered sound files
		/// </summary>
        private SoundRegister m_soundRegister = null;
		
		/// <summary>
		/// holds the default video offset
		/// </summary>
        private ulong m_defaultVideoOffsetPTS = 0;

		/// <summary>
		/// Sets the VideoFrameGrid_IG property.  IG stands for: INTERACTIVE GRAPHICS
		/// </summary>
		public VideoFrameGrid_IG VideoFrameGrid
		{
			set
			{
				m_videoFrameGrid = value;
			}
		}
		/// <summary>
		/// holds the frame grid
		/// </summary>
		private VideoFrameGrid_IG m_videoFrameGrid = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="segmentManager">object of type segment managaer</param>
		/// <param name="soundRegister">object of sound register</param>
		public Segment_ICS(SegmentManager segmentManager, SoundRegister soundRegister)
			: base(CodingType.InteractiveGraphics, segmentManager)
		{
			m_segmentType = ESSegmentType.ICS;
            m_soundRegister = soundRegister;
		}
		
		
		/// <summary>
		/// Implementation of the IAssetObject asset object 
		/// </summary>
		public override IAssetObject Asset
		{
			get
			{
				return m_asset;
			}
			set
			{
				m_asset = value;
				m_composition_state = ((IGPGDisplaySet)value).EpochFlag;
			}
		}

		/// <summary>
		/// Sets the composition number in terms of holding an ushort for the value
		/// </summary>
        public UInt16 CompositionNumber
		{
			get
			{
				return m_composition_number;
			}
			set
			{
				m_composition_number = value;
			}
		}

		/// <summary>
		/// gets and sets the state of the composition
		/// </summary>
		public QuareTor.Objects.Asset.EpochFlag CompositionState
		{
			get
			{
				return m_composition_state;
			}
			set
			{
				m_composition_state = value;
			}
		}

		/// <summary>
		/// Holds rendering information - The base asset (used for geting the information about the asset rendering)
		/// </summary>
        public GraphBaseAsset StreamAsset
        {
            get
            {
                return m_streamAsset;
            }
            set
            {
                m_streamAsset = value;    
            }
        }

		/// <summary>
		/// Adds one to the composition number
		/// </summary>
        public void AddCompositionNumber()
        {
            m_composition_number++;
        }

		/// <summary>
		/// returns the video initialize duration based on information in the base asset
		/// </summary>
		/// <returns>ulong value of the video initialize duration</returns>
        public ulong GetVideoInitializeDuration()
        {
            double duration = 0;
            IGDisplaySet displaySet = (IGDisplaySet)m_asset;
            duration = Math.Ceiling(720000d * m_streamAsset.VideoWidth * m_streamAsset.VideoHeight / (128 * Math.Pow(10, 6)));
            return (ulong)duration;
        }

		/// <summary>
		/// returns the effect duration based on the information in the asset
		/// </summary>
		/// <returns>the actual value of the effect duration as an ulong</returns>
        public ulong GetEffecttd()
        {
            double duration = 0;
            IGDisplaySet displaySet = (IGDisplaySet)m_asset;
            IGPage page = (IGPage)displaySet.Pages[0];
            EffectSequence effectSequence = page.InEffect;
            for (int i = 0; i < effectSequence.Windows.Count; i++) {
                Window window = (Window)effectSequence.Windows[i];
                AWindow windowRect = window.GetWindowRect();
                duration += Math.Ceiling(720000d * windowRect.Width * windowRect.Height / (128 * Math.Pow(10, 6)));
            }
            return (ulong)duration;
        }

		/// <summary>
		/// Sets the video default offset PTS
		/// </summary>
		/// <param name="frameRate"></param>
        public void SetVideoDefaultOffsetPTS(VideoFrameRate frameRate)
        {
            m_defaultVideoOffsetPTS = EncDecCommon.GetDefaultVideoOffsetPTS();
        }

		/// <summary>
		/// Encodes the data stream into dataBuff and stores it
		/// </summary>
		/// <param name="dataBuff">array of bytes into which the stream is encoded</param>
		/// <param name="offset">Use to fill array starting at the offset index.</param>
		/// <returns>returns an object of type AuthAppresult signaling whether or not the encoding succeded</returns>
		public override AuthAppResult Encode(byte[] dataBuff, ulong offset)
        {
            AuthAppResult result = null;
            ulong initialOffset = offset;
            ulong fragmentSize = 0, fragmentInitDataSize = 0;
            IGDisplaySet displaySet = (IGDisplaySet)m_asset;
			// The size is computed before encoding so the whole composition fits in one
			// exactly-sized buffer that is then cut into fragments.
			this.m_segmentDataSize = this.GetSize_interactive_composition();  
			// Compositions larger than this limit cannot be written and fail before any buffer is
			// allocated.
			if (this.m_segmentDataSize > Segment_ICS.MAX_SIZEOF_ICS)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SizeOfInterctiveCompositionExceedsMaximumSize");
                return new AuthAppResult(AuthAppResultCode.DataEngine_EncodeFailed);
			}
			
			this.m_segmentDataBuff = new byte[this.m_segmentDataSize];
            result = this.Encode_interactive_composition(this.m_segmentDataBuff, 0);
            if (result.IsResultSuccess == false) {
                return result;
            }
            
            // Fragmenting restarts from the beginning of the encoded composition every time Encode
            // runs.
            m_offset = 0;
            m_remainDataSize = m_segmentDataSize;
            while (true) {
				// GetNextFragmentData returns the next fragment's length and its start in
				// m_segmentDataBuff; a length of zero ends the loop.
				fragmentSize = GetNextFragmentData(ref fragmentInitDataSize);
				if (fragmentSize == 0) {
					break; 
				}
                // Each fragment carries 9 header bytes ahead of its payload: the video descriptor,
                // the composition descriptor and the one-byte sequence flags, so the segment
                // length is the fragment size plus 9.
                ESSegmentDescriptor.Encode(ESSegmentType.ICS, (uint)(fragmentSize + 9), dataBuff, ref offset);
                ESVideoDescriptor.Encode(m_streamAsset, dataBuff, ref offset);
                ESCompositionDescriptor.Encode(m_composition_number, m_composition_state, dataBuff, ref offset);
                
                dataBuff[offset++] = SequenceDescriptor;
                
                Array.Copy(m_segmentDataBuff, (int)fragmentInitDataSize, dataBuff, (int)offset, (int)fragmentSize);
                offset += fragmentSize;
            }
            
			// The total written length covers every fragment with its headers, not just the
			// composition payload.
			m_length = (uint)(offset - initialOffset);

            result = new AuthAppResult(AuthAppResultCode.Success);

			return result;
		}

        #region Encode - interactive_composition_segment
        /// ************************************************* ///
        /// Encode - interactive_composition_segment
        /// ************************************************* ///

		/// <summary>
		/// determines the size of the interactive composition
		/// </summary>
		/// <returns>the size as a unit (unit == unsigned int)</returns>
		private uint GetSize_interactive_composition()
		{
			// The 8 fixed bytes are the 3-byte size, the model byte, the 3-byte user timeout
			// duration and the page count.
			uint size = 8;
			
			IGDisplaySet displaySet = (IGDisplaySet)m_asset;
			if (displaySet.StreamModel == StreamModelType.Multiplexed)
				size += 10;		// composition_time_out_pts, selection_time_out_pts
			
			for (int i=0; i<displaySet.Pages.Count; i++) {
				IGPage page = (IGPage)displaySet.Pages[i];
				size += this.GetSize_page(page);
			}
			
			return size;
		}
		
		/// <summary>
		/// Determines the size of a page: its fixed part plus its effect sequences
		/// and button overlap groups.
		/// </summary>
		/// <param name="page">the page</param>
		/// <returns>unsigned int 32 for the size of the page</returns>
		private uint GetSize_page(IGPage page)
		{
			// The 17 fixed bytes of a page are page ID, version, the 8-byte UO mask, animation
			// frame rate code, the default selected and default activated button refs of 2 bytes
			// each, the palette ID and the overlap group count.
			uint size = 17;
			
			size += this.GetSize_effect_sequence(page.InEffect);
			size += this.GetSize_effect_sequence(page.OutEffect);
			
			for (int i=0; i<page.ButtonOverlapGroup.Count; i++) {
				ButtonOverlapGroup bog = (ButtonOverlapGroup)page.ButtonOverlapGroup[i];
				size += this.GetSize_button_overlap_group(bog);
			}
			
			return size;
		}

		/// <summary>
		/// Determines the size of an effect sequence
		/// </summary>
		/// <param name="effectSequence">an object of type EffectSequence is the parameter</param>
		/// <returns>unit (unsigned int) containing the size of the effect sequence</returns>
		private uint GetSize_effect_sequence(EffectSequence effectSequence)
		{
			uint size = 2;			// number of windows, number of effects
			
			size += (uint)(effectSequence.Windows.Count * ESWindow.GetSize());			// windows
			
			for (int i=0; i<effectSequence.Effects.Count; i++) {
				Effect effect = (Effect)effectSequence.Effects[i];
				size += this.GetSize_effect(effect);
			}
			
			return size;
		}
		
		/// <summary>
		/// Determines the size of an effect
		/// </summary>
		/// <param name="effect">An object of type Effect</param>
		/// <returns>Returns the size of the effect as an unsigned int</returns>
		private uint GetSize_effect(Effect effect)
		{
			uint size = 5;// duration, palette_id_ref, numberOfCompositionObjects
			
			for (int i=0; i<effect.CompositionObjects.Count; i++) {
				CompositionObject compositionObject = (CompositionObject)effect.CompositionObjects[i];
				size += ESCompositionObject.GetSize(compositionObject);
			}
			
			return size;
		}
		
		/// <summary>
		/// Determines the size of a buttton overlap group
		/// </summary>
		/// <param name="bog">Object of type button overlap group</param>
		/// <returns>returns the size of the button overlap group as an unsigned int</returns>
		private uint GetSize_button_overlap_group(ButtonOverlapGroup bog)
		{
			uint size = 3;		// default_valid_button_id_ref, numberOfButtons
			
			for (int i=0; i<bog.Buttons.Count; i++) {
				Button button = (Button)bog.Buttons[i];
				size += this.GetSize_button(button);
			}
			
			return size;
		}
		
		/// <summary>
		/// Determines the size of a button
		/// </summary>
		/// <param name="button">Object of type Button - has methods for getting information about the button</param>
		/// <returns>Size of the button as an unsigned int</returns>
		private uint GetSize_button(Button button)
		{
			// The 35 fixed bytes of a button cover its ID, numeric select value, auto action flag,
			// position, four neighbour refs and the three state blocks, plus the 2-byte command
			// count.
			uint size = 35;
			// Each navigation command is 12 bytes, so a button with 3 commands takes 35 + 36 = 71
			// bytes.
			size += (uint)(button.NaviCmdList.Number_of_NaviCmd * 12);
			return size;
		}
        /// ************************************************* ///
        /// Encode - interactive_composition_segment
        /// ************************************************* ///
		
		/// <summary>
		/// Encodes the interactive composition into dataBuff
		/// </summary>
		/// <param name="dataBuff">byte array of data</param>
		/// <param name="offset">start index in dataBuff</param>
		/// <returns>an object of type AuthAppResult signaling whether or not the encoding succeded</returns>
        private AuthAppResult Encode_interactive_composition(byte[] dataBuff, ulong offset)
        {
            AuthAppResult result = null;
            
			ulong offsetOfSize = offset;
            IGDisplaySet displaySet = (IGDisplaySet)m_asset;
            // The size field is filled in last, once the rest of the composition is written.
            offset += 3;    // reserved for size of interactive composition segment

            // Stream model and user interface model share one byte; each enum value already sits
            // at its own bit position, so OR-ing them combines them.
            dataBuff[offset++] = (byte)((byte)displaySet.StreamModel | (byte)displaySet.UserInterfaceModel); // stream_model, user_interface_model
            if (displaySet.StreamModel == StreamModelType.Multiplexed) {
				ulong ctPts = m_videoFrameGrid.GetTimeOutPTS(displaySet.GetCompositionTimeoutPts()); 
				// In adjust mode a timeout at or after the presentation end is written as zero and
				// the adjusted composition timeout is stored back on the display set.
				if (m_videoFrameGrid.IsAdjustMode()) {
					if (ctPts >= m_videoFrameGrid.PresentationEndTime) {
						ctPts = 0;
					}
					displaySet.CompositionTimeoutPts_Adjusted = ctPts;
				}
				
                // The PTS is written in 5 bytes, big-endian, taking its low 40 bits.
                dataBuff[offset++] = (byte)(ctPts >> 32);
                dataBuff[offset++] = (byte)(ctPts >> 24);
                dataBuff[offset++] = (byte)(ctPts >> 16);
                dataBuff[offset++] = (byte)(ctPts >>  8);
                dataBuff[offset++] = (byte)(ctPts >>  0);
                
				ulong stPts = m_videoFrameGrid.GetTimeOutPTS(displaySet.GetSelectionTimeoutPts()); 
				if (m_videoFrameGrid.IsAdjustMode() && stPts >= m_videoFrameGrid.PresentationEndTime) {
					stPts = 0;
				}

                dataBuff[offset++] = (byte)(stPts >> 32);
                dataBuff[offset++] = (byte)(stPts >> 24);
                dataBuff[offset++] = (byte)(stPts >> 16);
                dataBuff[offset++] = (byte)(stPts >>  8);
                dataBuff[offset++] = (byte)(stPts >>  0);
            }
            
            ulong userTimeoutDuration = displaySet.GetUserTumeoutDuration();
             
            dataBuff[offset++] = (byte)(userTimeoutDuration >> 16);
            dataBuff[offset++] = (byte)(userTimeoutDuration >>  8);
            dataBuff[offset++] = (byte)(userTimeoutDuration >>  0);
            
            // The counts written as single bytes keep only their low 8 bits, so more than 255
            // pages, windows, effects, groups or buttons would not round-trip.
            dataBuff[offset++] = (byte)displaySet.Pages.Count;
            for (int i=0; i<displaySet.Pages.Count; i++) {
                IGPage page = (IGPage)displaySet.Pages[i];
                result = Encode_page(dataBuff, ref offset, page);
                if (result.IsResultSuccess == false) {
                    return result;
                }
            }
            
            // The stored size excludes the 3-byte size field itself; for a 200-byte composition it
            // is 197.
            uint offset_for_end = (uint)(m_segmentDataSize - 3);
            dataBuff[offsetOfSize++] = (byte)(offset_for_end >> 16);
            dataBuff[offsetOfSize++] = (byte)(offset_for_end >>  8);
            dataBuff[offsetOfSize++] = (byte)(offset_for_end >>  0);
            
            result = new AuthAppResult(AuthAppResultCode.Success);
            return result;
        }
        
        /// <summary>
        /// Encode a page into dataBuffer
        /// </summary>
        /// <param name="dataBuff">byte array of data</param>
        /// <param name="offset"></param>
        /// <param name="page">the page to encode</param>
        /// <returns>an object of type AuthAppResult is returned signaling whether or not the encoding succeded</returns>
		private AuthAppResult Encode_page(byte[] dataBuff, ref ulong offset, IGPage page)
		{
			AuthAppResult result = null;
			
			dataBuff[offset++] = (byte)page.PageID;
			dataBuff[offset++] = (byte)page.PageVersionNumber;
			
			// Pages must carry a UO mask table and both effect sequences; a missing one fails the
			// encode instead of writing a short page.
			if (page.UOMaskTable != null) {
                this.Encode_UO_mask_table(dataBuff, ref offset, page.UOMaskTable);
			} else {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InternalError_UOMaskIsNull");
                return new AuthAppResult(AuthAppResultCode.DataEngine_EncodeFailed);
			}
			
			EffectSequence inEffect = page.InEffect;
			if (inEffect != null) {
				result = this.Encode_effect_sequence(dataBuff, ref offset, inEffect);
				if (result.IsResultSuccess == false) {
					return result;
				}
			} else {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InternalError_InEffectsIsNull");
                return new AuthAppResult(AuthAppResultCode.DataEngine_EncodeFailed);
			}
			
			EffectSequence outEffect = page.OutEffect;
			if (outEffect != null) {
				result = this.Encode_effect_sequence(dataBuff, ref offset, outEffect);
				if (result.IsResultSuccess == false) {
					return result;
				}
			} else {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InternalError_OutEffectsIsNull");
                return new AuthAppResult(AuthAppResultCode.DataEngine_EncodeFailed);
			}
			
			dataBuff[offset++] = page.AnimationFrameRateCode;
			
			this.Encode_defaultButton(dataBuff, ref offset, page.SelectedButtonRef);
			this.Encode_defaultActivatedButton(dataBuff, ref offset, page);
			
			dataBuff[offset++] = (byte)page.PaletteRef.PaletteID;
			dataBuff[offset++] = (byte)page.ButtonOverlapGroup.Count;
			for (int i=0; i<page.ButtonOverlapGroup.Count; i++) {
				ButtonOverlapGroup bog = (ButtonOverlapGroup)page.ButtonOverlapGroup[i];
				result = this.Encode_bog(dataBuff, ref offset, bog);
				if (result.IsResultSuccess == false) {
					return result;
				}
			}
			
			return new AuthAppResult(AuthAppResultCode.Success);
		}
		
		/// <summary>
		/// Encodes a table of user operation mask as eight bytes, most significant first
		/// </summary>
		/// <param name="dataBuff">byte array of encoded data</param>
		/// <param name="offset"></param>
		/// <param name="table">a table of user operation mask</param>
		private void Encode_UO_mask_table(byte[] dataBuff, ref ulong offset, UOMaskTable table)
		{
			ulong value = table.TableValue;
			
            dataBuff[offset++] = (byte)(value >> 56);
            dataBuff[offset++] = (byte)(value >> 48);
            dataBuff[offset++] = (byte)(value >> 40);
            dataBuff[offset++] = (byte)(value >> 32);
            dataBuff[offset++] = (byte)(value >> 24);
            dataBuff[offset++] = (byte)(value >> 16);
            dataBuff[offset++] = (byte)(value >>  8);
            dataBuff[offset++] = (byte)(value >>  0);
		}

		/// <summary>
		/// Encodes an effect sequence
		/// </summary>
		/// <param name="dataBuff">array of bytes</param>
		/// <param name="offset">offset into the array</param>
		/// <param name="effectSequence">An object of type EffectSequence</param>
		/// <returns>An object of type AuthAppResult that contains information indicating the succes/failure of the method's encoding.</returns>
		private AuthAppResult Encode_effect_sequence(byte[] dataBuff, ref ulong offset, EffectSequence effectSequence)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			
            dataBuff[offset++] = (byte)effectSequence.Windows.Count;

			for (int i=0; i<effectSequence.Windows.Count; i++) {
				Window window = (Window)effectSequence.Windows[i];
				// Windows are written with their list position as the window ID, which is why
				// composition objects are matched to windows by position below.
				ESWindow.Encode((byte)i, window, dataBuff, ref offset);
			}
			
            dataBuff[offset++] = (byte)effectSequence.Effects.Count;
	        
			for (int i=0; i<effectSequence.Effects.Count; i++) {
				Effect effect = (Effect)effectSequence.Effects[i];
				result = this.Encode_effect(dataBuff, ref offset, effectSequence, effect);
                if (result.IsResultSuccess == false) {
					break;
				}
			}

			return result;
		}
		
		/// <summary>
		/// Encodes the effect into a byte array and stores it.
        /// Order: effect duration (3 bytes), palette_id_ref, number of composition objects,
        /// followed by the encoded composition objects.
		/// </summary>
		/// <param name="dataBuff">byte array of data</param>
		/// <param name="offset"></param>
		/// <param name="effectSequence">the effect sequence holding the windows referred to by the effect</param>
		/// <param name="effect">object of type Effect</param>
		/// <returns>an object of type AuthAppResult is returned signaling whether or not the encoding succeded</returns>
		private AuthAppResult Encode_effect(byte[] dataBuff, ref ulong offset, EffectSequence effectSequence, Effect effect)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            
            ulong duration = effect.GetEffectDuration();

            dataBuff[offset++] = (byte)(duration >> 16);
            dataBuff[offset++] = (byte)(duration >>  8);
            dataBuff[offset++] = (byte)(duration >>  0);
            
            dataBuff[offset++] = (byte)effect.PaletteRef.PaletteID;
			dataBuff[offset++] = (byte)effect.CompositionObjects.Count;
			
			for (int i=0; i<effect.CompositionObjects.Count; i++) {
				int windowID = -1;
				CompositionObject compositionObject = (CompositionObject)effect.CompositionObjects[i];
				// The composition object refers to a window by object ID; the encoded form needs
				// that window's index within this effect sequence.
				for (int j=0; j<effectSequence.Windows.Count; j++) {
					if (compositionObject.WindowRef.ID == ((Window)effectSequence.Windows[j]).ID) {
						windowID = j;
						break;
					}
				}
				
				// A composition object whose window is not in this effect sequence fails the
				// encode.
				if (windowID != -1) {
					ESCompositionObject.Encode(m_segmentManager, compositionObject, (byte)windowID, dataBuff, ref offset);
				} else {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InternalError_WindowNotFound");
                    result.Code = AuthAppResultCode.DataEngine_EncodeFailed;
					break;
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// Encode a button overlap group into dataBuff
		/// </summary>
		/// <param name="dataBuff">byte array of data</param>
		/// <param name="offset"></param>
		/// <param name="bog">an object of type ButtonOverlapGroup that has information pertinet to the Bog</param>
		/// <returns>an object of type AuthAppResult is returned signaling whether or not the encoding succeded</returns>
		private AuthAppResult Encode_bog(byte[] dataBuff, ref ulong offset, ButtonOverlapGroup bog)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			
			this.Encode_defaultButton(dataBuff, ref offset, bog.DefaultValidButtonRef);
			
            dataBuff[offset++] = (byte)bog.Buttons.Count;
			for (int i=0; i<bog.Buttons.Count; i++) {
				Button button = (Button)bog.Buttons[i];
				result = this.Encode_button(dataBuff, ref offset, button);
				if (result.IsResultSuccess == false) {
					break;
				}
			}

			return result;
		}
		
		/// <summary>
		/// Encode a button into dataBuff
		/// </summary>
		/// <param name="dataBuff">byte array of data</param>
		/// <param name="offset"></param>
		/// <param name="button">an object of type Button that has information pertinet to the Button</param>
		/// <returns>an object of type AuthAppResult is returned signaling whether or not the encoding succeded</returns>
		private AuthAppResult Encode_button(byte[] dataBuff, ref ulong offset, Button button)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            dataBuff[offset++] = (byte)(button.ButtonID >> 8);
            dataBuff[offset++] = (byte)(button.ButtonID >> 0);
            
            dataBuff[offset++] = (byte)(button.ButtonNumericSelectValue >> 8);
            dataBuff[offset++] = (byte)(button.ButtonNumericSelectValue >> 0);

            dataBuff[offset++] = (byte)button.AutoActionFlag;
			
			ButtonPositionStruct buttonPositionStruct = button.GetButtonPosition();
            dataBuff[offset++] = (byte)(buttonPositionStruct.HorizontalPosition >> 8);
            dataBuff[offset++] = (byte)(buttonPositionStruct.HorizontalPosition >> 0);
            dataBuff[offset++] = (byte)(buttonPositionStruct.VerticalPosition >> 8);
            dataBuff[offset++] = (byte)(buttonPositionStruct.VerticalPosition >> 0);
			
			result = this.Encode_neighbor_info(dataBuff, ref offset, button);
			if (result.IsResultSuccess == false) {
				return result;
			}

			result = this.Encode_normal_state_info(dataBuff, ref offset, button);
			if (result.IsResultSuccess == false) {
				return result;
			}

			result = this.Encode_selected_state_info(dataBuff, ref offset, button);
			if (result.IsResultSuccess == false) {
				return result;
			}
			
			result = this.Encode_activated_state_info(dataBuff, ref offset, button);
			if (result.IsResultSuccess == false) {
				return result;
			}
			
			NaviCmdList naviCmdList = button.NaviCmdList;
            dataBuff[offset++] = (byte)(naviCmdList.Number_of_NaviCmd >> 8);
            dataBuff[offset++] = (byte)(naviCmdList.Number_of_NaviCmd >> 0);
			for (int i=0; i<naviCmdList.Number_of_NaviCmd; i++) {
				this.Encode_navigation_command(dataBuff, ref offset, naviCmdList.GetNaviCmd_MuxPara(i));
			}

			return result;
		}
		
		/// <summary>
		/// Encode a neighbors information pertinent to the button into dataBuff
		/// </summary>
		/// <param name="dataBuff">byte array of data</param>
		/// <param name="offset"></param>
		/// <param name="button">an object of type Button that has information pertinet to the Button, this includes neighbor info</param>
		/// <returns>an object of type AuthAppResult is returned signaling whether or not the encoding succeded</returns>
		private AuthAppResult Encode_neighbor_info(byte[] dataBuff, ref ulong offset, Button button)
		{
			NeigborInfoStruct neigborInfoStruct = button.GetNeigborInfo();
			if (neigborInfoStruct.UpperButtonRef != null) {
                dataBuff[offset++] = (byte)(neigborInfoStruct.UpperButtonRef.ButtonID >> 8);
                dataBuff[offset++] = (byte)(neigborInfoStruct.UpperButtonRef.ButtonID >> 0);
			} else {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InternalError_UpperButtonIdRefIsNull");
                return new AuthAppResult(AuthAppResultCode.DataEngine_EncodeFailed);
			}
			
			if (neigborInfoStruct.LowerButtonRef != null) {
                dataBuff[offset++] = (byte)(neigborInfoStruct.LowerButtonRef.ButtonID >> 8);
                dataBuff[offset++] = (byte)(neigborInfoStruct.LowerButtonRef.ButtonID >> 0);
			} else {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InternalError_LowerButtonIdRefIsNull");
                return new AuthAppResult(AuthAppResultCode.DataEngine_EncodeFailed);
			}
			
			if (neigborInfoStruct.LeftButtonRef != null) {
                dataBuff[offset++] = (byte)(neigborInfoStruct.LeftButtonRef.ButtonID >> 8);
                dataBuff[offset++] = (byte)(neigborInfoStruct.LeftButtonRef.ButtonID >> 0);
			} else {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InternalError_LeftButtonIdRefIsNull");
                return new AuthAppResult(AuthAppResultCode.DataEngine_EncodeFailed);
			}
			
			if (neigborInfoStruct.RightButtonRef != null) {
                dataBuff[offset++] = (byte)(neigborInfoStruct.RightButtonRef.ButtonID >> 8);
                dataBuff[offset++] = (byte)(neigborInfoStruct.RightButtonRef.ButtonID >> 0);
			} else {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InternalError_RightButtonIdRefIsNull");
                return new AuthAppResult(AuthAppResultCode.DataEngine_EncodeFailed);
			}
			
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// Encode info about normal state of the button into dataBuff
		/// </summary>
		/// <param name="dataBuff">byte array of data</param>
		/// <param name="offset"></param>
		/// <param name="button">an object of type Button that has information pertinet to the Button, including normal state info</param>
		/// <returns>an object of type AuthAppResult is returned signaling whether or not the encoding succeded</returns>
		private AuthAppResult Encode_normal_state_info(byte[] dataBuff, ref ulong offset, Button button)
		{
			AuthAppResult result = null;
			NormalStateInfoStruct normalStateInfoStruct = button.GetNormalStateInfo();
			result = this.Encode_objectArray(dataBuff, ref offset, normalStateInfoStruct.start_object_id_ref, normalStateInfoStruct.end_object_id_ref);
			if (result.IsResultSuccess == false) {
				return result;
			}
			
			// A repeat flag only matters for an animation, so single-object or empty states always
			// write zero.
			if (normalStateInfoStruct.ObjectRef.Count <= 1) {
                dataBuff[offset++] = 0;
            } else {
                dataBuff[offset++] = (byte)normalStateInfoStruct.RepeatFlag;
            }
			
			return result;
		}

		/// <summary>
		/// Encode info about selected state of the button into dataBuff
		/// </summary>
		/// <param name="dataBuff">byte array of data</param>
		/// <param name="offset"></param>
		/// <param name="button">an object of type Button that has information pertinet to the Button, including selected state info</param>
		/// <returns>an object of type AuthAppResult is returned signaling whether or not the encoding succeded</returns>
		private AuthAppResult Encode_selected_state_info(byte[] dataBuff, ref ulong offset, Button button)
		{
			AuthAppResult result = null;
			SelectedStateInfoStruct selectedStateInfoStruct = button.GetSelectedStateInfo();
			// Absence of a sound is written as 0xFF, which the decoder reads back as no sound.
			if (selectedStateInfoStruct.SoundRef != null) {
                dataBuff[offset++] = (byte)selectedStateInfoStruct.SoundRef.SoundID;
            } else {
                dataBuff[offset++] = 0xFF;
            }
			
			result = this.Encode_objectArray(dataBuff, ref offset, selectedStateInfoStruct.start_object_id_ref, selectedStateInfoStruct.end_object_id_ref);
			if (result.IsResultSuccess == false) {
				return result;
			}
			
			// With auto action on, the selected state is never shown repeatedly, so its repeat
			// flag is written as zero.
			if (selectedStateInfoStruct.ObjectRef.Count <= 1 || button.AutoActionFlag == AutoActionFlagType.Automatically) {
                dataBuff[offset++] = 0;
            } else {
                dataBuff[offset++] = (byte)selectedStateInfoStruct.RepeatFlag;
			}
			
			return result;
		}

		/// <summary>
		/// Encode info about activated state of the button into dataBuff
		/// </summary>
		/// <param name="dataBuff">byte array of data</param>
		/// <param name="offset"></param>
		/// <param name="button">an object of type Button that has information pertinet to the Button, including activated state info</param>
		/// <returns>an object of type AuthAppResult is returned signaling whether or not the encoding succeded</returns>
		private AuthAppResult Encode_activated_state_info(byte[] dataBuff, ref ulong offset, Button button)
		{
			ActivatedStateInfoStruct activatedStateInfoStruct = button.GetActivatedStateInfo();
			if (activatedStateInfoStruct.SoundRef != null) {
                dataBuff[offset++] = (byte)activatedStateInfoStruct.SoundRef.SoundID;
			} else {
                dataBuff[offset++] = 0xFF;
			}
			
			return this.Encode_objectArray(dataBuff, ref offset, activatedStateInfoStruct.start_object_id_ref, activatedStateInfoStruct.end_object_id_ref);
		}

		/// <summary>
		/// Encode the default button into dataBuff
		/// Encoding order is: button id high, button id low
		/// </summary>
		/// <param name="dataBuff">byte array of data</param>
		/// <param name="offset"></param>
		/// <param name="button">an object of type Button that has information pertinet to the Button which is the default button</param>
		private void Encode_defaultButton(byte[] dataBuff, ref ulong offset, Button button)
		{
			// A missing button is written as 0xFFFF.
			if (button != null) {
                dataBuff[offset++] = (byte)(button.ButtonID >> 8);
                dataBuff[offset++] = (byte)(button.ButtonID >> 0);
			} else {
                dataBuff[offset++] = 0xFF;
                dataBuff[offset++] = 0xFF;
			}
		}

		/// <summary>
		/// Encode info the default activated button into dataBuff
		/// Encoding order is: button id ref high, button id ref low
		/// </summary>
		/// <param name="dataBuff">byte array of data</param>
		/// <param name="offset"></param>
		/// <param name="page">an object of type IGPage that has information pertinet to the Page which is is relative to the activated buttons</param>
		private void Encode_defaultActivatedButton(byte[] dataBuff, ref ulong offset, IGPage page)
		{
			ushort buttonIDRef = 0;
			// The activated button field has three cases: a real button ID, the no-selectable
			// marker, or the not-defined marker.
			if (page.DefaultActivatedButtonState == DefaultActivatedButtonState.ButtonID) {
				buttonIDRef = page.ActivatedButtonRef.ButtonID;
			} else if (page.DefaultActivatedButtonState == DefaultActivatedButtonState.NoButton) {
				buttonIDRef = QuareTor.Objects.Asset.ButtonDefine.NoSelectableIDRef;
			} else {
				buttonIDRef = QuareTor.Objects.Asset.ButtonDefine.ButtonIDRefNotDefined;
			}
            dataBuff[offset++] = (byte)(buttonIDRef >> 8);
            dataBuff[offset++] = (byte)(buttonIDRef >> 0);
		}
		
		/// <summary>
		/// Encode a range of objects into dataBuff
		/// </summary>
		/// <param name="dataBuff">byte array of data</param>
		/// <param name="offset"></param>
		/// <param name="start_object_id_ref">the starting object</param>
		/// <param name="end_object_id_ref">the ending object</param>
		/// <returns>an object of type AuthAppResult is returned signaling whether or not the encoding succeded</returns>
		private AuthAppResult Encode_objectArray(byte[] dataBuff, ref ulong offset, ushort start_object_id_ref, ushort end_object_id_ref)
		{
            dataBuff[offset++] = (byte)(start_object_id_ref >> 8);
            dataBuff[offset++] = (byte)(start_object_id_ref >> 0);
            dataBuff[offset++] = (byte)(end_object_id_ref >> 8);
            dataBuff[offset++] = (byte)(end_object_id_ref >> 0);
			return new AuthAppResult(AuthAppResultCode.Success);
		}
		
		/// <summary>
		/// Encode a navigation command into dataBuff
		/// </summary>
		/// <param name="dataBuff">byte array of data</param>
		/// <param name="offset"></param>
		/// <param name="naviCmd">the command as a string of 24 hex digits</param>
		private void Encode_navigation_command(byte[] dataBuff, ref ulong offset, String naviCmd)
		{
			// Each command string must hold at least 24 hex digits; each pair becomes one byte.
			for (int i=0; i<12; i++) {
                dataBuff[offset++] = Convert.ToByte(naviCmd.Substring(i * 2, 2), 16);
			}
			return;
		}
		#endregion

		#region Decoding
		/// <summary>
		/// Decodes a Muxer Item into/using the ESSegmentType and setting the m_bitAccess info
		/// </summary>
		/// <param name="muiItem">the Muxer Item to be decoded</param>
		/// <param name="dataBuff">the segment data</param>
		/// <returns>an object of type AuthAppResult informing as to whether or not the decode was successful</returns>
		public AuthAppResult Decode(MuiItem muiItem, byte[] dataBuff)
        {
            AuthAppResult result = null;
            byte first_in_sequence_flag = 0;
            byte last_in_sequences_flag = 0;
            IGDisplaySet displaySet = null;            
            EpochFlag composition_state = QuareTor.Objects.Asset.EpochFlag.NormalCase;
            ushort composition_number = 0;

            m_bitAccess.Init(dataBuff, 0);
            ESSegmentType type = ESSegmentType.UnKnown;
            uint size = 0;
            // The segment size passed on excludes the 3-byte segment descriptor itself, so the
            // descriptor is checked against the bytes that follow it.
            result = Decoder.DecodeSegmentDescriptor(ESSegmentType.ICS, muiItem.segment_size - 3, ref type, ref size, m_bitAccess);
            if (result.IsResultSuccess == false) {
                return result;
            }
            
            ESVideoDescriptor.Decode(m_streamAsset, m_bitAccess);
            SetVideoDefaultOffsetPTS(m_streamAsset.FrameRate);
            
            ESCompositionDescriptor.Decode(ref composition_number, ref composition_state, m_bitAccess);
            
            first_in_sequence_flag = (byte)m_bitAccess.GetValue(1);
            last_in_sequences_flag = (byte)m_bitAccess.GetValue(1);
            m_bitAccess.AddStartBit(6);
            
            // A second first-in-sequence fragment before the previous sequence ended means the
            // stream is out of order.
            if (m_first_in_sequence_flag == 1 && first_in_sequence_flag == 1) {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidFirstInSequenceFlagWasFoundInICS");
                return new AuthAppResult(AuthAppResultCode.DataEngine_DecodeFailed);
            }
            
            // A stored last flag that was never cleared means a fragment arrived after its
            // sequence had ended.
            if (m_last_in_sequence_flag == 1) {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidLastInSequenceFlagWasFoundInICS");
                return new AuthAppResult(AuthAppResultCode.DataEngine_DecodeFailed);
            }
            
            m_last_in_sequence_flag = last_in_sequences_flag;
            
            // The stored first flag stays set until the last fragment of its sequence is read.
            if (first_in_sequence_flag == 1) {
                m_first_in_sequence_flag = 1;
                result = m_assetFactory.NewIGDisplaySet(ref displaySet);
                if (result.IsResultSuccess == false) {
                    return result;
                }
                
                m_asset = displaySet;
                
                ((IGPGDisplaySet)displaySet).EpochFlag = composition_state;
                m_composition_state = composition_state;
                m_composition_number = composition_number;
                m_PTS = muiItem.PTS;
                m_DTS = muiItem.DTS;
                
                displaySet.SetPts(m_streamAsset.FrameRate, EncDecCommon.PTSToPTSClock(m_PTS, m_streamAsset.FrameRate));
                
                // The composition size is read here without advancing past the payload start; the
                // same 24 bits are copied into the buffer along with the rest.
                m_segmentDataSize = (uint)m_bitAccess.GetValue(24);
                
                // The buffer is 3 bytes longer than the declared size because the 24-bit size
                // field itself is kept at its front and skipped again when parsing.
                m_segmentDataBuff = new byte[m_segmentDataSize + 3];
                
                m_offset = 0;
            } else {
                // Later fragments must repeat the composition state, composition number, PTS and
                // DTS of the first fragment, or they do not belong to this composition.
                if (m_composition_state != composition_state || m_composition_number != composition_number) {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidCompositionStateOrCompositionNumberWasFoundInICS");
                    return new AuthAppResult(AuthAppResultCode.DataEngine_DecodeFailed);
                }
                if (m_PTS != muiItem.PTS || m_DTS != muiItem.DTS) {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidPTSOrDTSWasFoundInICS");
                    return new AuthAppResult(AuthAppResultCode.DataEngine_DecodeFailed);
                }
                displaySet = (IGDisplaySet)m_asset;
            }
            
            // The fragment header in dataBuff occupies 12 bytes: the 3-byte segment descriptor
            // plus the 9 bytes counted by the encoder; everything after it is composition payload.
            int segSize = 12;
            long copySize = (long)muiItem.segment_size - segSize;
            // Copying is refused when it would run past the reassembly buffer or the received
            // data, and also when no first fragment has created a buffer yet; a payload of zero or
            // fewer bytes copies nothing.
            if (copySize > 0 &&
                (m_segmentDataBuff == null ||
                 (long)m_offset + copySize > m_segmentDataBuff.Length ||
                 segSize + copySize > dataBuff.Length)) {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SizeOfInterctiveCompositionExceedsMaximumSize");
                return new AuthAppResult(AuthAppResultCode.DataEngine_DecodeFailed);
            }
            for (int i = 0; i < copySize; i++) {
                m_segmentDataBuff[m_offset++] = dataBuff[segSize++];
            }
            
            // The whole composition is parsed from the buffer once the last fragment of a
            // sequence that began with a first fragment has been copied in.
            if (m_first_in_sequence_flag == 1 && m_last_in_sequence_flag == 1) {
                m_bitAccess.Init(m_segmentDataBuff, 0);
                result = this.Decode_interactive_composition(displaySet);
            }
            
            // Both flags are cleared after the last fragment so that the next segment must start a
            // new sequence; otherwise the next first fragment would be rejected as a duplicate.
            if (m_last_in_sequence_flag == 1) {
                m_first_in_sequence_flag = 0;
                m_last_in_sequence_flag = 0;
            }
            
            return result;
        }
        
        /// <summary>
        /// Decodes the attributes of an interactive_composition (using m_bitAccess attribute of this object - ie the calling object)
        /// </summary>
        /// <param name="displaySet">object of type IGDisplay</param>
        /// <returns>object of type AuthAppResult informing success or faliure of the method</returns>
        private AuthAppResult Decode_interactive_composition(IGDisplaySet displaySet)
        {
            // The first 24 bits hold the composition size written by the encoder; it is skipped
            // because the buffer length already bounds the data.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            m_bitAccess.AddStartBit(24);    // interactive_composition_segment_size
            byte tmp = (byte)m_bitAccess.GetValue(1);
            // Each model bit is shifted back to the bit position its enum value uses in the
            // encoded byte.
            displaySet.StreamModel = (StreamModelType)(tmp << 7);
            
            // PtsDB is cleared whenever there are no timeout fields to go with it.
            if (displaySet.StreamModel != StreamModelType.Multiplexed) {
				displaySet.PtsDB = 0;
			}
			
            tmp = (byte)m_bitAccess.GetValue(1);
            displaySet.UserInterfaceModel = (UserInterfaceModelType)(tmp << 6);
            
			m_bitAccess.AddStartBit(6); // reserved_for_future_use
            if (displaySet.StreamModel == StreamModelType.Multiplexed) {
				// The reserved 7 bits before each 33-bit timeout PTS are skipped.
				m_bitAccess.AddStartBit(7);
                displaySet.SetCompositionTimeoutPts(m_streamAsset.FrameRate, this.GetTimeoutPTS(displaySet));
				m_bitAccess.AddStartBit(7);
                displaySet.SetSelectionTimeoutPts(m_streamAsset.FrameRate, this.GetTimeoutPTS(displaySet));
            }
            displaySet.SetUserTumeoutDuration(m_streamAsset.FrameRate, (uint)m_bitAccess.GetValue(24)); // user_timeout_duration
            
            int numOfPages = (int)m_bitAccess.GetValue(8);
            // Each page is added to the display set even if its decode failed; the loop then stops
            // on the failed result.
            for (int i = 0; i < numOfPages && result.IsResultSuccess; i++) {
                IGPage page = null;
                result = m_assetFactory.NewIGPage(ref page);
                if (result.IsResultSuccess == false) {
                    break;
                }
                result = this.Decode_page(page);
                displaySet.AddPage(page);
            }
            
            return result;
        }
        
        /// <summary>
        /// Gets the Time Out PTS
        /// </summary>
        /// <param name="displaySet">object of type IGDisplay</param>
        /// <returns>ulong - the Time Out PTS</returns>
        private ulong GetTimeoutPTS(IGDisplaySet displaySet)
        {
            // The timeout PTS is 33 bits wide, matching the 5-byte field written by the encoder,
            // whose top 7 bits are reserved and skipped by the caller.
            ulong pts = m_bitAccess.GetValue(33);
            ulong ptsClock = 0;
            
            // A zero PTS means no timeout and stays zero.
            if (pts != 0) {
                // The default video offset is removed first; if the result is not after the
                // display set's own PTS, the value falls back to removing 131070 instead. For
                // example, with an offset of 90000 and a stored PTS of 90000 the first branch is
                // skipped because the PTS is not greater than the offset.
                if (pts > m_defaultVideoOffsetPTS) {
                    ptsClock = EncDecCommon.PTSToPTSClock(pts - m_defaultVideoOffsetPTS, m_streamAsset.FrameRate);
                    if (ptsClock <= displaySet.GetPts()) {
                        ptsClock = 0;
                    }
                }
                // Also taken when the PTS does not exceed the default offset, since subtracting
                // would underflow the unsigned value.
                if (ptsClock == 0) {
                    ptsClock = EncDecCommon.PTSToPTSClock(pts - 131070, m_streamAsset.FrameRate);
                }
            }
            
            return ptsClock;
        }
        
        /// <summary>
        /// Decodes the attributes of page of a displayset
        /// </summary>
        /// <param name="page">the page to fill</param>
        /// <returns>Result of the method itself - success or faliure</returns>
        private AuthAppResult Decode_page(IGPage page)
        {
            AuthAppResult result = null;
            
            page.PageID = (byte)m_bitAccess.GetValue(8);
            page.PageVersionNumber = (byte)m_bitAccess.GetValue(8);
            
            page.UOMaskTable.TableValue = m_bitAccess.GetValue(64);
            
            result = this.Decoce_effect_sequence(page.InEffect);
            if (result.IsResultSuccess == false) {
                return result;
            }
            
            result = this.Decoce_effect_sequence(page.OutEffect);
            if (result.IsResultSuccess == false) {
                return result;
            }

            page.AnimationFrameRateCode = (byte)m_bitAccess.GetValue(8);
            
            ushort defaultSelectedIDRef = (ushort)m_bitAccess.GetValue(16);
            ushort defaultActivatedIDRef = (ushort)m_bitAccess.GetValue(16);
            page.PaletteIDRef = (byte)m_bitAccess.GetValue(8);
            
            int numOfBOG = (int)m_bitAccess.GetValue(8);
            for (int i = 0; i < numOfBOG; i++) {
                ButtonOverlapGroup bog = null;
                result = m_assetFactory.NewBOG(ref bog);
                if (result.IsResultSuccess == false) {
                    return result;
                }
                result = this.Decode_bog(bog);
                if (result.IsResultSuccess == false) {
                    return result;
                }
                page.AddBOG(bog);
            }
            
            // Button refs are resolved only after all overlap groups are read, because the default
            // button may sit in any group of the page.
            if (defaultSelectedIDRef != ButtonDefine.ButtonIDRefNotDefined) {
                page.SelectedButtonRef = this.GetButtonRefInPage(page, defaultSelectedIDRef);
                if (page.SelectedButtonRef == null) {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidDefaultSelectedButtonIdRefWasFoundInICS");
                    return new AuthAppResult(AuthAppResultCode.DataEngine_DecodeFailed);
                }
            }
            
            if (defaultActivatedIDRef != ButtonDefine.NoSelectableIDRef &&
                defaultActivatedIDRef != ButtonDefine.ButtonIDRefNotDefined) {
                
                page.DefaultActivatedButtonState = DefaultActivatedButtonState.ButtonID;
                page.ActivatedButtonRef = this.GetButtonRefInPage(page, defaultActivatedIDRef);
                if (page.ActivatedButtonRef == null) {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidDefaultActivatedButtonIdRefWasFoundInICS");
                    return new AuthAppResult(AuthAppResultCode.DataEngine_DecodeFailed);
                }
            } else if (defaultActivatedIDRef == ButtonDefine.NoSelectableIDRef) {
                page.DefaultActivatedButtonState = DefaultActivatedButtonState.NoButton;
            } else {
                page.DefaultActivatedButtonState = DefaultActivatedButtonState.CurrentrySelectedButton;
            }
            
            // Neighbour refs are resolved last for the same reason: a button can point to one read
            // after it.
            result = this.SetNeighborInfoStruct(page);
            
            return result;
        }
        
        /// <summary>
        /// Decodes attributes of an effect sequence
        /// </summary>
        /// <param name="effect_sequence">object of class EffectSequence</param>
        /// <returns>object of type AuthAppResult informing success or faliure of the method</returns>
        private AuthAppResult Decoce_effect_sequence(EffectSequence effect_sequence)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            
            int numOfWindows = (int)m_bitAccess.GetValue(8);
            for (int i = 0; i < numOfWindows; i++) {
                Window window = null;
                result = m_assetFactory.NewWindow(ref window);
                if (result.IsResultSuccess == false) {
                    return result;
                }

                AWindow windowRect = new AWindow();
                byte windowID = 0;
                ESWindow.Decode(ref windowID, ref windowRect, m_bitAccess);
                window.SetWindowRect(windowRect, m_streamAsset.VideoWidth, m_streamAsset.VideoHeight);
				effect_sequence.AddWindow(window);
			} // for (int i = 0; i < numOfWindows; i++)

			int numOfEffects = (int)m_bitAccess.GetValue(8);
			for (int i = 0; i < numOfEffects; i++) {
				Effect effect = null;
				result = m_assetFactory.NewEffect(ref effect);
				if (result.IsResultSuccess == false) {
					return result;
				}
				result = this.Decode_effect(effect_sequence, effect);
				if (result.IsResultSuccess == false) {
					return result;
				}
				effect_sequence.AddEffect(effect);
			} // for (int i = 0; i < numOfEffect; i++)
			
			return result;
		}

		/// <summary>
		/// Decodes attributes of an effect
		/// </summary>
        /// <param name="effect_sequence">the effect sequence holding the effect and its windows</param>
		/// <param name="effect">object of type Effect</param>
		/// <returns>object of type AuthAppResult informing success or faliure of the method</returns>
		private AuthAppResult Decode_effect(EffectSequence effect_sequence, Effect effect)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			uint duratin = (uint)m_bitAccess.GetValue(24);	// duration
            effect.SetEffectDuration(duratin, effect_sequence);
            effect.PaletteIDRef = (byte)m_bitAccess.GetValue(8);    // palette_id_ref
			int numOfCompositionObject = (int)m_bitAccess.GetValue(8);  //num_obj
			for (int i = 0; i < numOfCompositionObject; i++) {
                CompositionObject composition_object = null;
                result = m_assetFactory.NewCompositionObject(ref composition_object);
                if (result.IsResultSuccess == false) {
                    break;
                }
                result = ESCompositionObject.Decode(composition_object, m_bitAccess,
                    m_segmentManager, effect_sequence.Windows);
                if (result.IsResultSuccess == false) {
                    break;
                }
                effect.AddCompositionObject(composition_object);
            }
            return result;
        }
        
        /// <summary>
        /// Decodes a BOG 
        /// </summary>
        /// <param name="bog">button overlap group object</param>
        /// <returns>result object</returns>
        private AuthAppResult Decode_bog(ButtonOverlapGroup bog)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            
            ushort defaultValidButtonIDRef = (ushort)m_bitAccess.GetValue(16);
            int numOfButtons = (int)m_bitAccess.GetValue(8);
            for (int i = 0; i < numOfButtons; i++) {
                Button button = null;
                result = m_assetFactory.NewButton(ref button);
                if (result.IsResultSuccess == false) {
                    break;
                }
                result = this.Decode_button(button);
                if (result.IsResultSuccess == false) {
                    break;
                }
                bog.AddButton(button);
            }
            
            // The default valid button must be one of this group's own buttons.
            if (defaultValidButtonIDRef != ButtonDefine.ButtonIDRefNotDefined) {
                bog.DefaultValidButtonRef = this.GetButtonRefInBOG(bog, defaultValidButtonIDRef);
                if (bog.DefaultValidButtonRef == null) {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidDefaultValidButtonIdRefWasFoundInICS");
                    result.Code = AuthAppResultCode.DataEngine_DecodeFailed;
                }
            }
            
            return result;
        }

        /// <summary>
        /// Decodes an encoded button
        /// </summary>
        /// <param name="button">Button object</param>
        /// <returns>result</returns>
        private AuthAppResult Decode_button(Button button)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            
            button.ButtonID = (ushort)m_bitAccess.GetValue(16);
			button.ButtonNumericSelectValue = (ushort)m_bitAccess.GetValue(16);
			byte tmp = (byte)m_bitAccess.GetValue(1);
			// The flag bit is moved to the top bit, where its enum value sits.
			button.AutoActionFlag = (AutoActionFlagType)(tmp << 7);
			m_bitAccess.AddStartBit(7);	// reserved_for_future_use
			ButtonPositionStruct buttonPositionStruct = new ButtonPositionStruct();
			buttonPositionStruct.HorizontalPosition = (ushort)m_bitAccess.GetValue(16);// horizontal_position
			buttonPositionStruct.VerticalPosition = (ushort)m_bitAccess.GetValue(16);// vertical_position
			button.SetButtonPosition(buttonPositionStruct, m_streamAsset.VideoWidth, m_streamAsset.VideoHeight); // Bog Rrect region

			NeigborInfoStruct neigborInfoStruct = new NeigborInfoStruct();
			this.Decode_neighbor_info(ref neigborInfoStruct); // Neigbor Info
			// Only the raw neighbour IDs are stored here; the button objects are linked in
			// SetNeighborInfoStruct once the whole page is known.
			button.SetNeigborInfoWorkData(neigborInfoStruct);

			NormalStateInfoStruct normalStateInfoStruct = new NormalStateInfoStruct();
			normalStateInfoStruct.ObjectRef = new ArrayList();
			this.Decode_normal_state_info(ref normalStateInfoStruct);
			button.SetNormalStateInfo(normalStateInfoStruct);

			SelectedStateInfoStruct selectedStateInfoStruct = new SelectedStateInfoStruct();
            selectedStateInfoStruct.ObjectRef = new ArrayList();
			result = this.Decode_selected_state_info(ref selectedStateInfoStruct);
			if (result.IsResultSuccess == false) {
				return result;
			}
			button.SetSelectedStateInfo(selectedStateInfoStruct);
			
			ActivatedStateInfoStruct activatedStateInfoStruct = new ActivatedStateInfoStruct();
            activatedStateInfoStruct.ObjectRef = new ArrayList();
			result = this.Decode_activated_state_info(ref activatedStateInfoStruct);
			if (result.IsResultSuccess == false) {
				return result;
			}
			button.SetActivatedStateInfo(activatedStateInfoStruct);
			
			ushort numberOfNavigationCommands = (ushort)m_bitAccess.GetValue(16);
			for (int i = 0; i < numberOfNavigationCommands; i++) {
				result = this.Decode_navigation_command(button.NaviCmdList);
				if (result.IsResultSuccess == false) {
					return result;
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// Decodes neighbor info 
		/// </summary>
		/// <param name="neighbor">neighbor info to fill</param>
		private void Decode_neighbor_info(ref NeigborInfoStruct neighbor)
		{
			neighbor.upper_button_id_ref = (ushort)m_bitAccess.GetValue(16);
			neighbor.lower_button_id_ref = (ushort)m_bitAccess.GetValue(16);
			neighbor.left_button_id_ref = (ushort)m_bitAccess.GetValue(16);
			neighbor.right_button_id_ref = (ushort)m_bitAccess.GetValue(16);
		}
		
		/// <summary>
		/// decode normal state info
		/// </summary>
		/// <param name="normal">normal state info</param>
		private void Decode_normal_state_info(ref NormalStateInfoStruct normal)
		{
			this.Decode_objectArray(ref normal.start_object_id_ref, ref normal.end_object_id_ref);
			byte tmp = (byte)m_bitAccess.GetValue(1);
			normal.RepeatFlag = (ButtonRepeatFlag)(tmp << 7);
			m_bitAccess.AddStartBit(7);	// reserved_for_future_use
		}
		
		/// <summary>
		/// Decodes data about the selected button state 
		/// </summary>
		/// <param name="selected">selected button state struct</param>
		/// <returns>result</returns>
		private AuthAppResult Decode_selected_state_info(ref SelectedStateInfoStruct selected)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			
			byte tmp = (byte)m_bitAccess.GetValue(8);	// SE_id_ref
			// 0xFF means no sound; any other ID is registered with the sound register.
			if (tmp != 0xFF) {
				result = m_soundRegister.Regist(tmp, out selected.SoundRef);
				if (result.IsResultSuccess == false) {
					return result;
				}
			}

			this.Decode_objectArray(ref selected.start_object_id_ref, ref selected.end_object_id_ref);
			tmp = (byte)m_bitAccess.GetValue(1);
			selected.RepeatFlag = (ButtonRepeatFlag)(tmp << 7);
			m_bitAccess.AddStartBit(7);	// reserved_for_future_use

			return result;
		}
		
		/// <summary>
		/// Decodes data about the activated button state
		/// </summary>
		/// <param name="activated">activated button state struct</param>
		/// <returns>result</returns>
		private AuthAppResult Decode_activated_state_info(ref ActivatedStateInfoStruct activated)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			
			byte tmp = (byte)m_bitAccess.GetValue(8);
			if (tmp != 0xFF) {
				result = m_soundRegister.Regist(tmp, out activated.SoundRef);
				if (result.IsResultSuccess == false) {
					return result;
				}
			}

			this.Decode_objectArray(ref activated.start_object_id_ref, ref activated.end_object_id_ref);
			
			return result;
		}

        /// <summary>
        /// Start and end object array of a state
        /// </summary>
        /// <param name="start_object_id_ref">start of the object array</param>
        /// <param name="end_object_id_ref">end of the object array</param>
        private void Decode_objectArray(ref ushort start_object_id_ref,
            ref ushort end_object_id_ref)
        {
            start_object_id_ref = (ushort)m_bitAccess.GetValue(16); // start_object_id_ref
            end_object_id_ref = (ushort)m_bitAccess.GetValue(16); // end_object_id_ref
        }

		/// <summary>
		/// Decodes a navigation command and writes output info from the BitAccess object into 
		/// the naviCmdList object
		/// </summary>
		/// <param name="naviCmdList">an updated navigation command list</param>
		/// <returns>an object of type AuthAppResult which informs as the success or failure of the operation</returns>
		private AuthAppResult Decode_navigation_command(NaviCmdList naviCmdList)
		{
			AuthAppResult result;
			
			string naviCmd = null;
			byte tmp;
			for (int i = 0; i < 12; i++) {
				tmp = (byte)m_bitAccess.GetValue(8);
				// Each byte becomes two uppercase hex digits, giving a 24-character string that
				// the encoder can parse back.
				naviCmd = naviCmd + tmp.ToString("X2");
            }
			
			result = naviCmdList.AddNaviCmd_MuxPara(naviCmd);
			
			return result;
		}
		
		/// <summary>
		/// Gets the button object that matches the button ID ref passed in that is in the page
		/// </summary>
		/// <param name="page">the IGPage object that contains possible Button objects</param>
		/// <param name="button_id_ref">the button id for which we search</param>
		/// <returns>Button object that matches the supplied id or null otherwise</returns>
		private Button GetButtonRefInPage(IGPage page, ushort button_id_ref)
		{
			Button button = null;
			for (int i = 0; i < page.ButtonOverlapGroup.Count; i++) {
				ButtonOverlapGroup bog = (ButtonOverlapGroup)page.ButtonOverlapGroup[i];
				button = this.GetButtonRefInBOG(bog, button_id_ref);
				if (button != null) {
					break;
				}
			}
			return button;
		}
		
		/// <summary>
		/// Gets the button object that matches the button ID ref passed in that is in the button overlap group
		/// </summary>
		/// <param name="bog">the button overlap object that contains possible Button objects</param>
		/// <param name="button_id_ref">the button id for which we search</param>
		/// <returns>Button object that matches the supplied id or null otherwise</returns>
		private Button GetButtonRefInBOG(ButtonOverlapGroup bog, ushort button_id_ref)
		{
			Button button = null;
			for (int i = 0; i < bog.Buttons.Count; i++) {
				Button tmp = (Button)bog.Buttons[i];
				if (tmp.ButtonID == button_id_ref) {
					button = tmp;
					break;
				}
			}
			return button;
		}
		
		/// <summary>
		/// Sets neigboring buttons in the button object
		/// </summary>
		/// <param name="page">the page that contains the buttons</param>
		/// <returns>an object of type AuthAppResult informing of the success/failure of the operation</returns>
		private AuthAppResult SetNeighborInfoStruct(IGPage page)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			
			// The first unresolved neighbour ends both loops and leaves the remaining buttons
			// without linked neighbours.
			for (int i = 0; i < page.ButtonOverlapGroup.Count && result.IsResultSuccess; i++) {
				ButtonOverlapGroup bog = (ButtonOverlapGroup)page.ButtonOverlapGroup[i];
				for (int j = 0; j < bog.Buttons.Count && result.IsResultSuccess; j++) {
					Button button = (Button)bog.Buttons[j];
					NeigborInfoStruct neigborInfoStruct = button.GetNeigborInfo();
					neigborInfoStruct.UpperButtonRef = this.GetButtonRefInPage(page, neigborInfoStruct.upper_button_id_ref);
					if (neigborInfoStruct.UpperButtonRef == null) {
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidUpperButtonIdRefWasFoundInICS");
						result.Code = AuthAppResultCode.DataEngine_DecodeFailed;
						break;
					}
					neigborInfoStruct.LowerButtonRef = this.GetButtonRefInPage(page, neigborInfoStruct.lower_button_id_ref);
					if (neigborInfoStruct.LowerButtonRef == null) {
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidLowerButtonIdRefWasFoundInICS");
						result.Code = AuthAppResultCode.DataEngine_DecodeFailed;
						break;
					}
					neigborInfoStruct.LeftButtonRef = this.GetButtonRefInPage(page, neigborInfoStruct.left_button_id_ref);
					if (neigborInfoStruct.LeftButtonRef == null) {
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidLeftButtonIdRefWasFoundInICS");
						result.Code = AuthAppResultCode.DataEngine_DecodeFailed;
						break;
					}
					neigborInfoStruct.RightButtonRef = this.GetButtonRefInPage(page, neigborInfoStruct.right_button_id_ref);
					if (neigborInfoStruct.RightButtonRef == null) {
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidRightButtonIdRefWasFoundInICS");
						result.Code = AuthAppResultCode.DataEngine_DecodeFailed;
						break;
					}
					button.SetNeigborInfo(neigborInfoStruct);
				}
			}
			return result;
		}
		#endregion
        /// *********************** Segment Version Handling *********************** ///
		/// <summary>
		/// Compares this display set with the previous one and updates the page version numbers
		/// of the pages that changed.
		/// </summary>
		/// <param name="igpgdisplaySet_prev">The previous display set.</param>
		/// <returns>Bool value denoting equivilency</returns>
		public bool IsSameDisplaySet(IGPGDisplaySet igpgdisplaySet_prev)
		{
			IGDisplaySet displaySet = (IGDisplaySet)m_asset;
			IGDisplaySet displaySet_prev = (IGDisplaySet)igpgdisplaySet_prev;
			// Display sets with the same ID are the same object and count as unchanged without
			// comparing contents.
			if (displaySet.ID == displaySet_prev.ID) {		// same object 
                return true;
            }
            
            bool result = (displaySet.Pages.Count == displaySet_prev.Pages.Count);         // same result obj
			for (int i = 0; i < displaySet.Pages.Count && i < displaySet_prev.Pages.Count; i++) {
				IGPage page = (IGPage)displaySet.Pages[i];
				// Pages are matched by position; pages without a counterpart in the previous
				// display set are left as they are.
				IGPage page_prev = (IGPage)displaySet_prev.Pages[i];
                bool b = IsSamePage(page, page_prev);
                if (b == true) {
                    // An unchanged page keeps the previous version number so a player does not
                    // redraw it.
                    page.PageVersionNumber = page_prev.PageVersionNumber;
                    continue;
                }
                
                // 構成が違っていた場合は、バージョン番号をアップし、結果も変える
                page.PageVersionNumber = (byte)(page_prev.PageVersionNumber + 1);
                result = false;
			} // for (int i = 0; i < displaySet.Pages.Count; i++)
			
            // Display-set level differences return false only after every page version has been
            // updated.
            if (displaySet.StreamModel != displaySet_prev.StreamModel) {
                return false;
            }
            if (displaySet.UserInterfaceModel != displaySet_prev.UserInterfaceModel) {
                return false;
            }
            if (displaySet.StreamModel == StreamModelType.Multiplexed) {
                if (displaySet.GetCompositionTimeoutPts() != displaySet_prev.GetCompositionTimeoutPts()) {
                    return false;
                }
                if (displaySet.GetSelectionTimeoutPts() != displaySet_prev.GetSelectionTimeoutPts()) {
                    return false;
                }
            }
            if (displaySet.GetUserTumeoutDuration() != displaySet_prev.GetUserTumeoutDuration()) {
                return false;
            }
            
			return result;
		}
		
		/// <summary>
		/// Boolean check for if pages are the same
		/// </summary>
		/// <param name="page">ref page</param>
		/// <param name="page_prev">prev page</param>
		/// <returns></returns>
		private bool IsSamePage(IGPage page, IGPage page_prev)
		{
            bool result = true;
            // Pages with the same ID are taken as unchanged without comparing their contents.
            if (page.ID == page_prev.ID) {
				return true;
			}

            if (page.UOMaskTable.TableValue != page_prev.UOMaskTable.TableValue) {
                return false;
            }
            
			if (IsSameEffectSequence(page.InEffect, page_prev.InEffect) == false) {
				return false;
			}
			
			if (IsSameEffectSequence(page.OutEffect, page_prev.OutEffect) == false) {
				return false;
			}

            if (page.AnimationFrameRateCode != page_prev.AnimationFrameRateCode) {
                return false;
            }
            
            if (IsSameButtonRef(page.SelectedButtonRef, page_prev.SelectedButtonRef) == false) {
                return false;
            }
            
            if (page.DefaultActivatedButtonState != page_prev.DefaultActivatedButtonState) {
                return false;
            }
            
            if (page.DefaultActivatedButtonState == DefaultActivatedButtonState.ButtonID) {
                if (page.ActivatedButtonRef.ButtonID != page_prev.ActivatedButtonRef.ButtonID) {
                    return false;
                }
            }
			
			// Different palette objects still count as the same when ESPalette.IsSame finds their
			// contents equal.
			if (page.PaletteRef.ID != page_prev.PaletteRef.ID) {
				if (ESPalette.IsSame(page.PaletteRef, page_prev.PaletteRef) == false) {
					return false;
				}
			}
			
			if (page.ButtonOverlapGroup.Count != page_prev.ButtonOverlapGroup.Count) {
				return false;
			}
			
			for (int i = 0; i < page.ButtonOverlapGroup.Count; i++) {
				ButtonOverlapGroup bog = (ButtonOverlapGroup)page.ButtonOverlapGroup[i];
				ButtonOverlapGroup bog_prev = (ButtonOverlapGroup)page_prev.ButtonOverlapGroup[i];
				if (this.IsSameBOG(bog, bog_prev) == false) {
                    result = false;
					break;
				}
			}

            return result;
		}
		
		/// <summary>
		/// Determines if two effect sequences are the same
		/// </summary>
		/// <param name="effect_sequence">param 1</param>
		/// <param name="effect_sequence_prev">param 2</param>
		/// <returns>bool</returns>
		private bool IsSameEffectSequence(EffectSequence effect_sequence, EffectSequence effect_sequence_prev)
		{
			if (effect_sequence.ID == effect_sequence_prev.ID) {
				return true;
			}
			
            // Windows are not compared here; only the effects and their composition objects are.
            if (effect_sequence.Effects.Count != effect_sequence_prev.Effects.Count) {
                return false;
            }
			for (int i = 0; i < effect_sequence.Effects.Count; i++) {
				if (IsSameEffect((Effect)effect_sequence.Effects[i], (Effect)effect_sequence_prev.Effects[i]) == false) {
					return false;
				}
			}
            return true;
		}
		
		/// <summary>
		/// Determines if two effects are the same
		/// </summary>
		/// <param name="effect">the current effect</param>
		/// <param name="effect_prev">the previous effect</param>
		/// <returns>bool</returns>
		private bool IsSameEffect(Effect effect, Effect effect_prev)
		{
			if (effect.ID == effect_prev.ID) {
				return true;
			}

            if (effect.GetEffectDuration() != effect_prev.GetEffectDuration()) {
                return false;
            }
            
			if (ESPalette.IsSame(effect.PaletteRef, effect_prev.PaletteRef) == false) {
				return false;
			}
			
			if (effect.CompositionObjects.Count != effect_prev.CompositionObjects.Count) {
				return false;
			}
			
            bool result = true;
			for (int i = 0; i < effect.CompositionObjects.Count; i++) {
				CompositionObject composition_object = (CompositionObject)effect.CompositionObjects[i];
				CompositionObject composition_prev = (CompositionObject)effect_prev.CompositionObjects[i];
				if (ESCompositionObject.IsSame(composition_object, composition_prev) == false) {
                    result = false;
					break;
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// checks if the BOGs of the two objects are the same
		/// </summary>
		/// <param name="bog">ref bog</param>
		/// <param name="bog_prev">prev bog</param>
		/// <returns></returns>
		private bool IsSameBOG(ButtonOverlapGroup bog, ButtonOverlapGroup bog_prev)
		{
			bool result = true;
            if (this.IsSameButtonRef(bog.DefaultValidButtonRef, bog_prev.DefaultValidButtonRef) == false) {
                return false;
            }
            
			if (bog.Buttons.Count != bog_prev.Buttons.Count) {
				return false;
			}
			
			for (int i = 0; i < bog.Buttons.Count; i++) {
				Button button = (Button)bog.Buttons[i];
				Button button_prev = (Button)bog_prev.Buttons[i];
				if (this.IsSameButton(button, button_prev) == false) {
                    result = false;
					break;
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// Determines if two buttons are the same
		/// </summary>
		/// <param name="button"></param>
		/// <param name="button_prev"></param>
		/// <returns></returns>
		private bool IsSameButton(Button button, Button button_prev)
		{
            bool result = true;
			if (button.ButtonID != button_prev.ButtonID) {
				return false;
			}
			if (button.ButtonNumericSelectValue != button_prev.ButtonNumericSelectValue) {
				return false;
			}
			if (button.AutoActionFlag != button_prev.AutoActionFlag) {
				return false;
			}
			
			ButtonPositionStruct buttonPositionStruct = button.GetButtonPosition();
			ButtonPositionStruct buttonPositionStruct_prev = button_prev.GetButtonPosition();
			
			if (buttonPositionStruct.HorizontalPosition != buttonPositionStruct_prev.HorizontalPosition
			 || buttonPositionStruct.VerticalPosition != buttonPositionStruct_prev.VerticalPosition) {
			 	return false;
			}
			
			NeigborInfoStruct neigborInfoStruct = button.GetNeigborInfo();
			NeigborInfoStruct neigborInfoStruct_prev = button_prev.GetNeigborInfo();
			
			if (this.IsSameButtonRef(neigborInfoStruct.UpperButtonRef, neigborInfoStruct_prev.UpperButtonRef) == false) {
				return false;
			}
			if (this.IsSameButtonRef(neigborInfoStruct.LowerButtonRef, neigborInfoStruct_prev.LowerButtonRef) == false) {
				return false;
			}
			if (this.IsSameButtonRef(neigborInfoStruct.LeftButtonRef, neigborInfoStruct_prev.LeftButtonRef) == false) {
				return false;
			}
			if (this.IsSameButtonRef(neigborInfoStruct.RightButtonRef, neigborInfoStruct_prev.RightButtonRef) == false) {
				return false;
			}
			
			NormalStateInfoStruct normalStateInfoStruct = button.GetNormalStateInfo();
			NormalStateInfoStruct normalStateInfoStruct_prev = button_prev.GetNormalStateInfo();
			
			if (IsSameObjectArray(normalStateInfoStruct.ObjectRef, normalStateInfoStruct_prev.ObjectRef) == false) {
				return false;
			}
			if (normalStateInfoStruct.RepeatFlag != normalStateInfoStruct_prev.RepeatFlag) {
				return false;
			}
			
			SelectedStateInfoStruct selectedStateInfoStruct = button.GetSelectedStateInfo();
			SelectedStateInfoStruct selectedStateInfoStruct_prev = button_prev.GetSelectedStateInfo();
			if ((selectedStateInfoStruct.SoundRef == null && selectedStateInfoStruct_prev.SoundRef != null) ||
			    (selectedStateInfoStruct.SoundRef != null && selectedStateInfoStruct_prev.SoundRef == null)) {
				return false;
			}
			if (selectedStateInfoStruct.SoundRef != null) {
				if (selectedStateInfoStruct.SoundRef.SoundID != selectedStateInfoStruct_prev.SoundRef.SoundID) {
					return false;
				}
			}
			if (IsSameObjectArray(selectedStateInfoStruct.ObjectRef, selectedStateInfoStruct_prev.ObjectRef) == false) {
				return false;
			}
			if (selectedStateInfoStruct.RepeatFlag != selectedStateInfoStruct_prev.RepeatFlag) {
				return false;
			}
			
			ActivatedStateInfoStruct activatedStateInfoStruct = button.GetActivatedStateInfo();
			ActivatedStateInfoStruct activatedStateInfoStruct_prev = button_prev.GetActivatedStateInfo();
			if ((activatedStateInfoStruct.SoundRef == null && activatedStateInfoStruct_prev.SoundRef != null) ||
			    (activatedStateInfoStruct.SoundRef != null && activatedStateInfoStruct_prev.SoundRef == null)) {
				return false;
			}
			if (activatedStateInfoStruct.SoundRef != null) {
				if (activatedStateInfoStruct.SoundRef.SoundID != activatedStateInfoStruct_prev.SoundRef.SoundID) {
					return false;
				}
			}
			if (IsSameObjectArray(activatedStateInfoStruct.ObjectRef, activatedStateInfoStruct_prev.ObjectRef) == false) {
				return false;
			}
			
			NaviCmdList naviCmdList = button.NaviCmdList;
			NaviCmdList naviCmdList_prev = button_prev.NaviCmdList;
			result = IsSameNaviCmdList(naviCmdList, naviCmdList_prev);
			if (result == false) {
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Determines if two buttonRefs are the same
		/// </summary>
		/// <param name="buttonRef">ref button</param>
		/// <param name="buttonRef_prev">previous button</param>
		/// <returns>bool</returns>
		private bool IsSameButtonRef(Button buttonRef, Button buttonRef_prev)
		{
            bool result = true;

			if ((buttonRef == null && buttonRef_prev != null) || (buttonRef != null && buttonRef_prev == null)) {
				result = false;
			} else if ((buttonRef != null) && (buttonRef.ButtonID != buttonRef_prev.ButtonID)) {
				result = false;
			}
			
            return result;
		}
		
		/// <summary>
		/// Determine if two naviCmdLists are the same.
		/// </summary>
		/// <param name="naviCmdList">ref naviCmdList</param>
		/// <param name="naviCmdList_prev">prev naviCmdList</param>
		/// <returns></returns>
		private bool IsSameNaviCmdList(NaviCmdList naviCmdList, NaviCmdList naviCmdList_prev)
		{
			if (naviCmdList.ID == naviCmdList_prev.ID) {
				return true;
			}
			
			if (naviCmdList.Number_of_NaviCmd != naviCmdList_prev.Number_of_NaviCmd) {
				return false;
			}
			
            bool result = true;
			for (int i = 0; i < naviCmdList.Number_of_NaviCmd; i++) {
				string naviCmd = naviCmdList.GetNaviCmd_MuxPara(i);
				string naviCmd_prev = naviCmdList_prev.GetNaviCmd_MuxPara(i);
				if (naviCmd != naviCmd_prev) {
                    result = false;
					break;
				}
			}
            
            return result;
		}
		
		/// <summary>
		/// Determines if the object arrays are the same
		/// </summary>
		/// <param name="objectArray">ref objectArray</param>
		/// <param name="objectArray_prev">prev objectArray</param>
		/// <returns></returns>
		private bool IsSameObjectArray(ArrayList objectArray, ArrayList objectArray_prev)
		{
            bool result = true;
			if (objectArray.Count != objectArray_prev.Count) {
				return false;
			}
			
			for (int i = 0; i < objectArray.Count; i++) {
				StillImage still_image = (StillImage)objectArray[i];
				StillImage still_image_prev = (StillImage)objectArray_prev[i];
				// Different image objects still count as the same when their content hashes match.
				if (still_image.ID != still_image_prev.ID) {
					if (ObjectHash.HashCmp(still_image.HashValue, still_image_prev.HashValue) == false) {
                        result = false;
                        break;
                    }
				}
			}
			
            return result;
		}
	}
}
