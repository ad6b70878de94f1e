/*
 * Reads the parameters of an audio asset made of an AC3 core elementary stream plus MLP sub-stream
 * files, and provides static helpers for its 24-bit channel assignment code. ReadFile takes the ES
 * file name from the VES file, then GetMLPPath fills the sub-stream paths. Only then does
 * GetDDLosslessInfoFromESFile read the AC3 header and, after it, the MLP header of the first
 * sub-stream file. ParseDDLHedder turns that MLP header into a DDLParamData, and UpdateDDLParam
 * copies it into the sub-stream fields the properties expose. The static helpers split, build,
 * name and count the channel code fields, sharing the mask and offset constants.
 */
using System;

namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// DDLossless(AC3/MLP)音声Assetオブジェクトクラス
	/// </summary>
	[Serializable]
	public class AudioDDLossless : AudioAC3
	{
		#region << Constant >>
		/// <summary>
		/// Bit fields of the 24-bit channel assignment code, from the top: 2ch modifier at bits
		/// 22-23, 6ch modifier at 20-21, 6ch assignment at 15-19, 8ch modifier at 13-14 and 8ch
		/// assignment at 0-12. Each mask is its length in ones shifted by its offset, e.g. 0x3
		/// &lt;&lt; 22 = 0xC00000.
		/// </summary>
		protected const uint CONST_CHANNELMASK_2CH_MOD = 0xC00000;
		protected const uint CONST_CHANNELMASK_6CH_MOD = 0x300000;
		protected const uint CONST_CHANNELMASK_6CH_ASSIGN = 0xF8000;
		protected const uint CONST_CHANNELMASK_8CH_MOD = 0x6000;
		protected const uint CONST_CHANNELMASK_8CH_ASSIGN = 0x1FFF;
		protected const int CONST_CHANNELMASK_2CH_MOD_OFFSET = 22;
		protected const int CONST_CHANNELMASK_6CH_MOD_OFFSET = 20;
		protected const int CONST_CHANNELMASK_6CH_ASSIGN_OFFSET = 15;
		protected const int CONST_CHANNELMASK_8CH_MOD_OFFSET = 13;
		protected const int CONST_CHANNELMASK_8CH_ASSIGN_OFFSET = 0;
		protected const int CONST_CHANNELMASK_2CH_MOD_LEN = 2;
		protected const int CONST_CHANNELMASK_6CH_MOD_LEN = 2;
		protected const int CONST_CHANNELMASK_6CH_ASSIGN_LEN = 5;
		protected const int CONST_CHANNELMASK_8CH_MOD_LEN = 2;
		protected const int CONST_CHANNELMASK_8CH_ASSIGN_LEN = 13;

		/// <summary>
		/// Any set bit here (bits 24-31) puts a code outside the 24 bits that
		/// ParseChannelAssignmentCode accepts.
		/// </summary>
		protected const uint CONST_CHANNELMASK_ERROR = 0xFF000000;

		protected const string CONST_CHANNEL_ASSIGN_6CH_0 = "Main";
		protected const string CONST_CHANNEL_ASSIGN_6CH_1 = "Centre";
		protected const string CONST_CHANNEL_ASSIGN_6CH_2 = "LFE";
		protected const string CONST_CHANNEL_ASSIGN_6CH_3 = "Surrounds";
		protected const string CONST_CHANNEL_ASSIGN_6CH_4 = "Highs";
		protected const string CONST_CHANNEL_ASSIGN_8CH_0 = "Main";
		protected const string CONST_CHANNEL_ASSIGN_8CH_1 = "Centre";
		protected const string CONST_CHANNEL_ASSIGN_8CH_2 = "LFE";
		protected const string CONST_CHANNEL_ASSIGN_8CH_3 = "Surrounds";
		protected const string CONST_CHANNEL_ASSIGN_8CH_4 = "Front Highs";
		protected const string CONST_CHANNEL_ASSIGN_8CH_5 = "Inner Fronts";
		protected const string CONST_CHANNEL_ASSIGN_8CH_6 = "Rears";
		protected const string CONST_CHANNEL_ASSIGN_8CH_7 = "Centre Surround";
		protected const string CONST_CHANNEL_ASSIGN_8CH_8 = "Top";
		protected const string CONST_CHANNEL_ASSIGN_8CH_9 = "Surround Directs";
		protected const string CONST_CHANNEL_ASSIGN_8CH_10 = "Front Wide";
		protected const string CONST_CHANNEL_ASSIGN_8CH_11 = "Centre Front High";
		protected const string CONST_CHANNEL_ASSIGN_8CH_12 = "LFE2";

		/// <summary>
		/// Names indexed by bit position within the 6ch and 8ch assignment fields; the
		/// GetChannelAssignmentStr methods join the names of set bits in this order.
		/// </summary>
		protected static string[] channelAssignStrList_6CH = { CONST_CHANNEL_ASSIGN_6CH_0, CONST_CHANNEL_ASSIGN_6CH_1, CONST_CHANNEL_ASSIGN_6CH_2, CONST_CHANNEL_ASSIGN_6CH_3, CONST_CHANNEL_ASSIGN_6CH_4 };
		protected static string[] channelAssignStrList_8CH = { CONST_CHANNEL_ASSIGN_8CH_0, CONST_CHANNEL_ASSIGN_8CH_1, CONST_CHANNEL_ASSIGN_8CH_2, CONST_CHANNEL_ASSIGN_8CH_3, CONST_CHANNEL_ASSIGN_8CH_4, CONST_CHANNEL_ASSIGN_8CH_5, CONST_CHANNEL_ASSIGN_8CH_6, CONST_CHANNEL_ASSIGN_8CH_7, CONST_CHANNEL_ASSIGN_8CH_8, CONST_CHANNEL_ASSIGN_8CH_9, CONST_CHANNEL_ASSIGN_8CH_10, CONST_CHANNEL_ASSIGN_8CH_11, CONST_CHANNEL_ASSIGN_8CH_12 };
		/// <summary>
		/// Channel weight per 8ch assignment bit, with 0.1 for each LFE; the first five weights
		/// also fit the 6ch names, so GetNumOfChannel can count either field.
		/// </summary>
		protected static float[] channelCountList = { 2f, 1f, 0.1f, 2f, 2f, 2f, 2f, 1f, 1f, 2f, 2f, 1f, 0.1f };

		// MLP用SyncCode
		protected const uint CONST_MLP_SYNCWORD = 0xF8726FBA;
		// MLP用SyncWord一致カウント
		protected const int CONST_MLP_SYNCWORD_COUNT = 4;

		protected const int CONST_READ_DDL_HEDDER_SIZE = 26;
	
		// SubStream Count
		protected const string CONST_VES_FORMAT_MLP_COUNT = "SubStreamCount[{0}]";
		// MLP Setting Path
		protected const string CONST_VES_FORMAT_MLP_FILEPATH = "SubStreamName[{0}][{1}]";

		#endregion

		#region << Value >>
		/// <summary>
		/// Full paths of the MLP sub-stream files, one per ES file listed in the VES file, built by
		/// GetMLPPath; entry 0 is the file whose header GetDDLosslessInfoFromESFile parses.
		/// </summary>
		private string[] m_subMLPFilePath;
		/// <summary>
		/// Sampling code copied from the MLP header; GetSubSamplingFrequency turns such a code into
		/// Hz.
		/// </summary>
		private byte m_subSamplingFrequencyCode;
		private byte m_subNumberOfSubstreams;
		/// <summary>
		/// The 24-bit channel code as read from the MLP header; ParseChannelAssignmentCode splits
		/// it into its fields.
		/// </summary>
		private uint m_subChannelAssignmentCode;
		private byte m_subVariableRate;
		private ulong m_subBitRate;
		private ushort m_subFrameSize;

		/// <summary>
		/// Names for the 2-bit 2ch modifier field, indexed by its value 0-3.
		/// </summary>
		public static string[] channelModiferStrList = { "Stereo", "Lt/Rt", "Lbin/Rbin", "Mono" };
		/// <summary>
		/// The frequencies of the MLP sampling frequency codes; GetSubSamplingFrequency maps a code
		/// to its entry.
		/// </summary>
		public static ulong[] subSamplingFrequencyList = { 48000, 96000, 192000, 44100, 88200, 176400, 0 };

		/// <summary>
		/// The frequency of an MLP sampling frequency code: codes 0-6 index the list directly and
		/// the 44.1 kHz family codes 8-11 index entries 3-6; code 7 or 12 and above throws
		/// IndexOutOfRangeException.
		/// </summary>
		public static ulong GetSubSamplingFrequency(byte code)
		{
			if ((code & 0x08) != 0)
			{
				// Example: code 9 gives 9 - 5 = 4, which is 88200.
				return subSamplingFrequencyList[code - 5];
			}
			return subSamplingFrequencyList[code];
		}

		/// <summary>
		/// DDLのパラメータ情報
		/// </summary>
		public struct DDLParamData
		{
			public ushort FrameSize;  //6 [frmsz] [Variable] :  11 Bit input 2 が連結されている　最後に 0 が付加されている
			public byte SamplingFrequencyCode;  //6 [fscod] [1011B]: 32 kHz, 48 kHz, 96 kHz(確認要）
			public uint ChannelAssignmentCode;  //7-9 [chanmap] [Input]: Bit field table（input data<<2を用いて16bit配置)
			public byte VariableRate;  //10 [vbr] [0B]: 0%
			public ushort PeakDataRate;  // 10-11 [maxrate] [Variable]: 12bit input*32 (0 to 129)
			public byte NumberOfSubstreams;  //11 [substreamcount] [0B]: 1（0-1)
		}
		#endregion

		#region << Constructor >>
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AudioDDLossless(long id, string name, CodingType codingType, bool isVirtualAsset, string esFile)
			: base(id, name, codingType, isVirtualAsset, esFile)
		{

		}
		#endregion

		/// <summary>
		/// VESファイルを読み込み、パラメータ情報を取得する。
		/// </summary>
		/// <param name="vesFilePath">VESファイルのパス</param>
		/// <returns></returns>
		public override QuareTor.Common.Error.AuthAppResult ReadFile(string vesFilePath)
		{
			// A virtual asset has no stream on disk, so it is reported as FileNotFound before any
			// file is opened.
			if (this.IsVirtual)
			{
				return new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.FileNotFound);
			}

			if (this.FilePath == null)
			{
				return new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.FileNotFound);
			}

			// ESファイル名を取得する
			string tmpESFileName = null;
			// The name starts as null so that a call which sets nothing is caught by the check
			// below.
			this.GetVesInfo(vesFilePath, ref tmpESFileName);
			// ESファイル名が取得できない場合は異常終了する
			if (tmpESFileName == null)
			{
				return new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.FileNotFound);
			}
			this.EsFilePath = tmpESFileName;

			// MLPファイルのパスを取得する
			int ret = GetMLPPath(vesFilePath);
			if (ret != 0)
			{
				return new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.FileNotFound);
			}

			// ElementaryStreamからDDLのパラメータ情報を取得する
			QuareTor.Common.Error.AuthAppResult authAppResult = this.GetDDLosslessInfoFromESFile(tmpESFileName);
			return authAppResult;
		}
		/// <summary>
		/// MLP(MLPの2ファイル目以降のパス)を取得する
		/// </summary>
		/// <param name="vesFilePath"></param>
		/// <returns></returns>
		protected int GetMLPPath(string vesFilePath)
		{
			// The sub-stream names in the VES file are joined to the VES file's directory; the
			// backslash is appended so each name can be concatenated directly.
			string dir = System.IO.Path.GetDirectoryName(vesFilePath) + "\\";//VESファイルのディレクトリ

			int ret = 0;
			string param = "";
			using (MUI.MUIVESInfo vesInfo = new MUI.MUIVESInfo(vesFilePath))
			{
				try
				{
					// The array is replaced before the loop, so on failure it holds the paths read
					// so far and nulls for the rest.
					this.m_subMLPFilePath = new string[vesInfo.ESFiles.Length];
					for (int i = 0; i < vesInfo.ESFiles.Length; i++)
					{
						// Only the first name of each sub-stream is read, e.g. SubStreamName[1][0]
						// for i = 1.
						param = vesInfo.GetParamString(string.Format(CONST_VES_FORMAT_MLP_FILEPATH, i, 0));

						// A null or empty name stops the loop and makes the whole lookup fail with
						// -1.
						if (param == "" || param == null)
						{
							ret = -1;
							break;
						}
						m_subMLPFilePath[i] = dir + param;
					}
				}
				catch
				{
					// Any exception while reading the VES parameters also yields -1.
					ret = -1;
				}
			}
			return ret;
		}
		/// <summary>
		/// ElementaryStreamからDDLosslessの情報を取得
		/// </summary>
		/// <returns></returns>
		protected QuareTor.Common.Error.AuthAppResult GetDDLosslessInfoFromESFile(string esFile)
		{
			int ret;
			byte[] dataBuf;
			// AC3の先頭アドレス(SyncWord位置)を見つける

			// データを取得
			ret = this.ReadData(esFile, 0, 38, true, out dataBuf);
			if (ret != 0)
			{
				// Every read or parse failure in this method maps to ESFileReadError; only a
				// failure in UpdateDDLParam gives FileNotFound.
				return new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.ESFileReadError);
			}

			// SyncWords(0x0B77)を検索
			int index = 0;
			bool checkReverseEndian = true;
			// index and the byte-order flag are passed by ref, and both are reused to read the
			// header at the sync position.
			ret = this.SearchSYNCWord(dataBuf, ref index, ref checkReverseEndian);
			if (ret != 0)
			{
				return new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.ESFileReadError);
			}

			// bsidを取得
			byte[] hedderBuf;
			// A bsid with bit 4 set, e.g. 16, is rejected below; 8 passes, so only a plain AC3
			// core frame is accepted.
			byte bsid = GetBsid(dataBuf, index, checkReverseEndian);

			// AC3以外の場合は異常終了する
			if ((bsid & 0x10) != 0)
			{
				return new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.ESFileReadError);
			}

			// AC3ヘッダ情報取得
			ret = this.ReadData(esFile, index, 20, checkReverseEndian, out hedderBuf);
			if (ret != 0)
			{
				return new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.ESFileReadError);
			}
			// ヘッダ情報解析
			AudioAC3.AC3ParamData ac3Param;
			ret = this.ParseAC3Hedder(hedderBuf, 0, out ac3Param);
			if (ret != 0)
			{
				return new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.ESFileReadError);
			}
			// m_AC3Infに格納
			ret = this.UpdateAC3Param(ac3Param);
			if (ret != 0)
			{
				return new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.ESFileReadError);
			}

			// MLPファイルのヘッダを取得
			byte[] mlpBuf;
			// The MLP header comes from the first sub-stream file, read from its start with the
			// byte-order flag set.
			ret = this.ReadData(this.m_subMLPFilePath[0], 0, 58, true, out mlpBuf);
			if (ret != 0)
			{
				return new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.ESFileReadError);
			}

			// MLPのSyncWordを検索
			int mlpIndex = 0;
			// On success mlpIndex is the position of the sync word's first byte in mlpBuf.
			ret = this.SearchMlpSYNCWord(mlpBuf, ref mlpIndex);
			if (ret != 0)
			{
				return new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.ESFileReadError);
			}

			// ヘッダ情報解析
			DDLParamData ddlParam = new DDLParamData();
			// The sync word sits 4 bytes into the header, so parsing starts 4 bytes before it; a
			// sync word found at 8 starts the header at 4.
			ret = this.ParseDDLHedder(mlpBuf, mlpIndex - 4, ref ddlParam);
			if (ret != 0)
			{
				return new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.ESFileReadError);
			}

			// DDLパラメータ情報を格納
			ret = this.UpdateDDLParam(ddlParam);
			if (ret != 0)
			{
				return new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.FileNotFound);
			}

			return new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.Success);

		}
		/// <summary>
		/// MLPヘッダ内からMLPのSyncWordを探す
		/// </summary>
		/// <param name="mlpHeaderBuf"></param>
		/// <param name="mlpSyncIndex"></param>
		/// <returns></returns>
		protected int SearchMlpSYNCWord(byte[] mlpHeaderBuf, ref int mlpSyncIndex)
		{
			try
			{

				// Splits the 32-bit sync constant into bytes, most significant first: i = 0 shifts
				// by 24 and i = 3 by 0.
				byte[] syncWordArray = new byte[CONST_MLP_SYNCWORD_COUNT];
				for (int i = 0; i < CONST_MLP_SYNCWORD_COUNT; i++)
				{
					syncWordArray[i] = (byte)((CONST_MLP_SYNCWORD >> ((CONST_MLP_SYNCWORD_COUNT - i - 1) * 8)) & 0xFF);
				}
				int ret = -1;
				// Array.IndexOf finds each candidate first byte from ret + 1 onward. Because ret
				// starts at -1 the scan begins at 0, and -1 from IndexOf ends the loop.
				while ((ret = System.Array.IndexOf(mlpHeaderBuf, syncWordArray[0], ret + 1)) >= 0)
				{
					for (int i = 1; i < syncWordArray.Length; i++)
					{
						// Any mismatch drops this candidate and resumes the scan after it.
						if (mlpHeaderBuf[ret + i] != syncWordArray[i])
						{
							break;
						}
						// Reaching the last byte means all four bytes matched, so the candidate
						// start is returned.
						if (i == syncWordArray.Length - 1)
						{
							mlpSyncIndex = ret;
							return 0;
						}
					}
				}
			}
			catch
			{
				// A partial match that runs past the buffer end throws, and the catch returns -1.
				return -1;
			}
			return -1;
		}

		/// <summary>
		/// DDLヘッダ解析
		/// </summary>
		/// <param name="headerBuf"> ヘッダ格納配列</param>
		/// <param name="offset">解析開始位置</param>
		/// <param name="param"></param>
		/// <returns></returns>
		protected int ParseDDLHedder(byte[] headerBuf, int offset, ref DDLParamData param)
		{
			// Fields are read in header order: a 12-bit frame size, a 4-bit sampling code, a
			// 24-bit channel assignment code, a 1-bit variable-rate flag, a 15-bit peak rate and a
			// 4-bit substream count. Any reader exception becomes -1 and leaves param partly
			// filled.
			try
			{
				// The reader covers the whole buffer from position 0 and is then moved to the
				// header start given by offset.
				Library.BufferBitsReaderAllRenge bbrArr = new Library.BufferBitsReaderAllRenge(headerBuf, 0);

				// const SyncWord[32]
				bbrArr.SeekByte((uint)offset);
				bbrArr.SeekBit(4);

				// FrameSize
				param.FrameSize = (ushort)(bbrArr.GetBits(12));

				bbrArr.SeekByte(6);

				// Sampling Frequency
				param.SamplingFrequencyCode = (byte)(bbrArr.GetBits(4));
				bbrArr.SeekBit(4);
				// Num Channel 

				param.ChannelAssignmentCode = bbrArr.GetBits(24);
				bbrArr.SeekByte(6);
				// varible rate
				param.VariableRate = (byte)(bbrArr.GetBits(1));
				// pckrate
				param.PeakDataRate = (ushort)bbrArr.GetBits(15);
				// substreamcount
				param.NumberOfSubstreams = (byte)bbrArr.GetBits(4);
			}
			catch
			{
				return -1;
			}
			return 0;
		}
		/// <summary>
		/// DDLパラメータ情報取得
		/// </summary>
		/// <param name="param">DDLパラメータ情報</param>
		/// <returns></returns>
		protected int UpdateDDLParam(DDLParamData param)
		{
			// m_subSamplingFrequencyCode
			if ((param.SamplingFrequencyCode & 0x08) != 0)
			{
				m_subSamplingFrequencyCode = (byte)(param.SamplingFrequencyCode + 3);
			}
			// The bit rate below is the peak rate times frequency / 16 with integer division. For
			// a peak rate of 1000, code 0 gives 1000 × 3000 = 3000000 and code 8 gives 1000 × 2756
			// = 2756000; the frame size is doubled. A code that GetSubSamplingFrequency cannot map
			// throws out of this method.
			m_subSamplingFrequencyCode = param.SamplingFrequencyCode;

			// m_subNumberOfSubstreams
			m_subNumberOfSubstreams = param.NumberOfSubstreams;

			// m_subChannelAssignmentCode
			m_subChannelAssignmentCode = param.ChannelAssignmentCode;

			// m_subVariableRate
			m_subVariableRate = param.VariableRate;
			// m_subBitRate
			m_subBitRate =
				(ulong)param.PeakDataRate *
				(GetSubSamplingFrequency(param.SamplingFrequencyCode) / 0x10);
			// m_subFrameSize
			m_subFrameSize = (ushort)(param.FrameSize * 2);

			// PlaySec
			MUI.MUIVESInfo vesinfo = new MUI.MUIVESInfo(this.m_filePath);
			if (vesinfo == null)
			{
				return -1;
			}
			// Duration comes from the VES file at m_filePath, not from the MLP header, and the
			// frame count is set to 0 for this format.
			this.m_duration = (ulong)vesinfo.Duration;
			this.m_numOfFrames = 0;

			if (vesinfo != null)
			{
				vesinfo.Dispose();
			}
			return 0;
		}
		/// <summary>
		/// コードから9.1chの内部情報を取得する
		/// </summary>
		/// <param name="channelCode">入力コード</param>
		/// <param name="for2chMod">2ch Mode  0 = Stereo/ 1 = Lt/Rt/ 2 = Lbin/Rbin/ 3 = Mono</param>
		/// <param name="for6chMod">6ch Mode 部  0 = unknown/ 1 = use LFE channel 2/ 2 = use LFE channel 1</param>
		/// <param name="for6chAssign">6ch Assignment 部  [0] = Main/ [1] = Centre/ [2] = LFE/ [3] = Surrounds/ [4] = Highs</param>
		/// <param name="for8chMod">8ch mode 部  0 = unknown/ 1 = use LFE channel 2/ 2 = use LFE channel 1</param>
		/// <param name="for8chAssign">8ch Assignment 部  [0] = Main/ [1] = Centre/ [2] = LFE/ [3] = Surrounds/ [4] = Front Highs/ [5] = Inner Fronts/ [6] = Rears/ [7] = Centre Surround/ [8] = Top/ [9] = Surround Directs/ [10] = Front Wide/ [11] = Centre Front High/ [12] = LFE2</param>
		/// <returns></returns>
		public static int ParseChannelAssignmentCode(uint channelCode, ref byte for2chMod, ref byte for6chMod, ref byte for6chAssign, ref byte for8chMod, ref ushort for8chAssign)
		{
			// Codes using bits 24-31 are rejected with -1, and the out parameters are left as
			// passed.
			if ((channelCode & CONST_CHANNELMASK_ERROR) != 0)
			{
				return -1;
			}

			// Each field is masked and then shifted down; e.g. 0x45800F gives 2ch mod 1, 6ch mod
			// 0, 6ch assign 11, 8ch mod 0 and 8ch assign 15.
			for2chMod = (byte)((channelCode & CONST_CHANNELMASK_2CH_MOD) >> CONST_CHANNELMASK_2CH_MOD_OFFSET);
			for6chMod = (byte)((channelCode & CONST_CHANNELMASK_6CH_MOD) >> CONST_CHANNELMASK_6CH_MOD_OFFSET);
			for6chAssign = (byte)((channelCode & CONST_CHANNELMASK_6CH_ASSIGN) >> CONST_CHANNELMASK_6CH_ASSIGN_OFFSET);
			for8chMod = (byte)((channelCode & CONST_CHANNELMASK_8CH_MOD) >> CONST_CHANNELMASK_8CH_MOD_OFFSET);
			for8chAssign = (ushort)((channelCode & CONST_CHANNELMASK_8CH_ASSIGN) >> CONST_CHANNELMASK_8CH_ASSIGN_OFFSET);

			return 0;
		}
		/// <summary>
		/// 9.1chの設定情報からコードを取得する
		/// </summary>
		/// <param name="for2chMod">2ch Mode  0 = Stereo/ 1 = Lt/Rt/ 2 = Lbin/Rbin/ 3 = Mono</param>
		/// <param name="for6chMod">6ch Mode 部  0 = unknown/ 1 = use LFE channel 2/ 2 = use LFE channel 1</param>
		/// <param name="for6chAssign">6ch Assignment 部  [0] = Main/ [1] = Centre/ [2] = LFE/ [3] = Surrounds/ [4] = Highs</param>
		/// <param name="for8chMod">8ch mode 部  0 = unknown/ 1 = use LFE channel 2/ 2 = use LFE channel 1</param>
		/// <param name="for8chAssign">8ch Assignment 部  [0] = Main/ [1] = Centre/ [2] = LFE/ [3] = Surrounds/ [4] = Front Highs/ [5] = Inner Fronts/ [6] = Rears/ [7] = Centre Surround/ [8] = Top/ [9] = Surround Directs/ [10] = Front Wide/ [11] = Centre Front High/ [12] = LFE2</param>
		/// <param name="channelCode">出力コード</param>
		/// <returns></returns>
		public static int GetChannelAssignmentCode(byte for2chMod, byte for6chMod, byte for6chAssign, byte for8chMod, ushort for8chAssign, ref uint channelCode)
		{
			byte byteMask;

			// Each input must fit its field width: 2 bits for the modifiers, 5 for the 6ch
			// assignment and 13 for the 8ch assignment. Any extra bit returns -1 before
			// channelCode is touched.
			byteMask = 0xFC;
			if ((for2chMod & byteMask) != 0)
			{
				return -1;
			}

			byteMask = 0xFC;
			if ((for6chMod & byteMask) != 0)
			{
				return -1;
			}
			byteMask = 0xE0;
			if ((for6chAssign & byteMask) != 0)
			{
				return -1;
			}

			byteMask = 0xFC;
			if ((for8chMod & byteMask) != 0)
			{
				return -1;
			}
			ushort addMask = 0xE000;
			if ((for8chAssign & addMask) != 0)
			{
				return -1;
			}

			// The fields don't overlap, so adding the shifted values equals OR-ing them. E.g.
			// inputs 1, 0, 11, 0, 15 give 0x400000 + 0x58000 + 0xF = 0x45800F, the inverse of
			// ParseChannelAssignmentCode.
			channelCode = (uint)for2chMod << CONST_CHANNELMASK_2CH_MOD_OFFSET;
			channelCode += (uint)for6chMod << CONST_CHANNELMASK_6CH_MOD_OFFSET;
			channelCode += (uint)for6chAssign << CONST_CHANNELMASK_6CH_ASSIGN_OFFSET;
			channelCode += (uint)for8chMod << CONST_CHANNELMASK_8CH_MOD_OFFSET;
			channelCode += (uint)for8chAssign;

			return 0;
		}
		/// <summary>
		/// 9.1chの設定情報（6ch専用)からコードを文字列を取得する
		/// </summary>
		/// <param name="channelCode">6ch用の設定情報</param>
		/// <param name="channelStr"></param>
		/// <returns></returns>
		public static int GetChannelAssignmentStr6ch(byte channelCode, ref string channelStr)
		{
			// Only the 5-bit 6ch field is accepted; a value with any of bits 5-7 set returns -1
			// and leaves channelStr as passed.
			byte byteMask = 0xE0;
			if ((channelCode & byteMask) != 0)
			{
				return -1;
			}
			// Set bits are joined with commas in bit order, e.g. 0x0B gives
			// "Main,Centre,Surrounds"; 0 gives an empty string with result 0.
			channelStr = "";
			for (int i = 0; i < 5; i++)
			{
				if (((channelCode >> i) & 1) != 0)
				{
					if (channelStr != "")
					{
						channelStr = channelStr + ",";
					}
					channelStr = channelStr + channelAssignStrList_6CH[i];
				}

			}

			return 0;
		}
		/// <summary>
		/// 9.1chの設定情報（8ch専用)からコードを文字列を取得する
		/// </summary>
		/// <param name="channelCode">8ch用の設定情報</param>
		/// <param name="channelStr"></param>
		/// <returns></returns>
		public static int GetChannelAssignmentStr8ch(ushort channelCode, ref string channelStr)
		{
			// Same as the 6ch form for the 13-bit field; e.g. 0x1004 gives "LFE,LFE2".
			ushort byteMask = 0xE000;
			if ((channelCode & byteMask) != 0)
			{
				return -1;
			}
			channelStr = "";
			for (int i = 0; i < 13; i++)
			{
				if (((channelCode >> i) & 1) != 0)
				{
					if (channelStr != "")
					{
						channelStr = channelStr + ",";
					}
					channelStr = channelStr + channelAssignStrList_8CH[i];
				}

			}

			return 0;
		}
		/// <summary>
		/// 9.1chの設定情報（8ch/6ch/2ch入力可能)からコードを出力するチャネル数を取得する
		/// </summary>
		/// <param name="channelCode">コード</param>
		/// <param name="numOfChannel">出力チャネル数</param>
		/// <returns></returns>
		public static int GetNumOfChannel(ushort channelCode, ref float numOfChannel)
		{
			// Adds the weight of each set bit 0-12, ignores bits 13-15 and always returns 0. E.g.
			// 0x0F gives 2 + 1 + 0.1 + 2 = 5.1 as a float sum, and 0 gives 0.
			numOfChannel = 0;
			for (int i = 0; i < channelCountList.Length; i++)
			{
				if (((channelCode >> i) & 1) != 0)
				{
					numOfChannel += channelCountList[i];
				}

			}

			return 0;
		}

		#region << Functions >>
		/// <summary>
		/// MLPファイルパス取得・設定
		/// </summary>
		public string[] SubMLPFilePath
		{
			// ReadFile fills this through GetMLPPath, so a value assigned here is replaced on the
			// next ReadFile.
			get { return this.m_subMLPFilePath; }
			set { this.m_subMLPFilePath = value; }
		}
		/// <summary>
		/// サンプリング周波数取得・設定
		/// </summary>
		public byte SubSamplingFrequencyCode
		{
			get { return this.m_subSamplingFrequencyCode; }
			set { this.m_subSamplingFrequencyCode = value; }
		}
		/// <summary>
		/// サブストリーム数取得・設定
		/// </summary>
		public byte SubNumberOfSubstreams
		{
			get { return this.m_subNumberOfSubstreams; }
			set { this.m_subNumberOfSubstreams = value; }
		}
		/// <summary>
		/// チャネル情報取得設定
		/// </summary>
		public uint SubChannelAssignmentCode
		{
			get { return this.m_subChannelAssignmentCode; }
			set { this.m_subChannelAssignmentCode = value; }
		}
		/// <summary>
		/// 可変ビットレート取得
		/// </summary>
		public byte SubVariableRate
		{
			get { return this.m_subVariableRate; }
		}
		/// <summary>
		/// ビットレート取得
		/// </summary>
		public ulong SubBitRate
		{
			get { return m_subBitRate; }
		}

		/// <summary>
		/// フレームサイズ取得
		/// </summary>
		public ushort SubFrameSize
		{
			get { return this.m_subFrameSize; }
		}


		#endregion
	}
}
