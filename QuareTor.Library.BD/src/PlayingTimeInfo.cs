/*
 * Totals the playing time of each video and audio codec across a project's clips and turns the
 * totals into hour, minute and second rows. The constructor seeds a Hashtable with a zero total
 * for every counted StreamCodingType. MakePlayingTimeTable then walks the clips, maps each stream
 * asset's CodingType to a key and adds its duration, then adds click sounds to the LPCM total.
 * GetPlayingTimeTable converts the totals into a list of PlayingTime rows on its first call.
 * SetBDJContentInfo separately sets the BDJ flag from the layout's disc entries.
 */
using System;
using System.Collections;

using QuareTor.Client.ProjectManager;
using QuareTor.Objects.BD;

using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;

using QuareTor.Objects.Asset;
using QuareTor.Objects.Layout;
using QuareTor.Resource;

namespace QuareTor.Library.BD
{
	public class PlayingTimeInfo
	{
		public bool BDJ
		{
			get
			{
				return m_BDJ;
			}
		}

		/// <summary>
		/// Running duration per StreamCodingType, stored as boxed ulong values in PTS ticks;
		/// GetPlayingTime divides them by PTS_BASE_CLOCK to get seconds.
		/// </summary>
		private Hashtable m_durationTable_streamCodingType = null;
		/// <summary>
		/// Stays null until GetPlayingTimeTable first builds it; after that it is returned
		/// unchanged.
		/// </summary>
		private ArrayList m_durationTable_codecType        = null;
		private ProjectMng m_pmng = null;
		private LayoutFileEntryListAsset m_layoutFileList = null;
		/// <summary>
		/// Shared by MakePlayingTimeTable and IsBDMVDiscContentsFileByFileName, so an error code
		/// set by either stays on the object that is returned.
		/// </summary>
		private AuthAppResult m_result = null;
		private bool m_BDJ = false;
		/// <summary>
		/// Ticks per second of the PTS clock: 90000 ticks make one second.
		/// </summary>
		private const ulong PTS_BASE_CLOCK = 90000;

		/// <summary>
		/// Initializes a new instance of the <see cref="PlayingTimeInfo"/> class.
		/// </summary>
		public PlayingTimeInfo(
			ProjectMng pmng)
		{
			m_result = new AuthAppResult(
				AuthAppResultCode.Success);

			// Every key AddDuration may read must be seeded here, because reading a missing key
			// yields null and the (ulong) unboxing cast then throws.
			m_durationTable_streamCodingType = new Hashtable();

			m_pmng = pmng;

			m_layoutFileList = pmng.GetLayoutFileEntryListAsset();

			m_BDJ = false;

			//MPEG2
			m_durationTable_streamCodingType.Add(
				StreamCodingType.MPEG2Video,
				(ulong)0);

			//AVC
			m_durationTable_streamCodingType.Add(
				StreamCodingType.MPEG4AVCVideo,
				(ulong)0);

			//VC-1
			m_durationTable_streamCodingType.Add(
				StreamCodingType.VC1Video,
				(ulong)0);

			//LPCM
			m_durationTable_streamCodingType.Add(
				StreamCodingType.LPCMAudio,
				(ulong)0);

			//AC-3
			m_durationTable_streamCodingType.Add(
				StreamCodingType.DolbyAC3Audio,
				(ulong)0);

			//DTS
			m_durationTable_streamCodingType.Add(
				StreamCodingType.DTSAudio,
				(ulong)0);

			//Dolby Lossless
			m_durationTable_streamCodingType.Add(
				StreamCodingType.DolbyLosslessAudio,
				(ulong)0);

			//Dolby Digital Plus
			m_durationTable_streamCodingType.Add(
				StreamCodingType.DolbyDigitalPlusAudio,
				(ulong)0);

			//DTS-HD
			m_durationTable_streamCodingType.Add(
				StreamCodingType.DTSHDAudioExceptXLL,
				(ulong)0);

			//DTS-HD XLL
			m_durationTable_streamCodingType.Add(
				StreamCodingType.DTSHDAudioXLL,
				(ulong)0);

			//Dolby Digital Plus (secondary)
			m_durationTable_streamCodingType.Add(
				StreamCodingType.DolbyDigitalPlusAudioForSecondary,
				(ulong)0);

			//DTS-HD (secondary)
			m_durationTable_streamCodingType.Add(
				StreamCodingType.DTSHDAudioForSecondary,
				(ulong)0);
		}

