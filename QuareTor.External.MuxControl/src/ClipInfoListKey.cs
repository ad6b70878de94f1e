/*
 * Orders ClipInfo objects by the integer value of ApplicationType, then by BDID. A pair where
 * either object is not a ClipInfo compares as equal, returning 0.
 */
using System;
using System.Collections;
using QuareTor.Objects.BD;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// 클립 헤더 정보의 기본 정렬 방침.
	/// </summary>
	public class ClipInfoListKey : IComparer
	{
		#region IComparer 멤버
		public int Compare(Object x, Object y)
		{
			if (x is ClipInfo && y is ClipInfo)
			{
				int l_ApplicationType_x = (int)((ClipInfo)x).ApplicationType;
				int l_ApplicationType_y = (int)((ClipInfo)y).ApplicationType;

				if (l_ApplicationType_x < l_ApplicationType_y)
				{
					return -1;
				}
				else if (l_ApplicationType_x > l_ApplicationType_y)
				{
					return 1;				
				}
				else
				{
					if (l_ApplicationType_x == l_ApplicationType_y)
					{
						// Ties on ApplicationType fall back to BDID, so (1, 7) sorts before (1, 9)
						// but after (0, 20).
						int l_ClipID_x = ((ClipInfo)x).BDID;
						int l_ClipID_y = ((ClipInfo)y).BDID;

						if (l_ClipID_x < l_ClipID_y)
						{
							return -1;
						}
						else if (l_ClipID_x > l_ClipID_y)
						{
							return 1;
						}
					}
				}
			}
			return 0;
		}
		#endregion
	}
}
