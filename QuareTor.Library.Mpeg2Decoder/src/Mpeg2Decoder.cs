/*
 * Produces a thumbnail Bitmap from one MPEG-2 frame by calling a native decoder library through
 * P/Invoke. GetThumbnail opens a decoder handle and copies the caller's DecodeParam into the
 * shared m_paramEx field. It then has GetFrame fill a buffer of width*height*3 bytes.
 * ConvPixelData24To32 widens each pixel to four bytes, pads rows to a multiple of four pixels and
 * reverses the row order. The rows are then copied into a locked Format32bppRgb bitmap. Any
 * failure gives null, and once a handle is obtained, ExitDecoder runs on every path out.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;
using System.Drawing.Imaging;

namespace QuareTor.Library.Mpeg2Decoder
{
	/// <summary>
	/// Mpeg2Decoderのサムネイル作成クラス
	/// </summary>
	public class Mpeg2Decoder
	{
		#region API

		/// <summary>
		/// Returns the handle the other entry points take; GetThumbnail treats IntPtr.Zero as
		/// failure and pairs each successful call with ExitDecoder.
		/// </summary>
		[DllImport( "Mpeg2DecoderEx.dll",EntryPoint="InitDecoder",CharSet=CharSet.Auto)]
		public static extern System.IntPtr InitDecoder();

		[DllImport("Mpeg2DecoderEx.dll",EntryPoint="ExitDecoder",CharSet=CharSet.Auto)]
		public static extern int ExitDecoder(System.IntPtr hDecoder);

		[DllImport("Mpeg2DecoderEx.dll",EntryPoint="ResetDecoder",CharSet=CharSet.Auto)]
		public static extern int ResetDecoder(System.IntPtr hDecoder);

		/// <summary>
		/// Fills buffer with the frame described by paramEx; GetThumbnail sizes the buffer at three
		/// bytes per pixel and treats any nonzero return as failure.
		/// </summary>
		[DllImport("Mpeg2DecoderEx.dll",EntryPoint="GetFrame",CharSet=CharSet.Ansi)]
		public static extern int GetFrame(IntPtr hDecoder,byte[] buffer,ref DecodeParamEx paramEx);

		#endregion

		#region 構造体

		/// <summary>
		/// デコードモード
		/// </summary>
		public enum DecodeMode : int
		{
			/// <summary>
			/// GetThumbnail always requests this mode, and its buffer size and ConvPixelData24To32
			/// read three bytes per pixel.
			/// </summary>
			DECODE_MODE_RGB24_TOP2BTM=1,
			DECODE_MODE_YCBCR=2,
			DECODE_MODE_YUY2_TOP2BTM=3
		}

		/// <summary>
		/// デコードパラメータ
		/// </summary>
		public struct DecodeParam
		{
			public UInt64	pts;				//PTS値
			public Int32	width;				//horizontal_size_value
			public Int32	height;				//vertical_size_value
			public UInt64	offset;				//ファイルオフセット
			public UInt32	frame_size;			//フレームサイズ

			public UInt64	header_offset;
			public UInt32	header_size;

			public String	strEsFileName;		//ES File name
			public Int32	decode_order;		/* 0: frame, 1: even_field, 2: odd_field */
			public Int32	local_header;		/* not use */
		}

		/// <summary>
		/// デコードパラメータEx
		/// </summary>
		public struct DecodeParamEx
		{
			/// <summary>
			/// This struct is passed by ref to GetFrame with default sequential layout, so the
			/// order and types of these fields define what the native side reads.
			/// </summary>
			int			width;				//horizontal_size_value
			int			height;				//vertical_size_value
			int			mode;
			UInt64		offset;				//ファイルオフセット
			UInt32		frame_size;			//フレームサイズ

			UInt64		header_offset;
			UInt32		header_size;

			String		strEsFileName;		//ES File name
			String		strOutputFileName;	//Output File name
			public Int32	decode_order;		/* 0: frame, 1: even_field, 2: odd_field */
			public Int32	local_header;		/* not use */

			public int m_width
			{
				get{ return width; }
				set{ width=value; }
			}

			public int m_height
			{
				get{ return height; }
				set{ height=value; }
			}

			public int m_mode
			{
				get{ return mode; }
				set{ mode=value; }
			}

			public UInt64 m_offset
			{
				get{ return offset; }
				set{ offset=value; }
			}

			public UInt32 m_frame_size
			{
				get{ return frame_size; }
				set{ frame_size=value; }
			}

			public UInt64 m_header_offset
			{
				get{ return header_offset; }
				set{ header_offset=value; }
			}

			public UInt32 m_header_size
			{
				get{ return header_size; }
				set{ header_size=value; }
			}

			public string m_strEsFileName
			{
				get{ return strEsFileName; }
				set{ strEsFileName=value; }
			}

			public string m_strOutputFileName
			{
				get{ return strOutputFileName; }
				set{ strOutputFileName=value; }
			}

			public int m_decode_order
			{
				get{ return decode_order; }
				set{ decode_order=value; }
			}

			public int m_local_header
			{
				get{ return local_header; }
				set{ local_header=value; }
			}
		}

		#endregion

		 //デコードパラメータEx
		public DecodeParamEx m_paramEx;

		/// <summary>
		/// 先頭の指定した位置でのフレームサムネイルを取得する
		/// </summary>
		/// <param name="param"></param>
		/// <returns></returns>
		public Bitmap GetThumbnail( DecodeParam param )
		{
			// Sizes of zero or less are rejected before a handle is opened, so nothing needs
			// releasing on this path.
			if (param.width<=0 || param.height<=0) return null;

			IntPtr hDecoder = InitDecoder();
			if (hDecoder==System.IntPtr.Zero) return null;

			try
			{
				m_paramEx.m_height				= param.height;				//vertical_size_value
				m_paramEx.m_width				= param.width;				//horizontal_size_value
				m_paramEx.m_mode				= (int)DecodeMode.DECODE_MODE_RGB24_TOP2BTM;
				m_paramEx.m_offset				= param.offset;				//ファイルオフセット
				m_paramEx.m_frame_size			= param.frame_size;			//フレームサイズ

				m_paramEx.m_header_offset		= param.header_offset;
				m_paramEx.m_header_size			= param.header_size;

				m_paramEx.m_strEsFileName		= param.strEsFileName;		//ES File name
				m_paramEx.m_strOutputFileName	= null;						//Output File name
				m_paramEx.decode_order			= param.decode_order;		/* 0: frame, 1: even_field, 2: odd_field */
				m_paramEx.local_header			= param.local_header;		/* not use */

				//画像格納バッファ作成
				byte[] buf = new byte[ checked(param.height*param.width*3) ];

				//フレーム取得
				int ret=GetFrame( hDecoder,buf,ref m_paramEx);
				if (ret!=0) return null;

				byte[] buf2=null;

				//RGB情報を４バイト単位に変更
				ConvPixelData24To32( param.width, param.height, buf, out buf2 );

				//イメージ生成
				Bitmap image=new Bitmap( param.width, param.height, System.Drawing.Imaging.PixelFormat.Format32bppRgb );

				//メモリー領域ロック
				System.Drawing.Rectangle myRect= new Rectangle(0, 0, param.width, param.height );
				BitmapData myBitmapData= image.LockBits(myRect,System.Drawing.Imaging.ImageLockMode.WriteOnly,PixelFormat.Format32bppRgb);

				//画像転送
				int srcStride = buf2.Length / param.height;
				// srcStride is the padded source row length. For width 10, the source row is
				// padded to 12 pixels, so srcStride is 48 bytes, and only rowBytes = 40 are
				// copied.
				int rowBytes = param.width*4;
				for( int y=0;y<param.height;++y )
				{
					// Rows are addressed through the Stride reported by LockBits, since it need
					// not equal the source's padded row length.
					IntPtr row = new IntPtr( myBitmapData.Scan0.ToInt64() + (long)y*myBitmapData.Stride );
					Marshal.Copy( buf2, y*srcStride, row, rowBytes );
				}

				//メモリー領域アンロック
				image.UnlockBits( myBitmapData );

				return image;
			}
			catch
			{
				// Any exception, including OverflowException from the checked size products,
				// yields null instead of propagating.
				return null;
			}
			finally
			{
				ExitDecoder(hDecoder);
			}
		}

		/// <summary>
		/// ２４ビットのビットマップデータをY軸リバースする
		/// BMPデータをリサイズして渡さなければならない
		/// まだ４の倍数によるバイト変換はやらない
		/// </summary>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <param name="src"></param>
		/// <param name="dst"></param>
		protected bool ReversePixelData24( int width, int height, byte[] src, out byte[] dst )
		{
			// width2 equals width, so the x<width test holds for every pixel and each row is
			// copied whole, written bottom-up.
			int width2 = width;

			dst = new byte[width2*height*3];
			int p1=0;

			for( int y=height-1;y>=0;--y )
			{
				for( int x=0;x<width2;++x )
				{
					if (x<width)
					{
						dst[y*(width2*3)+x*3+0]=src[p1++];
						dst[y*(width2*3)+x*3+1]=src[p1++];
						dst[y*(width2*3)+x*3+2]=src[p1++];
					}
					else
					{
						dst[y*(width2*3)+x*3+0]=0;
						dst[y*(width2*3)+x*3+1]=0;
						dst[y*(width2*3)+x*3+2]=0;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// ビットマップの数を４の倍数に変換する
		/// </summary>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <param name="src"></param>
		/// <param name="dst"></param>
		/// <returns></returns>
		protected bool ConvPixelData24To32( int width, int height, byte[] src, out byte[] dst )
		{
			int width2 = width;
			// Rounds width up to the next multiple of four pixels: width 10 gives 10+4-2 = 12,
			// while width 8 stays 8.
			if (width%4!=0)
			{
				width2=width+4-width%4;
			}

			dst = new byte[checked(width2*height*4)];
			int p1=0;

			// The source is read sequentially while y counts down, so the first decoded row
			// becomes the last row of dst, flipping the image vertically.
			for( int y=height-1;y>=0;--y )
			{
				for( int x=0;x<width2;++x )
				{
					if (x<width)
					{
						// The three source bytes keep their order; the fourth byte is 0xff, which
						// Format32bppRgb does not use.
						dst[y*(width2*4)+x*4+0]=src[p1++];
						dst[y*(width2*4)+x*4+1]=src[p1++];
						dst[y*(width2*4)+x*4+2]=src[p1++];
						dst[y*(width2*4)+x*4+3]=0xff;
					}
					else
					{
						// Padding pixels are zero and are never copied into the bitmap, because
						// GetThumbnail takes only width*4 bytes per row.
						dst[y*(width2*4)+x*4+0]=0;
						dst[y*(width2*4)+x*4+1]=0;
						dst[y*(width2*4)+x*4+2]=0;
						dst[y*(width2*4)+x*4+3]=0;
					}
				}
			}
			return true;
		}
	}
}
