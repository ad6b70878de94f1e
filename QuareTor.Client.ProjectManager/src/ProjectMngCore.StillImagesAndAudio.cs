/*
 * Converts asset records in both directions between the QuareTor.Database record types and the
 * in-memory asset objects. The ConvertToAsset methods read a record whose fields each carry an "is
 * set" flag. They build an asset only when the Id and IsVirtual flags are both set, then copy
 * whichever other fields are flagged, and return null otherwise. SetAudio and SetVideo go the
 * other way: they pick a record type from the asset's coding type or runtime class and fill it
 * through layered Set helpers, each calling the more general helper first. They then mark the
 * record updated and pass it to access. Each helper's AuthAppResult starts as Error and becomes
 * Success only after its last step, so a failure at any layer returns Error to the caller.
 */
using System;

using QuareTor.Database;
using QuareTor.Common.Error;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Objects.Asset;


namespace QuareTor.Client.ProjectManager
{
    public partial class ProjectMngCore
    {
		/// <summary>
		/// The encode type picks TiffAsset, PngAsset or OdsAsset; any other encode type leaves the
		/// result null, so none of the shared fields below are copied and the caller gets null.
		/// </summary>
		protected StillImage ConvertToAssetStillImage( DbStillImage dbStillImage )
		{
			StillImage stillImage = null;

			if(dbStillImage != null){
				// Both flags are required because the asset constructors need Id and IsVirtual; a
				// record lacking either converts to null.
				if(	dbStillImage.IsIdFlg() == true &&
					dbStillImage.IsIsVirtualFlg() == true ){
					DbEncodeType type = dbStillImage.GetDbEncodeType();
					if(type == DbEncodeType.Still_TIFF){
						stillImage	= new TiffAsset(
													dbStillImage.GetId(),
													dbStillImage.GetName(),
													dbStillImage.GetIsVirtual(),
													dbStillImage.GetFilePath()
													);
					}
					else if(type == DbEncodeType.Still_PNG){
						stillImage	= new PngAsset(
													dbStillImage.GetId(),
													dbStillImage.GetName(),
													dbStillImage.GetIsVirtual(),
													dbStillImage.GetFilePath()
													);
					}
					else if(type == DbEncodeType.Still_ODSImage){
						stillImage	= new OdsAsset(
													dbStillImage.GetId(),
													dbStillImage.GetName(),
													dbStillImage.GetIsVirtual(),
													dbStillImage.GetFilePath()
													);
						if(stillImage != null){
							// The Still_ODSImage encode type is taken to mean the record object is
							// a DbOds; the cast through object compiles for any type but throws
							// InvalidCastException at run time if it is not one.
							DbOds ods = (DbOds)(object)dbStillImage;
							if(ods.IsDataLengthFlg() == true){
								((OdsAsset)stillImage).DataLength = ods.GetDataLength();
							}
							if(ods.IsDataOffsetFlg() == true){
								((OdsAsset)stillImage).DataOffset = ods.GetDataOffset();
							}
							if(ods.IsOrigImageIdFlg() == true){
								// The original image is resolved by id through GetAsset and cast
								// to StillImage; a null result leaves OrigImage as the constructor
								// set it.
								StillImage origImage = (StillImage)GetAsset(ods.GetOrigImageId(), ObjectType.StillImage);
								if(origImage != null){
									((OdsAsset)stillImage).OrigImage = origImage;
								}
							}
						}
					}
				}

				// Shared fields are copied only once a typed asset exists, each guarded by its own
				// flag so unset fields keep the asset's defaults.
				if(stillImage != null){
					if(dbStillImage.IsParentFolderIdFlg() == true){
						stillImage.ParentFolderID = dbStillImage.GetParentFolderId();
					}
					if(dbStillImage.IsFileSizeFlg() == true){
						stillImage.FileSize = dbStillImage.GetFileSize();
					}
					// File time has no flag: a non-null string marks it present, and
					// StringToDateTime is the counterpart of the DateTimeToString call in
					// SetAssetBase.
					if(dbStillImage.GetFileTime() != null){
						stillImage.LastWriteTime = StringToDateTime(dbStillImage.GetFileTime());
					}
					if(dbStillImage.IsImageWidthFlg() == true){
						stillImage.Width = dbStillImage.GetImageWidth();
					}
					if(dbStillImage.IsImageHeightFlg() == true){
						stillImage.Height = dbStillImage.GetImageHeight();
					}
					if(dbStillImage.IsHashFlg() == true){
						stillImage.HashValue = dbStillImage.GetHash();
					}
				}
			}
			return stillImage;
		}