		/// <summary>
		/// Adds the duration of every stream in the four selected stream-info lists of each clip,
		/// then the click sounds, and returns the shared result. Any exception is turned into an
		/// error result instead of escaping.
		/// </summary>
		public AuthAppResult MakePlayingTimeTable(
			ArrayList clipList,
			bool forEditor)
		{
			try
			{
				foreach (ClipInfo ci in clipList)
				{
					ArrayList[] clipStreamInfoArray =
						ci.GetClipStreamInfList();

					// Indices into the array returned by GetClipStreamInfList; only these four
					// lists are summed, so that array needs at least seven entries.
					ArrayList TargetAudioList = new ArrayList();

					TargetAudioList.Add(0);
					TargetAudioList.Add(1);
					TargetAudioList.Add(5);
					TargetAudioList.Add(6);

					for (int i = 0; i < TargetAudioList.Count; i++)
					{
						int targetAudioID = (int)TargetAudioList[i];
						ArrayList clipStreamInfoList
							= clipStreamInfoArray[targetAudioID];

						for (int j = 0; j < clipStreamInfoList.Count; j++)
						{
							ClipStreamInfo clipStreamInfo =
								(ClipStreamInfo)clipStreamInfoList [j];

							// The editor path takes the duration already held in the clip's
							// TimeInf; the other path opens the stream file and reads its
							// duration.
							if (forEditor)
							{
								AddDuration(
									(AbstractAsset)clipStreamInfo.StreamAsset,
									clipStreamInfo);
							}
							else
							{
								AddDuration(
									(AbstractAsset)clipStreamInfo.StreamAsset);
							}
						}
					}
				}

				// Runs after all clips so that click-sound durations are added on top of the clip
				// LPCM total.
				AddClickSoundDuration();

			}
			catch (Exception e)
			{
				m_result.Message = e.Message;

				// A code already set to something other than success, such as the error set before
				// a throw in IsBDMVDiscContentsFileByFileName, is left as it is.
				if (m_result.IsResultSuccess)
				{
					m_result.Code = AuthAppResultCode.Error;
				}
			}

			return m_result;
		}

		/// <summary>
		/// Sets BDJ to true when the directory entry with id 10 holds a disc subdirectory.
		/// Otherwise the entry with id 9 decides. If neither entry exists, the earlier value stays.
		/// </summary>
		public void SetBDJContentInfo()
		{
			VirtualPackageAsset vpa =
				(VirtualPackageAsset)m_pmng.GetVirtualPackageAsset();

			LayoutLib layoutMng = new LayoutLib(
				m_pmng);

			LayoutDirEntry rootDirEntry = layoutMng.GetDiscDir(
				vpa.VirtualPackageDir,
				m_layoutFileList);

			LayoutDirEntry bdjDirEntry = vpa.GetDirEntry(10);

			if (null != bdjDirEntry)
			{
				if (IsBDMVDiscContents(vpa, rootDirEntry, bdjDirEntry))
				{
					m_BDJ = true;
					return;
				}
			}

			LayoutDirEntry playlistDirEntry = vpa.GetDirEntry(9);

			if (null != playlistDirEntry)
			{
				m_BDJ = IsBDMVDiscContents(vpa, rootDirEntry, playlistDirEntry);
			}
		}

