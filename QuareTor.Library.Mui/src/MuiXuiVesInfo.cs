/*
 * Wraps a MUI.MUIVESInfo opened from a VES file path and exposes its units, GOPs, parameters and
 * related file paths through the program's own enums and UnitInfo objects. The constructor opens
 * the VES and builds the ES file path list. LoadAllEsInfo walks the units once and caches them as
 * a list of per-GOP lists, which GetFrameCountGOP, GetMUIUnitInfo and the PTS-to-GOP searches
 * read. Most other queries ask the MUI object directly on each call, converting units through
 * setMuiUnitInfoData or its audio twin. Time shifting uses a separate MUI.MUIShiftTime that is
 * created on first use and shared by ShiftTime and WriteFile.
 */
using System;
using System.IO;
using System.Collections;

using QuareTor.Common.Error;

namespace QuareTor.Library.Mui
{
	/// <summary>
	/// MuiXuiVesInfo の概要の説明です。
	/// </summary>
	[Serializable]
    public class MuiXuiVesInfo : IDisposable
	{
        /// <summary>
        /// Esタイプ
        /// </summary>
        public enum EsType
        {
            /// <summary>
            /// Video types come first, then audio types. GetEsType maps MUI.MUIESType onto these by
            /// name and also returns UNKNOWN when no VES is open.
            /// </summary>
            UNKNOWN = 0,
            MPEG2,
            AVC,
            VC1,

            AC3,
            DLL,
            DDP,
            DTS,
            DTS_HD,
            LPCM,

            /// <summary>
            /// GetEsType maps MUI.MUIESType.DDP_2ND and DTS_2ND onto these two, and no branch there
            /// yields DTSHD.
            /// </summary>
            DDP_2ND,
            DTS_2Nd,
            // Named only by DataEditorEngine (035); no type above means the same.
            DTSHD,
        };

        /// <summary>
        /// フレームタイプ
        /// </summary>
        public enum Frametype
        {
            /// <summary>
            /// FR_START and FR_END are marker units rather than pictures. LoadMpeg2AllEsInfo splits
            /// GOPs at them, and both GetFrameCountGOP and the first-PTS search leave them out.
            /// </summary>
            FR_START = 0,
            FR_I,
            FR_P,
            FR_B,
            FR_END,

            /// <summary>
            /// These audio unit types are set only by setMuiUnitInfoDataForAudio. The video mapping
            /// turns every one of them into UNKNOWN.
            /// </summary>
            FR_CORE,
            FR_EXTENSION,
            FR_MLP_MAJOR,
            FR__MLP_MINOR,


            /// <summary>
            /// UNKNOWN is the fallback of both unit mappings. In GetMUIUnitNoFromPts it also
            /// requests MUI.MUIFrameType.FR_UNKNOWN, the same value LoadAvcVc1AllEsInfo passes to
            /// GetNextUnit when it walks the units.
            /// </summary>
            UNKNOWN,
        };

        /// <summary>
        /// No member has the value 0, so a default-initialised VesInfoVideoType is not one of the
        /// named values. GetVideoType only ever returns named ones.
        /// </summary>
        public enum VesInfoVideoType
        {
            Unknown = -1,
            Movie = 1,
            TimebaseSlideShow,
            BrowsableSlideShow
        };


        /// <summary>
        /// MULTI CHANNEL LPCM 最大チャンネル数
        /// </summary>
        const int MULTI_CH_LPCM_MAX_CH_NUM = 8;

        /// <summary>
        /// Videoファイルパス
        /// </summary>
        string m_vesFilePath = null;

        /// <summary>
        /// シーケンスエンドコード数
        /// </summary>
        int m_sequenceEndCodeNum = -1;

        /// <summary>
        /// MUI
        /// </summary>
        MUI.MUIVESInfo m_muivesInfo = null;

        /// <summary>
        /// Holds one entry per GOP, each an ArrayList of UnitInfo in stored unit order. It stays
        /// empty until LoadAllEsInfo fills it, is emptied by ClearEsInfolist and is set to null by
        /// Dispose.
        /// </summary>
        ArrayList m_EsInfoList = new ArrayList();

        /// <summary>
        /// Esファイルパス
        /// </summary>
        ArrayList m_EsFilePathList = new ArrayList();

        /// <summary>
        /// タイムコードシフトオブジェクト
        /// </summary>
        MUI.MUIShiftTime m_muiShiftTime = null;


		/// <summary>
		/// A null path leaves m_muivesInfo null, so most methods return their failure value (-1,
		/// null, false or UNKNOWN) instead of reading a VES. An exception thrown while opening
		/// MUI.MUIVESInfo propagates out of this constructor.
		/// </summary>
		public MuiXuiVesInfo(string s_vesFilePath)
		{
            m_vesFilePath = s_vesFilePath;

            if (m_vesFilePath != null)
            {
                m_muivesInfo = new MUI.MUIVESInfo(m_vesFilePath);

                for (int i = 0; i < m_muivesInfo.ESFiles.Length; i++)
                {
                    // Each ES path is the VES file's directory plus only the file-name part of the
                    // MUI entry, so any folder in the entry is dropped. For a VES at C:\w\a.ves
                    // and an entry sub\b.es, the list gets C:\w\b.es.
                    string filePath = Path.GetDirectoryName(s_vesFilePath) + "\\"
                                    + Path.GetFileName(m_muivesInfo.ESFiles[i].ToString());
                    m_EsFilePathList.Add(filePath);
                }
            }


		}

        /// <summary>
        /// Calls Dispose from the finalizer as well, so the MUI object is disposed when the wrapper
        /// is collected if no caller has done it.
        /// </summary>
        ~MuiXuiVesInfo()
        {
            Dispose();
        }


        /// <summary>
        /// Disposes the MUI object and drops both lists and the shift-time object. After this,
        /// EsInfoList and EsFilePathList return null.
        /// </summary>
        public void Dispose()
        {
            if (m_muivesInfo != null)
            {
                m_muivesInfo.Dispose();
            }

            m_EsInfoList = null;
            m_EsFilePathList = null;
            m_muiShiftTime = null;
        }


