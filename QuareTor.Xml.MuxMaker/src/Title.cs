/*
 * Collects the fields of one title for IndexTableWriter.AddTitle. Object type, access type and
 * both playback types live in one-byte arrays; their setters overwrite element 0 and raise a
 * matching flag. The movie object id is range-checked, while the bdjo file name has no flag, so
 * its presence is judged by being non-null. AddTitle needs the object and access types, plus
 * either the HDMV type with a movie object id or the BD-J type with a bdjo file name.
 */
namespace QuareTor.Xml.MuxMaker
{
	/// <summary>
	/// Title()の情報を追加クラス
	/// </summary>
	public class Title
	{
		protected byte []    titleAccessType;				//< Title()に含まれる[Title_access_type]
		protected ushort     titleMobjIdRef;				//< Title()に含まれる[Title_mobj_id_ref]

		/// <summary>
		/// Each flag is false until its setter runs, letting AddTitle tell an unset field from a
		/// value of 0.
		/// </summary>
		protected bool       titleAccessTypeFlg;			//< Title()に含まれる[Title_access_type]設定フラグ
		protected bool       titleMobjIdRefFlg;				//< Title()に含まれる[Title_mobj_id_ref]設定フラグ

		protected byte[] m_titleObjectType;
		protected byte[] m_hdmvTitlePlaybackType;
		protected byte[] m_bdjTitlePlaybackType;
		protected string m_titleBdjoFileName;
		protected bool   m_titleObjectTypeFlg;
		protected bool   m_hdmvTitlePlaybackTypeFlg;
		protected bool   m_bdjTitlePlaybackTypeFlg;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Title()
		{
			titleAccessTypeFlg = false;
			titleMobjIdRefFlg  = false;

			// Each array has exactly one element, which the setters write in place. The getters
			// return this same instance, so a caller holding an array sees later changes.
			titleAccessType = new byte[1];
			m_titleObjectType = new byte[1];
			m_hdmvTitlePlaybackType = new byte[1];
			m_bdjTitlePlaybackType  = new byte[1];
			m_titleBdjoFileName = null;

			m_titleObjectTypeFlg = false;
			m_hdmvTitlePlaybackTypeFlg = false;
			m_bdjTitlePlaybackTypeFlg = false;
		}

		/// <summary>
		/// Title_access_typeをsetする
		/// </summary>
		public void SetTitleAccessType(byte titleAccessType)
		{
			this.titleAccessType[0] = titleAccessType;
			titleAccessTypeFlg = true;
		}

		public byte[] GetTitleAccessType()
		{
			return titleAccessType;
		}

		public bool IsTitleAccessTypeFlg()
		{
			return titleAccessTypeFlg;
		}

		/// <summary>
		/// Title_mobj_id_refをsetする
		/// </summary>
		public bool SetTitleMobjIdRef(ushort titleMobjIdRef) 
		{
			// Accepts 0 to 1000. A value of 1001 returns false and leaves both the stored id and
			// its flag as they were.
			if (titleMobjIdRef > 1000) {
				return false;
			}
			this.titleMobjIdRef = titleMobjIdRef;
			titleMobjIdRefFlg = true;
			
			return true;
		}

		public ushort GetTitleMobjIdRef()
		{
			return titleMobjIdRef;
		}

		public bool IsTitleMobjIdRefFlg()
		{
			return titleMobjIdRefFlg;
		}

		public void SetTitleObjectType(byte titleObjectType)
		{
			m_titleObjectType[0] = titleObjectType;
			m_titleObjectTypeFlg = true;
		}

		public byte[] GetTitleObjectType()
		{
			return m_titleObjectType;
		}

		public bool IsTitleObjectTypeFlg()
		{
			return m_titleObjectTypeFlg;
		}

		public void SetHdmvTitlePlaybackType(byte hdmvTitlePlaybackType)
		{
			m_hdmvTitlePlaybackType[0] = hdmvTitlePlaybackType;
			m_hdmvTitlePlaybackTypeFlg = true;
		}

		public byte[] GetHdmvTitlePlaybackType()
		{
			return m_hdmvTitlePlaybackType;
		}

		public bool IsHdmvTitlePlaybackTypeFlg()
		{
			return m_hdmvTitlePlaybackTypeFlg;
		}

		public void SetBdjTitlePlaybackType(byte bdjTitlePlaybackType)
		{
			m_bdjTitlePlaybackType[0] = bdjTitlePlaybackType;
			m_bdjTitlePlaybackTypeFlg = true;
		}

		public byte[] GetBdjTitlePlaybackType()
		{
			return m_bdjTitlePlaybackType;
		}

		public bool IsBdjTitlePlaybackTypeFlg()
		{
			return m_bdjTitlePlaybackTypeFlg;
		}

		public bool SetTitleBdjoFileName(string titleBdjoFileName)
		{
			// The name must be exactly 5 characters; null or any other length returns false and
			// keeps the previous name. For example, "00001" is accepted and "0001" is not.
			if (titleBdjoFileName == null || titleBdjoFileName.Length != 5) {
				return false;
			}
			m_titleBdjoFileName = titleBdjoFileName;
			return true;
		}

		public string GetTitleBdjoFileName()
		{
			return m_titleBdjoFileName;
		}
	}
}
