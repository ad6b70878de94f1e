/*
 * Builds the AACS-named binary and XML files for one disc image in a target folder, and separately
 * computes the size each of those files should have. Each CreateXxx method checks the
 * AACSInfoAsset, then either assembles the file's bytes in an ArrayList or writes a zero-filled
 * file of a configured length with CreateDummyFile. The bytes are assembled with AddReservedData
 * and the big-endian ConvertNum overloads. The finished file is then copied into a DUPLICATE
 * subfolder beside it. Failures come back as AuthAppResult values, remapped to a code naming the
 * file, and CreateAllAACSFile stops at the first one. The static GetXxxFileSize methods compute
 * sizes by arithmetic alone, and GetAACSFileSize picks one of them by file name.
 */
using System;
using System.IO;
using QuareTor.Common.Error;
using QuareTor.Objects.CPS;
using System.Xml;

namespace QuareTor.Library.CPS
{
	/// <summary>
	/// 拡張用ファイルを作成する
	/// </summary>
	public class CPSFile
	{
		/// <summary>
		/// The class has no fields, so every method works only from its arguments and one instance
		/// can be reused for any number of folders.
		/// </summary>
		public CPSFile()
		{
		}

		#region public関数
		/// <summary>
		/// 全てのAACSファイルを作成する
		/// </summary>
		/// <param name="aacsInfo">AACS情報</param>
		/// <param name="folderPath">作成先フォルダのパス</param>
		/// <returns></returns>
		public AuthAppResult CreateAllAACSFile(AACSInfoAsset aacsInfo, string folderPath)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
	
			// Content xxx.cerファイル
			result = CreateContentCertificateFile(aacsInfo, folderPath);
			// Each step returns as soon as one fails, so later files are not written, while files
			// already written by earlier steps stay on disk together with their DUPLICATE copies.
			if(!result.IsResultSuccess)return result;

			// ContentRevocation.lstファイル
			result = CreateContentRevocationListFile(aacsInfo, folderPath);
			if(!result.IsResultSuccess)return result;

			// ContentHash xxx.tblファイル
			result = CreateContentHashTableFile(aacsInfo, folderPath);
			if(!result.IsResultSuccess)return result;

			// MediaKeyBlock （RO/RW）ファイル
			result = CreateMediaKeyBlockFile(aacsInfo, folderPath);
			if(!result.IsResultSuccess)return result;

			// Unit_Key_RO.infファイル
			result = CreateCPSUnitKeyFile(aacsInfo, folderPath);
			if(!result.IsResultSuccess)return result;
			
			// CPSUnit xxxxx.cciファイル
			result = CreateCPSUnitUsageFile(aacsInfo, folderPath);
			if(!result.IsResultSuccess)return result;

			// SKB x.infファイル
			result = CreateSequenceKeyBlockFile(aacsInfo, folderPath);
			if(!result.IsResultSuccess)return result;

			// mcmf.xmlファイル
			if(aacsInfo.IsCreateManagedCopyManifestFile)
			{
				// When the manifest flag is off, the method returns the result of the Sequence Key
				// Block step.
				result = CreateManagedCopyManifestFile(aacsInfo, folderPath);
			}

			return result;
		}

		/// <summary>
		/// Contentxxx.cerファイルを作成する
		/// </summary>
		/// <param name="aacsInfo">AACS情報</param>
		/// <param name="folderPath">作成先フォルダのパス</param>
		/// <returns></returns>
		public AuthAppResult CreateContentCertificateFile(AACSInfoAsset aacsInfo, string folderPath)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			byte[] ContentData = null;

			#region エラーチェック
			if(null == aacsInfo)
			{
				result.Code = AuthAppResultCode.AACS_FileAccessError_ContentCertificate;
				return result;
			}

			// A null or empty certificate list is rejected before any file is written.
			if(null == aacsInfo.ContentCertificateList || 0 == aacsInfo.ContentCertificateList.Count)
			{
				result.Code = AuthAppResultCode.AACS_InvalidContentCertificate;
				return result;
			}
			#endregion

			// The loop count comes from Total_Number_of_Layers, not from the list's Count, so the
			// list is expected to hold at least that many entries. When the layer count is zero or
			// less, no file is written and the initial Error result is returned.
			for(int layerNum=0; layerNum<aacsInfo.Total_Number_of_Layers; layerNum++)
			{
				// Each entry is type-tested before the cast on the next line, so a foreign object
				// in the list gives the certificate-specific error code instead of an exception.
				if(!(aacsInfo.ContentCertificateList[layerNum] is ContentCertificate))
				{
					result.Code = AuthAppResultCode.AACS_InvalidContentCertificate;
					return result;
				}

				ContentCertificate contentCertificate = (ContentCertificate)aacsInfo.ContentCertificateList[layerNum];

				// Content xxx.cerファイルを配置するbyte配列を作成
				result = SetContentCertificateData(aacsInfo, contentCertificate, ref ContentData);
				if(!result.IsResultSuccess)return result;

				// Content xxx.cerファイルを作成
				string layer = string.Format("{0:D3}", layerNum);
				string fileName = "Content" + layer + ".cer";
				string filePath = Path.Combine(folderPath, fileName);

				// Both a write failure and the copy failure below are reported with the same
				// file-access code, so the caller cannot tell which one happened.
				result = CreateFile(filePath, ContentData);
				if(!result.IsResultSuccess)
				{
					result.Code = AuthAppResultCode.AACS_FileAccessError_ContentCertificate;
					return result;
				}
				result = CopyFileToDuplicateFolder(filePath);
				if(!result.IsResultSuccess)
				{
					result.Code = AuthAppResultCode.AACS_FileAccessError_ContentCertificate;
					return result;
				}
			}

