/*
 * Moves the project's AACS and CPCM information between the asset objects callers use and the Db
 * objects exchanged with access. Each Get method reads through access, copies fields into a new
 * asset, and swallows any exception, so null means either "not registered" or "read failed". Each
 * Set and Remove method first returns GetProjectDBStateErrorResultCode when EnableUpdateDB is
 * false. It then calls access, marks the project Updated only on success, and turns exceptions
 * into a code via ConvertExceptionToPmngCode. Reading copies optional fields only when their DB
 * flag or non-null check says they are present, while writing passes every field unconditionally.
 */
using System;
using System.Collections;
using QuareTor.Common.Error;
using QuareTor.Database;
using QuareTor.Objects.CPS;

namespace QuareTor.Client.ProjectManager
{
	public partial class ProjectMngCore
	{
		#region AACS
		/// <summary>
		/// AACS情報取得
		/// </summary>
		/// <returns>AACS情報 (DBに登録されていなければ null)</returns>
		public AACSInfoAsset GetAACSInfo()
		{
			AACSInfoAsset aacsInfo = null;
			try
			{
				DbAACSInfo dbAACSInfo = access.GetDbAACSInfo();
				if (dbAACSInfo != null)
				{
					aacsInfo = ConvertToAACSInfoAsset(dbAACSInfo);
				}
			}
			catch
			{
				// The bare catch covers faults from access and from ConvertToAACSInfoAsset alike,
				// so a partly built asset is never returned.
				aacsInfo = null;
			}
			return aacsInfo;
		}

		/// <summary>
		/// AACS情報設定
		/// </summary>
		/// <param name="aacsAsset">AACS情報</param>
		/// <returns>AACS情報設定結果</returns>
		public AuthAppResult SetAACSInfo(AACSInfoAsset aacsAsset)
		{
			// Starts as Error; the guard and catch paths only overwrite Code, while the success
			// path replaces the whole object with what access returns.
			AuthAppResult retResult = new AuthAppResult(AuthAppResultCode.Error);

			try
			{
				// The guard runs before any conversion, so a blocked update never reads aacsAsset.
				// Past it, a null aacsAsset raises NullReferenceException in ConvertToDbAACSInfo,
				// which the catch reports as a code.
				if (!this.EnableUpdateDB)
				{
					retResult.Code = GetProjectDBStateErrorResultCode();
					return retResult;
				}

				retResult = this.access.SetDbAACSInfo(ConvertToDbAACSInfo(aacsAsset));
				if (retResult.IsResultSuccess)
				{
					// Project state changes only after a successful write; a failed result leaves
					// it untouched.
					this.SetProjectState(ProjectState.Updated);
				}
			}
			catch (Exception ex)
			{
				retResult.Code = ConvertExceptionToPmngCode(ex);
			}

			return retResult;
		}

		/// <summary>
		/// AACS情報削除
		/// </summary>
		/// <returns>AACS情報削除結果</returns>
		public AuthAppResult RemoveAACSInfo()
		{
			AuthAppResult retResult = new AuthAppResult(AuthAppResultCode.Error);

			try
			{
				if (!this.EnableUpdateDB)
				{
					retResult.Code = GetProjectDBStateErrorResultCode();
					return retResult;
				}

				// Same guard, call and state-update order as SetAACSInfo, with nothing to convert.
				retResult = this.access.RemoveDbAACSInfo();
				if (retResult.IsResultSuccess)
				{
					this.SetProjectState(ProjectState.Updated);
				}
			}
			catch (Exception ex)
			{
				retResult.Code = ConvertExceptionToPmngCode(ex);
			}

			return retResult;
		}

