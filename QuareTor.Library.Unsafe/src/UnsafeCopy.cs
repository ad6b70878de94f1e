/*
 * Copies a given number of bytes between a managed array and unmanaged memory, one byte per loop
 * step.
 */
using System;

namespace QuareTor.Library.Unsafe
{
	public class UnsafeCopy
	{
		public static unsafe void CopyToPtr(byte[] srcData, IntPtr destData, uint length)
		{
			byte* ptr = (byte*)((void*)destData);
			for (int i = 0; i < (long)length; i++)
			{
				// Indexing srcData throws if length exceeds its size, but the pointer write has no
				// bounds check.
				ptr[i] = srcData[i];
			}
		}

		public static unsafe void CopyToByte(IntPtr srcData, ref byte[] destData, uint length)
		{
			byte* ptr = (byte*)((void*)srcData);
			for (int i = 0; i < (long)length; i++)
			{
				destData[i] = ptr[i];
			}
		}
	}
}
