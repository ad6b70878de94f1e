/*
 * Collects contributor names by role, with one ArrayList of strings per role and the same three
 * methods for each role: Get returns the live list, Add appends one name after checking its
 * length, and Set swaps in the caller's list. All nine lists start empty rather than null, so Get
 * returns null only after Set was given null. The 256-character limit is checked only in Add;
 * lists passed to Set, or changed through the list Get returns, are stored as given.
 */
using System.Collections;

namespace QuareTor.Xml.MetadataMaker
{
	/// <summary>
	/// Descr: Root DiscInfo, TitleInfo...
	/// Name : Metadata Authoring Tool For DiscLib - ContributorType
	/// </summary>
	public class ContributorType
	{
		protected ArrayList m_editor;
		protected ArrayList m_execProducer;
		protected ArrayList m_cg;
		protected ArrayList m_costumes;
		protected ArrayList m_sound;
		protected ArrayList m_musicBy;
		protected ArrayList m_perfomer;
		protected ArrayList m_principalArtist;
		protected ArrayList m_organization;

		/// <summary>
		/// Every list is created here, so callers can Add without first calling Set.
		/// </summary>
		public ContributorType()
		{
			m_editor = new ArrayList();
			m_execProducer = new ArrayList();
			m_cg = new ArrayList();
			m_costumes = new ArrayList();
			m_sound = new ArrayList();
			m_musicBy = new ArrayList();
			m_perfomer = new ArrayList();	
			m_principalArtist = new ArrayList();
			m_organization = new ArrayList();
		}

		public ArrayList GetEditor()
		{
			return m_editor;
		}

		/// <summary>
		/// A name of exactly 256 characters is accepted and one of 257 is refused with false,
		/// leaving the list unchanged; a null name throws NullReferenceException at the Length
		/// check.
		/// </summary>
		public bool AddEditor(string editor)
		{		
			if(editor.Length > 256) return false;
			m_editor.Add(editor);
			return true;
		}

		/// <summary>
		/// Stores the caller's ArrayList itself, not a copy, so later changes the caller makes to
		/// it show up here; the return value is always true.
		/// </summary>
		public bool SetEditor(ArrayList editor)
		{
			m_editor = editor;
			return true;
		}

		public ArrayList GetExecProducer()
		{
			return m_execProducer;
		}

		public bool AddExecProducer(string execProducer)
		{		
			if(execProducer.Length > 256) return false;
			m_execProducer.Add(execProducer);
			return true;
		}

		public bool SetExecProducer(ArrayList execProducer)
		{
			m_execProducer = execProducer;
			return true;
		}

		public ArrayList GetCG()
		{
			return m_cg;
		}

		public bool AddCG(string cg)
		{		
			if(cg.Length > 256) return false;
			m_cg.Add(cg);
			return true;
		}

		public bool SetCG(ArrayList cg)
		{
			m_cg = cg;
			return true;
		}

		public ArrayList GetCostumes()
		{
			return m_costumes;
		}

		public bool AddCostumes(string costumes)
		{		
			if(costumes.Length > 256) return false;
			m_costumes.Add(costumes);
			return true;
		}

		public bool SetCostumes(ArrayList costumes)
		{
			m_costumes = costumes;
			return true;
		}	

		public ArrayList GetSound()
		{
			return m_sound;
		}

		public bool AddSound(string sound)
		{		
			if(sound.Length > 256) return false;
			m_sound.Add(sound);
			return true;
		}

		public bool SetSound(ArrayList sound)
		{
			m_sound = sound;
			return true;
		}

		public ArrayList GetMusicBy()
		{
			return m_musicBy;
		}

		public bool AddMusicBy(string musicBy)
		{		
			if(musicBy.Length > 256) return false;
			m_musicBy.Add(musicBy);
			return true;
		}

		public bool SetMusicBy(ArrayList musicBy)
		{
			m_musicBy = musicBy;
			return true;
		}

		/// <summary>
		/// The Perfomer spelling is used in the field and in all three method names, so callers
		/// must match it.
		/// </summary>
		public ArrayList GetPerfomer()
		{
			return m_perfomer;
		}

		public bool AddPerfomer(string perfomer)
		{		
			if(perfomer.Length > 256) return false;
			m_perfomer.Add(perfomer);
			return true;
		}

		public bool SetPerfomer(ArrayList perfomer)
		{
			m_perfomer = perfomer;
			return true;
		}

		public ArrayList GetPrincipalArtist()
		{
			return m_principalArtist;
		}

		public bool AddPrincipalArtist(string principalArtist)
		{		
			if(principalArtist.Length > 256) return false;
			m_principalArtist.Add(principalArtist);
			return true;
		}

		public bool SetPrincipalArtist(ArrayList principalArtist)
		{
			m_principalArtist = principalArtist;
			return true;
		}

		public ArrayList GetOrganization()
		{
			return m_organization;
		}

		public bool AddOrganization(string organization)
		{		
			if(organization.Length > 256) return false;
			m_organization.Add(organization);
			return true;
		}

		public bool SetOrganization(ArrayList organization)
		{
			m_organization = organization;
			return true;
		}
	}
}
