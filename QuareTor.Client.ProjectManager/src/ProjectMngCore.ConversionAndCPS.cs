/*
 * Converts projects saved by older application versions and keeps the content-protection (CPS)
 * file set of the virtual package in step with the project. Each Convert method reads the saved
 * application version from the project info, checks it with CompareVersion or an exact-string
 * list, rewrites assets or layout data through `access` and the Set methods, and sets
 * m_isConverted when it changes something. InitCPS builds fresh AACS and CPCMF assets and
 * registers the AACS files. AddCPSUnitInfo, RemoveCPSUnitInfo and UpdateCPS then add or remove
 * numbered CPSUnit and SKB files as the counts change. The remaining members are lookups that
 * delegate to `access`.
 */
using System;
using System.Collections;
using System.IO;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.CPS;
using QuareTor.Objects.Layout;
using QuareTor.Objects.Project;


using QuareTor.Database;
using QuareTor.Library;
using QuareTor.Library.Mui;

namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// ProjectMngの基本クラス
	/// </summary>
	public partial class ProjectMngCore
	{
		/// <summary>
		/// スチル画像ファイルグループのディレクトリID。
		/// </summary>
		private const uint DIR_ID_GROUP_STILL_IMAGE = 26;

		/// <summary>
		/// スチル用PlayItemリストのディレクトリID。
		/// </summary>
		private const uint DIR_ID_PLAYITEM_LIST_STILL = 27;

		/// <summary>
		/// 旧バージョン(0.9.4.x〜0.9.6.x)で保存されたプロジェクトのテキスト字幕・汎用グラフィクスに対し変換を行います。
		/// </summary>
		/// <returns>成否</returns>
		public AuthAppResult ConvertOldTextST()
		{
			// Starts as Error, so a missing project info returns Error. A listed version whose
			// conversion completes returns Success, and so does any other version.
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			// プロジェクト新属性の存在確認
			ProjectInfoAsset prj = (ProjectInfoAsset)this.GetProjectInfo();
			if (prj == null) return ret;

			// プロジェクト新属性取得
			string version = prj.ApplicationVersion;
			// プロジェクトバージョンを取得する
			// 旧バージョンで保存されたプロジェクトであれば変換する
			if (version == "0.9.4.0000" || version == "0.9.5.0000" || version == "0.9.5.0001" || version == "0.9.5.0002" || version == "0.9.5.0003" || version == "0.9.6.0000" || version == "0.9.6.0001" || version == "0.9.6.0002" || version == "0.9.6.0003" || version == "0.9.6.0004" || version == "0.9.6.0005")
			{
				// The version match is exact string equality. "0.9.6.0006" or "0.9.7.0000" skips
				// conversion entirely and still returns Success.
				foreach (TextSTAsset asset in this.GetAllTextST())
				{
					// パレットIDのマッチング
					bool isMatchId = ConvertTextSTPaletteEntryIDRef(asset);

					// 仮想パッケージフラグ更新
					ret = this.SetVirtualFlagByAssetID(asset.ID, true);
					// The virtual flag is set on every TextST whether or not its palette IDs
					// matched. The first failure returns at once, and assets handled before it
					// stay converted.
					if (!ret.IsResultSuccess) return ret;

					// パレットの再登録
					if (isMatchId)
					{
						// Runs only when ConvertTextSTPaletteEntryIDRef reported a match. It
						// re-saves the dialog style palette, then each region style, then each
						// presentation's palette (when present) and its region subtitles.
						TextSTDialogStyle dlgStyle = asset.DialogStyle;
						ret = this.SetAsset(dlgStyle.Palette);
						if (!ret.IsResultSuccess) return ret;		

						for (int j = 0; j < dlgStyle.RegionStyles.Count; j++)
						{
							TextSTRegionStyle rgnStyle = (TextSTRegionStyle)dlgStyle.RegionStyles[j];
							ret = this.SetAsset(rgnStyle);
							if (!ret.IsResultSuccess) return ret;		
						}
						for (int i = 0; i < asset.DialogPresentations.Count; i++)
						{
							TextSTDialogPresentation dlgPre = (TextSTDialogPresentation)asset.DialogPresentations[i];
							if (dlgPre.Palette != null)
							{
								ret = this.SetAsset(dlgPre.Palette);
								if (!ret.IsResultSuccess) return ret;
							}

							// This loop is bounded by NumberOfDialogRegions, not by
							// DialogRegions.Count.
							for (int j = 0; j < dlgPre.NumberOfDialogRegions; j++)
							{
								TextSTDialogRegion dlgRgn = (TextSTDialogRegion)dlgPre.DialogRegions[j];
								ret = this.SetAsset(dlgRgn.RegionSubtitle);
								if (!ret.IsResultSuccess) return ret;
							}
						}
					}
				}

				// Set whenever the version matched, even if the project has no TextST assets.
				m_isConverted = true;
			}

			ret.Code = AuthAppResultCode.Success;
			return ret;
		}

		/// <summary>
		/// 旧バージョンで保存されたプロジェクトの
		/// CPSの変換を行います。
		/// </summary>
		/// <returns></returns>
		public AuthAppResult ConvertCPS()
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			// プロジェクト新属性の存在確認
			ProjectInfoAsset prj = (ProjectInfoAsset)this.GetProjectInfo();
			if (prj == null) return ret;

			// プロジェクト新属性取得
			string version = prj.ApplicationVersion;
			// A result of zero or more means the saved version is 0.9.8.0001 or older. For
			// "0.9.6.0005", parts 0 and 9 are equal and 8 > 6 gives a positive result, so
			// conversion runs. For "0.9.10.0000", 8 < 10 gives a negative result, so only Success
			// is set.
			if (this.CompareVersion("0.9.8.0001", version) >= 0)
			{
				// 仮想パッケージ情報の変更
				ArrayList al = access.GetVirtualPackageList();
				// alList collects the file IDs listed under the still image group and the still
				// PlayItem list entries, excluding DIR_ID_PLAYITEM_LIST_STILL itself and skipping
				// duplicates. These are the entries removed below.
				ArrayList alList = new ArrayList();

				// 直接BDに含まれていないスチル画像ファイルグループを
				// 阻止する
				foreach (DirEntry entry in al)
				{
					uint id = entry.GetDirId();
					if (id == DIR_ID_GROUP_STILL_IMAGE
						|| id == DIR_ID_PLAYITEM_LIST_STILL)
					{
						foreach (uint dirIdStill in entry.GetDirIdList())
						{
							if (dirIdStill != DIR_ID_PLAYITEM_LIST_STILL)
							{
								if (alList.Contains(dirIdStill) == false)
								{
									alList.Add(dirIdStill);
								}
							}
						}
					}
				}

				// When nothing is collected, the package, interleave and layer data are left
				// untouched and only InitCPS runs.
				if (alList.Count != 0)
				{
					// UnInterleaveを削除する
					foreach (uint id in alList)
					{
						access.RemoveFileEntry(id);
					}
					access.SetUpdateFlag(-1, ObjectType.LayoutFileEntryList, true);

					// 除外したUnInterleaveを仮想パッケージファイルから削除する
					VirtualPackageDirStruct vpds = new VirtualPackageDirStruct();
					// Rebuilds the package list. Entries whose own dir ID was collected are
					// dropped. The two still entries are replaced by fresh ones, where the group
					// entry lists only DIR_ID_PLAYITEM_LIST_STILL and the list entry lists
					// nothing. All other entries are copied unchanged.
					foreach (DirEntry entryOld in al)
					{
						uint id = entryOld.GetDirId();
						if (alList.Contains(id) == false)
						{
							if (id == DIR_ID_GROUP_STILL_IMAGE
								|| id == DIR_ID_PLAYITEM_LIST_STILL)
							{
								DirEntry entry = new DirEntry();
								entry.SetDirId(id);
								if (id == DIR_ID_GROUP_STILL_IMAGE)
								{
									entry.SetDirIdList(DIR_ID_PLAYITEM_LIST_STILL);
								}
								vpds.SetVirtualPackageList(entry);
							}
							else
							{
								vpds.SetVirtualPackageList(entryOld);
							}
						}
					}
					access.SetVirtualPackageList(vpds);
					access.SetUpdateFlag(-1, ObjectType.ProjectInfo, true);

					// _MCPLInterleaveGroup.xmlを更新する
					ArrayList alignal = access.GetInterleaveUnit();
					
					InterleaveGroupingStruct igs = new InterleaveGroupingStruct();
					// Each group keeps its type and group ID but loses the removed file IDs. A
					// group left with no files is still added.
					foreach (GroupUnit gu in alignal)
					{
						GroupUnit unit = new GroupUnit(gu.GetInterleaveGroupType());
						unit.SetGroupId(gu.GetGroupId());

						foreach (uint id in gu.GetFileIdList())
						{
							if (alList.Contains(id) == false)
							{
								unit.SetFileIdList(id);
							}
						}

						igs.SetGroupUnit(unit);
					}

					access.SetInterleaveGroup(igs);
					access.SetUpdateFlag(-1, ObjectType.InterleaveGrouping, true);

					// EncodeLayerBreakOverrun.XMLを更新
					LayerInfo layout = access.GetLayoutLayer();
					// If the layer break sat before a removed file, the PTS flag is cleared and
					// the break moves to the first file ID of the first group that has any files.
					// If every group is empty, the break file ID is left as it was.
					if (layout.IsBreakBeforeFileIdFlg() && alList.Contains(layout.GetBreakBeforeFileId()))
					{
						layout.SetIsLayerBreakPTS(false);
						bool isSetComplete = false;
						foreach (GroupUnit gu in igs.GetGroupUnit())
						{
							foreach (uint id in gu.GetFileIdList())
							{
								layout.SetBreakBeforeFileId(id);
								isSetComplete = true;
								break;
							}

							if (isSetComplete)
							{
								break;
							}
						}
						access.SetLayoutLayer(layout);
						access.SetUpdateFlag(-1, ObjectType.LayoutLayer, true);

					}
				}

				// CPS初期化
				ret = this.InitCPS();

				// Set regardless of InitCPS's outcome. The value returned is InitCPS's result.
				m_isConverted = true;
				// BDID変更処理を行う
				this.ChangeBdRomVersionSequence();
			}
			else // バージョンが0.9.8.0001より新しければ何もしない
			{
				ret.Code = AuthAppResultCode.Success;
			}

			return ret;
		}

		/// <summary>
		/// 旧バージョンで保存されたプロジェクトのスチル画像の変換を行います。
		/// </summary>
		/// <returns></returns>
		public AuthAppResult ConvertStillImage()
		{
			// Starts as Success, so unlike the other converters a missing project info returns
			// Success.
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);

			// プロジェクト新属性の存在確認
			ProjectInfoAsset prj = (ProjectInfoAsset)this.GetProjectInfo();
			if (prj == null) return ret;

			// プロジェクト新属性取得
			string version = prj.ApplicationVersion;

			// Strictly older than 0.9.11.0000; a project saved with exactly that version is
			// skipped.
			if (this.CompareVersion("0.9.11.0000", version) > 0)
			{
				// ハッシュ値更新
				ArrayList al = GetAllStillImage();
				if (al != null)
				{
					// Hashes for the whole list are computed in one call before any image is
					// saved. Saving stops at the first failure, and that result is returned.
					StillImage.HashCalc(al);
					foreach (StillImage img in al)
					{
						ret = this.SetStillImage(img);
						if (!ret.IsResultSuccess)
						{
							break;
						}
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// プロジェクトのCPSを初期化します。
		/// </summary>
		/// <returns></returns>
		public AuthAppResult InitCPS()
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			// AACSInfoの作成
			AACSInfoAsset aacs = new AACSInfoAsset();
			aacs.Initialize();
			aacs.UpdateTotalNumberOfLayers(this.access.GetNumberOfLayers());
			// Title 65535 is added before the project's title BDIDs. Every title and clip here is
			// added with the same first argument, 1.
			aacs.TitleAddToCpsUnit(1, 65535);

			ArrayList titles = access.GetTitleBDIDList();
			foreach (int bdid in titles)
			{
				aacs.TitleAddToCpsUnit(1, bdid);
			}

			ArrayList clipInfos = access.GetClipInfoBDIDList();
			foreach (int bdid in clipInfos)
			{
				aacs.ClipAddToCpsUnit(1, bdid);
			}

			// CPCMFの作成
			CPCMFAsset cpcmf = new CPCMFAsset();
			cpcmf.Initialize();

			// AACS、CPCMFをアセットに登録
			this.SetAACSInfo(aacs);
			// The results of these two Set calls and of the AddBDFile calls below are not
			// inspected. The method returns Success once it reaches the end.
			this.SetCPCMF(cpcmf);

			// 仮想パッケージにCPSファイル群を登録
			byte number = this.access.GetNumberOfLayers();

			// The second-layer certificate and hash table are registered only when the layer count
			// is above 1.
			AddBDFile(BDROM_FILETYPE.AACS, "Content000.cer", null);
			if (number > 1)
				AddBDFile(BDROM_FILETYPE.AACS, "Content001.cer", null);

			AddBDFile(BDROM_FILETYPE.AACS, "ContentRevocation.lst", null);

			AddBDFile(BDROM_FILETYPE.AACS, "ContentHash000.tbl", null);
			if (number > 1)
				AddBDFile(BDROM_FILETYPE.AACS, "ContentHash001.tbl", null);

			AddBDFile(BDROM_FILETYPE.AACS, "MKB_RO.inf", null);
			AddBDFile(BDROM_FILETYPE.AACS, "MKB_RW.inf", null);
			AddBDFile(BDROM_FILETYPE.AACS, "Unit_Key_RO.inf", null);
			// Only unit file 00001 is registered here. UpdateCPSUnitFileEntry numbers later units
			// from the old count plus one, so the file numbers stay consecutive from 1.
			AddBDFile(BDROM_FILETYPE.AACS, "CPSUnit00001.cci", null);

			byte skbNumber = this.access.GetSkbNumber();
			if (skbNumber > 0)
			{
				// SKB files are numbered from 1. With skbNumber 3 this registers SKB1.inf,
				// SKB2.inf and SKB3.inf, then Segment_Key.inf. With 0, none of these are
				// registered.
				for (int i = 0; i < skbNumber; ++i)
				{
					AddBDFile(BDROM_FILETYPE.AACS, string.Format("SKB{0}.inf", i + 1), null);
				}

				AddBDFile(BDROM_FILETYPE.AACS, "Segment_Key.inf", null);
			}

			// MKB、CPSのメタファイルをうちこむ
			AddBDFile(BDROM_FILETYPE.AACS, "mcmf.xml", null);

			ret.Code = AuthAppResultCode.Success;
			return ret;
		}

		/// <summary>
		/// CPSUnitの情報を追加します
		/// </summary>
		/// <param name="objType"></param>
		/// <param name="bdid"></param>
		/// <returns></returns>
		private AuthAppResult AddCPSUnitInfo(ObjectType objType, int bdid)
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			AACSInfoAsset aacs = GetAACSInfo();

			// The unit count is taken before the change so UpdateCPSUnitFileEntry can add or
			// remove exactly the difference.
			int preCnt = aacs.GetCPSUnitNum();

			// Any object type other than Title or ClipInfo changes nothing but is still saved and
			// compared.
			if (objType == ObjectType.Title)
			{
				aacs.TitleAddToCpsUnit(1, bdid);
			}
			else if (objType == ObjectType.ClipInfo)
			{
				aacs.ClipAddToCpsUnit(1, bdid);
			}

			ret = SetAACSInfo(aacs);

			if (ret.IsResultSuccess)
			{
				ret = UpdateCPSUnitFileEntry(preCnt, aacs.GetCPSUnitNum());
			}

			return ret;
		}

		/// <summary>
		/// CPSUnitの情報を削除します。
		/// </summary>
		/// <param name="objType"></param>
		/// <param name="bdid"></param>
		/// <returns></returns>
		private AuthAppResult RemoveCPSUnitInfo(ObjectType objType, int bdid)
		{
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			AACSInfoAsset aacs = GetAACSInfo();

			// Same before/after counting as AddCPSUnitInfo, so a removal that shrinks the unit
			// count drops the highest-numbered unit files.
			int preCnt = aacs.GetCPSUnitNum();

			if (objType == ObjectType.Title)
			{
				aacs.TitleRemove(bdid);
			}
			else if (objType == ObjectType.ClipInfo)
			{
				aacs.ClipRemove(bdid);
			}

			ret = SetAACSInfo(aacs);

			if (ret.IsResultSuccess)
			{
				ret = UpdateCPSUnitFileEntry(preCnt, aacs.GetCPSUnitNum());
			}

			return ret;
		}

		/// <summary>
		/// CPSUnitに増減があったときに、仮想パッケージの情報を増減します。
		/// </summary>
		/// <param name="oldCPSUnitCnt"></param>
		/// <param name="newCPSUnitCnt"></param>
		/// <returns></returns>
		private AuthAppResult UpdateCPSUnitFileEntry(int oldCPSUnitCnt, int newCPSUnitCnt)
		{

			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);
			// Going from 2 to 4 units adds CPSUnit00003.cci and CPSUnit00004.cci. Equal counts do
			// nothing and return Success.
			if (oldCPSUnitCnt < newCPSUnitCnt)
			{
				for (int i = 0; i < newCPSUnitCnt - oldCPSUnitCnt; ++i)
				{
					int tmpSnt = oldCPSUnitCnt + i + 1;
					ret = AddBDFile(BDROM_FILETYPE.AACS, string.Format("CPSUnit{0}.cci", tmpSnt.ToString("00000")), null);
					if (!ret.IsResultSuccess)
					{
						return ret;
					}
				}
			}
			else if (newCPSUnitCnt < oldCPSUnitCnt)
			{
				// Removal runs from the highest number down: going from 4 to 2 removes
				// CPSUnit00004.cci, then CPSUnit00003.cci. The first failure is returned at once.
				for (int i = 0; i < oldCPSUnitCnt - newCPSUnitCnt; ++i)
				{
					int tmpSnt = oldCPSUnitCnt - i;
					ret = RemoveBDFile(BDROM_FILETYPE.AACS, string.Format("CPSUnit{0}.cci", tmpSnt.ToString("00000")));
					if (!ret.IsResultSuccess)
					{
						return ret;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// skbファイルが変更されたとき
		/// </summary>
		/// <param name="oldSkbCnt"></param>
		/// <param name="newSkbCnt"></param>
		/// <returns></returns>
		public AuthAppResult UpdateCPS(byte oldSkbCnt, byte newSkbCnt)
		{

			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);
			// The byte counts are subtracted as ints. Going from 0 to 2 adds SKB1.inf, SKB2.inf
			// and then Segment_Key.inf.
			if (oldSkbCnt < newSkbCnt)
			{
				for (int i = 0; i < newSkbCnt - oldSkbCnt; ++i)
				{
					int tmpSnt = oldSkbCnt + i + 1;
					ret = AddBDFile(BDROM_FILETYPE.AACS, string.Format("SKB{0}.inf", tmpSnt), null);
					if (!ret.IsResultSuccess)
					{
						return ret;
					}
				}

				// Segment_Key.inf is added only when the first SKB files appear, and its result
				// replaces ret.
				if (oldSkbCnt == 0)
					ret = AddBDFile(BDROM_FILETYPE.AACS, "Segment_Key.inf", null);
			}
			else if (newSkbCnt < oldSkbCnt)
			{
				for (int i = 0; i < oldSkbCnt - newSkbCnt; ++i)
				{
					int tmpSnt = oldSkbCnt - i;
					ret = RemoveBDFile(BDROM_FILETYPE.AACS, string.Format("SKB{0}.inf", tmpSnt));
					if (!ret.IsResultSuccess)
					{
						return ret;
					}
				}

				// Segment_Key.inf is removed only when the last SKB file goes, mirroring the add
				// above.
				if (newSkbCnt == 0)
					ret = RemoveBDFile(BDROM_FILETYPE.AACS, "Segment_Key.inf");
			}
			return ret;
		}

		/// <summary>
		/// マルチチャンネルLPCMプロジェクトの変換処理を行います。
		/// </summary>
		public AuthAppResult ConvertMultiLPCM()
		{
			// A missing project info or a null version returns Error. All other paths end in
			// Success.
			AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

			// プロジェクト新属性の存在確認
			ProjectInfoAsset prj = (ProjectInfoAsset)this.GetProjectInfo();
			if (prj == null) return ret;

			// プロジェクト新属性取得
			string version = prj.ApplicationVersion;
			if (version == null) return ret;

			// 0.9.9.0002以前か確認する
			if (this.CompareVersion("0.9.9.0002", version) >= 0)
			{
				// Reached for versions up to and including 0.9.9.0002. Any exception while listing
				// or reading assets is swallowed, and Success is still returned.
				try
				{
					// オーディオアセットを対象に更新を行う
					ObjectType[] objTypes = {ObjectType.Audio};
					ArrayList idList = this.GetAssetIdListByObjectTypes(objTypes);
					if (idList != null)
					{
						foreach (long id in idList)
						{
							AudioAsset asset = this.GetAsset(id, ObjectType.Audio) as AudioAsset;
							// コーディングタイプがLPCM
							if (asset != null
								&& asset.CodingType == CodingType.Audio_Wave)
							{
								// 保持している元のファイルサイズを保存する
								long size = asset.FileSize;

								// Each asset has its own try block, so an exception on one audio
								// file skips only that asset.
								MuiXuiVesInfo mui = null;
								try
								{
									// mirファイルチェック
									mui = new MuiXuiVesInfo(asset.FilePath);
									// For multi-channel LPCM with a non-empty ES path list,
									// FileSize becomes the sum of the ES file lengths, for example
									// 100 + 150 = 250 bytes. Otherwise FileSize stays as stored.
									if (mui.IsMultiChannelLPCM())
									{
										// 展開したESファイルパスを取得する
										ArrayList pathList = mui.GetAllESPathMultiChannelLPCM();
										if (pathList != null && pathList.Count > 0)
										{
											// 展開したESファイルから正確なファイルサイズを算出する
											asset.FileSize = 0;
											foreach (string path in pathList)
											{
												FileInfo info = new FileInfo(path);
												asset.FileSize += info.Length;
											}
										}
									}

									// 元のファイルサイズと変換後(算出後)のファイルサイズが違っていたら更新する
									if (size != asset.FileSize)
									{
										// The asset is saved and m_isConverted set only when the
										// size changed. The SetAsset result is not checked.
										this.SetAsset(asset);
										m_isConverted = true;
									}

									if (mui != null)
									{
										mui.Dispose();
									}
								}
								catch
								{
								}
							}
						}
					}
				}
				catch
				{
				}
			}

			ret.Code = AuthAppResultCode.Success;
			return ret;
		}

		/// <summary>
		/// バージョンを比較します。
		/// </summary>
		/// <param name="version1">比較対象のバージョン</param>
		/// <param name="version2">比較対象のバージョン</param>
		/// <returns>version1>version2===>正数,version1==version2===>0,version1<version2===>負数</returns>
		public int CompareVersion(string version1, string version2)
		{
			int ret = 0;
			string version_1 = version1;
			string version_2 = version2;
			try
			{
				bool isEnd = false;
				while (true)
				{
					int version_1_index = version_1.IndexOf(".");
					int version_2_index = version_2.IndexOf(".");
					string tmpVer1 = null;
					string tmpVer2 = null;
					if (version_1_index != -1)
					{
						tmpVer1 = version_1.Substring(0, version_1_index);
					}
					else
					{
						tmpVer1 = version_1;
						// Reaching the last part of either string ends the loop once parts compare
						// equal. So "1.2" versus "1.2.3" returns 0.
						isEnd = true;
					}
					if (version_2_index != -1)
					{
						tmpVer2 = version_2.Substring(0, version_2_index);
					}
					else
					{
						tmpVer2 = version_2;
						isEnd = true;
					}
					int ver1 = Convert.ToInt32(tmpVer1);
					int ver2 = Convert.ToInt32(tmpVer2);
					ret = ver1.CompareTo(ver2);
					if (ret != 0)
					{
						break;
					}
					else if (isEnd)
					{
						break;
					}
					version_1 = version_1.Substring(version_1_index + 1);
					version_2 = version_2.Substring(version_2_index + 1);
				}
			}
			catch{}
			// If a part is not numeric or an input is null, the exception is caught. Because the
			// loop only continues on equal parts, the value returned is then 0.
			return ret;
		}

		/// <summary>
		/// 全てのTextSTアセットを取得します。
		/// </summary>
		/// <returns></returns>
		public ArrayList GetAllTextST()
		{
			ArrayList list = new ArrayList();

			ArrayList dlist = access.GetAllTextST();

			foreach (DbTextSubtitle dbTextSt in dlist)
			{
				// Each database TextST row is converted through GetTextST, and rows that yield
				// null are left out of the result.
				object obj = GetTextST(dbTextSt);
				if (obj != null)
				{
					list.Add(obj);
				}
			}

			// Only the database list is cleared. The returned list holds the converted objects.
			dlist.Clear();

			return list;
		}

		/// <summary>
		/// playListに属するplayItemの名称リストを取得します。
		/// </summary>
		/// <param name="playListId">再生リストID</param>
		/// <returns>名称リスト</returns>
		public ArrayList GetChildPlayItemNameList(long playListId)
		{
			return access.GetChildPlayItemNameList(playListId);
		}

		/// <summary>
		/// playListに属するplayMarkの名称リストを取得します。
		/// </summary>
		/// <param name="playListId">再生リストID</param>
		/// <returns>名称リスト</returns>
		public ArrayList GetChildPlMarkNameList(long playListId)
		{
			return access.GetChildPlMarkNameList(playListId);
		}

		/// <summary>
		/// 子アセットのID配列を取得する。
		/// </summary>
		/// <param name="id">親アセットのID</param>
		/// <param name="objectType">親アセットのタイプ</param>
		/// <param name="childObjectType">子アセットのタイプ</param>
		/// <param name="childIDList">子アセットのID配列</param>
		/// <returns>true:成功、false:失敗</returns>
		public bool GetChildIDList(long id, ObjectType objectType, ObjectType childObjectType, out ArrayList childIDList)
		{
			// The parent is dispatched by its database type and the requested child type. An
			// unsupported pair, or an exception, returns false with childIDList null. Both
			// DbEffectSequence and DbPgEpoch answer IGPGWindow.
			bool isSuccess = false;
			childIDList = null;
			try
			{
				// 親アセットを取得
				object parentAsset = access.GetAsset(id, objectType);
				if (parentAsset is DbInteractiveGraphics)
				{
					if (childObjectType == ObjectType.IGEpoch)
					{
						childIDList = ((DbInteractiveGraphics)parentAsset).GetEpochIdList();
						isSuccess=true;
					}
				}
				else if (parentAsset is DbIgEpoch)
				{
					if (childObjectType == ObjectType.IGDisplaySet)
					{
						childIDList = ((DbIgEpoch)parentAsset).GetDisplaySetIdList();
						isSuccess=true;
					}
				}
				else if (parentAsset is DbIgDisplaySet)
				{
					if (childObjectType == ObjectType.IGPage)
					{
						childIDList = ((DbIgDisplaySet)parentAsset).GetPageIdList();
						isSuccess=true;
					}
					// 現行はIGパレットは使用していないが、構造体の定義上、子アセットが存在するため処理作成
					else if (childObjectType == ObjectType.IGPGPalette)
					{
						childIDList = ((DbIgDisplaySet)parentAsset).GetPaletteIdList();
						isSuccess = true;
					}
				}
				else if (parentAsset is DbIgPage)
				{
					if (childObjectType == ObjectType.IGButtonOverlapGroup)
					{
						childIDList = ((DbIgPage)parentAsset).GetBOGIdList();
						isSuccess=true;
					}
				}
				else if (parentAsset is DbBog)
				{
					if (childObjectType == ObjectType.IGButton)
					{
						childIDList = ((DbBog)parentAsset).GetButtonIdList();
						isSuccess=true;
					}
				}

				else if (parentAsset is DbEffectSequence)
				{
					if (childObjectType == ObjectType.IGEffect)
					{
						childIDList = ((DbEffectSequence)parentAsset).GetEffectIdList();
						isSuccess=true;
					}
					else if (childObjectType == ObjectType.IGPGWindow)
					{
						childIDList = ((DbEffectSequence)parentAsset).GetWindowIdList();
						isSuccess = true;
					}
				}
				else if (parentAsset is DbEffect)
				{
					if (childObjectType == ObjectType.IGPGCompositionObject)
					{
						childIDList = ((DbEffect)parentAsset).GetCompositionObjectIdList();
						isSuccess=true;
					}
				}
				else if (parentAsset is DbPresentationGraphics)
				{
					if (childObjectType == ObjectType.PGEpoch)
					{
						childIDList = ((DbPresentationGraphics)parentAsset).GetEpochIdList();
						isSuccess=true;
					}
				}
				else if (parentAsset is DbPgEpoch)
				{
					if (childObjectType == ObjectType.PGDisplaySet)
					{
						childIDList = ((DbPgEpoch)parentAsset).GetDisplaySetIdList();
						isSuccess=true;
					}
					else if (childObjectType == ObjectType.IGPGWindow)
					{
						childIDList = ((DbPgEpoch)parentAsset).GetWindowIdList();
						isSuccess = true;
					}
				}
				else if (parentAsset is DbPgDisplaySet)
				{
					if (childObjectType == ObjectType.IGPGCompositionObject)
					{
						childIDList = ((DbPgDisplaySet)parentAsset).GetCompositionObjectIdList();
						isSuccess=true;
					}
				}
				else if (parentAsset is DbTextSubtitle)
				{
					if (childObjectType == ObjectType.TextSTDialogPresentation)
					{
						childIDList = ((DbTextSubtitle)parentAsset).GetDialogPresentationIdList();
						isSuccess=true;
					}
				}
				else if (parentAsset is DbDialogPresentation)
				{
					if (childObjectType == ObjectType.TextSTDialogRegion)
					{
						childIDList = ((DbDialogPresentation)parentAsset).GetDialogRegionIdList();
						isSuccess=true;
					}
				}
				else if (parentAsset is DbRegionStyle)
				{
					if (childObjectType == ObjectType.TextSTUserControlStyle)
					{
						childIDList = ((DbRegionStyle)parentAsset).GetUserControlStyleIdList();
						isSuccess=true;
					}
				}
			}
			catch
			{
			}

			return isSuccess;
		}

		/// <summary>
		/// 特定BDIDからBD-J OBJECTIDを取得します。
		/// </summary>
		/// <param name="bdjObjectBDID">BDID</param>
		/// <returns>BD-J ObjectID</returns>
		public long ConvertBDJObjectBDIDToID(int bdjObjectBDID)
		{
			return access.ConvertUniqueIDToID(bdjObjectBDID, QuareTor.Database.UniqueIDType.BDJObjectBDID);
		}

		/// <summary>
		/// 特定BDIDからJarファイルIDを取得します。
		/// </summary>
		/// <param name="jarBDID">BDID</param>
		/// <returns>JarファイルID</returns>
		public long ConvertJarBDIDToID(int jarBDID)
		{
			return access.ConvertUniqueIDToID(jarBDID, QuareTor.Database.UniqueIDType.JarBDID);
		}

		/// <summary>
		/// 指定した子アセットのIDを基に、親アセットのIDを取得する。
		/// </summary>
		/// <param name="id">子アセットのID</param>
		/// <param name="parentId">親アセットのID</param>
		/// <returns>true:成功、false:失敗</returns>
		public bool GetParentID(long id, out long parentId)
		{
			return access.GetParentID(id, out parentId);
		}

		/// <summary>
		/// 親に指定した階層構造上のアセットまで、再帰的に親を検索する。
		/// </summary>
		/// <param name="id">IDの取得を行うアセットのID</param>
		/// <param name="parentType">親のタイプ</param>
		/// <param name="parentId">親のID</param>
		/// <returns>true:成功、false:失敗</returns>
		public bool GetParentObjectIDReflexive(long id, ObjectType parentType, out long parentId)
		{ 
			// 親アセットのタイプを変換する。
			QuareTor.Database.DbDataObjectType type = access.ConvertToDbDataObjectType(parentType);

			// The ObjectType is converted to the database's type enum first, because the reflexive
			// search in `access` works with DbDataObjectType.
			return access.GetParentObjectIDReflexive(id, type, out parentId);
		}
	}
}
