/*
 * Turns every clip in m_listClip into one flat ArrayList of MuxDBStreamsInPs entries, one per
 * elementary stream, each tagged with the clip's BDID. Each entry carries a StreamsInPs with PID,
 * coding type and codec-specific attributes. Within a clip, entries are appended in a fixed order:
 * primary video (main-path clips only), then primary audio, PG, IG, TextST, secondary audio and
 * secondary video, each group in index order. Asset coding types are mapped through
 * ConvertStreamCodingType, and the private helpers below derive AC3, DTS, LPCM and MLP codes from
 * the asset. A missing clip or an asset of the wrong kind throws InvalidDataException, so no
 * partial list is returned.
 */
using System.Collections;
using System.Windows.Forms;

using QuareTor.Library.BD;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Common;
using QuareTor.Common.Exceptions;
using QuareTor.Xml.MuxMaker;
using QuareTor.Library.CPS;
using QuareTor.External.SimulatorDataEngine;

using ClipInfo = QuareTor.Objects.BD.ClipInfo;
namespace QuareTor.External.MuxControl
{
	public partial class MuxDBLib
	{
		/// <summary>
		/// Creates StreamsInPs data from DB MPLS
		/// </summary>
		/// <returns></returns>
		public ArrayList GetMUXIF_StreamsInPs()
		{	
			// Single accumulator shared by all the per-clip loops below; its order follows the
			// clip order first, then the stream-group order within each clip.
			ArrayList retList = new ArrayList();
			
			// Clips are read by position through GetByIndex, so they are visited in the list's own
			// ordering; an empty list yields an empty ArrayList.
			for (int nIndex = 0; nIndex < m_listClip.Count; nIndex++)
			{	ClipInfo xClip = (ClipInfo)m_listClip.GetByIndex(nIndex);		
				// A null slot stops the whole build, and entries already added for earlier clips
				// are discarded along with the exception.
				if (xClip == null)
				{	throw new InvalidDataException(
						QuareTor.Resource.MessageResourceAccessor.GetMessage("ClipInfoIsNotFound"));
				}				

				// Check whether main path clip
				bool bIsMainPathClip = IsMainPathClip(xClip);
				
				// create StreamsInPs for Video
				if (bIsMainPathClip)
				{	StreamsInPs streamsInPs_Video;
					ClipStreamInfo csiForVideo;
					ushort ushVideoPID;
					StreamCodingType scVideo;
					VideoAsset	videoAsset;
					string	strErrorMessage;

					// Only main-path clips get a primary-video entry; sub-path clips go straight
					// to their audio and graphics streams.
					streamsInPs_Video = new StreamsInPs();
					csiForVideo = xClip.VideoStream;
					// A main-path clip must carry a video stream; its absence is fatal rather than
					// skipped.
					if (csiForVideo == null)
					{	string	strError = string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("VideoStreamIsNotFound"));
						throw new InvalidDataException(strError);
					}
					// Index 0 is used because the clip exposes a single primary video stream here;
					// the PID comes from the clip, not from the asset.
					ushVideoPID = xClip.GetStreamPID( ClipStreamType.Video, 0 );
					// This default is always overwritten by ConvertStreamCodingType once the asset
					// check passes; it only gives the variable a definite value.
					scVideo = StreamCodingType.MPEG2Video;	// default value
					videoAsset = csiForVideo.StreamAsset as VideoAsset;
					if (videoAsset == null)
					{
						strErrorMessage = string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("VideoAssetIsNotFound_ID")
							, csiForVideo.StreamAssetID);
						throw new InvalidDataException(strErrorMessage);
					}
					// The switch handles only MPEG-2, MPEG-4 AVC and VC-1. For any other converted
					// type no codec block is attached, yet the PID and coding type are still set
					// and the entry is still added.
					scVideo = ConvertStreamCodingType(videoAsset.CodingType, videoAsset);
					VideoStreamBase stream = null;
					switch (scVideo)
					{
						case StreamCodingType.MPEG2Video:
							// The as-cast hands the helper null when the asset's runtime type does
							// not match the converted coding type. The helper's result is then
							// cast to the concrete stream class that the setter expects.
							stream = SetMPEG2StreamCodingInfo(videoAsset as VideoMPEG2);
							streamsInPs_Video.SetMpeg2VideoStream(stream as Mpeg2VideoStreamCL);
							break;
						case StreamCodingType.MPEG4AVCVideo:
							stream = SetMPEG4AVCStreamCodingInfo(videoAsset as VideoMPEG4AVC);
							streamsInPs_Video.SetMpeg4VideoStream(stream as Mpeg4VideoStreamCL);
							break;
						case StreamCodingType.VC1Video:
							stream = SetVC1StreamCodingInfo(videoAsset as VideoVC1);
							streamsInPs_Video.SetVC1VideoStream(stream as VC1VideoStreamCL);
							break;
					}
					streamsInPs_Video.SetStreamPid(ushVideoPID);
					// The enum is stored as a byte, so its numeric value is what the StreamsInPs
					// receives.
					streamsInPs_Video.SetStreamCodingType((byte)scVideo);

					// Add Video StreamsInPs to ArrayList
					MuxDBStreamsInPs streamsInPs_Video_Base = new MuxDBStreamsInPs(xClip.BDID);
					// Wrapping the stream in MuxDBStreamsInPs ties it to its clip through BDID,
					// because the flat list mixes streams from every clip.
					streamsInPs_Video_Base.StreamsInPs = streamsInPs_Video;
					retList.Add(streamsInPs_Video_Base);
				}

