/*
 * Reads a VC-1 elementary stream to fill in the properties of a video asset, and decodes single
 * frames as thumbnails. ReadFile gets the list of ES files from the base class, then parses only
 * the first one. It finds the 00 00 01 prefix, requires the sequence header (0x0F) and then the
 * entry-point header (0x0E), and unescapes each header before decoding its bits into fields. Frame
 * count, duration and the long-GOP flag come from the MUI stream-info library. Several property
 * setters recompute the raw header fields, so assignment order matters for callers that build an
 * asset without parsing.
 */
using System;
using System.IO;
using System.Drawing;

using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Common.Interface;
using QuareTor.Library;
using QuareTor.Library.Unsafe;
using QuareTor.Library.Mui;
using System.Security;
using System.Collections;
using QuareTor.Library.VideoDec;
using MUI;

namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// Each field holds a header syntax element. Fields are filled by ReadSequenceLayer and
	/// ReadEntryPointLayer, or through the property setters at the end of the class.
	/// </summary>
	[Serializable]
	public class VideoVC1 : VideoAsset
	{
		//For sequence layer
		private Level m_level;	//3bit
		/// <summary>
		/// Raw header value, not pixels: the pixel width is value*2+2, so 959 means 1920.
		/// </summary>
		private UInt16 m_max_coded_width;
		private UInt16 m_max_coded_hight;
		private bool m_pulldown;
		private bool m_interlace;

		//for display extention
		private bool m_display_ext;
		private bool m_aspect_ratio_flag;
		private Byte m_aspect_ratio;
		private UInt16 m_aspect_horiz_size;
		private UInt16 m_aspect_vert_size;
		private bool m_framerate_flag; 
		private bool m_framerateind;
		private Byte m_frameratenr;
		private Byte m_frameratedr;
		private bool m_color_format_flag;
		private Byte m_color_prim;
		private Byte m_trancefer_char;
		private Byte m_matrix_coef;

		//For hrd parameters
		private bool m_hrd_param_flag;
		private Byte m_hrd_num_leaky_buckets;
		/// <summary>
		/// Holds the buffer size of the first HRD leaky bucket, computed in ReadSequenceLayer.
		/// </summary>
		private UInt64 m_bufferSize;

		//For entry point layer
		private bool m_panscan_flag;
		private bool m_coded_size_flag;
		private UInt16 m_coded_width;
		private UInt16 m_coded_hight;
		/// <summary>
		/// Set from the MUI parameter VC1_have_long_GOP, not from any bit in the entry-point
		/// header.
		/// </summary>
		private bool m_longEPS;

		/// <summary>
		/// ReadSequenceLayer accepts only the Advanced profile, so this default matches every
		/// successfully parsed file.
		/// </summary>
		private Profile m_profile = Profile.Advanced;

		#region Constractor
		/// <summary>
		/// The coding type is fixed to Video_VC1; the other arguments pass straight through to
		/// VideoAsset.
		/// </summary>
		public VideoVC1(
			long id,
			String name,
			Boolean isVirtualAsset,
			String esFile
			)
			:base(
				id,
				name,
				CodingType.Video_VC1,
				isVirtualAsset,
				esFile
				)
		{
		}
		#endregion

		#region サムネイル画像取得
		////////////////////////////////////////
		///  Thumbnail図取得
		////////////////////////////////////////
		protected override Bitmap getThumbnail(ulong pts)
		{
			Bitmap thumbnail = null;

			// Any exception from decoding becomes a null result, so callers only need to test for
			// null.
			try
			{
				thumbnail = GetThumbnail(pts);

				if (thumbnail == null)
				{
					return null;
				}
			}
			catch (Exception e)
			{
				string errMas = e.Message;
				return null;
			}

			return thumbnail;
		}

		/// <summary>
		/// Returns null when the ES file is missing or decoding fails. The lock on the VideoDecoder
		/// type object serializes decoding across all code that locks the same object.
		/// </summary>
		protected Bitmap GetThumbnail(ulong pts)
		{
			if (false == File.Exists(this.m_filePath))
			{
				return null;
			}

			lock (typeof(VideoDecoder))
			{
				VideoDecoder decode = null;

				InputParam ipParam = new InputParam();
				OutputParam opParam = new OutputParam();
				ipParam.pts = pts;
				ipParam.vesFilePath = this.m_filePath;
				// The frame-rate enum is passed to the decoder as its integer value.
				ipParam.videoFrameRate = (int)this.m_frameRateCode;

				Bitmap bitmap = null;
				try
				{
					decode = new VideoDecoder();
					// A non-zero status from the decoder means no still image was produced.
					if (0 != decode.GetStillImage(ipParam, opParam))
					{
						return null;
					}

					Rectangle bounds = new Rectangle(0, 0, opParam.bitmap.Width, opParam.bitmap.Height);
					// Copies the decoded bitmap at full size and pixel format, so the returned
					// image does not depend on opParam, which is disposed below.
					bitmap = opParam.bitmap.Clone(bounds, opParam.bitmap.PixelFormat);
				}
				catch
				{
					return null;
				}
				finally
				{
					// Runs on every exit, including the early null returns inside the try block.
					opParam.Dispose();
					if (decode != null)
					{
						decode.Dispose();
					}
				}

				return bitmap;
			}
		}
		#endregion

		#region TCFrameMode⇔VideoFrameRate変換
		/// <summary>
		/// Maps a frame-rate enum to a timecode mode, using isDrop to choose between drop-frame and
		/// non-drop variants.
		/// </summary>
		private TCFrameMode ConvertToTCFrameMode(VideoFrameRate frameRate, bool bActual, bool isDrop)
		{
			// Because bActual is forced to false, Rate_29_97 with isDrop true resolves to
			// TC_Rate_29_97DF rather than the Actual mode.
			bActual = false;

			TCFrameMode frameMode;
			if (VideoFrameRate.Rate_23_97 == frameRate)
			{
				if (bActual)
				{
					frameMode = TCFrameMode.TC_Rate_23_976_Actual;
				}
				else
				{
					frameMode = TCFrameMode.TC_Rate_23_976;
				}
			}
			else if (VideoFrameRate.Rate_24_00 == frameRate)
			{
				frameMode = TCFrameMode.TC_Rate_24;
			}
			else if (VideoFrameRate.Rate_25_00 == frameRate)
			{
				frameMode = TCFrameMode.TC_Rate_25;
			}
			else if (VideoFrameRate.Rate_29_97 == frameRate)
			{
				if (bActual)
				{
					frameMode = TCFrameMode.TC_Rate_29_97_Actual;
				}
				else if (isDrop)
				{
					frameMode = TCFrameMode.TC_Rate_29_97DF;
				}
				else
				{
					frameMode = TCFrameMode.TC_Rate_29_97NDF;
				}
			}
			else if (VideoFrameRate.Rate_50_00 == frameRate)
			{
				frameMode = TCFrameMode.TC_Rate_50;
			}
			else if (VideoFrameRate.Rate_59_94 == frameRate)
			{
				if (bActual)
				{
					frameMode = TCFrameMode.TC_Rate_59_94_Actual;
				}
				else if (isDrop)
				{
					frameMode = TCFrameMode.TC_Rate_59_94DF;
				}
				else
				{
					frameMode = TCFrameMode.TC_Rate_59_94NDF;
				}
			}
			else
			{
				// Rates with no branch, such as Rate_30_00 and Rate_60_00, map to TC_Rate_Unknown.
				frameMode = TCFrameMode.TC_Rate_Unknown;
			}

			return frameMode;
		}

		#endregion

		#region ファイル解析
		////////////////////////////////////////
		///  ESファイル読み込み
		///    +情報取得
		////////////////////////////////////////
		public override AuthAppResult ReadFile(string vesFilePath)
		{
			// The base read must succeed first; its non-zero code is returned unchanged.
			AuthAppResult ret = base.ReadFile(vesFilePath);
			if (ret.Code != 0)
			{
				return ret;
			}
			ArrayList estList = new ArrayList();
			VideoType vidType = VideoType.VideoType_Unknown;

			// Fills estList with the ES file paths and sets vidType; an Unknown type or an empty
			// list ends the read as an error.
			GetVesInfo(
				vesFilePath,
				ref estList,
				ref vidType
				);

			if (vidType == VideoType.VideoType_Unknown)
			{
				AuthAppResult appRet = new AuthAppResult(AuthAppResultCode.Error);

				return appRet;
			}

			this.VideoType = vidType;

			if (estList.Count == 0)
			{
				AuthAppResult appRet = new AuthAppResult(AuthAppResultCode.Error);

				return appRet;

			}

			EsFilePathList = estList;



			// MultiEsFlag records whether the asset spans more than one ES file.
			if (estList.Count == 1)
			{
				MultiEsFlag = false;
			}
			else if (estList.Count > 1)
			{
				MultiEsFlag = true;
			}
			else
			{
				//error
				AuthAppResult appRet = new AuthAppResult(AuthAppResultCode.Error);

				return appRet;

			}

			// Header information is taken only from the first ES file in the list.
			AuthAppResult vc1Ret = GetVC1InfoFromESFile(estList[0].ToString());

			return vc1Ret;
		}


		/// <summary>
		/// Steps must run in this order: each start-code search and BDU read advance the same
		/// stream, and the entry-point parse needs HRD fields set by the sequence parse. Every
		/// failure, including exceptions, returns ESFileFormatError, and the stream is closed in
		/// finally.
		/// </summary>
		private AuthAppResult GetVC1InfoFromESFile(string path)
		{

			FileStream fileStream = null;

			Int32	seqRead;

			try
			{
				fileStream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);

				// On success the stream sits just past 00 00 01, so the next ReadByte returns the
				// start-code suffix.
				seqRead = SearchStartCodePrefix(fileStream);
				if(seqRead == -1)
				{
					AuthAppResult appRet = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
				    return appRet;
				}
				
				// 0x0F is the VC-1 sequence-header suffix; the file must begin with one.
				Int32 staCodeVal = fileStream.ReadByte();
				if (staCodeVal != 0x0f)
				{
					AuthAppResult appRet = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
					return appRet;
				}

				byte[] bduBuf = ReadBDU(fileStream);

				if (ReadSequenceLayer(bduBuf) != 0)
				{
					AuthAppResult appRet = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
					return appRet;
				}


				// ReadBDU rewinds onto the next prefix, so this search matches at once.
				seqRead = SearchStartCodePrefix(fileStream);
				if (seqRead == -1)
				{
					AuthAppResult appRet = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
					return appRet;
				}

				Int32 staCodeVal2 = fileStream.ReadByte();
				// 0x0E is the VC-1 entry-point header suffix, required right after the sequence
				// header.
				if (staCodeVal2 != 0x0e)
				{
					AuthAppResult appRet = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
					return appRet;
				}

				byte[] bduBuf2 = ReadBDU(fileStream);

				// ReadEntryPointLayer returns 0 on every path. It reads one fullness byte per
				// leaky bucket counted by the sequence parse above.
				ReadEntryPointLayer(bduBuf2);


				MuiXuiVesInfo MuiInfo = GetMuiXuiVesInfo(this.FilePath);

				if (MuiInfo == null)
				{
					AuthAppResult appRet = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
					return appRet;
				}

				// A frame count of zero is treated as a format error.
				m_numOfFrames = this.GetTotalFrames();
				if (m_numOfFrames == 0)
				{
					AuthAppResult appRet = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
					return appRet;
				}

				// Derived from m_frameratenr and m_frameratedr from the display extension. It must
				// be set before GetTime, which picks its timecode mode from it.
				m_frameRateCode = this.GetFrameRate();
				// The start time is fixed at 00:00:00:00; only the end time comes from the
				// stream's duration.
				m_dataStartTime.Hours = 0;
				m_dataStartTime.Minutes = 0;
				m_dataStartTime.Seconds = 0;
				m_dataStartTime.Frames = 0;
				m_dataEndTime = this.GetTime();


				// intFlag is true when the sequence header says progressive and false when it says
				// interlaced. It goes to the base class's static GetVideoFormat together with the
				// pixel height.
				bool intFlag = true;
				if (m_interlace == true)
				{
					intFlag = false;
				}

				m_videoFormatCode = VideoAsset.GetVideoFormat(m_frameRateCode, m_verticalSize, intFlag);
				m_aspectRatioCode = this.GetAspectRatioCode();

				// Replaces any earlier m_longEPS value with the MUI long-GOP result.
				m_longEPS = this.GetLongEPSFlag();

			}
			catch (Exception e)
			{
				string err = e.Message;
				AuthAppResult appRet = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
				return appRet;
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Close();
				}
			}

			return new AuthAppResult(AuthAppResultCode.Success);
			
		}

		/// <summary>
		/// Any string other than "0" counts as true, so a missing or unexpected value also gives
		/// true.
		/// </summary>
		private bool GetLongEPSFlag()
		{
			bool longEpsFlag = false;

			MUIVESInfo muiVesInfo = new MUIVESInfo(this.m_filePath);
			string vc1_long_gop = muiVesInfo.GetParamString( "VC1_have_long_GOP" );
			if (vc1_long_gop != "0" )
			{
				longEpsFlag = true;
			}
			if (muiVesInfo != null)
			{
				muiVesInfo.Dispose();
			}
			return longEpsFlag;
		}

		/// <summary>
		/// Treats the MUI duration as a PTS and splits it into hours, minutes, seconds and frames
		/// using the timecode mode of m_frameRateCode.
		/// </summary>
		private TimeCode GetTime()
		{
			MUIVESInfo muiVesInfo = new MUIVESInfo(this.m_filePath);
			long durationTime = muiVesInfo.Duration;

			ConvertTime convTime = new ConvertTime(VideoAsset.ConvertToTCFrameMode(this.m_frameRateCode));
			convTime.PTS = (ulong)durationTime;
			
			TimeCode timeCode = new TimeCode();

			timeCode.Hours = convTime.Hour;
			timeCode.Minutes = convTime.Minute;
			timeCode.Seconds = convTime.Second;
			timeCode.Frames = convTime.Frame;

			if (muiVesInfo != null)
			{
				muiVesInfo.Dispose();
			}

			return timeCode;
		}

		/// <summary>
		/// Maps the frame-rate numerator code to a numerator: 1→24000, 2→25000, 3→30000, 4→50000,
		/// 5→60000, 6→48000, 7→72000. Any other code gives 0.
		/// </summary>
		private UInt32 GetFrameRateNumerator()
		{
			UInt32 frameRateNume = 0;

			if (m_frameratenr == 1)
			{
				frameRateNume = 24000;			
			}
			else if(m_frameratenr == 2)
			{
				frameRateNume = 25000;	
			}
			else if (m_frameratenr == 3)
			{
				frameRateNume = 30000;	
			}
			else if (m_frameratenr == 6)
			{
				frameRateNume = 48000;	
			}
			else if (m_frameratenr == 4)
			{
				frameRateNume = 50000;	
			}
			else if (m_frameratenr == 5)
			{
				frameRateNume = 60000;	
			}
			else if (m_frameratenr == 7)
			{
				frameRateNume = 72000;	
			}

			return frameRateNume;
		}

		/// <summary>
		/// A code of 1 gives 1000 and a code of 2 gives 1001, so 24000/1001 ≈ 23.976 fps. Any other
		/// code gives 0.
		/// </summary>
		private UInt32 GetFrameRateDenominator()
		{
			UInt32 frameRateDeno = 0;

			if (m_frameratedr == 1)
			{
				frameRateDeno = 1000;
			}
			else if (m_frameratedr == 2)
			{
				frameRateDeno = 1001;
			}

			return frameRateDeno;
		}

		
		/// <summary>
		/// Slides a 3-byte window one byte at a time by resetting Position after each miss. It
		/// returns 0 with the stream just past 00 00 01, or -1 once fewer than 3 bytes remain.
		/// Example: for 12 00 00 01 0F the first window 12 00 00 misses, the next window 00 00 01
		/// hits, and the stream is left at 0F.
		/// </summary>
		private Int32 SearchStartCodePrefix(FileStream fileStream)
		{
			Byte[] serContainer = new byte[3];
			Int64 seqPos = fileStream.Position;

			

			while (true)
			{
				Int32 readLen = fileStream.Read(serContainer, 0, 3);
				if (readLen != 3)
				{
					return -1;
				}

				if (serContainer[0] == 0 && serContainer[1] == 0 && serContainer[2] == 1)
				{
					return 0;
				}
				
				seqPos = seqPos + 1;
				fileStream.Position = seqPos;
			}

		}

		/// <summary>
		/// Reads from the current position up to the next 00 00 01 or the end of the file, and
		/// drops emulation-prevention bytes. The returned array is always 1000 bytes long; unused
		/// bytes stay zero, and data past 1000 bytes is scanned but not stored.
		/// </summary>
		private byte[] ReadBDU(FileStream fileStream)
		{

			Int32 readData = 0;

			UInt64 looP = 0;

			UInt64 ctl = 0;

			Byte[] bduBuf = new Byte[1000]; 
			// Allocate a bit excessive buffer here to allow everything to work


			while (true)
			{
				readData = fileStream.ReadByte();
				if (readData == -1)
				{
					break;
				}


				// ctl counts consecutive zero bytes. A 03 after exactly two zeros is skipped: 00
				// 00 03 01 yields 00 00 01 in the buffer, and ctl resets because 03 is non-zero.
				if (ctl == 2 && readData == 3)
				{
					// emulation prevention byte is dropped
				}
				else if (ctl >= 2 && readData == 1)
				{
					// The zeros before this 01 were already stored. Stepping back 3 bytes leaves
					// the stream on the prefix so the next SearchStartCodePrefix finds it.
					fileStream.Position = fileStream.Position - 3;
					break;
				}
				else if (looP < (UInt64)bduBuf.Length)
				{
					bduBuf[looP++] = (byte)(readData);
				}

				if (readData == 0)
				{
					ctl++;
				}
				else
				{
					ctl = 0;
				}

			}
			return bduBuf;
		}

		/// <summary>
		/// Decodes the sequence header fields in order with GetBits. It returns -1 if the profile
		/// is not Advanced, the level is not L0–L4, the 2-bit field after the level is not 1, or a
		/// frame-rate code is 0. Fields read before a failure keep their new values.
		/// </summary>
		private Int32 ReadSequenceLayer(byte[] buffer)
		{
			UInt32 readVal = 0;

			BufferBitsReaderAllRenge	bitRead = new BufferBitsReaderAllRenge(buffer, 0);

			readVal = bitRead.GetBits(2);
			if (readVal == (UInt32)Profile.Advanced)
			{
				m_profile = (Profile)readVal;
			}
			else
			{
				return -1;
			}

			readVal = bitRead.GetBits(3);
			if(	readVal == (UInt32)Level.L0			||
				readVal == (UInt32)Level.L1			||
				readVal == (UInt32)Level.L2			||
				readVal == (UInt32)Level.L3			||
				readVal == (UInt32)Level.L4		)
			{
				m_level = (Level)readVal;
			}
			else
			{
				return -1;
			}
			
			UInt32 cbrVal = bitRead.GetBits(2);
			if (cbrVal != 1)
			{
				return -1;
			}


			// These 3-, 5- and 1-bit fields are read only to advance the bit position.
			UInt32 resrvVal = bitRead.GetBits(3);
			UInt32 frameRateVal = bitRead.GetBits(5);

			UInt32 fillerVal = bitRead.GetBits(1);


			//======================================================================


			UInt32 horizSize = bitRead.GetBits(12);
			m_max_coded_width = (UInt16)horizSize;
			// The pixel size is raw*2+2: 959 gives 1920 and 539 gives 1080.
			m_horizontalSize = (int)((horizSize * 2) + 2);

			UInt32 vertSize = bitRead.GetBits(12);
			m_max_coded_hight = (UInt16)vertSize;
			m_verticalSize = (int)((vertSize * 2) + 2);

			UInt32 pulldownVal = bitRead.GetBits(1);
			if (pulldownVal == 1)
			{
				m_pulldown = true;
			}
			else
			{
				m_pulldown = false;
			}

			UInt32 interlaceVal = bitRead.GetBits(1);
			if (interlaceVal == 1)
			{
				m_interlace = true;
			}
			else
			{
				m_interlace = false;
			}

			
			// Five single bits follow; only the fifth decides whether the display extension is
			// present.
			UInt32 framrtxInd = bitRead.GetBits(1);
			UInt32 dqUnifrm	= bitRead.GetBits(1);
			UInt32 dqOnFrm	= bitRead.GetBits(1);
			UInt32 dqUndefAble	= bitRead.GetBits(1);
			UInt32 dqPresnt	= bitRead.GetBits(1);



			//=================== Display ext ========================
			if (dqPresnt == 1)
			{
				m_display_ext = true;
			}
			else
			{
				m_display_ext = false;
			}

			
			if (dqPresnt == 1)
			{
				// The display sizes are read to keep the bit position aligned; they are not
				// stored.
				UInt32 dispHorizSize = bitRead.GetBits(14);	// Display Horizontal size
				UInt32 dispVertSize = bitRead.GetBits(14);	// display vertical size
				
				UInt32 aspectFlag = bitRead.GetBits(1);
				if (aspectFlag == 1)
				{
					m_aspect_ratio_flag = true;
				}
				else
				{
					m_aspect_ratio_flag = false;
				}

				if (aspectFlag == 1)
				{

					UInt32 aspectRatio = bitRead.GetBits(4);
					m_aspect_ratio = (byte)aspectRatio;

					// Aspect-ratio code 15 carries explicit 8-bit horizontal and vertical values.
					if (aspectRatio == 15)
					{
						UInt32 aspectHoriz = bitRead.GetBits(8);
						m_aspect_horiz_size = (UInt16)aspectHoriz;
						UInt32 aspectVert = bitRead.GetBits(8);
						m_aspect_vert_size = (UInt16)aspectVert;
					}
				}
				
				UInt32 frameRateFlag = bitRead.GetBits(1);	// Framerate info exist ? 
				if (frameRateFlag == 1)
				{
					m_framerate_flag = true;
				}
				else
				{
					m_framerate_flag = false;
				}

				if (frameRateFlag == 1)
				{
					UInt32 framerateInd = bitRead.GetBits(1);
					if (framerateInd == 1)
					{
						m_framerateind = true;
					}
					else
					{
						m_framerateind = false;
					}

					// When the flag is 0, an 8-bit numerator code and a 4-bit denominator code
					// follow. When it is 1, a 16-bit value is skipped and m_frameratenr and
					// m_frameratedr keep their prior values, 0 on a new instance.
					if (framerateInd == 0)
					{
						UInt32 frameRateNr = bitRead.GetBits(8);
						if (frameRateNr == 0)
						{
							return -1;
						}
						else
						{
							m_frameratenr = (byte)frameRateNr;
						}


						UInt32 frameRateDr = bitRead.GetBits(4);
						if (frameRateDr == 0)
						{
							return -1;
						}
						else
						{
							m_frameratedr = (byte)frameRateDr ;
						}
					}
					else
					{
						UInt32 framelenExp = bitRead.GetBits(16);
					}
				}

				UInt32 colorFormFlag = bitRead.GetBits(1);
				if (colorFormFlag == 1)
				{
					m_color_format_flag = true;
				}
				else
				{
					m_color_format_flag = false;
				}


				if (colorFormFlag == 1)
				{
					// Three 8-bit colour descriptors follow, stored in this order.
					UInt32 colorPrim = bitRead.GetBits(8);
					m_color_prim = (byte)colorPrim;

					UInt32 tranceferChar = bitRead.GetBits(8);
					m_trancefer_char = (byte)tranceferChar;

					UInt32 matrixCoef = bitRead.GetBits(8);
					m_matrix_coef = (byte)matrixCoef;
				}
			}



			//==================================================================== HRD

			UInt32 hrdParamFlag = bitRead.GetBits(1);
			if (hrdParamFlag == 1)
			{
				m_hrd_param_flag = true;
			}
			else
			{
				m_hrd_param_flag = false;
			}

			if (hrdParamFlag == 1)
			{

				// A 5-bit bucket count (0–31) is followed by shared rate and buffer exponents,
				// then one 16-bit rate and one 16-bit buffer value per bucket.
				UInt32 hrdNumLeakyBuckets = bitRead.GetBits(5);
				m_hrd_num_leaky_buckets = (byte)hrdNumLeakyBuckets;

				UInt32 rateExp = bitRead.GetBits(4);
				UInt32 bufferExp = bitRead.GetBits(4);


				UInt64[] bitRate = new UInt64[hrdNumLeakyBuckets];
				UInt64[] bufferSize = new UInt64[hrdNumLeakyBuckets];

				for(UInt32 i=0; i < hrdNumLeakyBuckets; i++)
				{
					UInt32 hrd_rate = bitRead.GetBits(16);
					UInt32 hrd_buffer = bitRead.GetBits(16);

					// Example: hrd_rate 999 with rateExp 4 gives 1000*2^10 = 1,024,000. hrd_buffer
					// 1999 with bufferExp 6 gives 2000*2^10 = 2,048,000.
					bitRate[i] = (UInt64)((hrd_rate + 1) * Math.Pow(2, rateExp + 6));
					bufferSize[i] = (UInt64)((hrd_buffer + 1) * Math.Pow(2, bufferExp + 4));
				}

				if (hrdNumLeakyBuckets > 0)
				{
					// The bit rate comes from the last bucket and the buffer size from the first.
					// With zero buckets both keep their earlier values.
					m_bitRate = bitRate[hrdNumLeakyBuckets - 1];

					m_bufferSize = bufferSize[0];
				}
			}
	
			return 0;
		}

		/// <summary>
		/// Only the pan-scan flag and the coded size are stored; the other fields are read to
		/// advance. The number of 8-bit fullness fields comes from the sequence-layer HRD fields,
		/// so this parse must follow ReadSequenceLayer on the same stream.
		/// </summary>
		private int ReadEntryPointLayer(byte[] buffer)
		{
			UInt32	readVal = 0;

			
			BufferBitsReaderAllRenge bitRead = new BufferBitsReaderAllRenge(buffer, 0);

			UInt32 brokenLink = bitRead.GetBits(1);
			UInt32 closeEntry = bitRead.GetBits(1);

			UInt32 panScanFlag = bitRead.GetBits(1);
			if (panScanFlag == 1)
			{
				m_panscan_flag = true;
			}
			else
			{
				m_panscan_flag = false;
			}

			UInt32 refrenceDisse = bitRead.GetBits(1);
			UInt32 looFlter = bitRead.GetBits(1);
			UInt32 fstLineUvmc = bitRead.GetBits(1);

			UInt32 unrestrictMv = bitRead.GetBits(1);
			UInt32 extMvMode = bitRead.GetBits(2);
			UInt32 intCompFiled = bitRead.GetBits(1);

			UInt32 intCompFielde = bitRead.GetBits(1);
			UInt32 lumRange = bitRead.GetBits(2);

			if(m_hrd_param_flag == true)
			{
				for (UInt32 i = 0; i < m_hrd_num_leaky_buckets; i++)
				{
					UInt32 fullnessFlag = bitRead.GetBits(8);
				}
			}

			UInt32 codeSizeFlag = bitRead.GetBits(1);
			if (codeSizeFlag == 1)
			{
				m_coded_size_flag = true;
			}
			else
			{
				m_coded_size_flag = false;
			}

			if (codeSizeFlag == 1)
			{
				// Coded width and height are kept as raw 12-bit values, without the *2+2
				// conversion used for the sequence-layer sizes.
				UInt32 codeWidth = bitRead.GetBits(12);
				m_coded_width = (UInt16)codeWidth;

				UInt32 codeHight = bitRead.GetBits(12);
				m_coded_hight = (UInt16)codeHight;
			}


			// These trailing fields are read only to advance the bit position.
			if (unrestrictMv == 1)
			{
				UInt32 extDefMvRange = bitRead.GetBits(1);
			}

			UInt32 intMvRangeflag = bitRead.GetBits(1);
			if (intMvRangeflag == 1)
			{
				UInt32 interMvRange = bitRead.GetBits(3);
			}

			UInt32 extDeflMvRange = bitRead.GetBits(1);
			if (extDeflMvRange == 1)
			{
				UInt32 extDimRange = bitRead.GetBits(3);
			}

			return 0;
		}

		/// <summary>
		/// Pairs the numerator and denominator codes. Denominator code 2 (1001) gives the
		/// NTSC-style rates: nr 3 with dr 2 is 30000/1001, which is Rate_29_97. Pairs for 48, 72,
		/// 25/1.001 and 50/1.001 fps give Unknown.
		/// </summary>
		private VideoFrameRate GetFrameRate()
		{
			if(m_frameratenr == 1 && m_frameratedr == 2) return VideoFrameRate.Rate_23_97;
			if(m_frameratenr == 1 && m_frameratedr == 1) return VideoFrameRate.Rate_24_00;
			if(m_frameratenr == 2 && m_frameratedr == 2) return VideoFrameRate.Rate_Unknown;
			if(m_frameratenr == 2 && m_frameratedr == 1) return VideoFrameRate.Rate_25_00;
			if(m_frameratenr == 3 && m_frameratedr == 2) return VideoFrameRate.Rate_29_97;
			if(m_frameratenr == 3 && m_frameratedr == 1) return VideoFrameRate.Rate_30_00;
			if(m_frameratenr == 6 && m_frameratedr == 2) return VideoFrameRate.Rate_Unknown;
			if(m_frameratenr == 6 && m_frameratedr == 1) return VideoFrameRate.Rate_Unknown;
			if(m_frameratenr == 4 && m_frameratedr == 2) return VideoFrameRate.Rate_Unknown;
			if(m_frameratenr == 4 && m_frameratedr == 1) return VideoFrameRate.Rate_50_00;
			if(m_frameratenr == 5 && m_frameratedr == 2) return VideoFrameRate.Rate_59_94;
			if(m_frameratenr == 5 && m_frameratedr == 1) return VideoFrameRate.Rate_60_00;
			if(m_frameratenr == 7 && m_frameratedr == 2) return VideoFrameRate.Rate_Unknown;
			if(m_frameratenr == 7 && m_frameratedr == 1) return VideoFrameRate.Rate_Unknown;

			return VideoFrameRate.Rate_Unknown;
		}

		/// <summary>
		/// Chooses a format from the interlace flag and pixel height. A height of 720 is recognised
		/// only for progressive video.
		/// </summary>
		private VideoFormatCode GetVideoFormat()
		{
			if(this.m_interlace == true)
			{
				if ( m_verticalSize == 480 )	
				{
					return VideoFormatCode.Format_480i;
				}
				else if ( m_verticalSize == 576 )	
				{
					return VideoFormatCode.Format_576i;
				}
				else if ( m_verticalSize == 1080 )	
				{
					return VideoFormatCode.Format_1080i;
				}
				else 
				{
					return VideoFormatCode.Format_Unknown;
				}
			}
			else
			{
				if ( m_verticalSize == 480 )	
				{
					return VideoFormatCode.Format_480p;
				}
				else if ( m_verticalSize == 576 )	
				{
					return VideoFormatCode.Format_576p;
				}
				else if ( m_verticalSize == 720 )	
				{
					return VideoFormatCode.Foramt_720p;
				}
				else if ( m_verticalSize == 1080 )	
				{
					return VideoFormatCode.Format_1080p;
				}
				else 
				{
					return VideoFormatCode.Format_Unknown;
				}
			}
		}

		
		/// <summary>
		/// Codes 2 and 3 map to 4:3; codes 1, 4, 5 and 15 map to 16:9. Any other value is Unknown,
		/// including 0 when the header had no aspect ratio.
		/// </summary>
		private AspectRatio GetAspectRatioCode()
		{
			if(m_aspect_ratio == 3)
			{
				return AspectRatio.AspectRatio_4_3;
			}
			if(m_aspect_ratio == 5)
			{
				return AspectRatio.AspectRatio_16_9;
			}

			if(m_aspect_ratio == 2)
			{
				return AspectRatio.AspectRatio_4_3;
			}
			if(m_aspect_ratio == 4)
			{
				return AspectRatio.AspectRatio_16_9;
			}

			if(m_aspect_ratio == 1 || m_aspect_ratio == 15)
			{
				return AspectRatio.AspectRatio_16_9;
			}

			return AspectRatio.AspectRatio_Unknown;
		}

		/// <summary>
		/// Inverse of GetFrameRate for its eight named rates; Rate_59_94 sets 5 and 2. Other codes
		/// leave both fields unchanged.
		/// </summary>
		private void SetFrameratenrFrameratedr()
		{
			switch(m_frameRateCode)
			{
				case VideoFrameRate.Rate_23_97:
					m_frameratenr = 1;
					m_frameratedr = 2;
					break;
				case VideoFrameRate.Rate_24_00:
					m_frameratenr = 1;
					m_frameratedr = 1;
					break;
				case VideoFrameRate.Rate_25_00:
					m_frameratenr = 2;
					m_frameratedr = 1;
					break;
				case VideoFrameRate.Rate_29_97:
					m_frameratenr = 3;
					m_frameratedr = 2;
					break;
				case VideoFrameRate.Rate_30_00:
					m_frameratenr = 3;
					m_frameratedr = 1;
					break;
				case VideoFrameRate.Rate_50_00:
					m_frameratenr = 4;
					m_frameratedr = 1;
					break;
				case VideoFrameRate.Rate_59_94:
					m_frameratenr = 5;
					m_frameratedr = 2;
					break;
				case VideoFrameRate.Rate_60_00:
					m_frameratenr = 5;
					m_frameratedr = 1;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Picks a header aspect code from AspectRatioCode and the raw maximum coded size. Example:
		/// 16:9 at 959x539 (1920x1080) gives 1, and at 719x539 (1440x1080) gives 15. Combinations
		/// not listed leave m_aspect_ratio unchanged, so the size must be set before the aspect
		/// ratio.
		/// </summary>
		private void SetAspectratio()
		{
			if (m_aspectRatioCode == AspectRatio.AspectRatio_4_3 && m_max_coded_width == 359 && m_max_coded_hight == 239)
			{
				m_aspect_ratio = 3;
			}
			else if (m_aspectRatioCode == AspectRatio.AspectRatio_16_9 && m_max_coded_width == 359 && m_max_coded_hight == 239)
			{
				m_aspect_ratio = 5;
			}

			else if (m_aspectRatioCode == AspectRatio.AspectRatio_4_3 && m_max_coded_width == 359 && m_max_coded_hight == 287)
			{
				m_aspect_ratio = 2;
			}
			else if (m_aspectRatioCode == AspectRatio.AspectRatio_16_9 && m_max_coded_width == 359 && m_max_coded_hight == 287)
			{
				m_aspect_ratio = 4;
			}

			else if (m_aspectRatioCode == AspectRatio.AspectRatio_16_9 && m_max_coded_width == 959 && m_max_coded_hight == 539)
			{
				m_aspect_ratio = 1;
			}

			else if (m_aspectRatioCode == AspectRatio.AspectRatio_16_9 && m_max_coded_width == 719 && m_max_coded_hight == 539)
			{
				m_aspect_ratio = 15;
			}
	
			else if (m_aspectRatioCode == AspectRatio.AspectRatio_16_9 && m_max_coded_width == 639 && m_max_coded_hight == 359)
			{
				m_aspect_ratio = 1;
			}
		}


		/// <summary>
		/// Returns -1 when there is no file path or no MUI info; otherwise returns the library's
		/// frame count.
		/// </summary>
		private Int32 GetTotalFrames()
		{
			if (FilePath == null)
			{
				return -1;
			}

			MuiXuiVesInfo muiVesInfo = GetMuiXuiVesInfo(this.FilePath);

			if (muiVesInfo == null)
			{
				return -1;
			}

			Int32 frameCounter = muiVesInfo.GetFrameCount();
			return frameCounter;


		}
		#endregion

		#region Property
		public Profile PROFILE
		{
			set
			{
				m_profile = value;
			}
			get
			{
				return m_profile;
			}
		}

		public Level LEVEL
		{
			set
			{
				m_level = value;
			}
			get
			{
				return m_level;
			}
		}

		public UInt16 MAX_CODED_WIDTH
		{
			set
			{
				m_max_coded_width = value;
			}
			get
			{
				return m_max_coded_width;
			}
		}

		public UInt16 MAX_CODED_HEIGHT
		{
			set
			{
				m_max_coded_hight = value;
			}
			get
			{
				return m_max_coded_hight;
			}
		}

		/// <summary>
		/// Read-only flags like this one are set only by parsing a file.
		/// </summary>
		public bool PULLDOWN
		{
			get
			{
				return m_pulldown;
			}
		}

		public bool INTERLACE
		{
			set
			{
				m_interlace = value;
			}
			get
			{
				return m_interlace;
			}
		}

		public bool DISPLAY_EXT
		{
			get
			{
				return m_display_ext;
			}
		}

		public bool ASPECT_RATIO_FLAG
		{
			get
			{
				return m_aspect_ratio_flag;
			}
		}

		public Byte ASPECT_RATIO
		{
			set
			{
				m_aspect_ratio = value;
			}
			get
			{
				return m_aspect_ratio;
			}
		}


		public UInt16 ASPECT_HORIZ_SIZE
		{
			get
			{
				return m_aspect_horiz_size;
			}
		}

		public UInt16 ASPECT_VERT_SIZE
		{
			get
			{
				return m_aspect_vert_size;
			}
		}

		public bool FRAMERATE_FLAG
		{
			get
			{
				return m_framerate_flag;
			}
		}

		public bool FRAMERATEIND
		{
			get
			{
				return m_framerateind;
			}
		}

		public Byte FRAMERATENR
		{
			set
			{
				m_frameratenr = value;
			}
			get
			{
				return m_frameratenr;
			}
		}

		public Byte FRAMERATEDR
		{
			set
			{
				m_frameratedr = value;
			}
			get
			{
				return m_frameratedr;
			}
		}

		public bool COLOR_FORMAT_FLAG
		{
			get
			{
				return m_color_format_flag;
			}
		}

		public Byte COLOR_PRIM
		{
			get
			{
				return m_color_prim;
			}
		}

		public Byte TRANCEFER_CHAR
		{
			get
			{
				return m_trancefer_char;
			}
		}

		public Byte MATRIX_COEF
		{
			get
			{
				return m_matrix_coef;
			}
		}

		public bool HRD_PARAM_FLAG
		{
			get
			{
				return m_hrd_param_flag;
			}
		}

		/// <summary>
		/// ReadSequenceLayer fills this from the first HRD bucket; callers may also set it
		/// directly.
		/// </summary>
		public UInt64 BufferSize
		{
			set
			{
				m_bufferSize = value;
			}
			get
			{
				return m_bufferSize;
			}
		}

		public bool PANSCAN_FLAG
		{
			get
			{
				return m_panscan_flag;
			}
		}

		public bool CODED_SIZE_FLAG
		{
			get
			{
				return m_coded_size_flag;
			}
		}

		public UInt16 CODED_WIDTH
		{
			get
			{
				return m_coded_width;
			}
		}

		public UInt16 CODED_HEIGHT
		{
			get
			{
				return m_coded_hight;
			}
		}

		public bool LongEPS
		{
			set
			{
				m_longEPS = value;
			}
			get
			{
				return m_longEPS;
			}
		}

		/// <summary>
		/// Also rewrites the numerator and denominator codes so that they match the new rate.
		/// </summary>
		public VideoFrameRate FrameRateCode
		{
			set
			{
				m_frameRateCode = value;
				SetFrameratenrFrameratedr();
			}
			get
			{
				return m_frameRateCode;
			}
		}

		/// <summary>
		/// Recomputes m_aspect_ratio from the current raw sizes, so set HorizontalSize and
		/// VerticalSize first.
		/// </summary>
		public AspectRatio AspectRatioCode
		{
			set
			{
				m_aspectRatioCode = value;
				SetAspectratio();
			}
			get
			{
				return m_aspectRatioCode;
			}
		}

		/// <summary>
		/// Reverses raw*2+2 with integer division: 1920 gives 959, and 1281 truncates to 639.
		/// </summary>
		public int	HorizontalSize
		{
			set
			{
				m_horizontalSize = value;
				m_max_coded_width = (UInt16)((m_horizontalSize - 2) / 2);
			}
			get
			{
				return m_horizontalSize;
			}
		}

		/// <summary>
		/// Same conversion for the height: 1080 gives 539 and 576 gives 287.
		/// </summary>
		public int	VerticalSize
		{
			set
			{
				m_verticalSize = value;
				m_max_coded_hight = (UInt16)((m_verticalSize - 2) / 2);
			}
			get
			{
				return m_verticalSize;
			}
		}
		#endregion

	}
}