		/// <summary>
		/// DbAACSInfo -> AACSInfoAsset
		/// </summary>
		protected AACSInfoAsset ConvertToAACSInfoAsset(DbAACSInfo dbAACSInfo)
		{
			AACSInfoAsset aacsInfo = new AACSInfoAsset();

			ArrayList contentCertificateList = new ArrayList();
			// Certificates are copied in list order. The DB certificate has no presence flags, so
			// every field is always taken.
			foreach (DbContentCertificate dbContent in dbAACSInfo.GetContentCertificateList())
			{
				ContentCertificate content = new ContentCertificate();
				content.Total_Number_of_HashUnits = dbContent.GetTotalNumberOfHashUnits();
				content.Layer_Number = dbContent.GetLayerNumber();
				content.Number_of_Digests = dbContent.GetNumberOfDigests();
				content.ApplicantID = dbContent.GetApplicantID();
				content.ContentSequenceNumber = dbContent.GetContentSequenceNumber();
				content.MinimumCRLVersion = dbContent.GetMinimumCRLVersion();
				content.Length_Format_Specific_Section = dbContent.GetLengthFormatSpecificSection();
				contentCertificateList.Add(content);
			}
			aacsInfo.ContentCertificateList = contentCertificateList;

			// Each optional size is copied only when its flag is set. Otherwise the property keeps
			// the value a new AACSInfoAsset starts with.
			if (dbAACSInfo.IsContentRevocationListFileSizeFlg())
			{
				aacsInfo.ContentRevocationListFileSize = dbAACSInfo.GetContentRevocationListFileSize();
			}
			if (dbAACSInfo.IsMediaKeyBlockRoFileSizeFlg())
			{
				aacsInfo.MediaKeyBlockRoFileSize = dbAACSInfo.GetMediaKeyBlockRoFileSize();
			}
			if (dbAACSInfo.IsMediaKeyBlockRwFileSizeFlg())
			{
				aacsInfo.MediaKeyBlockRwFileSize = dbAACSInfo.GetMediaKeyBlockRwFileSize();
			}
			if (dbAACSInfo.IsSequenceKeyBlockFileSize())
			{
				aacsInfo.SequenceKeyBlockFileSize = dbAACSInfo.GetSequenceKeyBlockFileSize();
			}

			ArrayList cpsUnitInfoList = new ArrayList();
			// CPS units keep their DB order, each converted by ConvertToCPSUnitInfoAsset.
			foreach (DbCPSUnitInfo dbCpsUnit in dbAACSInfo.GetCPSUnitInfoAssetList())
			{
				cpsUnitInfoList.Add(ConvertToCPSUnitInfoAsset(dbCpsUnit));
			}
			aacsInfo.CPSUnitInfoAssetList = cpsUnitInfoList;

			// ContentID has no flag; a null from the DB is treated as absent and the asset's value
			// is left as is.
			if (dbAACSInfo.GetContentID() != null)
			{
				aacsInfo.ContentID = dbAACSInfo.GetContentID();
			}
			if (dbAACSInfo.IsIsCreateManagedCopyManifestFile())
			{
				aacsInfo.IsCreateManagedCopyManifestFile = dbAACSInfo.GetIsCreateManagedCopyManifestFile();
			}
			if (dbAACSInfo.IsTotalNumberOfLayers())
			{
				aacsInfo.Total_Number_of_Layers = dbAACSInfo.GetTotalNumberOfLayers();
			}
			if (dbAACSInfo.IsSkbNumber())
			{
				aacsInfo.SKBNumber = dbAACSInfo.GetSkbNumber();
			}

			return aacsInfo;
		}