				// create StreamsInPs for Primary Audio
				int nPAudioTotalCount = xClip.PrimaryAudioStreamNum;
				// The loop index is passed to both GetClipStreamInfo and GetStreamPID, so the info
				// and the PID refer to the same stream; a count of zero adds nothing.
				for (int nAudioCount = 0; nAudioCount < nPAudioTotalCount; nAudioCount++)
				{			
					// create AudioStreamCL
					StreamsInPs streamsInPs_PrimaryAudio = new StreamsInPs();
					ClipStreamInfo csiForPrimaryAudio = xClip.GetClipStreamInfo(ClipStreamType.PrimaryAudio,  nAudioCount);
					ushort ushPrimaryAudioPID = xClip.GetStreamPID( ClipStreamType.PrimaryAudio, nAudioCount );
					StreamCodingType scPrimaryAudio = StreamCodingType.LPCMAudio;	// default value
					// The asset must be an AudioAsset, and the coding type is read from the asset
					// rather than from the clip.
					AudioAsset audioAsset = csiForPrimaryAudio.StreamAsset as AudioAsset;
					
					if (audioAsset == null)
					{
						string strErrorMessage = string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("AudioIsNotFound_ID")
							, csiForPrimaryAudio.StreamAssetID);
						throw new InvalidDataException(strErrorMessage);
					}
					// Converted once, then reused both as the switch key and as the byte written
					// by SetStreamCodingType.
					scPrimaryAudio = ConvertStreamCodingType(audioAsset.CodingType, audioAsset);

					AudioStreamCL audioStream = new AudioStreamCL();
					
					// set language code
					string strDefaultLanguageCode = DEFAULT_LANGCODE;
					// Only a non-null code of exactly three characters is kept. For example, "jpn"
					// is used as is, while a null or two-letter code falls back to
					// DEFAULT_LANGCODE.
					if (audioAsset.LanguageCode != null && audioAsset.LanguageCode.Length == 3)
						strDefaultLanguageCode = audioAsset.LanguageCode;
					audioStream.SetAudioLanguageCode(strDefaultLanguageCode);
					
					// set isrc
					Isrc muxIsrc = this.AssetISRCToMux(audioAsset.Isrc);
					// AssetISRCToMux converts the asset's ISRC into the mux-side Isrc type before
					// it is attached.
					audioStream.SetIsrc(muxIsrc);

