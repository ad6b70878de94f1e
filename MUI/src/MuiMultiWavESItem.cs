using System;
using System.Collections;

namespace MUI
{
	/// <summary>
	/// One multichannel LPCM entry that collects several WAV inputs, each with its own channel
	/// assignment, under a single ES item of type LPCM.
	/// </summary>
	public class MuiMultiWavESItem : MUIESItem
	{
		private MUICaller m_caller;
		public ArrayList m_WavItems;
		int m_nMultilpcmChAssign;

		/// <summary>
		/// Constructor
		/// </summary>
		public MuiMultiWavESItem()
			: base(null, MUIESType.LPCM)
		{
			Init();
		}

		/// <summary>
		/// Set LPCM Channel number parameter
		/// </summary>
		/// <param name="wavPath">Path to the WAV file</param>
		/// <param name="nChannelAssign">LPCM Channel Assign</param>
		/// <param name="nMultiChannelNum">LPCM Multi Channel number</param>
		/// <returns>
		/// True:Success / False:Failure
		/// </returns>
		public bool SetInpLPCMMultiChannelAssign(string wavPath, int nChannelAssign, int nMultiChannelNum)
		{
			bool bRtn = false;

			// Only a single-channel entry rebinds the base item to this WAV path; multichannel
			// entries leave the base path as it was and are kept only in m_WavItems.
			if (nMultiChannelNum == 1) // Single LPCM
			{
				// Path to the WAV file
				Init(wavPath, MUIESType.LPCM);
			}

			bRtn = true;

			if (bRtn == true)
			{
				SetInpInfoLPCM inf = new SetInpInfoLPCM();
				inf.m_wavPath = wavPath;						// Inf:Path to the WAV file	
				inf.m_nChannelAssign = nChannelAssign;			// Inf:LPCM Channel Assign
				inf.m_nMultiChannelNum = nMultiChannelNum;		// Inf:LPCM Multi Channel number

				// Entries are appended without a duplicate check, so the same path can be
				// registered twice; lookup returns the first match.
				m_WavItems.Add(inf);
			}

			return bRtn;
		}

		/// <summary>
		/// Get the value of LPCM multi channel assignment 
		/// </summary>
		/// <param name="wavPath">Path of input WAV file</param>
		/// <param name="nChannelAssign">LPCM multi channel assigment value</param>
		/// <returns>
		/// True:Success/False:Failure
		/// </returns>
		public bool GetInpLPCMMultiChannelAssign(string wavPath, ref long nChannelAssign)
		{
			bool ret = false;

			// Reset first so a caller that ignores the return value reads zero when the path is
			// not registered.
			nChannelAssign = 0;

			// Search the registered WAV file
			SetInpInfoLPCM tmp = new SetInpInfoLPCM();
			int nLoop = 0;
			for (nLoop = 0; nLoop < m_WavItems.Count; nLoop++)
			{
				tmp = (SetInpInfoLPCM)m_WavItems[nLoop];

				if (tmp.m_wavPath == wavPath)
				{
					nChannelAssign = tmp.m_nChannelAssign;
					break;
				}
			}

			// The loop leaves nLoop equal to Count only when no entry matched, which is how a miss
			// is detected after the break.
			if (nLoop < m_WavItems.Count)
			{
				ret = true;
			}
			else
			{
				ret = false;
			}

			return ret;
		}

		/// <summary>
		/// Set LPCM multi channel assignment value
		/// </summary>
		/// <param name="nMultiChannelAssign">LPCM multi channel assignment</param>
		/// <returns>
		/// True:Success/False:Failure
		/// </returns>
		public bool SetLPCMMultiChannelAssignVal(int nMultiChannelAssign)
		{
			m_nMultilpcmChAssign = nMultiChannelAssign;

			// A fresh caller is created on every call, replacing any earlier one.
			m_caller = new MUICaller();
			m_caller.SetLPCMMultiChannelAssignVal(nMultiChannelAssign);

			return true;
		}

		/// <summary>
		/// Initialization
		/// </summary>
		private void Init()
		{
			m_nMultilpcmChAssign = 0;
			m_WavItems = new ArrayList();
		}

		/// <summary>
		/// Creates a caller instance
		/// </summary>
		/// <param name="esPath"></param>
		/// <param name="nAddlong"></param>
		/// <param name="nItem"></param>
		public void nTestWrap(string esPath, int nAddlong, int nItem)
		{
			MUICaller cTestWrap = new MUICaller();
		}

		/// <summary>
		/// Calculate the number of items for the LPCM multi channel assignment
		/// </summary>
		/// <param name="nChannelAssign"></param>
		/// <returns>
		/// Number of items (0 for an unknown assignment)
		/// </returns>
		public int GetMltWavMuxItemCount(int nChannelAssign)
		{
			// Maps an assignment code to its item count; codes outside 1, 3 and 4 to 11, including
			// 2, yield 0. For example 8 gives 6 and 10 gives 8.
			int nRtnVal = 0;
			int assign = nChannelAssign;
			switch (assign)
			{
				case 1:
				case 3:
					nRtnVal = 2;
					break;
				case 4:
				case 5:
				case 6:
				case 7:
					nRtnVal = 4;
					break;
				case 8:
				case 9:
					nRtnVal = 6;
					break;
				case 10:
				case 11:
					nRtnVal = 8;
					break;
			}
			return nRtnVal;
		}
		public void nTestAdd(string esPath, int nAddlong, int nItem)
		{
			MUICaller cTestAdd = new MUICaller();
			cTestAdd.nTestAdd(esPath.ToString(), nAddlong, nItem);
		}

		/// <summary>
		/// Determine the channel assignment value
		/// </summary>
		/// <returns>True:Success/False:Failure</returns>
		public bool ChkLPCMMultiChannelAssignVal()
		{
			bool bOutFlg = true;

			return bOutFlg;
		}
		#region Properties

		/// <summary>
		/// Get the LPCM multi channel assigment value
		/// </summary>
		internal int nMultilpcmChAssign
		{
			get { return m_nMultilpcmChAssign; }
		}
		#endregion
	}
}
