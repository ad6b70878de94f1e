/*
 * Describes a title's technical format: one run-time string and lists of aspect ratios, subtitle
 * languages, supported audio and tempo strings. Each list has Get, Add and Set methods in the same
 * pattern, with Add checking a 256-character limit and Set storing the caller's list. TitleInfo
 * holds one FormatType through SetFormat.
 */
using System.Collections;

namespace QuareTor.Xml.MetadataMaker
{
	/// <summary>
	/// Summary description for FormatType.
	/// </summary>
	public class FormatType
	{
		protected ArrayList m_aspectRatio;
		protected string m_runTime;
		protected ArrayList m_subtitleLang;
		protected ArrayList m_supportedAudio;
		protected ArrayList m_tempo;

		public FormatType()
		{
			m_aspectRatio = new ArrayList();
			m_runTime = null;
			m_subtitleLang = new ArrayList();
			m_supportedAudio = new ArrayList();
			m_tempo = new ArrayList();
		}

		public ArrayList GetAspectRatio()
		{
			return m_aspectRatio;
		}

		public bool AddAspectRatio(string aspectRatio)
		{		
			if(aspectRatio.Length > 256) return false;
			m_aspectRatio.Add(aspectRatio);
			return true;
		}

		public bool SetAspectRatio(ArrayList aspectRatios)
		{
			m_aspectRatio = aspectRatios;
			return true;
		}

		public string GetRunTime()
		{
			return m_runTime;
		}

		public bool SetRunTime(string runTime)
		{
			// A run time over 256 characters returns false and keeps the old value.
			if(runTime.Length > 256) return false;
			m_runTime = runTime;
			return true;
		}

		public ArrayList GetSubtitleLang()
		{
			return m_subtitleLang;
		}

		public bool AddSubtitleLang(string subtitleLang)
		{		
			// Subtitle languages are also capped by count: the check comes before the add, so 288
			// entries is the most Add allows (with 287 present it passes, with 288 present it
			// fails).
			if((subtitleLang.Length > 256)||(m_subtitleLang.Count > 287)) return false;
			m_subtitleLang.Add(subtitleLang);
			return true;
		}

		public bool SetSubtitleLang(ArrayList subtitleLangs)
		{
			m_subtitleLang = subtitleLangs;
			return true;
		}

		public ArrayList GetSupportedAudio()
		{
			return m_supportedAudio;
		}

		public bool AddSupportedAudio(string supportedAudio)
		{		
			if(supportedAudio.Length > 256) return false;
			m_supportedAudio.Add(supportedAudio);
			return true;
		}

		public bool SetSupportedAudio(ArrayList supportedAudios)
		{
			m_supportedAudio = supportedAudios;
			return true;
		}

		public ArrayList GetTempo()
		{
			return m_tempo;
		}

		public bool AddTempo(string tempo)
		{		
			if(tempo.Length > 256) return false;
			m_tempo.Add(tempo);
			return true;
		}

		public bool SetTempo(ArrayList tempos)
		{
			m_tempo = tempos;
			return true;
		}
	}
}
