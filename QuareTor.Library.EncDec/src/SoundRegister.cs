/*
 * Keeps one sound asset per byte sound ID. The constructor preloads the project's existing sounds,
 * and Regist returns the cached asset for an ID or creates one through the asset factory and
 * caches it, so repeated calls with one ID share a single asset.
 */
using System;
using System.Collections;

using QuareTor.Common;
using QuareTor.Client.ProjectManager;
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;

namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// Registers sound assets by sound ID.
	/// </summary>
	public class SoundRegister
	{
		private AssetFactory	m_assetFactory	 = null;
		private SortedList		m_soundAssetArray = null;

		public SoundRegister( AssetFactory assetFactory, ProjectMng pmng)
		{
			m_assetFactory = assetFactory;
			MakeSoundAssetArray( pmng);
		}


		/// <summary>
		/// Described releasing the allocated resources.
		/// </summary>
		public void Dispose()
		{
			if( m_soundAssetArray != null)
			{
				m_soundAssetArray.Clear();
				m_soundAssetArray = null;
			}
		}

		public AuthAppResult Regist( byte soundID, out SoundAsset soundAsset)
		{
			AuthAppResult ret = new AuthAppResult( AuthAppResultCode.Success );
			soundAsset = null;

			if( m_soundAssetArray.Contains( soundID))
			{
				soundAsset = (SoundAsset) m_soundAssetArray[soundID];
			}
			else
			{
				// If the factory fails, nothing is cached and soundAsset stays null.
				if( !(ret = m_assetFactory.NewSound( ref soundAsset)).IsResultSuccess)
				{
					return ret;
				}

				m_soundAssetArray.Add( soundID, soundAsset);
			}

			return ret;
		}
		
		private void MakeSoundAssetArray( ProjectMng pmng)
		{
			m_soundAssetArray = new SortedList();
			ArrayList al = null;
			// A null list from the project manager leaves the cache empty, so every ID is then
			// created on demand.
			if( (al = pmng.GetSoundAll()) == null)
			{
				return;
			}

			for( int i = 0; i < al.Count; i++)
			{
				SoundAsset soundAsset = (SoundAsset) al[i];
				// When two project sounds share an ID, the first one in list order is kept.
				if( !m_soundAssetArray.Contains( (byte)soundAsset.SoundID))
				{
					// Keys are boxed bytes both here and in Regist, because a SortedList cannot
					// compare keys of different types.
					m_soundAssetArray.Add( (byte)soundAsset.SoundID, soundAsset);
				}
			}
		}
	}
}