		/// <summary>
		/// DbCPSUnitInfo -> CPSUnitInfoAsset
		/// </summary>
		protected CPSUnitInfoAsset ConvertToCPSUnitInfoAsset(DbCPSUnitInfo dbCpsUnit)
		{
			// The unit number goes through the constructor; all other fields are filled
			// afterwards.
			CPSUnitInfoAsset cpsUnit = new CPSUnitInfoAsset(dbCpsUnit.GetCpsUnitNo());

			foreach (DictionaryEntry entry in dbCpsUnit.GetTitleInfoList())
			{
				TitleInfo titleInfo = new TitleInfo();
				// Unboxing needs the boxed key to be exactly int and the value exactly byte before
				// the enum cast. Any other boxed type throws InvalidCastException, which the Get
				// caller turns into a null result.
				titleInfo.TitleBDID = (int)entry.Key;
				titleInfo.TitleType = (DefineCpsValue.TypeOfTitle)(byte)entry.Value;
				cpsUnit.TitleInfoList.Add(titleInfo);
			}

			foreach (int clipBDID in dbCpsUnit.GetClipList())
			{
				cpsUnit.ClipList.Add(clipBDID);
			}

			DbCPSUnitUsageFile dbUsageFile = dbCpsUnit.GetCpsUnitUsageFile();
			// A unit without a usage file leaves CPSUnitUsageFile unset. When one exists, each CCI
			// entry is rebuilt with only its flagged fields and added in DB order.
			if (dbUsageFile != null)
			{
				CPSUnitUsageFile usageFile = new CPSUnitUsageFile();
				if (dbUsageFile.IsNumberOfPrimaryCCILoopsFlg())
				{
					usageFile.NumberOfPrimaryCCILoops = dbUsageFile.GetNumberOfPrimaryCCILoops();
				}
				if (dbUsageFile.IsNumberOfSecondaryCCILoopsFlg())
				{
					usageFile.NumberOfSecondaryCCILoops = dbUsageFile.GetNumberOfSecondaryCCILoops();
				}
				foreach (DbBasicCCIForAACS dbBasicCCI in dbUsageFile.GetBasicCCIForAACSList())
				{
					BasicCCIForAACS basicCCI = new BasicCCIForAACS();
					if (dbBasicCCI.IsCCIAndOtherInfoTypeFlg())
					{
						// Raw DB numbers are cast straight to DefineCpsValue enums; C# enum casts
						// do not validate, so an unlisted number becomes an undefined enum value
						// rather than an error.
						basicCCI.CCIAndOtherInfoType = (DefineCpsValue.CCIAndOtherInfoType)dbBasicCCI.GetCCIAndOtherInfoType();
					}
					if (dbBasicCCI.IsCCIAndOtherInfoVersionFlg())
					{
						basicCCI.CCIAndOtherInfoVersion = dbBasicCCI.GetCCIAndOtherInfoVersion();
					}
					if (dbBasicCCI.IsCCIAndOtherInfoDataLengthFlg())
					{
						basicCCI.CCIAndOtherInfoDataLength = (DefineCpsValue.CCIAndOtherInfoDatalength)dbBasicCCI.GetCCIAndOtherInfoDataLength();
					}
					if (dbBasicCCI.IsDigitalOnlyTokenFlg())
					{
						basicCCI.DigitalOnlyToken = (DefineCpsValue.DigitalOnlyToken)dbBasicCCI.GetDigitalOnlyToken();
					}
					if (dbBasicCCI.IsEPNFlg())
					{
						basicCCI.EPN = (DefineCpsValue.EPN)dbBasicCCI.GetEPN();
					}
					if (dbBasicCCI.IsCCIFlg())
					{
						basicCCI.CCI = (DefineCpsValue.CCI)dbBasicCCI.GetCCI();
					}
					if (dbBasicCCI.IsImageConstraintTokenFlg())
					{
						basicCCI.ImageConstraintToken = (DefineCpsValue.ImageConstraintToken)dbBasicCCI.GetImageConstraintToken();
					}
					if (dbBasicCCI.IsAPSFlg())
					{
						basicCCI.APS = (DefineCpsValue.APS)dbBasicCCI.GetAPS();
					}
					usageFile.AddCCIAndOtherInfo(basicCCI);
				}
				cpsUnit.CPSUnitUsageFile = usageFile;
			}

			// Unit-level optional fields follow the same rule: copied only when flagged.
			if (dbCpsUnit.IsCopyPermissionIndicatorFlg())
			{
				cpsUnit.CopyPermissionIndicator = (DefineCpsValue.Copy_permission_indicator)dbCpsUnit.GetCopyPermissionIndicator();
			}
			if (dbCpsUnit.IsRetentionMoveModeFlg())
			{
				cpsUnit.RetentionMoveMode = (DefineCpsValue.RetentionMoveMode)dbCpsUnit.GetRetentionMoveMode();
			}
			if (dbCpsUnit.IsRetentionStateFlg())
			{
				cpsUnit.RetentionState = (DefineCpsValue.RetentionState)dbCpsUnit.GetRetentionState();
			}
			if (dbCpsUnit.IsUpdateFlagFlg())
			{
				cpsUnit.UpdateFlag = dbCpsUnit.GetUpdateFlag();
			}
			if (dbCpsUnit.IsEncriptedFlagFlg())
			{
				cpsUnit.EncriptedFlag = dbCpsUnit.GetEncriptedFlag();
			}

			return cpsUnit;
		}

