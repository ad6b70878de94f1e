/*
 * Reads the start PTS of an AU map file whose layout matches what AuMapGenerator.Writer writes. It
 * takes the fine table offset from the base data and rebuilds the upper PTS bits from the first
 * coarse entry. It then rebuilds the lower bits from the first fine entry and ORs the two parts
 * together.
 */
using System.IO;
using QuareTor.Common;

namespace QuareTor.External.SimulatorDataEngine
{
	/// <summary>
	/// AUMAP.BDMを分析するクラス
	/// </summary>
	public class AuMapAnalyze
	{
		/// <summary>
		/// au_mapファイルから、先頭のPTS値を取得する
		/// </summary>
		/// <param name="aumapFilePath">au_mapファイルのパス</param>
		/// <returns>先頭のPTS値</returns>
		public static ulong GetTopPTS( string aumapFilePath )
		{
			byte[]			data			= new byte[10];
			ulong			pts;
			pts								= 0;

			// auが有るかどうか
			try
			{
				// Any failure to open or read the file returns 0, so a result of 0 cannot be told
				// apart from a real PTS of 0.
				using ( FileStream fs = new FileStream( aumapFilePath, FileMode.Open, FileAccess.Read, FileShare.Read ) )
				{
					// 16バイトからがヘッダー情報
					fs.Seek( 16, SeekOrigin.Begin );
					using ( BinaryReader reader = new BinaryReader( fs ) )
					{
						reader.Read( data, 0, 4 );
						uint			fineTableOffset	=
							  (uint)( data[0] << 24 | (uint)data[1] << 16 | (uint)data[2] << 8 | data[3] );	// should be 0xa

						// Top の PTS値
						reader.Read( data, 0, 5 );
						// These bits land at PTS bits 19 to 32. Bits 9 to 19 come from the fine
						// entry, and bits 0 to 8 stay zero.
						ulong			stPTS			=
							  ((ulong)(data[2] & 0x03) << 31)
							| ((ulong)data[3] << 23 )
							| ((ulong)(data[4] & 0xF0) << 15 );
						// Fineテーブルへシーク
						fs.Seek( fineTableOffset, SeekOrigin.Begin );

						// Topの PTS値
						reader.Read( data, 0, 5 );
						ulong			pts2			=
							  ((ulong)(data[0] & 0x01) << 19)
							| ((ulong)data[1] << 11)
							| ((ulong)(data[2] & 0xC0) << 3);

						pts								= stPTS | pts2;
					}	// using reder
				}	// using fs
			}
			catch
			{
				return 0;
			}
			return pts;
		}
	}
}
