using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using MuxBase;
using MuxCommon;

namespace FileAllocator
{
	/// <summary>
	/// The AACS Content Certificate (ContentNNN.cer): construction, and the hashes of the files it
	/// certifies (SHA-1, 20 bytes each).
	/// </summary>
	public partial class CContentCertFile
	{
		private const string UNIT_KEY_FILE_NAME = "Unit_Key_RO.inf";
		private const string MANIFEST_FILE_NAME = "mcmf.xml";
		private const string BDJ_ROOT_CERT_FILE_NAME = "app.discroot.crt";
		private const int HASH_SIZE = 20;

		public CContentCertFile(ErrorDelegate pED, WarningDelegate pWD) : base(pED, pWD)
		{
			m_contentHashTable = null;
			m_UKInf = null;
			m_files = null;
			m_allocFile = null;
			m_layerNo = 0;
			m_busEncryptionEnabled = false;
		}

		/// <summary>
		/// The layer number in the file name must be a layer of the disc: 0, or 1 when there is a
		/// layer break.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckLayerNo()
		{
			byte numOfLayers = (m_contentHashTable.LayerBreakLBN == 0U) ? (byte)1 : (byte)2;
			if (m_layerNo < numOfLayers)
			{
				return true;
			}

			string msg = string.Format("The layer number {0} is not a layer of the disc. {1}", m_layerNo, m_path);
			m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL, this, msg);
			ThrowMuxErr((MuxStatusCode)2002, msg);
			return false;
		}

		/// <summary>
		/// The hash of the managed copy manifest file (\AACS\mcmf.xml); zeros when the disc has
		/// none.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool WriteManifestHash()
		{
			byte[] hash = new byte[HASH_SIZE];
			CAllocationFile file = FindFileAACS(MANIFEST_FILE_NAME, false);
			if (file != null && !CreateFileHash(file.FilePath, hash))
			{
				return false;
			}

			return Write(hash);
		}

		/// <summary>
		/// The hash of the BD-J root certificate (\CERTIFICATE\app.discroot.crt); zeros when the
		/// disc has none.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool WriteBDJRootCertHash()
		{
			byte[] hash = new byte[HASH_SIZE];
			CAllocationFile file = FindFileCert(BDJ_ROOT_CERT_FILE_NAME, false);
			if (file != null && !CreateFileHash(file.FilePath, hash))
			{
				return false;
			}

			return Write(hash);
		}

		/// <summary>
		/// Reads the CPS unit key file (\AACS\Unit_Key_RO.inf), which gives the number of CPS units.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CreateUKInfFileObject()
		{
			CAllocationFile file = FindFileAACS(UNIT_KEY_FILE_NAME, false);
			if (file == null)
			{
				string msg = string.Format("There is no {0}.", UNIT_KEY_FILE_NAME);
				m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL, this, msg);
				ThrowMuxErr((MuxStatusCode)2002, msg);
				return false;
			}

			m_UKInf = new CUKInfFile(ErrDelegate, WngDelegate);
			m_UKInf.SetError(m_pError);
			m_UKInf.SetPath(file.FilePath);
			return m_UKInf.ReadInfo();
		}

		/// <summary>
		/// The usage rule files (\AACS\CPSUnitNNNNN.cci) of CPS units 1 to the number in the unit key
		/// file, in unit order, leaving out those not found; null when none is found.
		/// </summary>
		private ArrayList MakeCciFileList()
		{
			ArrayList list = new ArrayList();
			for (int unitNo = 1; unitNo <= m_UKInf.NumOfCPSUnit; unitNo++)
			{
				CAllocationFile file = FindFileAACS(GetCciFileName(unitNo), false);
				if (file != null)
				{
					list.Add(file);
				}
			}

			return (list.Count == 0) ? null : list;
		}

		/// <summary>
		/// Every CPS unit of the unit key file must have its usage rule file, and every stream file
		/// must belong to one of those units (0: none given).
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckCPSUnitNoAndCci()
		{
			string msg = null;
			ushort numOfCPSUnit = m_UKInf.NumOfCPSUnit;
			if (numOfCPSUnit == 0)
			{
				msg = "There is no CCI File.";
			}

			for (int unitNo = 1; msg == null && unitNo <= numOfCPSUnit; unitNo++)
			{
				if (FindFileAACS(GetCciFileName(unitNo), false) == null)
				{
					msg = string.Format("There is no CCI File. {0}", GetCciFileName(unitNo));
				}
			}

			for (int i = 0; msg == null && i < m_files.Count; i++)
			{
				CAllocationFile file = m_files[i] as CAllocationFile;
				if (file != null && file.IsStreamFile && file.CpsUnitNo > numOfCPSUnit)
				{
					msg = string.Format("The CPS unit number {0} of {1} is not in {2}.", file.CpsUnitNo, file.FileName, UNIT_KEY_FILE_NAME);
				}
			}

			if (msg == null)
			{
				return true;
			}

			m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL, this, msg);
			ThrowMuxErr((MuxStatusCode)2002, msg);
			return false;
		}

		/// <summary>
		/// Puts the SHA-1 hash of the file into hash (20 bytes).
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CreateFileHash(string path, byte[] hash)
		{
			byte[] value;
			try
			{
				using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
				using (SHA1 sha1 = SHA1.Create())
				{
					value = sha1.ComputeHash(fs);
				}
			}
			catch (Exception ex)
			{
				m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL, this, ex.Message);
				m_pError.SetErrorPath(path);
				ThrowMuxErr((MuxStatusCode)2002, ex.Message);
				return false;
			}

			Array.Copy(value, hash, HASH_SIZE);
			return true;
		}

		// e.g. CPSUnit00001.cci for unit 1
		private static string GetCciFileName(int unitNo)
		{
			return string.Format("CPSUnit{0:D5}.cci", unitNo);
		}
	}
}
