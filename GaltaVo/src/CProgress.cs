/*
 * Holds the progress and current file name of two layers, plus error and abort flags, with a mutex
 * for shared access.
 */
namespace GaltaVo {
using System;
using System.Threading;

/// <summary>CProgressのメンバ変数</summary>
public partial class CProgress
{
	/// <summary>EndNoticeで通知されたエラー</summary>
	bool		m_bError;
	/// <summary>中断</summary>
	bool		m_bAborted;
	/// <summary>進捗（[0]:レイヤ0、[1]:レイヤ1）</summary>
	float[]		m_fpProgress;
	/// <summary>処理中ファイル名（[0]:レイヤ0、[1]:レイヤ1）</summary>
	string[]	m_pFileName;
	Mutex		m_pMutex;

	/// <summary>
	/// Starts with no error and no abort, progress 0.0 for both layers and null file names.
	/// </summary>
	public CProgress()
	{
		m_bError = false;
		m_bAborted = false;
		m_fpProgress = new float[2];
		m_pFileName = new string[2];
		m_pMutex = new Mutex();
	}
}
}
