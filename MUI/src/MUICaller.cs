/*
 * Connects managed callers to the native library and records every outcome in the shared status
 * kept by MUICommon. StartGenerate runs the steps in order: initialise the library and register
 * DoCallBack, pass the VES settings, add each ES item (and its WAV inputs when ChannelAssign is
 * nonzero), generate, then terminate. While generation runs, the library calls DoCallBack.
 * DoCallBack maps the item number to a file path, writes progress, returns false once Abort was
 * requested and waits while paused. The query wrappers treat a negative, false or null result as
 * failure and copy the library's error code and text into the status.
 */
using System;
using System.Threading;

namespace MUI
{
	/// <summary>MUIの機能呼び出し</summary>
	internal class MUICaller : MUICommon
	{
		#region メンバ

		/// <summary>VESアイテム</summary>
		private MUIVESItem m_vesItem;

		/// <summary>処理中断</summary>
		private bool m_abort;

		/// <summary>ライブラリコールバック関数</summary>
		private MUIDLLCallBack m_callBack;

		/// <summary> ポーズ</summary>
		private bool m_pause;

		#endregion

        /// <summary>コンストラクタ</summary>
        public MUICaller()
        {
            m_abort = false;
            m_pause = false;
            // The delegate is stored in a field so that it stays reachable for as long as this
            // object does. This matters because SetCallBack hands the native side a function
            // pointer to it.
            m_callBack = new MUIDLLCallBack(DoCallBack);
        }

        #region 中断

        /// <summary>処理を中断する</summary>
        public void Abort()
		{
			// This takes effect at the next DoCallBack, which then returns false. DllInit clears
			// the flag, so each new run starts unaborted.
			m_abort = true;
		}

        /// <summary>中断されたかどうか</summary>
        public bool IsAborted()
        {
            return m_abort;
        }

		#endregion

        #region ポーズ・再開

		/// <summary>
		/// While the flag is true, the next DoCallBack sleeps in a loop and so holds the calling
		/// thread until the flag is cleared.
		/// </summary>
		public void SetPause(bool pause)
		{
			m_pause = pause;
		}

        #endregion

        #region ステータス情報

        /// <summary>ステータス情報を返す</summary>
        public StatusInfo GetStatus()
        {
            // Returns the buffer given to SetStatus(StatusInfo), not a copy, so its fields can
            // change while other threads update it.
            return m_st;
        }

        #endregion

        #region コールバック関数

        /// <summary>
        /// The return value goes back to the native caller. It is false after Abort or an
        /// unexpected exception, and true otherwise, which includes an interrupted pause.
        /// </summary>
        public bool DoCallBack(byte mode, int itemNo, int per, string msg)
		{
			string file = "";	

            try
            {
                switch (mode)
                {
                    case 0:        // ESが対象
                        // When ChannelAssign is 0, itemNo indexes vesItem.Items directly.
                        // Otherwise it indexes the WAV inputs of the first item, which must be a
                        // MuiMultiWavESItem.
                        if (m_vesItem != null && m_vesItem.ChannelAssign == 0)
                        {
                            // If itemNo is out of range, file stays empty and the progress is
                            // still recorded.
                            if (m_vesItem != null && itemNo >= 0 && itemNo < m_vesItem.Items.Count)
                            {
                                MUIESItem item = (MUIESItem)m_vesItem.Items[itemNo];
                                // The item path is joined with a backslash to the value
                                // Staff.GetFolderPath returns for VesPath.
                                file = string.Format("{0}\\{1}", Staff.GetFolderPath(m_vesItem.VesPath), item.ESPath);
                            }
                        }
                        else
                        {
                            if (m_vesItem != null)
                            {
                                // If Items[0] is not a MuiMultiWavESItem, the cast throws. The
                                // catch below then records E_EXCEPTION and the callback returns
                                // false.
                                MuiMultiWavESItem MltWavItem = (MuiMultiWavESItem)m_vesItem.Items[0];
                                int nCount = MltWavItem.GetMltWavMuxItemCount(m_vesItem.ChannelAssign);
                                if (itemNo >= 0 && itemNo < nCount)
                                {
                                    SetInpInfoLPCM InpItem = (SetInpInfoLPCM)MltWavItem.m_WavItems[itemNo];
                                    file = string.Format("{0}\\{1}", Staff.GetFolderPath(m_vesItem.VesPath), InpItem.m_wavPath);
                                }
                            }
                        }
                        break;

                    case 1:        // メッセージが対象
                        if (msg != null)
                        {
                            // In message mode, the library's text is stored in the status file
                            // field. A null msg leaves that field empty.
                            file = msg;
                        }
                        break;
                }

                // The abort check comes before the status update, so the progress of a cancelled
                // step is not recorded.
                if (m_abort)
                {
                    return false;
                }

                // Scales the library's value by 1/100. For example, 50 becomes 0.5, the same scale
                // as the 1.0 stored when a run completes.
                float fPer = per / 100f;

                SetStatus(MUIStatusCode.S_PROC, file, fPer);

                // Pause blocks the native worker thread inside the callback until Resume clears
                // the flag, which is checked again every 100ms.
                while (m_pause)
                {
                    Thread.Sleep(100);
                }

                return true;
            }
            catch (ThreadInterruptedException)
            {
                // An interrupt during the pause sleep counts as a request to continue, and no
                // error is recorded.
                return true;
            }
            catch (Exception ex)
            {
                SetError(MUIStatusCode.E_EXCEPTION, ex.Message, "");
            }

			// This point is reached only after an unexpected exception.
			return false;
		}
		#endregion

