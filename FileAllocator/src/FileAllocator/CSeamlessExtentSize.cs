/*
 * Computes a minimum extent size in bytes for one file's stream from its recording rate, drive
 * type, layer flag and search width. CalcMinSize uses the ATS path, which combines two inputs. A
 * width table picks an access time, and GetR_ext reads start and end ATS values from an alignment
 * file for the AU range set by SetTargetAU and derives a rate. The resulting size is raised to at
 * least 500000 bytes and rounded up to a multiple of three 2048-byte sectors. Errors return -1
 * with the text in m_errorStr, which must be non-null on entry.
 */
using System;
using System.Runtime.InteropServices;
using MuxCommon;
using MuxBase;

namespace FileAllocator
{
	public class CSeamlessExtentSize
	{
		[MarshalAs(UnmanagedType.Interface)]		public CAllocationFile m_file;
		public UInt32 m_nWidth; //検索ウィンドウ幅[MBytes]１レイヤ・ディスクの場合はトラックバッファ容量連続シームレスのAV_Stream_FileとDirectory_Fileの検索ウィンドウ幅
		public bool m_bLayer;		public MuxBase.MuxDriveType m_driveType;
		[MarshalAs(UnmanagedType.Interface)]		public	CImfAlignment m_imfAln;
		[MarshalAs(UnmanagedType.BStr)]		public string m_errorStr;

		/// <summary>
		/// AU range used by GetR_ext; set it with SetTargetAU before CalcMinSize. With both at 0
		/// the range is a single AU.
		/// </summary>
		protected Int64 m_firstAU = 0;
		protected Int64 m_lastAU  = 0;


		public void SetTargetAU(Int64 firstAU, Int64 lastAU)
		{
			m_firstAU = firstAU;
			m_lastAU = lastAU;
			return;
		}

		public Int64 CalcMinSize()
		{
			Int64 retVal = -1;

			retVal = CalcMinSize_ATS();

			return retVal;
		}
		

		/* CalExtentSize(TS_Recording_Rateで直打ちで計算)*/
		private Int64 CalcMinSize_TSRecRate()
		{
			Int64 sz, minExtSz;

			minExtSz = 0;

			sz = m_file.RecRate * 8; //[bps]ビットレートからビットレートに単位変換

			UInt32 nBlock;
			Int64 ticksAccess, ticksTS;

			double rate;
			Int64 mul;
			double mul2;
			
			ticksAccess = GetAccessTime();
			ticksTS = 54000000;

			Int64 cur, add;
			
			if( m_errorStr.Length > 0 )
			{
				//TS_Recording_Rateがサポート値外
				return -1;
			}
			
			if (m_driveType == MuxDriveType.driveType_BD9) //PTS/SCR[150Mbps 1622400/1504]
			{
				if (sz <= 28000000) //[bps]
				{
					ticksTS = 33229999;
				}
				else
				{
					sz = sz / 1048576; //[bps]→[MBps]
					m_errorStr = System.String.Format("TS_Recording_Rate is larger than 28Mbps. ({0}Mbps)", sz.ToString());
					return -1;
				}
			}
			else
			{
				if (sz > 48000000) //[bps]
				{
					sz = sz / 1048576; //[bps]→[MBps]
					m_errorStr = System.String.Format("TS_Recording_Rate is larger than 48Mbps. ({0}Mbps)", sz.ToString());
					return -1;
				}
			}
			
			if (sz <= 0)
			{
				m_errorStr = "Failed in the acquisition of TS_Recording_rate.";
				return -1;
			}
			
			// Uses the same limits as the ATS path, but the rate comes from sz directly: sz*192 /
			// (ticksTS*188 - sz*192), multiplied by ticksAccess*ticksTS/8000.
			cur = ticksAccess * ticksTS;
			mul2 = cur / 8000.0;
			cur = sz * 192;
			mul = (ticksTS * 188 - sz * 192);
			rate = (double)cur / (double)mul;

			minExtSz = (Int64)(mul2 * rate);
			
			if (minExtSz <= 0)
			{
				m_errorStr = "Failed in the acquisition of TS_Recording_rate.";
				return -1;
			}
			
			//最小 0.5MB
			add = (Int64)(500000);
			if(minExtSz < add)
			{
				minExtSz = add;
			}
			
			UInt32 nBlkAlign = 1;
			nBlock =(UInt32)( minExtSz / 2048 ); //[sectors]
			
			if(minExtSz % 2048 !=0)
			{
				nBlock += 1;
			}

			if(m_driveType == MuxDriveType.driveType_BD9)
			{
				nBlkAlign = 16;
			}
			else
			{
				nBlkAlign = 32;
			}

			// Rounds up to a multiple of 16 sectors on BD9 and 32 otherwise; for example, 245
			// sectors become 256 in both cases.
			nBlock = ((nBlock + (nBlkAlign-1))/nBlkAlign) *nBlkAlign;
			minExtSz = nBlock * 2048;

			return minExtSz;
		}