		/// <summary>
		/// Builds the rows once, in a fixed order of ten codecs, so MakePlayingTimeTable must run
		/// before the first call. Totals added after that call are not shown.
		/// </summary>
		public ArrayList GetPlayingTimeTable()
		{
			if (null == m_durationTable_codecType)
			{
				ulong pts = 0;

				m_durationTable_codecType = new ArrayList();

				//Mpeg2-Video
				pts = (ulong)m_durationTable_streamCodingType[StreamCodingType.MPEG2Video];
				m_durationTable_codecType.Add(GetPlayingTime("MPEG2", pts));

				//AVC-Video
				pts = (ulong)m_durationTable_streamCodingType[StreamCodingType.MPEG4AVCVideo];
				m_durationTable_codecType.Add(GetPlayingTime("AVC", pts));

				//VC-1-Video
				pts = (ulong)m_durationTable_streamCodingType[StreamCodingType.VC1Video];
				m_durationTable_codecType.Add(GetPlayingTime("VC-1", pts));

				//LPCM
				pts = (ulong)m_durationTable_streamCodingType[StreamCodingType.LPCMAudio];
				m_durationTable_codecType.Add(GetPlayingTime("LPCM", pts));

				//AC-3
				pts = (ulong)m_durationTable_streamCodingType[StreamCodingType.DolbyAC3Audio];
				m_durationTable_codecType.Add(GetPlayingTime("AC-3", pts));

				//DTS
				pts = (ulong)m_durationTable_streamCodingType[StreamCodingType.DTSAudio];
				m_durationTable_codecType.Add(GetPlayingTime("DTS", pts));

				//Dolby Lossless
				pts = (ulong)m_durationTable_streamCodingType[StreamCodingType.DolbyLosslessAudio];
				m_durationTable_codecType.Add(GetPlayingTime("Dolby Lossless", pts));

				//DD+(Dolby Digital Plus)
				pts = (ulong)m_durationTable_streamCodingType[StreamCodingType.DolbyDigitalPlusAudio] +
					(ulong)m_durationTable_streamCodingType[StreamCodingType.DolbyDigitalPlusAudioForSecondary];
				m_durationTable_codecType.Add(GetPlayingTime("Dolby Digital Plus", pts));

				//DTS-HD
				pts = (ulong)m_durationTable_streamCodingType[StreamCodingType.DTSHDAudioExceptXLL] +
					(ulong)m_durationTable_streamCodingType[StreamCodingType.DTSHDAudioForSecondary];

				m_durationTable_codecType.Add(GetPlayingTime("DTS-HD", pts));

				//DTS-HD-XLL
				pts = (ulong)m_durationTable_streamCodingType[StreamCodingType.DTSHDAudioXLL];
				m_durationTable_codecType.Add(GetPlayingTime("DTS-HD XLL", pts));
			}

			return m_durationTable_codecType;
		}

		/// <summary>
		/// Drops the sub-second remainder. For example, pts 335,250,000 gives 3725 seconds, which
		/// is hour 1, minute 2 (125 / 60) and second 5 (125 % 60). Hours have no upper bound.
		/// </summary>
		private PlayingTime GetPlayingTime(
			string codec,
			ulong pts)
		{
			PlayingTime playingTime = new PlayingTime();

			playingTime.codec = codec;

			ulong sec = pts / PTS_BASE_CLOCK;

			playingTime.hour   = (int)(sec / 3600);
			playingTime.minute = (int)(sec % 3600) / 60;
			playingTime.second = (int)(sec % 3600) % 60;

			return playingTime;
		}

		private void AddDuration(
			AbstractAsset asset)
		{
			ulong pts = 0;


			// Opens the asset's file to read its duration; the object is disposed straight after.
			MUI.MUIVESInfo vesinfo =
				new MUI.MUIVESInfo(asset.FilePath);
			pts = (ulong)vesinfo.Duration;

			vesinfo.Dispose();
			vesinfo = null;

			AddDuration(
				asset,
				pts);
		}

		private void AddDuration(
			AbstractAsset asset,
			ClipStreamInfo streamInfo)
		{
			AddDuration(
				asset,
				streamInfo.TimeInf.Duration);
		}

		/// <summary>
		/// The shared step of all three overloads. It maps the asset to a table key and adds the
		/// duration to that key's running total.
		/// </summary>
		private void AddDuration(
			AbstractAsset asset,
			ulong duration)
		{
			// A coding type with no case in ConvertStreamCodingType maps to (StreamCodingType)0. A
			// key the constructor did not seed, such as the graphics and subtitle types, makes the
			// next read throw.
			StreamCodingType converted =
				ConvertStreamCodingType(asset.CodingType, asset);

			ulong current = (ulong)m_durationTable_streamCodingType[converted];

			m_durationTable_streamCodingType[converted] = current + duration;
		}

		private void AddClickSoundDuration()
		{
			// Click sounds are counted only when the layout's first "sound.bdmv" entry is on disc;
			// a missing name list throws from the check.
			if (!IsBDMVDiscContentsFileByFileName(
					 "sound.bdmv"))
			{
				return;
			}
			ArrayList soundAll
				= m_pmng.GetSoundAll();

			// Each SoundWave duration is added straight into the LPCM total without conversion.
			ulong duration = 
				(ulong)m_durationTable_streamCodingType[StreamCodingType.LPCMAudio];

			for (int i = 0; i < soundAll.Count; i++)
			{
				SoundWave soundWave =
					(SoundWave)soundAll[i];

				duration += soundWave.duration;
			}

			m_durationTable_streamCodingType[StreamCodingType.LPCMAudio] = duration;
		}

		private void SetBDJInf()
		{
		}