			return result;
		}

		/// <summary>
		/// ContentRevocation.lstファイルを作成
		/// </summary>
		/// <param name="aacsInfo">AACS情報</param>
		/// <param name="folderPath">作成先フォルダのパス</param>
		/// <returns></returns>
		public AuthAppResult CreateContentRevocationListFile(AACSInfoAsset aacsInfo, string folderPath)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			
			#region エラーチェック
			if(null == aacsInfo)
			{
				result.Code = AuthAppResultCode.AACS_FileAccessError_ContentRevocationList;
				return result;
			}
			// The upper limit 0x01000000 is 16,777,216 bytes, inclusive.
			if(aacsInfo.ContentRevocationListFileSize < 0x00000000 ||
				0x01000000 < aacsInfo.ContentRevocationListFileSize)
			{
				result.Code = AuthAppResultCode.AACS_InvalidContentRevocationListFileSize;
				return result;
			}
			#endregion

			// ContentRevocation.lstファイルを作成
			string filePath = Path.Combine(folderPath, "ContentRevocation.lst");
			// The file is all zero bytes, exactly ContentRevocationListFileSize long, which is the
			// same value GetContentRevocationListFileSize reports.
			result = CreateDummyFile(filePath, aacsInfo.ContentRevocationListFileSize);
			// CreateDummyFile reports failure only by setting Error, so this check catches the
			// same cases as IsResultSuccess.
			if(AuthAppResultCode.Error == result.Code)
			{
				result.Code = AuthAppResultCode.AACS_FileAccessError_ContentRevocationList;
				return result;
			}
			result = CopyFileToDuplicateFolder(filePath);
			if(!result.IsResultSuccess)
			{
				result.Code = AuthAppResultCode.AACS_FileAccessError_ContentRevocationList;
				return result;
			}

			return result;
		}

		/// <summary>
		/// ContentHash XXX.tblファイルを作成
		/// </summary>
		/// <param name="aacsInfo">AACS情報</param>
		/// <param name="folderPath">作成先フォルダのパス</param>
		/// <returns></returns>
		public AuthAppResult CreateContentHashTableFile(AACSInfoAsset aacsInfo, string folderPath)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			
			#region エラーチェック
			if(null == aacsInfo)
			{
				result.Code = AuthAppResultCode.AACS_FileAccessError_ContentHashTable;
				return result;
			}
			#endregion

			// One file per layer: two layers give ContentHash000.tbl and ContentHash001.tbl.
			for(int layerNum=0; layerNum<aacsInfo.Total_Number_of_Layers; layerNum++)
			{
				// ContentHash xxx.tblファイルを作成
				string layerNo = string.Format("{0:D3}", layerNum);
				string filePath = Path.Combine(folderPath, "ContentHash" + layerNo + ".tbl");
				// A requested size of 0 makes CreateDummyFile write no bytes, so each hash table
				// is an empty file, matching the 0 returned by GetContentHashTableFileSize.
				result = CreateDummyFile(filePath, 0);
				if(!result.IsResultSuccess)
				{
					result.Code = AuthAppResultCode.AACS_FileAccessError_ContentHashTable;
					return result;
				}
				result = CopyFileToDuplicateFolder(filePath);
				if(!result.IsResultSuccess)
				{
					result.Code = AuthAppResultCode.AACS_FileAccessError_ContentHashTable;
					return result;
				}
			}

			return result;
		}

		/// <summary>
		/// MediaKeyBlock ファイル(MKB_RO.inf、MKB_RW.inf)を作成
		/// </summary>
		/// <param name="aacsInfo">AACS情報</param>
		/// <param name="folderPath">作成先フォルダのパス</param>
		/// <returns></returns>
		public AuthAppResult CreateMediaKeyBlockFile(AACSInfoAsset aacsInfo, string folderPath)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			
			#region エラーチェック
			if(null == aacsInfo)
			{
				result.Code = AuthAppResultCode.AACS_FileAccessError_MediaKeyBlock;
				return result;
			}
			#endregion

			// MKB_RO.infファイルを作成
			string filePath = Path.Combine(folderPath, "MKB_RO.inf");
			// The RO file is written and copied before the RW file is started, so a failure here
			// leaves no MKB_RW.inf. Neither size is range-checked in this method.
			result = CreateDummyFile(filePath, aacsInfo.MediaKeyBlockRoFileSize);
			if(!result.IsResultSuccess)
			{
				result.Code = AuthAppResultCode.AACS_FileAccessError_MediaKeyBlock;
				return result;
			}
			result = CopyFileToDuplicateFolder(filePath);
			if(!result.IsResultSuccess)
			{
				result.Code = AuthAppResultCode.AACS_FileAccessError_MediaKeyBlock;
				return result;
			}

			// MKB_RW.infファイルを作成
			filePath = Path.Combine(folderPath, "MKB_RW.inf");
			result = CreateDummyFile(filePath, aacsInfo.MediaKeyBlockRwFileSize);
			if(!result.IsResultSuccess)
			{
				result.Code = AuthAppResultCode.AACS_FileAccessError_MediaKeyBlock;
				return result;
			}
			result = CopyFileToDuplicateFolder(filePath);
			if(!result.IsResultSuccess)
			{
				result.Code = AuthAppResultCode.AACS_FileAccessError_MediaKeyBlock;
				return result;
			}

			return result;
		}

		/// <summary>
		/// CPS Unit情報ファイル(Unit_Key_RO.inf)を作成
		/// </summary>
		/// <param name="aacsInfo">AACS情報</param>
		/// <param name="folderPath">作成先フォルダのパス</param>
		/// <returns></returns>
		public AuthAppResult CreateCPSUnitKeyFile(AACSInfoAsset aacsInfo, string folderPath)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			byte[] cpsUnitKeyData = null;

			#region エラーチェック
			if(null == aacsInfo)
			{
				result.Code = AuthAppResultCode.AACS_FileAccessError_CPSUnitKeyFile;
				return result;
			}
			#endregion

			// CPS Unit情報ファイル(Unit_Key_RO.inf)を配置するbyte配列を作成
			result = SetCpsUnitKeyData(aacsInfo, ref cpsUnitKeyData);
			if(!result.IsResultSuccess)return result;

			// CPS Unit情報ファイル(Unit_Key_RO.inf)を作成
			string filePath = Path.Combine(folderPath, "Unit_Key_RO.inf");
			result = CreateFile(filePath, cpsUnitKeyData);
			if(!result.IsResultSuccess)
			{
				result.Code = AuthAppResultCode.AACS_FileAccessError_CPSUnitKeyFile;
				return result;
			}
			result = CopyFileToDuplicateFolder(filePath);
			if(!result.IsResultSuccess)
			{
				result.Code = AuthAppResultCode.AACS_FileAccessError_CPSUnitKeyFile;
				return result;
			}

			return result;
		}

		/// <summary>
		/// CPS Unit Usageファイル(CPSUnitxxxxx.cci)を作成
		/// </summary>
		/// <param name="aacsInfo">AACS情報</param>
		/// <param name="folderPath">作成先フォルダのパス</param>
		/// <returns></returns>
		public AuthAppResult CreateCPSUnitUsageFile(AACSInfoAsset aacsInfo, string folderPath)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			
			#region エラーチェック
			if(null == aacsInfo)
			{
				result.Code = AuthAppResultCode.AACS_FileAccessError_CPSUnitUsageFile;
				return result;
			}
			// At least one CPS unit is required, otherwise no .cci file could be produced.
			if(null == aacsInfo.CPSUnitInfoAssetList || 0 == aacsInfo.CPSUnitInfoAssetList.Count)
			{
				result.Code = AuthAppResultCode.AACS_InvalidCPSUnitInfoAsset;
				return result;
			}
			#endregion

			// CPSUnit XXXXX.cciファイルを作成
			foreach(CPSUnitInfoAsset cpsUnitInfo in aacsInfo.CPSUnitInfoAssetList)
			{
				byte[] cpsUnitUsageData = null;

				result = SetCPSUnitUsageData(cpsUnitInfo, ref cpsUnitUsageData);
				if(!result.IsResultSuccess)return result;

				// CPSUnit XXXXX.cciファイルを作成
				string cpsUnitNo = string.Format("{0:D5}", cpsUnitInfo.CpsUnitNo);
				string filePath = Path.Combine(folderPath, "CPSUnit" + cpsUnitNo + ".cci");
				result = CreateFile(filePath, cpsUnitUsageData);
				if(!result.IsResultSuccess)
				{
					result.Code = AuthAppResultCode.AACS_FileAccessError_CPSUnitUsageFile;
					return result;
				}
				result = CopyFileToDuplicateFolder(filePath);
				if(!result.IsResultSuccess)
				{
					result.Code = AuthAppResultCode.AACS_FileAccessError_CPSUnitUsageFile;
					return result;
				}
			}

			return result;
		}

		/// <summary>
		/// Sequence Key Block情報ファイル(SKBx.inf)を作成
		/// </summary>
		/// <param name="aacsInfo">AACS情報</param>
		/// <param name="folderPath">作成先フォルダのパス</param>
		/// <returns></returns>
		public AuthAppResult CreateSequenceKeyBlockFile(AACSInfoAsset aacsInfo, string folderPath)
		{
			// This starts as Success, unlike most creators here, so an SKBNumber of 0 returns
			// Success without writing any file.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			#region エラーチェック
			if(null == aacsInfo)
			{
				result.Code = AuthAppResultCode.AACS_FileAccessError_SequenceKeyBlock;
				return result;
			}
			#endregion

			// Numbering is 1-based and not padded: SKBNumber 3 gives SKB1.inf, SKB2.inf and
			// SKB3.inf, all with the same SequenceKeyBlockFileSize.
			for(int skbCount=1; skbCount<=aacsInfo.SKBNumber; skbCount++)
			{
				// SKBx.infファイルを作成
				string filePath = Path.Combine(folderPath, "SKB" + skbCount.ToString() + ".inf");
				result = CreateDummyFile(filePath, aacsInfo.SequenceKeyBlockFileSize);
				if(!result.IsResultSuccess)
				{
					result.Code = AuthAppResultCode.AACS_FileAccessError_SequenceKeyBlock;
					return result;
				}
				result = CopyFileToDuplicateFolder(filePath);
				if(!result.IsResultSuccess)
				{
					result.Code = AuthAppResultCode.AACS_FileAccessError_SequenceKeyBlock;
					return result;
				}
			}

			return result;
		}

		/// <summary>
		/// 拡張用ファイルMCUALLを作成
		/// </summary>
		/// <param name="aacsInfo">AACS情報</param>
		/// <param name="folderPath">作成先フォルダのパス</param>
		/// <returns></returns>
		public AuthAppResult CreateManagedCopyManifestFile(AACSInfoAsset aacsInfo, string folderPath)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			#region エラーチェック
			if(null == aacsInfo)
			{
				result.Code = AuthAppResultCode.AACS_FileAccessError_ManagedCopyManifestFile;
				return result;
			}
			#endregion

			// The outer try turns any exception, whether from creating the writer or from the
			// copy, into the manifest file-access code.
			try
			{
				// A null or empty ContentID stops the manifest with Error, and no mcmf.xml is
				// written.
				if("" == aacsInfo.ContentID || null == aacsInfo.ContentID)
				{
					result.Code = AuthAppResultCode.Error;
					return result;
				}

				XmlTextWriter m_xtw = null;
				string filePath = Path.Combine(folderPath, "mcmf.xml");

				try
				{
					// xmlファイルを作成
					m_xtw = new XmlTextWriter(filePath, System.Text.Encoding.UTF8);
					m_xtw.Formatting = Formatting.Indented;

					m_xtw.WriteStartDocument();
					m_xtw.WriteStartElement("mcmfManifest");
					m_xtw.WriteAttributeString("xmlns", null, "http://www.aacsla.com/2006/02/bdmcManifest");
					// The contentID attribute is a fixed hex prefix followed directly by the
					// ContentID text. Plain string concatenation is used, so no numeric conversion
					// or length check is applied.
					m_xtw.WriteAttributeString("contentID", "0x80000000" + aacsInfo.ContentID);
					m_xtw.WriteStartElement("MCUALL");
					// The quote characters are part of the element text, so each DirectoryName
					// value is written with literal double quotes around the path.
					m_xtw.WriteElementString("DirectoryName", '"' + "BDMV/PLAYLIST" + '"');
					m_xtw.WriteElementString("DirectoryName", '"' + "BDMV/CLIPINF" + '"');
					m_xtw.WriteElementString("DirectoryName", '"' + "BDMV/STREAM" + '"');
					// The first WriteEndElement closes MCUALL and the second closes the root
					// mcmfManifest element, so the order must stay paired with the two
					// WriteStartElement calls.
					m_xtw.WriteEndElement();
					m_xtw.WriteEndElement();
					m_xtw.WriteEndDocument();
				}
				finally
				{
					if(null != m_xtw)
					{
						// Closing the writer flushes it, so the copy below sees the complete file.
						// The finally block runs even when writing throws, before the outer catch
						// maps the exception.
						m_xtw.Close();
					}
				}

				result = CopyFileToDuplicateFolder(filePath);
				if(!result.IsResultSuccess)
				{
					result.Code = AuthAppResultCode.AACS_FileAccessError_ManagedCopyManifestFile;
					return result;
				}
			}
			catch(System.Exception)
			{
				result.Code = AuthAppResultCode.AACS_FileAccessError_ManagedCopyManifestFile;
			}

			return result;
		}

		/// <summary>
		/// ファイルサイズ取得
		/// </summary>
		/// <param name="fileName">ファイル名</param>
		/// <param name="aacsInfo">AACS情報</param>
		/// <returns></returns>
		public static ulong GetAACSFileSize(string fileName, AACSInfoAsset aacsInfo)
		{
			ulong fileSize = 0;

			if(null == aacsInfo)
				return fileSize;
			
			// Content xxx.cerファイル
			if(fileName.StartsWith("Content") && fileName.EndsWith(".cer"))
			{
				// Layer 0 is always used, whatever digits the name carries, so "Content001.cer" is
				// sized from the first layer's certificate.
				return GetContentCertificateFileSize(aacsInfo, 0);
			}

			// CPSUnit xxxxx.cciファイル
			if(fileName.StartsWith("CPSUnit") && fileName.EndsWith(".cci"))
			{
				return GetCPSUnitUsageFileSize(fileName, aacsInfo);
			}

			// SKB x.infファイル
			if(fileName.StartsWith("SKB") && fileName.EndsWith(".inf"))
			{
				return GetSequenceKeyBlockFileSize(fileName, aacsInfo);
			}

			// ContentHash xxx.tblファイル
			if(fileName.StartsWith("ContentHash") && fileName.EndsWith(".tbl"))
			{
				return GetContentHashTableFileSize(aacsInfo);
			}

			// ContentRevocation.lstファイル
			// MediaKeyBlock （RO/RW）ファイル
			// Unit_Key_RO.infファイル
			// Segment_Key.infファイル
			// mcmf.xmlファイル
			switch(fileName)
			{
				case "ContentRevocation.lst":
					fileSize = GetContentRevocationListFileSize(aacsInfo);
					break;

				case "MKB_RO.inf":
					fileSize = GetMediaKeyBlockRoFileSize(aacsInfo);
					break;

				case "MKB_RW.inf":
					fileSize = GetMediaKeyBlockRwFileSize(aacsInfo);
					break;

				case "Unit_Key_RO.inf":
					fileSize = GetCPSUnitKeyFileSize(aacsInfo);
					break;

				case "Segment_Key.inf":
					fileSize = GetSegmentKeyFileSize(aacsInfo);
					break;

				case "mcmf.xml":
					fileSize = GetManagedCopyManifestFileSize(aacsInfo);
					break;

				default:
					break;
			}

			return fileSize;
		}

		/// <summary>
		/// Content xxx.cerファイルのファイルサイズを取得
		/// </summary>
		/// <param name="aacsInfo">AACS情報</param>
		/// <param name="layerNumber">レイヤー番号</param>
		/// <returns></returns>
		public static ulong GetContentCertificateFileSize(AACSInfoAsset aacsInfo, byte layerNumber)
		{
			ulong fileSize = 0;

			// A layer number at or beyond the layer count returns 0 without touching the list.
			if(aacsInfo.Total_Number_of_Layers <= layerNumber)
				return fileSize;

			ContentCertificate contentCertificate = (ContentCertificate)aacsInfo.ContentCertificateList[layerNumber];

			// 版数
			fileSize++;
			// Reserved
			fileSize++;
			// Total_Number_of_HashUnits
			fileSize += 4;
			// Total_Number_of_Layers
			fileSize++;
			// Layer_Number
			fileSize++;
			// Reserved
			fileSize += 4;
			// Number_of_Digests
			fileSize += 2;
			// ApplicantID
			fileSize += 2;
			// ContentSequenceNumber
			fileSize += 4;
			// MinimumCRLVersion
			fileSize += 2;
			// Reserved
			fileSize += 2;
			// Number_of_CPSUnits
			fileSize += 2;
			// Content_Key
			fileSize += 20;
			// reserved
			fileSize += 20;
			// Number_of_UsageStructures
			fileSize += 2;

			// The fixed fields above total 68 bytes. This adds 20 bytes per CPS unit, then 8 per
			// digest and 40 for the signature. With 1 unit and 2 digests the total is 68+20+16+40
			// = 144, the same count SetContentCertificateData produces.
			for(int cpsUnitLoop=0; cpsUnitLoop<aacsInfo.GetCPSUnitNum(); cpsUnitLoop++)
			{
				// CPS_Unit_Usage_File_Hash_Value
				fileSize += 20;
			}

			for(int digestLoop=0; digestLoop<contentCertificate.Number_of_Digests; digestLoop++)
			{
				// CPS_Digest
				fileSize += 8;
			}

			// ECDSA_Signature
			fileSize += 40;

			return fileSize;
		}

		/// <summary>
		/// ContentRevocation.lstファイルのサイズを取得
		/// </summary>
		/// <param name="aacsInfo">AACS情報</param>
		/// <returns></returns>
		public static ulong GetContentRevocationListFileSize(AACSInfoAsset aacsInfo)
		{
			// Returns the configured value directly, so this size and the file written by
			// CreateContentRevocationListFile always agree.
			return aacsInfo.ContentRevocationListFileSize;
		}

		/// <summary>
		/// ContentHash xxx.tblファイルのサイズを取得
		/// </summary>
		/// <param name="aacsInfo">AACS情報</param>
		/// <returns></returns>
		public static ulong GetContentHashTableFileSize(AACSInfoAsset aacsInfo)
		{
			ulong fileSize = 0;

			// Hash_Value
			fileSize += 0;

			// Reports 0, which matches the empty ContentHash files written by
			// CreateContentHashTableFile.
			return fileSize;
		}

		/// <summary>
		/// MediaKeyBlock （RO)ファイルのサイズを取得
		/// </summary>
		/// <param name="aacsInfo">AACS情報</param>
		/// <returns></returns>
		public static ulong GetMediaKeyBlockRoFileSize(AACSInfoAsset aacsInfo)
		{
			ulong fileSize = 0;

			// Same configured size that CreateMediaKeyBlockFile passes to CreateDummyFile for
			// MKB_RO.inf.
			fileSize = aacsInfo.MediaKeyBlockRoFileSize;

			return fileSize;
		}

		/// <summary>
		/// MediaKeyBlock （RW)ファイルのサイズを取得
		/// </summary>
		/// <param name="aacsInfo">AACS情報</param>
		/// <returns></returns>
		public static ulong GetMediaKeyBlockRwFileSize(AACSInfoAsset aacsInfo)
		{
			ulong fileSize = 0;

			// Same configured size used when writing MKB_RW.inf.
			fileSize = aacsInfo.MediaKeyBlockRwFileSize;

			return fileSize;
		}

		/// <summary>
		/// Unit_key_RO.infファイルのサイズを取得
		/// </summary>
		/// <param name="aacsInfo">AACS情報</param>
		/// <returns></returns>
		public static ulong GetCPSUnitKeyFileSize(AACSInfoAsset aacsInfo)
		{
			ulong fileSize = 0;

			// レングス
			fileSize += 4;
			// reserved
			fileSize += 12;
			// version_number
			fileSize += 1;
			// Crypto_type
			fileSize += 1;
			// Flags
			fileSize += 2;

			// Mirrors the single pass of SetCpsUnitKeyData: 20 header bytes plus 6 here give 26,
			// then 4 bytes per title. With 3 titles that is 38, padded to 48.
			for(int cps_UnitNo=0; cps_UnitNo<1; cps_UnitNo++)
			{
				// TM_and_FP
				fileSize += 2;
				// Exceptional_Titles
				fileSize += 2;
				// Number_of_CPS_Unit_Titles
				fileSize += (uint)2;

				for(int titleCnt=0; titleCnt<(int)aacsInfo.GetTitleNumExceptTM_FP(); titleCnt++)
				{
					// TitleBDFilesetID
					fileSize += 2;
					// CPS_Unit_Number_Valid
					fileSize += 2;
				}
			}

			// padding
			if(0!= fileSize%16)fileSize += 16-fileSize%16;
			// reserved
			fileSize += 2;
			// CPS_Unit_Table_Start_Address
			fileSize += 14;

			// After the 16-byte count and reserved block, each CPS unit adds 48 bytes for its
			// three 16-byte address fields. With 3 titles and 1 unit: 48+16+48 = 112, which the
			// final padding rounds up to 65,536.
			for(int CPS_UnitNo=0; CPS_UnitNo<aacsInfo.GetCPSUnitNum(); CPS_UnitNo++)
			{
				fileSize += 16;
				fileSize += 16;
				fileSize += 16;
			}

			// padding
			if(0!=fileSize%0x10000)fileSize += 0x10000-fileSize%0x10000;

			return fileSize;
		}

		/// <summary>
		/// CPSUnit xxxxx.cciファイルのサイズリストを取得
		/// </summary>
		/// <param name="aacsInfo">AACS情報</param>
		/// <returns></returns>
		public static System.Collections.ArrayList GetCPSUnitUsageFileSizeList(AACSInfoAsset aacsInfo)
		{
			// One boxed ulong per CPS unit, each 2+14+2032+2+14+2032 = 4096 bytes. Entries follow
			// the order of the unit count, not unit numbers.
			System.Collections.ArrayList cci_fileSizeList = new System.Collections.ArrayList();

			for(int cpsUnitLoop=0; cpsUnitLoop<aacsInfo.GetCPSUnitNum(); cpsUnitLoop++)
			{
				ulong cci_fileSize = 0;

				// ファイルヘッダ部
				// Number_of_PrimaryCCILoops
				cci_fileSize += 2;
				// Reserved
				cci_fileSize += 14;
				// 予備の1016個分のCCIがまとめてreservedとして2032byte埋められる
				// reserved
				cci_fileSize += 2032;

				// プライマリーCCI部
				// Number_of_Primary_CCI_Loops
				cci_fileSize += 2;
				// Reserved
				cci_fileSize += 14;
				// CCIが入る
				// Reserved
				cci_fileSize += 2032;

				// ファイルサイズをArrayListに入れる
				cci_fileSizeList.Add(cci_fileSize);
			}

			return cci_fileSizeList;
		}

		/// <summary>
		/// Segment_Key.infファイルのサイズを取得
		/// </summary>
		/// <param name="aacsInfo">AACS情報</param>
		/// <returns></returns>
		public static ulong GetSegmentKeyFileSize(AACSInfoAsset aacsInfo)
		{
			ulong fileSize = 0;

			// Returns 0 when the SKB flag is off. Otherwise it returns 2 + SKBNumber × 0x44000: 2
			// SKBs give 2 + 557,056 = 557,058.
			if(aacsInfo.IsUseSKBFlag())
			{
				// reserved
				fileSize += 2;
				// Number_of_SKB
				fileSize += (ulong)(aacsInfo.SKBNumber * 0x44000);
			}

			return fileSize;
		}

		/// <summary>
		/// mcmfファイルのサイズを取得
		/// </summary>
		/// <param name="aacsInfo">AACS情報</param>
		/// <returns></returns>
		public static ulong GetManagedCopyManifestFileSize(AACSInfoAsset aacsInfo)
		{
			ulong fileSize = 0;

			// A fixed 1024 is reported, whatever length of XML CreateManagedCopyManifestFile
			// actually writes.
			fileSize = 1024;

			return fileSize;
		}
		#endregion

		#region プライベート関数
			
		/// <summary>
		/// ファイル作成
		/// </summary>
		/// <param name="filePath">作成するファイルのパス</param>
		/// <param name="fileData">ファイルデータ</param>
		/// <returns></returns>
		private AuthAppResult CreateFile(string filePath, byte[] fileData)
		{
			// Starts as Success, and only the catch below changes it, so every exception counts as
			// a failure.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			FileStream fs = null;
			BinaryWriter bw = null;

			//fileDataをファイルに書込む
			try
			{
				// 指定されたパスにファイルを新規作成
				fs = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.Read);

				// バイナリライタ作成
				bw = new BinaryWriter(fs);

				// ファイルにデータを書込
				bw.Write(fileData, 0, fileData.Length);
			}
			catch(System.Exception)
			{
				// Any exception, including a null fileData, is reported as Error. The streams
				// are still closed by the finally block.
				result.Code = AuthAppResultCode.Error;
			}
			finally
			{
				// Closing the BinaryWriter also closes the stream under it. The second Close then
				// has no further effect.
				if(null != bw)bw.Close();
				if(null != fs)fs.Close();
			}

			return result;
		}

		/// <summary>
		/// 拡張ファイルをDUPLICATEフォルダにコピーする
		/// </summary>
		/// <param name="filePath">コピー対象ファイルのパス</param>
		/// <returns></returns>
		private AuthAppResult CopyFileToDuplicateFolder(string filePath)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// 指定したフォルダの下にDUPLICATEフォルダが存在なければ新規作成
			try
			{
				// The copy goes into a DUPLICATE subfolder of the file's own folder:
				// out\Content000.cer is copied to out\DUPLICATE\Content000.cer.
				string folderPath		= Path.GetDirectoryName(filePath);
				string fileName			= Path.GetFileName(filePath);
				string copyFolderPath	= Path.Combine(folderPath, "DUPLICATE");

				// The folder is created when needed, so the first copy in an empty output folder
				// also succeeds.
				if(!Directory.Exists(copyFolderPath))
				{
					Directory.CreateDirectory(copyFolderPath);
				}

				// Overwrite is enabled, so running the creators again replaces earlier copies
				// instead of failing.
				File.Copy(filePath, Path.Combine(copyFolderPath, fileName), true);
			}
			catch(System.Exception)
			{
				result.Code = AuthAppResultCode.Error;
			}

			return result;
		}

		/// <summary>
		/// ダミーファイル作成
		/// </summary>
		/// <param name="filePath">作成するファイルのパス</param>
		/// <param name="fileSize">ファイルサイズ</param>
		/// <returns></returns>
		private AuthAppResult CreateDummyFile(string filePath, ulong fileSize)
		{
			// The file is written in 1024-byte blocks of zeros followed by one shorter tail, so
			// any length can be produced without allocating the whole file.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			try
			{
				byte[] fileData = new byte[1024];
				System.Array.Clear(fileData, 0, fileData.Length);

				FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.Read);
				BinaryWriter binaryWriter = new BinaryWriter(fileStream);

				ulong sumFileSize = 0;

				// Full blocks are written only while another whole block still fits. For 2500
				// bytes, two blocks bring the total to 2048; for 2048, exactly two blocks; for 0,
				// none.
				while(fileSize >= sumFileSize+(ulong)fileData.Length)
				{
					binaryWriter.Write(fileData, 0, fileData.Length);
					sumFileSize += (ulong)fileData.Length;
				}

				// The tail is what remains below 1024: 452 bytes for 2500, and nothing for 2048 or
				// 0, which leaves an empty file.
				binaryWriter.Write(fileData, 0, (int)(fileSize-sumFileSize));

				binaryWriter.Close();
				fileStream.Close();
			}
			catch(System.Exception)
			{
				result.Code = AuthAppResultCode.Error;
			}

			return result;
		}

		#region contentCertificate処理系
		/// <summary>
		/// Content xxx.cerファイルを作成
		/// </summary>
		/// <param name="aacsInfo">AACS情報</param>
		/// <param name="contentCertificate">Content情報</param>
		/// <param name="contentData">Content（Content xxx.cerの中のContent部分）を格納するbyte配列</param>
		/// <returns></returns>
		private AuthAppResult SetContentCertificateData(
			AACSInfoAsset aacsInfo,
			ContentCertificate contentCertificate, 
			ref byte[] contentData)
		{
			// Bytes are collected as boxed values in an ArrayList in the order they appear in the
			// file, then copied into contentData at the end.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			System.Collections.ArrayList data = new System.Collections.ArrayList();

			#region version
			// 版数
			data.Add((byte)0x00);
			#endregion

			#region Reserved
			// Reserved
			this.AddReservedData(1, ref data);
			#endregion

			#region Total_Number_of_HashUnits
			// Total_Number_of_HashUnits
			data.AddRange(this.ConvertNum((uint)contentCertificate.Total_Number_of_HashUnits));
			#endregion

			#region Total_Number_of_Layers
			// Total_Number_of_Layers
			if(1!=aacsInfo.Total_Number_of_Layers && 2!=aacsInfo.Total_Number_of_Layers)
			{
				result.Code = AuthAppResultCode.AACS_InvalidTotalNumberofLayers;
				return result;
			}
			data.Add((byte)((byte)aacsInfo.Total_Number_of_Layers));
			#endregion

			#region Layer_Number
			// Layer_Number
			if(0!=contentCertificate.Layer_Number &&
				1!=contentCertificate.Layer_Number ||
				(1==aacsInfo.Total_Number_of_Layers && 0!=contentCertificate.Layer_Number))
			{
				result.Code = AuthAppResultCode.AACS_InvalidLayerNumber;
				return result;
			}
			data.Add((byte)((byte)contentCertificate.Layer_Number));
			#endregion

			#region Reserved
			// Reserved
			data.AddRange(this.ConvertNum((uint)(0)));
			#endregion

			#region Number_of_Digests
			// Number_of_Digests
			data.AddRange(this.ConvertNum((ushort)contentCertificate.Number_of_Digests));
			#endregion

			#region ApplicantID
			// ApplicantID
			data.AddRange(this.ConvertNum((ushort)contentCertificate.ApplicantID));
			#endregion

			#region ContentSequenceNumber
			// ContentSequenceNumber
			data.AddRange(this.ConvertNum((uint)contentCertificate.ContentSequenceNumber));
			#endregion

			#region MinimumCRLVersion
			// MinimumCRLVersion
			data.AddRange(this.ConvertNum((ushort)contentCertificate.MinimumCRLVersion));
			#endregion

			#region Reserved
			// Reserved
			this.AddReservedData(2, ref data);
			#endregion

			#region Content_Key Reserved Number_of_CPSUnits Content_key CPS_Unit_Usage_File_Hash_Value Number_of_UsageStructures
			// Content_Key + Reserved + Number_of_CPSUnits + Content_key + CPS_Unit_Usage_File_Hash_Value + Number_of_UsageStructures
			System.Collections.ArrayList usageData = new System.Collections.ArrayList();
			// Content_Key
			this.AddReservedData(20, ref usageData);
			// Reserved
			this.AddReservedData(20, ref usageData);
			// Number_of_CPSUnits
			int cps_unit_num = aacsInfo.GetCPSUnitNum();
			// At least one CPS unit is required, otherwise no usage-file hash entries would
			// follow.
			if(0 >= cps_unit_num)
			{
				result.Code = AuthAppResultCode.AACS_InvalidNumofCPSUnit;
				return result;
			}

			usageData.AddRange(this.ConvertNum((ushort)cps_unit_num));
			for(int count=0; count<cps_unit_num; count++)
			{
				// CPS_Unit_Usage_File_Hash_Value
				this.AddReservedData(20, ref usageData);
			}

			// The 2-byte prefix is the byte count of usageData, 42 + 20 per unit: 2 units give 82.
			// It is written immediately before those bytes.
			data.AddRange(this.ConvertNum((ushort)usageData.Count));
			data.AddRange(usageData);
			#endregion

			#region CPS_Digest
			// Each digest takes 8 zero bytes, matching the 8 per digest counted in
			// GetContentCertificateFileSize.
			for(int count=0; count<contentCertificate.Number_of_Digests; count++)
			{
				// CPS_Digest
				this.AddReservedData(8, ref data);
			}
			#endregion

			#region ECDSA_Signature
			// ECDSA_Signature
			this.AddReservedData(40, ref data);
			#endregion



			// The result is a fresh array sized to the collected bytes, replacing whatever the
			// caller passed through ref.
			contentData = new byte[data.Count];
			for(int count=0; count<data.Count; count++)
				contentData[count] = (byte)data[count];

			return result;
		}
		#endregion

		#region CPSUnitKey処理系
		/// <summary>
		/// CPS Unit情報ファイル(Unit_Key_RO.inf)を作成
		/// </summary>
		/// <param name="aacsInfo">AACS情報</param>
		/// <param name="cpsUnitKeyData">CPS Unit情報ファイル(Unit_Key_RO.inf)を格納するbyte配列</param>
		/// <returns></returns>
		private AuthAppResult SetCpsUnitKeyData(
			AACSInfoAsset aacsInfo,
			ref byte[] cpsUnitKeyData)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			System.Collections.ArrayList data = new System.Collections.ArrayList();

			#region reserved
			// The 4-byte Length is not added here: it is inserted at the front later, once the
			// padded size of this first section is known.
			this.AddReservedData(12, ref data);
			#endregion

			#region Version_Number
			// Version_Number
			data.Add((byte)0x01);
			#endregion

			#region Crypto_Type
			// Crypto_Type
			data.Add((byte)0x01);
			#endregion

			#region Flags
			// Flags
			if(aacsInfo.IsUseSKBFlag())
			{
				data.AddRange(this.ConvertNum((ushort)0x8000));
			}
			else
			{
				data.AddRange(this.ConvertNum((ushort)0x0000));
			}

			#endregion

			// The loop body runs exactly once.
			for(int cps_UnitNo=0; cps_UnitNo<1; cps_UnitNo++)
			{
				#region TM_and_FP
				// TM_and_FP
				int tm_fpNum = aacsInfo.GetCPSUnitNumberOfTitle(0xFFFF);
				if(-1==tm_fpNum)
				{
					result.Code = AuthAppResultCode.AACS_InvalidCPSUnitnumber;
					return result;
				}
				data.AddRange(this.ConvertNum((ushort)tm_fpNum));
				#endregion

				#region Exceptional_Titles
				// Exceptional_Titles
				int exceptional_Titles = aacsInfo.GetCPSUnitNumberOfTitle(0);
				if(-1==exceptional_Titles)
				{
					result.Code = AuthAppResultCode.AACS_InvalidCPSUnitnumber;
					return result;
				}
				data.AddRange(this.ConvertNum((ushort)exceptional_Titles));
				#endregion

				#region Number_of_CPS_Unit_Titles
				// Number_of_CPS_Unit_Titles
				int titleNumExceptTM_FP = aacsInfo.GetTitleNumExceptTM_FP();
				if(0>titleNumExceptTM_FP)
				{
					result.Code = AuthAppResultCode.AACS_InvalidTitleInfo;
					return result;
				}
				data.AddRange(this.ConvertNum((ushort)titleNumExceptTM_FP));
				#endregion

				// Each remaining title adds 4 bytes: a zeroed TitleBDFilesetID and its 2-byte CPS
				// unit number.
				System.Collections.ArrayList titleInfoExceptTM_FP = aacsInfo.GetTitleInfoListExceptTM_FP();
				if(null != titleInfoExceptTM_FP && 0 < titleInfoExceptTM_FP.Count)
				{
					foreach(TitleInfo titleInfo in titleInfoExceptTM_FP)
					{
						#region TitleBDFilesetID
						// TitleBDFilesetID
						this.AddReservedData(2, ref data);
						#endregion

						#region CPS_Unit_Number_Valid
						// CPS_Unit_Number_Valid
						int cps_Unit_Number_Valid = aacsInfo.GetCPSUnitNumberOfTitle(titleInfo.TitleBDID);
						if(-1==cps_Unit_Number_Valid)
						{
							result.Code = AuthAppResultCode.AACS_InvalidCPSUnitnumber;
							return result;
						}
						data.AddRange(this.ConvertNum((ushort)cps_Unit_Number_Valid));
						#endregion
					}
				}
			}

			#region padding
			// padding
			int paddingSize = 0x10 - (data.Count + 4) % 0x10;
			// paddingSize is between 1 and 16, and 16 means the section is already aligned, so
			// nothing is added then.
			if( 0 != paddingSize && 0x10 != paddingSize)
			{
				this.AddReservedData(paddingSize, ref data);
			}
			#endregion

			#region Length
			// Length
			int length = data.Count + 4;
			// The length counts itself and the padding. In the 3-title example it is 48, stored
			// big-endian in front of the 44 bytes built so far.
			data.InsertRange(0, this.ConvertNum((uint)length));
			#endregion

			#region Reserved
			// Reserved
			// Number_of_CPS_Unit_Table_Entries
			int cps_unit_num = aacsInfo.GetCPSUnitNum();
			if(0 >= cps_unit_num)
			{
				result.Code = AuthAppResultCode.AACS_InvalidNumofCPSUnit;
				return result;
			}
			data.AddRange(this.ConvertNum((ushort)cps_unit_num));
			this.AddReservedData(14, ref data);
			#endregion

			#region CPS_Unit_Table_Start_Address
			// Each CPS unit adds 48 zero bytes for its three start addresses.
			for(int count=0; count<aacsInfo.GetCPSUnitNum(); count++)
			{
				// Usage_Rule_Start_Address
				this.AddReservedData(16, ref data);
				// Hash_Value_Start_Address
				this.AddReservedData(16, ref data);
				// Key_List_Start_Address
				this.AddReservedData(16, ref data);
			}
			#endregion

			#region padding
			// padding
			paddingSize = 0x10000 - data.Count % 0x10000;
			if( 0 != paddingSize && 0x10000 != paddingSize)
			{
				this.AddReservedData(paddingSize, ref data);
			}
			#endregion



			cpsUnitKeyData = new byte[data.Count];
			for(int count=0; count<data.Count; count++)
				cpsUnitKeyData[count] = (byte)data[count];

			return result;
		}
		#endregion

		#region CPSUnit処理系
		/// <summary>
		/// CPS Unit Usage ファイルを作成
		/// </summary>
		/// <param name="cpsUnitInfo">CPSUnit情報</param>
		/// <param name="cpsUnitUsageData">CPS Unit Usage ファイルを格納するbyte配列</param>
		/// <returns></returns>
		private AuthAppResult SetCPSUnitUsageData(
			CPSUnitInfoAsset cpsUnitInfo, 
			ref byte[] cpsUnitUsageData)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			System.Collections.ArrayList data = new System.Collections.ArrayList();

			#region ファイルヘッダ部
			// CCIファイルヘッダ部
			CPSUnitUsageFile cpsUnitUsageFile = cpsUnitInfo.CPSUnitUsageFile;
			if(null == cpsUnitUsageFile)
			{
				result.Code = AuthAppResultCode.AACS_InvalidCPSUnitUsageFile;
				return result;
			}
			#region Number_of_Primary_CCI_Loops
			// Number_of_Primary_CCI_Loops
			data.AddRange(this.ConvertNum((ushort)cpsUnitUsageFile.NumberOfPrimaryCCILoops));
			#endregion

			#region Reserved
			// Reserved
			this.AddReservedData(14, ref data);
			#endregion

			#region Reserved
			// バッファ
			System.Collections.ArrayList cciAndOtherInfoBuff = new System.Collections.ArrayList();
			// One CCI entry is read for each primary loop, by index. A null or empty list, or an
			// entry of a different type, stops with the basic-CCI error code.
			for(int cciLoopCount=0; cciLoopCount<cpsUnitUsageFile.NumberOfPrimaryCCILoops; cciLoopCount++)
			{
				// chk。CCIExtensionは対応してない
				if(null == cpsUnitUsageFile.CCIAndOtherInfoList || 0 == cpsUnitUsageFile.CCIAndOtherInfoList.Count ||
					!(cpsUnitUsageFile.CCIAndOtherInfoList[cciLoopCount] is CCIandOtherInfo))
				{
					result.Code = AuthAppResultCode.AACS_InvalidBasicCCIForAACS;
					return result;
				}

				System.Collections.ArrayList cciAndOtherInfoData = null;

				CCIandOtherInfo cciAndoOtherInfo = (CCIandOtherInfo)cpsUnitUsageFile.CCIAndOtherInfoList[cciLoopCount];
				// The helper fills a new list that is appended to the shared buffer, so entries
				// follow one another in loop order.
				result = this.SetCCIandOtherInfoData(cciAndoOtherInfo, cpsUnitInfo, ref cciAndOtherInfoData);
				if(!result.IsResultSuccess)return result;

				cciAndOtherInfoBuff.AddRange(cciAndOtherInfoData);
			}
			#region Reserved
			// All entries together must fit in 2032 bytes. Each basic CCI entry carries a
			// 1024-byte title-type block plus at least 10 header bytes, so two entries already
			// exceed the limit.
			if(2032 < cciAndOtherInfoBuff.Count)
			{
				result.Code = AuthAppResultCode.AACS_InvalidCPSUnitUsageFile;
				return result;
			}
			// Zero padding brings the block to exactly 2032 bytes, so the file with primary loops
			// only is 2 + 14 + 2032 = 2048 bytes.
			this.AddReservedData((2032 - cciAndOtherInfoBuff.Count), ref cciAndOtherInfoBuff);
			#endregion
			data.AddRange(cciAndOtherInfoBuff);
			#endregion

			#region Optional
			// OPTIONAL
			if(0<cpsUnitUsageFile.NumberOfSecondaryCCILoops)
			{
				// Number_of_Secondary_CCI_Loops
				data.AddRange(this.ConvertNum((ushort)cpsUnitUsageFile.NumberOfSecondaryCCILoops));

				// Reserved
				this.AddReservedData(14, ref data);

				// Reserved
				System.Collections.ArrayList cciAndOtherInfoBuff2 = new System.Collections.ArrayList();
				for(int cciLoopCount=0; cciLoopCount<cpsUnitUsageFile.NumberOfSecondaryCCILoops; cciLoopCount++)
				{
					// chk。CCIExtensionは対応してない
				}
				#region Reserved
				this.AddReservedData(2032, ref cciAndOtherInfoBuff2);
				#endregion
				data.AddRange(cciAndOtherInfoBuff2);

				result.Code = AuthAppResultCode.AACS_FileAccessError_CPSUnitUsageFile;
				return result;
			}
			#endregion
			#endregion

			// Reached only when there are no secondary loops. The array holds the 2048 bytes built
			// above.
			cpsUnitUsageData = new byte[data.Count];
			for(int count=0; count<data.Count; count++)
				cpsUnitUsageData[count] = (byte)data[count];

			return result;
		}

		/// <summary>
		/// CCIandOtherInfoデータ(CCI/IBG Info/Copy Info/High-Resolution CCI/Suplemental Title Information/CCI Extension)を作成
		/// </summary>
		/// <param name="cciAndOtherInfo">CCIandOtherInfo情報</param>
		/// <param name="cpsUnitInfo">所属するCPSUnit情報</param>
		/// <param name="cciAndOtherInfoData">CCIandOtherInfoデータ(CCI/IBG Info/Copy Info/High-Resolution CCI/Suplemental Title Information/CCI Extension)を格納するarraylist</param>
		/// <returns></returns>
		private AuthAppResult SetCCIandOtherInfoData(
			CCIandOtherInfo cciAndOtherInfo, 
			CPSUnitInfoAsset cpsUnitInfo, 
			ref System.Collections.ArrayList cciAndOtherInfoData)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// The switch is on the entry's declared type field, and the cast below relies on that
			// field matching the entry's actual class.
			switch(cciAndOtherInfo.CCIAndOtherInfoType)
			{
				// BASIC SET of CCI for AACS
				case(DefineCpsValue.CCIAndOtherInfoType.BasicCCIForAACS):
				// Only the basic AACS CCI type is encoded. Every other type fails with
				// AACS_InvalidCCIAndOtherInfoType.
				result = this.SetBasicCCIforAACSData((BasicCCIForAACS)cciAndOtherInfo, cpsUnitInfo, ref cciAndOtherInfoData);
				break;

				// unsupport
				default:
				result.Code = AuthAppResultCode.AACS_InvalidCCIAndOtherInfoType;
				break;
			}

			return result;
		}

		/// <summary>
		/// Basic Set of CCI for AACSデータを作成
		/// </summary>
		/// <param name="basicCCIforAACS">BasicCCIforAACS情報(CCIandOtherInfo情報含む)</param>
		/// <param name="cpsUnitInfo">所属するCPSUnit情報</param>
		/// <param name="basicCCIforAACSData">Basic Set of CCI for AACSデータを格納するarraylist</param>
		/// <returns></returns>
		private AuthAppResult SetBasicCCIforAACSData(
			BasicCCIForAACS basicCCIforAACS, 
			CPSUnitInfoAsset cpsUnitInfo, 
			ref System.Collections.ArrayList basicCCIforAACSData)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			// A new list is always assigned, so whatever the caller passed through ref is
			// discarded.
			basicCCIforAACSData = new System.Collections.ArrayList();

			#region CCI and other Info
			// CCI And Other Info Type
			basicCCIforAACSData.AddRange(this.ConvertNum((ushort)basicCCIforAACS.CCIAndOtherInfoType));
			// CCI And Other Info Tersion
			basicCCIforAACSData.AddRange(this.ConvertNum(basicCCIforAACS.CCIAndOtherInfoVersion));
			// CCI And Other infoData Length
			basicCCIforAACSData.AddRange(this.ConvertNum((ushort)basicCCIforAACS.CCIAndOtherInfoDataLength));
			#endregion

			#region Copy Info
			// EPN
			ushort epn = 0;
			// The copy-info word is built from bits. For example, EPN unasserted, CCI 0,
			// high-definition analog ICT, no digital-only token and APS 0 give 0x0410, written as
			// 04 10.
			if(DefineCpsValue.EPN.EPN_Unasserted == basicCCIforAACS.EPN)epn |= (ushort)0x0400;
			// CCI
			ushort cci = 0;
			cci |= (ushort)basicCCIforAACS.CCI;
			// The CCI value is moved into the high byte: CCI 2 contributes 0x0200.
			epn |= (ushort)(cci<<8);
			// ICT
			if(DefineCpsValue.ImageConstraintToken.HighDefinitionAnalogForm == basicCCIforAACS.ImageConstraintToken)epn |= (ushort)0x0010;
			// Digital Only Token
			if(DefineCpsValue.DigitalOnlyToken.AllowedOnlyDigitalOutputs == basicCCIforAACS.DigitalOnlyToken)epn |= (ushort)0x0008;
			// APS
			epn |= (ushort)basicCCIforAACS.APS;
			// APS is ORed into the low bits unshifted, just before the word is written big-endian.
			basicCCIforAACSData.AddRange(ConvertNum(epn));
			#endregion

			#region Number of Titles
			// Number of Titles
			int cpsUnitTitleCount = 0;
			// The unit needs either titles or clips. A unit with clips but no titles passes, and
			// its title count may then be 0.
			if(null == cpsUnitInfo.TitleInfoList || 0 == cpsUnitInfo.TitleInfoList.Count)
			{
				if(null == cpsUnitInfo.ClipList || 0 == cpsUnitInfo.ClipList.Count)
				{
					result.Code = AuthAppResultCode.AACS_InvalidTitleInfo;
					return result;
				}
			}
			// The count excludes TM/FP titles and is written as 2 bytes. The bitmap below has one
			// bit per title counted here.
			cpsUnitTitleCount = cpsUnitInfo.GetTitleNumExceptTM_FP();
			basicCCIforAACSData.AddRange(this.ConvertNum((ushort)cpsUnitTitleCount));
			#endregion

			#region Type of Title
			// Reserved
			int loopCount;
			byte titleFlag = 0;
			System.Collections.ArrayList titleType = new System.Collections.ArrayList();
			// Titles are packed eight to a byte, first title in the high bit, with a 1 bit for
			// EnhancedTitle. With 10 titles where titles 0 and 9 are enhanced, the bytes are 0x80
			// and 0x40.
			for(loopCount=0; loopCount<cpsUnitTitleCount; loopCount++)
			{
				// bit
				int bitGap = (int)(sizeof(byte)*8 - 1 - ((loopCount)%(sizeof(byte)*8)));
				// タイトルタイプ(1はmovie,0はnomalタイトル)
				System.Collections.ArrayList titleInfoList = cpsUnitInfo.GetTitleInfoListExceptTM_FP();
				if(DefineCpsValue.TypeOfTitle.EnhancedTitle == ((TitleInfo)titleInfoList[loopCount]).TitleType)titleFlag |= (byte)(0x01<<bitGap);
				// buffery書込を実行
				if(((loopCount+1)%(sizeof(byte)*8)) == 0 || (loopCount+1)==cpsUnitTitleCount)
				{
					titleType.Add(titleFlag);
					titleFlag = 0;
				}
			}
			// The bitmap is padded with zeros to 1024 bytes, which is room for 8192 titles.
			this.AddReservedData(1024 - titleType.Count, ref titleType);
			basicCCIforAACSData.AddRange(titleType);
			#endregion

			return result;
		}
		#endregion

		/// <summary>
		/// CPSUnit xxxxx.cciファイルのサイズリストを取得
		/// </summary>
		/// <param name="fileName">CPSUnit xxxxx.cciファイル名</param>
		/// <param name="aacsInfo">AACS情報</param>
		/// <returns></returns>
		private static ulong GetCPSUnitUsageFileSize(string fileName, AACSInfoAsset aacsInfo)
		{
			ulong cciFileSize = 0;

			// ファイル名確定
			int cpsUnitNo = 0;
			string no;
			try
			{
				// The text between the "CPSUnit" prefix and the ".cci" suffix is parsed as a
				// number: "CPSUnit00012.cci" gives 12. Any parse failure returns 0.
				no = fileName.Substring("CPSUnit".Length, fileName.Length-"CPSUnit".Length-".cci".Length);
				cpsUnitNo = int.Parse(no);
			}
			catch
			{
				return cciFileSize;
			}

			// このAACSの中CPSUnitかチェック
			bool match = false;
			// The number must match a unit in the asset list, otherwise the size is 0, so a name
			// of the right form for another disc is not sized.
			foreach(CPSUnitInfoAsset cpsInfo in aacsInfo.CPSUnitInfoAssetList)
			{
				if(cpsUnitNo == cpsInfo.CpsUnitNo)
				{
					match = true;
					break;
				}
			}

			if(!match)
			{
				return cciFileSize;
			}

			// ファイルサイズ計算
			// ファイルヘッダ部
			// Number_of_PrimaryCCILoops
			cciFileSize += 2;
			// Reserved
			cciFileSize += 14;
			// 予備の1016個分のCCIがまとめてreservedとして2032byte埋められる
			// reserved
			cciFileSize += 2032;

			// プライマリーCCI部
			// Number_of_Primary_CCI_Loops
			cciFileSize += 2;
			// Reserved
			cciFileSize += 14;
			// CCIが入る
			// Reserved
			cciFileSize += 2032;

			// The sum is 4096 bytes for every matching unit, the same value each entry of
			// GetCPSUnitUsageFileSizeList holds.
			return cciFileSize;
		}

		#region sequenceKeyBlock処理系
		/// <summary>
		/// ファイルサイズ取得
		/// </summary>
		/// <param name="fileName">ファイル名</param>
		/// <param name="aacsInfo">AACS情報</param>
		/// <returns></returns>
		private static ulong GetSequenceKeyBlockFileSize(string fileName, AACSInfoAsset aacsInfo)
		{
			// Every SKB file has the same configured size, so the name is only used by the caller
			// to pick this method.
			ulong fileSize = aacsInfo.SequenceKeyBlockFileSize;

			return fileSize;
		}
		#endregion

		#region その他関数

		/// <summary>
		/// 指定されたサイズ[4byte、2byte、1byte]のreservedデータを配列に追加する
		/// </summary>
		/// <param name="reservedSize">追加するreservedのサイズ</param>
		/// <param name="data">reservedデータを追加するarraylist</param>
		private void AddReservedData(int reservedSize, ref System.Collections.ArrayList data)
		{
			// A size of zero adds nothing and does not create a list.
			if(0==reservedSize)return;

			// The list is passed by ref so a null list can be replaced with a new one that the
			// caller then sees.
			if(null == data)data = new System.Collections.ArrayList();

			int notInputReservedSize = reservedSize;
			while(0!=notInputReservedSize)
			{
				// Zeros are added in chunks of 4, then 2, then 1: a size of 7 adds 4 + 2 + 1
				// bytes. Since every byte is zero, byte order does not matter here.
				if(4<=notInputReservedSize)
				{
					data.AddRange(System.BitConverter.GetBytes((uint)0x00000000));
					notInputReservedSize -= 4;
				}
				else if(2<=notInputReservedSize)
				{
					data.AddRange(System.BitConverter.GetBytes((ushort)0x0000));
					notInputReservedSize -= 2;
				}
				else if(1<=notInputReservedSize)
				{
					data.Add((byte)0x00);
					notInputReservedSize --;
				}
			}
		}

		/// <summary>
		/// ushort型をArrayListに変換
		/// </summary>
		/// <param name="num">変換対象のushort値</param>
		/// <returns></returns>
		private System.Collections.ArrayList ConvertNum(ushort num)
		{
			try
			{
				System.Collections.ArrayList data = new System.Collections.ArrayList();
				// GetBytes returns the value in the machine's byte order.
				data.AddRange(System.BitConverter.GetBytes(num));

				// オーダー
				if(System.BitConverter.IsLittleEndian)
				{
					// On little-endian machines the bytes are reversed, so the output is always
					// big-endian: 0x8000 becomes 0x80, 0x00.
					data.Reverse();
				}

				return data;
			}
			catch(System.Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// uint型をArrayListに変換
		/// </summary>
		/// <param name="num">変換対象のuint値</param>
		/// <returns></returns>
		private System.Collections.ArrayList ConvertNum(uint num)
		{
			try
			{
				System.Collections.ArrayList data = new System.Collections.ArrayList();
				// Four bytes in machine order, reversed below: 0x00000030 becomes 00 00 00 30.
				data.AddRange(System.BitConverter.GetBytes(num));

				// オーダー
				if(System.BitConverter.IsLittleEndian)
				{
					data.Reverse();
				}

				return data;
			}
			catch(System.Exception)
			{
				// On an exception this overload returns null instead of a list, just like the
				// ushort overload.
				return null;
			}
		}
		#endregion

		#endregion // プライベート関数.

	}
}