        #region 生成

        /// <summary>
        /// Each step runs only if the one before it succeeded. Terminate runs on every path,
        /// including when DllInit failed. m_vesItem is set only for the length of the call, so a
        /// callback outside a run maps no item.
        /// </summary>
        public bool StartGenerate(MUIVESItem vesItem)
        {
            bool ret = true;
                      
            m_vesItem = vesItem;
            ret = DllInit();
            if (ret)
            {
                ret = SetVESParam(vesItem);
            }
            if (ret)
            {
                ret = AddESItem(vesItem);
            }
            if (ret)
            {
                ret = DoGenerate();
            }
            if (ret)
            {
                SetStatus(MUIStatusCode.S_DONE, 1.0f);
            }
            else
            {
                // This runs for any failed step, so it replaces a status already set by a step,
                // such as E_EXCEPTION or E_INV_PARAM, with what the library reports. The executing
                // path is stored in the file field.
                SetError((MUIStatusCode)LibWrap.GetErrorCode(), LibWrap.GetErrorString(), LibWrap.GetExecutingPath());
            }

            LibWrap.Terminate();
            m_vesItem = null;

            return ret;
        }

        #endregion

        #region LPCMのサンプリングレート・サンプルサイズ・マルチチャンネルアサインを取得

        /// <summary>WAVの情報を取得します</summary>
        public bool GetLPCMInfo(string path, ref int SampleFrequency, ref int SampleSize, ref int ChAssign)
        {
            // The library fills the three ref values. On failure, the WAV path is kept as the
            // error's file.
            bool ret = LibWrap.GetWAVInfo(path, ref SampleFrequency, ref SampleSize, ref ChAssign);
            if (!ret)
            {
                SetError((MUIStatusCode)LibWrap.GetErrorCode(), LibWrap.GetErrorString(), path);
            }

            return ret;
        }


        /// <summary>
        /// Passes the result through without recording an error.
        /// </summary>
        public bool HaveCC(string path, MUIESType type)
        {
            return LibWrap.HaveCC(path, type);
        }

        #endregion

        #region VESアイテム情報取得

        /// <summary>
        /// A negative result means failure. A non-negative handle is used by the VES and unit
        /// queries below and must be released with DeleteVesInfo.
        /// </summary>
        public int CreateVesInfo(string vesPath)
        {
            int ret = LibWrap.CreateVesInfo(vesPath);
            if (ret < 0)
            {
                SetError((MUIStatusCode)LibWrap.GetErrorCode(), LibWrap.GetErrorString(), "");
            }

            return ret;
        }

        public bool GetVesInfo(int handle, ref StVesInfo info)
        {
            bool ret = LibWrap.GetVesInfo(handle, ref info);
            if (!ret)
            {
                SetError((MUIStatusCode)LibWrap.GetErrorCode(), LibWrap.GetErrorString(), "");
            }

            return ret;
        }

        /// <summary>
        /// Fetches the names one by one for indexes 0 to count-1. A count of 0 gives an empty
        /// array, and a negative count makes the array allocation throw.
        /// </summary>
        public string[] GetVesEsNames(int handle)
        {
            int count = LibWrap.GetVesEsCount(handle);

            string[] names = new string[count];
            for (int i = 0; i < count; i++)
            {
                names[i] = LibWrap.GetVesEsName(handle, i);
            }

            return names;
        }

        public string GetVesParamString(int handle, string tag)
        {
            string data = LibWrap.GetVesParamString(handle, tag);
            // A null result is the library's failure signal for this query.
            if (data == null)
            {
                SetError((MUIStatusCode)LibWrap.GetErrorCode(), LibWrap.GetErrorString(), "");
            }

            return data;
        }

