/*
 * Wraps an optional progress callback and forwards messages, percentages and cancellation checks
 * to it. With a null callback every call does nothing and IsCancelled reports false.
 */
using System;
using System.Runtime.InteropServices;

namespace QuareTor.Library.ASBD_API
{
	[ComVisible(false)]
	public class ASBDTicklerContext
	{
		private IASBDTickler mTickler;

		public ASBDTicklerContext(IASBDTickler inTickler)
		{
			mTickler = inTickler;
		}

		public void Message(String msg)
		{
			if(mTickler != null)
				mTickler.Message(msg);
		}

		public void Tickle(int percentage)
		{
			// Callback exceptions are swallowed only in this overload; the two-argument Tickle
			// lets them propagate.
			try
			{
				if(mTickler != null)
					mTickler.Tickle(percentage);
			}
			catch
			{
			}
		}

		public void Tickle(String msg, int percentage)
		{
			if(mTickler != null)
			{
				mTickler.Tickle(percentage);
				mTickler.Message(msg);
			}
		}

		public bool IsCancelled()
		{
			if(mTickler != null)
				return mTickler.IsCancelled();

			return false;
		}
	}
}
