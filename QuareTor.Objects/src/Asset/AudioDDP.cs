/*
 * Reads the parameters of an audio asset whose elementary stream holds DDP (EC-3) frames, with or
 * without an AC3 frame first. ReadFile takes the ES file name from the VES file and calls
 * GetDDPInfoFromESFile, which finds the first sync word and branches on bit 4 of bsid. When that
 * bit is clear, the AC3 header fills the inherited AC3 state, and the frame one AC3 sync frame
 * later supplies the DDP fields through UpdateDDPParam. When it is set, UpdateDDPParamSecondary
 * fills both the AC3 state and the DDP fields from the single DDP header.
 */
using System;

namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// DDP(DolbyDigitalPlus:EC-3)音声Assetオブジェクトクラス
	/// </summary>
	[Serializable]
	public class AudioDDP : AudioAC3
	{
		#region << Value >>
		private ushort m_subFrameSize;
		private byte m_subAcmod;
		private ushort m_subChannelMap;
		private byte m_subBsid;
		private byte m_subFscod;
		private byte m_subNumblkscod;
		private byte m_subStrmtyp;
		private byte m_subStreamid;
		private byte m_subMixmdate;
		private byte m_subPgmscle;
		#endregion

		#region << Constructor >>
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AudioDDP(long id, string name, CodingType codingType, bool isVirtualAsset, string esFile)
			: base(id, name, codingType, isVirtualAsset, esFile)
		{

		}
		#endregion

		#region << Functions >>
		/// <summary>
		/// VESファイルを読み込み、パラメータ情報を取得する。
		/// </summary>
		/// <param name="vesFilePath">VESファイルのパス</param>
		/// <returns></returns>
		public override QuareTor.Common.Error.AuthAppResult ReadFile(string vesFilePath)
		{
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
			this.GetVesInfo(vesFilePath, ref tmpESFileName);
			// ESファイル名が取得できない場合は異常終了する
			if (tmpESFileName == null)
			{
				return new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.FileNotFound);
			}
			this.EsFilePath = tmpESFileName;

			// ElementaryStreamからDDPのパラメータ情報を取得する
			int ret = this.GetDDPInfoFromESFile(tmpESFileName);

			// 再生時間を設定
			if (ret == 0)
			{
				// 再生時間の設定
				this.SetDuration(this.GetPlaySeconds());
			}
			// 戻り値設定
			if (ret == 0)
			{
				// The duration was set above only when ret is 0; every nonzero code from the parse
				// maps to ESFileReadError.
				return new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.Success);
			}
			else
			{
				return new QuareTor.Common.Error.AuthAppResult(QuareTor.Common.Error.AuthAppResultCode.ESFileReadError);
			}
		}

		/// <summary>
		/// ElementaryStreamからDDPの情報を取得する
		/// </summary>
		/// <returns></returns>
		private int GetDDPInfoFromESFile(string esFile)
		{
			int ret;
			byte[] dataBuf;

			// AC3の先頭アドレス(SyncWord位置)を見つける
			// データを取得
			ret = this.ReadData(esFile, 0, 38, true, out dataBuf);

			if (ret != 0)
			{
				return ret;
			}

			// SyncWords(0x0B77)を検索
			int index = 0;
			bool checkReverseEndian = true;
			ret = this.SearchSYNCWord(dataBuf, ref index, ref checkReverseEndian);

			if (ret != 0)
			{
				return ret;
			}


			// bsidを取得
			byte[] hedderBuf;
			byte bsid = GetBsid(dataBuf, index, checkReverseEndian);


			// Bit 4 of bsid clear (e.g. bsid 8) means the first frame is read as AC3; set (e.g.
			// 16) sends it to the DDP-only branch.
			if ((bsid & 0x10) == 0)
			{
				// AC3ヘッダ情報取得
				ret = this.ReadData(esFile, index, 20, checkReverseEndian, out hedderBuf);
				if (ret != 0)
				{
					return ret;
				}

				// ヘッダ情報解析
				AudioAC3.AC3ParamData ac3Param;
				ret = this.ParseAC3Hedder(hedderBuf, 0, out ac3Param);

				if (ret != 0)
				{
					return ret;
				}

				// m_AC3Infに格納
				ret = this.UpdateAC3Param(ac3Param);
				if (ret != 0)
				{
					return ret;
				}
			}
			else
			{
				// バージョンドキュメント記載と仕様が異なる
				// EC3仕様でのWVTによる(詳細は端末確認が必要)

				// AC3ヘッダ情報取得
				ret = this.ReadData(esFile, index, 28, checkReverseEndian, out hedderBuf);
				if (ret != 0)
				{
					return ret;
				}

				// ヘッダ情報解析
				AudioAC3.DDPParamData ddpParam;
				// 28 bytes from the sync position are parsed as a DDP header, and with no AC3
				// frame this header also fills the AC3 state.
				ret = this.ParseDDPHedder(hedderBuf, 0, out ddpParam);
				if (ret != 0)
				{
					return ret;
				}


				// m_AC3Infに格納
				ret = this.UpdateDDPParamSecondary(ddpParam);
				if (ret != 0)
				{
					return ret;
				}

				// The DDP-only branch stops here, without the next-frame lookup.
				return 0;
			}

			// 2フレーム目からSyncWordを検索

			// ac3synKFrame分先に進んで、ヘッダを取得する。
			dataBuf = null;
			hedderBuf = null;

			// The AC3 frame's byte length comes from the frame size code and the sampling
			// frequency that UpdateAC3Param stored; a negative result fails with -1.
			int frameSize = this.GetAC3SyncFrameSize(this.m_AC3Info.FrameSizeCode, this.m_samplingFrequency);
			if (frameSize < 0)
			{
				return -1;
			}

			// 60 bytes are read starting one AC3 frame past the first sync, and the sync search
			// runs again on them, starting from the byte order found for the first frame.
			ret = this.ReadData(esFile, (int)(index + frameSize), 60, checkReverseEndian, out hedderBuf);
			if (ret != 0)
			{
				return ret;
			}

			int index2 = 0;
			ret = this.SearchSYNCWord(hedderBuf, ref index2, ref checkReverseEndian);
			if (ret != 0)
			{
				return ret;
			}

			// 翌フレームのAC3 Hedderと仮定し、Name[6]を取得
			AudioAC3.DDPParamData ddpParam2;

			// ヘッダ情報解析
			ret = this.ParseDDPHedder(hedderBuf, index2, out ddpParam2);
			if (ret != 0)
			{
				return ret;
			}

			// m_AC3Infに格納
			ret = this.UpdateDDPParam(ddpParam2);
			if (ret != 0)
			{
				return ret;
			}

			return 0;
		}
		/// <summary>
		/// DDPパラメータ情報取得
		/// </summary>
		/// <param name="ddpParam">DDPパラメータ情報</param>
		/// <returns></returns>
		protected int UpdateDDPParam(AudioAC3.DDPParamData ddpParam)
		{
			// m_subFrameSize
			m_subFrameSize = ddpParam.frmsiz;
			// m_subAcmod
			m_subAcmod = ddpParam.acmod;
			// m_subChannelMap
			m_subChannelMap = ddpParam.chanmap;
			// m_subBsid
			m_subBsid = ddpParam.bsid;
			// m_subFscod
			m_subFscod = ddpParam.fscod;
			// m_subNumblkscod
			m_subNumblkscod = ddpParam.numblkscod;
			// m_subStrmtyp
			m_subStrmtyp = ddpParam.strmtyp;
			// m_subStreamid
			m_subStreamid = ddpParam.substreamid;
			// m_numOfFrames
			QuareTor.Library.Mui.MuiXuiVesInfo vesInfo = new QuareTor.Library.Mui.MuiXuiVesInfo(this.m_filePath);
			// Access units are counted as (n - 1) / 2 with integer division, e.g. 201 units give
			// 100 and 202 also give 100.
			this.m_numOfFrames = (vesInfo.GetAccessUnitNum() - 1) / 2;

			if (vesInfo != null)
			{
				vesInfo.Dispose();
			}

			return 0;
		}
		protected int UpdateDDPParamSecondary(AudioAC3.DDPParamData ddpParam)
		{
			// ac3情報の格納
			m_AC3Info.Bsid = ddpParam.bsid;
			// bsmod and dsurmod come from the header only when infomdate is non-zero, and dsurmod
			// also needs acmod 2; otherwise they are stored as 0.
			if (ddpParam.infomdate != 0)
			{
				m_AC3Info.Bsmod = ddpParam.bsmod;
				if (ddpParam.acmod == 2)
				{
					m_AC3Info.DsurMod = ddpParam.dsurmod;
				}
				else
				{
					m_AC3Info.DsurMod = 0;
				}
			}
			else
			{
				m_AC3Info.Bsmod = 0;
				m_AC3Info.DsurMod = 0;
			}
			m_AC3Info.Acmod = ddpParam.acmod;
			m_AC3Info.LfeOn = ddpParam.lfeon;
			// Both language codes are set to 0xFF whatever the header holds.
			m_AC3Info.LangCod = 0xFF;
			m_AC3Info.LangCod2 = 0xFF;

			// m_samplingFrequency
			m_samplingFrequency = GetSamplingFrequency(ddpParam.fscod);

			// m_numberOfChannels
			m_numberOfChannels = AC3_AUDIO_CODING_MODE[ddpParam.acmod];

			// m_subFrameSize
			m_subFrameSize = ddpParam.frmsiz;
			// m_subAcmod
			m_subAcmod = ddpParam.acmod;
			// m_subChannelMap
			m_subChannelMap = ddpParam.chanmap;
			// m_subBsid
			m_subBsid = ddpParam.bsid;
			// m_subFscod
			m_subFscod = ddpParam.fscod;
			// m_subNumblkscod
			m_subNumblkscod = ddpParam.numblkscod;
			// m_subStrmtyp
			m_subStrmtyp = ddpParam.strmtyp;
			// m_subStreamid
			m_subStreamid = ddpParam.substreamid;
			// m_subMixmdate
			m_subMixmdate = ddpParam.mixmdate;
			// m_subPgmscle
			m_subPgmscle = ddpParam.pgmscle;
			// m_numOfFrames
			QuareTor.Library.Mui.MuiXuiVesInfo vesInfo = new QuareTor.Library.Mui.MuiXuiVesInfo(this.m_filePath);
			// Here every access unit but one counts as a frame, e.g. 201 units give 200, unlike
			// the halved count in UpdateDDPParam.
			this.m_numOfFrames = (vesInfo.GetAccessUnitNum() - 1);

			// The bit rate is (frmsiz + 1) / 2 × 1000 with integer division, e.g. frmsiz 767 gives
			// 384 × 1000 = 384000 and 766 gives 383000.
			this.m_bitRate = ((ulong)ddpParam.frmsiz + 1) / 2 * 1000;

			if (vesInfo != null)
			{
				vesInfo.Dispose();
			}
			return 0;
		}
		/// <summary>
		/// フレームサイズ取得・設定
		/// </summary>
		public ushort SubFrameSize
		{
			get { return this.m_subFrameSize; }
			set { this.m_subFrameSize = value; }
		}
		/// <summary>
		/// subチャネル情報取得・設定
		/// </summary>
		public byte SubAcmod
		{
			get { return this.m_subAcmod; }
			set { this.m_subAcmod = value; }
		}
		/// <summary>
		/// masterチャネル情報取得設定
		/// </summary>
		public ushort SubChannelMap
		{
			get { return this.m_subChannelMap; }
			set { this.m_subChannelMap = value; }
		}
		/// <summary>
		/// 規格バージョン取得
		/// </summary>
		public byte SubBsid
		{
			get { return this.m_subBsid; }
		}
		/// <summary>
		/// サンプリング周波数(コード)取得
		/// </summary>
		public ushort SubFscod
		{
			get { return this.m_subFscod; }
		}
		/// <summary>
		/// bit数取得
		/// </summary>
		public ushort SubNumblkscod
		{
			get { return this.m_subNumblkscod; }
		}

		/// <summary>
		/// strmtyp取得
		/// </summary>
		public ushort SubStrmtyp
		{
			get { return this.m_subStrmtyp; }
		}
		/// <summary>
		/// streamid取得
		/// </summary>
		public ushort SubStreamid
		{
			get { return this.m_subStreamid; }
		}
		/// <summary>
		/// mixmdate取得
		/// </summary>
		public ushort SubMixmdate
		{
			get { return this.m_subMixmdate; }
		}
		/// <summary>
		/// pgmscle取得
		/// </summary>
		public ushort SubPgmscle
		{
			get { return this.m_subPgmscle; }
		}
		#endregion
	}
}