		/// <summary>
		/// AACSInfoAsset -> DbAACSInfo
		/// </summary>
		protected DbAACSInfo ConvertToDbAACSInfo(AACSInfoAsset aacsInfo)
		{
			DbAACSInfo dbAACSInfo = new DbAACSInfo();

			// Unlike reading, writing uses no flags: every field is passed to its setter, even one
			// still at its default. A null ContentCertificateList or CPSUnitInfoAssetList throws
			// here, and SetAACSInfo reports that as a result code.
			foreach (ContentCertificate content in aacsInfo.ContentCertificateList)
			{
				DbContentCertificate dbContent = new DbContentCertificate();
				dbContent.SetTotalNumberOfHashUnits(content.Total_Number_of_HashUnits);
				dbContent.SetLayerNumber(content.Layer_Number);
				dbContent.SetNumberOfDigests(content.Number_of_Digests);
				dbContent.SetApplicantID(content.ApplicantID);
				dbContent.SetContentSequenceNumber(content.ContentSequenceNumber);
				dbContent.SetMinimumCRLVersion(content.MinimumCRLVersion);
				dbContent.SetLengthFormatSpecificSection(content.Length_Format_Specific_Section);
				dbAACSInfo.AddContentCertificateList(dbContent);
			}

			dbAACSInfo.SetContentRevocationListFileSize(aacsInfo.ContentRevocationListFileSize);
			dbAACSInfo.SetMediaKeyBlockRoFileSize(aacsInfo.MediaKeyBlockRoFileSize);
			dbAACSInfo.SetMediaKeyBlockRwFileSize(aacsInfo.MediaKeyBlockRwFileSize);
			dbAACSInfo.SetSequenceKeyBlockFileSize(aacsInfo.SequenceKeyBlockFileSize);

			foreach (CPSUnitInfoAsset cpsUnit in aacsInfo.CPSUnitInfoAssetList)
			{
				dbAACSInfo.AddCPSUnitInfoAssetList(ConvertToDbCPSUnitInfo(cpsUnit));
			}

			// ContentID is passed even when null, which the read side treats as absent.
			dbAACSInfo.SetContentID(aacsInfo.ContentID);
			dbAACSInfo.SetIsCreateManagedCopyManifestFile(aacsInfo.IsCreateManagedCopyManifestFile);
			dbAACSInfo.SetTotalNumberOfLayers(aacsInfo.Total_Number_of_Layers);
			dbAACSInfo.SetSkbNumber(aacsInfo.SKBNumber);

			return dbAACSInfo;
		}

		/// <summary>
		/// CPSUnitInfoAsset -> DbCPSUnitInfo
		/// </summary>
		protected DbCPSUnitInfo ConvertToDbCPSUnitInfo(CPSUnitInfoAsset cpsUnit)
		{
			DbCPSUnitInfo dbCpsUnit = new DbCPSUnitInfo();
			dbCpsUnit.SetCpsUnitNo(cpsUnit.CpsUnitNo);

			foreach (TitleInfo titleInfo in cpsUnit.TitleInfoList)
			{
				// Each title is written as its BDID plus its type narrowed to byte, the same shape
				// ConvertToCPSUnitInfoAsset unboxes.
				dbCpsUnit.AddTitleInfoList(titleInfo.TitleBDID, (byte)titleInfo.TitleType);
			}
			foreach (int clipBDID in cpsUnit.ClipList)
			{
				dbCpsUnit.AddClipList(clipBDID);
			}

			if (cpsUnit.CPSUnitUsageFile != null)
			{
				DbCPSUnitUsageFile dbUsageFile = new DbCPSUnitUsageFile();
				dbUsageFile.SetNumberOfPrimaryCCILoops(cpsUnit.CPSUnitUsageFile.NumberOfPrimaryCCILoops);
				dbUsageFile.SetNumberOfSecondaryCCILoops(cpsUnit.CPSUnitUsageFile.NumberOfSecondaryCCILoops);
				foreach (CCIandOtherInfo cciInfo in cpsUnit.CPSUnitUsageFile.CCIAndOtherInfoList)
				{
					// DB に持てるのは AACS 用基本CCI だけ
					BasicCCIForAACS basicCCI = cciInfo as BasicCCIForAACS;
					// Entries of any other CCIandOtherInfo kind are skipped, so writing and
					// reading back yields only the basic AACS entries.
					if (basicCCI != null)
					{
						DbBasicCCIForAACS dbBasicCCI = new DbBasicCCIForAACS();
						dbBasicCCI.SetCCIAndOtherInfoType((int)basicCCI.CCIAndOtherInfoType);
						dbBasicCCI.SetCCIAndOtherInfoVersion(basicCCI.CCIAndOtherInfoVersion);
						dbBasicCCI.SetCCIAndOtherInfoDataLength((int)basicCCI.CCIAndOtherInfoDataLength);
						dbBasicCCI.SetDigitalOnlyToken((byte)basicCCI.DigitalOnlyToken);
						dbBasicCCI.SetEPN((byte)basicCCI.EPN);
						dbBasicCCI.SetCCI((byte)basicCCI.CCI);
						dbBasicCCI.SetImageConstraintToken((byte)basicCCI.ImageConstraintToken);
						dbBasicCCI.SetAPS((byte)basicCCI.APS);
						dbUsageFile.AddBasicCCIForAACSList(dbBasicCCI);
					}
				}
				dbCpsUnit.SetCpsUnitUsageFile(dbUsageFile);
			}

			// These enums are written as byte, mirroring the byte-to-enum casts on the read side.
			dbCpsUnit.SetCopyPermissionIndicator((byte)cpsUnit.CopyPermissionIndicator);
			dbCpsUnit.SetRetentionMoveMode((byte)cpsUnit.RetentionMoveMode);
			dbCpsUnit.SetRetentionState((byte)cpsUnit.RetentionState);
			dbCpsUnit.SetUpdateFlag(cpsUnit.UpdateFlag);
			dbCpsUnit.SetEncriptedFlag(cpsUnit.EncriptedFlag);

			return dbCpsUnit;
		}
		#endregion