        public bool SetVesParamString(int handle, string tag, string data)
        {
            // Passes the result through without recording an error.
            return LibWrap.SetVesParamString(handle, tag, data);
        }

        #endregion

        #region ユニット情報取得

        public ulong GetVideoGrid27M(int handle, Int64 pts)
        {
            // Passes the library's value through unchecked.
            return LibWrap.GetVideoGrid27M(handle, pts);
        }

        public int FindUnit(int handle, Int64 pts, MUIFrameType frameType, Int64 effectiveRange)
        {
            // A negative unit number means no unit was found or the call failed.
            int ret = LibWrap.FindUnit(handle, pts, frameType, effectiveRange);
            if (ret < 0)
            {
                SetError((MUIStatusCode)LibWrap.GetErrorCode(), LibWrap.GetErrorString(), "");
            }

            return ret;
        }

        public int GetNextUnit(int handle, int start, MUIFrameType frameType)
        {
            int next = LibWrap.GetNextUnit(handle, start, frameType);
            if (next < 0)
            {
                SetError((MUIStatusCode)LibWrap.GetErrorCode(), LibWrap.GetErrorString(), "");
            }

            return next;
        }

        public int GetPrevUnit(int handle, int start, MUIFrameType frameType)
        {
            int prev = LibWrap.GetPrevUnit(handle, start, frameType);
            if (prev < 0)
            {
                SetError((MUIStatusCode)LibWrap.GetErrorCode(), LibWrap.GetErrorString(), "");
            }

            return prev;
        }

        public bool GetUnitInfo(int handle, int no, ref StUnitInfo info)
        {
            // This overload asks for channel 0. The overload below passes a chosen channel number
            // instead.
            bool ret = LibWrap.GetUnitInfo(handle, no, 0, ref info);
            if (!ret)
            {
                SetError((MUIStatusCode)LibWrap.GetErrorCode(), LibWrap.GetErrorString(), "");
            }

            return ret;
        }

        public bool GetUnitInfo(int handle, int no, int nMultiChannelNum, ref StUnitInfo info)
        {
            bool ret = LibWrap.GetUnitInfo(handle, no, nMultiChannelNum, ref info);
            if (!ret)
            {
                SetError((MUIStatusCode)LibWrap.GetErrorCode(), LibWrap.GetErrorString(), "");
            }

            return ret;
        }

        public bool GetVirtualUnitInfo(int handle, int no, ref StUnitInfo info)
        {
            bool ret = LibWrap.GetVirtualUnitInfo(handle, no, ref info);
            if (!ret)
            {
                SetError((MUIStatusCode)LibWrap.GetErrorCode(), LibWrap.GetErrorString(), "");
            }

            return ret;
        }

        /// <summary>
        /// After this call the handle must not be used again.
        /// </summary>
        public void DeleteVesInfo(int handle)
        {
            LibWrap.DeleteVesInfo(handle);
        }

        #endregion

        #region シフトタイムコード・オーサリングモード設定

        public bool IsValidShiftTime(string srcVes, int startUnitNo, int frames)
        {
            bool ret = LibWrap.IsValidShiftTime(srcVes, startUnitNo, frames);
            if (!ret)
            {
                SetError((MUIStatusCode)LibWrap.GetErrorCode(), LibWrap.GetErrorString(), "");
            }

            return ret;
        }

        /// <summary>
        /// Same pattern as the other wrappers: a false result copies the library's error into the
        /// status.
        /// </summary>
        public bool ShiftTime(string srcVes, string dstVes, int startUnitNo, int frames, bool outText)
        {
            bool ret = LibWrap.ShiftTime(srcVes, dstVes, startUnitNo, frames, outText);
            if (!ret)
            {
                SetError((MUIStatusCode)LibWrap.GetErrorCode(), LibWrap.GetErrorString(), "");
            }

            return ret;
        }

        public bool IsValidSetRange(string srcVes, int unitOffset, int unitCount)
        {
            bool ret = LibWrap.IsValidSetRange(srcVes, unitOffset, unitCount);
            if (!ret)
            {
                SetError((MUIStatusCode)LibWrap.GetErrorCode(), LibWrap.GetErrorString(), "");
            }

            return ret;
        }

        public bool SetRange(string srcVes, string dstVes, int unitOffset, int unitCount, bool outText)
        {
            bool ret = LibWrap.SetRange(srcVes, dstVes, unitOffset, unitCount, outText);
            if (!ret)
            {
                SetError((MUIStatusCode)LibWrap.GetErrorCode(), LibWrap.GetErrorString(), "");
            }

            return ret;
        }