		/* CalExtentSize(ATSから計算)*/
		private Int64 CalcMinSize_ATS()
		{
			Int64 extSz = (Int64)0;

			Int64 sz = m_file.RecRate * 8; //[bps]ビットレートからビットレートに単位変換

			UInt32 nBlock;
			Int64  ticksAccess;

			Int64  ticksTS;
			ulong rExt;
			double TrjSize;
			double rate;
			
			ticksAccess = GetAccessTime();
			ticksTS = 54000000;
						
			// A non-empty m_errorStr on entry stops the calculation before any work, so text left
			// by an earlier call must be cleared first.
			if( m_errorStr.Length > 0 )
			{
				//TS_Recording_Rateがサポート値外
				return -1;
			}
			
			// BD9 accepts up to 28000000 and switches ticksTS to 33229999, while other drives keep
			// 54000000 and accept up to 48000000. The value in the error message is divided by
			// 1048576.
			if (m_driveType == MuxDriveType.driveType_BD9) //PTS/SCR[150Mbps 1622400/1504]
			{
				if (sz <= 28000000) //[bps]
				{
					ticksTS = 33229999;
				}
				else
				{
					sz = sz / 1048576; //[bps]→[MBps]
					m_errorStr = System.String.Format("TS_Recording_Rate is larger than 28Mbps. ({0}Mbps)", sz.ToString());
					return -1;
				}
			}
			else
			{
				if (sz > 48000000) //[bps]
				{
					sz = sz / 1048576; //[bps]→[MBps]
					m_errorStr = System.String.Format("TS_Recording_Rate is larger than 48Mbps. ({0}Mbps)", sz.ToString());
					return -1;
				}
			}
			
			if (sz <= 0)
			{
				m_errorStr = "Failed in the acquisition of TS_Recording_rate.";
				return -1;
			}
			
			// Returns 0 with m_errorStr set when the alignment file cannot be opened, and that
			// case is caught just below.
			rExt = GetR_ext();

			if (m_errorStr.Length > 0)
			{
				CloseAlignmentFile();
				return -1;
			}			
			// Example: a single-layer BD-25/50 disc with width 8000 gives 230 access ticks, so
			// TrjSize = 230 * 54000000 / 8000 = 1552500.
			TrjSize = ticksAccess * ticksTS / 8000.0;
			// If rExt * 192 reaches ticksTS * 188 the denominator is zero or negative, so the
			// rate is infinite or negative and the extSz <= 0 check below reports an error.
			rate = (double)(rExt * 192) / (double)(ticksTS * 188 - (Int64)(rExt * 192));
			extSz = (Int64)Math.Ceiling(TrjSize * rate);
			
			if (extSz <= 0)
			{
				m_errorStr = "Failed in the calculation of the minimum extent size.";
				CloseAlignmentFile();
				return -1;
			}
			
			//最小 0.5MB
			Int64 add = (Int64)(500000);
			
			// Example rounding: 500000 bytes is 244 sectors plus 288 bytes, so 245 sectors, raised
			// to 246 as the next multiple of 3, giving 503808 bytes.
			if (extSz < add)
			{
				extSz = add;
			}
			
			nBlock = (UInt32)(extSz / 2048); //[sectors] 3の倍数
			
			if (extSz % 2048 != 0)
			{
				nBlock += 1;
			}

			nBlock = ((nBlock + (3-1))/3) * 3;

			extSz = nBlock * 2048;

			return extSz;
		}


		// seamless area move timeからdirectory fileのアクセスタイムを計算
		private UInt32 GetAccessTime()
		{
			UInt32 ticks = 0;

			// BD9 uses its own thresholds and base value; every other drive type shares the
			// BD-25/50 table.
			if (m_driveType == MuxDriveType.driveType_BD9)
			{
				ticks = GetAccessTimeBD9();
			}
			else
			{
				ticks = GetAccessTimeBD25_50();
			}
			
			return ticks;
		}

		// seamless area move timeからdirectory fileのアクセスタイムを計算(BD-25/50の場合)
		private UInt32 GetAccessTimeBD25_50()
		{
			UInt32 ticksD, ticksS;
			ticksD = 0;

			// The table value grows with m_nWidth, ticksS is added to every result, and the
			// m_bLayer branch adds a further 360. Example: width 8000 gives 210 + 20 = 230, or 590
			// when m_bLayer is set.
			ticksS = 20;
			if (m_bLayer)
			{
				//
				// デュアルレイヤBD非互換ディスク
				//

				if (m_nWidth <= 5000)
				{
					// 179ms
					ticksD = 179;
				}
				else if (m_nWidth <= 10000)
				{
					// 210ms
					ticksD = 210;
				}
				else if (m_nWidth <= 20000)
				{
					// 270ms
					ticksD = 270;
				}
				else if (m_nWidth <= 40000)
				{
					// 330ms
					ticksD = 330;
				}
				else
				{
					// 330ms
					ticksD = 330;
				}
				ticksD += (ticksS + 360);
			}
			else
			{
				//
				// 1レイヤBDまたはデュアルレイヤBD互換ディスク
				//

				if (m_nWidth <= 5000)
				{
					// 179ms
					ticksD = 179;
				}
				else if (m_nWidth <= 10000)
				{
					// 210ms
					ticksD = 210;
				}
				else if (m_nWidth <= 20000)
				{
					// 270ms
					ticksD = 270;
				}
				else if (m_nWidth <= 40000)
				{
					// 330ms
					ticksD = 330;
				}
				else if (m_nWidth <= 640000)
				{
					// 650ms
					ticksD = 650;
				}
				else
				{
					// 650ms
					ticksD = 650;
				}
				ticksD += ticksS;
			}

			return ticksD;
		}

