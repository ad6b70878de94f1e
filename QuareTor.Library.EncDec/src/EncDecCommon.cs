/*
 * Shared base for the encoders and decoders of graphics and text elementary-stream files. It holds
 * the project manager, the ES and MUI file names, an asset factory and a MUI manager. Two segment
 * managers take turns as the current and previous display set, which lets CheckPTSDTS compare the
 * timing of consecutive display sets. Progress, cancel and result reporting go through events that
 * the caller subscribes to, and each reporting method does nothing when its event has no handler.
 * Static helpers cover reading, writing and seeking the ES file, frame durations, PTS/timecode
 * conversion and composition-object checks, and failures come back as AuthAppResult codes rather
 * than exceptions.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Windows.Forms;

using QuareTor.UI.ProgressBar;
using QuareTor.Common.Error;
using QuareTor.UI.Log;
using QuareTor.Objects.Asset;
using QuareTor.Common.Exceptions;
using QuareTor.Client.ProjectManager;
using QuareTor.Library.ODS;

namespace QuareTor.Library.EncDec
{
    /// <summary>
    /// Subclasses must assign m_segMng[0], m_segMng[1], m_odsManager and m_pdsManager before
    /// calling InitSegmentManagers or any segment-manager accessor, because the constructor only
    /// allocates the two-slot array and leaves both slots null.
    /// </summary>
    public abstract class EncDecCommon
    {
        /// <summary>
        /// All four events are optional; every method that raises one first checks it for null, so
        /// an unsubscribed event simply disables that kind of reporting.
        /// </summary>
        public event NoticeResultHandler NoticeResult;
        public event NoticeProgressAndStatusHandler NoticeProgress;
        public event InquireCancelHandler InquireCancel;
        public event ProgressEnableCancelHandler EnableCancel;
        /// <summary>
        /// These getters hand out the delegates themselves, so other objects can be wired to the
        /// same handlers this instance uses.
        /// </summary>
        public NoticeResultHandler GetNoticeResult() { return this.NoticeResult; }
        public NoticeProgressAndStatusHandler GetNoticeProgress() { return this.NoticeProgress; }
        public InquireCancelHandler GetInquireCancel() { return this.InquireCancel; }
        public ProgressEnableCancelHandler GetEnableCancel() { return this.EnableCancel; }

        public ProjectMng ProjectMng { get { return m_pmng; } }
        public string ESFileName { get { return m_esFileName; } }
        public string MUIFileName { get { return m_muiFileName; } }
        public AuthAppResult Result { get { return m_result; } }
        
        protected ProjectMng m_pmng = null;
        protected string m_esFileName = null;
        protected string m_muiFileName = null;
        protected FileStream m_fs = null;
        /// <summary>
        /// The offset and the m_fs stream are left for subclasses to set and use.
        /// </summary>
        protected ulong m_esFileOffset = 0;
        ProgressManage m_progressManage = null;
        protected MUIManager m_muiManager = null;
        protected ODSManager m_odsManager = null;
        protected PDSManager m_pdsManager = null;
        protected AssetFactory m_assetFactory = null;
		EncDecMode m_mode = EncDecMode.UnKnown;
		protected CodingType m_codingType = CodingType.Unknown;
		/// <summary>
		/// Holds two slots, indexed by m_currentSegmentManagerIdx, which is always 0 or 1; the
		/// other slot is the previous display set.
		/// </summary>
		protected SegmentManager[] m_segMng = null;
		int m_currentSegmentManagerIdx = 0;

		//header
		protected uint m_totalEpochCount = 0;
		protected uint m_totalDisplaySetCount = 0;
		protected uint m_currentDisplaySet = 0;
		protected uint m_totalSegmentCount = 0;
		VideoFrameRate m_frameRate = VideoFrameRate.Rate_Unknown;
		protected ulong m_frameDuration = 0;	//region PTS per frame

		/// <summary>
		/// Set to false by the first CheckPTSDTS call, so the first display set is never compared
		/// against a previous one.
		/// </summary>
		protected bool m_isFirstDisplaySet = true;
		protected IGPGDisplaySet m_prevDisplaySet = null;

		/// <summary>
		/// Last result passed to Finished and exposed through Result; Finished_NoMsg does not
		/// update it.
		/// </summary>
		protected AuthAppResult m_result = null;

        
        /// <summary>
        /// Both the header size and MAX_SIZEOF_SEGMENT_DATA use the value 13.
        /// </summary>
        public const uint SIZEOF_PES_HEADER_BODY	= 13;	/* PESƒwƒbƒ_•”•ªƒTƒCƒY(ˆø—pŒ¹:¦ œˆ¯Ù¯ÀŽd—l) */
        /// <summary>
        /// 65535 - 13 = 65522 bytes.
        /// </summary>
        public const uint MAX_SIZEOF_SEGMENT_DATA	= 65535 - 13;
        const uint DEFAULT_VIDEO_OFFSET_STC		    = 27000000;
        /// <summary>
        /// 1048576 bytes is 1 MiB.
        /// </summary>
        public const uint SIZEOF_CODED_DATA_BUFFER  = 1048576;

        
        //QuareTor.Project & *.es file name
        public EncDecCommon(ProjectMng pmng, CodingType codingType, EncDecMode mode, string esFileName, string muiFileName)
        {
            this.m_pmng = pmng;
            this.m_progressManage = new ProgressManage(this);
			// A null project manager selects the AssetFactory_NoDB variant, so encoding and
			// decoding can run without a project.
			if (pmng != null)
			{
                m_assetFactory = new AssetFactory(pmng, m_progressManage);
			}
			else
			{
				m_assetFactory = new AssetFactory_NoDB(null);
			}

			m_mode = mode;
			m_codingType = codingType;

            m_esFileName = esFileName;
            m_muiFileName = muiFileName;

			m_segMng = new SegmentManager[2];
			// Presentation and interactive graphics use a Graphic MUI stream; every other coding
			// type is given a TextST stream.
			if (codingType == CodingType.PresentionGraphics || codingType == CodingType.InteractiveGraphics)
			{
				m_muiManager = new MUIManager(StreamType.Graphic, mode);
			}
			else
			{
				m_muiManager = new MUIManager(StreamType.TextST, mode);
			}
        }

        /// <summary>
        /// Requires m_assetFactory and m_muiManager to be non-null, so call it at most once, after
        /// the constructor.
        /// </summary>
        public void Dispose()
        {
			this.m_progressManage = null;
            m_assetFactory.Dispose();
            this.m_assetFactory = null;
            m_muiManager.Dispose();
            this.m_muiManager = null;
        }




        //*********SegmentManager Operation
		protected SegmentManager CurrentSegmentManager { get { return m_segMng[m_currentSegmentManagerIdx]; } }
		/// <summary>
		/// XOR with 1 flips 0 to 1 and 1 to 0, picking the slot that is not current.
		/// </summary>
		protected SegmentManager PrevSegmentManager { get { return m_segMng[m_currentSegmentManagerIdx ^ 1]; } }
		/// <summary>
		///  Prev <->Current
		/// </summary>
		protected void ChangeCurrentSegmentManager()
		{
			// The composition number is carried into the other slot before the flip, so the new
			// current manager continues from the same number while the old one becomes the
			// previous set.
			m_segMng[m_currentSegmentManagerIdx ^ 1].CompositionNumber = m_segMng[m_currentSegmentManagerIdx].CompositionNumber;
			m_currentSegmentManagerIdx ^= 1;
		}

		/// <summary>
		/// Resets both segment managers and the ODS and PDS managers; the array slots and both
		/// managers must already exist.
		/// </summary>
		protected void InitSegmentManagers()
		{
			m_segMng[0].Initialyze(true);
			m_segMng[1].Initialyze(true);
            m_odsManager.Initialyze();
            m_pdsManager.Initialyze();
		}

		/// <summary>
		/// set framerate,fameDuration
		/// </summary>
		protected void SetFrameRate(VideoFrameRate frameRate)
		{
			// For rates that GetFrameDuration does not map, m_frameDuration becomes 0.
			m_frameRate = frameRate;
			m_frameDuration = GetFrameDuration(frameRate);
		}

		
		//********** Progress Operation
		/// <param name="numberOfTotalTransaction">0: no measure progress</param>
		public void StartProgress(string statusMsg, uint numberOfTotalTransaction)
		{
			// A total of 0 leaves the progress state untouched and sends no notification.
			if (numberOfTotalTransaction != 0 && this.NoticeProgress != null)
			{
				m_progressManage.SetNumberOfTotalTransaction(statusMsg, numberOfTotalTransaction);
			}
		}

        protected void Finished(AuthAppResult result)
        {
            // Both log lines and the notification happen only when a result handler is subscribed;
            // failures other than Cancel reach the handler without a log line.
            if (this.NoticeResult != null)
            {
                string strType = null;
				if (m_mode == EncDecMode.Enc)
				{
					strType = "Encoding";
				}
				else
				{
					strType = "Decoding";
				}

                if (result.IsResultSuccess)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "Completed", this.m_esFileName, strType);
                }
                else if (result.Code == AuthAppResultCode.Cancel)
                {//Canceled
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "Canceled", this.m_esFileName , strType);
                }
                this.NoticeResult(result);
            }
            // Stored even when nobody is subscribed, so Result still reflects the outcome.
            m_result = result;
        }

		/// <summary>
		/// Passes the result on without logging it and without storing it in m_result.
		/// </summary>
		protected void Finished_NoMsg(AuthAppResult result)
		{
			if (this.NoticeResult != null)
			{
				this.NoticeResult(result);
			}
		}

        /// <summary>
        /// Processing forward
        /// </summary>
        public void AddProgress()
        {
            // Progress is counted only while a progress handler exists, which also keeps
            // ProgressManage from raising a null event.
            if (m_progressManage != null && this.NoticeProgress != null)
            {
                m_progressManage.AddProgress();
            }
        }

        /// <summary>
        /// Has the user cancel the processing?
        /// </summary>
        /// <returns>true: cancel</returns>
        public bool IsCancel()
        {
            // With no InquireCancel handler this always reports false.
            bool isCancel = false;
            if (this.InquireCancel != null)
            {
                if (this.InquireCancel())
                {
                    isCancel = true;
                }
            }
            return isCancel;
        }

        /// <summary>
        /// Cancel false
        /// </summary>
        public void StopProgressCancel()
        {
            if (this.EnableCancel != null)
            {
                this.EnableCancel(false);
            }
        }
        /// <summary>
        /// Cancel true
        /// </summary>
        public void StartProgressCancel()
        {
            if (this.EnableCancel != null)
            {
                this.EnableCancel(true);
            }
        }

        /// <summary>
        /// When an error occurs, to continue or cancel
        /// </summary>
        /// <returns>Success: continue</returns>
        protected AuthAppResult ConfirmContinueOrCancel(string errMsg, string errDetailMsg)
        {
            // Any answer other than Yes turns the result into Cancel. The dialog is modal and
            // blocks the calling thread until the user answers.
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Success);

			string msg = String.Format("{0} \n\n{1} \n\nDo you want to continue encode processing?", errMsg, errDetailMsg);

			// Cancel is disabled while the dialog is open and re-enabled afterwards, so the user
			// cannot cancel from the progress UI during the question.
			this.StopProgressCancel();
            DialogResult ret = System.Windows.Forms.MessageBox.Show(
                msg,
                "StartTime/EndTime Error",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.None);
			if (ret != DialogResult.Yes)
            {
                res.Code = AuthAppResultCode.Cancel;
            }
			this.StartProgressCancel();

            return res;
        }

        /// <summary>
        /// Create Asset and Register them
        /// </summary>
        protected QuareTor.Common.Error.AuthAppResult AddAsset()
        {
            // Delegates to whichever factory the constructor chose, with or without a database.
            return m_assetFactory.AddAsset();
        }

		/// <summary>
		/// Validates the current display set's composition segment against the previous one, using
		/// the previous and current segment managers. The first call always succeeds. Every failure
		/// logs a warning and returns InvalidValue_PTS.
		/// </summary>
		protected AuthAppResult CheckPTSDTS(EpochFlag composition_state)
		{
			Segment prevICS = PrevSegmentManager.GetCS();
			Segment currICS = CurrentSegmentManager.GetCS();
			//start
			if (m_isFirstDisplaySet == true)
			{
				m_isFirstDisplaySet = false;
				return new AuthAppResult(AuthAppResultCode.Success);
			}

			// Sets that are not an epoch start must begin at least minimumInterval after the
			// previous PTS. For example, with a frame duration of 3750 and a previous PTS of
			// 90000, a current PTS of 93000 fails because 90000 + 3750 = 93750 is greater than
			// 93000.
			if (composition_state != EpochFlag.EpochStart)	//not Epoch Start DisplaySet
			{
				ulong minimumInterval = 0;
				// Any coding type other than interactive graphics takes the else branch, where the
				// current segment is cast to Segment_PCS.
				if (m_codingType == CodingType.InteractiveGraphics)
				{
					if (currICS.DTS < prevICS.PTS)
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "DTSOfICSIsLessThanPTSOfPreviousICS");
						return new AuthAppResult(AuthAppResultCode.InvalidValue_PTS);
					}

					// For interactive graphics the DTS must not precede the previous PTS, and the
					// minimum gap is one frame.
					minimumInterval = this.m_frameDuration;
				}
				else
				{
					//Acquisition of PDS "Palette Update Flag".
					//  The simple substitute for PDD. And because the PDD is not yet implemented. PDD is not included
					//  in the "Palette Update Flag" of PCS, when handling the PDS.
					if (((Segment_PCS)currICS).PaletteUpdateFlag == PaletteUpdateFlagType.PaletteUpdate)
					{
						minimumInterval = this.m_frameDuration;
					}
					else
					{
						// Without a palette update, the gap is the window decode duration from the
						// current WDS instead of one frame.
						minimumInterval = CurrentSegmentManager.WDS.GetDecodeDuration(null);	//Window Duration
					}
				}

				if (prevICS.PTS + minimumInterval > currICS.PTS)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "PTSOfICSOrPCSIsLessThanPTSOfPreviousICSOrPCSPlusMinimumInterval");
					return new AuthAppResult(AuthAppResultCode.InvalidValue_PTS);
				}
			}

			if (m_codingType == CodingType.PresentionGraphics)
			{
				// When the previous set has an asset but no palette reference, its palette is
				// inherited and the DTS checks below are skipped.
				PGDisplaySet pg = (PGDisplaySet)prevICS.Asset;
				if (pg != null && pg.PaletteRef == null)
				{// Palette is inherited
					return new AuthAppResult(AuthAppResultCode.Success);
				}
			}
            
			// An epoch start compares the DTS against the previous composition segment's PTS; any
			// other set compares it against the PTS of the previous END segment.
			if (composition_state == EpochFlag.EpochStart)
			{
				if (currICS.DTS < prevICS.PTS)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "DTSOfICSOrPCSIsLessThanPTSOfPreviousICSOrPCS");
					return new AuthAppResult(AuthAppResultCode.InvalidValue_PTS);
				}
			}
			else
			{
				ulong prevPTSofEND = this.PrevSegmentManager.END.PTS;
				if (prevPTSofEND > currICS.DTS)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "DTSOfICSOrPCSIsLessThanPTSOfPreviousEND");
					return new AuthAppResult(AuthAppResultCode.InvalidValue_PTS);
				}
			}
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		public static TCFrameMode GetTCFrameMode(VideoFrameRate frameRate)
		{
			// Rates with no mapping here, such as Rate_30_00 and Rate_60_00, return TC_Rate_Unknown.
			TCFrameMode tcframerate = TCFrameMode.TC_Rate_Unknown;
			if (frameRate == VideoFrameRate.Rate_23_97)
			{
				tcframerate = TCFrameMode.TC_Rate_23_976;
			}
			else if (frameRate == VideoFrameRate.Rate_24_00)
			{
				tcframerate = TCFrameMode.TC_Rate_24;
			}
			else if (frameRate == VideoFrameRate.Rate_25_00)
			{
				tcframerate = TCFrameMode.TC_Rate_25;
			}
			else if (frameRate == VideoFrameRate.Rate_29_97)
			{
				tcframerate = TCFrameMode.TC_Rate_29_97;
			}
			else if (frameRate == VideoFrameRate.Rate_50_00)
			{
				tcframerate = TCFrameMode.TC_Rate_50;
			}
			else if (frameRate == VideoFrameRate.Rate_59_94)
			{
				tcframerate = TCFrameMode.TC_Rate_59_94;
			}
			return tcframerate;
		}

		/// <summary>
		/// Converts the PTS to hour, minute, second and frame, then rebuilds a ConvertTime from
		/// only those fields, so the clock value carries only what those fields hold.
		/// </summary>
		public static ulong PTSToPTSClock(ulong pts, VideoFrameRate frameRate)
		{
			TCFrameMode tcMode = GetTCFrameMode(frameRate);
			ConvertTime convTime = new ConvertTime(tcMode);
			convTime.PTS = pts;
			ConvertTime conv27m = new ConvertTime(convTime.Hour, convTime.Minute, convTime.Second, convTime.Frame, tcMode);
			return conv27m.PTSClock;
		}

		public static ulong PTSClockToPTS(ulong ptsClock, VideoFrameRate frameRate)
		{
			TCFrameMode mode = GetTCFrameMode(frameRate);
			ConvertTime convTime = new ConvertTime(mode);
			convTime.PTSClock = ptsClock;
			return convTime.PTS;
		}
		/// <summary>
		/// Each value is 90000 divided by the whole-number rate; for example 90000 / 25 = 3600 and
		/// 90000 / 24 = 3750. Fractional rates share the value of their rounded rate, and unmapped
		/// rates return 0.
		/// </summary>
		public static ulong GetFrameDuration(VideoFrameRate frameRate)
		{
			ulong frameDuration = 0;
			switch (frameRate)
			{
				case VideoFrameRate.Rate_23_97:
				case VideoFrameRate.Rate_24_00:
					frameDuration = 3750;
					break;
				case VideoFrameRate.Rate_25_00:
					frameDuration = 3600;
					break;
				case VideoFrameRate.Rate_29_97:
				case VideoFrameRate.Rate_30_00:
					frameDuration = 3000;
					break;
				case VideoFrameRate.Rate_50_00:
					frameDuration = 1800;
					break;
				case VideoFrameRate.Rate_59_94:
				case VideoFrameRate.Rate_60_00:
					frameDuration = 1500;
					break;
			}
			return frameDuration;
		}

		//********** Common access the file
		public static AuthAppResult ReadESFile(BinaryReader br, byte[] buff, uint offset, uint length)
		{
			// The offset and length are cast to int, so values above int.MaxValue are not
			// supported.
			int readLength = 0;
			try
			{
				readLength = br.Read(buff, (int)offset, (int)length);
			}
			catch (Exception e)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, e.Message);	//Tell the beginners exception information
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "AnErrorOccurredWhenReadingTheESFile");
				return new AuthAppResult(AuthAppResultCode.ESFileReadError);
			}

			// A short read, such as reaching the end of the file, counts as an error just like an
			// exception.
			if (readLength == (int)length)
			{
				return new AuthAppResult(AuthAppResultCode.Success);
			}
			//It is an error because the data cannot be read.
			LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "AnErrorOccurredWhenReadingTheESFile_ReadedSizeIsInCorrect");
			return new AuthAppResult(AuthAppResultCode.ESFileReadError);
		}

		/// <summary>
		/// Exceptions from the writer are logged and returned as ESFileWriteError instead of being
		/// rethrown.
		/// </summary>
		protected AuthAppResult WriteESFile(BinaryWriter bw, byte[] buff, uint offset, uint length)
		{
			try
			{
				bw.Write(buff, (int)offset, (int)length);
			}
			catch (Exception e)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, e.Message);	//Tell the beginners exception information
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "AnErrorOccurredWhenWritingTheESFile");
				return new AuthAppResult(AuthAppResultCode.ESFileWriteError);
			}
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		public static AuthAppResult SeekESFile(FileStream fs, ulong offset, SeekOrigin seekType)
		{
			try
			{
				fs.Seek((long)offset, seekType);
			}
			catch (Exception e)
			{
				LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, e.Message);	//Tell the beginners exception information
				LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "AnErrorOccurredWhenSeekingTheESFile");
				// A failed seek is reported with the read-error code, not a dedicated seek code.
				return new AuthAppResult(AuthAppResultCode.ESFileReadError);
			}
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		protected AuthAppResult OpenMUIFile()
		{
			return m_muiManager.Open(m_muiFileName);
		}
		protected void CloseMUIFile(AuthAppResult result)
		{
			m_muiManager.Close(result);
		}

		protected string GetTempESFileName()
		{
			// For example, "a.es" becomes "a.es.tmp".
			return m_esFileName + ".tmp";
		}

		public static ulong GetDefaultVideoOffsetPTS()
		{
			return 54000000UL;
		}
		

		/// <param name="compObjList">CompositionObject List</param>
		public AuthAppResult CheckCompositionObject(ArrayList compObjList)
		{
			// A null list counts as valid. Otherwise each object needs a window reference, an
			// object reference and pixels inside its window, and the first failure is returned.
			if (compObjList == null)
			{
				return new AuthAppResult(AuthAppResultCode.Success);
			}

			for (int i=0; i<compObjList.Count; i++)
			{
				CompositionObject compObj = (CompositionObject)compObjList[i];
				if (compObj.WindowRef == null)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result,
						LogType.Warning, "TheReferenceWindowHasNotBeenSetUpToCompositionObject");
                    return new AuthAppResult(AuthAppResultCode.WindowNotSpecified);
				}

				if (compObj.ObjectRef == null)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, 
						LogType.Warning, "TheReferenceObjectHasNotBeenSetUpToCompositionObject");
                    return new AuthAppResult(AuthAppResultCode.ObjectNotSpecified);
				}

				if (IGPGCheck.CheckCompositionObjectPixelsInsideWindow(compObj) == false)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, 
						LogType.Warning, "SomePixelsInCompositionObjectIsOutOfWindowRange");
					return new AuthAppResult(AuthAppResultCode.CompositionObjectPixelsOutOfWindow);
				}
			}

			//Video-specific error check that may be displayed in the same window of multiple slides, It's okay for the video just

			//Overlap two
			if (compObjList.Count == 2)
			{
				// The overlap check runs only when the list holds exactly two objects that share a
				// window ID; lists of any other size skip it.
				if (((CompositionObject)compObjList[0]).WindowRef.ID == ((CompositionObject)compObjList[1]).WindowRef.ID)
				{
					// A false return from the overlap check means the two objects overlap.
					if (IGPGCheck.CheckCompositionObjectPixelsOverlap((CompositionObject)compObjList[0], (CompositionObject)compObjList[1]) == false)
					{
						LogCtrl.OutPutByKey(LogWindowType.Result, 
							LogType.Warning, "TwoCompositionObjectsInASameWindosAreOverlapping");
						return new AuthAppResult(AuthAppResultCode.CompositionObjectPixelsOverlap);
					}
				}
			}

			return new AuthAppResult(AuthAppResultCode.Success);
		}

		public static string GetStringTimeCode(ulong pts, VideoFrameRate frameRate)
		{
			TCFrameMode tcMode = GetTCFrameMode(frameRate);
			ConvertTime convert = new ConvertTime(tcMode);
			convert.PTS = pts;
			return convert.StringTimeCode;
		}

		/// <summary>
		/// Unlike the first overload, this one maps the rate through VideoAsset and TimeConverter,
		/// honours dropFrame, and pads each field to two digits, for example "01:02:03:04".
		/// </summary>
		public static string GetStringTimeCode(ulong pts, VideoFrameRate frameRate, bool dropFrame)
		{
			TCFrameMode tcMode = VideoAsset.ConvertToTCFrameMode(frameRate);
			TimeCode convert = TimeConverter.PTSToTimeCode(pts, tcMode, dropFrame);
			string strTC = string.Format("{0:D2}:{1:D2}:{2:D2}:{3:D2}", convert.Hours, convert.Minutes, convert.Seconds, convert.Frames);
			return strTC;
		}

		public static ulong AdjustPTSToFrameDuration(ulong pts, ulong frameDuration, bool roundUP)
		{
			// frameDuration must be nonzero, because % by 0 throws DivideByZeroException, and
			// GetFrameDuration returns 0 for unmapped rates. For example, pts 10000 with duration
			// 3750 leaves 2500, which rounds up to 11250 or down to 7500.
			ulong remain = pts % frameDuration;
			if (remain != 0)
			{
				if (roundUP == true)
				{
					pts += frameDuration - remain;
				}
				else
				{
					pts -= remain;
				}
			}
			return pts;
		}

		//*******************************  Class *******************************
		//********** Progress Managenent for EncDecAuthoring
		/// <summary>
		/// Progress Management for EncDecAuthoring
		/// </summary>
		public class ProgressManage
		{
			/// <summary>
			/// Tracks completed transactions against a total and raises the parent's NoticeProgress
			/// only when the whole percentage changes.
			/// </summary>
			EncDecCommon m_parent = null;
			uint m_numberOfTotalTransaction = 0;
			uint m_numberOfDoneTransaction = 0;
			int m_percentage = 0;
			string m_statusMsg = null;

			public ProgressManage(EncDecCommon parent)
			{
				m_parent = parent;
			}

			/// <summary>
			/// Total number of transactions that occur
			/// </summary>
			public uint NumberOfTotalTransaction { get { return m_numberOfTotalTransaction; } }

			/// <summary>
			/// Number of transactions done
			/// </summary>
			public uint NumberOfDoneTransaction { get { return m_numberOfDoneTransaction; } }


			/// <summary>
			/// Set the total number of transactions you performed
			/// </summary>
			/// <param name="numberOfTotalTransaction">Total number of transactions that occur</param>
			public void SetNumberOfTotalTransaction(string statusMsg, uint numberOfTotalTransaction)
			{
				// Restarts the count at 0 and immediately reports 0 percent with the new status
				// message.
				m_statusMsg = statusMsg;
				m_numberOfTotalTransaction = numberOfTotalTransaction;
				m_numberOfDoneTransaction = 0;
				m_percentage = 0;
				m_parent.NoticeProgress(statusMsg, 0);
			}

			/// <summary>
			/// Seeking progressing
			/// </summary>
			public void AddProgress()
			{
				//Notify of the progress
				int pos = 0;
				// The done count is clamped to the total, so extra calls stay at 100 percent.
				m_numberOfDoneTransaction ++;
				if (m_numberOfDoneTransaction > m_numberOfTotalTransaction)
				{
					m_numberOfDoneTransaction = m_numberOfTotalTransaction;
				}
				
				// The cast truncates; with a total of 300, the first two calls give 0 and the
				// third gives 1.
				pos = (int)(((double)m_numberOfDoneTransaction / m_numberOfTotalTransaction) * 100); 

				// Notifying only on change limits events to about 101 per run, however many
				// transactions there are.
				if (pos != m_percentage)
				{
					m_percentage = pos;
					//Event Invoke
					m_parent.NoticeProgress(m_statusMsg, m_percentage);	//NoticeProgress is verified at the time of registration
				}
			}

			/// <summary>
			/// Has the user cancel the processing?
			/// </summary>
			/// <returns>true: cancel</returns>
			public bool IsCancel()
			{
				return m_parent.IsCancel();
			}


		}
    }
}
