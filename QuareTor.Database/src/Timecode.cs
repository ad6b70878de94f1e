using System;

namespace QuareTor.Database
{
	/// <summary>
	/// タイムコード
	/// 
	/// CSにおける、タイムコードの定義
	/// </summary>
	public class Timecode
	{
		/// <summary>
		/// 時間指定
		/// </summary>
		protected Int32 hour;

		/// <summary>
		/// 分指定
		/// </summary>
		protected Int32 minute;

		/// <summary>
		/// 秒指定
		/// </summary>
		protected Int32 second;

		/// <summary>
		/// フレーム位置指定
		/// </summary>
		protected Int32 frame;

		/// <summary>
		/// 時間指定取得可否
		/// </summary>
		protected Boolean hourFlg;

		/// <summary>
		/// 分指定取得可否
		/// </summary>
		protected Boolean minuteFlg;

		/// <summary>
		///  秒指定取得可否
		/// </summary>
		protected Boolean secondFlg;

		/// <summary>
		/// フレーム位置指定取得可否
		/// </summary>
		protected Boolean frameFlg;

		//
		//-----< Constructor >-----
		//

		public Timecode()
		{
			// The four parts start unset; each setter stores its part unchecked, so out-of-range
			// values are kept as given and no carry between fields is done.
			hourFlg		= false;
			minuteFlg	= false;
			secondFlg	= false;
			frameFlg	= false;
		}

		//
		//-----< Methodd >-----
		//

		/// <summary>
		/// 時間指定SetterAndGetter
		/// </summary>
		public void SetHour(Int32 hour)
		{
			this.hour	= hour;
			hourFlg		= true;
		}
		public Int32 GetHour()
		{
			return(hour);
		}
		public Boolean IsHourFlg()
		{
			return(hourFlg);
		}

		/// <summary>
		/// 分指定SetterAndGetter
		/// </summary>
		public void SetMinute(Int32 minute)
		{
			this.minute = minute;
			minuteFlg = true;
		}
		public Int32 GetMinute()
		{
			return(minute);
		}
		public Boolean IsMinuteFlg()
		{
			return(minuteFlg);
		}

		/// <summary>
		/// 秒指定SetterAndGetter
		/// </summary>
		public void SetSecond(Int32 second)
		{
			this.second = second;
			secondFlg = true;
		}
		public Int32 GetSecond()
		{
			return(second);
		}
		public Boolean IsSecondFlg()
		{
			return(secondFlg);
		}

		/// <summary>
		/// フレーム位置指定SetterAndGetter
		/// </summary>
		public void SetFrame(Int32 frame)
		{
			this.frame = frame;
			frameFlg = true;
		}
		public Int32 GetFrame()
		{
			return(frame);
		}
		public Boolean IsFrameFlg()
		{
			return(frameFlg);
		}
	}
}