					switch (scPrimaryAudio)
					{
						// Each codec branch sets the presentation type and sampling frequency
						// through ESGroupInfo before filling its codec block. A coding type that
						// matches no case keeps only the language and ISRC.
						case StreamCodingType.LPCMAudio:
							// set audio_presentation_type
							byte bytePreType = ESGroupInfo.GetAudioPresentationType(audioAsset);
							audioStream.SetAudioPresentationType(bytePreType);
							
							// set sampling_frequency
							byte bytSamplingFreq = ESGroupInfo.ConvertSamplingFrequency(audioAsset);
							audioStream.SetSamplingFrequency(bytSamplingFreq);
							
							// set LPCM audio data
							LpcmAudio stream_LPCM = new LpcmAudio();

							// set audio_data_payload_size
							byte byBitsPerSampleCode = GetLPCMBitsPerSampleCode(((AudioWave)audioAsset).BitsPerSample);
							// The payload size is computed from the channel assignment, the
							// bits-per-sample code (not the raw bit depth) and the sampling
							// frequency, so the code must be derived first. Each (AudioWave) cast
							// throws InvalidCastException if the asset is not an AudioWave.
							ushort uBasePayloadSize = GetLPCMPayloadSize(((AudioWave)audioAsset).ChannelAssignment
								, byBitsPerSampleCode
								, audioAsset.SamplingFrequency);
							stream_LPCM.SetAudioDataPayloadSize(uBasePayloadSize);
							
							// The same channel assignment that fed the payload size is stored
							// here, so the two values agree.
							stream_LPCM.SetChannelAssignment(((AudioWave)audioAsset).ChannelAssignment);
							// The stored value is the code from GetLPCMBitsPerSampleCode, for
							// example 1 for 16-bit, not the bit count itself.
							stream_LPCM.SetBitsPerSample(byBitsPerSampleCode);
							audioStream.SetLpcmAudio(stream_LPCM);
							break;
						// Plain AC3, Dolby Digital Plus and Dolby Lossless share one Ac3Audio
						// block; only the lossless type adds the MLP sampling rate below.
						case StreamCodingType.DolbyAC3Audio:
						case StreamCodingType.DolbyDigitalPlusAudio:
						case StreamCodingType.DolbyLosslessAudio:
							// set audio_presentation_type
							bytePreType = ESGroupInfo.GetAudioPresentationType(audioAsset);
							audioStream.SetAudioPresentationType(bytePreType);

							// set sampling_frequency
							bytSamplingFreq = ESGroupInfo.ConvertSamplingFrequency(audioAsset);
							audioStream.SetSamplingFrequency(bytSamplingFreq);

							Ac3Audio stream_AC3 = new Ac3Audio();
							
							// set AC3 stream type
							Ac3Audio.Ac3StreamType ac3StreamType = GetAC3StreamType(audioAsset);
							
							stream_AC3.SetAc3StreamType(ac3StreamType);
							// These fields are copied from the AudioAC3 header info. Each cast
							// requires the asset to be an AudioAC3 or a subclass, otherwise it
							// throws InvalidCastException.
							stream_AC3.SetSampleRateCode(((AudioAC3)audioAsset).AC3Info.SampleRateCode);
							stream_AC3.SetBsid(((AudioAC3)audioAsset).AC3Info.Bsid);
							stream_AC3.SetBitRateCode(((AudioAC3)audioAsset).AC3Info.BitRateCode);
							stream_AC3.SetDsurmod(((AudioAC3)audioAsset).AC3Info.DsurMod);
							stream_AC3.SetBsmod(((AudioAC3)audioAsset).AC3Info.Bsmod);

							byte ac3ChannelCount = ((AudioAC3)audioAsset).AC3Info.NumChannels;					
							stream_AC3.SetNumChannels(ac3ChannelCount);

							// The value passed is true when Full_svc is 0 and false otherwise, so
							// the field is inverted into a boolean rather than copied.
							stream_AC3.SetFullSvc(((AudioAC3)audioAsset).AC3Info.Full_svc == 0);
							stream_AC3.SetLangcod(((AudioAC3)audioAsset).AC3Info.LangCod);
							stream_AC3.SetLangcod2(((AudioAC3)audioAsset).AC3Info.LangCod2);
							stream_AC3.SetMainid(((AudioAC3)audioAsset).AC3Info.MainID);
							stream_AC3.SetAsvcflags(((AudioAC3)audioAsset).AC3Info.AsvcFlag);
							stream_AC3.SetTextCode(((AudioAC3)audioAsset).AC3Info.TextCode);
							stream_AC3.SetText(((AudioAC3)audioAsset).AC3Info.Text);
							
							// The MLP sampling rate is set only for the lossless coding type; for
							// AC3 and Dolby Digital Plus this code never calls SetMlpSamplingRate.
							if (scPrimaryAudio == StreamCodingType.DolbyLosslessAudio)
							{
								// The as-cast yields null when the asset is not an
								// AudioDDLossless, which then fails inside
								// ConvertToMlpSamplingRateCode when it reads the frequency code.
								AudioDDLossless losslessAudio = audioAsset as AudioDDLossless;
								stream_AC3.SetMlpSamplingRate(ConvertToMlpSamplingRateCode(losslessAudio));
							}
							audioStream.SetAc3Audio(stream_AC3);
							break;
						// Core DTS and both DTS-HD branches build the same kind of DtsAudio block;
						// they differ only in the stream type that GetDTSStreamType returns.
						case StreamCodingType.DTSAudio:
							// set audio_presentation_type
							bytePreType = ESGroupInfo.GetAudioPresentationType(audioAsset);
							audioStream.SetAudioPresentationType(bytePreType);

							// set sampling_frequency
							bytSamplingFreq = ESGroupInfo.ConvertSamplingFrequency(audioAsset);
							audioStream.SetSamplingFrequency(bytSamplingFreq);

							// set DTS audio data
							DtsAudio stream_DTS = new DtsAudio();
							DtsAudio.DtsStreamType dtsStreamType = GetDTSStreamType(audioAsset);
							stream_DTS.SetDtsStreamType(dtsStreamType);
							
							audioStream.SetDtsAudio(stream_DTS);
							break;
						
						// Both DTS-HD coding types share this branch; GetDTSStreamType then picks
						// the lossless or lossy type from the asset's first extension assignment.
						case StreamCodingType.DTSHDAudioExceptXLL:
						case StreamCodingType.DTSHDAudioXLL:
							// set audio_presentation_type
							bytePreType = ESGroupInfo.GetAudioPresentationType(audioAsset);
							audioStream.SetAudioPresentationType(bytePreType);

							// set sampling_frequency
							bytSamplingFreq = ESGroupInfo.ConvertSamplingFrequency(audioAsset);
							audioStream.SetSamplingFrequency(bytSamplingFreq);

							// set DTS audio data
							DtsAudio streamDtsHD_Extension = new DtsAudio();
							DtsAudio.DtsStreamType dtsExStreamType = GetDTSStreamType(audioAsset);
							streamDtsHD_Extension.SetDtsStreamType(dtsExStreamType);
							
							audioStream.SetDtsAudio(streamDtsHD_Extension);

							break;
					}
					// Set after the switch, so every primary audio entry carries its
					// AudioStreamCL, PID and coding type even when no case matched.
					streamsInPs_PrimaryAudio.SetAudioStream(audioStream);	
					streamsInPs_PrimaryAudio.SetStreamPid(ushPrimaryAudioPID);
					streamsInPs_PrimaryAudio.SetStreamCodingType((byte)scPrimaryAudio);