        /// <summary>
        /// Follows the same pattern as the still image conversion but has no encode-type branch:
        /// every record with the Id and IsVirtual flags becomes a SoundWave.
        /// </summary>
        protected SoundWave ConvertToAssetSound( DbSound dbSound )
		{
			SoundWave soundWave = null;

			if(dbSound != null){
				if(	dbSound.IsIdFlg() == true &&
					dbSound.IsIsVirtualFlg() == true ){
						soundWave	= new SoundWave(
													dbSound.GetId(),
													dbSound.GetName(),
													dbSound.GetIsVirtual(),
													dbSound.GetFilePath()
													);
				}

				if(soundWave != null){
					if(dbSound.IsParentFolderIdFlg() == true){
						soundWave.ParentFolderID = dbSound.GetParentFolderId();
					}
					if(dbSound.IsFileSizeFlg() == true){
						soundWave.FileSize = dbSound.GetFileSize();
					}
					if(dbSound.GetFileTime() != null){
						soundWave.LastWriteTime = StringToDateTime(dbSound.GetFileTime());
					}

					if(dbSound.IsBitsPerSampleFlg() == true){
						soundWave.BitsPerSample = dbSound.GetBitsPerSample();
					}
					if(dbSound.IsChannelFlg() == true){
						soundWave.Channel = dbSound.GetChannel();
					}
					if(dbSound.IsSamplingRateFlg() == true){
						soundWave.SamplingRate = dbSound.GetSamplingRate();
					}
					if(dbSound.IsDataOffsetFlg() == true){
						soundWave.DataOffset = dbSound.GetDataOffset();
					}
					if(dbSound.IsDataSizeFlg() == true){
						soundWave.DataSize = dbSound.GetDataSize();
					}
					if(dbSound.IsSoundIdFlg() == true){
						soundWave.SoundID = dbSound.GetSoundId();
					}

					// UpdateFlag is carried over so the asset keeps the record's pending-update
					// state.
					if(dbSound.IsIsUpdateFlg()){
						 soundWave.UpdateFlag = dbSound.GetIsUpdate();
					}
				}
			}
			return soundWave;
		}

		/// <summary>
		/// Every qualifying record becomes a FontAsset with coding type Font_OpenType, whatever the
		/// file holds.
		/// </summary>
		protected FontAsset ConvertToAssetFont( DbFont dbFont )
		{
			FontAsset fontinfo = null;

			if(dbFont != null){
				if(	dbFont.IsIdFlg() == true &&
					dbFont.IsIsVirtualFlg() == true ){
						fontinfo = new FontAsset(	dbFont.GetId(),
													dbFont.GetName(),
													CodingType.Font_OpenType,
													dbFont.GetIsVirtual(),
													dbFont.GetFilePath()
													);
				}

				if(fontinfo != null){
					if(dbFont.IsParentFolderIdFlg() == true){
						fontinfo.ParentFolderID = dbFont.GetParentFolderId();
					}
					if(dbFont.IsFileSizeFlg() == true){
						fontinfo.FileSize = dbFont.GetFileSize();
					}
					if(dbFont.GetFileTime() != null){
						fontinfo.LastWriteTime = StringToDateTime(dbFont.GetFileTime());
					}
					// Font name, like file time, is tested for null instead of by a flag.
					if(dbFont.GetFontName() != null){
						fontinfo.FontName = dbFont.GetFontName();
					}
					if(dbFont.IsFontFileNameIdFlg() == true){
						fontinfo.FontFileNameID = dbFont.GetFontFileNameId();
					}

					if(dbFont.IsIsUpdateFlg()){
						 fontinfo.UpdateFlag = dbFont.GetIsUpdate();
					}
				}
			}
			return fontinfo;
		}