        /// <summary>
        /// Initialises the library and registers the callback first, which also clears the abort
        /// flag, so range progress reaches DoCallBack. Unlike StartGenerate, this method does not
        /// call Terminate.
        /// </summary>
        public bool StartRange(string srcVes, string dstVes, int unitOffset, int unitCount, bool outText)
        {
            bool ret = DllInit();
            if (ret)
            {
                ret = LibWrap.StartRange(srcVes, dstVes, unitOffset, unitCount, outText);
            }

            if (ret)
            {
                SetStatus(MUIStatusCode.S_DONE, 1.0f);
            }
            else
            {
                SetError((MUIStatusCode)LibWrap.GetErrorCode(), LibWrap.GetErrorString(), "");
            }

            return ret;
        }

        #endregion

		#region LPCM マルチチャンネルアサイン情報

        /// <summary>LPCMのマルチチャンネルの設定</summary>
        public bool SetInpLPCMMultiChannelAssign(string BasewavPath, string wavPath, int nChannelAssign, int nMultiChannelNum)
        {
            LibWrap.SetInpLPCMMultiChannelAssign(BasewavPath, wavPath, nChannelAssign, nMultiChannelNum);

            return true;
        }

		/// <summary>LPCMのマルチチャンネルの設定</summary>
		public bool GetInpLPCMMultiChannelAssign(string wavPath, Int64 nChannelAssign)
		{
			return true;
		}

		/// <summary>LPCMのマルチチャンネルの設定</summary>
		public bool SetLPCMMultiChannelAssignVal(int nMultiChannelNum)
		{
			LibWrap.SetLPCMMultiChannelAssignVal(nMultiChannelNum);

			return true;
		}

		/// <summary>LPCMのマルチチャンネルの設定に使用したwavの情報をクリアする</summary>
		public void ClearLPCMMultiInfo()
		{
			// DoGenerate also calls this after each generation, whether or not it succeeded.
			LibWrap.ClearLPCMMultiInfo();
		}

		/// <summary>LPCMのマルチチャンネルの設定(DLL上)</summary>
		public void AddMultiWavESItem(MUIVESItem vesItem)
		{
		
		}


		public void nTestAdd(string esPath, int nAddlong, int nItem)
		{
			// Passes the arguments to the library unchanged.
			LibWrap.nTestAdd(esPath, nAddlong, nItem);
		}

		#endregion

		#region 内部

		/// <summary>MUIライブラリの初期化</summary>
        private bool DllInit()
        {
            m_abort = false;

            try
            {
                // Init comes before SetCallBack. A missing library or missing entry point throws
                // here and is turned into an E_EXCEPTION status.
                LibWrap.Init();
                LibWrap.SetCallBack(m_callBack, 0);
                return true;
            }
            catch (Exception ex)
            {
                SetError(MUIStatusCode.E_EXCEPTION, ex.Message + " (MUICaller.DllInit)", "");
            }

            return false;
        }

        /// <summary>VESの生成</summary>
        private bool SetVESParam(MUIVESItem vesItem)
        {
            try
            {

                // ChannelAssign is passed as given. A nonzero value is what switches this class to
                // its multi-WAV paths.
                LibWrap.SetVESParam(vesItem.VesPath, vesItem.StartPTS, vesItem.OutTextFile, vesItem.ChannelAssign);
                return true;
            }
            catch (Exception ex)
            {
                SetError(MUIStatusCode.E_EXCEPTION, ex.Message, "");
            }

            return false;
        }

        /// <summary>ESアイテムをDLL側に追加する</summary>
        private bool AddESItem(MUIVESItem vesItem)
        {
            bool ret = true;
			bool retType = false;

            try
            {
                // For each item, the WAV inputs are sent first, then the substreams are checked,
                // and then the item is converted and added. The first failure stops the loop.
                int count = vesItem.Items.Count;

                for (int i = 0; i < count; i++)
                {
                    MUIESItem esItem = (MUIESItem)vesItem.Items[i];

					// Returns true at once when ChannelAssign is 0, so single-stream items skip
					// this step.
					retType = AddMltWavESItem(vesItem, i);//LPCM マルチチャンネル対応
					if (!retType)
					{
						return false;
					}

                    StMUIESItem item = MakeStMUIESItem(esItem);
                    // More than one substream is rejected with E_INV_PARAM before anything is sent
                    // for this item.
                    if (esItem.SubStreams.Count > 1)
                    {
                        SetError(MUIStatusCode.E_INV_PARAM, "Adjust the number of SubStream to 1 or less.", "");
                        return false;
                    }

                    string subStream = CreateSubStreamList(esItem);

                    // Adding stops at the first item that the library fails to add.
                    ret = LibWrap.AddESItem(item, subStream);
                    if (!ret)
                    {
                        return false;
                    }
                }

                // ret is true here. An empty Items list therefore succeeds without adding
                // anything.
                return ret;
            }
            catch (Exception ex)
            {
                SetError(MUIStatusCode.E_EXCEPTION, ex.Message, "");
            }

            return false;
        }