					// Set Audio StreamsInPs
					MuxDBStreamsInPs streamsInPs_Audio_Base= new MuxDBStreamsInPs(xClip.BDID);
					streamsInPs_Audio_Base.StreamsInPs = streamsInPs_PrimaryAudio;
					retList.Add(streamsInPs_Audio_Base);
				}
				
				// create StreamsInPs for PG
				int nPgTotalCount = xClip.PGStreamNum;
				// PG entries have no codec block: only language, ISRC, PID and the converted
				// coding type are set.
				for (int nPGStreamCount = 0; nPGStreamCount < nPgTotalCount; nPGStreamCount++)
				{
					// create PGStreamCL
					StreamsInPs streamsInPs_PG = new StreamsInPs();
					
					ClipStreamInfo csiForPG = xClip.GetClipStreamInfo(ClipStreamType.PG, nPGStreamCount);
					ushort ushPGPID = xClip.GetStreamPID( ClipStreamType.PG, nPGStreamCount );				

					StreamCodingType scPG = StreamCodingType.PresentionGraphics;	// default value

					PGAsset pgAsset = csiForPG.StreamAsset as PGAsset;
					if (pgAsset == null)
					{
						string strErrorMessage = string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("PGAssetIsNotFound_ID")
							, csiForPG.StreamAssetID);
						throw new InvalidDataException(strErrorMessage);							
					}

					// The PresentionGraphics default is always replaced here once the asset check
					// has passed.
					scPG = ConvertStreamCodingType(pgAsset.CodingType, pgAsset);
					
					PgStream pgStream = new PgStream();
					// set language code
					string strDefaultLanguageCode = DEFAULT_LANGCODE;
					if (pgAsset.LanguageCode != null && pgAsset.LanguageCode.Length == 3)
						strDefaultLanguageCode = pgAsset.LanguageCode;
					pgStream.SetPgLanguageCode(strDefaultLanguageCode);

					// set isrc
					Isrc muxIsrc = this.AssetISRCToMux(pgAsset.Isrc);
					pgStream.SetIsrc(muxIsrc);

					streamsInPs_PG.SetPgStream(pgStream);
					streamsInPs_PG.SetStreamPid(ushPGPID);
					streamsInPs_PG.SetStreamCodingType((byte)scPG);

