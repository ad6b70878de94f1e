/*
 * Loads audio stream parameters for a wave asset by combining values from VES description files
 * with the header of the elementary-stream file they point to. ReadFile first asks the VES info
 * for the wave type. Wave64 streams go to Wave64ReadFile, which walks 16-byte GUID chunk headers
 * through FindGuidForWave64. Other streams are parsed as a classic RIFF header, then a fmt chunk,
 * then a search for the data chunk. Both paths fill the same protected and inherited fields
 * (format ID, channel count, sampling frequency, bits per sample, bit and data rates, block size),
 * store an EnumError code in m_status and return an AuthAppResult. Offsets into the RIFF header
 * come from the static index tables, whose rows are picked by the protected enums.
 */
using System;
using System.Collections;
using System.IO;
using MUI;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Library.Mui;
namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// Summary description for AudioWave.
	/// </summary>
	[Serializable]
	public class AudioWave : AudioAsset
	{
		/// <summary>
		/// Lowercase tags compared against the first four ASCII bytes of Wave64 chunk GUIDs; the
		/// uppercase tags further down are used for the classic RIFF header.
		/// </summary>
		const string CONST_RIFF_STRING = "riff";
		const string CONST_WAVE_STRING = "wave";
		const string CONST_FORMAT_STRING = "fmt ";

		/// <summary>
		/// Chunk name that ends the data-chunk search in ReadFile; it is matched in a switch, so it
		/// must stay a constant.
		/// </summary>
		protected const string CONST_DATASTRING			= "data";
		protected const string CONST_VES_FILE_EXTENSION	= ".ves";
		protected const uint CONST_SETTINGS_LINE 		= 5;
		protected const uint COUNST_CHANNEL_ASSIGNMENT_INDEX = 3;
		// wave header
		// For 32 Bit Wave File
		protected enum EnumFileFormatIndex
		{
			/// <summary>
			/// Each member picks a row of waveFormatIndex; members 0 and 1 are also reused as the
			/// column indices for offset and length.
			/// </summary>
			EnumRiffString	= 0,
			EnumWaveDataSize= 1,
			EnumWaveString 	= 2,
			EnumChunkString	= 3,
			EnumChunkSize	= 4,
		};
		protected enum EnumChunkIndex
		{
			/// <summary>
			/// Rows of formatChunkIndex, counted from the start of the fmt chunk body rather than
			/// from the start of the file.
			/// </summary>
			EnumFormatTag 		= 0,
			EnumChannels 		= 1,
			EnumSamplesPerSec 	= 2,
			EnumAvgBytesPerSec 	= 3,
			EnumBlockAlign 		= 4,
			EnumBitsPerSample 	= 5,
			EnumReserveSize 	= 6
		};
		
		protected enum EnumDataChunkIndex
		{
			/// <summary>
			/// Rows of dataChunkIndex for the 8-byte chunk header: a 4-byte name followed by a
			/// 4-byte size.
			/// </summary>
			EnumDataChunkString	= 0,
			EnumDataChunkSize	= 1
		};	
		
		protected const string CONST_RIFF_TAG_STRING = "RIFF";
		protected const string CONST_WAVE_TAG_STRING = "WAVE";
		protected const string CONST_FORMAT_TAG_STRING = "fmt ";
		protected const string CONST_DATA_TAG_STRING = "data";
		protected const string CONST_FACT_TAG_STRING = "fact";
		
		/// <summary>
		/// Holds an EnumError value cast to int; failure paths write an error code and success
		/// writes EnumErrorNone.
		/// </summary>
		protected int  m_status;
		
		
		/// <summary>
		/// Average bytes per second taken from the format chunk; in the Wave64 path it is the
		/// divisor for the duration.
		/// </summary>
		protected uint m_dataRate;
		protected ushort m_blockSize;
		protected ushort m_BitsPerSample;

		/// <summary>
		/// Read only when the RIFF fmt chunk is longer than 16 bytes; the Wave64 path leaves it
		/// untouched.
		/// </summary>
		protected ushort m_reserveSize;
		protected ushort m_FormatID;
		protected uint m_waveDataSize;
		protected uint m_formatChunkSize;
		
		
		protected string m_fileFormatTag;
		protected string m_riffFormatTag;
		protected string m_formatChunkTag;
		protected string m_dataChunkTag;

		protected byte m_ChannelAssignment;

		/// <summary>
		/// In the RIFF path this is the byte position just past the data chunk header, and
		/// m_DataSize is that chunk's declared length; Wave64 reading sets neither.
		/// </summary>
		protected uint m_DataOffset;
		protected uint m_DataSize;
		
		// WAVE64 define
		private int GUID_TypeSize = 4;
		/// <summary>
		/// A Wave64 chunk header is a 16-byte GUID, whose first 4 bytes are compared as text and
		/// whose other 12 are skipped, followed by an 8-byte size; that 8 is also the chunk
		/// alignment.
		/// </summary>
		private int GUID_Size = 16;
		private int GUID_ExcludingTypeSize = 12;
		private int DataSize = 8;
		/// <summary>
		/// Only sizes a buffer that the actual fmt read replaces.
		/// </summary>
		private int fmtInfoSize = 38;

		/// <summary>
		/// FindGuidForWave64 sets this for the data chunk, and Wave64ReadFile then reduces it to
		/// the payload length and divides it by m_dataRate for the duration.
		/// </summary>
		private ulong dataChunkSize = 0;

		public int Status
		{
			get
			{
				return m_status;
			}
		}
		
		public ushort FormatID
		{
			get
			{
				return m_FormatID;
			}
		}
		
		public ushort BitsPerSample
		{
			get
			{ 
				return m_BitsPerSample;
			}
			set
			{
				m_BitsPerSample = value;
			}
		}

		public byte ChannelAssignment
		{
			get
			{ 
				return m_ChannelAssignment;
			}
			set
			{
				m_ChannelAssignment = value;
			}
		}
		/// <summary>
		/// Rows hold {offset, length} within the first 20 bytes of a RIFF file; the last row's
		/// offset plus its length (16 + 4) gives that header size.
		/// </summary>
		static int[,] waveFormatIndex =
		{
			{ 0, 4 },			//	fileFormatTag
			{ 4, 4 },			//	waveDataSize
			{ 8, 4 },			//	riffFormatTag
			{12, 4 },			//	formatChunkTag
			{16, 4 }			//	formatChunkSize
		};
		/// <summary>
		/// Rows hold {offset, length} of fields in the fmt chunk body; bitsPerSample ends at byte
		/// 16, the smallest chunk size accepted.
		/// </summary>
		static int[,] formatChunkIndex =
		{
			{ 0, 2 },			//	FormatTag
			{ 2, 2 },			//	Channels
			{ 4, 4 },			//	samplesPerSec
			{ 8, 4 },			//	avgBytesPerSec
			{12, 2 },			//	blockAlign
			{14, 2 },			//	bitsPerSample
			{16, 2 }			//	reserveSize
		};
		/// <summary>
		/// Rows hold {offset, length} within an 8-byte chunk header and are used while scanning for
		/// the data chunk.
		/// </summary>
		static int[,] dataChunkIndex =
		{
			{ 0, 4 },			//	chunkString
			{ 4, 4 }			//	chunkSize
		};
		
		public enum EnumError
		{
			EnumErrorNone 	= 0,
			EnumFileOpenError 	= 1,
			EnumFileReadError 	= 2,
			EnumFileFormatError = 3
		}
		
		public AudioWave()
		{
		    
		}
		
		public AudioWave(long id, string name, bool isVirtualAsset,
					string filePath):
			base(id,name,CodingType.Audio_Wave, isVirtualAsset, filePath)
		{
			
		}
		
		/// <summary>
		/// Returns FileNotFound in several cases: the VES info cannot be read, it names no usable
		/// wave type, no ES path is found, or the channel assignment does not parse. Mismatched
		/// header tags or sizes give ESFileFormatError, and exceptions while opening or parsing the
		/// ES file give ESFileReadError. On success the fields hold the header and VES values.
		/// </summary>
		override public AuthAppResult ReadFile(string FilePath)
		{
			MuiXuiVesInfo muiXuiVesInfo = null;
			string audioStreamType;
			try
			{
				muiXuiVesInfo = GetMuiXuiVesInfo(FilePath);
				// Any exception here, including one from a null VES info, lands in the catch below
				// and becomes FileNotFound.
				audioStreamType = muiXuiVesInfo.GetParamString("WAVE_Type[0]");
				// UNKNOWN at index 0 falls back to the LPCM type at index 1, which must be WAVE64
				// or WAVE; any other type named at index 0 goes on to the RIFF parsing below.
				if(audioStreamType.CompareTo("UNKNOWN") == 0)
				{
					// Check WAVE_Type using the ves file
					audioStreamType = muiXuiVesInfo.GetParamString("LPCM_WAVE_Type[1]");
					if(!(audioStreamType.CompareTo("WAVE64") == 0 || audioStreamType.CompareTo(CONST_WAVE_TAG_STRING) == 0))
					{
						if(muiXuiVesInfo != null)
						{
							muiXuiVesInfo.Dispose();
						}
						return new AuthAppResult( AuthAppResultCode.FileNotFound);
					}
				}
				// Wave64 streams take a separate path, and the VES info is disposed here because
				// that path returns before the RIFF code runs.
				if(audioStreamType.CompareTo("WAVE64") == 0)
				{
					AuthAppResult wave64Result = Wave64ReadFile(muiXuiVesInfo);
					muiXuiVesInfo.Dispose();
					return wave64Result;
				}
			}
			catch
			{
				if(muiXuiVesInfo != null)
				{
					muiXuiVesInfo.Dispose();
				}
				return new AuthAppResult( AuthAppResultCode.FileNotFound);
			}
			string muxFilePath = FilePath;

			string esFilePath = null;

			GetVesInfo(FilePath, ref esFilePath);
			// EsFilePath is assigned before the null check, so a failed lookup still stores null
			// there.
			EsFilePath = esFilePath;
			if(esFilePath == null)
			{
				if(muiXuiVesInfo != null)
				{
					muiXuiVesInfo.Dispose();
				}
				return new AuthAppResult(AuthAppResultCode.FileNotFound);
			}

			EsFilePath = esFilePath;
			string channelAssign;
			try
			{
				channelAssign = muiXuiVesInfo.GetLPCM_ChannelAssgin();
				// byte.Parse throws on text that is not a number from 0 to 255, and the catch
				// turns that into FileNotFound.
				m_ChannelAssignment = byte.Parse(channelAssign);
			}
			catch
			{
				if(muiXuiVesInfo != null)
				{
					muiXuiVesInfo.Dispose();
				}
				return new AuthAppResult( AuthAppResultCode.FileNotFound);
			}
			
			FileStream fp = null;

			try
			{

				fp = new FileStream(esFilePath, FileMode.Open, FileAccess.Read); 

				BinaryReader binaryReader =  new BinaryReader(fp); 
				
				try
				{
					// Row 4's offset 16 plus its length 4 gives 20 bytes: the RIFF tag, RIFF size,
					// WAVE tag, fmt tag and fmt size.
					int waveDataSize = waveFormatIndex[(int)EnumFileFormatIndex.EnumChunkSize,(int)EnumFileFormatIndex.EnumRiffString] + 
										waveFormatIndex[(int)EnumFileFormatIndex.EnumChunkSize,(int)EnumFileFormatIndex.EnumWaveDataSize];
					byte[] waveFormat  = new byte[waveDataSize];	
					try
					{
						waveFormat    = binaryReader.ReadBytes(waveDataSize);
					}
					catch
					{
						m_status = (int)EnumError.EnumFileReadError;
						if(muiXuiVesInfo != null)
						{
							muiXuiVesInfo.Dispose();
						}
						return new AuthAppResult(AuthAppResultCode.FileNotFound);
					}				
				
					System.Text.Encoding enc =  System.Text.Encoding.ASCII ;
					// Column 0 of each row is the offset and column 1 the length; for example, the
					// WAVE tag is bytes 8 to 11.
					m_fileFormatTag     = enc.GetString(waveFormat,waveFormatIndex[(int)EnumFileFormatIndex.EnumRiffString,(int)EnumFileFormatIndex.EnumRiffString],
														waveFormatIndex[(int)EnumFileFormatIndex.EnumRiffString,(int)EnumFileFormatIndex.EnumWaveDataSize]);
					m_waveDataSize	    = BitConverter.ToUInt32(waveFormat, waveFormatIndex[(int)EnumFileFormatIndex.EnumWaveDataSize,(int)EnumFileFormatIndex.EnumRiffString]);
					m_riffFormatTag    	= enc.GetString(waveFormat,waveFormatIndex[(int)EnumFileFormatIndex.EnumWaveString,(int)EnumFileFormatIndex.EnumRiffString],
														waveFormatIndex[(int)EnumFileFormatIndex.EnumWaveString,(int)EnumFileFormatIndex.EnumWaveDataSize]);
				 
					m_formatChunkTag    = enc.GetString(waveFormat,waveFormatIndex[(int)EnumFileFormatIndex.EnumChunkString,(int)EnumFileFormatIndex.EnumRiffString],
														waveFormatIndex[(int)EnumFileFormatIndex.EnumChunkString,(int)EnumFileFormatIndex.EnumWaveDataSize]);
					m_formatChunkSize   = BitConverter.ToUInt32(waveFormat,waveFormatIndex[(int)EnumFileFormatIndex.EnumChunkSize,(int)EnumFileFormatIndex.EnumRiffString]);
				
					// check file format
					if(m_fileFormatTag != CONST_RIFF_TAG_STRING)
					{
						m_status = (int)EnumError.EnumFileFormatError;
						if(muiXuiVesInfo != null)
						{
							muiXuiVesInfo.Dispose();
						}
						return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
					}
					if(m_riffFormatTag != CONST_WAVE_TAG_STRING)
					{
						m_status = (int)EnumError.EnumFileFormatError;
						if(muiXuiVesInfo != null)
						{
							muiXuiVesInfo.Dispose();
						}
						return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
					}
					if(m_formatChunkTag  != CONST_FORMAT_TAG_STRING)
					{
						m_status = (int)EnumError.EnumFileFormatError;
						if(muiXuiVesInfo != null)
						{
							muiXuiVesInfo.Dispose();
						}
						return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
					}
					// The fmt chunk must reach at least the end of bitsPerSample, 14 + 2 = 16
					// bytes, so shorter chunks are rejected before the body is read.
					if(m_formatChunkSize < (uint)(formatChunkIndex[(int)EnumChunkIndex.EnumBitsPerSample,(int)EnumChunkIndex.EnumFormatTag] + formatChunkIndex[(int)EnumChunkIndex.EnumBitsPerSample,(int)EnumChunkIndex.EnumChannels]))
					{
						m_status = (int)EnumError.EnumFileFormatError;
						if(muiXuiVesInfo != null)
						{
							muiXuiVesInfo.Dispose();
						}
						return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
					}

					// header chunk read
					int formatChunkSize = (int)m_formatChunkSize;
					// The declared fmt size decides how many bytes are read, which leaves the
					// stream at the header of the next chunk.
					byte[] headerChunk    = new byte[formatChunkSize];
					try
					{
						headerChunk    = binaryReader.ReadBytes(formatChunkSize); 
					}
					catch
					{
						m_status = (int)EnumError.EnumFileReadError;
						if(muiXuiVesInfo != null)
						{
							muiXuiVesInfo.Dispose();
						}
						return new AuthAppResult(AuthAppResultCode.FileNotFound);
					}

					// Format Tag
					ushort format  = BitConverter.ToUInt16(headerChunk,formatChunkIndex[(int)EnumChunkIndex.EnumFormatTag,(int)EnumChunkIndex.EnumFormatTag]);				
					m_FormatID = format;
                     
					// A second VES info object for the same path answers the multi-channel
					// question; for multi-channel LPCM the channel count is the number of ES
					// files, not the header value.
					MuiXuiVesInfo muixuiVesInfo = new MuiXuiVesInfo(muxFilePath);
					ArrayList esPath = null;
					if(muixuiVesInfo.IsMultiChannelLPCM())
					{
						esPath = muixuiVesInfo.GetAllESPathMultiChannelLPCM();
						if(esPath == null)
						{
							m_status = (int)EnumError.EnumFileFormatError;
							if(muiXuiVesInfo != null)
							{
								muiXuiVesInfo.Dispose();
							}
							if(muixuiVesInfo != null)
							{
								muixuiVesInfo.Dispose();
							}
							return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
						}
						m_numberOfChannels = (byte)(esPath.Count);
					}
					else
					{
						ushort numberOfChannels  = BitConverter.ToUInt16(headerChunk,formatChunkIndex[(int)EnumChunkIndex.EnumChannels,(int)EnumChunkIndex.EnumFormatTag]);
						m_numberOfChannels = (byte)numberOfChannels;
					}
					uint samplesPerSec   = BitConverter.ToUInt32(headerChunk,formatChunkIndex[(int)EnumChunkIndex.EnumSamplesPerSec,(int)EnumChunkIndex.EnumFormatTag]);
					m_samplingFrequency = samplesPerSec;
					// A third VES reader supplies the sample size and the duration; the header's
					// bitsPerSample field is never read.
					MUI.MUIVESInfo muiVesInfo = new MUIVESInfo(FilePath);
					if(muiVesInfo == null)
					{
						return new AuthAppResult(AuthAppResultCode.FileNotFound);
					}
					string sampleData;
					sampleData = muiVesInfo.GetParamString("LPCM_SampleSize");
					if(sampleData == null)
					{
						if(muiXuiVesInfo != null)
						{
							muiXuiVesInfo.Dispose();
						}
						if(muixuiVesInfo != null)
						{
							muixuiVesInfo.Dispose();
						}
						if(muiVesInfo != null)
						{
							muiVesInfo.Dispose();
						}
						return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
					}
					// A non-numeric sample size throws here, and the outer catch reports it as
					// ESFileReadError.
					ushort byte_size = ushort.Parse(sampleData);
					m_BitsPerSample = byte_size;

					// duration key
					duration = (ulong)muiVesInfo.Duration;
					// The duration above comes from the VES info, not from the data size. For
					// multi-channel LPCM the bit rate is computed, e.g. 48000 Hz × 24 bits × 6
					// files = 6,912,000. Otherwise it is the header byte rate × 8, e.g. 192000 × 8
					// = 1,536,000.
					if(muixuiVesInfo.IsMultiChannelLPCM())
					{
						if(esPath == null)
						{
							m_status = (int)EnumError.EnumFileFormatError;
							if(muiXuiVesInfo != null)
							{
								muiXuiVesInfo.Dispose();
							}
							if(muixuiVesInfo != null)
							{
								muixuiVesInfo.Dispose();
							}
							if(muiVesInfo != null)
							{
								muiVesInfo.Dispose();
							}
							return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
						}
						m_bitRate = (ulong)m_samplingFrequency * m_BitsPerSample * (ulong)esPath.Count;
						uint  avgBytesPerSec = BitConverter.ToUInt32(headerChunk,formatChunkIndex[(int)EnumChunkIndex.EnumAvgBytesPerSec,(int)EnumChunkIndex.EnumFormatTag]);
						m_dataRate = avgBytesPerSec;
					}
					else
					{
						uint  avgBytesPerSec = BitConverter.ToUInt32(headerChunk,formatChunkIndex[(int)EnumChunkIndex.EnumAvgBytesPerSec,(int)EnumChunkIndex.EnumFormatTag]);
						m_dataRate = avgBytesPerSec;
						m_bitRate = m_dataRate * 8;
					}

					ushort blockSize = BitConverter.ToUInt16(headerChunk,formatChunkIndex[(int)EnumChunkIndex.EnumBlockAlign,(int)EnumChunkIndex.EnumFormatTag]);
					m_blockSize = blockSize;
					// The 2-byte reserve field at offset 16 is read only when the chunk is longer
					// than 16 bytes.
					if(m_formatChunkSize >(uint)( formatChunkIndex[(int)EnumChunkIndex.EnumBitsPerSample,(int)EnumChunkIndex.EnumFormatTag] + formatChunkIndex[(int)EnumChunkIndex.EnumBitsPerSample,(int)EnumChunkIndex.EnumChannels]))
					{
						ushort reserveSize = BitConverter.ToUInt16(headerChunk,formatChunkIndex[(int)EnumChunkIndex.EnumReserveSize,(int)EnumChunkIndex.EnumFormatTag]);
						m_reserveSize = reserveSize;
					}
					// data chunk read
					long dataOffset = 0;	// for data chunk Offset
					bool findDataTag = false;	// if it has found 'data' returns true
					// At most two chunk headers after fmt are examined. A non-data chunk such as
					// fact is skipped by its size and the next header is tried. If neither is
					// data, the loop ends without setting the data fields and the method still
					// reports success.
					for(int i=0;i < 2;i++)
					{
						int dataChunkSize = dataChunkIndex[(int)EnumDataChunkIndex.EnumDataChunkSize,(int)EnumDataChunkIndex.EnumDataChunkSize] + 
											dataChunkIndex[(int)EnumDataChunkIndex.EnumDataChunkSize,(int)EnumDataChunkIndex.EnumDataChunkString];

						byte[] dataChunk    = new byte[dataChunkSize];
						try
						{
							// The position is taken before the 8-byte header is read, so the data
							// starts at this position plus 8.
							dataOffset = binaryReader.BaseStream.Position;
							dataChunk    = binaryReader.ReadBytes(dataChunkSize); 
						}
						catch
						{
							m_status = (int)EnumError.EnumFileReadError;
							if(muiXuiVesInfo != null)
							{
								muiXuiVesInfo.Dispose();
							}
							if(muixuiVesInfo != null)
							{
								muixuiVesInfo.Dispose();
							}
							if(muiVesInfo != null)
							{
								muiVesInfo.Dispose();
							}
							return new AuthAppResult(AuthAppResultCode.FileNotFound);
						}
						string dataString = enc.GetString(dataChunk,dataChunkIndex[(int)EnumDataChunkIndex.EnumDataChunkString,(int)EnumDataChunkIndex.EnumDataChunkString],
													dataChunkIndex[(int)EnumDataChunkIndex.EnumDataChunkString,(int)EnumDataChunkIndex.EnumDataChunkSize]);
						uint size = BitConverter.ToUInt32(dataChunk,dataChunkIndex[(int)EnumDataChunkIndex.EnumDataChunkSize,(int)EnumDataChunkIndex.EnumDataChunkString]);
						switch (dataString)
						{
							case CONST_DATASTRING:
								m_DataSize = size;
								// For example, a data header at byte 36 gives m_DataOffset 36 + 4
								// + 4 = 44.
								m_DataOffset = (uint)(dataOffset + dataChunkIndex[(int)EnumDataChunkIndex.EnumDataChunkString,(int)EnumDataChunkIndex.EnumDataChunkSize] + 
								               dataChunkIndex[(int)EnumDataChunkIndex.EnumDataChunkSize,(int)EnumDataChunkIndex.EnumDataChunkSize]);
        						
								findDataTag = true;
								break;
							case CONST_FACT_TAG_STRING:
							default:
								try
								{
									// Skips the chunk body by its declared size so the next pass
									// reads the following header.
									binaryReader.BaseStream.Seek(size,SeekOrigin.Current);
								}
								catch
								{
									m_status = (int)EnumError.EnumFileReadError;
									if(muiXuiVesInfo != null)
									{
										muiXuiVesInfo.Dispose();
									}
									if(muixuiVesInfo != null)
									{
										muixuiVesInfo.Dispose();
									}
									if(muiVesInfo != null)
									{
										muiVesInfo.Dispose();
									}
									return new AuthAppResult(AuthAppResultCode.FileNotFound);
								}
								break;
						}
						if(findDataTag == true)
						{
							break;
						}
					}
					// The VES readers are released on the success path; the finally blocks close
					// the reader and the stream.
					if(muiXuiVesInfo != null)
					{
						muiXuiVesInfo.Dispose();
					}
					if(muixuiVesInfo != null)
					{
						muixuiVesInfo.Dispose();
					}
					if(muiVesInfo != null)
					{
						muiVesInfo.Dispose();
					}
				}
				finally
				{
					// Disposing the BinaryReader also closes fp, and the outer finally closes fp
					// again.
					if(binaryReader!= null) ((IDisposable)binaryReader).Dispose();			
				}
			}
			catch
			{
				// Any exception escaping the inner block, parse errors included, sets the open
				// error status and returns ESFileReadError.
				if(muiXuiVesInfo != null)
				{
					muiXuiVesInfo.Dispose();
				}
				if(fp != null) fp.Close();
				m_status = (int)EnumError.EnumFileOpenError;
				return new AuthAppResult(AuthAppResultCode.ESFileReadError);
			}
			finally
			{
				if(muiXuiVesInfo != null)
				{
					muiXuiVesInfo.Dispose();
				}
				if(fp != null) fp.Close();
			}
			m_status = (int)EnumError.EnumErrorNone;
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// Takes the ES path from the VES file named by the given info and checks that the first
		/// two GUIDs start with riff and wave. It then finds the fmt and data chunks with
		/// FindGuidForWave64. Format fields are read from the fmt body at the same offsets as a
		/// RIFF fmt chunk, and the sample size comes from the VES file. The caller disposes
		/// muiXuiVesInfo.
		/// </summary>
		private AuthAppResult Wave64ReadFile( MuiXuiVesInfo muiXuiVesInfo)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Success);
			if(muiXuiVesInfo == null)
			{
				return new AuthAppResult(AuthAppResultCode.FileNotFound);
			}
			string esFilePath = null;

			try
			{
				string channelAssign;
				channelAssign = muiXuiVesInfo.GetLPCM_ChannelAssgin();
				m_ChannelAssignment = byte.Parse(channelAssign);
				GetVesInfo(muiXuiVesInfo.VesFilePath, ref esFilePath);
				if(esFilePath == null)
				{
					return new AuthAppResult(AuthAppResultCode.FileNotFound);
				}

				EsFilePath = esFilePath;
			}
			catch
			{
				return new AuthAppResult(AuthAppResultCode.FileNotFound);
			}

			FileStream fp = null;
			
			try
			{
				fp =  new FileStream(esFilePath, FileMode.Open, FileAccess.Read); 
				BinaryReader binaryReader =  new BinaryReader(fp); 
				try
				{
					byte[] readGuid = new byte[this.GUID_TypeSize];
					byte[] writeGuid = new byte[this.GUID_TypeSize];
					byte[] riffGuid = new byte[this.GUID_TypeSize];
					byte[] fmtInfo = new byte[this.fmtInfoSize];

					string readGuidString = null;
					string writeGuidString = null;
					ulong chunkSize = 0;
					try
					{
						System.Text.Encoding enc =  System.Text.Encoding.ASCII ;

						// The Wave64 header is the riff GUID (16 bytes), the file size (8) and the
						// wave GUID (16). After 4 bytes are read, skipping 12 + 8 reaches the wave
						// GUID, and the final skip of 12 leaves the stream at byte 40, the first
						// chunk GUID.
						readGuid = binaryReader.ReadBytes(GUID_TypeSize);
						readGuidString = enc.GetString(readGuid, 0, this.GUID_TypeSize);

						binaryReader.BaseStream.Seek(this.GUID_ExcludingTypeSize + this.DataSize, SeekOrigin.Current);
						writeGuid  = binaryReader.ReadBytes(this.GUID_TypeSize);
						writeGuidString = enc.GetString(writeGuid, 0, this.GUID_TypeSize);

						binaryReader.BaseStream.Seek(this.GUID_ExcludingTypeSize, SeekOrigin.Current);

						// The comparison is case-sensitive against lowercase riff and wave.
						if (readGuidString.CompareTo(CONST_RIFF_STRING) != 0 || writeGuidString.CompareTo(CONST_WAVE_STRING) != 0)
						{
							m_status = (int)EnumError.EnumFileFormatError;
							return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
						}
						authAppResult = this.FindGuidForWave64(binaryReader, CONST_FORMAT_TAG_STRING, ref chunkSize);
						if(!authAppResult.IsResultSuccess)
						{
							return authAppResult;
						}
						// Wave64 chunk sizes include the 24-byte GUID and size header, so the body
						// is size − 24; e.g. a 40-byte fmt chunk yields a 16-byte body. Because
						// the size was rounded up to a multiple of 8, any padding is read too and
						// the next read starts at a chunk header.
						fmtInfo = binaryReader.ReadBytes((int)(chunkSize - 24) );

						// Format Tag
						ushort format  = BitConverter.ToUInt16(fmtInfo,formatChunkIndex[(int)EnumChunkIndex.EnumFormatTag,(int)EnumChunkIndex.EnumFormatTag]);				
						m_FormatID = format;
                     
						ArrayList esPath = null;
						if(muiXuiVesInfo.IsMultiChannelLPCM())
						{
							esPath = muiXuiVesInfo.GetAllESPathMultiChannelLPCM();
							if(esPath == null)
							{
								m_status = (int)EnumError.EnumFileFormatError;
								return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
							}
							m_numberOfChannels = (byte)(esPath.Count);
						}
						else
						{
							ushort numberOfChannels  = BitConverter.ToUInt16(fmtInfo,formatChunkIndex[(int)EnumChunkIndex.EnumChannels,(int)EnumChunkIndex.EnumFormatTag]);
							m_numberOfChannels = (byte)numberOfChannels;
						}
                        
						uint samplesPerSec   = BitConverter.ToUInt32(fmtInfo,formatChunkIndex[(int)EnumChunkIndex.EnumSamplesPerSec,(int)EnumChunkIndex.EnumFormatTag]);
						m_samplingFrequency = samplesPerSec;
						// The sample size comes from the VES file, and the reader is disposed
						// right after the lookup.
						MUI.MUIVESInfo muiVesInfo = new MUIVESInfo(muiXuiVesInfo.VesFilePath);
						if(muiVesInfo == null)
						{
							return new AuthAppResult(AuthAppResultCode.FileNotFound);
						}
						string sampleData;
						sampleData = muiVesInfo.GetParamString("LPCM_SampleSize");
						muiVesInfo.Dispose();
						if(sampleData == null)
						{
							return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
						}
						ushort byte_size = ushort.Parse(sampleData);
						m_BitsPerSample = byte_size;

						// Av_bytes_per_sec
						if(muiXuiVesInfo.IsMultiChannelLPCM())
						{
							if(esPath == null)
							{
								m_status = (int)EnumError.EnumFileFormatError;
								return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
							}
							// Same rule as the RIFF path: multi-channel LPCM multiplies rate ×
							// bits × file count, otherwise the bit rate is the header byte rate ×
							// 8.
							m_bitRate = (ulong)m_samplingFrequency * (ulong)m_BitsPerSample * (ulong)esPath.Count;

							uint  avgBytesPerSec = BitConverter.ToUInt32(fmtInfo,formatChunkIndex[(int)EnumChunkIndex.EnumAvgBytesPerSec,(int)EnumChunkIndex.EnumFormatTag]);
							m_dataRate = avgBytesPerSec;
						}
						else
						{
							uint  avgBytesPerSec = BitConverter.ToUInt32(fmtInfo,formatChunkIndex[(int)EnumChunkIndex.EnumAvgBytesPerSec,(int)EnumChunkIndex.EnumFormatTag]);
							m_dataRate = avgBytesPerSec;
							m_bitRate = m_dataRate*8;
						}

						// Reserve bytes after bitsPerSample are not read in this path.
						ushort blockSize = BitConverter.ToUInt16(fmtInfo,formatChunkIndex[(int)EnumChunkIndex.EnumBlockAlign,(int)EnumChunkIndex.EnumFormatTag]);
						m_blockSize = blockSize;
						
						// ignore reserved data

						// data chunk read
						authAppResult = this.FindGuidForWave64(binaryReader, CONST_DATA_TAG_STRING, ref this.dataChunkSize); 
						if(!authAppResult.IsResultSuccess)
						{
							return authAppResult;
						}
                        // Removes the 24-byte header and leaves the padded payload length; e.g.
                        // 1,152,024 becomes 1,152,000.
                        this.dataChunkSize = this.dataChunkSize - (ulong) GUID_Size - (ulong) DataSize;
					}
					catch
					{
						m_status = (int)EnumError.EnumFileReadError;
						return new AuthAppResult(AuthAppResultCode.FileNotFound);
					}

				}
				finally
				{
					if(binaryReader!= null) ((IDisposable)binaryReader).Dispose();
				}
			}
			catch (Exception)
			{
				if(fp != null) fp.Close();
				m_status = (int)EnumError.EnumFileOpenError;
				return new AuthAppResult(AuthAppResultCode.ESFileReadError);
			}
			finally
			{
				if(fp != null) fp.Close();
			}

            // The duration is payload bytes divided by the header byte rate, e.g. 1,152,000 /
            // 192,000 = 6.0.
            SetDuration((double)this.dataChunkSize / (double)m_dataRate);

			m_status = (int)EnumError.EnumErrorNone;

			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// Scans forward from the current position, one Wave64 chunk header at a time, until the
		/// first four GUID bytes equal tagType. On a match it leaves the stream just after the
		/// 8-byte size and returns that size rounded up to a multiple of 8; other chunks are
		/// skipped. More than 1000 skipped chunks returns FileNotFound. So does any exception, such
		/// as a short read at the end of the file that makes GetString fail.
		/// </summary>
		private AuthAppResult FindGuidForWave64(BinaryReader binaryReader, string tagType, ref ulong chunkDataSize)
		{
			AuthAppResult authAppResult = new AuthAppResult(AuthAppResultCode.Success);

			System.Text.Encoding enc =  System.Text.Encoding.ASCII ;

			// chunk를 만날 때 까지.
			int cntWhile = 0;
			try
			{
				while (true)
				{
					if(cntWhile > 1000)
					{
						return new AuthAppResult(AuthAppResultCode.FileNotFound);
					}
					// read guid type value
					byte[] readGuid = binaryReader.ReadBytes(GUID_TypeSize);
					string readGuidString = enc.GetString(readGuid, 0, GUID_TypeSize);

					// skip Guid 12bytes
					binaryReader.BaseStream.Seek(GUID_ExcludingTypeSize, SeekOrigin.Current);

					if (readGuidString.CompareTo(tagType) == 0)
					{
						byte[] readSizeOfFmt = binaryReader.ReadBytes(DataSize);
						ulong sizeOfFmt = BitConverter.ToUInt64(readSizeOfFmt, 0);
						if(sizeOfFmt % (ulong)DataSize != 0)
						{
							// For example, a size of 42 has remainder 2 and becomes 48.
							sizeOfFmt = sizeOfFmt + (8 - (sizeOfFmt % (ulong)DataSize));
						}
						chunkDataSize = sizeOfFmt;
						break;
					}
					else
					{
						byte[] readSizeFormat = binaryReader.ReadBytes(DataSize);
						ulong sizeOfOtherData = BitConverter.ToUInt64(readSizeFormat, 0);
						if(sizeOfOtherData % (ulong)DataSize != 0)
						{
							sizeOfOtherData = sizeOfOtherData + (8 - (sizeOfOtherData % (ulong)DataSize));
						}	
						// The 24 header bytes are already consumed, so the skip is the padded size
						// minus 24; e.g. a 100-byte chunk rounds to 104 and skips 80.
						binaryReader.BaseStream.Seek((long)sizeOfOtherData - GUID_Size - DataSize, SeekOrigin.Current);
					}
				    cntWhile++;	// 무한 루프를 방지하기 위함.
				}	// end-of-while : 유니크한 Tag을 만날 때 까지.
			}	// end-of-try
			catch
			{
				return new AuthAppResult(AuthAppResultCode.FileNotFound);
			}
			


			return authAppResult;
		}
	}
}