        /// <summary>ESアイテムを作成</summary>
        private StMUIESItem MakeStMUIESItem(MUIESItem src)
        {
            // Builds the structure passed to the library. A null path becomes "" so the native
            // side always receives a string.
            StMUIESItem ret = new StMUIESItem();

            ret.esPath = src.ESPath;

            if (ret.esPath == null)
            {
                ret.esPath = "";
            }

            ret.type = (int)src.ESType;

            switch (src.ESType)
            {
                // Only LPCM items carry the sample rate, sample size and channel assign. For other
                // types these fields keep their default values.
                case MUIESType.LPCM:
                    ret.lpcmSampleFrequency = src.LPCMSampleFrequency;
                    ret.lpcmSampleSize = src.LPCMSampleSize;
                    ret.lpcmChAssign = src.LPCMChAssign;
                    break;

                case MUIESType.MPEG2:
                case MUIESType.AVC:
                case MUIESType.VC1:
                    // Closed caption fields are filled only for video types, and only after
                    // SetCCInfo set CCSpec. A null CCTC leaves the timecode fields at their
                    // defaults.
                    if (src.CCSpec)
                    {
                        ret.ccSpec = true;
                        ret.ccMode = (int)src.CCMode;
                        if (src.CCpath == null)
                        {
                            ret.ccPath = "";
                        }
                        else
                        {
                            ret.ccPath = src.CCpath;
                        }

                        if (src.CCTC != null)
                        {
                            ret.ccTC_h = src.CCTC.H;
                            ret.ccTC_m = src.CCTC.M;
                            ret.ccTC_s = src.CCTC.S;
                            ret.ccTC_f = src.CCTC.F;
                            ret.ccTC_type = (int)src.CCTC.Type;
                        }
                    }
                    break;
            }

            return ret;
        }

        /// <summary>サブストリームリスト文字列を作成する</summary>
        private string CreateSubStreamList(MUIESItem item)
        {
            // Only the first entry is used. AddESItem has already rejected lists longer than one.
            int count = item.SubStreams.Count;

            if (count == 0)
            {
                return null;
            }

            return (string)item.SubStreams[0];
        }

		/// <summary>LPCM マルチチャンネルアサイン情報構造体に入力されたwavデータを入れる。</summary>
		private bool AddMltWavESItem(MUIVESItem vesItem, int index)
		{
			//マルチチャンネルでなければリターンする。
			if (vesItem.ChannelAssign == 0)
			{
				return true;
			}

			//変数宣言
			StMltWavItem strItem;
			// The same cast is applied to every index, so each item must be a MuiMultiWavESItem
			// when ChannelAssign is nonzero.
			MuiMultiWavESItem itemAdd = (MuiMultiWavESItem)vesItem.Items[index];
			
			//マルチチャンネルアサイン情報に設定された値を入力するLPCMデータを比較するため、この呼び出しが必要。			
			if(!itemAdd.ChkLPCMMultiChannelAssignVal())
			{
				// No error is recorded here. StartGenerate then reports whatever the library
				// returns from GetErrorCode.
				return false;
			}

			// Each WAV input is sent with its path, channel assign label and channel count.
			for (int j = 0; j < itemAdd.m_WavItems.Count; j++)
			{
				SetInpInfoLPCM itemWav = (SetInpInfoLPCM)itemAdd.m_WavItems[j];

				//マルチチャンネルアサイン情報構造体に値を入力
				strItem.nInpWavChAssgn = itemWav.m_nChannelAssign;
				strItem.nMltWavChNum = itemWav.m_nMultiChannelNum;
				strItem.cInpWavPath = itemWav.m_wavPath;

				//マルチチャンネルアサイン情報構造体にデータを保存
				LibWrap.AddMltWavESItem(itemWav.m_wavPath, itemWav.m_nChannelAssign, itemWav.m_nMultiChannelNum);		
			}


			return true;
		}

        /// <summary>生成処理をライブラリへ渡す</summary>
        private bool DoGenerate()
        {
            bool ret = false;

            ret = LibWrap.DoGenerate();

			// The multichannel WAV data is cleared after every generation, so the next run must
			// add it again.
			ClearLPCMMultiInfo();

            return ret;
        }

		#endregion
    }
}
