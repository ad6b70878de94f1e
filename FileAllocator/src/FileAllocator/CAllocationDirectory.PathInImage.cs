using System;

namespace FileAllocator
{
	/// <summary>
	/// ディレクトリ情報管理クラス (path in the image and the kind of directory)
	/// </summary>
	public partial class CAllocationDirectory
	{
		/// <summary>
		/// Sets the path of this directory in the image from its parent's: the root (no parent)
		/// is \, a child of the root \NAME, any other \PARENT\NAME.
		/// </summary>
		private void SetPathInImage()
		{
			CAllocationDirectory parentDir = m_pParentDir as CAllocationDirectory;
			if (parentDir == null)
			{
				m_pathInImage = "\\";
			}
			else if (parentDir.PathInImage == "\\")
			{
				m_pathInImage = "\\" + FileName;
			}
			else
			{
				m_pathInImage = parentDir.PathInImage + "\\" + FileName;
			}
		}

		/// <summary>
		/// \BDMV\STREAM: the directory of the clip AV stream files.
		/// </summary>
		public bool IsStreamDirectory
		{
			get { return String.Compare(m_pathInImage, "\\BDMV\\STREAM", true) == 0; }
		}

		/// <summary>
		/// The backup copies: \BDMV\BACKUP, \CERTIFICATE\BACKUP and \AACS\DUPLICATE, with the
		/// directories under them.
		/// </summary>
		public bool IsBackUpDirectory
		{
			get
			{
				return IsUnder("\\BDMV\\BACKUP")
					|| IsUnder("\\CERTIFICATE\\BACKUP")
					|| IsUnder("\\AACS\\DUPLICATE");
			}
		}

		/// <summary>
		/// \AACS and the directories under it.
		/// </summary>
		public bool IsAACSDirectory
		{
			get { return IsUnder("\\AACS"); }
		}

		/// <summary>
		/// \CERTIFICATE and the directories under it.
		/// </summary>
		public bool IsCertDirectory
		{
			get { return IsUnder("\\CERTIFICATE"); }
		}

		// true when this directory is pPath or lies under it (case ignored)
		private bool IsUnder(string pPath)
		{
			if (m_pathInImage == null)
			{
				return false;
			}
			return String.Compare(m_pathInImage, pPath, true) == 0
				|| m_pathInImage.StartsWith(pPath + "\\", StringComparison.OrdinalIgnoreCase);
		}
	}
}