		/// <summary>
		/// All six flags must be set, or the method returns null; ParentObjectId is the only
		/// optional field.
		/// </summary>
		protected Objects.BD.PlayList.PlayListMarkData ConvertToAssetPLMark( DbPlMark dbPlMark )
		{
			Objects.BD.PlayList.PlayListMarkData playListMark = null;

			if(dbPlMark != null
				&& dbPlMark.IsIdFlg()
				&& dbPlMark.IsDurationFlg()
				&& dbPlMark.IsEntryEsPidFlg()
				&& dbPlMark.IsMarkTimeStampFlg()
				&& dbPlMark.IsRefToPlayItemIdFlg()
				&& dbPlMark.IsMarkTypeFlg() )
			{
				// Only the first byte of the stored mark type is used, so the array must hold at
				// least one byte or indexing it throws.
				byte[] markType          = dbPlMark.GetMarkType();
				Objects.BD.MarkType defMarkType  = (Objects.BD.MarkType)0;

				// The byte is matched against each defined MarkType value; for example, a byte of
				// 7 with no member of value 7 leaves Mark_Type as (MarkType)0.
				foreach ( Objects.BD.MarkType vValue in Enum.GetValues ( typeof ( Objects.BD.MarkType ) ) ) {
					if ( markType[0] == ( byte ) vValue ) {
						defMarkType = vValue;
						break;
					}
				}

				playListMark = new Objects.BD.PlayList.PlayListMarkData(dbPlMark.GetId(), dbPlMark.GetName());
				if (dbPlMark.IsParentObjectIdFlg())
				{
					playListMark.ParentObjectID = dbPlMark.GetParentObjectId();
				}
				playListMark.Mark_Type = defMarkType;
				playListMark.Ref_to_PlayItem_id = (Int32)dbPlMark.GetRefToPlayItemId();
				playListMark.Mark_time_stamp = (UInt32)dbPlMark.GetMarkTimeStamp();
				playListMark.Duration = (UInt32)dbPlMark.GetDuration();
				playListMark.Entry_ES_PID = dbPlMark.GetEntryEsPid();
			}

			return playListMark;
		}

		/// <summary>
		/// Updates an existing playlist in place: a null record leaves it untouched, and fields
		/// whose flag is unset keep their current values.
		/// </summary>
		protected void ConvertToAssetAppInfoPlayList( ref Objects.BD.PlayList playList,  AppInfoPlayList dbAppInfoPlayList )
		{
			if(dbAppInfoPlayList != null){
				if(dbAppInfoPlayList.IsPlaybackCountFlg())
					playList.Playback_count = dbAppInfoPlayList.GetPlaybackCount();
				if(dbAppInfoPlayList.IsPlayListPlaybackTypeFlg())
				{
					byte playbackType = dbAppInfoPlayList.GetPlayListPlaybackType();
					// Resetting to 0 before the search means an unmatched byte gives
					// (PlayListPlaybackType)0 rather than keeping the previous type.
					playList.PlayList_playback_type = (Objects.BD.PlayListPlaybackType)0;
					foreach (Objects.BD.PlayListPlaybackType vValue in Enum.GetValues(typeof(Objects.BD.PlayListPlaybackType)))
					{
						if (playbackType == (byte)vValue)
						{
							playList.PlayList_playback_type = vValue;
							break;
						}
					}
				}
				if(dbAppInfoPlayList.IsPlayListRandomAccessFlagFlg())
				{
					bool isRandomAccess = dbAppInfoPlayList.GetPlayListRandomAccessFlag();
					// A stored true maps to Prohibited and false to Permitted; the audio mix and
					// lossless bypass flags below use the same mapping.
					if(isRandomAccess)
					{
						playList.PlayList_random_access_flag = Objects.BD.Mask.Prohibited;
					}
					else
					{
						playList.PlayList_random_access_flag = Objects.BD.Mask.Permitted;
					}
				}

				{
					Objects.BD.UOMaskTable uomaskTable;

					if(dbAppInfoPlayList.IsUoMaskTableIdFlg()){
						// The table is looked up by id; a null result keeps the playlist's
						// existing UO_mask_table.
						uomaskTable = (Objects.BD.UOMaskTable)GetUoMaskTable( dbAppInfoPlayList.GetUoMaskTableId() );
						if(uomaskTable != null){
							playList.UO_mask_table = uomaskTable;
						}
					}

					if(dbAppInfoPlayList.IsPlayListAudioMixAppFlagFlg())
					{
						bool isAudioMixApp = dbAppInfoPlayList.GetPlayListAudioMixAppFlag();
						if(isAudioMixApp)
						{
							playList.PlayList_audio_mix_app_flag = Objects.BD.Mask.Prohibited;
						}
						else
						{
							playList.PlayList_audio_mix_app_flag = Objects.BD.Mask.Permitted;
						}
					}

					if(dbAppInfoPlayList.IsPlayListLosslessMayBypassMixerFlagFlg())
					{
						bool isLLMayBypassMixer = dbAppInfoPlayList.GetPlayListLosslessMayBypassMixerFlag();
						if(isLLMayBypassMixer)
						{
							playList.PlayList_lossless_may_bypass_mixer_flag = Objects.BD.Mask.Prohibited;
						}
						else
						{
							playList.PlayList_lossless_may_bypass_mixer_flag = Objects.BD.Mask.Permitted;
						}
					}
				}
			}
		}

