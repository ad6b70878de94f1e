using System;
using System.Collections;
using QuareTor.Common;


namespace QuareTor.Database
{
	/// <summary>
	/// Audio情報＜Dolby Lossless＞
	/// </summary>
	public class DbAudioDDLossless : DbAudioAc3
	{
		/// <summary>
		/// Sub-Stream MLP Header 情報
		/// </summary>
		protected ArrayList m_subMLPFilePaths;


		/// <summary>
		/// SubStream Header: samplingFrequency比較フラグ
		/// </summary>
		protected Boolean m_subSamplingFrequencyCodeFlg;

		/// <summary>
		/// SubStream Header: numberOfSubStream比較フラグ
		/// </summary>
		protected Boolean m_subNumberOfSubStreamFlg;

		/// <summary>
		/// SubStream Header: channelAssignmentCode比較フラグ
		/// </summary>
		protected Boolean m_subChannelAssignmentCodeFlg;


		/// <summary>
		/// SubStream Header: サンプリング周波数
		/// </summary>
		protected Byte m_subSamplingFrequencyCode;

		/// <summary>
		/// SubStream Header: Sub-Stream の数
		/// </summary>
		protected Byte m_subNumberOfSubStream;

		/// <summary>
		/// SubStream Header: チャネルマップ情報
		/// </summary>
		protected UInt32 m_subChannelAssignmentCode;


		/// <summary>
		/// The path list starts empty, never null, so GetSubMLPFilePaths can be enumerated straight
		/// away on a new object.
		/// </summary>
		public DbAudioDDLossless() :  base(DbEncodeType.Audio_DolbyLossless)
		{
			m_subMLPFilePaths			= new ArrayList();
			m_subSamplingFrequencyCodeFlg		= false;
			m_subNumberOfSubStreamFlg			= false;
			m_subChannelAssignmentCodeFlg		= false;
		}

		/// <summary>
		/// サブストリームのサンプリング周波数を設定するメソッドです。
		/// </summary>
		public void SetSubSamplingFrequencyCode( Byte subSamplingFrequencyCode)
		{
			m_subSamplingFrequencyCode = subSamplingFrequencyCode;
			m_subSamplingFrequencyCodeFlg = true;
		}
		/// <summary>
		/// サブストリームのサンプリング周波数を取得するメソッドです。
		/// </summary>
		public Byte GetSubSamplingFrequencyCode()
		{
			return( m_subSamplingFrequencyCode);
		}
		/// <summary>
		/// サブストリームのサンプリング周波数に設定値が存在するか判別します。
		/// </summary>
		public Boolean IsSubSamplingFrequencyCodeFlg()
		{
			return( m_subSamplingFrequencyCodeFlg);
		}

		/// <summary>
		/// サブストリームの個数 を設定するメソッドです。
		/// </summary>
		public void SetSubNumberOfSubStream( Byte subNumberOfSubStream)
		{
			m_subNumberOfSubStream = subNumberOfSubStream;
			m_subNumberOfSubStreamFlg = true;
		}

		/// <summary>
		/// サブストリームの個数を取得するメソッドです。
		/// </summary>
		public Byte GetSubNumberOfSubStream()
		{
			return( m_subNumberOfSubStream);
		}

		/// <summary>
		/// サブストリームの個数に設定値が存在するか判別します。
		/// </summary>
		public Boolean IsSubNumberOfSubStreamFlg()
		{
			return( m_subNumberOfSubStreamFlg);
		}

		/// <summary>
		/// サブストリームのチャンネル情報 を設定するメソッドです。
		/// </summary>
		public void SetSubChannelAssignmentCode( UInt32 subChannelAssignmentCode)
		{
			m_subChannelAssignmentCode = subChannelAssignmentCode;
			m_subChannelAssignmentCodeFlg = true;
		}

		/// <summary>
		/// サブストリームのチャンネル情報を取得するメソッドです。
		/// </summary>
		public UInt32 GetSubChannelAssignmentCode()
		{
			return( m_subChannelAssignmentCode);
		}

		/// <summary>
		/// サブストリームのチャンネル情報に設定値が存在するか判別します。
		/// </summary>
		public Boolean IsSubChannelAssignmentCodeFlg()
		{
			return( m_subChannelAssignmentCodeFlg);
		}



		/// <summary>
		/// Adds to the current list; after SetSubMLPFilePaths this appends to the caller's list
		/// object, since the reference is kept rather than copied. Duplicates are not filtered.
		/// </summary>
		public void AddSubMLPFilePath( String subMLPFilePath)
		{
			(( ArrayList)m_subMLPFilePaths).Add( ( String) subMLPFilePath);
		}
		/// <summary>
		/// Replaces the list by reference and accepts null, after which AddSubMLPFilePath would
		/// throw.
		/// </summary>
		public void SetSubMLPFilePaths( ArrayList subMLPFilePaths)
		{
			m_subMLPFilePaths = ( ArrayList) subMLPFilePaths;
		}
		/// <summary>
		/// Returns the live list, so changes made by the caller show up in this object.
		/// </summary>
		public ArrayList GetSubMLPFilePaths()
		{
			return( ( ArrayList) m_subMLPFilePaths);
		}
	}
}
