using System;
using System.Collections;
using System.Text;

using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Resource;

using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Objects.CPS;
using QuareTor.Objects.Layout;

using QuareTor.Library.BD;
using QuareTor.Library.EncDec;
using QuareTor.Xml.MuxMaker;

using ClipInfo = QuareTor.Objects.BD.ClipInfo;
using PlayItem = QuareTor.Objects.BD.PlayItem;
using ExtensionDataXml = QuareTor.Xml.MuxMaker.ExtensionData;

namespace QuareTor.External.MuxControl
{
	public partial class MuxDBLib
	{
		/// <summary>
		/// ID1/ID2 of the ext_data_entry that holds the HDMV LPCM down mix coefficients of a clip.
		/// </summary>
		private const ushort MUXIF_CLPI_EXTDATA_ID1_LPCM_DOWNMIX = 0x0002;
		private const ushort MUXIF_CLPI_EXTDATA_ID2_LPCM_DOWNMIX = 0x0004;

		/// <summary>
		/// Returns one TS type info block per clip, in m_listClip order: validity flags 0x80 and
		/// the format identifier "HDMV"; network information and stream format name stay zero.
		/// A null clip entry throws.
		/// </summary>
		public ArrayList GetMUXIF_TsTypeInfo()
		{
			ArrayList tmpTsTypeInfoList = new ArrayList();

			for (int iClipCnt = 0; iClipCnt < m_listClip.Count; iClipCnt++)
			{
				ClipInfo objClip = (ClipInfo)m_listClip.GetByIndex(iClipCnt);
				if (objClip == null)
				{
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("ClipInfoIsNotFound"));
				}

				TsTypeInfoBlock tsTypeInfoBlock = new TsTypeInfoBlock();
				tsTypeInfoBlock.SetValidityFlags(MUXIF_CLIPVALIDITY_FLAG);
				tsTypeInfoBlock.SetFormatIdentifier(Encoding.ASCII.GetBytes(MUXIF_TYPE_CLIP));

				MuxDBTsTypeInfo muxDbTsTypeInfo = new MuxDBTsTypeInfo(objClip.BDID);
				muxDbTsTypeInfo.TsTypeInfoBlock = tsTypeInfoBlock;
				tmpTsTypeInfoList.Add(muxDbTsTypeInfo);
			}

			return tmpTsTypeInfoList;
		}

		/// <summary>
		/// Returns the font file names of every text subtitle clip: the fonts its TextST stream
		/// uses, in font ID order (the order TextSTFontList gives them to the encoder), each as its
		/// five-digit FontFileNameID. Clips of other application types add nothing.
		/// </summary>
		public ArrayList GetMUXIF_AppTypeTextST()
		{
			ArrayList tmpAppTextSTList = new ArrayList();

			for (int iClipCnt = 0; iClipCnt < m_listClip.Count; iClipCnt++)
			{
				ClipInfo objClip = (ClipInfo)m_listClip.GetByIndex(iClipCnt);
				if (objClip == null)
				{
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("ClipInfoIsNotFound"));
				}

				if (objClip.ApplicationType != ClipInfo.ApplicationTypes.TextSubtitle)
				{
					continue;
				}

				ClipStreamInfo streamInfo = objClip.GetClipStreamInfo(ClipStreamType.TextST, 0);
				TextSTAsset textSTAsset = null;
				if (streamInfo != null)
				{
					textSTAsset = streamInfo.StreamAsset as TextSTAsset;
				}
				if (textSTAsset == null)
				{
					string strMsg = string.Format(MessageResourceAccessor.GetMessage("TextSTAssetIsNotFound"), objClip.ID);
					throw new InvalidDataException(strMsg);
				}

				TextSTFontList fontList = new TextSTFontList(m_prjMgr);
				AuthAppResult result = fontList.MakeFontList(textSTAsset);
				if (!result.IsResultSuccess)
				{
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("FontFileNotFound"));
				}