		/// <summary>
		/// The asset must implement IAssetObject and derive from AbstractAsset, since both casts
		/// throw otherwise. Name and file path are written first because their setters can reject a
		/// value. On rejection the method returns Error before any other field is written, though
		/// the name may already be stored.
		/// </summary>
		protected AuthAppResult SetAssetBase( object asset, DbAssetBase dbAsset )
		{
			// 初期化
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );
			bool isSet = false;
			IAssetObject obj = (IAssetObject)asset;
			AbstractAsset abstractAsset = (AbstractAsset)asset;

			isSet = dbAsset.SetName( obj.Name );
			if(isSet == true){
				isSet = dbAsset.SetFilePath( abstractAsset.FilePath );
			}

			if(isSet == false){
				return result;
			}

			dbAsset.SetId( obj.ID );
			dbAsset.SetIsVirtual( obj.IsVirtual );
			dbAsset.SetParentFolderId( obj.ParentFolderID );
			dbAsset.SetFileSize( abstractAsset.FileSize );
			dbAsset.SetFileTime( DateTimeToString( abstractAsset.LastWriteTime )  );

			// IsCreateAUMap is written only for still image and audio assets; other object types
			// leave it unset on the record.
			if(	obj.ObjectType == ObjectType.StillImage ||
				obj.ObjectType == ObjectType.StillImage ||
				obj.ObjectType == ObjectType.StillImage ||
				obj.ObjectType == ObjectType.Audio ||
				obj.ObjectType == ObjectType.Audio )
			{
				dbAsset.SetIsCreateAUMap( abstractAsset.IsCreatedAUMap );
			}

			result.Code = AuthAppResultCode.Success;
			return result;
		}