		// seamless area move timeからdirectory fileのアクセスタイムを計算(BD-9の場合)
		private UInt32 GetAccessTimeBD9()
		{
			UInt32 ticksD, ticksS;
			ticksD = 0;

			// Same structure as the BD-25/50 table, but ticksS is 16 and every threshold is one
			// fifth as large. Example: width 1500 gives 210 + 16 = 226, or 586 with m_bLayer.
			ticksS = 16;
			if (m_bLayer)
			{
				//
				// デュアルレイヤBD非互換ディスク
				//

				if (m_nWidth <= 1000)
				{
					// 179ms
					ticksD = 179;
				}
				else if (m_nWidth <= 2000)
				{
					// 210ms
					ticksD = 210;
				}
				else if (m_nWidth <= 4000)
				{
					// 270ms
					ticksD = 270;
				}
				else if (m_nWidth <= 8000)
				{
					// 330ms
					ticksD = 330;
				}
				else
				{
					// 330ms
					ticksD = 330;
				}
				ticksD += (ticksS + 360);
			}
			else
			{
				//
				// 1レイヤBDまたはデュアルレイヤBD互換ディスク
				//

				if (m_nWidth <= 1000)
				{
					// 179ms
					ticksD = 179;
				}
				else if (m_nWidth <= 2000)
				{
					// 210ms
					ticksD = 210;
				}
				else if (m_nWidth <= 4000)
				{
					// 270ms
					ticksD = 270;
				}
				else if (m_nWidth <= 8000)
				{
					// 330ms
					ticksD = 330;
				}
				else if (m_nWidth <= 128000)
				{
					// 650ms
					ticksD = 650;
				}
				else
				{
					// 650ms
					ticksD = 650;
				}
				ticksD += ticksS;
			}

			return ticksD;
		}

		//----------------------------
		// ATS算出用関数
		//----------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		private bool OpenAlignmentFile()
		{
			// A new alignment reader is created on each call. On failure its error text is copied
			// into m_errorStr, which is how CalcMinSize_ATS detects the failure.
			m_imfAln = new CImfAlignment();

			bool stat = m_imfAln.Open(m_file.ImfFolder);
			if (!stat)
				m_errorStr = m_imfAln.ErrorString;

			return stat;
		}

		/// <summary>
		/// Does nothing when no reader is held, so it can run both at the end of GetR_ext and again
		/// on CalcMinSize_ATS's error paths.
		/// </summary>
		private void CloseAlignmentFile()
		{
			if (m_imfAln != null)
			{
				m_imfAln.Close();
				m_imfAln = null;
			}
		}

		private UInt64 GetR_ext()
		{
			//
			// Calculate R_ext
			//
		
			if(!OpenAlignmentFile())
			{
				return 0;
			}


		
			UInt64 Rext_R = 0;
			double Rfs, Rp, Ttmp;

			UInt64 nr, DR, DA;	
			UInt64 nA;	
			UInt64 dtRBR;

			dtRBR = m_file.RecRate*8;
			
			DA = GetATS_Start();
			DR = GetATS_End();
			// nA is 32 per AU, and nr multiplies it by 188 and 8 to get the trajectory's bit
			// count. Example: AUs 0 to 9 give nA = 320 and nr = 481280.
			nA = (UInt64)((m_lastAU - m_firstAU+1) * 32);

			if(m_errorStr.Length == 0)
			{
				nr = nA * 188 * 8; //num of bits of this trajectory
			
				// The ATS span is divided by 27000000 and 1504/dtRBR is added, and R_ext is nr
				// over that sum, rounded up.
				Ttmp = (double)(DR - DA)/27000000;
				Rp = (double)1504/dtRBR;
				Rfs = Ttmp + Rp;
			
				Rext_R = (ulong)Math.Ceiling((double)nr/Rfs);
			}
			// The reader is closed before returning whether or not the lookups ran.
			CloseAlignmentFile();

			return Rext_R;

		}
		
		/// <summary>
		/// Both lookups need m_imfAln opened by OpenAlignmentFile and are only reached from
		/// GetR_ext after that succeeds.
		/// </summary>
		private UInt64 GetATS_Start()
		{
			//
			// Get ATS start of this extent
			//	

			return m_imfAln.GetStartATSByAU(m_firstAU);
		}
		
		private UInt64 GetATS_End()
		{
			//
			// Get ATS end of this extent
			//
			return m_imfAln.GetEndATSByAU(m_lastAU);
		}



	} // class CSeamlessExtentSize


}
