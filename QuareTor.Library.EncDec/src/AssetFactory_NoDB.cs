/*
 * Builds several asset types directly instead of through the project manager and numbers them from
 * the shared counter m_id. The counter starts at 0 and goes up by one per object, so the first
 * epoch gets 0 and a window made after it gets 1. These overrides do not add their objects to the
 * pending list, so AddAsset commits only assets from the inherited New methods or
 * ObjectAddToAssetList. Still images also skip the project manager, because the constructor turns
 * RegistStillImage off.
 */
using QuareTor.Objects.Asset;
using QuareTor.Common.Error;
using QuareTor.Client.ProjectManager;

namespace QuareTor.Library.EncDec
{
	/// <summary>
	/// AssetFactory_NoDB のまとめの説明です。
	/// </summary>
	public class AssetFactory_NoDB : AssetFactory
	{
		/// <summary>
		/// 
		/// </summary>
		public long m_id = 0;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="pmng"></param>
		public AssetFactory_NoDB(ProjectMng pmng):base(pmng, null)
		{
            // With this off, NewStillImage goes through NewStillImage_NoAddDB unless a caller sets
            // RegistStillImage back to true.
            m_registStillImage = false;//Iris1231なかったので、追加した。
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="asset"></param>
		/// <returns></returns>
		public override AuthAppResult NewPGEpoch(ref PGEpoch asset)
		{
			asset = new PGEpoch(0, null);
			asset.ID = m_id++;
			asset.IsVirtual = false;
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="asset"></param>
		/// <returns></returns>
		public override AuthAppResult NewPGDisplaySet(ref PGDisplaySet asset)
		{
			asset = new PGDisplaySet(0, null, EpochFlag.EpochStart);
			asset.ID = m_id++;
			asset.IsVirtual = false;
			// The display set also gets a fresh page, and that page is not given an ID from m_id.
			asset.Page = new PGPage(0, null);
			asset.Page.IsVirtual = false;
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="asset"></param>
		/// <returns></returns>
		public override AuthAppResult NewCompositionObject(ref CompositionObject asset)
		{
			asset = new CompositionObject(0, null);
			asset.ID = m_id++;
			asset.IsVirtual = false;
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="asset"></param>
		/// <returns></returns>
		public override AuthAppResult NewPalette(ref IGPGPalette asset)
		{
			asset = new IGPGPalette(0, null);
			asset.ID = m_id++;
			asset.IsVirtual = false;
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="asset"></param>
		/// <returns></returns>
		public override AuthAppResult NewODS(ref OdsAsset asset)
		{
			asset = new OdsAsset(0, null, true, null);
			asset.ID = m_id++;
			asset.IsVirtual = false;
			asset.ParentFolderID = -10;//Iris236 昔のコードが復活していました。
			// As in the base version, the ODS goes into the ODS list, but here it never enters the
			// pending list.
			m_assetList_ods.Add(asset);
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="asset"></param>
		/// <returns></returns>
		public override AuthAppResult NewWindow(ref Window asset)
		{
			asset = new Window(0, null);
			asset.ID = m_id++;
			asset.IsVirtual = false;
			return new AuthAppResult(AuthAppResultCode.Success);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="image"></param>
		/// <param name="codingType"></param>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public override AuthAppResult NewStillImage(ref StillImage image, CodingType codingType, string filePath)
		{
			AuthAppResult result = base.NewStillImage(ref image, codingType, filePath);
			if (result.IsResultSuccess)
			{
				// The counter ID replaces whatever ID the base path produced, including one from
				// the project manager if RegistStillImage was set back to true.
				image.ID = m_id++;
			}
			return result;
		}

		public override AuthAppResult GetNewStillImage(ref StillImage image, CodingType codingType, string filePath)
		{
			// The base method never adds the image to the pending list, so only the ID is added
			// here.
			AuthAppResult result = base.GetNewStillImage(ref image, codingType, filePath);
			if (result.IsResultSuccess)
			{
				image.ID = m_id++;
			}
			return result;
		}
         
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public override AuthAppResult AddAsset()
		{
			// With no project manager there is nothing to commit through, so success is returned
			// and the pending list is left as it is.
			if(m_pmng != null)
			{
				return base.AddAsset();
			}
			else
			{
				return new AuthAppResult(AuthAppResultCode.Success);
			}
		}
	
	}
}
