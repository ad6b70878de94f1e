/*
 * Keeps partial cuts of elementary stream (.ves) files, each trimmed to a clip's offset and
 * duration, and stores an index of them in one binary file per work folder. Each index record maps
 * a cut back to its source ES path, the .ves timestamps and ES size, the time range and the stream
 * parameters. The constructor creates the folder and loads the index through IndexFileReader,
 * dropping stale records. CreateMUIFileByMUIGenerator reuses a matching record through GetMUIFile;
 * otherwise CreateMUIFile picks start and end units and MUIRangeController cuts them, after which
 * CreateNewRecord stores the record. Update must run last: it prunes records no call used and
 * rewrites the index through IndexFileWriter.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

using QuareTor.Resource;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;
using QuareTor.Common.Interface;
using QuareTor.Common;
using QuareTor.Common.Exceptions;
using QuareTor.Common.Error;
using QuareTor.Client.ProjectManager;

using MUI;
using QuareTor.Library;
using QuareTor.Library.Mui;
using QuareTor.Library.EncDec;
using QuareTor.Library.BD;

using QuareTor.External.SimulatorProgressBar;
using QuareTor.UI.ProgressBar;
using QuareTor.UI.Log;

using InvalidDataException = QuareTor.Common.Exceptions.InvalidDataException;

namespace QuareTor.External.SimulatorDataEngine
{
	public class PartialMUIManager
	{
		#region Struct and Const
		/// <summary>
		/// Byte sizes used to work out each record's length prefix in the index file.
		/// COMMON_RECORD_LENGTH_WITHOUT_FILEPATH adds up as 2 (record ID) + 7 + 7 (two timestamps)
		/// + 8 (ES size) + 1 (coding type) + 40 (five 64-bit times) = 65.
		/// </summary>
		private const int LENGTH_NUMBEROF_RECORDS = 2; // bytesize
		private const int LENGTH_RECORD_LENGTH = 2; // bytesize
		private const int LENGTH_ES_FILEPATH_LENGTH = 2; // bytesize
		private const int LENGTH_MUI_FILEPATH_LENGTH = 1; // bytesize
		private const int COMMON_RECORD_LENGTH_WITHOUT_FILEPATH = 65; // bytesize
		/// <summary>
		/// Trailing parameter bytes. Video packs format and frame rate into one byte. Audio writes
		/// a packed byte, a clean-break flag byte and a 2-byte main video record ID, 4 bytes in
		/// all.
		/// </summary>
		private const int LENGTH_VIDEO_PARAM = 1;
		private const int LENGTH_AUDIO_PARAM = 4;
		/// <summary>
		/// The index starts with a 15-byte version field: the application version padded with zero
		/// bytes.
		/// </summary>
		private const int LENGTH_VERSION_NUMBER = 15;

		/// <summary>
		/// A file time cut to whole seconds. It is stored as 7 bytes, a 2-byte year and then five
		/// single bytes. It is compared field by field to tell whether the cached .ves has changed.
		/// </summary>
		private struct TimeStamp
		{
			public Int16 year;
			public byte month;
			public byte day;
			public byte hour;
			public byte minute;
			public byte second;
		}

		/// <summary>
		/// Video parameters that must match before a cached cut is reused; the index stores them as
		/// two 4-bit fields in one byte.
		/// </summary>
		private class VideoParam
		{
			public VideoParam()
			{
			}

			public VideoFormatCode videoFormat = VideoFormatCode.Format_Unknown;
			public VideoFrameRate frameRate = VideoFrameRate.Rate_Unknown;
		}

		/// <summary>
		/// The index stores only mainVideoInfID. mainVideoInf is the resolved record, set by Init
		/// after loading or when the record is created. The writer saves that record's current
		/// recordID.
		/// </summary>
		private class AudioParam
		{
			public AudioParam()
			{
			}

			public byte audioPresentationType = 0;
			public int samplingFrequency = 0;
			public bool cleanBreak = false;
			public ushort mainVideoInfID = 0;
			public PartialMUIInf mainVideoInf = null;
		}

		/// <summary>
		/// One index record: the source ES path, the .ves timestamps and ES size taken when the cut
		/// was made, the time range, and the cut's .mui file name. used marks records touched in
		/// this session so that Update keeps them; asset is never written to the index.
		/// </summary>
		private class PartialMUIInf
		{
			public PartialMUIInf()
			{

			}

			public ushort recordID = 0;
			public TimeStamp creationTime;
			public TimeStamp lastWriteTime;
			public ulong esFileSize = 0;
			public CodingType codingType = CodingType.Unknown;
			public ClipStreamInfo.StreamTimeInf timeInf;
			public string esFilePath = null;
			public string muiFilePath = null;
			/// <summary>
			/// Holds a VideoParam or an AudioParam depending on codingType, and every reader casts
			/// it by that type.
			/// </summary>
			public object param = null;
			public bool used = false;
			public AbstractAsset asset = null;
		}
		#endregion

		#region Member Variable
		private ModuleType m_moduleType;
		private ProjectMng m_prjMng = null;
		private AuthAppResult m_result = null;
		private string m_indexFilePath = null;

		/// <summary>
		/// Records keyed by a boxed ushort record ID. Lookups must also use ushort keys, because a
		/// boxed int with the same value does not match.
		/// </summary>
		private Hashtable m_partialMUIInfTbl = null;
		/// <summary>
		/// Next ID for new records. CreateNewRecord post-increments it.
		/// </summary>
		private ushort m_nextRecordID = 0;
		private MUIRangeController m_muiRangeController = null;
		private ProgressBar m_prgBar = null;

		/// <summary>
		/// Paths of .ves cuts made in this session. ErrorUpdate deletes them, with their .mui and
		/// .xui siblings, when the session has failed.
		/// </summary>
		private ArrayList m_newFileList = null;
		/// <summary>
		/// Folder that holds the index file and is created by Init.
		/// </summary>
		private string m_projectFilePath = null;
		#endregion

		#region Public Method
		/// <summary>
		/// Init failures stay in m_result and are not thrown. After one,
		/// CreateMUIFileByMUIGenerator returns that result at once and Update falls back to
		/// ErrorUpdate.
		/// </summary>
		public PartialMUIManager(ProjectMng prjMng, ProgressBar prgBar, ModuleType moduleType)
		{
			m_result = new AuthAppResult(AuthAppResultCode.Success);

			m_prjMng = prjMng;
			// With no project file given, the index is kept in the project's simulation folder.
			m_projectFilePath = ((ProjectInfoAsset)prjMng.GetProjectInfo()).SimulatePath;
			m_prgBar = prgBar;
			m_moduleType = moduleType;
			m_partialMUIInfTbl = new Hashtable();
			m_newFileList = new ArrayList();

			m_muiRangeController = new MUIRangeController(prgBar);
			Init();
		}

		/// <summary>
		/// Same as the first constructor, but keeps the index in the folder that contains the given
		/// project file.
		/// </summary>
		public PartialMUIManager(string projectFilePath, ProjectMng prjMng, ProgressBar prgBar, ModuleType moduleType)
		{
			m_projectFilePath = Path.GetDirectoryName(projectFilePath);
			m_result = new AuthAppResult(AuthAppResultCode.Success);

			m_prjMng = prjMng;
			m_prgBar = prgBar;

			m_moduleType = moduleType;
			m_partialMUIInfTbl = new Hashtable();
			m_newFileList = new ArrayList();

			m_muiRangeController = new MUIRangeController(prgBar);
			Init();
		}

		/// <summary>
		/// Variant with no progress bar that logs as appCentor. Unlike the other constructors, it
		/// throws IOException when Init cannot create the work folder.
		/// </summary>
		public PartialMUIManager(string projectFilePath, ProjectMng prjMng)
		{
			m_projectFilePath = Path.GetDirectoryName(projectFilePath);
			m_result = new AuthAppResult(AuthAppResultCode.Success);

			m_prjMng = prjMng;
			m_moduleType = ModuleType.appCentor;

			m_partialMUIInfTbl = new Hashtable();
			m_newFileList = new ArrayList();

			m_muiRangeController = new MUIRangeController(null);
			Init();
			if (m_result.IsResultSuccess == false)
			{
				throw new IOException(m_result.Message);
			}
		}

		/// <summary>
		/// Loads the index and prunes it in two passes. Each pass first collects keys and removes
		/// them afterwards, because a Hashtable cannot be changed while it is being enumerated.
		/// </summary>
		private void Init()
		{
			ProjectInfoAsset projInfo = (ProjectInfoAsset)m_prjMng.GetProjectInfo();
			string dir = m_projectFilePath;

			try
			{
				if (Directory.Exists(dir) == false)
				{
					Directory.CreateDirectory(dir);
				}
			}
			catch
			{
				m_result.Message = string.Format(MessageResourceAccessor.GetMessage("CannotCreateWorkFolderUsingForSavePartialMuiFiles"), dir);
				m_result.Code = AuthAppResultCode.Error;

				return;
			}
			// The index file name is fixed, so a folder holds exactly one index.
			m_indexFilePath = dir + @"\partialMUI.idx";

			IndexFileReader re = new IndexFileReader();

			// Read adds records directly to m_partialMUIInfTbl and deletes an index it fails to
			// parse.
			m_result = re.Read(m_indexFilePath, ref m_partialMUIInfTbl, (ProjectInfoAsset)m_prjMng.GetProjectInfo());
			if (m_result.IsResultSuccess == false)
			{
				// An unreadable index is treated as an empty cache: the error is dropped and any
				// records added before the failure are cleared.
				m_result.Code = AuthAppResultCode.Success;
				m_partialMUIInfTbl.Clear();
				return;	// It doesn't matter whether the file is read 
				//        successfully or not.
			}

			// IndexFileWriter renumbers records 0 to n-1, so starting new IDs at the loaded count
			// avoids its IDs. For example, three loaded records have IDs 0, 1 and 2, so the next
			// new record gets 3.
			m_nextRecordID = (ushort)m_partialMUIInfTbl.Count;

			if (m_partialMUIInfTbl.Count == 0)
			{
				return;
			}

			ArrayList deleteKeyList = new ArrayList();

			IDictionaryEnumerator enum1 = m_partialMUIInfTbl.GetEnumerator();
			while (enum1.MoveNext())
			{
				PartialMUIInf inf = (PartialMUIInf)enum1.Value;
				// When its .mui, .ves or .xui is missing, the record is dropped. For a partial
				// range, CheckPartialFilesExist also deletes whatever files remain.
				if (CheckPartialFilesExist(inf) == false)
				{
					deleteKeyList.Add(inf.recordID);
				}
			}
			foreach (ushort key in deleteKeyList)
			{
				m_partialMUIInfTbl.Remove(key);
			}
			deleteKeyList.Clear();

			// Second pass: each clean-break audio record is linked to its main video record. Audio
			// whose video record is absent, for example because the first pass dropped it, is
			// removed too. Video coding types carry a VideoParam and are skipped.
			enum1 = m_partialMUIInfTbl.GetEnumerator();
			while (enum1.MoveNext())
			{
				PartialMUIInf inf = (PartialMUIInf)enum1.Value;
				if ((inf.codingType == CodingType.Video_MPEG2)
					|| (inf.codingType == CodingType.Video_MPEG4AVC)
					|| (inf.codingType == CodingType.Video_VC1))
				{
					continue;
				}

				AudioParam param = (AudioParam)inf.param;

				if (param.cleanBreak == false)
				{
					continue;
				}
				// mainVideoInfID is a ushort, so its boxed form matches the table's keys.
				if (m_partialMUIInfTbl.Contains(param.mainVideoInfID))
				{
					param.mainVideoInf = (PartialMUIInf)m_partialMUIInfTbl[param.mainVideoInfID];
				}
				else
				{
					deleteKeyList.Add(inf.recordID);
				}
			}

			foreach (ushort key in deleteKeyList)
			{
				m_partialMUIInfTbl.Remove(key);
			}
		}

		/// <summary>
		/// Commits the session. Records that no call marked used are discarded, and the index is
		/// rewritten with the rest. Returns the writer's result.
		/// </summary>
		public AuthAppResult Update()
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			// After any failure held in m_result, whether from Init or an earlier creation call,
			// only the cuts made this session are removed. Success is returned and the index is
			// not rewritten.
			if (m_result.IsResultSuccess == false)
			{
				ErrorUpdate();
				return result;
			}

			ArrayList deleteKeyList = new ArrayList();

			IDictionaryEnumerator enum1 = m_partialMUIInfTbl.GetEnumerator();
			while (enum1.MoveNext())
			{
				PartialMUIInf inf = (PartialMUIInf)enum1.Value;
				if (inf.used == false)
				{
					deleteKeyList.Add(inf.recordID);

					// Files are deleted only when the range is partial; records whose range spans
					// the whole stream keep their files.
					if (IsPartial(inf.timeInf) == true)
					{
						DeletePartialFiles(inf);
					}
				}
			}
			foreach (ushort key in deleteKeyList)
			{
				m_partialMUIInfTbl.Remove(key);
			}

			IndexFileWriter wr = new IndexFileWriter();
			result = wr.Write(m_indexFilePath, m_partialMUIInfTbl, (ProjectInfoAsset)m_prjMng.GetProjectInfo());
			// Drops the range controller's cutter object, so OutPut cannot be used to cut again
			// after this.
			m_muiRangeController.Clear();
			return result;
		}

		/// <summary>
		/// Uses the stream's own OffsetFromVideo as the video offset for the clean-break end
		/// search.
		/// </summary>
		public AuthAppResult CreateMUIFileByMUIGenerator(ClipStreamInfo streamInfo, bool cleanBreak, ClipStreamInfo mainVideo)
		{
			return CreateMUIFileByMUIGenerator(streamInfo, cleanBreak, mainVideo, streamInfo.TimeInf.OffsetFromVideo);
		}

		/// <summary>
		/// Returns the shared m_result. Reusing a cached record leaves it unchanged, so the caller
		/// sees Success unless an earlier call failed. Once an error is stored, every later call
		/// returns that error at once.
		/// </summary>
		public AuthAppResult CreateMUIFileByMUIGenerator(ClipStreamInfo streamInfo, bool cleanBreak, ClipStreamInfo mainVideo, ulong offsetVideo)
		{
			if (m_result.IsResultSuccess == false)
			{
				return m_result;
			}

			try
			{
				// A changed source or main video file stops the call; CheckFileStateChanged has
				// already put the ESFileChanged message in m_result.
				if (CheckFileStateChanged(streamInfo, cleanBreak, mainVideo) == true)
				{
					m_result.Code = AuthAppResultCode.Error;
					return m_result;
				}

				// On a match, GetMUIFile marks the record used and points the asset at the cached
				// .ves; -1 means no record matched.
				short muiFile = GetMUIFile(streamInfo, cleanBreak, mainVideo);

				if (muiFile == -1)
				{
					// CreateMUIFile may throw; the catch below turns that into an error result,
					// keeping any message that is already there.
					CreateMUIFile(streamInfo, cleanBreak, mainVideo, offsetVideo);
					if (m_result.IsResultSuccess == false)
					{
						return m_result;
					}
					// The record is added only after the cut succeeds. It reads the asset's
					// FilePath, which CreateMUIFile has already changed to the new .ves.
					CreateNewRecord(streamInfo, cleanBreak, mainVideo);
				}
			}
			catch (Exception e)
			{
				if (m_result.Message == "")
				{
					m_result.Message = e.Message;
				}
				m_result.Code = AuthAppResultCode.Error;
			}

			return m_result;
		}
		#endregion

		#region Private Method
		/// <summary>
		/// Removes each .ves cut this session together with the .mui and .xui of the same base
		/// name. A failed delete skips the rest of that cut's files but not the other cuts.
		/// </summary>
		private void ErrorUpdate()
		{
			// Clean up unused partial VES.
			foreach (string filePath_ves in m_newFileList)
			{
				string dir = Path.GetDirectoryName(filePath_ves);
				string filePath_mui = dir + "\\" + Path.GetFileNameWithoutExtension(filePath_ves) + ".mui";
				string filePath_vesHdr = dir + "\\" + Path.GetFileNameWithoutExtension(filePath_ves) + ".xui";

				try
				{
					if (CheckESFileExist(filePath_mui))
					{
						File.Delete(filePath_mui);
					}
					if (CheckESFileExist(filePath_vesHdr))
					{
						File.Delete(filePath_vesHdr);
					}
					if (CheckESFileExist(filePath_ves))
					{
						File.Delete(filePath_ves);
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Asks the project for the dependent file state of the stream asset, and also of the main
		/// video when clean break is set. Any bit inside the mask 0xF0 counts as changed.
		/// </summary>
		private bool CheckFileStateChanged(ClipStreamInfo streamInfo, bool cleanBreak, ClipStreamInfo mainVideo)
		{
			FileState streamState = m_prjMng.GetDependentFileStateByID(((AbstractAsset)streamInfo.StreamAsset).ID);
			if (((int)streamState & 0xF0) != 0)
			{
				m_result.Message = string.Format(MessageResourceAccessor.GetMessage("ESFileChanged"), ((IAssetObject)streamInfo.StreamAsset).Name);
				return true;
			}
			if (cleanBreak && mainVideo != null)
			{
				streamState = m_prjMng.GetDependentFileStateByID(((AbstractAsset)mainVideo.StreamAsset).ID);
				if (((int)streamState & 0xF0) != 0)
				{
					m_result.Message = string.Format(MessageResourceAccessor.GetMessage("ESFileChanged"), ((IAssetObject)mainVideo.StreamAsset).Name);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Linear search over all records. The coding type must match first, then the source path,
		/// .ves timestamps, ES size and time range, then the type-specific parameters. The first
		/// match in Hashtable order wins.
		/// </summary>
		private short GetMUIFile(ClipStreamInfo streamInfo, bool cleanBreak, ClipStreamInfo mainVideo)
		{
			short ret = -1;
			bool result = false;

			IDictionaryEnumerator enum1 = m_partialMUIInfTbl.GetEnumerator();
			AbstractAsset asset = (AbstractAsset)streamInfo.StreamAsset;
			while (enum1.MoveNext())
			{
				result = false;
				PartialMUIInf inf = (PartialMUIInf)enum1.Value;
				if (inf.codingType == asset.CodingType)
				{
					if (CompareMUIFile_Common(inf, streamInfo) == true)
					{
						if (streamInfo.StreamObjectType == ObjectType.Video)
						{
							if (CompareMUIFile_Video(inf, (VideoAsset)asset) == true)
							{
								result = true;
							}
						}
						else
						{
							if (CompareMUIFile_Audio(inf, (AudioAsset)asset, cleanBreak, mainVideo) == true)
							{
								result = true;
							}
						}
					}
				}

				if (result == true)
				{
					// The cached cut's path is rebuilt from the ES file's folder and the stored
					// .mui base name. For example, ES D:\w\s.m2v with the name s-X-0.mui gives
					// D:\w\s-X-0.ves, which the caller then plays instead of the source.
					asset.FilePath = Path.GetDirectoryName(inf.esFilePath) + @"\" + Path.GetFileNameWithoutExtension(inf.muiFilePath) + ".ves";
					inf.asset = asset;
					ret = (short)inf.recordID;
					inf.used = true;
					break;
				}
			}

			return ret;
		}

		/// <summary>
		/// A match needs both the stored 4-bit format code and the frame-rate code to equal the
		/// asset's.
		/// </summary>
		private bool CompareMUIFile_Video(PartialMUIInf inf, VideoAsset asset)
		{
			VideoParam param = (VideoParam)inf.param;
			if (param.videoFormat != asset.VideoFormat)
			{
				return false;
			}
			if (param.frameRate != asset.FrameRateCode)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Audio must match the presentation type, sampling frequency and clean-break flag. With
		/// clean break, the linked main video record must also match mainVideo. That record is then
		/// marked used, so Update keeps it along with the audio.
		/// </summary>
		private bool CompareMUIFile_Audio(PartialMUIInf inf, AudioAsset asset, bool cleanBreak, ClipStreamInfo mainVideo)
		{
			AudioParam param = (AudioParam)inf.param;
			if (param.audioPresentationType != ESGroupInfo.GetAudioPresentationType(asset))
			{
				return false;
			}
			if (param.samplingFrequency != ESGroupInfo.ConvertSamplingFrequency(asset))
			{
				return false;
			}
			if (param.cleanBreak != cleanBreak)
			{
				return false;
			}
			if (cleanBreak == true)
			{
				// The key is cast to ushort so that it matches the table's keys.
				PartialMUIInf mainVideoInf = (PartialMUIInf)m_partialMUIInfTbl[(ushort)param.mainVideoInfID];
				if (CompareMUIFile_Common(mainVideoInf, mainVideo) == false)
				{
					return false;
				}
				VideoAsset vAsset = (VideoAsset)mainVideo.StreamAsset;
				if (CompareMUIFile_Video(mainVideoInf, vAsset) == false)
				{
					return false;
				}

				mainVideoInf.used = true;
			}
			return true;
		}

		/// <summary>
		/// Compares the source ES path by string value. Then it compares the timestamps of that
		/// path plus .ves to the second, the ES size and all five time fields.
		/// </summary>
		private bool CompareMUIFile_Common(PartialMUIInf inf, ClipStreamInfo streamInfo)
		{
			AbstractAsset asset = (AbstractAsset)streamInfo.StreamAsset;
			if (string.Compare(inf.esFilePath, GetESFilePath((AbstractAsset)streamInfo.StreamAsset)) != 0)
			{
				return false;
			}

			// The timestamps come from the same ES-path-plus-.ves file that CreateNewRecord read
			// them from.
			FileInfo fi2 = new FileInfo(GetVesFilePath(inf.esFilePath));

			if (CompareTimeStamp(inf.creationTime, fi2.CreationTime) == false)
			{
				return false;
			}
			if (CompareTimeStamp(inf.lastWriteTime, fi2.LastWriteTime) == false)
			{
				return false;
			}
			
			// FileInfo.Length throws FileNotFoundException when the ES file is gone;
			// CreateMUIFileByMUIGenerator's catch turns that into an error result.
			FileInfo fi1 = new FileInfo(inf.esFilePath);
			if ((long)inf.esFileSize != fi1.Length)
			{
				return false;
			}
			if (CompareTimeInf(inf.timeInf, streamInfo.TimeInf) == false)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Compares only down to the second, so times that differ by less than a second count as
		/// equal.
		/// </summary>
		private bool CompareTimeStamp(TimeStamp ts, DateTime dt)
		{
			if (ts.year == dt.Year
				&& ts.month == dt.Month
				&& ts.day == dt.Day
				&& ts.hour == dt.Hour
				&& ts.minute == dt.Minute
				&& ts.second == dt.Second)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// All five fields must be equal. Because StartTime and EndTime are included, the same
		/// offset and duration on a stream with different bounds needs a new record.
		/// </summary>
		private bool CompareTimeInf(ClipStreamInfo.StreamTimeInf inf1, ClipStreamInfo.StreamTimeInf inf2)
		{
			if (inf1.StartTime == inf2.StartTime
				&& inf1.Offset == inf2.Offset
				&& inf1.Duration == inf2.Duration
				&& inf1.OffsetFromVideo == inf2.OffsetFromVideo
				&& inf1.EndTime == inf2.EndTime)

			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Takes the next ID, records the .ves timestamps and ES size, and stores the cut's .mui
		/// name. After a fresh cut, that name comes from the new .ves path that CreateMUIFile has
		/// put in asset.FilePath. The record starts out marked used.
		/// </summary>
		private PartialMUIInf CreateNewRecord(ClipStreamInfo streamInfo, bool cleanBreak, ClipStreamInfo mainVideo)
		{
			AbstractAsset asset = (AbstractAsset)streamInfo.StreamAsset;

			PartialMUIInf inf = new PartialMUIInf();
			// Post-increment: the record gets the current value and the counter moves on.
			inf.recordID = m_nextRecordID++;
			inf.asset = asset;
			inf.esFilePath = GetESFilePath((AbstractAsset)streamInfo.StreamAsset);

			FileInfo fi2 = new FileInfo(GetVesFilePath(inf.esFilePath));
			SetTimeStamp(ref inf.creationTime, fi2.CreationTime);
			SetTimeStamp(ref inf.lastWriteTime, fi2.LastWriteTime);
			FileInfo fi1 = new FileInfo(inf.esFilePath);
			inf.esFileSize = (ulong)fi1.Length;
			inf.codingType = asset.CodingType;
			inf.timeInf = streamInfo.TimeInf;
			// Stores the file name only; GetPartialFilesName joins it to the ES file's folder.
			inf.muiFilePath = Path.GetFileNameWithoutExtension(asset.FilePath) + ".mui";
			inf.used = true;

			if (streamInfo.StreamObjectType == ObjectType.Video)
			{
				CreateVideoParam_fromAsset(inf, (VideoAsset)asset);
			}
			else
			{
				CreateAudioParam_fromAsset(inf, (AudioAsset)asset, cleanBreak, mainVideo);
			}

			m_partialMUIInfTbl.Add(inf.recordID, inf);

			return inf;
		}

		/// <summary>
		/// For example, D:\w\s.m2v becomes D:\w\s.m2v.ves; the stored timestamps are read from this
		/// path.
		/// </summary>
		private string GetVesFilePath(string esFilePath)
		{
			string ret = esFilePath + ".ves";
			return ret;
		}

		private void CreateVideoParam_fromAsset(PartialMUIInf inf, VideoAsset asset)
		{
			VideoParam param = new VideoParam();
			param.videoFormat = asset.VideoFormat;
			param.frameRate = asset.FrameRateCode;
			inf.param = param;
		}

		/// <summary>
		/// With clean break, the main video must have a record too. An existing match is reused;
		/// otherwise the video is cut with offset 0 and recorded, so the audio record can refer to
		/// it by ID.
		/// </summary>
		private void CreateAudioParam_fromAsset(PartialMUIInf inf, AudioAsset asset, bool cleanBreak, ClipStreamInfo mainVideo)
		{
			AudioParam param = new AudioParam();
			param.audioPresentationType = ESGroupInfo.GetAudioPresentationType(asset);
			param.samplingFrequency = ESGroupInfo.ConvertSamplingFrequency(asset);
			param.cleanBreak = cleanBreak;
			if (param.cleanBreak == true)
			{
				short muiFile = GetMUIFile(mainVideo, false, null);
				if (muiFile == -1)
				{
					// The video is cut with its own TimeInf. If that range is not partial,
					// CreateMUIFile returns without cutting, but the record is still created.
					CreateMUIFile(mainVideo, false, null, 0);
					PartialMUIInf videoInf = CreateNewRecord(mainVideo, false, null);
					muiFile = (short)videoInf.recordID;
				}

				param.mainVideoInfID = (ushort)muiFile;
				param.mainVideoInf = (PartialMUIInf)m_partialMUIInfTbl[(ushort)muiFile];
			}

			inf.param = param;
		}

		/// <summary>
		/// The year fits an Int16 and the other fields fit a byte each.
		/// </summary>
		private void SetTimeStamp(ref TimeStamp ts, DateTime dt)
		{
			ts.year = (Int16)dt.Year;
			ts.month = (byte)dt.Month;
			ts.day = (byte)dt.Day;
			ts.hour = (byte)dt.Hour;
			ts.minute = (byte)dt.Minute;
			ts.second = (byte)dt.Second;
		}

		/// <summary>
		/// Finds the first and last unit of the requested range in the source .ves and points the
		/// asset at a fresh .ves path. MUIRangeController then cuts that unit range into the new
		/// file. Video uses GOP head units for both ends. Audio searches by PTS, and with clean
		/// break the end is aligned to the main video.
		/// </summary>
		private void CreateMUIFile(ClipStreamInfo streamInfo, bool cleanBreak, ClipStreamInfo mainVideo, ulong offsetVideo)
		{
			// To bundle mpls file of which the clips have different play-intervals,
			// this method might be called with unnecessary arguments.
			if (streamInfo.StreamObjectType != ObjectType.Video
				&& streamInfo.StreamObjectType != ObjectType.Audio)
			{
				return;
			}
			// Also returns when the clip's own ObjectType is Audio, whatever the stream type.
			if (streamInfo.ObjectType != ObjectType.Video && streamInfo.ObjectType == ObjectType.Audio)
			{
				return;
			}
			// A video stream that spans its whole range is not cut; an audio stream is cut even
			// then.
			if (IsPartial(streamInfo.TimeInf) == false && streamInfo.StreamObjectType == ObjectType.Video)
			{
				return;
			}

			string xuiFilePath = ((AbstractAsset)streamInfo.StreamAsset).FilePath;
			string esFilePath = null;
			if (streamInfo.StreamObjectType == ObjectType.Video)
			{
				// A video asset may list several ES files; only the first is checked here.
				esFilePath = (string)((VideoAsset)streamInfo.StreamAsset).EsFilePathList[0];
			}
			else
			{
				esFilePath = ((AudioAsset)streamInfo.StreamAsset).EsFilePath;
			}
			string dir = Path.GetDirectoryName(xuiFilePath);
			if (dir.EndsWith(@"\") == false)
			{
				dir += @"\";
			}
			string muiFilePath = dir + Path.GetFileNameWithoutExtension(xuiFilePath) + ".mui";

			// Throws FileNotFoundException for the first missing file, checked in the order ES,
			// source .ves, then its .mui.
			IsFilesExist(xuiFilePath, esFilePath, muiFilePath);

			MUIESType esType = 0;
			// GetESType throws InvalidDataException for coding types it does not map, so an
			// unsupported stream stops here before any file is written.
			GetESType((AbstractAsset)streamInfo.StreamAsset, out esType);

			// The new name is built from the asset's FilePath before that path is changed below.
			string newFilePath = CreateNewFilePath(((AbstractAsset)streamInfo.StreamAsset).FilePath, streamInfo.TimeInf);

			string contentPath = ((AbstractAsset)streamInfo.StreamAsset).FilePath;
			if (m_prgBar != null)
			{
				m_prgBar.UpdateProgressAndStatus(string.Format("During prepare for creating partial mui file.... \n{0}", contentPath), 0);
			}

			// Opens the source .ves unit list for video and audio alike. Each exit path below
			// disposes it, and videoMui for video, before throwing.
			MUIVESInfo audioVes = new MUIVESInfo(((AbstractAsset)streamInfo.StreamAsset).FilePath);
			int startUnit, endUnit;
			if (streamInfo.StreamObjectType == ObjectType.Video)
			{
				VideoAsset vAsset = (VideoAsset)streamInfo.StreamAsset;
				MuiXuiVesInfo videoMui = new MuiXuiVesInfo(((AbstractAsset)streamInfo.StreamAsset).FilePath);
				UnitInfo info = new UnitInfo();
				ulong videoOffsetActualStc = 0;

				// Converts the offset from the nominal timecode clock to the actual clock for the
				// frame rate. At 23.97, 29.97 and 59.94 the two clocks differ; other rates pass
				// through unchanged.
				videoOffsetActualStc = ConvertToActualSTC(streamInfo.TimeInf.Offset, vAsset.FrameRateCode);

				// The cut starts at the head unit of the GOP that holds the offset. That unit's
				// PTS is then looked up in the unit list with a search range of 90000.
				if (videoMui.GetHeadMuiUnitInGopFromActualPts(videoOffsetActualStc, ref info).IsResultSuccess == false)
				{
					string message = null;
					message = string.Format("Failed to create partial MUI File(offset is invalid). {0}", vAsset.Name);
					if (audioVes != null)
					{
						audioVes.Dispose();
					}
					if (videoMui != null)
					{
						videoMui.Dispose();
					}
					throw new InvalidDataException(message);
				}

				startUnit = audioVes.FindUnit(info.PTS, MUIFrameType.FR_UNKNOWN, 90000);

				ulong endTimeOffsetActualStc = ConvertToActualSTC(streamInfo.TimeInf.Offset + streamInfo.TimeInf.Duration, vAsset.FrameRateCode);
				// The end is searched at StartPTS plus the converted offset + duration, whereas
				// the start used the absolute PTS returned for the GOP head.
				endUnit = audioVes.FindUnit(audioVes.StartPTS + (Int64)endTimeOffsetActualStc, MUIFrameType.FR_UNKNOWN, 90000);

				// Unless the end unit found has type 0xFF, the end is moved to the GOP head at
				// that time, so the cut also ends on a GOP boundary.
				if ((int)audioVes.GetUnitInfo(endUnit).Type != 0xFF)
				{
					UnitInfo eInfo = new UnitInfo();
					if (videoMui.GetHeadMuiUnitInGopFromActualPts(endTimeOffsetActualStc, ref eInfo).IsResultSuccess == false)
					{
						string message = null;
						message = string.Format("Failed to create partial MUI File(duration is invalid). {0}", vAsset.Name);
						if (audioVes != null)
						{
							audioVes.Dispose();
						}
						if (videoMui != null)
						{
							videoMui.Dispose();
						}
						throw new InvalidDataException(message);
					}
					endUnit = audioVes.FindUnit(eInfo.PTS, MUIFrameType.FR_UNKNOWN, 90000);
				}
				if (videoMui != null)
				{
					videoMui.Dispose();
				}
				// From here on the asset refers to the new cut, although the file is only written
				// later by OutPut.
				vAsset.FilePath = newFilePath;
			}
			else
			{
				MUIFrameType findType;
				// AC3, DLL and DTS search for the start with frame type 0; other audio types use
				// FR_UNKNOWN.
				if (audioVes.Type == MUIESType.AC3 || audioVes.Type == MUIESType.DLL || audioVes.Type == MUIESType.DTS)
				{
					findType = 0;
				}
				else
				{
					findType = MUIFrameType.FR_UNKNOWN;
				}

				ulong offset = streamInfo.TimeInf.Offset;
				// Audio searches use a wider range: 90000 * 100 = 9,000,000.
				long effectiveRange = 90000 * 100;

				// For audio, the offset is added to StartPTS directly, with no clock conversion as
				// video has.
				startUnit = audioVes.FindUnit(audioVes.StartPTS + (Int64)offset, findType, effectiveRange);

				// Change unit search way to get closer one to End Point of Clean Break
				if (audioVes.Type == MUIESType.AC3)
				{
					findType = MUIFrameType.FR_UNKNOWN;
				}

				if (cleanBreak == true)
				{
					// The clean-break end depends on the start unit's actual PTS and on
					// offsetVideo. A negative result throws here with its own message.
					endUnit = GetCleanBreakUnit(mainVideo, audioVes, findType, (Int64)offsetVideo, audioVes.GetUnitInfo(startUnit).PTS, effectiveRange);
					if (0 > endUnit)
					{
						AbstractAsset aAsset = (AbstractAsset)streamInfo.StreamAsset;
						string message = string.Format("Failed to crean break unit(Seamless Connection), Audio ES or range specified of time(offset or duration) is invalid. {0}", aAsset.Name);
						if (audioVes != null)
						{
							audioVes.Dispose();
						}
						throw new InvalidDataException(message);
					}
				}
				else
				{
					// Without clean break, the end is offset + duration after StartPTS.
					// GetAudioUnitInfoPTS may pick the stream's last unit instead when that unit
					// is nearer.
					ulong endPTS = streamInfo.TimeInf.Offset + streamInfo.TimeInf.Duration;
					endUnit = GetAudioUnitInfoPTS(audioVes, audioVes.StartPTS + (Int64)endPTS, findType, effectiveRange);
				}

				((AudioAsset)streamInfo.StreamAsset).FilePath = newFilePath;
			}

			if (audioVes != null)
			{
				audioVes.Dispose();
			}

			// Any negative unit index stops the call before cutting; the source .ves has already
			// been disposed above.
			if (0 > startUnit || 0 > endUnit)
			{
				AbstractAsset aAsset = (AbstractAsset)streamInfo.StreamAsset;
				string message = string.Format("Failed to create partial MUI File(offset or duraion is invalid). {0}", aAsset.Name);
				throw new InvalidDataException(message);
			}
			// OutPut blocks until the cut completes, fails or is cancelled, and its result
			// replaces m_result. The path is added even when the cut failed, so ErrorUpdate also
			// removes a partly written output.
			m_result = m_muiRangeController.OutPut(contentPath, newFilePath, startUnit, endUnit);
			m_newFileList.Add(newFilePath);
		}

		/// <summary>
		/// Works out where the audio cut must end to line up with the end of the main video: the
		/// video .ves duration + the start unit's PTS - offsetVideo. For example, duration 900000,
		/// start PTS 1000000 and offsetVideo 0 give 1900000. The unit nearest that point is taken
		/// first.
		/// </summary>
		private int GetCleanBreakUnit(ClipStreamInfo mainVideo, MUIVESInfo ves, MUIFrameType findType, Int64 offsetVideo, Int64 offset, long effectiveRange)
		{

			// Opens the main video's .ves to read its duration and its EndPTSExt parameter.
			MUIVESInfo audioVes = new MUIVESInfo(((AbstractAsset)mainVideo.StreamAsset).FilePath);
			long readOutStartPtsVideo = audioVes.Duration + offset - offsetVideo;

			int endUnit = GetAudioUnitInfoPTS(ves, readOutStartPtsVideo, findType, effectiveRange);
			MUIUnitInfo info = ves.GetUnitInfo(endUnit);
			if (null != info)
			{
				// If the candidate starts before the point, or exactly at it while EndPTSExt
				// parses to a positive int, the next unit is used instead. When there is no next
				// unit, an FR_CORE search at the point is used. A candidate of type 0xFF, or an
				// index with no unit info, gives -1.
				if ((info.PTS < readOutStartPtsVideo) || ((info.PTS == readOutStartPtsVideo) && (0 < int.Parse(audioVes.GetParamString("EndPTSExt")))))
				{
					if (0xFF == (int)info.Type)
					{
						endUnit = -1;
					}
					else
					{
						//return next unit
						endUnit = ves.GetNextUnit(endUnit, findType);

						//If next unit doesn't find, return AudioUnitInfo unit(0xFF) for create partial ves
						if (-1 == endUnit)
						{
							endUnit = ves.FindUnit(readOutStartPtsVideo, MUIFrameType.FR_CORE, effectiveRange);
						}
					}
					if (null == ves.GetUnitInfo(endUnit))
					{
						endUnit = -1;
					}
				}
			}
			if (audioVes != null)
			{
				audioVes.Dispose();
			}
			return endUnit;
		}
		/// <summary>
		/// Returns false when any of the .mui, .ves or .xui is missing. DeletePartialFiles then
		/// removes the rest, but does nothing for full-range records.
		/// </summary>
		private bool CheckPartialFilesExist(PartialMUIInf inf)
		{
			string muiFilePath;
			string vesFilePath;
			string vesHeaderFilePath;
			GetPartialFilesName(inf, out muiFilePath, out vesHeaderFilePath, out vesFilePath);

			if (CheckESFileExist(muiFilePath) == false)
			{
				DeletePartialFiles(inf);
				return false;
			}
			if (CheckESFileExist(vesFilePath) == false)
			{
				DeletePartialFiles(inf);
				return false;
			}
			if (CheckESFileExist(vesHeaderFilePath) == false)
			{
				DeletePartialFiles(inf);
				return false;
			}
			return true;
		}

		/// <summary>
		/// All three files share the .mui base name and sit in the ES file's folder. For example,
		/// ES D:\w\s.m2v with s-X-0.mui gives D:\w\s-X-0.mui, D:\w\s-X-0.xui and D:\w\s-X-0.ves.
		/// </summary>
		private void GetPartialFilesName(PartialMUIInf inf, out string muiFilePath, out string xuiFilePath, out string vesFilePath)
		{
			string dir = Path.GetDirectoryName(inf.esFilePath);
			muiFilePath = dir + @"\" + inf.muiFilePath;
			xuiFilePath = dir + @"\" + Path.GetFileNameWithoutExtension(inf.muiFilePath) + ".xui";
			vesFilePath = dir + @"\" + Path.GetFileNameWithoutExtension(inf.muiFilePath) + ".ves";
		}

		/// <summary>
		/// For a partial range, deletes the record's .mui, .xui, .ves and .aumap, and logs each
		/// deletion to the Simulate log only for appCentor. Exceptions from File.Delete propagate
		/// to the caller.
		/// </summary>
		private void DeletePartialFiles(PartialMUIInf inf)
		{
			if (IsPartial(inf.timeInf) == false)
			{
				return;
			}
			string muiFilePath;
			string vesFilePath;
			string vesHeaderFilePath;
			GetPartialFilesName(inf, out muiFilePath, out vesHeaderFilePath, out vesFilePath);

			if (CheckESFileExist(muiFilePath))
			{
				File.Delete(muiFilePath);
				if (m_moduleType == ModuleType.appCentor)
				{
					LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Info, "FileWasDeleted", muiFilePath);
				}
			}
			if (CheckESFileExist(vesHeaderFilePath))
			{
				File.Delete(vesHeaderFilePath);
				if (m_moduleType == ModuleType.appCentor)
				{
					LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Info, "FileWasDeleted", vesHeaderFilePath);
				}
			}
			if (CheckESFileExist(vesFilePath))
			{
				File.Delete(vesFilePath);
				if (m_moduleType == ModuleType.appCentor)
				{
					LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Info, "FileWasDeleted", vesFilePath);
				}
			}

			// delete aumap too
			string aupamFilePath = Path.GetDirectoryName(muiFilePath) + @"\" + Path.GetFileNameWithoutExtension(muiFilePath) + ".aumap";
			if (CheckESFileExist(aupamFilePath))
			{
				File.Delete(aupamFilePath);
				if (m_moduleType == ModuleType.appCentor)
				{
					LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Info, "FileWasDeleted", aupamFilePath);
				}
			}
		}

		private void IsFilesExist(string vesFilePath, string esFilePath, string muiFilePath)
		{
			if (CheckESFileExist(esFilePath) == false)
			{
				string message = string.Format("ES File is not found.({0})", esFilePath);
				throw new FileNotFoundException(message, esFilePath);
			}
			if (CheckESFileExist(vesFilePath) == false)
			{
				string message = string.Format("VES File is not found.({0})", vesFilePath);
				throw new FileNotFoundException(message, vesFilePath);
			}
			if (CheckESFileExist(muiFilePath) == false)
			{
				string message = string.Format("MUI File is not found.({0})", muiFilePath);
				throw new FileNotFoundException(message, muiFilePath);
			}
		}

		/// <summary>
		/// A null or empty path, or one that FileInfo rejects with a SystemException, counts as
		/// missing and does not throw.
		/// </summary>
		private bool CheckESFileExist(string esFile)
		{
			if (esFile == null || esFile.Length == 0)
			{
				return false;
			}
			bool ret = false;

			try
			{
				FileInfo fi = new FileInfo(esFile);
				ret = fi.Exists;
			}
			catch (SystemException)
			{
				//INTEGRATION IGNORE
			}
			return ret;
		}

		#region CalculateUnit Stuff
		/// <summary>
		/// Finds the unit for pts. It returns the stream's last unit instead, found at StartPTS +
		/// Duration with FR_CORE, when pts is at or past that unit or when that unit is nearer. For
		/// example, last unit PTS 5000, pts 4900 and found unit PTS 4700 give distances 100 and
		/// 200, so the last unit wins.
		/// </summary>
		private int GetAudioUnitInfoPTS(MUIVESInfo audioVes, Int64 pts, MUIFrameType findType, long effectiveRange)
		{
			int retUnit = -1;

			int endUnit = audioVes.FindUnit(audioVes.StartPTS + audioVes.Duration, MUIFrameType.FR_CORE, effectiveRange);
			MUIUnitInfo endInfo = audioVes.GetUnitInfo(endUnit);
			if (endInfo.PTS <= pts)
			{
				retUnit = endUnit;
			}
			else
			{
				retUnit = audioVes.FindUnit(pts, findType, effectiveRange);
				MUIUnitInfo unitInfo = audioVes.GetUnitInfo(retUnit);
				ulong durationFromnitInfo_to_pts = (ulong)Math.Abs(unitInfo.PTS - pts);
				ulong durationFromEndInfo_to_pts = (ulong)Math.Abs(endInfo.PTS - pts);
				if (durationFromEndInfo_to_pts < durationFromnitInfo_to_pts)
				{
					retUnit = endUnit;
				}
			}
			return retUnit;
		}

		/// <summary>
		/// Maps the asset's coding type to the cutter's ES type; unmapped types throw
		/// InvalidDataException.
		/// </summary>
		private void GetESType(AbstractAsset asset, out MUIESType esType)
		{
			switch (asset.CodingType)
			{
				case CodingType.Video_MPEG2:
					esType = MUIESType.MPEG2;
					break;
				case CodingType.Video_MPEG4AVC:
					esType = MUIESType.AVC;
					break;
				case CodingType.Video_VC1:
					esType = MUIESType.VC1;
					break;
				case CodingType.Audio_Wave:
					esType = MUIESType.LPCM;
					break;
				case CodingType.Audio_DolbyDigitalPlus_Primary:
					esType = MUIESType.DDP;
					break;
				case CodingType.Audio_DolbyLossless:
					esType = MUIESType.DLL;
					break;
				case CodingType.Audio_AC3:
					esType = MUIESType.AC3;
					break;
				case CodingType.Audio_DTS:
					esType = MUIESType.DTS;
					break;
				case CodingType.Audio_DTSHD:
					esType = MUIESType.DTS_HD;
					break;
				default:
				throw new InvalidDataException("Invalid ES Type");
			}

		}
		#endregion CalculateUnit Stuff

		#region Utility for CreateNewFilePath
		/// <summary>
		/// 元となるファイルパス、Timeに合った名前のファイル名を作成して返却。
		/// </summary>
		/// <param name="path">元となるファイルパス</param>
		/// <param name="timeInf">Timeの情報</param>
		/// <returns>新しいファイルパス</returns>
		private string CreateNewFilePath(string path, ClipStreamInfo.StreamTimeInf timeInf)
		{
			string newPath;
			// Offset, duration and OffsetFromVideo each become 16 hex digits. For example, offset
			// 0x1000, duration 0x2000 and 0 on D:\w\s.ves give
			// D:\w\s-0000000000001000_0000000000002000_0000000000000000-0.ves.
			string time = string.Format("{0:X16}_{1:X16}_{2:X16}", timeInf.Offset, timeInf.Duration, timeInf.OffsetFromVideo);
			string tmpPath = Path.GetDirectoryName(path) + @"\" + Path.GetFileNameWithoutExtension(path) + "-" + time;
			// The first free counter value is taken, so repeated cuts of the same range sit side
			// by side and no file is overwritten.
			for (ulong i = 0; i < UInt64.MaxValue; ++i)
			{
				newPath = tmpPath + "-" + i.ToString() + ".ves";
				if (File.Exists(newPath) == false)
				{
					return newPath;
				}
			}
			return null;
		}

		/// <summary>
		/// Reads the clock value as a timecode in the nominal mode for the frame rate. It then
		/// rebuilds the clock from the same hours, minutes, seconds and frames in the actual mode.
		/// When both modes are the same, the value is returned unchanged.
		/// </summary>
		private ulong ConvertToActualSTC(ulong srcValue, VideoFrameRate frameRate)
		{
			ulong retVal = srcValue;
			TCFrameMode srcTc = ConvertToTCFrameMode(frameRate, false);
			TCFrameMode dstTc = ConvertToTCFrameMode(frameRate, true);

			if (srcTc != dstTc)
			{
				ConvertTime srcConvertTime = new ConvertTime((TCFrameMode)srcTc);
				ConvertTime dstConvertTime = new ConvertTime((TCFrameMode)dstTc);

				// The value is cast to UInt32 before conversion, so only its low 32 bits are used.
				srcConvertTime.SystemTimeClock = (UInt32)srcValue;
				dstConvertTime.Hour = srcConvertTime.Hour;
				dstConvertTime.Minute = srcConvertTime.Minute;
				dstConvertTime.Second = srcConvertTime.Second;
				dstConvertTime.Frame = srcConvertTime.Frame;

				retVal = dstConvertTime.SystemTimeClock;
			}

			return retVal;
		}

		/// <summary>
		/// Only 23.97, 29.97 and 59.94 have a separate actual mode. 24, 25 and 50 map to one mode
		/// either way, and any other rate maps to TC_Rate_Unknown for both, so ConvertToActualSTC
		/// leaves these values unchanged.
		/// </summary>
		private TCFrameMode ConvertToTCFrameMode(VideoFrameRate frameRate, bool bActual)
		{
			TCFrameMode retVal;
			if (VideoFrameRate.Rate_23_97 == frameRate)
			{
				if (bActual)
				{
					retVal = TCFrameMode.TC_Rate_23_976_Actual;
				}
				else
				{
					retVal = TCFrameMode.TC_Rate_23_976;
				}
			}
			else if (VideoFrameRate.Rate_24_00 == frameRate)
			{
				retVal = TCFrameMode.TC_Rate_24;
			}
			else if (VideoFrameRate.Rate_25_00 == frameRate)
			{
				retVal = TCFrameMode.TC_Rate_25;
			}
			else if (VideoFrameRate.Rate_29_97 == frameRate)
			{
				if (bActual)
				{
					retVal = TCFrameMode.TC_Rate_29_97_Actual;
				}
				else
				{
					retVal = TCFrameMode.TC_Rate_29_97DF;
				}
			}
			else if (VideoFrameRate.Rate_50_00 == frameRate)
			{
				retVal = TCFrameMode.TC_Rate_50;
			}
			else if (VideoFrameRate.Rate_59_94 == frameRate)
			{
				if (bActual)
				{
					retVal = TCFrameMode.TC_Rate_59_94_Actual;
				}
				else
				{
					retVal = TCFrameMode.TC_Rate_59_94;
				}
			}
			else
			{
				retVal = TCFrameMode.TC_Rate_Unknown;
			}
			return retVal;
		}
		#endregion

		/// <summary>
		/// A range is whole only when the offset is 0 and the duration equals EndTime - StartTime.
		/// For example, start 100, end 1100, offset 0 and duration 1000 is whole; an offset of 10
		/// or a duration of 900 makes it partial.
		/// </summary>
		private bool IsPartial(ClipStreamInfo.StreamTimeInf timeInf)
		{
			if (timeInf.Offset == 0 && timeInf.Duration == (timeInf.EndTime - timeInf.StartTime))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The three video types use the first entry of EsFilePathList; any other coding type is
		/// treated as audio.
		/// </summary>
		private string GetESFilePath(AbstractAsset asset)
		{
			string esFilePath = null;
			if (asset.CodingType == CodingType.Video_MPEG2 || asset.CodingType == CodingType.Video_MPEG4AVC || asset.CodingType == CodingType.Video_VC1)
			{
				esFilePath = (string)((VideoAsset)asset).EsFilePathList[0];
			}
			else
			{
				esFilePath = ((AudioAsset)asset).EsFilePath;
			}

			return esFilePath;
		}

		#region DisposeStuff
		/// <summary>
		/// Deletes the files of every record with a partial range, then the index file. The
		/// in-memory table is left as it is.
		/// </summary>
		public void DeleteAllFiles()
		{
			IDictionaryEnumerator enum1 = m_partialMUIInfTbl.GetEnumerator();
			while (enum1.MoveNext())
			{
				PartialMUIInf inf = (PartialMUIInf)enum1.Value;
				DeletePartialFiles(inf);
			}
			if (File.Exists(m_indexFilePath))
			{
				File.Delete(m_indexFilePath);
			}
		}
		#endregion DisposeStuff
		#endregion

		#region Private Class
		/// <summary>
		/// Runs the range cutter as a blocking call. It starts the cutter with a callback and then
		/// polls every 200 ms until the callback sets m_done or m_result stops being a success.
		/// </summary>
		private class MUIRangeController
		{
			private const int POLLING_INTERVAL = 200;

			private MUIRangeCtrl m_muiRangeCtrl = null;
			private ProgressBar m_prgBar = null;
			/// <summary>
			/// The delegate is created once and kept in a field, so the same instance stays
			/// reachable across every cut.
			/// </summary>
			private CallBackFunc m_callBack = null;

			private bool m_done = false;
			private AuthAppResult m_result = null;

			public MUIRangeController(ProgressBar prgBar)
			{
				m_prgBar = prgBar;

				m_muiRangeCtrl = new MUIRangeCtrl();
				m_callBack = new CallBackFunc(MyCallBack);
				m_result = new AuthAppResult(AuthAppResultCode.Success);
			}

			/// <summary>
			/// Resets the state and subscribes to the progress bar's cancel event for the length of
			/// the cut. The range is passed as a start and a count of end - start; for example,
			/// units 120 to 480 give SetRange(120, 360).
			/// </summary>
			public AuthAppResult OutPut(string vesFilePath_in, string vesFilePath_out, int start, int end)
			{
				m_result.Code = AuthAppResultCode.Success;
				m_done = false;

				if (m_prgBar != null)
				{
					m_prgBar.UpdateProgressAndStatus(string.Format("During crate partial mui file.... \n{0}", vesFilePath_in), 0);
					m_prgBar.CancelClientProcess += new CancelHandler(CancelHandler);
				}


				m_muiRangeCtrl.SourcePath = vesFilePath_in;
				m_muiRangeCtrl.DestPath = vesFilePath_out;
				m_muiRangeCtrl.SetRange(start, (end - start));
				m_muiRangeCtrl.OutText = false;
				m_muiRangeCtrl.Start(m_callBack);
				do
				{
					Thread.Sleep(POLLING_INTERVAL);

				} while (m_done == false && m_result.IsResultSuccess);

				if (m_prgBar != null)
				{
					// Unsubscribing with a new delegate for the same method and target removes the
					// earlier subscription.
					m_prgBar.CancelClientProcess -= new CancelHandler(CancelHandler);
				}

				return m_result;
			}

			public void Clear()
			{
				m_muiRangeCtrl = null;
			}

			/// <summary>
			/// S_DONE sets progress to 100 and ends the wait. Any error other than E_ABORTED stores
			/// its message with MUIFileCreateError. Other messages set progress to Perc * 100.
			/// </summary>
			private int MyCallBack(MUIStatusMsg StsMsg)
			{
				if (StsMsg.MsgType == MUIMessageType.STATUS &&
					StsMsg.StatusNum == MUIStatusCode.S_DONE)
				{
					if (m_prgBar != null)
					{
						m_prgBar.UpdateProgress(100);
					}
					m_done = true;
				}
				else if (StsMsg.MsgType == MUIMessageType.ERROR)
				{
					if (StsMsg.StatusNum != MUIStatusCode.E_ABORTED)
					{
						m_result.Message = StsMsg.pMsgStr;
						m_result.Code = AuthAppResultCode.MUIFileCreateError;
					}
				}
				else
				{
					if (m_prgBar != null)
					{
						m_prgBar.UpdateProgress((int)(StsMsg.Perc * 100));
					}
				}
				return 0;
			}

			/// <summary>
			/// Stops the cutter and marks the result Cancel with a message, which OutPut then
			/// returns.
			/// </summary>
			private void CancelHandler()
			{
				m_muiRangeCtrl.Cancel();
				m_result.Message = MessageResourceAccessor.GetMessage("MakingOfPartialMuiFileWasCanceled");
				m_result.Code = AuthAppResultCode.Cancel;
			}
		}

		/// <summary>
		/// A missing index counts as success with nothing loaded. On any read error, the index file
		/// is deleted after both streams are closed.
		/// </summary>
		private class IndexFileReader
		{
			public IndexFileReader()
			{
			}

			public AuthAppResult Read(string indexFilePath, ref Hashtable partialMUIInfTbl, ProjectInfoAsset projectInfoAsset)
			{
				AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);
				if (File.Exists(indexFilePath) == false)
				{
					return ret;
				}

				FileStream fs = null;
				BinaryReader br = null;

				try
				{
					fs = new FileStream(indexFilePath, FileMode.Open);
					br = new BinaryReader(fs);
					ReadRecords(br, ref partialMUIInfTbl, projectInfoAsset);
				}
				catch (Exception e)
				{
					ret.Message = e.Message + " " + indexFilePath;
					ret.Code = AuthAppResultCode.Error;
				}
				finally
				{
					if (fs != null)
					{
						fs.Close();
					}
					if (br != null)
					{
						br.Close();
					}
					// The delete runs in finally after both closes, so the next Init starts with
					// no index.
					if (ret.IsResultSuccess == false)
					{
						File.Delete(indexFilePath);
					}
				}
				return ret;
			}


			/// <summary>
			/// The layout is big-endian: 15 bytes of version text, a 2-byte record count, then per
			/// record a 4-byte length followed by that many bytes. CBitAccess parses each record
			/// body bit by bit over a 4 KiB + 2 buffer.
			/// </summary>
			private void ReadRecords(BinaryReader br, ref Hashtable partialMUIInfTbl, ProjectInfoAsset projectInfoAsset)
						{
				byte[] buffer = new byte[4 * 1024 + 2];
				CBitAccess ba = new CBitAccess(buffer);
				int len = br.Read(buffer, 0, LENGTH_VERSION_NUMBER);
				string vesion = Encoding.UTF8.GetString(buffer, 0, LENGTH_VERSION_NUMBER);
				int numOfRecords = (ushort)ReadInt16(br);

				int recordLength = 0;
				int totalReadLen = 0;
				int len1 = 0;
				for (int i = 0; i < numOfRecords; ++i)
				{
					recordLength = ReadInt32(br);
					// Each record body is read whole and then parsed from bit 0. A short read
					// throws, which makes Read report an error and delete the index.
					len = br.Read(buffer, 0, recordLength);
					if (len != recordLength)
					{
						throw new InvalidDataException("file read error.");
					}
					ba.SetStartBit(0);
					totalReadLen = 0;

					PartialMUIInf inf = new PartialMUIInf();
					inf.recordID = (ushort)ba.GetValue(16);
					// totalReadLen tracks the byte offset alongside the bit reader, so the UTF-8
					// paths can be decoded from the buffer and the reader moved past them. The
					// fixed part is 2+7+7+8+1+40 = 65 bytes, so the ES path length is at byte 65
					// and its text starts at byte 67.
					totalReadLen += 2;

					ReadDateTime(ref inf.creationTime, ba);
					totalReadLen += 7;
					ReadDateTime(ref inf.lastWriteTime, ba);
					totalReadLen += 7;

					inf.esFileSize = ba.GetValue(64);
					totalReadLen += 8;

					inf.codingType = (CodingType)ba.GetValue(8);
					totalReadLen++;

					inf.timeInf.StartTime = ba.GetValue(64);
					inf.timeInf.Offset = ba.GetValue(64);
					inf.timeInf.Duration = ba.GetValue(64);
					inf.timeInf.OffsetFromVideo = ba.GetValue(64);
					inf.timeInf.EndTime = ba.GetValue(64);
					totalReadLen += 8 * 5;

					len1 = (int)ba.GetValue(16);
					totalReadLen += 2;
					inf.esFilePath = Encoding.UTF8.GetString(buffer, totalReadLen, len1);
					totalReadLen += len1;
					ba.SetStartBit(totalReadLen * 8);

					len1 = (int)ba.GetValue(8);
					totalReadLen++;
					// The .mui name has a 1-byte length, so its UTF-8 form holds at most 255
					// bytes.
					inf.muiFilePath = Encoding.UTF8.GetString(buffer, totalReadLen, len1);
					totalReadLen += len1;
					ba.SetStartBit(totalReadLen * 8);



					if (inf.codingType == CodingType.Video_MPEG2 ||
						inf.codingType == CodingType.Video_MPEG4AVC ||
						inf.codingType == CodingType.Video_VC1)
					{
						ReadVideoParam(inf, ba);
					}
					else
					{
						ReadAudioParam(inf, ba);
					}

					// Hashtable.Add throws on a duplicate record ID, which fails the whole read.
					partialMUIInfTbl.Add(inf.recordID, inf);
				}
			}

			/// <summary>
			/// Same order as WriteDateTime: a 2-byte year, then month, day, hour, minute and second
			/// at one byte each.
			/// </summary>
			private static void ReadDateTime(ref TimeStamp timeStamp, CBitAccess ba)
			{
				timeStamp.year = (Int16)ba.GetValue(16);
				timeStamp.month = (byte)ba.GetValue(8);
				timeStamp.day = (byte)ba.GetValue(8);
				timeStamp.hour = (byte)ba.GetValue(8);
				timeStamp.minute = (byte)ba.GetValue(8);
				timeStamp.second = (byte)ba.GetValue(8);
			}


			/// <summary>
			/// The format is in the high nibble and the frame rate in the low nibble, as
			/// WriteVideoParam packs them.
			/// </summary>
			private static void ReadVideoParam(PartialMUIInf inf, CBitAccess ba)
			{
				VideoParam param = new VideoParam();

				param.videoFormat = (VideoFormatCode)ba.GetValue(4);
				param.frameRate = (VideoFrameRate)ba.GetValue(4);

				inf.param = param;
			}

			/// <summary>
			/// Four bytes: a presentation-type nibble, a sampling-frequency nibble, a clean-break
			/// byte where any nonzero value means true, and a 2-byte main video record ID.
			/// </summary>
			private static void ReadAudioParam(PartialMUIInf inf, CBitAccess ba)
			{
				AudioParam param = new AudioParam();

				param.audioPresentationType = (byte)ba.GetValue(4);
				param.samplingFrequency = (int)ba.GetValue(4);
				byte t = (byte)ba.GetValue(8);
				if (t == 0)
				{
					param.cleanBreak = false;
				}
				else
				{
					param.cleanBreak = true;
				}
				param.mainVideoInfID = (ushort)ba.GetValue(16);

				inf.param = param;
			}

			/// <summary>
			/// Big-endian, high byte first. For example, bytes 0x01 0x02 give 0x0102 = 258.
			/// </summary>
			private static Int16 ReadInt16(BinaryReader br)
			{
				byte[] bytes = br.ReadBytes(2);
				Int16 data = (Int16)(bytes[1] | ((bytes[0] << 8) & 0xFF00));
				return data;
			}

			/// <summary>
			/// Big-endian over 4 bytes. For example, 00 00 01 00 gives 256.
			/// </summary>
			private static Int32 ReadInt32(BinaryReader br)
			{
				byte[] bytes = br.ReadBytes(4);
				Int32 data = (Int32)(bytes[3] | ((bytes[2] << 8) & 0xFF00) | ((bytes[1] << 16) & 0xFF0000) | ((bytes[0] << 24) & 0XFF000000));
				return data;
			}
		}

		/// <summary>
		/// Builds each part in m_buff and flushes it to the stream with WriteBuff. FileMode.Create
		/// truncates any existing index; the open happens outside the try, so a failure to open
		/// throws to Update's caller.
		/// </summary>
		private class IndexFileWriter
		{
			private byte[] m_buff = null;
			private uint m_buffOffset = 0;
			private BinaryWriter m_bw = null;

			public IndexFileWriter()
			{
			}

			public AuthAppResult Write(string indexFilePath, Hashtable partialMUIInfTbl, ProjectInfoAsset projectInfoAsset)
			{
				AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);

				FileStream fs = new FileStream(indexFilePath, FileMode.Create);
				m_bw = new BinaryWriter(fs);
				try
				{
					m_buff = new byte[4 * 1024];

					// Records are renumbered 0 to n-1 in enumeration order before writing. Audio
					// records write their main video's new ID through mainVideoInf, so the links
					// still point at the right records.
					ushort id = 0;
					IDictionaryEnumerator enum1 = partialMUIInfTbl.GetEnumerator();
					while (enum1.MoveNext())
					{
						PartialMUIInf inf = (PartialMUIInf)enum1.Value;
						inf.recordID = id++;
					}

					WriteRecords(partialMUIInfTbl, projectInfoAsset);
				}
				catch (Exception e)
				{
					ret.Message = e.Message + " " + indexFilePath;
					ret.Code = AuthAppResultCode.Error;
				}
				finally
				{
					if (fs != null)
					{
						fs.Close();
					}
					if (m_bw != null)
					{
						m_bw.Close();
					}
				}
				return ret;
			}

			/// <summary>
			/// Header: the version padded with zero bytes to 15, then a 2-byte count. Each record
			/// is a 4-byte length, then its fields in the order ReadRecords parses them. Every
			/// record is flushed on its own, so the 4 KiB buffer only ever holds one record.
			/// </summary>
			public void WriteRecords(Hashtable partialMUIInfTbl, ProjectInfoAsset projectInfoAsset)
			{
				// SetString writes one byte per char and keeps only the low 8 bits of each.
				SetString(projectInfoAsset.ApplicationVersion);
				for (int i = 0; i < LENGTH_VERSION_NUMBER - projectInfoAsset.ApplicationVersion.Length; i++)
				{
					SetInteger((byte)0);
				}

				SetInteger((short)partialMUIInfTbl.Count);
				WriteBuff();

				IDictionaryEnumerator enum1 = partialMUIInfTbl.GetEnumerator();
				while (enum1.MoveNext())
				{
					PartialMUIInf inf = (PartialMUIInf)enum1.Value;
					byte[] esFilePath = null;
					esFilePath = System.Text.Encoding.UTF8.GetBytes(inf.esFilePath);
					byte[] muiFilePath = null;
					muiFilePath = System.Text.Encoding.UTF8.GetBytes(inf.muiFilePath);

					// The length does not count its own 4 bytes. For example, a video record with
					// a 20-byte ES path and a 12-byte .mui name gives 65 + 2 + 1 + 20 + 12 + 1 =
					// 101.
					int recordLength = COMMON_RECORD_LENGTH_WITHOUT_FILEPATH + LENGTH_ES_FILEPATH_LENGTH + LENGTH_MUI_FILEPATH_LENGTH + esFilePath.Length + muiFilePath.Length;
					if ((inf.codingType == CodingType.Video_MPEG2 ||
						inf.codingType == CodingType.Video_MPEG4AVC ||
						inf.codingType == CodingType.Video_VC1))
					{
						recordLength += (int)LENGTH_VIDEO_PARAM;
					}
					else
					{
						recordLength += (int)LENGTH_AUDIO_PARAM;
					}
					SetInteger((int)recordLength);

					SetInteger((short)inf.recordID);
					WriteDateTime(inf.creationTime);
					WriteDateTime(inf.lastWriteTime);
					SetInteger((Int64)inf.esFileSize);
					SetInteger((byte)inf.codingType);
					SetInteger((Int64)inf.timeInf.StartTime);
					SetInteger((Int64)inf.timeInf.Offset);
					SetInteger((Int64)inf.timeInf.Duration);
					SetInteger((Int64)inf.timeInf.OffsetFromVideo);
					SetInteger((Int64)inf.timeInf.EndTime);

					SetInteger((short)esFilePath.Length);
					SetByteArray(esFilePath);
					SetInteger((byte)muiFilePath.Length);
					SetByteArray(muiFilePath);

					if ((inf.codingType == CodingType.Video_MPEG2 ||
						inf.codingType == CodingType.Video_MPEG4AVC ||
						inf.codingType == CodingType.Video_VC1))
					{
						WriteVideoParam((VideoParam)inf.param);
					}
					else
					{
						WriteAudioParam((AudioParam)inf.param);
					}
					WriteBuff();
				}
			}

			private void WriteDateTime(TimeStamp ts)
			{
				SetInteger((Int16)ts.year);
				SetInteger((byte)ts.month);
				SetInteger((byte)ts.day);
				SetInteger((byte)ts.hour);
				SetInteger((byte)ts.minute);
				SetInteger((byte)ts.second);
			}

			private void WriteVideoParam(VideoParam param)
			{
				byte v;
				// The format goes in the high nibble and the frame rate in the low nibble; a
				// frame-rate code above 15 would run into the format bits.
				v = (byte)((byte)param.videoFormat << 4 | (byte)param.frameRate);
				SetInteger((byte)v);
			}

			private void WriteAudioParam(AudioParam param)
			{
				byte a;
				a = (byte)((byte)param.audioPresentationType << 4 | (byte)param.samplingFrequency);
				SetInteger((byte)a);
				SetInteger((byte)(param.cleanBreak == true ? 1 : 0));
				if (param.cleanBreak == true)
				{
					// The linked video's current recordID, renumbered in Write, is saved here, not
					// the stored mainVideoInfID.
					SetInteger((short)param.mainVideoInf.recordID);
				}
				else
				{
					SetInteger((short)0);
				}
			}

			private void SetString(string val)
			{
				for (int i = 0; i < val.Length; i++)
				{
					m_buff[m_buffOffset + i] = (byte)val[i];
				}

				m_buffOffset += (uint)(val.Length);
			}

			private void SetByteArray(byte[] val)
			{
				Array.Copy(val, 0, m_buff, m_buffOffset, val.Length);
				m_buffOffset += (uint)(val.Length);
			}

			private void SetInteger(byte val)
			{
				m_buff[m_buffOffset++] = val;
			}

			private void SetInteger(Int16 val)
			{
				for (uint i = 0; i < 2; ++i)
				{
					// Big-endian, high byte first; for example, 258 is written as 0x01 0x02.
					m_buff[m_buffOffset + i] = (byte)(val >> ((byte)((1 - i) * 8)));
				}
				m_buffOffset += 2;
			}

			private void SetInteger(Int32 val)
			{
				for (uint i = 0; i < 4; ++i)
				{
					m_buff[m_buffOffset + i] = (byte)(val >> ((byte)((3 - i) * 8)));
				}
				m_buffOffset += 4;
			}

			private void SetInteger(Int64 val)
			{
				for (uint i = 0; i < 8; ++i)
				{
					m_buff[m_buffOffset + i] = (byte)(val >> ((byte)((7 - i) * 8)));
				}
				m_buffOffset += 8;
			}

			/// <summary>
			/// Writes the buffered bytes and resets the offset to 0; an empty buffer writes
			/// nothing.
			/// </summary>
			private void WriteBuff()
			{
				if (m_buffOffset == 0)
				{
					return;
				}
				m_bw.Write(m_buff, 0, (int)m_buffOffset);
				m_buffOffset = 0;
			}
		}
		#endregion
	}
}
