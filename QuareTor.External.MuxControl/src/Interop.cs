//**************************************************************************
// Interop.cs
// Interop Wrapper with MuxCore and UI.
//
// MUX Tool Project
// C# Wrapper Library Project
//**************************************************************************

using System;
using Ctrl;
using MuxCommon;

namespace QuareTor.External.MuxControl
{
	/// <summary>
	/// Interop Wrapper
	/// </summary>
	public class Interop
	{
		/// <summary>
		/// Engine that every call below forwards to, created once per Interop instance.
		/// </summary>
		Ctrl.CCtrl_Main ctrl;

		public Interop()
		{
			ctrl = new Ctrl.CCtrl_Main();
			// The mux core's C interface (022, Module.GetStatus) reports this engine's status.
			ManagedObjects.pMain = ctrl;
		}

		public MuxStatusCode Start(string fileName, Ctrl.CallBackFunc pCallBack, Ctrl.MuxEvent iEvents)
		{
			return ctrl.Start(fileName, pCallBack, iEvents);
		}

		public MuxStatusCode Cancel()
		{
			return ctrl.Cancel();
		}

		public MuxStatusCode Pause()
		{
			return ctrl.Pause();
		}

		public MuxStatusCode Resume()
		{
			return ctrl.Resume();
		}

		public Ctrl.StatusMsg GetStatus()
		{
			// The engine fills this message in place through the ref parameter.
			Ctrl.StatusMsg pStatusMsg = new Ctrl.StatusMsg();
			ctrl.GetStatus(ref pStatusMsg);
			return(pStatusMsg);
		}

		public string GetStatusString(MuxStatusCode statusNum)
		{
			return ctrl.GetStatusString(statusNum);
		}

		/// <summary>
		/// Any exception from GetStatus is turned into a fresh StatusMsg whose message reads
		/// "GetStatus() Fail", so callers always get a status back.
		/// </summary>
		public Ctrl.StatusMsg MuxGetStatus()
		{
			Ctrl.StatusMsg status = new Ctrl.StatusMsg();

			try
			{
				status = GetStatus();
			}
			catch (Exception)
			{
				status.pMsgStr = "GetStatus() Fail";
			}

			return(status);
		}

		/// <summary>
		/// A missing native library gets its own message. The specific catch has to come before the
		/// general one, which returns a generic failure text.
		/// </summary>
		public string MuxGetStatusString(MuxStatusCode statusNumber)
		{
			try
			{
				return(GetStatusString(statusNumber));
			}
			catch (System.DllNotFoundException)
			{
				return("Dll Not Found(GetStatusString API).");
			}
			catch (Exception)
			{
				return("GetStatusString() Fail");
			}
		}
	}
}