        /// <summary>
        /// Esの種類を取得する
        /// </summary>
        /// <returns></returns>
        public EsType GetEsType()
        {
            // Without a VES there is nothing to map, so the result is UNKNOWN. The MUI types below
            // map one to one by name, and any other value falls to UNKNOWN.
            if (m_muivesInfo == null)
            {
                return EsType.UNKNOWN;
            }
            EsType eType = EsType.UNKNOWN;

            switch (m_muivesInfo.Type)
            {
                case MUI.MUIESType.AC3: eType = EsType.AC3; break;
                case MUI.MUIESType.DDP: eType = EsType.DDP; break;
                case MUI.MUIESType.DDP_2ND: eType = EsType.DDP_2ND; break;
                case MUI.MUIESType.DLL: eType = EsType.DLL; break;
                case MUI.MUIESType.DTS: eType = EsType.DTS; break;
                case MUI.MUIESType.DTS_2ND: eType = EsType.DTS_2Nd; break;
                case MUI.MUIESType.DTS_HD: eType = EsType.DTS_HD; break;
                case MUI.MUIESType.LPCM: eType = EsType.LPCM; break;

                case MUI.MUIESType.MPEG2: eType = EsType.MPEG2; break;
                case MUI.MUIESType.AVC: eType = EsType.AVC; break;
                case MUI.MUIESType.VC1: eType = EsType.VC1; break;

                case MUI.MUIESType.UNKNOWN:
                default:
                    eType = EsType.UNKNOWN;
                    break;

            }

            return eType;

        }

		
		/// <summary>
		/// GOP内のフレーム数を取得する
		/// </summary>
		/// <param name="gopNum"></param>
		/// <returns></returns>
		public int GetFrameCountGOP( int gopNum )
		{
			// Reads the GOP lists cached by LoadAllEsInfo, so a load must have filled m_EsInfoList
			// first. gopNum is a zero-based index into that list.
			if( m_muivesInfo == null )
			{
				return -1;
			}

			if( gopNum > m_muivesInfo.GOPCount )
			{
				return -1;
			}

			ArrayList gopArray = (ArrayList)m_EsInfoList[ gopNum ];

			int frames = 0;
			// Only I, P and B units count as frames; START and END markers and UNKNOWN units are
			// skipped. A GOP list holding START, I, B, B, P gives 4.
			foreach( UnitInfo unitInfo in gopArray )
			{
                if (( unitInfo.FrameType == Frametype.FR_I) ||
                ( unitInfo.FrameType == Frametype.FR_B ) ||
                ( unitInfo.FrameType == Frametype.FR_P ))
				{
					frames = frames + 1;
				}
			}

            return frames;
		}


