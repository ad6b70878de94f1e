using System;
using System.IO;
using System.Xml;
using MuxBase;
using MuxCommon;

namespace DBComp.dBparse
{
	//----- CwdxParse
	//=============================================================================
	// CwdxParse クラスのメンバ関数
	//=============================================================================
	/// <summary>
	/// XML 解析クラス
	/// CDBComp のサブスレッドから XML を解析する
	/// </summary>
	class CwdxParse : CMuxBase
	{
		//-------------------------------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="owner">呼び出し元の CDBComp</param>
		public CwdxParse(CDBComp owner, ErrorDelegate pED, WarningDelegate pWD) : base(pED, pWD)
		{
			m_owner = owner;
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// XML の解析
		/// Loads the XML; an unreadable or malformed file is raised as a MuxApplicationException.
		/// </summary>
		/// <param name="xmlFileName">xmlファイル名</param>
		/// <param name="outputPathName">設定ファイル格納パス</param>
		/// <param name="id">ID</param>
		/// <param name="notice">中断通知</param>
		/// <returns>true = 解析終了、false = 中断された</returns>
		public bool ParseXML(String xmlFileName, String outputPathName, int[] id, CNotice notice)
		{
			m_outputPathName = outputPathName;
			m_id = id;
			m_document = new XmlDocument();
			try
			{
				m_document.Load(xmlFileName);
			}
			catch (XmlException e)
			{
				ThrowMuxErr(MuxStatusCode.MUX_ERR_FRW_INVALID_STREAM_FILE, e.Message);
			}
			catch (Exception e)
			{
				if (	e is IOException
					||	e is UnauthorizedAccessException
					||	e is ArgumentException
					||	e is NotSupportedException)
				{
					ThrowMuxErr(MuxStatusCode.MUX_ERR_FRW_INVALID_FILE, e.Message);
				}
				throw;
			}

			// 中断要求があった場合は false を返す
			if (notice != null && notice.IsAborted())
			{
				return false;
			}
			return true;
		}

		#region メンバ変数群
		private CDBComp     m_owner;          // 呼び出し元
		private String      m_outputPathName; // 設定ファイル格納パス
		private int[]       m_id;             // ID
		private XmlDocument m_document;       // 解析した XML
		#endregion
	}
}