		#region CPCMF
		/// <summary>
		/// CPCM情報取得
		/// </summary>
		/// <returns>CPCM情報 (DBに登録されていなければ null)</returns>
		public CPCMFAsset GetCPCMF()
		{
			CPCMFAsset cpCmf = null;
			try
			{
				DbCPCMF dbCpCmf = access.GetDbCPCMF();
				if (dbCpCmf != null)
				{
					cpCmf = new CPCMFAsset();
					// String fields are copied only when non-null, and numeric and enum fields
					// only when flagged, the same rules as the AACS read.
					if (dbCpCmf.GetCptblVer() != null)
					{
						cpCmf.CptblVer = dbCpCmf.GetCptblVer();
					}
					if (dbCpCmf.GetUniqueID() != null)
					{
						cpCmf.UniqueID = dbCpCmf.GetUniqueID();
					}
					if (dbCpCmf.IsCpModeFlg())
					{
						cpCmf.CpMode = (DefineCpsValue.CP_Mode)dbCpCmf.GetCpMode();
					}
					if (dbCpCmf.IsBcaFlagFlg())
					{
						cpCmf.BCA_Flag = (DefineCpsValue.BCAFlag)dbCpCmf.GetBcaFlag();
					}
					if (dbCpCmf.IsRegionCodeFlg())
					{
						cpCmf.RegionCode = (DefineCpsValue.RegionCode)dbCpCmf.GetRegionCode();
					}
					if (dbCpCmf.IsUpdateFlagFlg())
					{
						cpCmf.UpdateFlag = dbCpCmf.GetUpdateFlag();
					}
				}
			}
			catch
			{
				// As in GetAACSInfo, any exception yields null instead of a partly filled asset.
				cpCmf = null;
			}
			return cpCmf;
		}

		/// <summary>
		/// CPCM情報設定
		/// </summary>
		/// <param name="cpCmf">CPCM情報</param>
		/// <returns>CPCM情報設定結果</returns>
		public AuthAppResult SetCPCMF(CPCMFAsset cpCmf)
		{
			AuthAppResult retResult = new AuthAppResult(AuthAppResultCode.Error);

			try
			{
				if (!this.EnableUpdateDB)
				{
					retResult.Code = GetProjectDBStateErrorResultCode();
					return retResult;
				}

				DbCPCMF dbCpCmf = new DbCPCMF();
				// All six fields are written whether or not they were set: CpMode and RegionCode
				// as int, BCA_Flag as byte. A null cpCmf throws here and is reported through the
				// catch.
				dbCpCmf.SetCptblVer(cpCmf.CptblVer);
				dbCpCmf.SetUniqueID(cpCmf.UniqueID);
				dbCpCmf.SetCpMode((int)cpCmf.CpMode);
				dbCpCmf.SetBcaFlag((byte)cpCmf.BCA_Flag);
				dbCpCmf.SetRegionCode((int)cpCmf.RegionCode);
				dbCpCmf.SetUpdateFlag(cpCmf.UpdateFlag);

				retResult = this.access.SetDbCPCMF(dbCpCmf);
				if (retResult.IsResultSuccess)
				{
					// Updated is set only when access reports success.
					this.SetProjectState(ProjectState.Updated);
				}
			}
			catch (Exception ex)
			{
				retResult.Code = ConvertExceptionToPmngCode(ex);
			}

			return retResult;
		}

		/// <summary>
		/// CPCM情報削除
		/// </summary>
		/// <returns>CPCM情報削除結果</returns>
		public AuthAppResult RemoveCPCMF()
		{
			AuthAppResult retResult = new AuthAppResult(AuthAppResultCode.Error);

			try
			{
				if (!this.EnableUpdateDB)
				{
					retResult.Code = GetProjectDBStateErrorResultCode();
					return retResult;
				}

				// Removal follows the same guard-first order; a blocked state returns before
				// access is touched.
				retResult = this.access.RemoveDbCPCMF();
				if (retResult.IsResultSuccess)
				{
					this.SetProjectState(ProjectState.Updated);
				}
			}
			catch (Exception ex)
			{
				retResult.Code = ConvertExceptionToPmngCode(ex);
			}

			return retResult;
		}
		#endregion
	}
}
