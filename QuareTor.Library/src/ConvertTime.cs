/*
 * Holds one timecode two ways, as hh:mm:ss:ff fields and as a count of a 45000-per-second system
 * clock, and keeps them in step. Each field setter, the string parser and the PTS setter call
 * timeCodeToSysTimeClk. The SystemTimeClock setter, which the constructors, TotalFrame and
 * PTSClock also go through, calls sysTimeClkToTimeCode. The frame rate is the low byte of the
 * TCFrameMode value, and its high-byte flags pick drop-frame or actual-rate handling. Arithmetic
 * and conversion operators return new instances, but ++ and -- change the instance they are given.
 * The conversion operators take their mode from a static field that every constructor overwrites,
 * so they follow the instance most recently built on any thread.
 */
using System;

using QuareTor.Common.Exceptions;
using QuareTor.Resource;

namespace QuareTor.Library
{
	/// <summary>
	/// 시간코드
	/// </summary>
	[Serializable()]
	public class ConvertTime
	{
		/// <summary>
		/// Base Clock
		/// </summary>
		private const uint		ms_nBaseClock		= 45000;

		/// <summary>
		/// Time Code Flame Mode
		/// </summary>
		private TCFrameMode		m_enTCMode;

		/// <summary>
		/// TC 변환을 위한 Static Time Code Flame Mode
		/// </summary>
		private static volatile TCFrameMode		mt_enTCMode;
		
		/// <summary>
		/// 시
		/// </summary>
		private int				m_nHour				= 0;

		/// <summary>
		/// 분
		/// </summary>
		private int				m_nMin				= 0;

		/// <summary>
		/// 초
		/// </summary>
		private int				m_nSec				= 0;
		
		/// <summary>
		/// 프레임
		/// </summary>
		private int				m_nFrm				= 0;
		
		/// <summary>
		/// Base Clock Count
		/// </summary>
		private uint			m_nSysTimeClk		= 0;
		
		/// <summary>
		/// PTS Base Clock
		/// </summary>
		private ulong			m_nPTSBaseClock		= 90000;
		
		/// <summary>
		/// 생성자
		/// </summary>
		public ConvertTime( TCFrameMode enTCMode )
		{
			// The mode must be stored before anything else, because the Frame and SystemTimeClock
			// setters used by the chained constructors read it through GetFrameMaxValue.
			m_enTCMode		= enTCMode;
			// Overwrites the shared mode that the string, uint, int and ulong conversion operators
			// use. Building any instance, including the temporary ones made by Add, Sub and
			// GetMaxSystemTimeClock, changes what those conversions produce.
			mt_enTCMode		= enTCMode;
		}

		/// <summary>
		/// 생성자
		/// </summary>
		public ConvertTime( int nHour, int nMin, int nSec, int nFrm, TCFrameMode enTCMode ) : this( enTCMode )
		{
			// Each setter range-checks its value and recomputes the clock. Frame is checked
			// against the rate of the mode already stored, so a frame of 29 is rejected in a 25
			// fps mode.
			Hour	= nHour;
			Minute	= nMin;
			Second	= nSec;
			Frame	= nFrm;
		}

		/// <summary>
		/// 생성자
		/// </summary>
		public ConvertTime( uint nSysTimeClk, TCFrameMode enTCMode ) : this( enTCMode )
		{
			// Goes through the setter, which wraps the value into one day, snaps it to a frame
			// boundary and fills the hour, minute, second and frame fields.
			SystemTimeClock		= nSysTimeClk;
		}
		
		/// <summary>
		/// Flame별 Flame Mode
		/// </summary>
		public int GetFrameMaxValue()
		{
			// Strips the high-byte flag to leave the highest frame number, which is one less than
			// the frames per second. For example, TC_Rate_23_976_Actual (0x2000+23) gives 23,
			// TC_Rate_30 (0x1000+29) gives 29 and TC_Rate_29_97DF (0x100+29) gives 29. Each test
			// is strict, so the flag checks must run from the largest to the smallest.
			if( (int)m_enTCMode > (int)0x2000 )
			{
				return ( (int)m_enTCMode ) - (int)0x2000;
			}
			else if( (int)m_enTCMode > (int)0x1000 )
			{
				return ( (int)m_enTCMode ) - (int)0x1000;
			}
			else if( (int)m_enTCMode > (int)0x100 )
			{
				return ( (int)m_enTCMode ) - (int)0x100;
			}

			// Plain rates such as TC_Rate_25 (24) have no flag and come back unchanged.
			// TC_Rate_Unknown gives -1.
			return ( (int)m_enTCMode );
		}
		
		/// <summary>
		/// Actual Rate인지 구하기
		/// </summary>
		public bool IsActualTime()
		{
			if( m_enTCMode == TCFrameMode.TC_Rate_23_976_Actual ||
				m_enTCMode == TCFrameMode.TC_Rate_29_97_Actual ||
				m_enTCMode == TCFrameMode.TC_Rate_59_94_Actual )
			{
				return true;
			}

			return false;
		}
	
