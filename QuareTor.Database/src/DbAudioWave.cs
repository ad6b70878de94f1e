using System;
using QuareTor.Common;

namespace QuareTor.Database
{
	/// <summary>
	/// Audio情報＜Wave＞
	/// </summary>
	public class DbAudioWave : DbAudio
	{
		//
		//-----< Variable >-----
		//

		/// <summary>
		/// ビット深度
		/// </summary>
		protected UInt16 bitsPerSample;

		/// <summary>
		/// チャンネル定義情報
		/// </summary>
		protected Byte channelAssignment;

		/// <summary>
		/// ビット深度の比較フラグ
		/// </summary>
		protected Boolean bitsPerSampleFlg;

		/// <summary>
		/// チャンネルの定義情報の比較フラグ
		/// </summary>
		protected Boolean channelAssignmentFlg;

		//
		//-----< Constructor >-----
		//

		public DbAudioWave() : 
			base(DbEncodeType.Audio_Wave)
		{
			// The base constructor has already cleared the common audio flags; only the two
			// WAV-only flags are reset here.
			bitsPerSampleFlg		= false;
			channelAssignmentFlg	= false;
		}

		//
		//-----< Method >-----
		//

		/// <summary>
		/// ビット深度アクセサ
		/// </summary>
		/// <param name="bitsPerSample">ビット深度</param>
		public void SetBitsPerSample(UInt16 bitsPerSample)
		{
			this.bitsPerSample	= bitsPerSample;
			bitsPerSampleFlg	= true;
		}
		public UInt16 GetBitsPerSample()
		{
			return(bitsPerSample);
		}
		public Boolean IsBitsPerSampleFlg()
		{
			return(bitsPerSampleFlg);
		}

		/// <summary>
		/// チャンネル定義情報アクセサ
		/// </summary>
		/// <param name="channelAssignment">チャンネル定義情報</param>
		public void SetChannelAssignment(Byte channelAssignment)
		{
			this.channelAssignment = channelAssignment;
			channelAssignmentFlg = true;
		}
		public Byte GetChannelAssignment()
		{
			return(channelAssignment);
		}
		public Boolean IsChannelAssignmentFlg()
		{
			return(channelAssignmentFlg);
		}
	} // DbAudioWave
}