				ApplicationTypeTextSt applicationTypeTextSt = new ApplicationTypeTextSt();
				foreach (FontAsset fontAsset in fontList.FontAssetArray.Values)
				{
					applicationTypeTextSt.SetFontFileName(fontAsset.FontFileNameID.ToString("00000"));
				}

				MuxDBAppTextST muxDbAppTextST = new MuxDBAppTextST(objClip.BDID);
				muxDbAppTextST.ApplicationTypeTextSt = applicationTypeTextSt;
				tmpAppTextSTList.Add(muxDbAppTextST);
			}

			return tmpAppTextSTList;
		}

		/// <summary>
		/// Returns one STC sequence per clip, in m_listClip order. It starts at SPN 0 and spans the
		/// clip's presentation start and end times, doubled to the 90 kHz scale the ES start times
		/// use. Its ES data follow the StreamsInPs order: main video (main path clips only),
		/// primary audio, PG, IG, TextST, secondary audio, secondary video. The Get*ESData helpers
		/// throw when an asset or one of its files is missing.
		/// </summary>
		public ArrayList GetMUXIF_STCSequence()
		{
			ArrayList tmpStcSequenceList = new ArrayList();

			for (int iClipCnt = 0; iClipCnt < m_listClip.Count; iClipCnt++)
			{
				ClipInfo objClip = (ClipInfo)m_listClip.GetByIndex(iClipCnt);
				if (objClip == null)
				{
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("ClipInfoIsNotFound"));
				}

				StcSequence stcSequence = new StcSequence();
				stcSequence.SetSpnStcStart(0);
				stcSequence.SetPresentationStartTime((ulong)objClip.PresentationStartTime * 2);
				stcSequence.SetPresentationEndTime((ulong)objClip.PresentationEndTime * 2);

				if (IsMainPathClip(objClip))
				{
					stcSequence.SetEsDataTs(GetVideoESData(objClip));
				}

				for (int n = 0; n < objClip.PrimaryAudioStreamNum; n++)
				{
					stcSequence.SetEsDataTs(GetAudioESData(objClip, objClip.GetClipStreamInfo(ClipStreamType.PrimaryAudio, n)));
				}

				for (int n = 0; n < objClip.PGStreamNum; n++)
				{
					stcSequence.SetEsDataTs(GetPGESData(objClip, objClip.GetClipStreamInfo(ClipStreamType.PG, n)));
				}

				for (int n = 0; n < objClip.IGStreamNum; n++)
				{
					stcSequence.SetEsDataTs(GetIGESData(objClip, objClip.GetClipStreamInfo(ClipStreamType.IG, n)));
				}

				for (int n = 0; n < objClip.TextSTStreamNum; n++)
				{
					stcSequence.SetEsDataTs(GetTextSTESData(objClip, objClip.GetClipStreamInfo(ClipStreamType.TextST, n)));
				}

				for (int n = 0; n < objClip.SecondaryAudioStreamNum; n++)
				{
					stcSequence.SetEsDataTs(GetAudioESData(objClip, objClip.GetClipStreamInfo(ClipStreamType.SecondaryAudio, n)));
				}

				for (int n = 0; n < objClip.SecondaryVideoStreamNum; n++)
				{
					stcSequence.SetEsDataTs(GetSecondaryVideoESData(objClip, objClip.GetClipStreamInfo(ClipStreamType.SecondaryVideo, n)));
				}

				MuxDBSTCSequence muxDbStcSequence = new MuxDBSTCSequence(objClip.BDID);
				muxDbStcSequence.StcSequence = stcSequence;
				tmpStcSequenceList.Add(muxDbStcSequence);
			}

			return tmpStcSequenceList;
		}

		/// <summary>
		/// Builds one extension-data record per clip that carries LPCM down mix coefficients
		/// (ClipInfo.ExtensionData holding a DownMixCoefficient): one ext_data_entry and one data
		/// block with an entry per coefficient entry. Clips without them add nothing.
		/// </summary>
		public ArrayList GetMUXIF_CLPIExtensionData()
		{
			ArrayList arrMuxCLPIExtData = new ArrayList();

			for (int iClipCnt = 0; iClipCnt < m_listClip.Count; iClipCnt++)
			{
				ClipInfo objClip = (ClipInfo)m_listClip.GetByIndex(iClipCnt);
				if (objClip == null)
				{
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("ClipInfoIsNotFound"));
				}

				DownMixCoefficient downMixCoefficient = objClip.ExtensionData as DownMixCoefficient;
				if (downMixCoefficient == null)
				{
					continue;
				}

				ExtensionDataXml extensionData = new ExtensionDataXml();

				ExtDataEntries extDataEntries = new ExtDataEntries();
				extDataEntries.SetId1(MUXIF_CLPI_EXTDATA_ID1_LPCM_DOWNMIX);
				extDataEntries.SetId2(MUXIF_CLPI_EXTDATA_ID2_LPCM_DOWNMIX);
				extensionData.AddExtDataEntriesList(extDataEntries);

				DataBlock_ClipDescripter dataBlock = new DataBlock_ClipDescripter();
				for (int cntEntry = 0; cntEntry < downMixCoefficient.NumOfCoefficientEntries; cntEntry++)
				{
					DownMixCoefficient.CoefficientEntry entry = downMixCoefficient.GetCoefficientEntry(cntEntry);
					dataBlock.AddHdmvLpcmDownMixCoefficientEntriesList(ConvertDownMixCoefficient(entry));
				}
				extensionData.AddDataBlockList(dataBlock);

				MuxCLPIExtensionData muxCLPIExtensionData = new MuxCLPIExtensionData(objClip.BDID);
				muxCLPIExtensionData.extensionData = extensionData;
				arrMuxCLPIExtData.Add(muxCLPIExtensionData);
			}

			return arrMuxCLPIExtData;
		}

		/// <summary>
		/// One HDMV LPCM down mix coefficient entry: the referenced stream index and, for channels
		/// 1 to 8, the mixing phase (Inverted is true) and the coefficient into left and right.
		/// </summary>
		private HdmvLpcmDownMixCoefficient ConvertDownMixCoefficient(DownMixCoefficient.CoefficientEntry entry)
		{
			HdmvLpcmDownMixCoefficient muxEntry = new HdmvLpcmDownMixCoefficient();
			muxEntry.SetRefToStreamIndex(entry.RefToStreamIndex);

			DownMixCoefficient.CoefficientEntry.CoefficientInfo[] info = new DownMixCoefficient.CoefficientEntry.CoefficientInfo[8];
			for (int ch = 0; ch < 8; ch++)
			{
				info[ch] = (DownMixCoefficient.CoefficientEntry.CoefficientInfo)entry.EntryInfo[ch];
			}

			muxEntry.SetMixingPhaseForCh1ToLeft(info[0].mixPhaseLeft == InputSignalType.Inverted);
			muxEntry.SetMixingPhaseForCh2ToLeft(info[1].mixPhaseLeft == InputSignalType.Inverted);
			muxEntry.SetMixingPhaseForCh3ToLeft(info[2].mixPhaseLeft == InputSignalType.Inverted);
			muxEntry.SetMixingPhaseForCh4ToLeft(info[3].mixPhaseLeft == InputSignalType.Inverted);
			muxEntry.SetMixingPhaseForCh5ToLeft(info[4].mixPhaseLeft == InputSignalType.Inverted);
			muxEntry.SetMixingPhaseForCh6ToLeft(info[5].mixPhaseLeft == InputSignalType.Inverted);
			muxEntry.SetMixingPhaseForCh7ToLeft(info[6].mixPhaseLeft == InputSignalType.Inverted);
			muxEntry.SetMixingPhaseForCh8ToLeft(info[7].mixPhaseLeft == InputSignalType.Inverted);

			muxEntry.SetMixingPhaseForCh1ToRight(info[0].mixPhaseRight == InputSignalType.Inverted);
			muxEntry.SetMixingPhaseForCh2ToRight(info[1].mixPhaseRight == InputSignalType.Inverted);
			muxEntry.SetMixingPhaseForCh3ToRight(info[2].mixPhaseRight == InputSignalType.Inverted);
			muxEntry.SetMixingPhaseForCh4ToRight(info[3].mixPhaseRight == InputSignalType.Inverted);
			muxEntry.SetMixingPhaseForCh5ToRight(info[4].mixPhaseRight == InputSignalType.Inverted);
			muxEntry.SetMixingPhaseForCh6ToRight(info[5].mixPhaseRight == InputSignalType.Inverted);
			muxEntry.SetMixingPhaseForCh7ToRight(info[6].mixPhaseRight == InputSignalType.Inverted);
			muxEntry.SetMixingPhaseForCh8ToRight(info[7].mixPhaseRight == InputSignalType.Inverted);

			muxEntry.SetDownMixCoefficientForCh1ToLeft(info[0].downMixCoefficientLeft);
			muxEntry.SetDownMixCoefficientForCh2ToLeft(info[1].downMixCoefficientLeft);
			muxEntry.SetDownMixCoefficientForCh3ToLeft(info[2].downMixCoefficientLeft);
			muxEntry.SetDownMixCoefficientForCh4ToLeft(info[3].downMixCoefficientLeft);
			muxEntry.SetDownMixCoefficientForCh5ToLeft(info[4].downMixCoefficientLeft);
			muxEntry.SetDownMixCoefficientForCh6ToLeft(info[5].downMixCoefficientLeft);
			muxEntry.SetDownMixCoefficientForCh7ToLeft(info[6].downMixCoefficientLeft);
			muxEntry.SetDownMixCoefficientForCh8ToLeft(info[7].downMixCoefficientLeft);

			muxEntry.SetDownMixCoefficientForCh1ToRight(info[0].downMixCoefficientRight);
			muxEntry.SetDownMixCoefficientForCh2ToRight(info[1].downMixCoefficientRight);
			muxEntry.SetDownMixCoefficientForCh3ToRight(info[2].downMixCoefficientRight);
			muxEntry.SetDownMixCoefficientForCh4ToRight(info[3].downMixCoefficientRight);
			muxEntry.SetDownMixCoefficientForCh5ToRight(info[4].downMixCoefficientRight);
			muxEntry.SetDownMixCoefficientForCh6ToRight(info[5].downMixCoefficientRight);
			muxEntry.SetDownMixCoefficientForCh7ToRight(info[6].downMixCoefficientRight);
			muxEntry.SetDownMixCoefficientForCh8ToRight(info[7].downMixCoefficientRight);

			return muxEntry;
		}

		/// <summary>
		/// Builds one HDMV TS descriptor per clip that has a BD system use descriptor
		/// (ClipInfo.BDSystemUseDescriptor), holding those private data bytes. Clips without one
		/// add nothing.
		/// </summary>
		public ArrayList GetMUXIF_HDMVTSDescriptor()
		{
			ArrayList arrMuxHDMVTSDescriptor = new ArrayList();

			for (int iClipCnt = 0; iClipCnt < m_listClip.Count; iClipCnt++)
			{
				ClipInfo objClip = (ClipInfo)m_listClip.GetByIndex(iClipCnt);
				if (objClip == null)
				{
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("ClipInfoIsNotFound"));
				}

				if (objClip.BDSystemUseDescriptor == null)
				{
					continue;
				}

				BDSystemUseDescriptor bdSystemUseDescriptor = new BDSystemUseDescriptor();
				bdSystemUseDescriptor.SetPrivateDataBytes(objClip.BDSystemUseDescriptor);

				HdmvTSDescriptor hdmvTSDescriptor = new HdmvTSDescriptor();
				hdmvTSDescriptor.SetBDSystemUseDescriptor(bdSystemUseDescriptor);

				MuxCLPIHDMVTSDescriptor muxCLPIHDMVTSDescriptor = new MuxCLPIHDMVTSDescriptor(objClip.BDID);
				muxCLPIHDMVTSDescriptor.hdmvTSDescriptor = hdmvTSDescriptor;
				arrMuxHDMVTSDescriptor.Add(muxCLPIHDMVTSDescriptor);
			}

			return arrMuxHDMVTSDescriptor;
		}

		/// <summary>
		/// Builds one TP extra header per clip, in m_listClip order. The copy permission indicator
		/// is that of the clip's CPS unit; a clip in no CPS unit gets
		/// COPY_PERMISSION_INDICATOR_OFF.
		/// </summary>
		public ArrayList GetMUXIF_TPExtraHeader()
		{
			if (m_aacsInfo == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("AACSInfoObjectIsNull"));
			}

			ArrayList arrMuxTPExtraHeader = new ArrayList();

			for (int iClipCnt = 0; iClipCnt < m_listClip.Count; iClipCnt++)
			{
				ClipInfo objClip = (ClipInfo)m_listClip.GetByIndex(iClipCnt);
				if (objClip == null)
				{
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("ClipInfoIsNotFound"));
				}

				byte copyPermissionIndicator = COPY_PERMISSION_INDICATOR_OFF;
				CPSUnitInfoAsset cpsUnitInfo = m_aacsInfo.GetCPSUnitInfoAssetFromClipBDID(objClip.BDID);
				if (cpsUnitInfo != null)
				{
					copyPermissionIndicator = (byte)cpsUnitInfo.CopyPermissionIndicator;
				}

				TPExtraHeader tpExtraHeader = new TPExtraHeader();
				tpExtraHeader.SetCopyPermissionIndicator(copyPermissionIndicator);

				MuxCLPITPExtraHeader muxCLPITPExtraHeader = new MuxCLPITPExtraHeader(objClip.BDID);
				muxCLPITPExtraHeader.tpExtraHeader = tpExtraHeader;
				arrMuxTPExtraHeader.Add(muxCLPITPExtraHeader);
			}

			return arrMuxTPExtraHeader;
		}

		/// <summary>
		/// Builds one mux option per clip, in m_listClip order: LOCATED_ON_LOCAL_STORAGE is set
		/// from whether the clip's stream file lies off the disc, and the clips of seamless angle
		/// play items take KEEP_SAME_ANGLE_EXTENT_SIZE from MUXInfo.KeepSameAngleExtentSize.
		/// </summary>
		public ArrayList GetMUXIF_CLPIMuxOption()
		{
			if (m_muxInfo == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("MUXInfoObjectIsNull"));
			}

			ArrayList arrMuxCLPIMuxOption = new ArrayList();
			ArrayList seamlessMultiAngleClips = this.GetSeamlessMultiAngleClipList();
			VirtualPackageAsset vpAsset = m_prjMgr.GetVirtualPackageAsset();

			for (int iClipCnt = 0; iClipCnt < m_listClip.Count; iClipCnt++)
			{
				ClipInfo objClip = (ClipInfo)m_listClip.GetByIndex(iClipCnt);
				if (objClip == null)
				{
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("ClipInfoIsNotFound"));
				}

				MuxOption muxOption = new MuxOption();

				LayoutFileEntry layoutEntry = GetStreamFileEntryByBDID(objClip.BDID, vpAsset);
				muxOption.SetLocatedOnLocalStorage(!layoutEntry.IsDisc);

				if (seamlessMultiAngleClips.Contains(objClip))
				{
					muxOption.SetKeepSameAngleExtentSize(m_muxInfo.KeepSameAngleExtentSize);
				}

				MuxCLPIMuxOption muxCLPIMuxOption = new MuxCLPIMuxOption(objClip.BDID);
				muxCLPIMuxOption.muxOption = muxOption;
				arrMuxCLPIMuxOption.Add(muxCLPIMuxOption);
			}

			return arrMuxCLPIMuxOption;
		}
	}
}