		/// <summary>
		/// Droop인지 구하기
		/// </summary>
		public bool IsDropMode()
		{
			if( m_enTCMode == TCFrameMode.TC_Rate_29_97DF ||
				m_enTCMode == TCFrameMode.TC_Rate_59_94DF )
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Timecode Mode
		/// </summary>
		public TCFrameMode GetFrameMode()
		{
			return m_enTCMode;
		}

		/// <summary>
		/// 최대 System Clock(Frame회수) 구하기
		/// </summary>
		public uint GetMaxSystemTimeClock()
		{
			// Builds the last frame of the day, 23:59:59 at the highest frame, and reads back its
			// clock. The temporary constructor also sets the shared static mode to this instance's
			// mode.
			ConvertTime	objMaxSTC	= new ConvertTime( 23, 59, 59, GetFrameMaxValue(), m_enTCMode );
			return objMaxSTC.SystemTimeClock;
		}
		
		/// <summary>
		/// 최대 Total Frame 구하기
		/// </summary>
		public int GetMaxTotalFrame()
		{
			// Same as GetMaxSystemTimeClock, but returns the last frame of the day as a frame
			// count.
			ConvertTime	objMaxSTC	= new ConvertTime( 23, 59, 59, GetFrameMaxValue(), m_enTCMode );
			return objMaxSTC.TotalFrame;
		}

		/// <summary>
		/// 더하기
		/// </summary>
		public static ConvertTime Add( ConvertTime lhs, ConvertTime rhs )
		{
			// Mixing modes would add clocks whose frame sizes differ, so both operands must share
			// a mode.
			if( lhs.GetFrameMode() != rhs.GetFrameMode() )
			{
				string	strErrMsg	= MessageResourceAccessor.GetMessage( "EachFrameModeIsDifferent" );
				throw new InvalidDataException( strErrMsg );
			}
			
			return Add( lhs, rhs.SystemTimeClock );
		}

		/// <summary>
		/// 더하기
		/// </summary>
		public static ConvertTime Add( ConvertTime lhs, uint nSysTimeClk )
		{
			ConvertTime	objConvertTime	= new ConvertTime( lhs.GetFrameMode() );
			uint		nAddSysTimeClk	= 0;

			try
			{
				// The checked context turns a uint wrap into an exception, which is reported as
				// OutOfRangeException.
				nAddSysTimeClk			= checked( lhs.SystemTimeClock + nSysTimeClk );
			}
			catch( Exception )
			{
				string	strErrMsg	= MessageResourceAccessor.GetMessage( "ValueIsOverflow" );
				throw new OutOfRangeException( strErrMsg );
			}
			
			// The sum must not pass the last frame of the day. The SystemTimeClock setter would
			// otherwise wrap it back into range without any error.
			if( nAddSysTimeClk > lhs.GetMaxSystemTimeClock() )
			{
				string	strErrMsg	= MessageResourceAccessor.GetMessage( "ValueIsOutOfRange" );
				throw new OutOfRangeException( strErrMsg );
			}

			objConvertTime.SystemTimeClock		= nAddSysTimeClk;
			return objConvertTime;
		}
		
		/// <summary>
		/// 더하기
		/// </summary>
		public static ConvertTime AddTotalFrame( ConvertTime lhs, int nTotalFrame )
		{
			ConvertTime	objConvertTime	= new ConvertTime( lhs.GetFrameMode() );
			// The sum is not checked for a negative result. Only the upper limit, the frame count
			// of 23:59:59 at the highest frame, is enforced.
			int			nAddTotalFrame	= lhs.TotalFrame + nTotalFrame;
			
			if( nAddTotalFrame > lhs.GetMaxTotalFrame() )
			{
				string	strErrMsg	= MessageResourceAccessor.GetMessage( "ValueIsOutOfRange" );
				throw new OutOfRangeException( strErrMsg );
			}
			
			objConvertTime.TotalFrame	= nAddTotalFrame;
			return objConvertTime;
		}

		/// <summary>
		/// + Operator 재정의
		/// </summary>
		public static ConvertTime operator +( ConvertTime lhs, ConvertTime rhs )
		{
			return Add( lhs, rhs );
		}
		
		/// <summary>
		/// + Operator 재정의
		/// </summary>
		public static ConvertTime operator +( ConvertTime lhs, uint nSysTimeClk )
		{
			return Add( lhs, nSysTimeClk );
		}
		
		/// <summary>
		/// 빼기
		/// </summary>
		public static ConvertTime Sub( ConvertTime lhs, ConvertTime rhs )
		{
			if( lhs.GetFrameMode() != rhs.GetFrameMode() )
			{
				string	strErrMsg	= MessageResourceAccessor.GetMessage( "EachFrameModeIsDifferent" );
				throw new InvalidDataException( strErrMsg );
			}
			
			return Sub( lhs, rhs.SystemTimeClock );
		}

		/// <summary>
		/// 빼기
		/// </summary>
		public static ConvertTime Sub( ConvertTime lhs, uint nSysTimeClk )
		{
			ConvertTime	objConvertTime	= new ConvertTime( lhs.GetFrameMode() );
			string		strErrMsg;
			
			// Rejects results below zero before the unsigned subtraction, which would otherwise
			// wrap to a huge clock value.
			if( nSysTimeClk > lhs.SystemTimeClock )
			{
				strErrMsg	= MessageResourceAccessor.GetMessage( "ValueIsUnderflow" );
				throw new OutOfRangeException( strErrMsg );
			}

			uint		nSubSysTimeClk		= lhs.SystemTimeClock - nSysTimeClk;
			objConvertTime.SystemTimeClock	= nSubSysTimeClk;
			
			return objConvertTime;
		}
 
		/// <summary>
		/// 빼기
		/// </summary>
		public static ConvertTime SubTotalFrame( ConvertTime lhs, int nTotalFrame )
		{
			ConvertTime	objConvertTime	= new ConvertTime( lhs.GetFrameMode() );
			// The result is rejected when it comes out below zero, or larger than the starting
			// frame count, which happens when a negative count is subtracted.
			int			nSubTotalFrame	= lhs.TotalFrame - nTotalFrame;
			
			if( nSubTotalFrame < 0 || nSubTotalFrame > lhs.TotalFrame )
			{
				string	strErrMsg	= MessageResourceAccessor.GetMessage( "ValueIsOutOfRange" );
				throw new OutOfRangeException( strErrMsg );
			}

			objConvertTime.TotalFrame	= nSubTotalFrame;
			return objConvertTime;
		}
		
		/// <summary>
		/// - Operator 재정의
		/// </summary>
		public static ConvertTime operator -( ConvertTime lhs, ConvertTime rhs )
		{
			return Sub( lhs, rhs );
		}
		
		/// <summary>
		/// - Operator 재정의
		/// </summary>
		public static ConvertTime operator -( ConvertTime lhs, uint nSysTimeClk )
		{
			return Sub( lhs, nSysTimeClk );
		}

		/// <summary>
		/// 1 증가
		/// </summary>
		public static ConvertTime Increment( ConvertTime tc )
		{
			// Changes the given instance and returns that same reference. With postfix x++ on this
			// class, the value saved by the expression is that same object, so it already shows
			// the increment. Values past the end of the day are wrapped by the SystemTimeClock
			// setter.
			++tc.TotalFrame;
			return tc;
		}
		
		/// <summary>
		/// ++ Operator 재정의
		/// </summary>
		public static ConvertTime operator ++( ConvertTime tc )
		{
			return Increment( tc );
		}
		
		/// <summary>
		/// 1 감소
		/// </summary>
		public static ConvertTime Decrement( ConvertTime tc )
		{
			// Changes the given instance in place, the same way Increment does.
			--tc.TotalFrame;
			return tc;
		}
		
		/// <summary>
		/// -- Operator 재정의
		/// </summary>
		public static ConvertTime operator --( ConvertTime tc )
		{
			return Decrement( tc );
		}

		/// <summary>
		/// String -> StringTimeCode
		/// </summary>
		public static implicit operator ConvertTime( string strTC )
		{
			// The new instance takes its mode from the static field, meaning the mode of the
			// instance built most recently, not from the string.
			ConvertTime nTempTC	= new ConvertTime( mt_enTCMode );
			nTempTC.StringTimeCode = strTC;
			return nTempTC;
		}
		
		/// <summary>
		/// UInt32 -> SystemTimeClock
		/// </summary>
		public static explicit operator ConvertTime( uint nSTC )
		{
			// The clock is wrapped and snapped to a frame by the SystemTimeClock setter.
			ConvertTime nTempTC	= new ConvertTime( mt_enTCMode );
			nTempTC.SystemTimeClock = nSTC;
			return nTempTC;
		}
		
		/// <summary>
		/// Int32 -> Total Frame
		/// </summary>
		public static explicit operator ConvertTime( int nTotalFrm )
		{
			// The frame count becomes a clock of count × 45000 / frames-per-second. For example,
			// 48 frames in a 24 fps mode gives 90000, which is 00:00:02:00.
			ConvertTime nTempTC	= new ConvertTime( mt_enTCMode );
			nTempTC.TotalFrame = nTotalFrm;
			return nTempTC;
		}
	
		/// <summary>
		/// UInt64 -> PTS Clock
		/// </summary>
		public static explicit operator ConvertTime( ulong nPTS )
		{
			// The PTS value is turned into a clock using the PTS base clock, which defaults to
			// 90000, so with the default the clock is half the PTS value.
			ConvertTime nTempTC	= new ConvertTime( mt_enTCMode );
			nTempTC.PTSClock	= nPTS;

			return nTempTC;
		}
		
		/// <summary>
		/// Equals
		/// </summary>
		public override bool Equals( object obj )
		{
			if( obj is ConvertTime )
			{
				ConvertTime	objConvertTime	= (ConvertTime)obj;

				// Comparing instances of different modes throws instead of returning false, so ==
				// and != throw in that case too.
				if( objConvertTime.GetFrameMode() != GetFrameMode() )
				{
					string	strErrMsg	= string.Format(
						MessageResourceAccessor.GetMessage( "InvalidData_EachFrameModeIsDifferent" ),
						GetFrameMode().ToString(),
						objConvertTime.GetFrameMode().ToString() );
					throw new InvalidDataException( strErrMsg );
				}

				// Only the four displayed fields are compared. Two clocks that show the same
				// timecode count as equal.
				return ( objConvertTime.Hour == Hour &&
					objConvertTime.Minute == Minute &&
					objConvertTime.Second == Second &&
					objConvertTime.Frame == Frame ) ? true : false;
			}

			return false;
		}
	
		/// <summary>
		/// == Operator 재정의
		/// </summary>
		public static bool operator ==( ConvertTime lhs, ConvertTime rhs )
		{
			// 둘다 null인지 검사
			if( Object.ReferenceEquals( lhs, null ) && Object.ReferenceEquals( rhs, null ) )
			{
				// Two null references are equal, and the Equals call below is made only when both
				// operands are non-null.
				return true;
			}

			// 둘중 하나만 null인지 검사
			if( Object.ReferenceEquals( lhs, null ) || Object.ReferenceEquals( rhs, null ) )
			{
				return false;
			}

			return lhs.Equals( (object)rhs );
		}

		/// <summary>HashCode 반환하기
		/// </summary>
		public override int GetHashCode()
		{
			// The hash comes from the string form, so it does not depend on the stored clock
			// value.
			return this.ToString().GetHashCode();
		}

		/// <summary>
		/// !== Operator 재정의
		/// </summary>
		public static bool operator !=( ConvertTime lhs, ConvertTime rhs )
		{
			// 둘다 null인지 검사
			if( Object.ReferenceEquals( lhs, null ) && Object.ReferenceEquals( rhs, null ) )
			{
				return false;
			}

			// 둘중 하나만 null인지 검사
			if( Object.ReferenceEquals( lhs, null ) || Object.ReferenceEquals( rhs, null ) )
			{
				return true;
			}

			return !lhs.Equals( (object)rhs );
		}
		
		/// <summary>
		/// > Operator 재정의
		/// </summary>
		public static bool operator >( ConvertTime lhs, ConvertTime rhs )
		{
			// The ordering operators compare frame counts only. They check neither the modes nor
			// null, unlike == and !=.
			return lhs.TotalFrame > rhs.TotalFrame ? true : false;
		}
		
		/// <summary>
		/// &lt; Operator 재정의
		/// </summary>
		public static bool operator <( ConvertTime lhs, ConvertTime rhs )
		{
			return lhs.TotalFrame < rhs.TotalFrame ? true : false;
		}

		/// <summary>
		/// >= Operator 재정의
		/// </summary>
		public static bool operator >=( ConvertTime lhs, ConvertTime rhs )
		{
			return lhs.TotalFrame >= rhs.TotalFrame ? true : false;
		}
		
		/// <summary>
		/// &lt;= Operator 재정의
		/// </summary>
		public static bool operator <=( ConvertTime lhs, ConvertTime rhs )
		{
			return lhs.TotalFrame <= rhs.TotalFrame ? true : false;
		}

		/// <summary>
		/// 시
		/// </summary>
		public int Hour
		{
			get
			{
				return m_nHour;
			}
			set
			{
				// Hours run from 0 to 23, because one instance covers a single day.
				if( value < 0 || value > 23 )
				{
					string	strErrMsg	= MessageResourceAccessor.GetMessage( "OutOfRange_0_23" );
					throw new OutOfRangeException( strErrMsg );
				}
				
				m_nHour	= value;
				// Each field assignment recomputes the whole clock, so setting the four fields one
				// by one recomputes it four times.
				timeCodeToSysTimeClk();
			}
		}

		/// <summary>
		/// 분
		/// </summary>
		public int Minute
		{
			get
			{
				return m_nMin;
			}
			set
			{
				if( value < 0 || value > 59 )
				{
					string	strErrMsg	= MessageResourceAccessor.GetMessage( "OutOfRange_0_59" );
					throw new OutOfRangeException( strErrMsg );
				}

				m_nMin	= value;
				timeCodeToSysTimeClk();
			}
		}

		/// <summary>
		/// 초
		/// </summary>
		public int Second
		{
			get
			{
				return m_nSec;
			}
			set
			{
				if( value < 0 || value > 59 )
				{
					string	strErrMsg	= MessageResourceAccessor.GetMessage( "OutOfRange_0_59" );
					throw new OutOfRangeException( strErrMsg );
				}
				
				m_nSec	= value;
				timeCodeToSysTimeClk();
			}
		}
		
		/// <summary>
		/// 프레임
		/// </summary>
		public int Frame
		{
			get
			{
				return m_nFrm;
			}
			set
			{
				// The upper limit depends on the mode: 24 in a 25 fps mode, 119 for TC_Rate_120.
				int	nMaxValue	= GetFrameMaxValue();
				if( value < 0 || value > nMaxValue )
				{
					string	strErrMsg	= string.Format( MessageResourceAccessor.GetMessage( "OutOfRange_0_MAX" ), nMaxValue );
					throw new OutOfRangeException( strErrMsg );
				}
				
				m_nFrm	= value;
				timeCodeToSysTimeClk();
			}
		}
		
		/// <summary>
		/// System Time Clock 최대값을 초과할 경우, Range 내로 돌아가도록 Wrapping
		/// </summary>
		public uint SystemTimeClock
		{
			get
			{
				return m_nSysTimeClk;
			}
			set
			{
				// Equals 86399 seconds × 45000, the clock at 23:59:59 with a frame of 0.
				const uint	ms_nMaxSTCClockOld	= 3887955000;
				const uint	ms_nOneSecFrame		= 45000;
				
				// Adds the highest frame to reach the clock of the last frame of the day. At 24
				// fps one frame is 45000/24 = 1875 clocks, so the limit is 3887955000 + 1875 × 23
				// = 3887998125.
				uint	nMaxSTCClock			= ms_nMaxSTCClockOld + ( ( ms_nOneSecFrame / ( (uint)GetFrameMaxValue() + 1 ) ) * (uint)GetFrameMaxValue() );
				
				// Values past the limit are brought back into one day by repeated subtraction.
				while( value > nMaxSTCClock )
				{
					value -= nMaxSTCClock;
				}

				// Actual TimeCode가 아닐 경우, STC Clock값을 Frame내에 들어가도록.
				if( !IsActualTime() )
				{
					// Rounds down to a whole frame. At 30 fps a frame is 1500 clocks, so 3001
					// becomes 3000. Actual-rate clocks are left unrounded because their scale is
					// 1.001 times the nominal one.
					value -= value % ( ms_nOneSecFrame / ( (uint)GetFrameMaxValue() + 1 ) );
				}

				m_nSysTimeClk	= value;
				// Fills the hour, minute, second and frame fields from the stored clock.
				sysTimeClkToTimeCode();
			}
		}
		
		/// <summary>
		/// 하루 총 Frame
		/// </summary>
		public int TotalFrame
		{
			get
			{
				// Frame=Clock/((TC Flame Rate / System Base Clock)):TC->Base
				int	nFrameMaxValue	= GetFrameMaxValue() + 1;
				// Clock × frames-per-second / 45000. In a 24 fps mode, a clock of 162000000 (one
				// hour) gives 86400 frames. The 64-bit multiply keeps the product from
				// overflowing.
				return (int)( (ulong)m_nSysTimeClk * (ulong)nFrameMaxValue / 45000 );
			}
			set
			{
				int	nFrameMaxValue	= GetFrameMaxValue() + 1;
				// Inverse of the getter: 86400 frames at 24 fps becomes 162000000. It goes through
				// the SystemTimeClock setter, so the value is wrapped and snapped.
				SystemTimeClock		= (uint)( (long)value * ms_nBaseClock / nFrameMaxValue );
			}
		}

		/// <summary>
		/// 문자열 표현의 Time Code
		/// </summary>
		public string StringTimeCode
		{
			get
			{
				char	cAddChar		= ':';

				// Drop-Frame 인지 검사
				if( IsDropMode() )
				{
					// Drop-frame modes mark the frame field with ';' instead of ':'.
					cAddChar		= ';';
				}

				// For example, 29.97DF at 1 h 2 min 3 s frame 4 gives "01:02:03;04".
				string	strTimeCode		= string.Format( "{0:D2}:{1:D2}:{2:D2}", m_nHour, m_nMin, m_nSec );

				// 120/250Hz 인지 검사
				if( m_enTCMode == TCFrameMode.TC_Rate_120 ||
					m_enTCMode == TCFrameMode.TC_Rate_250 )
				{
					// The 120 and 250 modes use three frame digits and always ':'. For example,
					// frame 7 gives "00:00:01:007".
					strTimeCode	+= string.Format( ":{0:D3}", m_nFrm );
				}
				else
				{
					// Other modes use two frame digits.
					strTimeCode	+= cAddChar + string.Format( "{0:D2}", m_nFrm );
				}

				return strTimeCode;
			}
			set
			{
				setValueFromStrTimeCode( value );
			}
		}

		/// <summary>
		/// PTS Base Clock / 300
		/// </summary>
		public int PTSBaseClockDiv300
		{
			get
			{
				// The stored value serves as PTS clocks per second in PTSClock. Multiplied by 300,
				// it is the base for actual-rate scaling, so changing it alters both.
				return (int)m_nPTSBaseClock;
			}
			set
			{
				m_nPTSBaseClock	= (ulong)value;
			}
		}

		/// <summary>
		/// PTS Clock Value
		/// </summary>
		public ulong PTSClock
		{
			get
			{
				// Scales the 45000-per-second clock to the PTS base. With the default of 90000, a
				// clock of 45000 gives 90000.
				return ( (ulong)m_nSysTimeClk * m_nPTSBaseClock ) / ms_nBaseClock;
			}
			set
			{
				// Goes through the SystemTimeClock setter, so the result is wrapped and snapped to
				// a frame.
				SystemTimeClock = (uint)( ( value * ms_nBaseClock ) / m_nPTSBaseClock );
			}
		}
		
		/// <summary>
		/// 문자열 시간 코드 값 Set
		/// </summary>
		private bool setValueFromStrTimeCode( string strTime )
		{
			int	nSign	= 0;
			int	nHour	= 0;
			int	nMin	= 0;
			int	nSec	= 0;
			int	nFrm	= 0;

			// The error message is built once, with the input string, and used by every failing
			// check below.
			string	strErrMsg	= string.Format( MessageResourceAccessor.GetMessage( "InvalidDataFormat" ), strTime );

			// 최소 2글자를 초과해야 validation 할수 있으므로, 길이 검사
			if( strTime.Length < 2 )
			{
				// Strings of two or more characters go on to be padded into "HH:MM:SS:FF"
				// positions: hours at 0–1, minutes at 3–4, seconds at 6–7 and frames from 9.
				throw new InvalidDataException( strErrMsg );
			}
			
			string	strTimeClone	= strTime;

			// 문자열 앞글자 + 또는 - 검사
			if( strTimeClone[0] == '+' )
			{
				// A leading sign is stripped and recorded. A signed string does not change the
				// stored fields.
				nSign				= 1;
				strTimeClone		= strTimeClone.Remove( 0, 1 );
			}
			
			if( strTimeClone[0] == '-' )
			{
				nSign				= -1;
				strTimeClone		= strTimeClone.Remove( 0, 1 );
			}

			// Hour Filter 작업
			if( strTimeClone[0] == ':' )
			{
				// An empty hour field is padded, so ":02:03:04" becomes "00:02:03:04".
				strTimeClone		= "00" + strTimeClone;
			}
			// A one-digit hour is padded, so "1:02:03:04" becomes "01:02:03:04".
			if( strTimeClone[1] == ':' )
			{
				strTimeClone		= "0" + strTimeClone;
			}

			try
			{
				// Convert.ToInt32 failures are reported as InvalidDataException with the message
				// built above.
				nHour			= Convert.ToInt32( strTimeClone.Substring( 0, 2 ) );
			}
			catch( Exception )
			{
				throw new InvalidDataException( strErrMsg );
			}

			// Min Filter 작업
			if( strTimeClone.Substring( 2, 2 ) == "::" )
			{
				// An empty minute field is filled with "00", so "01::03:04" becomes "01:00:03:04".
				strTimeClone	= strTimeClone.Insert( 3, "00" );
			}
			// A one-digit minute is padded, so "01:2:03:04" becomes "01:02:03:04".
			if( strTimeClone[2] == ':' && strTimeClone[4] == ':' )
			{
				strTimeClone	= strTimeClone.Insert( 3, "0" );
			}

			try
			{
				nMin			= Convert.ToInt32( strTimeClone.Substring( 3, 2 ) );
			}
			catch( Exception )
			{
				throw new InvalidDataException( strErrMsg );
			}

			// Sec Filter 작업
			if( strTimeClone.Substring( 5, 2 ) == "::" ||
				strTimeClone.Substring( 5, 2 ) == ":;" )
			{
				strTimeClone	= strTimeClone.Insert( 5, "00" );
			}
			// A one-digit second is padded, so "01:02:3:04" becomes "01:02:03:04". Either ':' or
			// ';' may follow it.
			if( strTimeClone[5] == ':' )
			{
				if( strTimeClone[7] == ':' || strTimeClone[7] == ';' )
				{
					strTimeClone	= strTimeClone.Insert( 6, "0" );
				}
			}

			// Filter 처리 후, 중간 문자가 ':'인데 Drop이면 ';'로 바꾸기
			if( IsDropMode() &&
				strTimeClone[8] == ':' )
			{
				// Only the working string changes here. The separator at index 8 is never parsed,
				// because frames are read from index 9.
				strTimeClone	= strTimeClone.Remove( 8, 1 );
				strTimeClone	= strTimeClone.Insert( 8, ";" );
			}

			try
			{
				// Seconds are read from positions 6–7 of the padded string.
				nSec			= Convert.ToInt32( strTimeClone.Substring( 6, 2 ) );
			}
			catch( Exception )
			{
				throw new InvalidDataException( strErrMsg );
			}

			// Frm Filter 작업
			if( m_enTCMode == TCFrameMode.TC_Rate_120 ||
				m_enTCMode == TCFrameMode.TC_Rate_250 )
			{
				// Three-digit frame modes: a length of 10 means one frame digit and 11 means two,
				// and both are padded to three digits.
				if( strTimeClone.Length == 10 )
				{
					strTimeClone = strTimeClone.Insert( 9, "00" );
				}
				if( strTimeClone.Length == 11 )
				{
					strTimeClone = strTimeClone.Insert( 9, "0" );
				}

				try
				{
					nFrm		= Convert.ToInt32( strTimeClone.Substring( 9, 3 ) );
				}
				catch( Exception )
				{
					throw new InvalidDataException( strErrMsg );
				}
			}
			else
			{
				// Two-digit frame modes: a length of 10 means one frame digit, so "01:02:03:4"
				// becomes "01:02:03:04".
				if( strTimeClone.Length == 10 )
				{
					strTimeClone = strTimeClone.Insert( 9, "0" );
				}

				try
				{
					nFrm		= Convert.ToInt32( strTimeClone.Substring( 9, 2 ) );
				}
				catch( Exception )
				{
					throw new InvalidDataException( strErrMsg );
				}
			}
	
			// 부호가 없는 경우에만 값 반영
			if( nSign == 0 )
			{
				// The fields are assigned directly, so the range checks in the Hour, Minute,
				// Second and Frame setters do not run here.
				m_nHour			= nHour;
				m_nMin			= nMin;
				m_nSec			= nSec;
				m_nFrm			= nFrm;
			}

			// Recomputes the clock from the stored fields. For a signed input, these are the
			// fields from before the call.
			timeCodeToSysTimeClk();

			return true;
		}

		/// <summary>
		/// Time Code 값을 Sys Time Clock으로 변경
		/// </summary>
		private bool timeCodeToSysTimeClk()
		{
			int	nHour	= m_nHour;
			int	nMin	= m_nMin;
			int	nSec	= m_nSec;
			int	nFrm	= m_nFrm;
			
			// Frame 환산
			int	nFrameMaxValue	= GetFrameMaxValue() + 1;
	
			// Sys Time = Sum(Clock) = Clock/((TC Flame Rate / System Base Clock))×((Hour×3600)+(Min×60)+Sec)+(Flame/(TC Flame Rate / System Base Clock)):Base->TC
			uint	nCalSysTimeClk	= (uint)( nHour * 3600 * ms_nBaseClock );
			// Each term uses 45000 clocks per second. For 01:00:00 this gives 3600 × 45000 =
			// 162000000.
			nCalSysTimeClk			+= (uint)( nMin * 60 * ms_nBaseClock );
			nCalSysTimeClk			+= (uint)( nSec * ms_nBaseClock );
			// A frame is 45000 / frames-per-second clocks, rounded down by integer division (1875
			// at 24 fps, 1800 at 25). At 24 fps, 01:00:00:12 gives 162000000 + 22500 = 162022500.
			nCalSysTimeClk			+= (uint)( ( ms_nBaseClock / nFrameMaxValue ) * nFrm );
			
			// Drop-Frame 인지 검사
			if( IsDropMode() )	// 59.94df or 29.97df
			{
				// Counts 108 frames per hour, plus 2 per minute rounded down to a multiple of 6
				// minutes. For 29.97DF at 02:13 this is 216 + 24 = 240 frames, which at 1500
				// clocks each adds 360000. sysTimeClkToTimeCode subtracts the same amounts.
				int	nDropFrmCnt	= ( 108 * nHour ) + ( ( nMin - ( nMin % 6 ) ) * 2 );
				
				// 59.94df 일경우
				if( m_enTCMode == TCFrameMode.TC_Rate_59_94DF )
				{
					// 59.94DF counts twice the frames of 29.97DF.
					nDropFrmCnt *= 2;
				}

				nCalSysTimeClk += (uint)( ( ms_nBaseClock / nFrameMaxValue ) * nDropFrmCnt );
			}
 
			// IsActualTime 인지 검사
			if( IsActualTime() )
			{
				uint	nRate			= 0;
				// With the default PTS base of 90000, this is 27000000.
				uint	nSystemBaseClk	= (uint)( m_nPTSBaseClock * 300 );

				// 23.97a일경우
				if( m_enTCMode == TCFrameMode.TC_Rate_23_976_Actual )
				{
					nRate			= (uint)TCActualFrameClk.TCAct_Rate_23_976;
					// 27000000 / 24 = 1125000, so the clock is scaled by 1126125 / 1125000 =
					// 1.001. One second (45000) becomes 45045. The 29.97 and 59.94 branches work
					// out to the same 1.001 factor.
					nCalSysTimeClk	= (uint)( (ulong)nCalSysTimeClk * nRate / ( nSystemBaseClk / 24 ) );
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_29_97_Actual )
				{
					nRate			= (uint)TCActualFrameClk.TCAct_Rate_29_97;
					nCalSysTimeClk	= (uint)( (ulong)nCalSysTimeClk * nRate / ( nSystemBaseClk / 30 ) );
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_59_94_Actual )
				{
					nRate			= (uint)TCActualFrameClk.TCAct_Rate_59_94;
					nCalSysTimeClk	= (uint)( (ulong)nCalSysTimeClk * nRate / ( nSystemBaseClk / 60 ) );
				}
			}
			
			// The stored clock now matches the fields. Unlike the SystemTimeClock setter, this
			// path does not wrap or snap the value.
			m_nSysTimeClk = nCalSysTimeClk;

			return true;
		}
		
		/// <summary>
		/// Sys Time Clock 값을 Time Code로 변경
		/// </summary>
		private bool sysTimeClkToTimeCode()
		{
			// Frame 환산
			int	nFrameMaxValue	= GetFrameMaxValue() + 1;

			// 값 변경을 위한 변수 생성
			int	nHour;
			int	nMin;
			int	nSec;
			int	nFrm;
			
			// Base Clock 관련된 값
			int	nBaseClkSecDiv	= (int)ms_nBaseClock;
			int	nBaseClkMinDiv	= 60 * nBaseClkSecDiv;
			int	nBaseClkHourDiv	= 60 * nBaseClkMinDiv;
			
			// Works on a copy so the stored clock keeps the value the caller set.
			uint	nSysTimeClk	= m_nSysTimeClk;
			
			// IsActualTime 인지 검사
			if( IsActualTime() )
			{
				uint	nRate			= 0;
				// Undoes the 1.001 actual-rate scaling from timeCodeToSysTimeClk, so 45045 goes
				// back to 45000 before the split into fields.
				uint	nSystemBaseClk	= (uint)( m_nPTSBaseClock * 300 );
				
				// 23.97a일경우
				if( m_enTCMode == TCFrameMode.TC_Rate_23_976_Actual )
				{
					nRate		= (uint)TCActualFrameClk.TCAct_Rate_23_976;
					// Inverse of the forward scaling: clock × 1125000 / 1126125.
					nSysTimeClk	= (uint)( (ulong)nSysTimeClk * ( nSystemBaseClk / 24 ) / nRate );
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_29_97_Actual )
				{
					nRate		= (uint)TCActualFrameClk.TCAct_Rate_29_97;
					nSysTimeClk	= (uint)( (ulong)nSysTimeClk * ( nSystemBaseClk / 30 ) / nRate );
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_59_94_Actual )
				{
					nRate		= (uint)TCActualFrameClk.TCAct_Rate_59_94;
					nSysTimeClk	= (uint)( (ulong)nSysTimeClk * ( nSystemBaseClk / 60 ) / nRate );
				}
			}
			
			// Drop-Frame 인지 검사
			int	nDropChkHour,
				nDropManufactureFrm;
			
			if( IsDropMode() )
			{
				// The hour drop amount is taken from the clock before any frames are removed. It
				// is 108 frames per hour, or 216 for 59.94DF.
				nDropChkHour		= (int)( nSysTimeClk / (uint)nBaseClkHourDiv );	// Hour
				nDropManufactureFrm	= 1;	// 59.94df or 29.97df

				// 59.94df 일경우
				if( m_enTCMode == TCFrameMode.TC_Rate_59_94DF )
				{
					nDropManufactureFrm	= 2;
				}
				
				// Removes the hourly dropped frames in clocks (frames × 45000 /
				// frames-per-second), matching what timeCodeToSysTimeClk added.
				nSysTimeClk -= (uint)( ( nDropChkHour * 108 * nDropManufactureFrm ) * nBaseClkSecDiv / nFrameMaxValue );
			}

			// 162000000 clocks make one hour, and the remainder carries on to the minutes.
			nHour		= (int)( nSysTimeClk / (uint)nBaseClkHourDiv );	// Hour
			nSysTimeClk	%= (uint)nBaseClkHourDiv;
			
			if( IsDropMode() )
			{
				// The minute drop amount is taken from the remainder within the hour.
				nDropChkHour		= (int)( nSysTimeClk / (uint)nBaseClkMinDiv );	// Minute
				nDropManufactureFrm	= 1;	// 59.94df or 29.97df

				// 59.94df 일경우
				if( m_enTCMode == TCFrameMode.TC_Rate_59_94DF )
				{
					nDropManufactureFrm	= 2;
				}

				// Removes 2 frames per minute, rounded down to a multiple of 6 minutes and doubled
				// for 59.94DF, matching the forward calculation.
				nSysTimeClk			-= (uint)( ( ( nDropChkHour - ( nDropChkHour % 6 ) ) * 2 * nDropManufactureFrm ) * nBaseClkSecDiv / nFrameMaxValue );
			}

			// Minutes and seconds split the remainder at 2700000 and 45000 clocks. The leftover
			// clocks become the frame number below.
			nMin		= (int)( nSysTimeClk / (uint)nBaseClkMinDiv );	// Minute
			nSysTimeClk	%= (uint)nBaseClkMinDiv;

			nSec		= (int)( nSysTimeClk / (uint)nBaseClkSecDiv );	// Second
			nSysTimeClk	%= (uint)nBaseClkSecDiv;
			
			// Frame
			nFrm		= (int)( ( (ulong)nSysTimeClk * (uint)nFrameMaxValue ) / (ulong)nBaseClkSecDiv );

			// 계산 결과 값이 Timecode Range 내에 값이 있는지 검사
			string	strErrMsg	= MessageResourceAccessor.GetMessage( "OutOfRange_InternalError" );

			// Hour 값 체크
			if( nHour < 0 || nHour > 23 )
			{
				// Each failing check puts the offending value into the message.
				throw new OutOfRangeException( string.Format( strErrMsg, nHour ) );
			}

			// Minute 값 체크
			if( nMin < 0 || nMin > 59 )
			{
				throw new OutOfRangeException( string.Format( strErrMsg, nMin ) );
			}

			// Second 값 체크
			if( nSec < 0 || nSec > 59 )
			{
				throw new OutOfRangeException( string.Format( strErrMsg, nSec ) );
			}

			// Frame 값 체크
			if( nFrm < 0 || nFrm > nFrameMaxValue )
			{
				// Frames from 0 up to the frames-per-second count pass this check.
				throw new OutOfRangeException( string.Format( strErrMsg, nFrm ) );
			}

			// The fields are written only after all checks pass, so a failed conversion leaves the
			// old fields in place.
			m_nHour = nHour;
			m_nMin	= nMin;
			m_nSec	= nSec;
			m_nFrm	= nFrm;

			return true;
		}

		/// <summary>
		/// PTS 값 Set/Get
		/// </summary>
		public ulong PTS
		{
			get
			{
				// nRate is the length of one frame in units of 1/300 of a PTS tick. At 24 fps,
				// 1125000 × 24 / 300 = 90000 ticks per second. The 23.976, 29.97 and 59.94 modes
				// use 1.001 times that, so 23.976 gives 90090.
				ulong	nRate	= 0;

				if( m_enTCMode == TCFrameMode.TC_Rate_23_976_Actual )
				{
					nRate		= (uint)TCActualFrameClk.TCAct_Rate_23_976;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_23_976 )
				{
					nRate		= (uint)TCActualFrameClk.TCAct_Rate_23_976;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_24 )
				{
					nRate		= 1125000;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_25 )
				{
					nRate		= 1080000;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_29_97_Actual )
				{
					nRate	= (uint)TCActualFrameClk.TCAct_Rate_29_97;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_29_97 )
				{
					nRate		= (uint)TCActualFrameClk.TCAct_Rate_29_97;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_30 )
				{
					nRate		= 900000;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_50 )
				{
					nRate		= 540000;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_59_94_Actual )
				{
					nRate		= (uint)TCActualFrameClk.TCAct_Rate_59_94;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_59_94 )
				{
					nRate		= (uint)TCActualFrameClk.TCAct_Rate_59_94;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_60 )
				{
					nRate		= 450000;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_29_97DF )
				{
					nRate		= (uint)TCActualFrameClk.TCAct_Rate_29_97;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_59_94DF )
				{
					nRate		= (uint)TCActualFrameClk.TCAct_Rate_59_94;
				}
				else
				{
					// Modes with no listed rate, such as 48, 100, 120 and 250, give a PTS of 0.
					return 0;
				}

				// Frame 환산
				int	nFrameMaxValue	= GetFrameMaxValue() + 1;
	
				// Uses the displayed fields directly, not the stored clock, and ignores the PTS
				// base clock field.
				ulong	nPTS	= nRate * (ulong)nFrameMaxValue * (ulong)( ( 3600 * m_nHour ) + ( 60 * m_nMin ) + m_nSec );
				nPTS			+= nRate * (ulong)m_nFrm;
				// For 25 fps at 00:00:01:05: (1080000 × 25 + 1080000 × 5) / 300 = 108000.
				nPTS			/= 300;
				return nPTS;
			}
			set
			{
				// 계산 순서
				// 1. PTS -> TC
				// 2. TC -> ST

				ulong	nRate	= 0;

				if( m_enTCMode == TCFrameMode.TC_Rate_23_976_Actual )
				{
					nRate		= (uint)TCActualFrameClk.TCAct_Rate_23_976;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_23_976 )
				{
					nRate		= (uint)TCActualFrameClk.TCAct_Rate_23_976;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_24 )
				{
					nRate		= 1125000;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_25 )
				{
					nRate		= 1080000;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_29_97_Actual )
				{
					nRate	= (uint)TCActualFrameClk.TCAct_Rate_29_97;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_29_97 )
				{
					nRate		= (uint)TCActualFrameClk.TCAct_Rate_29_97;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_30 )
				{
					nRate		= 900000;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_50 )
				{
					nRate		= 540000;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_59_94_Actual )
				{
					nRate		= (uint)TCActualFrameClk.TCAct_Rate_59_94;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_59_94 )
				{
					nRate		= (uint)TCActualFrameClk.TCAct_Rate_59_94;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_60 )
				{
					nRate		= 450000;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_29_97DF )
				{
					nRate		= (uint)TCActualFrameClk.TCAct_Rate_29_97;
				}
				else if( m_enTCMode == TCFrameMode.TC_Rate_59_94DF )
				{
					nRate		= (uint)TCActualFrameClk.TCAct_Rate_59_94;
				}
				else
				{
					// Unlisted modes leave the instance unchanged.
					return;
				}

				// Frame 환산
				int	nFrameMaxValue	= GetFrameMaxValue() + 1;

				// Turns PTS ticks back into 1/300 units so that dividing by nRate gives a frame
				// count.
				ulong	nPTSRemain	= value * 300;
				ulong	nRoundVal	= 0;

				// Any remainder rounds the frame count up. At 24 fps, PTS 90001 gives 27000300 /
				// 1125000 = 24 with a remainder, so the count is 25, which is 00:00:01:01.
				if( nPTSRemain % nRate != 0 )
				{
					nRoundVal		= 1;
				}
	
				nPTSRemain			/= nRate;
				nPTSRemain			+= nRoundVal;
				
				// The frame count is split at frames-per-second × 3600, × 60 and × 1. The fields
				// are assigned directly, so hours are not limited to 23 here.
				m_nHour				= (int)( nPTSRemain / (ulong)( nFrameMaxValue * 3600 ) );
				nPTSRemain			-= (ulong)( m_nHour * nFrameMaxValue * 3600 );

				m_nMin				= (int)( nPTSRemain / (ulong)( nFrameMaxValue * 60 ) );
				nPTSRemain			-= (ulong)( m_nMin * nFrameMaxValue * 60 );

				m_nSec				= (int)( nPTSRemain / (ulong)nFrameMaxValue );
				nPTSRemain			-= (ulong)( m_nSec * nFrameMaxValue );

				m_nFrm				= (int)nPTSRemain;
				// Rebuilds the clock from the new fields. In drop-frame modes this adds the
				// dropped-frame amount.
				timeCodeToSysTimeClk();
			}
		}
	}
}