		/// <summary>
		/// The four setters run in order and each can reject its value; the first rejection skips
		/// the rest and the method returns Error.
		/// </summary>
		protected AuthAppResult SetAssetIsrc( QuareTor.Objects.ISRC isrc, DbIsrc dbIsrc )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );
			bool isSet = false;

			isSet = dbIsrc.SetCopyrightHolder( isrc.CopyrightHolder );
			if(isSet == true){
				isSet = dbIsrc.SetCountryCode( isrc.CountryCode );
			}
			if(isSet == true){
				isSet = dbIsrc.SetRecodingNumber( isrc.RecordingNumber );
			}
			if(isSet == true){
				isSet = dbIsrc.SetRecodingYear( isrc.RecordingYear );
			}
			if(isSet == false){
				return result;
			}

			result.Code = AuthAppResultCode.Success;
			return result;
		}

		/// <summary>
		/// The object must be an AudioAsset. Its coding type selects both the record class and the
		/// filling helper. DTS-HD primary and the DTS-HD LBR secondary share DbAudioDtsHD, and the
		/// two Dolby Digital Plus types share DbAudioDDPlus, with the encode type passed to the
		/// constructor to tell them apart.
		/// </summary>
		protected AuthAppResult SetAudio( object obj )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			if( obj != null ){
				AudioAsset audioAsset = (AudioAsset)obj;
				DbAudio info = null;

				CodingType type = audioAsset.CodingType;
				// A coding type not listed here leaves info null and the result Error, so nothing
				// is saved.
				switch( type )
				{
				case CodingType.Audio_AC3:
					info = new DbAudioAc3();
					result = SetAudioAc3( (AudioAC3)obj, (DbAudioAc3)info );
					break;
				case CodingType.Audio_Wave:
					info = new DbAudioWave();
					result = SetAudioWave( (AudioWave)obj, (DbAudioWave)info );
					break;
				case CodingType.Audio_DTS:
					info = new DbAudioDts();
					result = SetAudioDts( (AudioDts)obj, (DbAudioDts)info );
					break;
				case CodingType.Audio_DTSHD:
					info = new DbAudioDtsHD(DbEncodeType.Audio_DTSHD);
					result = SetAudioDtsHD( (AudioDtsHD)obj, (DbAudioDtsHD)info );
					break;
				case CodingType.Audio_DolbyLossless:
					info = new DbAudioDDLossless();
					result = SetAudioDDLossless( (AudioDDLossless)obj, (DbAudioDDLossless)info );
					break;
				case CodingType.Audio_DolbyDigitalPlus_Primary:
					info = new DbAudioDDPlus(DbEncodeType.Audio_DolbyDigitalPlus_Primary);
					result = SetAudioDDPlus( (AudioDDP)obj, (DbAudioDDPlus)info );
					break;
				case CodingType.Audio_DTSHDLBR_Secondary:
					info = new DbAudioDtsHD(DbEncodeType.Audio_DTSHDLBR_Secondary);
					result = SetAudioDtsHD( (AudioDtsHD)obj, (DbAudioDtsHD)info );
					break;
				case CodingType.Audio_DolbyDigitalPlus_Secondary:
					info = new DbAudioDDPlus(DbEncodeType.Audio_DolbyDigitalPlus_Secondary);
					result = SetAudioDDPlus( (AudioDDP)obj, (DbAudioDDPlus)info );
					break;
				}

				// Only a fully filled record is flagged as updated and written; the storage call's
				// own result replaces the fill result as the return value.
				if(result.IsResultSuccess == true){
					info.SetIsUpdate(true);

					result = access.SetAudio(info);
				}
			}

			return result;
		}

		/// <summary>
		/// Fills the fields every audio format shares, in order: asset base, ISRC, language code,
		/// then plain values. Only the first three can fail, and each failure returns Error at
		/// once.
		/// </summary>
		protected AuthAppResult SetAudioBase( AudioAsset audio, DbAudio dbAudio )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );
			bool isSet = false;

			if( audio != null ){
				if(SetAssetBase( audio, dbAudio ).IsResultSuccess == false){
					return result;
				}

				// A fresh ISRC record is filled and attached only after all four ISRC setters
				// succeed.
				DbIsrc dbIsrc = new DbIsrc();
				if(SetAssetIsrc( audio.Isrc, dbIsrc ).IsResultSuccess == false){
					return result;
				}

				dbAudio.SetIsrc( dbIsrc );
				isSet = dbAudio.SetLanguageCode( audio.LanguageCode );
				if(isSet == false){
					return result;
				}
				dbAudio.SetBitRate( audio.BitRate );
				dbAudio.SetNumOfChannel( audio.NumberOfChannels );
				dbAudio.SetSamplingFrequency( audio.SamplingFrequency );
				dbAudio.SetDuration( audio.duration );
				dbAudio.SetEsFilePath( audio.EsFilePath );
				dbAudio.SetDataStartTime( audio.DataStartTime );

				// The frame rate is stored as the byte of its enum value only if it equals a
				// defined VideoFrameRate member; an undefined value leaves the record's frame rate
				// unset.
				foreach ( VideoFrameRate vValue in Enum.GetValues ( typeof ( VideoFrameRate ) ) ) {
					if(vValue == audio.FrameRate ){
						dbAudio.SetFrameRate( (byte)(int)vValue );
						break;
					}
				}
				result.Code = AuthAppResultCode.Success;
			}

			return result;
		}

		/// <summary>
		/// Calls SetAudioBase first, then copies the AC-3 header fields. SetAudioDDPlus and
		/// SetAudioDDLossless reuse this method for their common part.
		/// </summary>
		protected AuthAppResult SetAudioAc3( AudioAC3 ac3, DbAudioAc3 dbAc3Info )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			if( ac3 != null ){
				if(SetAudioBase( ac3, dbAc3Info ).IsResultSuccess == false){
					return result;
				}

				AC3InfoStruct info = ac3.AC3Info;

				dbAc3Info.SetAsvcflags(			info.AsvcFlag);						// 取りだしAC3専用
				dbAc3Info.SetBitRateCode(		info.BitRateCode);
				dbAc3Info.SetBsid(				info.Bsid);
				dbAc3Info.SetBsmod(				info.Bsmod);
				dbAc3Info.SetDsurmod(			info.DsurMod);
				dbAc3Info.SetFullSvc(			info.Full_svc);
				dbAc3Info.SetLangcod(			info.LangCod);
				dbAc3Info.SetLangcod2(			info.LangCod2);
				dbAc3Info.SetFrameSizeCode(		info.FrameSizeCode);						// 取りだしAC3専用
				dbAc3Info.SetMainid(			info.MainID);
				dbAc3Info.SetSampleRateCode(	info.SampleRateCode);
				dbAc3Info.SetText(				info.Text);
				dbAc3Info.SetTextCode(			info.TextCode);
				dbAc3Info.SetAcmod(				info.Acmod);
				dbAc3Info.SetLfeon(				info.LfeOn);
				dbAc3Info.SetNumchannels(		info.NumChannels);

				result.Code = AuthAppResultCode.Success;
			}

			return result;
		}

		/// <summary>
		/// Calls SetAudioBase first, then adds bits per sample and channel assignment.
		/// </summary>
		protected AuthAppResult SetAudioWave( AudioWave wave, DbAudioWave dbWaveInfo )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			if( wave != null ){
				if(SetAudioBase( wave, dbWaveInfo ).IsResultSuccess == false){
					return result;
				}

				dbWaveInfo.SetBitsPerSample( wave.BitsPerSample);
				dbWaveInfo.SetChannelAssignment( wave.ChannelAssignment );

				result.Code = AuthAppResultCode.Success;
			}
			return result;
		}

		/// <summary>
		/// Calls SetAudioBase first; the three header values are cast to Int16 to match the
		/// record's setters.
		/// </summary>
		protected AuthAppResult SetAudioDts( AudioDts dts, DbAudioDts dbDts )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			if( dts != null ){
				if(SetAudioBase( dts, dbDts ).IsResultSuccess == false){
					return result;
				}

				dbDts.SetNumberOfPCMSampleBlocks((Int16)dts.NumberOfPCMSampleBlocks);
				dbDts.SetChannelArrangement( (Int16)dts.ChannelArrangement );
				dbDts.SetLowFrequencyEffectsFlag( (Int16)dts.LowFrequencyEffectsFlag);
				dbDts.SetIsUsedCoreEXTAudio(dts.IsUsedCoreEXTAudio);
				dbDts.SetCoreEXTAudioType(dts.CoreEXTAudioType);
				dbDts.SetCoreEXTChannelArrangement(dts.CoreEXTChannelArrangement);
				dbDts.SetCoreEXTSamplingFrequency(dts.CoreEXTSamplingFrequency);

				result.Code = AuthAppResultCode.Success;
			}
			return result;
		}

		/// <summary>
		/// Builds on SetAudioDts, which also runs SetAudioBase. Only the first two
		/// ExtensionAssignment entries are stored, so the array needs at least two.
		/// </summary>
		protected AuthAppResult SetAudioDtsHD( AudioDtsHD dtsHD, DbAudioDtsHD dbDtsHD )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			if( dtsHD != null ){
				result =  SetAudioDts( dtsHD, dbDtsHD );
				if(result.IsResultSuccess == false){
					return result;
				}

				dbDtsHD.SetExSamplingFrequency( dtsHD.ExSamplingFrequency);
				dbDtsHD.SetExNumberOfChannels( (float)dtsHD.ExNumberOfChannels);
				dbDtsHD.SetExChannelArrangement( dtsHD.ExChannelArrangement);
				dbDtsHD.SetExtensionAssignment1( dtsHD.ExtensionAssignment[0] );
				dbDtsHD.SetExtensionAssignment2( dtsHD.ExtensionAssignment[1] );

				result.Code = AuthAppResultCode.Success;
			}
			return result;
		}

		/// <summary>
		/// Builds on SetAudioAc3 for the base and AC-3 fields, then adds the sub-stream frame size,
		/// acmod and channel map.
		/// </summary>
		protected AuthAppResult SetAudioDDPlus( AudioDDP ddPlus, DbAudioDDPlus dbDDPlus )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			if( ddPlus != null ){
				result =  SetAudioAc3( ddPlus, dbDDPlus );
				if(result.IsResultSuccess == false){
					return result;
				}

				dbDDPlus.SetSubFrameSize( ddPlus.SubFrameSize);
				dbDDPlus.SetSubAcmod( ddPlus.SubAcmod);
				dbDDPlus.SetSubChannelMap( ddPlus.SubChannelMap);

				result.Code = AuthAppResultCode.Success;
			}
			return result;
		}

		/// <summary>
		/// Builds on SetAudioAc3, then adds the sub-stream sampling, substream count and channel
		/// assignment codes.
		/// </summary>
		protected AuthAppResult SetAudioDDLossless( AudioDDLossless DDLossless, DbAudioDDLossless dbDDLossless )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			if( DDLossless != null ){
				result = SetAudioAc3( DDLossless, dbDDLossless );
				if(result.IsResultSuccess == false){
					return result;
				}

				dbDDLossless.SetSubSamplingFrequencyCode(DDLossless.SubSamplingFrequencyCode);
				dbDDLossless.SetSubNumberOfSubStream(DDLossless.SubNumberOfSubstreams);
				dbDDLossless.SetSubChannelAssignmentCode(DDLossless.SubChannelAssignmentCode);
				
				// A null path list is skipped; otherwise each path is appended in list order.
				if(DDLossless.SubMLPFilePath != null ){
					foreach(string data in DDLossless.SubMLPFilePath){
						dbDDLossless.AddSubMLPFilePath(data);
					}
				}

				result.Code = AuthAppResultCode.Success;
			}
			return result;
		}

		/// <summary>
		/// The runtime class, tested with is, selects the record class and helper. An object
		/// matching none of the three leaves info null and the result Error, so nothing is saved.
		/// </summary>
		protected AuthAppResult SetVideo( object obj )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			if(obj != null){
				DbVideo info = null;

				if(obj is VideoMPEG2){
					info = new DbMpeg2();
					result = SetMpeg2Info((VideoMPEG2)obj, (DbMpeg2)info);
				}
				else if(obj is VideoMPEG4AVC){
					info = new DbMpeg4Avc();
					result = SetMpeg4AvcInfo((VideoMPEG4AVC)obj, (DbMpeg4Avc)info);
				}
				else if(obj is VideoVC1){
					info = new DbVC1();
					result = SetVC1Info((VideoVC1)obj, (DbVC1)info);
				}

				if(result.IsResultSuccess == true){
					VideoAsset videoAsset = (VideoAsset)obj;
					info.SetIsUpdate(true);

					// As in SetAudio, the record is flagged updated and the storage result becomes
					// the return value.
					result = access.SetVideo(info);
				}
			}
			return result;
		}
    }
}
