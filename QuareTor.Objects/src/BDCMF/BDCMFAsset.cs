/*
 * Holds a Blu-ray asset as five section objects (general, disc info, title info, content
 * protection and process history), each built fresh by Init. The constructor sets the ID, name and
 * object type and then calls Init, so the sections are never null after construction. IsSame and
 * Copy both go through the five sections in the same fixed order, passing each to the matching
 * section of the other asset. The edited state is read from the general section alone. UseNoneFlg
 * wraps a two-value USE/NONE flag that can also be set from text.
 */
using System;
using QuareTor.Common;
using QuareTor.Objects.BD;

namespace QuareTor.Objects.BDCMF
{
	/// <summary>
	/// BD 
	/// </summary>
	[Serializable]
	public class BDCMFAsset : AssetObject
	{
		#region Nested class
		public class UseNoneFlg
		{
			public enum UseNone
			{
				USE,
				NONE
			}

			/// <summary>
			/// A flag made with the parameterless constructor starts as NONE.
			/// </summary>
			UseNone m_flg = UseNone.NONE;


			public UseNone Value
			{
				get { return m_flg; }
				set { m_flg = value; }
			}

			public string Text
			{
				get { return m_flg.ToString(); }
				set
				{
					// The match is exact and case-sensitive, so any other text, including "none"
					// or null, sets USE.
					if (value == UseNone.NONE.ToString())
					{
						m_flg = UseNone.NONE;
					}
					else
					{
						m_flg = UseNone.USE;
					}
				}
			}

			public UseNoneFlg(UseNone flg)
			{
				m_flg = flg;
			}

			public UseNoneFlg()
			{
			}
		}
		#endregion

		#region Property
		public BDCMF_General BDCMF_General
		{
			get { return m_General; }
		}

		public BDCMF_DiscInfo BDCMF_DiscInfo
		{
			get { return m_DiscInfo; }
		}

		/// <summary>
		/// Title情報
		/// </summary>
		public BDCMF_TitleInfo BDCMF_TitleInfo
		{
			get { return m_TitleInfo; }
		}

		public BDCMF_ContentProtection BDCMF_ContentProtection
		{
			get { return m_ContentProtection; }
		}

		public BDCMF_ProcessHistory BDCMF_ProcessHistory
		{
			get { return m_ProcessHistory; }
		}

		#endregion
		public BDCMFAsset(long id)
		{
			this.ID = id;
			this.Name = "BDCMF";
			this.m_objectType = ObjectType.BDCMF;
			// Init has to run here because the five section fields start as null, and IsSame, Copy
			// and IsAlreadyEdited would otherwise dereference null.
			this.Init();
		}

		private BDCMF_General m_General = null;
		private BDCMF_DiscInfo m_DiscInfo = null;
		private BDCMF_TitleInfo m_TitleInfo = null;
		private BDCMF_ContentProtection m_ContentProtection = null;
		private BDCMF_ProcessHistory m_ProcessHistory = null;

		/// <summary>
		/// 初期化処理
		/// </summary>
		public void Init()
		{
			// Calling Init again later replaces all five sections and discards what they held.
			this.m_General = new BDCMF_General();
			this.m_DiscInfo = new BDCMF_DiscInfo();
			this.m_TitleInfo = new BDCMF_TitleInfo();
			this.m_ContentProtection = new BDCMF_ContentProtection();
			this.m_ProcessHistory = new BDCMF_ProcessHistory();
		}

		/// <summary>
		/// Comparers two object instances
		/// </summary>
		public bool IsSame(BDCMFAsset asset)
		{
			// General check
			if ( ! this.m_General.IsSame(asset.BDCMF_General))
				return false;

			// DiscInfo check
			if ( ! this.m_DiscInfo.IsSame(asset.BDCMF_DiscInfo))
				return false;

			// Title check
			if ( ! this.m_TitleInfo.IsSame(asset.BDCMF_TitleInfo))
				return false;

			// ContentProtection check
			if ( ! this.m_ContentProtection.IsSame(asset.BDCMF_ContentProtection))
				return false;

			// ProcessHistory check
			if ( ! this.m_ProcessHistory.IsSame(asset.BDCMF_ProcessHistory))
				return false;

			// Reached only when all five section comparisons return true.
			return true;
		}

		/// <summary>
		/// Copy the specfied BDCMFAsset
		/// </summary>
		/// <param name="asset">BDCMFAsset</param>
		public void Copy(BDCMFAsset asset) 
		{
			// Each existing section takes its values through its own Copy, so the section objects
			// stay the same and asset must not be null.
			this.m_General.Copy(asset.BDCMF_General);
			this.m_DiscInfo.Copy(asset.BDCMF_DiscInfo);
			this.m_TitleInfo.Copy(asset.BDCMF_TitleInfo);
			this.m_ContentProtection.Copy(asset.BDCMF_ContentProtection);
			this.m_ProcessHistory.Copy(asset.BDCMF_ProcessHistory);
		}

		/// <summary>
		/// Return whether or not the specified BD has edited or not
		/// </summary>
		public bool IsAlreadyEdited
		{
			get { return this.m_General.IsAlreadyEdited; }
		}
	}
}
