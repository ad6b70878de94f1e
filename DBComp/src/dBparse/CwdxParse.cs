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
		/// Loads the XML and works its database descriptor: an index table is written as
		/// index.bdmv under outputPathName; each clip of a clip descriptor gets its EP map. An
		/// unreadable or malformed file, or a missing intermediate file, is raised as a
		/// MuxApplicationException.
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

			XmlElement root = m_document.DocumentElement;
			try
			{
				switch (root.LocalName)
				{
					case "IndexTableFile":
						CParseIndex index = new CParseIndex();
						index.Parse(root);
						index.Write(Path.Combine(outputPathName, "index.bdmv"));
						break;
					case "CLIPDescriptorFile":
						foreach (XmlElement clpi in root.SelectNodes("*[local-name()='CLPI']"))
						{
							// 中断要求があった場合は false を返す
							if (notice != null && notice.IsAborted())
							{
								return false;
							}
							ParseClip(clpi);
						}
						break;
				}
			}
			catch (MuxApplicationException)
			{
				throw;
			}
			catch (Exception e)
			{
				ThrowMuxErr(MuxStatusCode.OSError, xmlFileName + ": " + e.Message);
			}

			// 中断要求があった場合は false を返す
			if (notice != null && notice.IsAborted())
			{
				return false;
			}
			return true;
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// One clip of the descriptor, when its number is among m_id (or m_id is null): its
		/// EP map is made from the clip's intermediate files with the marks SetMoviePlayLists
		/// gathered for it, and its table counts go to the play lists that use it.
		/// </summary>
		private void ParseClip(XmlElement clpi)
		{
			string clipName = clpi.GetAttribute("FileName");
			int number;
			if (m_id != null && !(Int32.TryParse(clipName, out number) && Array.IndexOf(m_id, number) >= 0))
			{
				return;
			}
			CParseClipDescriptor clip = new CParseClipDescriptor(this, Path.Combine(m_owner.AuiPathName, clipName));
			clip.Parse(clpi, m_owner.m_MarkLists == null ? null : m_owner.m_MarkLists.GetMarkList(clipName));

			uint fine = 0, coarse = 0;
			foreach (CParseClipDescriptor.Stream_PID_entry pid in clip.Data.cpi.cpi_data.ep_map.loop_stream_PID_entries)
			{
				fine += pid.number_of_EP_fine_entries;
				coarse += pid.number_of_EP_coarse_entries;
			}
			if (m_owner.m_EpMapPlayLists == null)
			{
				return;
			}
			foreach (CalPlayList playList in m_owner.m_EpMapPlayLists)
			{
				foreach (CalClip calClip in playList.ClipInPL)
				{
					if (calClip.ClipName == clipName)
					{
						calClip.FineTables = fine;
						calClip.CoarseTables = coarse;
					}
				}
			}
		}

		#region メンバ変数群
		private CDBComp     m_owner;          // 呼び出し元
		private String      m_outputPathName; // 設定ファイル格納パス
		private int[]       m_id;             // ID
		private XmlDocument m_document;       // 解析した XML
		#endregion
	}
}