        /// <summary>
        /// EsファイルからUnit情報を取得する
        /// </summary>
        /// <returns></returns>
        public bool LoadAllEsInfo()
        {
            try
            {
                // If the cache is already filled, the method returns at once without reloading or
                // resetting the sequence end count. ClearEsInfolist is what forces a new load.
                if (0 < m_EsInfoList.Count)
                {
                    return true;
                }
                // Until this line first runs, SequenceEndCodeNum reads -1.
                m_sequenceEndCodeNum = 0;

                // Only MPEG2, AVC and VC1 have a GOP loader; audio and unknown types return false.
                // Any exception from MUI or the loaders becomes false, and GOPs added before a
                // failing step stay in m_EsInfoList.
                if (EsType.MPEG2 == this.GetEsType())
                {
                    return this.LoadMpeg2AllEsInfo();
                }
                else if ((EsType.AVC == this.GetEsType()) ||
                         (EsType.VC1 == this.GetEsType()))
                {
                    return this.LoadAvcVc1AllEsInfo();
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Mpeg2でEsファイルからUnit情報を取得する
        /// </summary>
        /// <returns></returns>
        private bool LoadMpeg2AllEsInfo()
        {
            if ((m_muivesInfo == null) ||
                (m_vesFilePath == null))
            {
                return false;
            }

            // iUnit carries the start unit of the previous GOP, so each GetNextUnit call looks for
            // the following FR_START unit. A -1 while GOPs are still expected ends the load with
            // false.
            int iUnit = -1;
            for (int i = 0; i < m_muivesInfo.GOPCount; i++)
            {
                iUnit = m_muivesInfo.GetNextUnit(iUnit, MUI.MUIFrameType.FR_START);
                if (-1 == iUnit)
                {
                    return false;
                }

                ArrayList gopArray = new ArrayList();
                // Walks forward from the START unit, adding units to this GOP until the next unit
                // is another START, an END or null. The START marker therefore opens each list and
                // an END unit is never stored. With units START, I, B, P, START, the first GOP
                // gets the first four.
                for (int k = iUnit; k < m_muivesInfo.UnitCount; k++)
                {
                    MUI.MUIUnitInfo muiUnitInfo = m_muivesInfo.GetVirtualUnitInfo(k);

                    if (muiUnitInfo == null)
                    {
                        return false;
                    }
                    UnitInfo unitInfo = new UnitInfo();

                    // Uses the video mapping, so any audio frame type in the VES would be stored
                    // as UNKNOWN.
                    this.setMuiUnitInfoData(muiUnitInfo, unitInfo);

                    // シーケンスエンドコードの数をカウント
                    if (muiUnitInfo.SequenceEnd)
                    {
                        // LoadAllEsInfo sets the count to 0 before each load, so it counts the end
                        // codes of this load only.
                        m_sequenceEndCodeNum++;
                    }

                    gopArray.Add(unitInfo);

                    muiUnitInfo = m_muivesInfo.GetVirtualUnitInfo(k+1);
                    if ((muiUnitInfo == null) ||
                        (MUI.MUIFrameType.FR_START == muiUnitInfo.Type) ||
                        (MUI.MUIFrameType.FR_END == muiUnitInfo.Type))
                    {
                        break;
                    }
                }

                m_EsInfoList.Add(gopArray);

            }

            return true;
        }

        /// <summary>
        /// AVC/VC1でEsファイルからUnit情報を取得する
        /// </summary>
        /// <returns></returns>
        private bool LoadAvcVc1AllEsInfo()
        {
            if ((m_muivesInfo == null) ||
                (m_vesFilePath == null))
            {
                return false;
            }

            //--- すべてのUnitからGOPの数を算出する。
            int iTmpAllUnit = 0;

            // iOutPutGOPへGOPの数を格納する 
            int iOutPutGOP = 0;

            // A first pass gathers all MUI unit objects, so the number of GOPs is known before the
            // per-GOP lists are built.
            ArrayList muiUnitInfoList = new ArrayList();

            // まずはすべて取り出す
            int iUnit = -1;
            // Steps UnitCount times through GetNextUnit starting from -1, counting units flagged
            // BeginningOfGop. If GetNextUnit returns -1 before UnitCount units are found, the load
            // fails.
            for (iTmpAllUnit = 0; iTmpAllUnit < m_muivesInfo.UnitCount; iTmpAllUnit++ )
            {
                iUnit = m_muivesInfo.GetNextUnit(iUnit, MUI.MUIFrameType.FR_UNKNOWN);    // オールタイプでチェック 
                if (-1 == iUnit)
                {
                    return false;
                }

                MUI.MUIUnitInfo muiUnit = m_muivesInfo.GetVirtualUnitInfo(iUnit); 

                if (muiUnit == null)
                {
                    return false;
                }

                if (true == muiUnit.BeginningOfGop)
                {
                   iOutPutGOP++;
                }
                muiUnitInfoList.Add( muiUnit );
           }

            int iTmpStart = 0;
            // GOPの数の分まわす
            for (int iSaveGop = 0; iSaveGop < iOutPutGOP; iSaveGop++)
            {
                ArrayList gopArray = new ArrayList();
 
                // The second pass cuts muiUnitInfoList into iOutPutGOP lists. iTmpStart is
                // declared outside the loop, so each inner loop resumes where the previous GOP
                // stopped.
                for( ; iTmpStart < muiUnitInfoList.Count; iTmpStart++)
                {
                    MUI.MUIUnitInfo muiUnitInfo = (MUI.MUIUnitInfo)muiUnitInfoList[iTmpStart];

                    if (muiUnitInfo == null)
                    {
                        return false;
                    }
                    UnitInfo unitInfo = new UnitInfo();

                    this.setMuiUnitInfoData(muiUnitInfo, unitInfo);

                    // シーケンスエンドコードの数をカウント
                    if (muiUnitInfo.SequenceEnd)
                    {
                        m_sequenceEndCodeNum++;
                    }

                    gopArray.Add(unitInfo);

                    // The look-ahead asks MUI for unit iTmpStart + 1 by index. A null there ends
                    // the current GOP.
                    muiUnitInfo = m_muivesInfo.GetVirtualUnitInfo(iTmpStart + 1);
                    if (muiUnitInfo == null)
                    {
                        break;
                    }

                    if (muiUnitInfo.BeginningOfGop == true)
                    {
                        // break skips the for increment, so the index is advanced by hand; without
                        // this the next GOP would start again at the unit just stored. With flags
                        // T, F, F, T, F, the GOPs become units 0 to 2 and 3 to 4.
                        iTmpStart = iTmpStart + 1;   // 1組で作ったので先へすすめる    
                        break;
                    }
                }

                m_EsInfoList.Add(gopArray);
            }

            return true;
        }

        /// <summary>
        /// Empties the cached GOP lists so the next LoadAllEsInfo reads the units again and
        /// recounts sequence end codes.
        /// </summary>
        public void ClearEsInfolist()
        {
            m_EsInfoList.Clear();
        }
        
        /// <summary>
        /// Unit総数を取得する
        /// </summary>
        /// <returns></returns>
        public int GetAccessUnitNum()
        {
            // Read from MUI on each call and independent of LoadAllEsInfo; -1 without a VES.
            if (m_muivesInfo == null)
            {
                return -1;
            }
            return m_muivesInfo.UnitCount;
        }

        /// <summary>
        /// GOP数を取得する
        /// </summary>
        /// <returns></returns>
        public int GetGopNum()
        {
            // This is the GOP count MUI reports, not the size of the cache. LoadMpeg2AllEsInfo
            // builds exactly this many lists, while the AVC/VC1 loader counts BeginningOfGop flags
            // itself.
            if (m_muivesInfo == null)
            {
                return -1;
            }

            return m_muivesInfo.GOPCount;
        }

        /// <summary>
        /// GOP番号とFrame番号からUnitInfoを取得する
        /// </summary>
        /// <param name="gopNumber">GOP番号</param>
        /// <param name="frameNumber">Frame番号</param>
        /// <returns>UnitInfoクラス</returns>
        public UnitInfo GetMUIUnitInfo(int gopNumber, int frameNumber)
        {
            // Reads the cache filled by LoadAllEsInfo. frameNumber is a zero-based index into the
            // GOP list, which for MPEG2 puts the START marker at index 0.
            if (m_muivesInfo == null)
            {
                return null;
            }

            if (m_muivesInfo.GOPCount < gopNumber)
            {
                return null;
            }
            ArrayList gopArray = (ArrayList)m_EsInfoList[gopNumber];

            if ((gopArray.Count - 1) < frameNumber)
            {
                return null;
            }

            // Returns the cached object itself, not a copy, so changes made by a caller show up in
            // later reads of EsInfoList.
            return (UnitInfo)gopArray[frameNumber];
        }

        /// <summary>
        /// Bypasses the GOP cache: it asks MUI for the unit by number and builds a new UnitInfo on
        /// each call with the video frame type mapping.
        /// </summary>
        public UnitInfo GetMUIUnitInfoFromUnitNo(int unitNo)
        {
            if ((m_muivesInfo == null) ||
                (m_muivesInfo.UnitCount < unitNo))
            {
                return null;
            }

            MUI.MUIUnitInfo muiUnitInfo = m_muivesInfo.GetVirtualUnitInfo(unitNo);
            if (muiUnitInfo == null)
            {
                return null;
            }
            UnitInfo unitInfo = new UnitInfo();
            this.setMuiUnitInfoData(muiUnitInfo, unitInfo);

            return unitInfo;
        }


		/// <summary>
		/// 指定PTSのFrameTypeのUnit番号を取得する
		/// </summary>
		/// <param name="pts"></param>
		/// <param name="frameType"></param>
		/// <returns></returns>
		public int GetMUIUnitNoFromPts(UInt64 pts, Frametype frameType)
		{

			if (m_muivesInfo == null)
			{
				return -1;
			}
            MUI.MUIFrameType muiFrameType = MUI.MUIFrameType.FR_UNKNOWN;

			// FR_CORE is searched as FR_START and FR_MLP_MAJOR as FR_P. FR_END, FR_EXTENSION and
			// FR__MLP_MINOR have no case and give -1.
			switch( frameType )
			{
				case Frametype.FR_START: muiFrameType = MUI.MUIFrameType.FR_START; break;
				case Frametype.FR_I: muiFrameType = MUI.MUIFrameType.FR_I; break;
				case Frametype.FR_B: muiFrameType = MUI.MUIFrameType.FR_B; break;
				case Frametype.FR_P: muiFrameType = MUI.MUIFrameType.FR_P; break;

				case Frametype.FR_CORE: muiFrameType = MUI.MUIFrameType.FR_START; break;
				case Frametype.FR_MLP_MAJOR: muiFrameType = MUI.MUIFrameType.FR_P; break;										
				case Frametype.UNKNOWN: muiFrameType = MUI.MUIFrameType.FR_UNKNOWN; break;
				default:
					return -1;
			}
            long muiPts = (long)pts;
			int retNumber = -1;

            // PTS 0 asks for the first unit of the type, found with GetNextUnit from -1. Otherwise
            // FindUnit receives twice Duration as its third argument, or twice SpecDuration when
            // SpecUnitCount is non-zero. With SpecUnitCount 0 and Duration 3003, it is passed
            // 6006.
            if (0 != pts)
            {
                if (m_muivesInfo.SpecUnitCount == 0)
                {
                    retNumber = m_muivesInfo.FindUnit(muiPts, muiFrameType, m_muivesInfo.Duration * 2);
                }
                else
                {
                    retNumber = m_muivesInfo.FindUnit(muiPts, muiFrameType, m_muivesInfo.SpecDuration * 2);
                }
            }
            else
            {
                retNumber = m_muivesInfo.GetNextUnit(-1, muiFrameType);
            }

			return retNumber;
		}

        /// <summary>
        /// 指定PTSのEsファイルのパスを返す
        /// </summary>
        /// <param name="pts"></param>
        /// <returns></returns>
        public string GetEsFilePathFromPts(UInt64 pts)
        {
            if (m_muivesInfo == null)
            {
                return null;
            }

            int unitNum = -1;

            if (0ul != pts)
            {
                if (m_muivesInfo.SpecUnitCount == 0)
                {
                    unitNum = m_muivesInfo.FindUnit((long)pts, MUI.MUIFrameType.FR_I, m_muivesInfo.Duration * 2);
                }
                else
                {
                    unitNum = m_muivesInfo.FindUnit((long)pts, MUI.MUIFrameType.FR_I, m_muivesInfo.SpecDuration * 2);
                }
            }
            else
            {
                unitNum = m_muivesInfo.GetNextUnit(-1, MUI.MUIFrameType.FR_I);
            }

            if (unitNum == -1)
            {
                return null;
            }

            MUI.MUIUnitInfo espath = m_muivesInfo.GetVirtualUnitInfo(unitNum);
            // Joins the VES directory with the unit's own ES name, not with an entry from
            // EsFilePathList.
            return (Path.GetDirectoryName(m_vesFilePath) + "\\" + espath.ESName);
        }

        /// <summary>
        /// 指定ユニット番号のEsファイルのパスを返す
        /// </summary>
        /// <param name="unitNo"></param>
        /// <returns></returns>
        public string GetEsFilePathFromUnitNo(int unitNo)
        {
            if (m_muivesInfo == null)
            {
                return null;
            }

            int unitNum = m_muivesInfo.GetNextUnit(unitNo, MUI.MUIFrameType.FR_I);
            if (-1 == unitNum)
            {
                unitNum = m_muivesInfo.GetNextUnit(unitNo, MUI.MUIFrameType.FR_P);
            }
            if (-1 == unitNum)
            {
                unitNum = m_muivesInfo.GetNextUnit(unitNo, MUI.MUIFrameType.FR_B);
            }

            if (-1 == unitNum)
            {
                return null;
            }

            MUI.MUIUnitInfo espath = m_muivesInfo.GetVirtualUnitInfo(unitNum);
            if (espath == null)
            {
                return null;
            }

            return (Path.GetDirectoryName(m_vesFilePath) + "\\" + espath.ESName);
        }

        /// <summary>
        /// Copies one MUI unit into a UnitInfo using the video frame types; audio and other MUI
        /// types become UNKNOWN. All fields other than FrameType are copied exactly as in the audio
        /// variant below.
        /// </summary>
        private void setMuiUnitInfoData(MUI.MUIUnitInfo muiUnitInfo, UnitInfo unitInfo)
        {
            switch (muiUnitInfo.Type)
            {
                case MUI.MUIFrameType.FR_START:
                    unitInfo.FrameType = Frametype.FR_START;
                    break;

                case MUI.MUIFrameType.FR_I:
                    unitInfo.FrameType = Frametype.FR_I;
                    break;

                case MUI.MUIFrameType.FR_P:
                    unitInfo.FrameType = Frametype.FR_P;
                    break;

                case MUI.MUIFrameType.FR_B:
                    unitInfo.FrameType = Frametype.FR_B;
                    break;

                case MUI.MUIFrameType.FR_END:
                    unitInfo.FrameType = Frametype.FR_END;
                    break;

                default:
                    unitInfo.FrameType = Frametype.UNKNOWN;
                    break;
            }

            unitInfo.Size = muiUnitInfo.Size;
            unitInfo.OffsetInFile = muiUnitInfo.OffsetInFile;
            unitInfo.ESName = muiUnitInfo.ESName;
            unitInfo.SequenceEndCode = muiUnitInfo.SequenceEnd;
            unitInfo.DTS = muiUnitInfo.DTS;
            unitInfo.PTS = muiUnitInfo.PTS;
            unitInfo.ClosedGOP = muiUnitInfo.ClosedGOP;
            unitInfo.BeginningOfGOP = muiUnitInfo.BeginningOfGop;
        }

        /// <summary>
        /// Audio twin of setMuiUnitInfoData in which only the frame type mapping differs. Video
        /// types such as FR_I, FR_START or FR_END become UNKNOWN, and the MUI member FR_EXTENTION
        /// maps to FR_EXTENSION.
        /// </summary>
        private void setMuiUnitInfoDataForAudio(MUI.MUIUnitInfo muiUnitInfo, UnitInfo unitInfo)
        {
            switch (muiUnitInfo.Type)
            {
                case MUI.MUIFrameType.FR_CORE:
                    unitInfo.FrameType = Frametype.FR_CORE;
                    break;

                case MUI.MUIFrameType.FR_EXTENTION:
                    unitInfo.FrameType = Frametype.FR_EXTENSION;
                    break;

                case MUI.MUIFrameType.FR_MLP_MAJOR:
                    unitInfo.FrameType = Frametype.FR_MLP_MAJOR;
                    break;

                case MUI.MUIFrameType.FR_MLP_MINOR:
                    unitInfo.FrameType = Frametype.FR__MLP_MINOR;
                    break;

                default:
                    unitInfo.FrameType = Frametype.UNKNOWN;
                    break;
            }

            unitInfo.Size = muiUnitInfo.Size;
            unitInfo.OffsetInFile = muiUnitInfo.OffsetInFile;
            unitInfo.ESName = muiUnitInfo.ESName;
            unitInfo.SequenceEndCode = muiUnitInfo.SequenceEnd;
            unitInfo.DTS = muiUnitInfo.DTS;
            unitInfo.PTS = muiUnitInfo.PTS;
            unitInfo.ClosedGOP = muiUnitInfo.ClosedGOP;
            unitInfo.BeginningOfGOP = muiUnitInfo.BeginningOfGop;
        }


        /// <summary>
        /// 指定番号のVES UNITインフォを取得する
        /// </summary>
        /// <param name="unitNo"></param>
        /// <returns></returns>
        public UnitInfo GetMUIUnitInfoFromUnitNoForAudio(int unitNo)
        {
            // Same as GetMUIUnitInfoFromUnitNo but with the audio frame types, so CORE, EXTENSION
            // and MLP units keep their kind.
            if ((m_muivesInfo == null) ||
                (m_muivesInfo.UnitCount < unitNo))
            {
                return null;
            }

            MUI.MUIUnitInfo muiUnitInfo = m_muivesInfo.GetVirtualUnitInfo(unitNo);
            if (muiUnitInfo == null)
            {
                return null;
            }
            UnitInfo unitInfo = new UnitInfo();
            this.setMuiUnitInfoDataForAudio(muiUnitInfo, unitInfo);

            return unitInfo;
        }

        /// <summary>
        /// wavのヘッダの1stエンコードアイテムサイズを取得する
        /// </summary>
        /// <returns></returns>
        public int GetWave1stEncItemSize()
        {
            if (m_muivesInfo == null)
            {
                return -1;
            }

            // Only LPCM has this item; any other type, or no VES, gives -1.
            if (MUI.MUIESType.LPCM != m_muivesInfo.Type)
            {
                return -1;
            }

            // Unit number 1, not 0, is read as the first encode item. It goes through the video
            // mapping, but only Size is used, so the frame type it gets does not matter.
            UnitInfo unitInfo = this.GetMUIUnitInfoFromUnitNo(1);   // 1stエンコードアイテムを取得
            if (unitInfo == null)
            {
                return -1;
            }

            return unitInfo.Size;
        }

        /// <summary>
        /// CC情報を持っているか
        /// </summary>
        /// <returns>true:持っている false:持ってない</returns>
        public bool IsClosedCaption()
        {
            try
            {
                if (m_muivesInfo == null)
                {
                    return false;
                }
                // Only the first ES file is inspected, opened as a MUI.MUIESItem of the VES stream
                // type. Any exception while opening it reports false instead of reaching the
                // caller.
                if (m_EsFilePathList.Count == 0)
                {
                    return false;
                }

                MUI.MUIESItem esinfo = new MUI.MUIESItem(m_EsFilePathList[0].ToString(), m_muivesInfo.Type);

                return esinfo.HaveCC;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// VES情報からビデオタイプを取得する
        /// </summary>
        /// <returns>ビデオタイプ VesInfoVideoType</returns>
        public VesInfoVideoType GetVideoType()
        {
            if (m_muivesInfo == null)
            {
                return VesInfoVideoType.Unknown;
            }


            // Only video stream types carry a usage; audio or unknown types give Unknown.
            if ((m_muivesInfo.Type != MUI.MUIESType.MPEG2) &&
                (m_muivesInfo.Type != MUI.MUIESType.AVC) &&
                (m_muivesInfo.Type != MUI.MUIESType.VC1))
            {
                return VesInfoVideoType.Unknown;
            }

            // A VideoUsage of "TS" or "BS" selects one of the slide show kinds. Any other value,
            // null included, is treated as Movie.
            if ("TS" == m_muivesInfo.VideoUsage)
            {
                return VesInfoVideoType.TimebaseSlideShow;
            }
            else if ("BS" == m_muivesInfo.VideoUsage)
            {
                return VesInfoVideoType.BrowsableSlideShow;
            }


            return VesInfoVideoType.Movie;
        }

        /// <summary>
        /// フレーム数を取得する
        /// </summary>
        /// <returns>成功：フレーム数 失敗：-1</returns>
        public int GetFrameCount()
        {
            if (m_muivesInfo == null)
            {
                return -1;
            }

            int frames = -1;

            // DTS, AVC and VC1 count UnitCount - 1. MPEG2 also subtracts one per GOP, so 100 units
            // in 9 GOPs give 100 - 10 = 90. DTS_HD counts CORE units, and every other type, AC3
            // and LPCM included, returns -1.
            switch (m_muivesInfo.Type)
            {
                case MUI.MUIESType.DTS:
                    frames = m_muivesInfo.UnitCount - 1;
                    break;
                case MUI.MUIESType.DTS_HD:
                    frames = GetDTSHDFrameCount();
                    break;

                case MUI.MUIESType.MPEG2:
                    frames = m_muivesInfo.UnitCount - (m_muivesInfo.GOPCount + 1);
                    break;
                case MUI.MUIESType.AVC:
                case MUI.MUIESType.VC1:
                    frames = m_muivesInfo.UnitCount - 1;
                    break;
            }

            return frames;

        }

        /// <summary>
        /// Chains GetNextUnit over FR_CORE units from -1 until it returns -1, counting each hit.
        /// With no CORE unit the result is -1 rather than 0, like the other failure returns.
        /// </summary>
        private int GetDTSHDFrameCount()
        {
            if (m_muivesInfo == null)
            {
                return -1;
            }
            int num = 0; // フレーム数カウント用

            //UnitTypeがCOREのframe数を数える
            int iUnit = -1;
            bool continue_flag = true;

            while (continue_flag){
                iUnit = m_muivesInfo.GetNextUnit(iUnit, MUI.MUIFrameType.FR_CORE);

                if (-1 == iUnit)
                {
                    continue_flag = false;//終了
                }
                else
                {
                    num++;
                }

            }

            if( num == 0 )
            {
                num = -1;
            }

            return num;
        }

        /// <summary>
        /// Lpcmのチャンネル構成を取得する
        /// </summary>
        /// <returns></returns>
        public string GetLPCM_ChannelAssgin()
        {
            if (m_muivesInfo == null)
            {
                return null;
            }
            // Returns null for non-LPCM streams or without a VES. Otherwise the parameter string
            // is returned as stored, without parsing.
            if (MUI.MUIESType.LPCM != m_muivesInfo.Type)
            {
                return null;
            }

            return m_muivesInfo.GetParamString("LPCM_ChannelAssgin");
        }

        /// <summary>
        /// Turns the timecode into a PTS clock value with TimeConverter, then searches with
        /// convTime.PTS from a ConvertTime built for the same frame mode. bDropFrame only affects
        /// the first conversion, and any exception yields an Error result instead of being thrown.
        /// </summary>
        public AuthAppResult GetFirstPtsMuiUnitInGOP(TimeCode time, TCFrameMode frameMode, bool bDropFrame, ref UnitInfo refUnitInfo)
        {
            try
            {
                ulong ultime = TimeConverter.TimeCodeToPTS(time, frameMode, bDropFrame);
                ConvertTime convTime = new ConvertTime(frameMode);
                convTime.PTSClock = ultime;

                return GetFirstPtsMuiUnitInGOPFromPts(convTime.PTS, ref refUnitInfo);
            }
            catch
            {
                return new AuthAppResult(AuthAppResultCode.Error);
            }
	    }

        /// <summary>
        /// Runs the same search for a value already in PTS clock form. frameMode is used only to
        /// build the ConvertTime, and bDropFrame is not read.
        /// </summary>
        public AuthAppResult GetFirstPtsMuiUnitInGOP(UInt64 pts, TCFrameMode frameMode, bool bDropFrame, ref UnitInfo refUnitInfo)
        {
            try
            {
               ConvertTime convTime = new ConvertTime(frameMode);
                convTime.PTSClock = pts;

               return GetFirstPtsMuiUnitInGOPFromPts(convTime.PTS, ref refUnitInfo);
            }
            catch
            {
                return new AuthAppResult(AuthAppResultCode.Error);
            }
        }

        /// <summary>
        /// pts is relative to the stream start, and a value at or beyond Duration is out of range.
        /// The search needs the GOP cache and loads it if it is empty.
        /// </summary>
        private AuthAppResult GetFirstPtsMuiUnitInGOPFromPts(UInt64 pts, ref UnitInfo refUnitInfo)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            if (pts >= (ulong)m_muivesInfo.Duration)
            {
                result.Code = AuthAppResultCode.MUILib_SpecifiedTimeOutSideRangeOfES;

                return result;
            }

            if (this.LoadAllEsInfo() == false)
            {
                result.Code = AuthAppResultCode.MUILib_FailedLoadAllMuiInformation;

                return result;
            }


            int gopNum = -1;
            bool bEndLoop = false;


            // Adds StartPTS so the relative time can be compared with the absolute PTS values
            // stored in each UnitInfo.
            pts = pts + (UInt64)m_muivesInfo.StartPTS;

            EsType eType = this.GetEsType();
            // Scans units in stored order, counting GOP starts (START markers for MPEG2,
            // BeginningOfGOP flags for AVC/VC1), and stops at the first unit whose PTS is at or
            // after the target. gopNum is then the GOP that unit was counted in. With StartPTS
            // 1000 and pts 500 the target is 1500, and with unit PTS values 1000, 1300, 1600 the
            // scan stops at 1600.
            foreach (ArrayList esInfos in EsInfoList)
            {
                foreach (UnitInfo esInfo in esInfos)
                {
                    if (EsType.MPEG2 == eType)
                    {
                        if (esInfo.FrameType == Frametype.FR_START)
                        {
                            gopNum++;
                        }
                    }
                    else if ((EsType.AVC == eType) ||
                             (EsType.VC1 == eType))
                    {
                        if (esInfo.BeginningOfGOP == true)
                        {
                            gopNum++;
                        }
                    }

                    if (pts <= (ulong)esInfo.PTS)
                    {
                        bEndLoop = true;
                        break;
                    }
                }
                if (bEndLoop == true)
                {
                    break;
                }
            }

            // If no unit reached the target PTS, no GOP is chosen and the call reports Error.
            if ((bEndLoop == false) ||
                (gopNum > m_EsInfoList.Count))
            {
                result.Code = AuthAppResultCode.Error;

                return result;
            }

                // 対象のGOPから先頭PTSを取得する
                ArrayList gopArray = (ArrayList)m_EsInfoList[gopNum];
                UnitInfo targetUnit = null;
                UInt64 targetPts = 0;

                // Picks the unit with the lowest PTS in the chosen GOP, ignoring START and END
                // markers, so the result need not be the first entry. For PTS values 900, 700, 800
                // it picks the 700 unit.
                foreach (UnitInfo unitInfo in gopArray)
                {
                    if (unitInfo.FrameType != Frametype.FR_START &&
                        unitInfo.FrameType != Frametype.FR_END)
                    {
                        // No target unit yet means nothing has been picked, so a unit whose own
                        // PTS is 0 is kept like any other.
                        if (targetUnit == null ||
                            targetPts > (UInt64)unitInfo.PTS)
                        {
                            targetPts = (UInt64)unitInfo.PTS;
                            targetUnit = unitInfo;
                        }
                    }
                }

                // refUnitInfo is set to null when the GOP holds only markers, while the result
                // still says Success.
                refUnitInfo = targetUnit;
        
            return result;
        }


        /// <summary>
        /// Unlike the other public searches, an exception here returns null instead of an
        /// AuthAppResult, so callers must check for null before reading Code.
        /// </summary>
        public AuthAppResult GetHeadMuiUnitInGopFromActualPts(UInt64 pts, ref UnitInfo refUnitInfo)
        {
            try
            {
                return GetHeadMuiUnitInGopActualPts(pts, ref refUnitInfo);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same range check, load and GOP search as GetFirstPtsMuiUnitInGOPFromPts; only the unit
        /// taken from the chosen GOP differs.
        /// </summary>
        private AuthAppResult GetHeadMuiUnitInGopActualPts(UInt64 pts, ref UnitInfo refUnitInfo)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            if (pts >= (ulong)m_muivesInfo.Duration)
            {
                result.Code = AuthAppResultCode.MUILib_SpecifiedTimeOutSideRangeOfES;

                return result;
            }

            if (this.LoadAllEsInfo() == false)
            {
                result.Code = AuthAppResultCode.MUILib_FailedLoadAllMuiInformation;

                return result;
            }


            int gopNum = -1;
            bool bEndLoop = false;


            pts = pts + (UInt64)m_muivesInfo.StartPTS;

            EsType eType = this.GetEsType();
            foreach (ArrayList esInfos in EsInfoList)
            {
                foreach (UnitInfo esInfo in esInfos)
                {
                    if (EsType.MPEG2 == eType)
                    {
                        if (esInfo.FrameType == Frametype.FR_START)
                        {
                            gopNum++;
                        }
                    }
                    else if ((EsType.AVC == eType) ||
                             (EsType.VC1 == eType))
                    {
                        if (esInfo.BeginningOfGOP == true)
                        {
                            gopNum++;
                        }
                    }

                    if (pts <= (ulong)esInfo.PTS)
                    {
                        bEndLoop = true;
                        break;
                    }
                }
                if (bEndLoop == true)
                {
                    break;
                }
            }

            if ((bEndLoop == false) ||
                (gopNum > m_EsInfoList.Count))
            {
                result.Code = AuthAppResultCode.Error;

                return result;
            }

            
            // 対象のGOPから先頭のUnitを取得する
            ArrayList gopArray = (ArrayList)m_EsInfoList[gopNum];

            // 1STエンコード情報確認
            if( ( gopArray[ 0 ]	is QuareTor.Library.Mui.UnitInfo ) == false )
            {
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            // Returns the GOP's first stored unit as the cached object itself. For MPEG2 this is
            // the START marker; for AVC/VC1 it is the unit that opened the GOP in the loader.
            refUnitInfo = (UnitInfo)gopArray[ 0 ];

            return result;
        }

        /// <summary>
        /// マルチチャンネルLPCMファイルかどうか？
        /// </summary>
        /// <returns>True           マルチチャンネルLPCMファイル</returns>
        /// <returns>False          通常LPCMファイル</returns>
        public bool IsMultiChannelLPCM()
        {
            bool ret = false;

            // An LPCM VES counts as multichannel when it has a non-empty
            // LPCM_AssignChannelNumber[1] entry. Channel tags are numbered from 1, and later
            // entries are not checked here.
            if(m_muivesInfo != null && MuiXuiVesInfo.EsType.LPCM == this.GetEsType())
            {
                string multiCh = m_muivesInfo.GetParamString("LPCM_AssignChannelNumber[1]");

                if (null != multiCh && "" != multiCh)
                {
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// マルチチャンネルLPCM対応ハンドルストリーム(.es)ファイルパスが登録されているArrayListを返す
        /// </summary>
        /// <returns>成功:ArrayList 失敗:null</returns>
        public ArrayList GetAllESPathMultiChannelLPCM()
        {
            ArrayList esPathArrayList = null;

            // Returns null, not an empty list, for streams that are not multichannel LPCM.
            if (this.IsMultiChannelLPCM())
            {
                esPathArrayList = new ArrayList();
                string dirPath = Path.GetDirectoryName(m_vesFilePath) + "\\";
                
                // Reads LPCM_AssignChannelNumber[1] to [8] and stops at the first missing or empty
                // one, so a gap hides all later channels. The text before the first comma of each
                // value is taken as the file name, so "ch1.es,3" adds <dir>\ch1.es.
                for (int i = 1; i <= MuiXuiVesInfo.MULTI_CH_LPCM_MAX_CH_NUM; ++i)
                {
                    string tag = String.Format("LPCM_AssignChannelNumber[{0}]", i);
                    string paramStr = m_muivesInfo.GetParamString(tag);
                    if (null == paramStr || "" == paramStr)
                    {
                        break;
                    }
                    string[] rstStr = paramStr.Split(',');
                    esPathArrayList.Add(dirPath + rstStr[0]);
                }
            }

            return esPathArrayList;
        }

        /// <summary>
        /// マルチチャンネルLPCM対応ハンドルストリーム(.xui)ファイルパスが登録されているArrayListを返す
        /// </summary>
        /// <returns>成功:ArrayList 失敗:null</returns>
        public ArrayList GetAllXUIPathMultiChannelLPCM()
        {
            ArrayList xuiPathArrayList = null ;
            
            if ( this.IsMultiChannelLPCM() )
            {
                xuiPathArrayList = new ArrayList() ;
                string dirPath = Path.GetDirectoryName( m_vesFilePath ) + "\\" ;
                
                // Counts channels the same way as GetAllESPathMultiChannelLPCM but never uses the
                // values. Every path comes from the first ESFiles entry, used as is, and the
                // channel number. With ESFiles[0] "a.es" and two channels, it gives
                // <dir>\a.es_1.xui and <dir>\a.es_2.xui.
                for( int i = 1; i <= MuiXuiVesInfo.MULTI_CH_LPCM_MAX_CH_NUM; ++i )
                {
                    string tag = String.Format( "LPCM_AssignChannelNumber[{0}]", i );
                    string paramStr = m_muivesInfo.GetParamString( tag );

                    if ( null == paramStr || "" == paramStr )
                    {
                        break;
                    }

                    string xuiFileName = m_muivesInfo.ESFiles [0];
                    xuiPathArrayList.Add( dirPath + xuiFileName + "_" + i.ToString() + ".xui" );

                }
            }

            return xuiPathArrayList;
        }


        /// <summary>
        /// 指定した再生リストに関連づくCCファイルパスが登録されているArrayListを返す
        /// </summary>
        /// <returns></returns>
        public ArrayList GetCCFilePathList()
        {
            ArrayList ccArrayList = new ArrayList();

            if (null != m_muivesInfo)
            {
                string dirPath = Path.GetDirectoryName(m_vesFilePath) + "\\";

                // Tags run from CC_Path[0] to one less than the number of ES files, zero-based
                // unlike the LPCM tags. Empty entries are skipped without stopping the loop, and
                // the list is empty rather than null without a VES.
                for (int i = 0; i < m_muivesInfo.ESFiles.Length; ++i)
                {
                    string tag = String.Format("CC_Path[{0}]", i);
                    string fileName = m_muivesInfo.GetParamString(tag);
                    if (null != fileName && "" != fileName)
                    {
                        ccArrayList.Add(dirPath + fileName);
                    }
                }
            }


            return ccArrayList;

        }

        /// <summary>
        /// 指定した再生リストに関連づくCCファイルソースパスが登録されているArrayListを返す
        /// </summary>
        /// <returns></returns>
        public ArrayList GetCCSourceFilePathList()
        {
            ArrayList ccArrayList = new ArrayList();

            if (null != m_muivesInfo)
            {
                // Uses the same tag pattern with CC_SourcePath, but the values are added as
                // stored, with no VES directory in front.
                for (int i = 0; i < m_muivesInfo.ESFiles.Length; ++i)
                {
                    string tag = String.Format("CC_SourcePath[{0}]", i);
                    string filePath = m_muivesInfo.GetParamString(tag);
                    if (null != filePath && "" != filePath)
                    {
                        ccArrayList.Add(filePath);
                    }
                }
            }


            return ccArrayList;
        }


        public Hashtable GetCCSourceFilePathTable()
        {
            Hashtable ccTable = new Hashtable();

            if (null != m_muivesInfo)
            {
                // Keys are the tag strings themselves, such as "CC_SourcePath[2]", so a caller can
                // tell which ES index each source belongs to. Each tag occurs only once, so
                // Hashtable.Add never sees a duplicate key.
                for (int i = 0; i < m_muivesInfo.ESFiles.Length; ++i)
                {
                    string tag = String.Format("CC_SourcePath[{0}]", i);
                    string filePath = m_muivesInfo.GetParamString(tag);
                    if (null != filePath && "" != filePath)
                    {
                        ccTable.Add(tag, filePath);
                    }
                }
            }


            return ccTable;
        }


        /// <summary>
        /// VESから情報を取得する
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public string GetParamString(string tag)
        {
            // Passes the tag straight to the MUI object; the typed readers above use this same
            // lookup with fixed tags.
            return m_muivesInfo.GetParamString(tag);
        }

        /// <summary>
        /// VESを更新する
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool UpdateVesData(string tag, string data)
        {
            bool result = false;
            try
            {
                // Without a VES, or if SetParamString throws, the result is false; otherwise it is
                // whatever SetParamString returns.
                if ( m_muivesInfo != null )
                {
                    result = m_muivesInfo.SetParamString(tag,data);
                }
            }
            catch
            {
            }

            return result;
        }



        /// <summary>
        /// タイムコードをシフトする
        /// </summary>
        /// <param name="startUnitNo">開始ユニット番号(1～ユニット総数)</param>
        /// <param name="frames">シフトフレーム数(＋・－)</param>
        /// <returns>成功：true 失敗：false</returns>
        public bool ShiftTime( int startUnitNo, int frames )
        {
            // The shift object is created on first use from the VES path and then kept, so every
            // ShiftTime call and a later WriteFile act on the same object. Nothing in this class
            // reloads m_muivesInfo or the GOP cache after a shift.
            if (m_muiShiftTime == null)
            {
                m_muiShiftTime = new MUI.MUIShiftTime(m_vesFilePath);
            }

            // Any status other than S_SUCCESS becomes false, so the MUI status code itself is not
            // passed on.
            if (m_muiShiftTime.ShiftTime(startUnitNo , frames) != MUI.MUIStatusCode.S_SUCCESS)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// タイムコードシフト後のVESを出力する
        /// </summary>
        /// <param name="outVesPath">出力VESパス</param>
        /// <returns>成功：true 失敗：false</returns>
        public bool WriteFile( string outVesPath )
        {
            // Also creates the shift object if needed, so WriteFile without an earlier ShiftTime
            // writes from a fresh object with no shifts applied.
            if (m_muiShiftTime == null)
            {
                m_muiShiftTime = new MUI.MUIShiftTime(m_vesFilePath);
            }
            if (m_muiShiftTime.WriteFile(outVesPath) != MUI.MUIStatusCode.S_SUCCESS)
            {
                return false;
            }

            return true;
        }

        #region properties

        /// <summary>
        /// VESファイルパス
        /// </summary>
        public string VesFilePath
        {
            get { return m_vesFilePath; }
        }


        /// <summary>
        /// シーケンスエンドコード数
        /// </summary>
        public int SequenceEndCodeNum
        {
            // Reads -1 until LoadAllEsInfo first runs; after a load it holds the number of
            // sequence end codes seen by the loaders.
            get { return m_sequenceEndCodeNum; }

        }

        /// <summary>
        /// ESファイル情報リスト
        /// </summary>
        public ArrayList EsInfoList
        {
            // This is the live cached list, not a copy. It is empty until LoadAllEsInfo runs and
            // null after Dispose.
            get { return m_EsInfoList; }
        }

        /// <summary>
        /// ESファイルパスリスト
        /// </summary>
        public ArrayList EsFilePathList
        {
            // Built once in the constructor, and empty when the path was null.
            get { return m_EsFilePathList; }
        } 

        #endregion
    }


    /// <summary>
    /// UnitInfo
    /// </summary>
    [Serializable]
    public class UnitInfo
    {
        /// <summary>
        /// Plain holder filled by setMuiUnitInfoData or its audio twin, with no checks on the
        /// values. A new UnitInfo has FR_START as its frame type, since that member is 0.
        /// </summary>
        private MuiXuiVesInfo.Frametype m_Frametype;
        private int m_Size;
        private Int64 m_OffsetInFile;
        private string m_ESName;
        private bool m_SequenceEndCode;

        /// <summary>
        /// DTS and PTS are stored as signed 64-bit values as copied from MUI. The PTS searches cast
        /// them to ulong before comparing.
        /// </summary>
        private long m_DTS;
        private long m_PTS;

        private bool m_ClosedGOP;
        private bool m_BeginningOfGOP;


        #region properties

        /// <summary>
        /// FrameType
        /// </summary>
        public MuiXuiVesInfo.Frametype FrameType
        {
            set { this.m_Frametype = value; }
            get { return m_Frametype; }

        }

        /// <summary>
        /// Size
        /// </summary>
        public int Size
        {
            set { this.m_Size = value; }
            get { return m_Size; }
        }

        /// <summary>
        /// OffsetInFile
        /// </summary>
        public Int64 OffsetInFile
        {
            set { this.m_OffsetInFile = value; }
            get { return m_OffsetInFile; }
        }

        /// <summary>
        /// ESName
        /// </summary>
        public string ESName
        {
            set { this.m_ESName = value; }
            get { return m_ESName; }
        }

        /// <summary>
        /// SequenceEndCode
        /// </summary>
        public bool SequenceEndCode
        {
            set { this.m_SequenceEndCode = value; }
            get { return m_SequenceEndCode; }
        }

        /// <summary>
        /// DTS
        /// </summary>
        public long DTS
        {
            set { this.m_DTS = value; }
            get { return m_DTS; }
        }

        /// <summary>
        /// PTS
        /// </summary>
        public long PTS
        {
            set { this.m_PTS = value; }
            get { return m_PTS; }
        }

        /// <summary>
        /// ClosedGOP
        /// </summary>
        public bool ClosedGOP
        {
            set { this.m_ClosedGOP = value; }
            get { return m_ClosedGOP; }
        }

        /// <summary>
        /// BeginningOfGOP
        /// </summary>
        public bool BeginningOfGOP
        {
            set { this.m_BeginningOfGOP = value; }
            get { return m_BeginningOfGOP; }
        }

        #endregion

    }
}