					// Add PG StreamsInPs
					MuxDBStreamsInPs streamsInPs_PG_Base= new MuxDBStreamsInPs(xClip.BDID);
					streamsInPs_PG_Base.StreamsInPs = streamsInPs_PG;
					retList.Add(streamsInPs_PG_Base);
				}
				
				// create StreamsInPs for IG
				int nIgTotalCount = xClip.IGStreamNum;
				// IG entries mirror PG, but the coding type written is always InteractiveGraphics,
				// because the asset's CodingType is never converted for IG.
				for (int nIGStreamCount = 0; nIGStreamCount < nIgTotalCount; nIGStreamCount++)
				{
					// create IGStreamCL
					StreamsInPs streamsInPs_IG = new StreamsInPs();
						
					ClipStreamInfo csiForIG = xClip.GetClipStreamInfo(ClipStreamType.IG, nIGStreamCount);
					ushort ushIGPID = xClip.GetStreamPID( ClipStreamType.IG, nIGStreamCount );			

					StreamCodingType scIG = StreamCodingType.InteractiveGraphics;	// default value

					IGAsset igAsset = csiForIG.StreamAsset as IGAsset;
					if (igAsset == null)
					{
						string strErrorMessage = string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("IGAssetIsNotFound_ID")
							, csiForIG.StreamAssetID);
						throw new InvalidDataException(strErrorMessage);							
					}

					IgStreamCL igStream = new IgStreamCL();
					
					// set language code
					string strDefaultLanguageCode = DEFAULT_LANGCODE;
					if (igAsset.LanguageCode != null && igAsset.LanguageCode.Length == 3)
						strDefaultLanguageCode = igAsset.LanguageCode;
					igStream.SetIgLanguageCode(strDefaultLanguageCode);

					// set isrc
					Isrc muxIsrc = this.AssetISRCToMux(igAsset.Isrc);
					igStream.SetIsrc(muxIsrc);

					streamsInPs_IG.SetIgStream(igStream);
					streamsInPs_IG.SetStreamPid(ushIGPID);
					streamsInPs_IG.SetStreamCodingType((byte)scIG);

					// Add IG StreamsInPs
					MuxDBStreamsInPs streamsInPs_IG_Base= new MuxDBStreamsInPs(xClip.BDID);
					streamsInPs_IG_Base.StreamsInPs = streamsInPs_IG;
					retList.Add(streamsInPs_IG_Base);
				}
				
				// create StreamsInPs for TextST
				int nTextStTotalCount = xClip.TextSTStreamNum;
				for (int nTextStStreamCount = 0; nTextStStreamCount < nTextStTotalCount; nTextStStreamCount++)
				{
					// create TextStStreamCL
					StreamsInPs streamsInPs_TextSt = new StreamsInPs();
					
					ClipStreamInfo csiForTextSt = xClip.GetClipStreamInfo(ClipStreamType.TextST, nTextStStreamCount);
					ushort ushTextStPID = xClip.GetStreamPID( ClipStreamType.TextST, nTextStStreamCount );				

					StreamCodingType scTextSt = StreamCodingType.TextSubtitle;	// default value

					TextSTAsset textStAsset = csiForTextSt.StreamAsset as TextSTAsset;
					if (textStAsset == null)
					{
						string strErrorMessage = string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("TextSTAssetIsNotFound_ID")
							, csiForTextSt.StreamAssetID);
						throw new InvalidDataException(strErrorMessage);							
					}

					scTextSt = ConvertStreamCodingType(textStAsset.CodingType, textStAsset);

					// Besides language and ISRC, TextST also records the asset's character code,
					// narrowed to a byte by the cast.
					TextStStream textStStream = new TextStStream();
						
					// set language code
					string strDefaultLanguageCode = DEFAULT_LANGCODE;
					if (textStAsset.LanguageCode != null && textStAsset.LanguageCode.Length == 3)
						strDefaultLanguageCode = textStAsset.LanguageCode;
					textStStream.SetTextStLanguageCode(strDefaultLanguageCode);

					// set isrc
					Isrc muxIsrc = this.AssetISRCToMux(textStAsset.Isrc);
					textStStream.SetIsrc(muxIsrc);

					// set character code
					textStStream.SetCharacterCode((byte)textStAsset.CharactorCode);

					streamsInPs_TextSt.SetTextStStream(textStStream);
					streamsInPs_TextSt.SetStreamPid(ushTextStPID);
					streamsInPs_TextSt.SetStreamCodingType((byte)scTextSt);

					// Add TextST StreamsInPs
					MuxDBStreamsInPs streamsInPs_TextSt_Base= new MuxDBStreamsInPs(xClip.BDID);
					streamsInPs_TextSt_Base.StreamsInPs = streamsInPs_TextSt;
					retList.Add(streamsInPs_TextSt_Base);
				}
				
				// create StreamsInPs for Secondary Audio
				int nSAudioTotalCount = xClip.SecondaryAudioStreamNum;
				// Secondary audio follows the primary-audio pattern but handles only the two
				// secondary coding types. Any other converted type leaves the AudioStreamCL
				// without a presentation type, sampling frequency or codec block.
				for (int nSAudioCount = 0; nSAudioCount < nSAudioTotalCount; nSAudioCount++)
				{			
					// create AudioStreamCL
					StreamsInPs streamsInPs_SecondaryAudio = new StreamsInPs();

					ClipStreamInfo csiForSecondaryAudio = xClip.GetClipStreamInfo(ClipStreamType.SecondaryAudio, nSAudioCount);
					ushort ushSecondaryAudioPID = xClip.GetStreamPID( ClipStreamType.SecondaryAudio, nSAudioCount );			
						
					// The DTSAudio default is always overwritten by ConvertStreamCodingType once
					// the asset is confirmed to be an AudioAsset.
					StreamCodingType scSecondaryAudio = StreamCodingType.DTSAudio;	// default value

					AudioAsset audioAsset = csiForSecondaryAudio.StreamAsset as AudioAsset;
					if (audioAsset == null)
					{
						string strErrorMessage = string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("AudioIsNotFound_ID")
							, csiForSecondaryAudio.StreamAssetID);
						throw new InvalidDataException(strErrorMessage);
					}

					scSecondaryAudio = ConvertStreamCodingType(audioAsset.CodingType, audioAsset);

					AudioStreamCL audioStream = new AudioStreamCL();						

					// set language code
					string strDefaultLanguageCode = DEFAULT_LANGCODE;
					if (audioAsset.LanguageCode != null && audioAsset.LanguageCode.Length == 3)
						strDefaultLanguageCode = audioAsset.LanguageCode;
					audioStream.SetAudioLanguageCode(strDefaultLanguageCode);
					
					// set isrc
					Isrc muxIsrc = this.AssetISRCToMux(audioAsset.Isrc);
					audioStream.SetIsrc(muxIsrc);

					switch (scSecondaryAudio)
					{
						// Header fields are copied as for primary AC3. Channel count, main ID,
						// associated-service flags and text are instead fixed to zero, false or an
						// empty string rather than read from the asset.
						case StreamCodingType.DolbyDigitalPlusAudioForSecondary:
							// set audio_presentation_type
							byte bytePreType = ESGroupInfo.GetAudioPresentationType(audioAsset);
							audioStream.SetAudioPresentationType(bytePreType);

							// set sampling_frequency
							byte bytSamplingFreq = ESGroupInfo.ConvertSamplingFrequency(audioAsset);
							audioStream.SetSamplingFrequency(bytSamplingFreq);

							Ac3Audio stream_AC3 = new Ac3Audio();
							
							// set AC3 stream type
							Ac3Audio.Ac3StreamType ac3StreamType = GetAC3StreamType(audioAsset);

							stream_AC3.SetAc3StreamType(ac3StreamType);
							stream_AC3.SetSampleRateCode(((AudioAC3)audioAsset).AC3Info.SampleRateCode);
							stream_AC3.SetBsid(((AudioAC3)audioAsset).AC3Info.Bsid);
							stream_AC3.SetBitRateCode(((AudioAC3)audioAsset).AC3Info.BitRateCode);
							stream_AC3.SetDsurmod(((AudioAC3)audioAsset).AC3Info.DsurMod);
							stream_AC3.SetBsmod(((AudioAC3)audioAsset).AC3Info.Bsmod);
							stream_AC3.SetFullSvc(((AudioAC3)audioAsset).AC3Info.Full_svc == 0);
							stream_AC3.SetLangcod(((AudioAC3)audioAsset).AC3Info.LangCod);
							stream_AC3.SetLangcod2(((AudioAC3)audioAsset).AC3Info.LangCod2);						

							stream_AC3.SetNumChannels(0);
							stream_AC3.SetMainid(0);
							stream_AC3.SetAsvcflags(0);
							stream_AC3.SetTextCode(false);
							stream_AC3.SetText("");
							audioStream.SetAc3Audio(stream_AC3);
							break;
						case StreamCodingType.DTSHDAudioForSecondary:
							// set audio_presentation_type
							bytePreType = ESGroupInfo.GetAudioPresentationType(audioAsset);
							audioStream.SetAudioPresentationType(bytePreType);

							// set sampling_frequency
							bytSamplingFreq = ESGroupInfo.ConvertSamplingFrequency(audioAsset);
							audioStream.SetSamplingFrequency(bytSamplingFreq);

							// set DTS audio data
							DtsAudio stream_DTS = new DtsAudio();
							// For this coding type, GetDTSStreamType picks the HI or LO secondary
							// variant from the extension channel count.
							DtsAudio.DtsStreamType dtsStreamType = GetDTSStreamType(audioAsset);
							stream_DTS.SetDtsStreamType(dtsStreamType);
							
							audioStream.SetDtsAudio(stream_DTS);
							break;
					}
					streamsInPs_SecondaryAudio.SetAudioStream(audioStream);	
					streamsInPs_SecondaryAudio.SetStreamPid(ushSecondaryAudioPID);		
					streamsInPs_SecondaryAudio.SetStreamCodingType((byte)scSecondaryAudio);

					// Set Audio StreamsInPs
					MuxDBStreamsInPs streamsInPs_Audio_Base= new MuxDBStreamsInPs(xClip.BDID);					
					streamsInPs_Audio_Base.StreamsInPs = streamsInPs_SecondaryAudio;
					retList.Add(streamsInPs_Audio_Base);
				}
				
				// create StreamsInPs for Secondary Video
				int nSVideoTotalCount = xClip.SecondaryVideoStreamNum;
				// Secondary video entries are built like primary video but for any clip type, and
				// a missing ClipStreamInfo for any index is fatal.
				for (int nSVideoCount = 0; nSVideoCount < nSVideoTotalCount; nSVideoCount++)
				{
					// create VideoStreamCL
					StreamsInPs streamsInPs_SecondaryVideo = new StreamsInPs();
					ClipStreamInfo csiForSecondaryVideo = xClip.GetClipStreamInfo(ClipStreamType.SecondaryVideo, nSVideoCount);
					if (csiForSecondaryVideo == null)
					{
						string strError = string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("SecondaryVideoStreamIsNotFound"));
						throw new InvalidDataException(strError);
					}
					// The PID is looked up from the ClipStreamInfo itself rather than by stream
					// type and index.
					ushort ushSVideoPID = xClip.GetStreamPID(csiForSecondaryVideo);
					StreamCodingType scSVideo = StreamCodingType.MPEG2Video;	// default value
					VideoAsset	videoAsset = csiForSecondaryVideo.StreamAsset as VideoAsset;
					if (videoAsset == null)
					{
						string strErrorMessage = string.Format(QuareTor.Resource.MessageResourceAccessor.GetMessage("SecondaryVideoAssetIsNotFound")
							, csiForSecondaryVideo.StreamAssetID);
						throw new InvalidDataException(strErrorMessage);
					}
					// As with primary video, the MPEG2Video default is always replaced, and
					// unmatched types still produce an entry without a codec block.
					scSVideo = ConvertStreamCodingType(videoAsset.CodingType, videoAsset);
					VideoStreamBase stream = null;
					switch(scSVideo)
					{
						case StreamCodingType.MPEG2Video:
							stream = SetMPEG2StreamCodingInfo(videoAsset as VideoMPEG2);
							streamsInPs_SecondaryVideo.SetMpeg2VideoStream(stream as Mpeg2VideoStreamCL);
							break;
						case StreamCodingType.MPEG4AVCVideo:
							stream = SetMPEG4AVCStreamCodingInfo(videoAsset as VideoMPEG4AVC);
							streamsInPs_SecondaryVideo.SetMpeg4VideoStream(stream as Mpeg4VideoStreamCL);
							break;
						case StreamCodingType.VC1Video:
							stream = SetVC1StreamCodingInfo(videoAsset as VideoVC1);
							streamsInPs_SecondaryVideo.SetVC1VideoStream(stream as VC1VideoStreamCL);
							break;
					}
					streamsInPs_SecondaryVideo.SetStreamPid(ushSVideoPID);
					streamsInPs_SecondaryVideo.SetStreamCodingType((byte)scSVideo);

					// Add Video StreamsInPs to ArrayList
					MuxDBStreamsInPs streamsInPs_SVideo_Base = new MuxDBStreamsInPs(xClip.BDID);
					streamsInPs_SVideo_Base.StreamsInPs = streamsInPs_SecondaryVideo;
					retList.Add(streamsInPs_SVideo_Base);
				}

			}

			// Returns the flat list in the order it was built above.
			return retList;
		}

		
		
		/// <summary>
		/// Maps the asset's own CodingType to an AC3 stream type, defaulting to DD_PRI for any type
		/// not listed. Dolby Lossless depends on the channel count: a 6-channel asset gives
		/// DLL_PRI, while a 2-channel one gives DD_PRI because the test is strictly greater than 2.
		/// </summary>
		private Ac3Audio.Ac3StreamType GetAC3StreamType(AudioAsset audioAsset)
		{
			Ac3Audio.Ac3StreamType ac3Type = Ac3Audio.Ac3StreamType.DD_PRI;
			switch(audioAsset.CodingType)
			{
				case CodingType.Audio_AC3:
					ac3Type = Ac3Audio.Ac3StreamType.DD_PRI;
					break;
				case CodingType.Audio_DolbyDigitalPlus_Primary:
					ac3Type = Ac3Audio.Ac3StreamType.DDP_PRI;
					break;
				case CodingType.Audio_DolbyLossless:
					if(audioAsset.NumberOfChannels > 2)
					{
						ac3Type = Ac3Audio.Ac3StreamType.DLL_PRI;
					}
					else
					{
						ac3Type = Ac3Audio.Ac3StreamType.DD_PRI;
					}
					break;
				case CodingType.Audio_DolbyDigitalPlus_Secondary:
					ac3Type = Ac3Audio.Ac3StreamType.DDP_2ND_LO;
					break;
			}
			
			return ac3Type;
		}

		/// <summary>
		/// Unlike GetAC3StreamType, this re-derives the StreamCodingType through
		/// ConvertStreamCodingType and switches on that result; unlisted types fall back to
		/// DTS_PRI.
		/// </summary>
		private DtsAudio.DtsStreamType GetDTSStreamType(AudioAsset audio)
		{
			DtsAudio.DtsStreamType dtsType = DtsAudio.DtsStreamType.DTS_PRI;
			StreamCodingType coding =  ConvertStreamCodingType(audio.CodingType, audio);
			switch(coding)
			{
				case StreamCodingType.DTSAudio:
					dtsType = DtsAudio.DtsStreamType.DTS_PRI;
					break;
				case StreamCodingType.DTSHDAudioExceptXLL:
				case StreamCodingType.DTSHDAudioXLL:
					AudioDtsHD headExAudio = audio as AudioDtsHD;
					// Only the first entry of ExtensionAssignment is checked. A value of 5 selects
					// the XLL type and any other value the lossy type, whichever of the two DTS-HD
					// coding types was converted.
					if(headExAudio.ExtensionAssignment[0] == 5)
					{
						dtsType = DtsAudio.DtsStreamType.DTS_HD_XLL_PRI;
					}
					else
					{
						dtsType = DtsAudio.DtsStreamType.DTS_HD_LOSSY_PRI;
					}
					break;
				case StreamCodingType.DTSHDAudioForSecondary:
					AudioDtsHD subAudio = audio as AudioDtsHD;
					// More than two extension channels means HI: 6 gives DTS_HD_2ND_HI, while 2 or
					// fewer gives DTS_HD_2ND_LO.
					if(subAudio.ExNumberOfChannels > 2)
					{
						dtsType = DtsAudio.DtsStreamType.DTS_HD_2ND_HI;
					}
					else
					{
						dtsType = DtsAudio.DtsStreamType.DTS_HD_2ND_LO;
					}
					break;
			}

			return dtsType;
		}

		/// <summary>
		/// True for a clip played on the main path (a movie, time-based slideshow or browsable
		/// slideshow clip); clips of the other application types are played by sub paths only.
		/// </summary>
		private bool IsMainPathClip(ClipInfo clip)
		{
			// Only these three application types count as main path; every other ApplicationType
			// value returns false.
			if (clip.ApplicationType == ClipInfo.ApplicationTypes.MovieApplication ||
				clip.ApplicationType == ClipInfo.ApplicationTypes.TimebaseSlideshow ||
				clip.ApplicationType == ClipInfo.ApplicationTypes.BrowsableSlideshow)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Maps a bit depth to its LPCM code: 16 gives 1, 20 gives 2 and 24 gives 3. Any other
		/// depth, such as 32, yields 0 because the switch has no default.
		/// </summary>
		private byte GetLPCMBitsPerSampleCode(ushort bitsPerSample)
		{
			byte bitsPerSampleCode = 0;
			switch(bitsPerSample)
			{
				case 16:
					bitsPerSampleCode = 0x1;
					break;
				case 20:
					bitsPerSampleCode = 0x2;
					break;
				case 24:
					bitsPerSampleCode = 0x3;
					break;
			}

			return bitsPerSampleCode;
		}

		/// <summary>
		/// Starts at MLP_NOT_USED, which is returned when the sub-sampling code is 3 or more, or
		/// when the looked-up frequency is not 48000, 96000 or 192000.
		/// </summary>
		private Ac3Audio.MlpSamplingRate ConvertToMlpSamplingRateCode(AudioDDLossless dllAudio)
		{
			Ac3Audio.MlpSamplingRate mlpSamplingRateCode = Ac3Audio.MlpSamplingRate.MLP_NOT_USED;

			ulong uFreq = 0;		
			// The bound keeps the index within the first three entries of subSamplingFrequencyList
			// before it is read.
			if(dllAudio.SubSamplingFrequencyCode < 3)
			{
				uFreq = AudioDDLossless.subSamplingFrequencyList[dllAudio.SubSamplingFrequencyCode];
				// The table value, not the code, decides the result: if the entry at the asset's
				// code is 96000, MLP_96KHZ is returned.
				switch(uFreq)
				{
					case 48000:
						mlpSamplingRateCode = Ac3Audio.MlpSamplingRate.MLP_48KHZ;
						break;
					case 96000:
						mlpSamplingRateCode = Ac3Audio.MlpSamplingRate.MLP_96KHZ;
						break;
					case 192000:
						mlpSamplingRateCode = Ac3Audio.MlpSamplingRate.MLP_192KHZ;
						break;
				}
			}

			return mlpSamplingRateCode;
		}
	}
}
