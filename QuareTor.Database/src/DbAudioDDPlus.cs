using System;
using QuareTor.Common;


namespace QuareTor.Database
{
	/// <summary>
	/// Audio情報＜Dolby Plus＞
	/// </summary>
	public class DbAudioDDPlus : DbAudioAc3
	{
		/// <summary>
		/// SubStream Header: frameSize比較フラグ
		/// </summary>
		protected Boolean m_subFrameSizeFlg;

		/// <summary>
		/// SubStream Header: ACMOD比較フラグ
		/// </summary>
		protected Boolean m_subAcmodFlg;

		/// <summary>
		/// SubStream Header: Chanmap比較フラグ
		/// </summary>
		protected Boolean m_subChannelMapFlg;


		/// <summary>
		/// SubStream Header: frameSize
		/// </summary>
		protected UInt16 m_subFrameSize;

		/// <summary>
		/// SubStream Header: ACMOD
		/// </summary>
		protected Byte m_subAcmod;

		/// <summary>
		/// SubStream Header: Chanmap
		/// </summary>
		protected UInt16 m_subChannelMap;


		/// <summary>
		/// Only a constructor that takes the encode type exists, so callers must choose the
		/// specific Dolby Plus variant; AC-3 field setup runs first through the base.
		/// </summary>
		public DbAudioDDPlus(DbEncodeType dbEncodeType) :  base(dbEncodeType)
		{
			m_subFrameSizeFlg		= false;
			m_subAcmodFlg			= false;
			m_subChannelMapFlg		= false;
		}

		/// <summary>
		/// サブストリームのフレームサイズ を設定するメソッドです。
		/// </summary>
		public void SetSubFrameSize( UInt16 subFrameSize)
		{
			m_subFrameSize = subFrameSize;
			m_subFrameSizeFlg = true;
		}
		/// <summary>
		/// サブストリームのフレームサイズ を取得するメソッドです。
		/// </summary>
		public UInt16 GetSubFrameSize()
		{
			return( m_subFrameSize);
		}
		/// <summary>
		/// サブストリームのフレームサイズ に設定値が存在するか判別します。
		/// </summary>
		public Boolean IsSubFrameSizeFlg()
		{
			return( m_subFrameSizeFlg);
		}

		/// <summary>
		/// サブストリームのチャンネル情報 を設定するメソッドです。
		/// </summary>
		public void SetSubAcmod( Byte subAcmod)
		{
			m_subAcmod = subAcmod;
			m_subAcmodFlg = true;
		}
		/// <summary>
		/// サブストリームのチャンネル情報 を取得するメソッドです。
		/// </summary>
		public Byte GetSubAcmod()
		{
			return( m_subAcmod);
		}
		/// <summary>
		/// サブストリームのチャンネル情報に設定値が存在するか判別します。
		/// </summary>
		public Boolean IsSubAcmodFlg()
		{
			return( m_subAcmodFlg);
		}
		/// <summary>
		/// サブストリームのチャンネル情報 を設定するメソッドです。
		/// </summary>
		public void SetSubChannelMap( UInt16 subChannelMap)
		{
			m_subChannelMap = subChannelMap;
			m_subChannelMapFlg = true;
		}
		/// <summary>
		/// サブストリームのチャンネル情報を取得するメソッドです。
		/// </summary>
		public UInt16 GetSubChannelMap()
		{
			return( m_subChannelMap);
		}
		/// <summary>
		/// サブストリームのチャンネル情報に設定値が存在するか判別します。
		/// </summary>
		public Boolean IsSubChannelMapFlg()
		{
			return( m_subChannelMapFlg);
		}
	}
}
