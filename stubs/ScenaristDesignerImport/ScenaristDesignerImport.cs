// Stand-in for Sonic.ScenaristDesignerImport, the maker's library that imports a menu design file
// of its designer tool into the project (not in this code, can't be had). It is not rebuilt: it
// reads no file and adds nothing; Import and Update answer NotValidScenaristDesignerFile, which the
// data engine reports as a failed import, and its lists stay empty.
using System.Collections;
using QuareTor.Client.ProjectManager;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;

namespace Sonic.ScenaristDesignerImport
{
	public class ScenaristDesignerImport
	{
		private ArrayList m_addedItems = new ArrayList();
		private ArrayList m_removedItems = new ArrayList();
		private ArrayList m_updatedItems = new ArrayList();
		private ArrayList m_warningStrings = new ArrayList();
		private ArrayList m_relatedObjectIDs = new ArrayList();

		public ScenaristDesignerImport(ProjectMng projectManager, long parentID, string fileName)
		{
		}

		public AuthAppResult Import()
		{
			return new AuthAppResult(AuthAppResultCode.NotValidScenaristDesignerFile);
		}

		public AuthAppResult Update()
		{
			return new AuthAppResult(AuthAppResultCode.NotValidScenaristDesignerFile);
		}

		public IAssetObject ParentAsset
		{
			get { return null; }
		}

		public ArrayList AddedItems
		{
			get { return m_addedItems; }
		}

		public ArrayList RemovedItems
		{
			get { return m_removedItems; }
		}

		public ArrayList UpdatedItems
		{
			get { return m_updatedItems; }
		}

		public ArrayList WarningStrings
		{
			get { return m_warningStrings; }
		}

		public ArrayList RelatedObjectIDs
		{
			get { return m_relatedObjectIDs; }
		}

		public bool IsUpdateImport
		{
			get { return false; }
		}
	}
}