		/// <summary>
		/// Returns true at the first child directory whose layout file entry, found by its DirID,
		/// is marked as disc. An empty DirList gives false.
		/// </summary>
		private bool IsBDMVDiscContents(
			VirtualPackageAsset vp,
			LayoutDirEntry rootDirEntry,
			LayoutDirEntry dirEntry)
		{
			bool result = false;

			for (int i = 0; i < dirEntry.DirList.Count; i++)
			{
				LayoutDirEntry layoutdirEntry =
					(LayoutDirEntry)dirEntry.DirList[i];

				LayoutFileEntry layoutFileEntry =
					m_layoutFileList[layoutdirEntry.DirID];

				if (layoutFileEntry.IsDisc)
				{
					result = true;
					break;
				}
			}

			return result;
		}

		public bool IsBDMVDiscContentsFileByFileName(
			string fileName)
		{
			ArrayList bsaeFileNameList
				= m_layoutFileList.GetBDFileEntryByName(fileName);

			// A null list means the name lookup failed outright. The shared result is marked as an
			// error before throwing, so MakePlayingTimeTable keeps that code.
			if (null == bsaeFileNameList)
			{
				m_result.Code = AuthAppResultCode.Error;

				throw new InvalidDataException(
					MessageResourceAccessor.GetMessage("TheSpecifiedFileNameIsNotInLayoutFile"));
			}

			if (0 == bsaeFileNameList.Count)
			{					
				return false;
			}

			// When several entries share the name, only the first one decides the result.
			LayoutFileEntry layoutFileEntry =
				(LayoutFileEntry)bsaeFileNameList[0];

			return layoutFileEntry.IsDisc;
		}

		/// <summary>
		/// Maps an asset's CodingType to the StreamCodingType used as a table key. DTS-HD assets
		/// are split further by the first ExtensionAssignment value.
		/// </summary>
		private StreamCodingType ConvertStreamCodingType(
			CodingType codingType,
			AbstractAsset asset)
		{
			StreamCodingType converetd =
				(StreamCodingType)0;

			switch (codingType)
			{
				case CodingType.Video_MPEG2:
					converetd =
						StreamCodingType.MPEG2Video;

					break;

				case CodingType.Video_MPEG4AVC:
					converetd =
						StreamCodingType.MPEG4AVCVideo;

					break;

				case CodingType.Video_VC1:
					converetd =
						StreamCodingType.VC1Video;

					break;

				case CodingType.Audio_Wave:
					converetd =
						StreamCodingType.LPCMAudio;

					break;

				case CodingType.Audio_AC3:
					converetd =
						StreamCodingType.DolbyAC3Audio;

					break;

				case CodingType.Audio_DolbyDigitalPlus_Primary:
					converetd =
						StreamCodingType.DolbyDigitalPlusAudio;

					break;

				case CodingType.Audio_DolbyLossless:
					converetd =
						StreamCodingType.DolbyLosslessAudio;

					break;

				case CodingType.Audio_DTS:
					converetd =
						StreamCodingType.DTSAudio;

					break;

				case CodingType.Audio_DTSHD:
					AudioDtsHD dtsHd =
						(AudioDtsHD)asset;

					// ExtensionAssignment 0 is counted as plain DTS and 5 as DTS-HD XLL. Any other
					// value counts as DTS-HD except XLL.
					if (0 == dtsHd.ExtensionAssignment[0])
					{
						converetd =
							StreamCodingType.DTSAudio;
					}
					else if (5 == dtsHd.ExtensionAssignment[0])
					{
						converetd =
							StreamCodingType.DTSHDAudioXLL;
					}
					else
					{
						converetd =
							StreamCodingType.DTSHDAudioExceptXLL;
					}
					break;

				case CodingType.Audio_DolbyDigitalPlus_Secondary:
					converetd =
						StreamCodingType.DolbyDigitalPlusAudioForSecondary;

					break;

				case CodingType.Audio_DTSHDLBR_Secondary:
					converetd =
						StreamCodingType.DTSHDAudioForSecondary;

					break;

				case CodingType.PresentionGraphics:
					converetd =
						StreamCodingType.PresentionGraphics;

					break;

				case CodingType.InteractiveGraphics:
					converetd =
						StreamCodingType.InteractiveGraphics;

					break;

				case CodingType.TextSubtitle:
					converetd =
						StreamCodingType.TextSubtitle;

					break;
			}

			return converetd;
		}

		public class PlayingTime
		{
			public string codec  = null;

			public int hour   = 0;
			public int minute = 0;
			public int second = 0;

			/// <summary>
			/// Writes the fields without zero padding and ends with a period; for example, 1, 2 and
			/// 5 give "1:2:5.".
			/// </summary>
			public string GetDuration()
			{
				return string.Format(
					"{0}:{1}:{2}.",
					hour,
					minute,
					second);
			}
		}
	}
}
