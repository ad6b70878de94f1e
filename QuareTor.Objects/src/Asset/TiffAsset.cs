/*
 * Parses a TIFF file's header and image file directories to fill in an asset's size, bit depth,
 * compression and colour interpretation, and produces pixel data and bitmaps for it through GDI+.
 * ReadFile builds a TiffReader, whose constructor reads the 8-byte header, walks the directory
 * chain and extracts tag values from directory 0. UpdateParameter then copies those values into
 * the asset and rejects files that do not hold exactly one directory. The reader stores the byte
 * order on the asset and uses the asset's GetValue, ReadValue and ReadFileRowData for byte access.
 * Pixel and bitmap getters decode lazily through ConvBitmap and read the outcome back from the
 * asset's m_Status, m_PixelData and m_Bitmap fields; a small serializable MUIWrapper holds one
 * MUIVESInfo reference.
 */
using System;
using System.IO;
using System.Drawing;
using QuareTor.Common.Error;
using QuareTor.Library;

namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// TIFFAssetクラス
	/// </summary>
	[Serializable]
	public class TiffAsset : StillImage
	{
		/// <summary>
		/// Copied from the reader by UpdateParameter and exposed read-only through the
		/// PhotometricInterpretation property.
		/// </summary>
		protected ushort      m_PhotometricInterpretation;

		//-----------------
		//  構築/消滅
		//-----------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TiffAsset() : base(){ }
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="id"><c>ID</c>コード</param>
		/// <param name="name">アセット名</param>
		/// <param name="filePath">ファイルパス</param>
		/// <param name="isVirtualAsset">空アセットかどうか判断する</param>
		public TiffAsset( long id, string name, bool isVirtualAsset, string filePath )
			: base( id, name, CodingType.Still_TIFF, isVirtualAsset, filePath ){ this.m_isFileRead = false; }

		//---------------------------
		//  読取ｌ/取得
		//---------------------------
		/// <summary>
		/// ファイル読取
		/// </summary>
		/// <param name="FilePath">ファイルパス</param>
		/// <returns>結果情報</returns>
		public override AuthAppResult ReadFile(string FilePath)
		{
			// Constructing the reader parses the file at once: the header, every directory in the
			// chain (image number 0), then the tags of the first directory; failures show only
			// through its Status.
			TiffReader tiffReader = new TiffReader( FilePath, this );
			// The reader's status code is copied so callers of the asset can see why parsing
			// stopped, while the returned result carries only a generic read error.
			if( tiffReader.Status != (int)TiffAssetStatus.Normal )
			{
				m_Status = tiffReader.Status;
				return new AuthAppResult( AuthAppResultCode.ImageFileReadError );
			}

			if( !this.UpdateParameter( tiffReader ) )
			{
				// Overwrites whatever status UpdateParameter set; its only rejection is a
				// directory count other than one.
				m_Status = (int)TiffAssetStatus.NotSupport;
				return new AuthAppResult( AuthAppResultCode.ESFileFormatError );
			}
			// Only header properties are loaded here; pixel data is decoded later by GetImageData.
			m_isPropatyRead = true;

			tiffReader = null;

			m_Status = (int)TiffAssetStatus.Normal;

			return new AuthAppResult( AuthAppResultCode.Success );
		}

		/// <summary>
		/// イメージデータ取得
		/// </summary>
		/// <param name="PixelData">Pixel情報格納オブジェクト</param>
		/// <returns>結果</returns>
		public override int GetImageData(out PixelData PixelData)
		{
			// Passes false for rereading, so pixels already decoded are reused.
			return this.GetImageData( out PixelData, false );
		}
		/// <summary>
		/// イメージデータ取得
		/// </summary>
		/// <param name="PixelData">Pixel情報格納オブジェクト</param>
		/// <param name="b_Rereading">再読取指定フラグ</param>
		/// <returns>結果</returns>
		public override int GetImageData(out PixelData PixelData, bool b_Rereading)
		{
			// Decodes only on the first call or when rereading is forced; afterwards the cached
			// m_PixelData is returned without touching the file.
			if( !m_isFileRead || b_Rereading )
			{
				// GDI+ loads the TIFF and re-encodes it as an in-memory BMP, so ConvBitmap works
				// from the BMP layout whatever compression the TIFF used.
				using( MemoryStream bmpmem = new MemoryStream() )
				{
					// Disposing the Bitmap before conversion releases the lock GDI+ holds on the
					// file.
					using( Bitmap img = new Bitmap( m_filePath ) )
					{
						img.Save( bmpmem, System.Drawing.Imaging.ImageFormat.Bmp );
					}
					// The converter's outcome is read back from this asset's m_Status and, on
					// success, m_PixelData; the ConvBitmap object itself is not used afterwards.
					ConvBitmap ConvBitmap = new ConvBitmap( bmpmem, this );
					if( this.m_Status != (int)TiffAssetStatus.Normal )
					{
						// Assigning every field gives the out struct a definite value on the
						// failure path.
						PixelData.DataLength = 0;
						PixelData.width      = 0;
						PixelData.height     = 0;
						PixelData.data       = null;
						return (int)m_Status;
					}
				}
				// Set only after a successful conversion, so a failed decode is attempted again on
				// the next call.
				m_isFileRead = true;
			}
			PixelData = m_PixelData;
			return (int)TiffAssetStatus.Normal;
		}

		/// <summary>
		/// イメージデータ取得
		/// </summary>
		/// <param name="PixelData">Pixel情報格納オブジェクト</param>
		/// <param name="PaletteData">カラーパレット情報格納オブジェクト</param>
		/// <returns>結果</returns>
		public override int GetImageData(out PixelData PixelData, out YUVPalette PaletteData)
		{
			// Pixel decoding runs first; on failure the palette out value is emptied and the
			// decode status is returned.
			int result = this.GetImageData(out PixelData);

			if( result != (int) TiffAssetStatus.Normal )
			{
				PaletteData.EntryCount = 0;
				PaletteData.entries    = null;
				return result;
			}

			// On success the palette is taken from m_Palette as it stands after decoding.
			PaletteData = m_Palette;
			return result;
		}
		/// <summary>
		/// カラーパレット取得
		/// </summary>
		/// <param name="PaletteData">カラーパレット情報格納オブジェクト</param>
		/// <returns>結果</returns>
		public override int GetPaletteData(out YUVPalette PaletteData)
		{
			PixelData pixelData;
			// The pixel data is fetched only to force decoding; it is discarded and the palette is
			// assigned again from m_Palette.
			int result = this.GetImageData(out pixelData, out PaletteData);
			if( result != (int)TiffAssetStatus.Normal )
			{
				return result;
			}
			PaletteData = m_Palette;
			return (int)TiffAssetStatus.Normal;
		}

		/// <summary>
		/// サムネイル取得
		/// </summary>
		/// <param name="yuvPalette">カラーパレット情報格納オブジェクト</param>
		/// <returns>Bitmapオブジェクト</returns>
		protected override Bitmap InternalCreateThumbnail(YUVPalette yuvPalette)
		{
			// A non-empty palette routes through GetBitmap so the thumbnail is rendered with that
			// palette; an empty one loads the file directly through GDI+ with its own colours.
			if( !yuvPalette.Equals( YUVPalette.Empty ) )
			{
				Bitmap bitmap;
				this.GetBitmap( out bitmap, yuvPalette );
				return bitmap;
			}
			
			Bitmap retBitmap = new Bitmap( this.m_filePath );
			return retBitmap;
		}
		/// <summary>
		/// Bitmapオブジェクト取得
		/// </summary>
		/// <param name="BitmapObj">Bitmapオブジェクト格納オブジェクト</param>
		/// <returns>取得結果</returns>
		public override int GetBitmap(out Bitmap BitmapObj)
		{
			// Loads the file straight through GDI+, bypassing the TIFF parser and the cached
			// pixels; the new Bitmap belongs to the caller.
			BitmapObj = new Bitmap( this.m_filePath );
			return (int)TiffAssetStatus.Normal;
		}
		/// <summary>
		/// サムネイル描画
		/// </summary>
		/// <param name="BitmapObj">Bitmapオブジェクト格納オブジェクト</param>
		/// <param name="PaletteData">カラーパレット情報</param>
		/// <returns>結果</returns>
		public override int GetBitmap(out Bitmap BitmapObj, YUVPalette PaletteData)
		{
			PixelData PixelData;
			// Ensures m_PixelData holds decoded pixels before conversion.
			int result = this.GetImageData(out PixelData );
			if( result != (int)TiffAssetStatus.Normal )
			{
				BitmapObj = null;
				return result;
			}

			// Converts the cached pixels with the given palette; success is judged by m_Status
			// afterwards, and the result is taken from m_Bitmap, so the caller receives the
			// instance the asset holds.
			ConvBitmap ConvBitmap = new ConvBitmap(m_PixelData, PaletteData, this );
			if( this.m_Status != (int)TiffAssetStatus.Normal )
			{
				BitmapObj = null;
				return (int) m_Status;
			}

			BitmapObj = m_Bitmap;
			return (int) TiffAssetStatus.Normal;
		}

		/// <summary>
		/// サムネイル描画
		/// </summary>
		/// <param name="BitmapObj">Bitmapオブジェクト格納オブジェクト</param>
		/// <param name="PaletteData">カラーパレット情報</param>
		/// <param name="width">サムネイルの幅</param>
		/// <param name="height">サムネイルの高さ</param>
		/// <returns>結果</returns>
		public override int GetBitmap(out Bitmap BitmapObj, YUVPalette PaletteData, UInt16 width, UInt16 height)
		{
			PixelData PixelData;
			int result = this.GetImageData(out PixelData );
			if( result != (int)TiffAssetStatus.Normal )
			{
				BitmapObj = null;
				return result;
			}

			// Same flow as the palette-only overload, with the output sized to the given width and
			// height.
			ConvBitmap ConvBitmap = new ConvBitmap(m_PixelData, PaletteData, this, width, height );
			if( this.m_Status != (int)TiffAssetStatus.Normal )
			{
				BitmapObj = null;
				return (int) m_Status;
			}

			BitmapObj = m_Bitmap;
			return (int)TiffAssetStatus.Normal;
		}

		/// <summary>
		/// プロパティ情報更新
		/// </summary>
		/// <param name="tiffReader">TIFFリーダー</param>
		/// <returns>true/false</returns>
		protected virtual bool UpdateParameter( TiffReader tiffReader )
		{
			// ImageCount counts every directory walked, so a multi-page TIFF is refused here with
			// NotSupport.
			if( tiffReader.ImageCount != 1 )
			{
				m_Status = (int)TiffAssetStatus.NotSupport;
				return false;
			}
			this.m_Width         = tiffReader.ImageWidth;
			this.m_Height        = tiffReader.ImageLength;
			// BitsPerSample is the sum over all samples, e.g. 24 for three 8-bit samples, so it
			// serves as bits per pixel.
			this.m_BitPerPixel   = tiffReader.BitsPerSample;

			// Compression code 1 is the TIFF code for no compression and 5 for LZW; any other code
			// maps to TIFF_OTHER.
			switch( tiffReader.Compression )
			{
				case 1:
					this.m_Compression = WarningWidget.WarningPictureDecodeMethod.TIFF_Uncompressed;
					break;
				case 5:
					this.m_Compression = WarningWidget.WarningPictureDecodeMethod.TIFF_LZW;
					break;
				default:
					this.m_Compression = WarningWidget.WarningPictureDecodeMethod.TIFF_OTHER;
					break;
			}
			this.m_PhotometricInterpretation = tiffReader.PhotometricInterpretation;

			return true;
		}

		//プロパティ
		//Internalデータ取得用プロパティ
		public UInt16 PhotometricInterpretation { get{ return this.m_PhotometricInterpretation; } }


		//-------------------
		//  Tiffリーダー
		//-------------------
		[Serializable]
		public class TiffReader
		{
			//定数フィールド
			protected const string CONST_ENDIAN_INTEL           = "II";
			protected const string CONST_ENDIAN_MOTOROLA        = "MM";
			
			/// <summary>
			/// The header's version field must equal 42 or the file is rejected as NotSupport.
			/// </summary>
			protected const UInt16 CONST_TIFF_VERSION           = 42;
			/// <summary>
			/// Tag numbers looked up in the first directory; these eight are the only tags the
			/// reader extracts.
			/// </summary>
			protected const UInt16 CONST_TAG_NEW_SUB_FILE_TYPE  = 254;
			protected const UInt16 CONST_TAG_SUB_FILE_TYPE      = 255;
			protected const UInt16 CONST_TAG_IMAGE_WIDTH        = 256;
			protected const UInt16 CONST_TAG_IMAGE_LENGTH       = 257;
			protected const UInt16 CONST_TAG_PITS_PER_SAMPLE    = 258;
			protected const UInt16 CONST_TAG_COMPRESSION        = 259;
			protected const UInt16 CONST_TAG_PHOTOMETRIC_INTERPRETATION  = 262;
			protected const UInt16 CONST_TAG_SAMPLES_PER_PIXEL  = 277;

            /// <summary>
            /// A directory is a 2-byte entry count, 12 bytes per entry, then a 4-byte offset to the
            /// next directory: 2 + 12n + 4 bytes in all.
            /// </summary>
            protected const UInt16 CONST_VALUESIZE_NUM_DIR_ENTRIES  = 2;
            protected const UInt16 CONST_VALUESIZE_NEXT_IDF_OFFSET  = 4;

			//ヘッダインデックス（位置, バイト長）
			private static int[,] TiffHeaderIndex = new int[,]
			{
				{ 0, 2 },
				{ 2, 2 },
				{ 4, 4 }
			};
			//ディレクトリインデックス（位置, バイト長）
			private static int[,] TiffDirectoryIndex = new int[,]
			{
				{ 0, 2 },
				{ 2, 2 },
				{ 4, 4 },
				{ 8, 4 }
			};

			//パラメータ列挙型
			protected enum EnumParameterType
			{
				/// <summary>
				/// Values match the type codes stored in an entry's type field; width and length
				/// accept the 16- and 32-bit integer types, while bits, compression, photometric
				/// and samples accept only Short or SShort.
				/// </summary>
				EnumByte      = 1,
				EnumAscii     = 2,
				EnumShort     = 3,
				EnumLong      = 4,
				EnumRational  = 5,
				EnumSByte     = 6,
				EnumUnDefined = 7,
				EnumSShort    = 8,
				EnumSLong     = 9,
				EnumSRational = 10,
				EnumFloat     = 11,
				EnumDouble    = 12
			}

			//バイト長
			private static int[] ParameterTypeLength = new int[] {1,1,2,4,8,1,1,2,4,8,4,8};

			//Value値用クラス
			[Serializable]
			public struct TiffDirectory
			{
				public UInt16 Tag;
				public UInt16 Type;
				public UInt32 Length;
				/// <summary>
				/// Always the entry's raw 4 value bytes: the value itself when it fits, otherwise a
				/// file offset, decided by Type and Length when the tag is read.
				/// </summary>
				public byte[] Value;
			}

			//構成要素列挙型
			protected enum EnumTiffHeaderIndex
			{
				/// <summary>
				/// Row numbers into TiffHeaderIndex: byte order at 0 (2 bytes), version at 2 (2
				/// bytes), first directory offset at 4 (4 bytes), so the header spans 4 + 4 = 8
				/// bytes.
				/// </summary>
				EnumHeader  = 0,
				EnumVersion = 1,
				EnumOffset  = 2
			}

			//Value値に格納するサイズのEnum
			protected enum EnumValueType
			{
				EnumShort = 0,
				EnumLong  = 1
			}

			//構成要素列挙型
			protected enum EnumTiffDirectoryIndex
			{
				/// <summary>
				/// Row numbers into TiffDirectoryIndex, whose rows lay out each entry: tag at 0,
				/// type at 2, count at 4, value at 8; the last row's position plus length, 8 + 4 =
				/// 12, is the entry size used throughout.
				/// </summary>
				EnumTag    = 0,
				EnumType   = 1,
				EnumLength = 2,
				EnumValue  = 3
			}

			//フィールド
			protected string m_FilePath;
			/// <summary>
			/// Upper bound for every offset and size check during parsing.
			/// </summary>
			protected Int64  m_FileSize;
			/// <summary>
			/// Number of directories held in m_TiffDirectory once ReadIfd finishes.
			/// </summary>
			protected UInt16 m_ImageCount;
			protected UInt16 m_CurrentImageNo;
			protected UInt16 m_ImageType;

			protected UInt32 m_ImageWidth;
			protected UInt32 m_ImageLength;
			protected UInt16 m_BitsPerSample;
			protected UInt16 m_Compression;
			protected UInt16 m_PhotometricInterpretation;
			protected UInt16 m_SamplesPerPixel;

			protected int    m_Status;

			//TIFF IFDディレクトリ
			protected TiffDirectory[][]  m_TiffDirectory;
			/// <summary>
			/// Holds only the first directory offset read from the header.
			/// </summary>
			protected UInt32[] m_DirectoryOffset;
			/// <summary>
			/// Entry count per directory, indexed like m_TiffDirectory.
			/// </summary>
			protected UInt16[] m_TagCount;

			//読み込み位置
			protected Int64 m_seekValue;

			//参照
			protected TiffAsset m_tiffAssetObj;

			//  構築
			public TiffReader( TiffAsset tiffAssetObj )
			{
				// Builds a reader without parsing, so its status stays NotRead.
				m_FilePath = null;
				m_CurrentImageNo = 1;
				m_ImageCount = 0;

				m_Status = (int)TiffAssetStatus.NotRead;

				m_seekValue = 0;
				m_tiffAssetObj = tiffAssetObj;
			}
			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="FilePath">ファイルパス</param>
			public TiffReader( string FilePath , TiffAsset tiffAssetObj )
			{
				m_FilePath = null;
				m_CurrentImageNo = 1;
				m_ImageCount = 0;

				// Status starts as Normal; after parsing it stays Normal unless some step replaces
				// it.
				m_Status = (int)TiffAssetStatus.Normal;

				m_seekValue = 0;
				m_tiffAssetObj = tiffAssetObj;
				// Image number 0 walks every directory in the chain, so ImageCount reflects the
				// page count.
				ReadFile( FilePath , 0 );
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="FilePath">ファイルパス</param>
			/// <param name="ImageNo">画像番号</param>
			public TiffReader( string FilePath ,int ImageNo , TiffAsset tiffAssetObj )
			{
				m_FilePath = null;
				m_CurrentImageNo = 1;
				m_ImageCount = 0;

				m_Status = (int)TiffAssetStatus.Normal;

				m_seekValue = 0;
				m_tiffAssetObj = tiffAssetObj;
				// A non-zero image number seeks straight to that directory and reads only it.
				ReadFile ( FilePath , ImageNo );
			}

			/// <summary>
			/// ファイル情報取得
			/// </summary>
			/// <param name="FilePath">ファイルパス</param>
			/// <param name="ImageNo">画像番号</param>
			/// <returns>取得結果</returns>
			protected bool ReadFile( string FilePath , int ImageNo )
			{
				FileStream fs = null;
				try
				{
					// File length is recorded first because every later range check compares
					// against it.
					fs = new FileStream( FilePath, System.IO.FileMode.Open, FileAccess.Read ); 
					m_FileSize = fs.Length;
					
					using( BinaryReader br = new BinaryReader( fs ) )
					{

						// Order matters: the header sets the byte order and the first directory
						// offset that ReadIfd starts from.
						if( !ReadHeader( br ) )
						{
							return false;
						}

						if( !ReadIfd( br ,m_DirectoryOffset[0] , ImageNo ) )
						{
							return false;
						}

						// Tags always come from the first directory collected, index 0, whichever
						// image number was requested.
						if( !UpdateData( br , 0 ) )
						{
							return false;
						}
					}
				}
				catch
				{
					// Any exception escaping the steps above, including a missing file, ends
					// parsing with ReadError.
					m_Status = (int)TiffAssetStatus.ReadError;
					return false;
				}
				finally
				{
					if( fs != null )
					{
						// Closes the stream even when the BinaryReader was never created; closing
						// it again after the reader's disposal has no further effect.
						fs.Close();
					}
				}
				return true;
			}

			/// <summary>
			/// Tiffヘッダー読取
			/// </summary>
			/// <param name="br">BinaryReader</param>
			/// <returns>取得結果</returns>
			protected bool ReadHeader ( BinaryReader br )
			{
				//<Headerの解析>
				int headerLength      = TiffHeaderIndex[(int)EnumTiffHeaderIndex.EnumOffset , 0] +
					TiffHeaderIndex[(int)EnumTiffHeaderIndex.EnumOffset , 1];
				byte[] headerBytes      = new Byte[headerLength];
					
				try
				{
					// ReadBytes returns a shorter array at end of file instead of throwing, so
					// this catch covers stream errors only; a short file yields a short array.
					headerBytes = br.ReadBytes( headerLength );
					// Records that the read position now sits just past the 8-byte header.
					m_seekValue = headerLength;
				}
				catch
				{
					m_Status = (int)TiffAssetStatus.HeaderReadError;
					return false;
				}
						
				//エンディアン判定
				string strEndian =System.Text.Encoding.ASCII.GetString( headerBytes , TiffHeaderIndex[(int)EnumTiffDirectoryIndex.EnumTag,0] ,
					TiffHeaderIndex[(int)EnumTiffDirectoryIndex.EnumTag,1] );
				// IsInterned returns null for a string not in the intern pool, which falls to
				// default; the string switch compares values, so II and MM still match.
				switch ( string.IsInterned( strEndian ) )
				{
					case CONST_ENDIAN_INTEL:
						// Byte order is stored on the asset before the first GetValue call below.
						m_tiffAssetObj.m_isBigEndian = false;
						break;
					case CONST_ENDIAN_MOTOROLA:
						m_tiffAssetObj.m_isBigEndian = true;
						break;
					default:
						m_Status = (int)TiffAssetStatus.NotSupport;
						return false;
				}

				//バージョン判定
				UInt16 myVersion = 0;
				if( !m_tiffAssetObj.GetValue( headerBytes  , TiffHeaderIndex[(int)EnumTiffHeaderIndex.EnumVersion,0] , ref myVersion ) )
				{
					return false;
				}
				if( myVersion != CONST_TIFF_VERSION )
				{
					m_Status = (int)TiffAssetStatus.NotSupport;
					return false;
				}
				
				//Offset取得
				UInt32 firstOffset = 0;
				if( !m_tiffAssetObj.GetValue( headerBytes , TiffHeaderIndex[(int)EnumTiffHeaderIndex.EnumOffset,0] , ref firstOffset ) )
				{
					return false;
				}
						
				// Only the first directory offset is kept; later directories are reached through
				// each directory's next pointer.
				m_DirectoryOffset = new UInt32[1];
				m_DirectoryOffset[0] = firstOffset;

				return true;
			}

			/// <summary>
			/// ディレクトリ情報読込
			/// </summary>
			/// <param name="br">BinaryReader</param>
			/// <param name="offset">ディレクトリ情報へのオフセット値</param>
			/// <param name="ImageNo">画像番号</param>
			/// <returns>読み込み結果</returns>
			protected bool ReadIfd( BinaryReader br , UInt32 offset , int ImageNo )
			{
				//TAGセット数
				Int32 t_index = 0;

				//次IDFへのオフセット取得位置
				UInt32 TagOffset = offset;

				//ディレクトリ情報取得
				UInt32 numOfDirEnt = 0; //タグ数

				//画像番号から移動オフセットを計算

				if( ImageNo!=0 )
				{
					// For a specific image number, TagOffset is moved to that image's directory
					// and the loop below runs once.
					if( !GetOffsetImage( br , offset , ImageNo , ref TagOffset ) )
					{
						return false;
					}
				}
				
				//指定画像のディレクトリを取得
				do
				{
					//タグ数
					if( !m_tiffAssetObj.ReadValue( br , TagOffset , CONST_VALUESIZE_NUM_DIR_ENTRIES , ref numOfDirEnt ) )
					{
						return false;
					}
                    
					// A directory with no entries stops parsing.
					if( numOfDirEnt == 0 )
					{
						return false;
					}

					//ディレクトリがファイル内に収まるか確認
					if( (UInt64)TagOffset + CONST_VALUESIZE_NUM_DIR_ENTRIES +
						(UInt64)(TiffDirectoryIndex[(int)EnumTiffDirectoryIndex.EnumValue , 0] +
						TiffDirectoryIndex[(int)EnumTiffDirectoryIndex.EnumValue , 1]) * numOfDirEnt +
						CONST_VALUESIZE_NEXT_IDF_OFFSET > (UInt64)m_FileSize )
					{
						// The full span 2 + 12n + 4 from TagOffset must end within the file; e.g.
						// 10 entries at offset 8 need a file of at least 134 bytes. The sum is
						// widened to UInt64 so a large offset cannot wrap.
						m_Status = (int)TiffAssetStatus.NotSupport;
						return false;
					}
                    
                    //配列要素追加
                    if ( t_index > 0 )
                    {
                        //TAG数配列
                        System.UInt16[] TempTagCount = new System.UInt16[t_index+1];
                        // Both arrays grow by one slot per directory, copying the entries already
                        // read.
                        System.Array.Copy(m_TagCount,TempTagCount,m_TagCount.Length);
                        m_TagCount = TempTagCount;

                        //配列追加
                        TiffAsset.TiffReader.TiffDirectory[][] NewTiff = new TiffAsset.TiffReader.TiffDirectory[t_index+1][];
                        System.Array.Copy(m_TiffDirectory,NewTiff,m_TiffDirectory.Length);
                        m_TiffDirectory = NewTiff;
                    }
                    else
                    {
                        //TAG数格納
                        m_TagCount = new UInt16[t_index+1];
                        // The entry count is recorded here for the first directory.
                        m_TagCount[t_index] = (UInt16)numOfDirEnt;

                        //配列初期割当
                        m_TiffDirectory = new TiffAsset.TiffReader.TiffDirectory[t_index+1][];
                    }

					//ディレクトリ情報確保
					m_TiffDirectory[t_index] = new TiffDirectory[numOfDirEnt];
					
					// Bytes for n entries of 12 bytes each; the file-size check above has already
					// bounded n.
					int IfdSize = (TiffDirectoryIndex[(int)EnumTiffDirectoryIndex.EnumValue , 0] +
						TiffDirectoryIndex[(int)EnumTiffDirectoryIndex.EnumValue , 1]) * 
						(int)numOfDirEnt;
					byte[] DirectoryValue;
					try
					{
						DirectoryValue = new byte[IfdSize];
					}
					catch
					{
						// An allocation failure is reported as BufferNoAlloc instead of reaching
						// ReadFile's catch as ReadError.
						m_Status = (int)TiffAssetStatus.BufferNoAlloc;
						return false;
					}

					if( !m_tiffAssetObj.ReadFileRowData( br , 0 , IfdSize , ref DirectoryValue ) )
					{
						return false;
					}
					int nIndex = 0;
                    UInt16 t_Tag = 0;
                    UInt16 t_Type = 0;
                    UInt32 t_Length = 0;
					// Each entry is decoded from its slice of the buffer: nIndex advances 2, 2, 4
					// and 4 bytes, ending 12 bytes further per entry.
					for( int cnDir = 0 ; cnDir < numOfDirEnt ; cnDir++ )
					{
						//TAG情報数
						if( !m_tiffAssetObj.GetValue( DirectoryValue , nIndex , ref t_Tag ) )
						{
							return false;
						}
						m_TiffDirectory[t_index][cnDir].Tag = t_Tag;
						nIndex += TiffDirectoryIndex[(int)EnumTiffDirectoryIndex.EnumTag,1];

						//TAG型情報
						if( !m_tiffAssetObj.GetValue( DirectoryValue , nIndex , ref t_Type ) )
						{
							return false;
						}
						m_TiffDirectory[t_index][cnDir].Type = t_Type;
						nIndex += TiffDirectoryIndex[(int)EnumTiffDirectoryIndex.EnumType,1];

						//データ数
						if( !m_tiffAssetObj.GetValue( DirectoryValue , nIndex , ref t_Length ) )
						{
							return false;
						}
						m_TiffDirectory[t_index][cnDir].Length = t_Length;
						nIndex += TiffDirectoryIndex[(int)EnumTiffDirectoryIndex.EnumLength,1];

						// The value field is kept as raw bytes; the Update methods interpret it
						// later by tag.
						m_TiffDirectory[t_index][cnDir].Value = new Byte[4];

						System.Array.Copy( DirectoryValue , nIndex , 
							m_TiffDirectory[t_index][cnDir].Value , 0 , 4 );

						nIndex += TiffDirectoryIndex[(int)EnumTiffDirectoryIndex.EnumValue,1];
					}

					//次IDFへのオフセット
					if( !m_tiffAssetObj.ReadValue( br , 0 , CONST_VALUESIZE_NEXT_IDF_OFFSET , ref TagOffset ) )
					{
						return false;
					}

					//オフセット == 0:最終ページ
					if( TagOffset == 0 )
					{
						// A next pointer of 0 marks the last directory in the chain.
						break;
					}

					//ファイルサイズに収まるディレクトリ数を超える場合は不正
					if( (Int64)(t_index + 2) * (CONST_VALUESIZE_NUM_DIR_ENTRIES +
						TiffDirectoryIndex[(int)EnumTiffDirectoryIndex.EnumValue , 0] +
						TiffDirectoryIndex[(int)EnumTiffDirectoryIndex.EnumValue , 1] +
						CONST_VALUESIZE_NEXT_IDF_OFFSET) > m_FileSize )
					{
						// Caps the directory count by file size at 18 bytes per directory (2 + one
						// 12-byte entry + 4), which also ends a walk whose pointers loop back.
						// E.g. for a 100-byte file, after the fifth directory (t_index 4) 6 × 18 =
						// 108 > 100, so a sixth is refused.
						m_Status = (int)TiffAssetStatus.NotSupport;
						return false;
					}

					// The loop repeats only when every directory is being collected (image number
					// 0).
					t_index++;
				} while( ImageNo == 0 );
			
				//ページ数取得
				m_ImageCount = (UInt16)m_TiffDirectory.Length;
					
				// ImageCount was just set to the directories collected: the chain length for image
				// 0, otherwise 1.
				return true;
			}

			/// <summary>
			/// 画像位置までオフセット値計算
			/// </summary>
			/// <param name="br">BinaryReader</param>
			/// <param name="FirstOffset">先頭の<c>offset</c>値</param>
			/// <param name="ImageNo">取得画像番号</param>
			/// <param name="TagetOffset">返却用<c>offset</c></param>
			/// <returns>取得結果</returns>
			protected bool GetOffsetImage( BinaryReader br , UInt32 FirstOffset ,int ImageNo ,ref UInt32 TagetOffset )
			{
				//画像番号チェック
				if( ImageNo <= 0 )
				{
					// Non-positive image numbers are rejected; 1 is the first directory.
					m_Status = (int)TiffAssetStatus.HeaderReadError;
					return false;
				}

				//first<offset
				if( ImageNo == 1 )
				{
					TagetOffset = FirstOffset;
					return true;
				}

				UInt32 nextOffset = FirstOffset;
				UInt32 NumOfDirEnt = 0;
				// Follows ImageNo − 1 next pointers; each pointer sits after the count and the
				// entries, e.g. a directory at 8 with 10 entries has its pointer at 8 + 120 + 2 =
				// 130.
				for( int cnIndex = 1 ; cnIndex < ImageNo ; cnIndex++ )
				{
					//タグ情報数読込
					if( !m_tiffAssetObj.ReadValue( br , nextOffset , CONST_VALUESIZE_NUM_DIR_ENTRIES , ref NumOfDirEnt ) )
					{
						return false;
					}

					if( NumOfDirEnt == 0 )
					{
						// A zero-entry directory within the chain stops the walk.
						m_Status = (int)TiffAssetStatus.NotSupport;
						return false;
					}

					//次IDFへのoffset = Dir情報 + IDFセッション数 + nextoffset
					UInt32 pointerPos = nextOffset + (UInt32)((TiffDirectoryIndex[(int)EnumTiffDirectoryIndex.EnumValue,0] +
						TiffDirectoryIndex[(int)EnumTiffDirectoryIndex.EnumValue,1]) * NumOfDirEnt) +
						CONST_VALUESIZE_NUM_DIR_ENTRIES ;
					if( !m_tiffAssetObj.ReadValue( br , pointerPos , CONST_VALUESIZE_NEXT_IDF_OFFSET , ref nextOffset ) )
					{
						return false;
					}
					if( nextOffset == 0 )
					{
						// A zero pointer before the requested image means the file holds fewer
						// pages.
						m_Status = (int)TiffAssetStatus.NotSupport;
						return false;
					}
				}

				TagetOffset = nextOffset;

				return true;
			}

			/// <summary>
			/// 取得したIFD情報からパラメータ情報を取得
			/// </summary>
			/// <param name="ImageNo">指定画像番号</param>
			/// <param name="TagNo">タグ番号</param>
			/// <param name="Paramer">画像情報</param>
			protected bool GetTagParam( int ImageNo , ushort TagNo , ref TiffDirectory Paramer  )
			{
				//IFD情報総量取得
				for( int cnIfd = 0 ; cnIfd < m_TiffDirectory[ImageNo].Length ; cnIfd++ )
				{
					// Linear scan in which the first matching entry wins when tags repeat; a
					// missing tag leaves m_Status untouched, so the caller decides whether that is
					// an error.
					if( m_TiffDirectory[ImageNo][cnIfd].Tag == TagNo )
					{
						Paramer = m_TiffDirectory[ImageNo][cnIfd];
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// IFD情報からImageInfo構造体を更新
			/// </summary>
			/// <param name="br">BinaryReader</param>
			/// <param name="ImageNo">画像番号</param>
			/// <returns>格納結果</returns>
			protected virtual bool UpdateData( BinaryReader br , int ImageNo  )
			{

				//画像種別の格納
				if( !this.UpdateImageType( ImageNo ) )
				{
					// Each failing step that did not set its own status is reported as NotSupport,
					// so a missing mandatory tag never leaves the status Normal.
					if( m_Status == (int)TiffAssetStatus.Normal )
					{
						m_Status = (int)TiffAssetStatus.NotSupport;
					}
					return false;
				}

				//画像幅格納
				if( !this.UpdateImageWidth( ImageNo ) )
				{
					if( m_Status == (int)TiffAssetStatus.Normal )
					{
						m_Status = (int)TiffAssetStatus.NotSupport;
					}
					return false;
				}

				//画像長格納
				if( !this.UpdateImageLength( ImageNo ) )
				{
					if( m_Status == (int)TiffAssetStatus.Normal )
					{
						m_Status = (int)TiffAssetStatus.NotSupport;
					}
					return false;
				}

				//BitPerSample格納
				if( !this.UpdateBitsPerSample( br, ImageNo ) )
				{
					if( m_Status == (int)TiffAssetStatus.Normal )
					{
						m_Status = (int)TiffAssetStatus.NotSupport;
					}
					return false;
				}

				//圧縮方式格納
				if( !this.UpdateCompression( ImageNo ) )
				{
					if( m_Status == (int)TiffAssetStatus.Normal )
					{
						m_Status = (int)TiffAssetStatus.NotSupport;
					}
					return false;
				}

				//色情報格納
				if( !this.UpdatePhotometricInterpretation( ImageNo ) )
				{
					if( m_Status == (int)TiffAssetStatus.Normal )
					{
						m_Status = (int)TiffAssetStatus.NotSupport;
					}
					return false;
				}

				//1ピクセル1サンプルピクセル格納
				if( !this.UpdateSamplesPerPixel( ImageNo ) )
				{
					//特殊な場合処理
					if( m_Status == (int)TiffAssetStatus.Normal )
					{
						// SamplesPerPixel is optional: a missing tag keeps the status Normal and
						// stores 0, while a wrong count or type has already set NotSupport and
						// aborts.
						m_SamplesPerPixel = 0;
					}
					else
					{
						return false;
					}
				}

				return true;
			}

			/// <summary>
			/// 画像種別を格納
			/// </summary>
			/// <param name="ImageNo">画像番号</param>
			/// <returns>格納結果</returns>
			protected bool UpdateImageType( int ImageNo )
			{
				TiffDirectory Paramer = new TiffDirectory();
				// NewSubfileType is preferred and SubfileType is the fallback; one of the two is
				// required.
				bool Find = GetTagParam( ImageNo , CONST_TAG_NEW_SUB_FILE_TYPE , ref Paramer );	
				if( Find == false )
				{
					Find = GetTagParam( ImageNo , CONST_TAG_SUB_FILE_TYPE , ref Paramer );	
				}
				if( Find == false )
				{
					m_Status = (int)TiffAssetStatus.NotSupport;
					return false;
				}

				if( Paramer.Length != 1 )
				{
					m_Status = (int)TiffAssetStatus.NotSupport;
					return false;
				}
				
				// 32-bit types are read as four bytes and truncated to 16 bits; any other type is
				// read as a 16-bit value from the start of the field.
				if( Paramer.Type == (int)EnumParameterType.EnumLong || Paramer.Type == (int)EnumParameterType.EnumSLong )
				{
					UInt32 t_ImageType = 0;
					if( !m_tiffAssetObj.GetValue( Paramer.Value , (int)EnumValueType.EnumShort , ref t_ImageType ) )
					{
						m_Status = (int)TiffAssetStatus.NotSupport;
						return false;
					}
					m_ImageType     = (UInt16)t_ImageType;
				}
				else
				{
					if( !m_tiffAssetObj.GetValue( Paramer.Value , 0 , ref m_ImageType ) )
					{
						m_Status = (int)TiffAssetStatus.NotSupport;
						return false;
					}
				}
				return true;
			}
			/// <summary>
			/// 画像幅を格納
			/// </summary>
			/// <param name="ImageNo">画像番号</param>
			/// <returns>格納結果</returns>
			protected bool UpdateImageWidth( int ImageNo )
			{
				TiffDirectory Paramer = new TiffDirectory();
				// A missing width tag returns false without setting a status; UpdateData then
				// records NotSupport.
				if( !GetTagParam( ImageNo , CONST_TAG_IMAGE_WIDTH , ref Paramer ) )
				{
					return false;
				}

				if( Paramer.Length != 1 )
				{
					m_Status = (int)TiffAssetStatus.NotSupport;
					return false;
				}
				
				// Only 16- and 32-bit integer types are accepted for the width.
				if( Paramer.Type != (int)EnumParameterType.EnumShort && Paramer.Type != (int)EnumParameterType.EnumSShort &&
					Paramer.Type != (int)EnumParameterType.EnumLong  && Paramer.Type != (int)EnumParameterType.EnumSLong )
				{
					m_Status = (int)TiffAssetStatus.NotSupport;
					return false;
				}
				
				if( Paramer.Type == (int)EnumParameterType.EnumShort || Paramer.Type == (int)EnumParameterType.EnumShort )
				{
					ushort WidthValue = 0;
					if( !m_tiffAssetObj.GetValue( Paramer.Value , 0 , ref WidthValue ) )
					{
						m_Status = (int)TiffAssetStatus.NotSupport;
						return false;
					}
					// The 16-bit width is widened into the 32-bit field.
					m_ImageWidth = WidthValue;
				}
				else
				{
					// A 32-bit width is read directly from the four value bytes.
					if( !m_tiffAssetObj.GetValue( Paramer.Value , 0 , ref m_ImageWidth ) )
					{
						m_Status = (int)TiffAssetStatus.NotSupport;
						return false;
					}
				}
				return true;
			}

			/// <summary>
			/// 画像長を格納
			/// </summary>
			/// <param name="ImageNo">画像番号</param>
			/// <returns>格納結果</returns>
			protected bool UpdateImageLength( int ImageNo )
			{
				TiffDirectory Paramer = new TiffDirectory();
				// A missing length tag returns false without a status; UpdateData turns that into
				// NotSupport.
				if( !GetTagParam( ImageNo , CONST_TAG_IMAGE_LENGTH , ref Paramer ) )
				{
					return false;
				}

				if( Paramer.Length != 1 )
				{
					m_Status = (int)TiffAssetStatus.NotSupport;
					return false;
				}
				
				if( Paramer.Type != (int)EnumParameterType.EnumShort && Paramer.Type != (int)EnumParameterType.EnumSShort &&
					Paramer.Type != (int)EnumParameterType.EnumLong  && Paramer.Type != (int)EnumParameterType.EnumSLong )
				{
					m_Status = (int)TiffAssetStatus.NotSupport;
					return false;
				}
				
				if( Paramer.Type == (int)EnumParameterType.EnumShort || Paramer.Type == (int)EnumParameterType.EnumShort )
				{
					ushort t_ImageLength = 0;
					if( !m_tiffAssetObj.GetValue( Paramer.Value , 0 , ref t_ImageLength ) )
					{
						m_Status = (int)TiffAssetStatus.NotSupport;
						return false;
					}
					// The 16-bit length is widened into the 32-bit field.
					m_ImageLength = t_ImageLength;
				}
				else
				{
					if( !m_tiffAssetObj.GetValue( Paramer.Value , 0 , ref m_ImageLength ) )
					{
						m_Status = (int)TiffAssetStatus.NotSupport;
						return false;
					}
				}
				return true;
			}

			/// <summary>
			/// BitsPerSample情報を格納
			/// </summary>
			/// <param name="br">BinaryReader</param>
			/// <param name="ImageNo">画像番号</param>
			/// <returns>格納結果</returns>
			protected bool UpdateBitsPerSample( BinaryReader br , int ImageNo )
			{
				TiffDirectory Paramer = new TiffDirectory();
				if( !GetTagParam( ImageNo , CONST_TAG_PITS_PER_SAMPLE , ref Paramer ) )
				{
					return false;
				}

				// Only 16-bit types are accepted, so each sample occupies 2 bytes.
				if( Paramer.Type != (int)EnumParameterType.EnumShort && Paramer.Type != (int)EnumParameterType.EnumSShort )
				{
					m_Status = (int)TiffAssetStatus.NotSupport;
					return false;
				}
				
				if( Paramer.Length <= 0 )
				{
					m_Status = (int)TiffAssetStatus.NotSupport;
					return false;
				}
				
				// Up to two 16-bit values fit inside the 4-byte value field and are read in place;
				// their sum is the pixel depth, e.g. one 8-bit sample gives 8.
				if( Paramer.Length <= 2 )
				{
					m_BitsPerSample     = 0;
					ushort each_bits   = 0;

					for( int cnIndex = 0 ; cnIndex < Paramer.Length ; cnIndex++ )
					{
						if( !m_tiffAssetObj.GetValue( 
							Paramer.Value , cnIndex * 2, ref each_bits ) )
						{
							m_Status = (int)TiffAssetStatus.NotSupport;
							return false;
						}
						m_BitsPerSample += each_bits;
					}
				}
				else
				{
					// With three or more samples the value field holds a file offset to the array
					// instead.
					UInt32 BitAddress = 0;
					if( !m_tiffAssetObj.GetValue( Paramer.Value , 0 , ref BitAddress ) )
					{
						return false;
					}
					// Both the array length and its end must lie within the file, computed in
					// UInt64 so neither can wrap.
					if( (UInt64)Paramer.Length * 2 > (UInt64)m_FileSize ||
						(UInt64)BitAddress + (UInt64)Paramer.Length * 2 > (UInt64)m_FileSize )
					{
						m_Status = (int)TiffAssetStatus.NotSupport;
						return false;
					}
					int valueLenth = (int)Paramer.Length * 2;
					byte[] bitInfo = new byte[valueLenth];

					if( !m_tiffAssetObj.ReadFileRowData( br , BitAddress , valueLenth , ref bitInfo ) )
					{
						return false;
					}
					m_BitsPerSample     = 0;
					UInt16 each_bits    = 0;

					// E.g. three 8-bit samples: 6 bytes are read at the offset and summed to 24.
					for( int cnIndex = 0 ; cnIndex < Paramer.Length ; cnIndex++ )
					{
						if( !m_tiffAssetObj.GetValue( 
							bitInfo , cnIndex * 2, ref each_bits ) )
						{
							return false;
						}
						m_BitsPerSample += each_bits;
					}
				}
				return true;
			}

			/// <summary>
			/// 画像圧縮方式格納
			/// </summary>
			/// <param name="ImageNo">画像番号</param>
			/// <returns>格納結果</returns>
			protected bool UpdateCompression( int ImageNo )
			{
				TiffDirectory Paramer = new TiffDirectory();
				if( !GetTagParam( ImageNo , CONST_TAG_COMPRESSION , ref Paramer ) )
				{
					return false;
				}

				// Exactly one Short or SShort value is required.
				if( Paramer.Length != 1 )
				{
					m_Status = (int)TiffAssetStatus.NotSupport;
					return false;
				}

				if( Paramer.Type != (int)EnumParameterType.EnumShort && Paramer.Type != (int)EnumParameterType.EnumSShort )
				{
					m_Status = (int)TiffAssetStatus.NotSupport;
					return false;
				}
				
				UInt16 t_Compression = 0;
				if( !m_tiffAssetObj.GetValue( Paramer.Value , 0 , ref t_Compression ) )
				{
					m_Status = (int)TiffAssetStatus.NotSupport;
					return false;
				}
				// The raw code is kept; the asset's UpdateParameter maps it to a decode method.
				m_Compression = t_Compression;

				return true;
			}


			/// <summary>
			/// 色情報格納
			/// </summary>
			/// <param name="ImageNo">画像番号</param>
			/// <returns>格納結果</returns>
			protected bool UpdatePhotometricInterpretation( int ImageNo )
			{
				TiffDirectory Paramer = new TiffDirectory();
				if( !GetTagParam( ImageNo , CONST_TAG_PHOTOMETRIC_INTERPRETATION , ref Paramer ) )
				{
					return false;
				}

				if( Paramer.Length != 1 )
				{
					m_Status = (int)TiffAssetStatus.NotSupport;
					return false;
				}

				if( Paramer.Type != (int)EnumParameterType.EnumShort && Paramer.Type != (int)EnumParameterType.EnumSShort )
				{
					m_Status = (int)TiffAssetStatus.NotSupport;
					return false;
				}
				
				ushort t_Pi = 0;
				if( !m_tiffAssetObj.GetValue( Paramer.Value , 0 , ref t_Pi ) )
				{
					m_Status = (int)TiffAssetStatus.NotSupport;
					return false;
				}
				// Stored raw and copied into the asset by UpdateParameter.
				m_PhotometricInterpretation = t_Pi;

				return true;
			}

		
			/// <summary>
			/// 1ピクセルあたりのサンプルピクセル数格納
			/// </summary>
			/// <param name="ImageNo">画像番号</param>
			/// <returns>格納結果</returns>
			protected bool UpdateSamplesPerPixel( int ImageNo )
			{
				TiffDirectory Paramer = new TiffDirectory();
				if( !GetTagParam( ImageNo , CONST_TAG_SAMPLES_PER_PIXEL , ref Paramer ) )
				{
					// Returns false without a status when the tag is absent, which UpdateData
					// treats as SamplesPerPixel 0.
					return false;
				}

				if( Paramer.Length != 1 )
				{
					m_Status = (int)TiffAssetStatus.NotSupport;
					return false;
				}

				if( Paramer.Type != (int)EnumParameterType.EnumShort && Paramer.Type != (int)EnumParameterType.EnumSShort )
				{
					m_Status = (int)TiffAssetStatus.NotSupport;
					return false;
				}
								
				ushort Spp = 0;
				if( !m_tiffAssetObj.GetValue( Paramer.Value , 0 , ref Spp ) )
				{
					m_Status = (int)TiffAssetStatus.NotSupport;
					return false;
				}
				m_SamplesPerPixel = Spp;
			
				return true;
			}


			//  プロパティ群
			//ファイルパス
			public string FilePath { get{ return m_FilePath; } }
			public Int64  FileSize { get{ return m_FileSize; } }
			/// <summary>
			/// 1 after a single-image read, the directory count after a full walk.
			/// </summary>
			public UInt16 ImageCount { get{ return m_ImageCount; } }
			public UInt16 CurrentImageNo { get{ return m_CurrentImageNo; } }
			public UInt16 ImageType { get{ return m_ImageType; } }
			public UInt32 ImageWidth { get{ return m_ImageWidth; } }
			public UInt32 ImageLength { get{ return m_ImageLength; } }
			/// <summary>
			/// Sum of the bits of all samples, not a per-sample value.
			/// </summary>
			public UInt16 BitsPerSample { get{ return m_BitsPerSample; } }
			public UInt16 Compression { get{ return m_Compression; } }
			public UInt16 PhotometricInterpretation { get{ return m_PhotometricInterpretation; } }
			public UInt16 SamplesPerPixel { get{ return m_SamplesPerPixel; } }
			/// <summary>
			/// A TiffAssetStatus code; after a full parse it is Normal only if no step replaced it.
			/// </summary>
			public int    Status{ get{ return m_Status; } }
		}
	}

	[Serializable]
	public class MUIWrapper
	{
		/// <summary>
		/// Null until assigned through muiVesInfo; the constructor sets it to null as well.
		/// </summary>
		private MUI.MUIVESInfo _muiVesInfo = null;
		public MUI.MUIVESInfo muiVesInfo { get { return _muiVesInfo; } set { _muiVesInfo = value; } }

		public MUIWrapper()
		{
			_muiVesInfo = null;
		}
	}
}
