/*
 * Gives pasted IG and PG graphic assets their own copies of their ODS still images, and wraps the
 * project manager's asset add, set and remove calls with extra bookkeeping. EsMuiOdsReproduction
 * checks the asset type and hands IG assets to ODSReproductionIG and PG assets to
 * ODSReproductionPG. It then copies the pre-paste ES file and its ".mui" companion onto the
 * asset's FilePath. For PG, a reference to a file with an ".ods" extension switches to
 * PGOdsAssetOdsFileReproduction, which copies the files into a per-asset folder and registers new
 * OdsAsset objects; other references go through SetObjectRefODS. The Wrap methods keep a
 * "sound.bdmv" BD file entry in step with whether any non-virtual sound exists, and the add
 * wrapper also limits non-virtual fonts and registers a jar file.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Interface;
using System.Drawing;
using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects;
using QuareTor.Objects.Layout;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Common.Error;

namespace QuareTor.Engine.Data
{
	/// <summary>DataEditorクラスのEngineクラス</summary>
	public partial class DataEditorEngine : IEngineControlIF
	{
		#region ■ ODS

		#region MUIアセット
		/// <summary>
		/// XUI/VESファイルからエレメンタリストリームの情報を取得します。
		/// </summary>
		/// <param name="filePath">ValidPathList</param>
		/// <param name="esFilePathList">通常ESファイルパスリスト</param>
		/// <param name="objectType">objecttype：音、動画、UI</param>
		/// <param name="codingType">codingtype：movie,mpg2...</param>
		private void GetVesInfo(string filePath, ref ArrayList esFilePathList, ref ObjectType objectType, ref CodingType codingType)
		{
			Library.Mui.MuiXuiVesInfo m_muiInfo = new Library.Mui.MuiXuiVesInfo(filePath);

			if (m_muiInfo == null)
			{
				objectType = ObjectType.Unknown;
				codingType = CodingType.Unknown;
			}
			else
			{
				// Stream paths are appended to the caller's list, so any entries already in
				// esFilePathList are kept.
				ArrayList ExistEsList = m_muiInfo.EsFilePathList;
				foreach (string ExistEsPath in ExistEsList)
				{
					esFilePathList.Add(ExistEsPath);
				}

				// Each stream type gives an object kind and a coding type; DTS_HD and DTSHD both
				// give Audio_DTSHD, and unlisted types give Unknown for both.
				switch (m_muiInfo.GetEsType())
				{
					case Library.Mui.MuiXuiVesInfo.EsType.MPEG2:
						objectType = ObjectType.Video;
						codingType = CodingType.Video_MPEG2;
						break;
					case Library.Mui.MuiXuiVesInfo.EsType.AVC:
						objectType = ObjectType.Video;
						codingType = CodingType.Video_MPEG4AVC;
						break;
					case Library.Mui.MuiXuiVesInfo.EsType.VC1:
						objectType = ObjectType.Video;
						codingType = CodingType.Video_VC1;
						break;
					case Library.Mui.MuiXuiVesInfo.EsType.AC3:
						objectType = ObjectType.Audio;
						codingType = CodingType.Audio_AC3;
						break;
					case Library.Mui.MuiXuiVesInfo.EsType.DTS:
						objectType = ObjectType.Audio;
						codingType = CodingType.Audio_DTS;
						break;
					case Library.Mui.MuiXuiVesInfo.EsType.DLL:
						objectType = ObjectType.Audio;
						codingType = CodingType.Audio_DolbyLossless;
						break;
					case Library.Mui.MuiXuiVesInfo.EsType.DTS_HD:
						objectType = ObjectType.Audio;
						codingType = CodingType.Audio_DTSHD;
						break;
					case Library.Mui.MuiXuiVesInfo.EsType.DDP:
						objectType = ObjectType.Audio;
						codingType = CodingType.Audio_DolbyDigitalPlus_Primary;
						break;
					case Library.Mui.MuiXuiVesInfo.EsType.DTSHD:
						objectType = ObjectType.Audio;
						codingType = CodingType.Audio_DTSHD;
						break;
					case Library.Mui.MuiXuiVesInfo.EsType.DTS_2Nd:
						objectType = ObjectType.Audio;
						codingType = CodingType.Audio_DTSHDLBR_Secondary;
						break;
					case Library.Mui.MuiXuiVesInfo.EsType.LPCM:
						objectType = ObjectType.Audio;
						codingType = CodingType.Audio_Wave;
						break;
					default:
						objectType = ObjectType.Unknown;
						codingType = CodingType.Unknown;
						break;
				}
			}
		}


		#endregion

		#endregion

		#region ■ 共通

		/// <summary>
		/// 親オブジェクトを格納する
		/// </summary>
		/// <param name="parentObject">親オブジェクト</param>
		/// <param name="iAsset">IAssetObject</param>
		private void GetParentObject(ref object parentObject,IAssetObject iAsset)
		{
			// parentObject works as a cache across calls: it is fetched only when it is null or
			// when its ID no longer matches the expected parent.
			if(parentObject == null)
			{
				// The child's object type decides the parent kind: a folder is looked up by
				// ParentFolderID, otherwise an asset by ParentObjectID, with that asset's type
				// resolved first.
				if (IsParentObjectTypeFolder(iAsset.ObjectType))
				{
					parentObject = projectManager.GetFolder(iAsset.ParentFolderID);
				}
				else
				{
					parentObject = projectManager.GetAsset(iAsset.ParentObjectID, projectManager.GetObjectType(iAsset.ParentObjectID));
				}
			}
			else if (IsParentObjectTypeFolder(iAsset.ObjectType) && ((IAssetObject)parentObject).ID != iAsset.ParentFolderID)
			{
				parentObject = projectManager.GetFolder(iAsset.ParentFolderID);
			}
			else if (!IsParentObjectTypeFolder(iAsset.ObjectType) && ((IAssetObject)parentObject).ID != iAsset.ParentObjectID)
			{
				parentObject = projectManager.GetAsset(iAsset.ParentObjectID, projectManager.GetObjectType(iAsset.ParentObjectID));
			}
		}


		/// <summary>
		/// フォントの数が255以下であるか
		/// </summary>
		/// <param name="addObject">Check対象</param>
		/// <returns>true:255以下,false:256以上</returns>
		private bool IsAddActualFont(IAssetObject addObject)
		{
			// Only non-virtual fonts count, and the limit applies only when the new font is also
			// non-virtual. With 254 real fonts a real font may still be added, making 255; with
			// 255 it is refused; a virtual font is always accepted.
			bool retValue = true;
			ArrayList list = projectManager.GetFontAll();
			int count = 0;
			foreach(FontAsset font in list)
            {
				if (!font.IsVirtual)
					count++;
            }
			if(255 <= count && !addObject.IsVirtual)
            {
				retValue = false;
            }
			return retValue;
		}

		/// <summary>
		/// Add
		/// </summary>
		/// <param name="addObject">追加オブジェクト</param>
		/// <param name="addedObjectID">追加後オブジェクトID（トランザクション中はマイナスとなる）</param>
		/// <returns>ERROR</returns>
		private AuthAppResult WrapAddAsset(object addObject, ref long addedObjectID)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			// Starts as true, so objects other than sounds can never trigger the sound.bdmv
			// registration further down.
			bool actualSound = true;
			// Only IAssetObject values are accepted; anything else returns Error before any
			// project change.
			if (!(addObject is IAssetObject))
			{
				result.Code = AuthAppResultCode.Error;
				return result;
			}

			IAssetObject iAsset = (IAssetObject)addObject;
			if (ObjectType.Sound == iAsset.ObjectType)
			{
				// Sampled before AddAsset, so it tells whether a real sound existed before this
				// one was added.
				actualSound = IsActualSound();
			}
			else if (ObjectType.Font == iAsset.ObjectType)
            {
				if (!IsAddActualFont(iAsset))
				{
					result.Code = AuthAppResultCode.TooManyFonts;
					// The error message is reported here, and the project is left unchanged.
					WrapErrMsgOutPut(result.Code);
					return result;
				}
			}
			result = projectManager.AddAsset(addObject, ref addedObjectID);
			if (!result.IsResultSuccess)
			{
				return result;
			}
			// The first real sound in a project that had none registers sound.bdmv; a virtual
			// sound, or one added when a real sound already exists, does not.
			if (ObjectType.Sound == iAsset.ObjectType && !actualSound && !iAsset.IsVirtual)
			{
				result = projectManager.AddBDFile(BDROM_FILETYPE.SOUND, "sound.bdmv");
			}
			if(iAsset.ObjectType == ObjectType.Jar)
            {
				// Jar files are named from BDID padded to five digits; for example, BDID 42 gives
				// "00042.jar". This result replaces the AddAsset result, which was a success.
				result = projectManager.AddBDFile(BDROM_FILETYPE.JAR, ((Jar)iAsset).BDID.ToString("00000") + ".jar");
            }
			return result;
		}
		/// <summary>
		/// Set
		/// </summary>
		/// <param name="setObject">セットオブジェクト</param>
		/// <returns>ERROR</returns>
		public AuthAppResult WrapSetAsset(object setObject)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			// Both flags default to true, so updates to objects other than sounds never add or
			// remove sound.bdmv.
			bool beforeActualSound = true;
			bool afterActualSound = true;
			if (!(setObject is IAssetObject))
			{
				result.Code = AuthAppResultCode.Error;
				return result;
			}

			IAssetObject iAsset = (IAssetObject)setObject;
			if (ObjectType.Sound == iAsset.ObjectType)
			{
				// Sound state is sampled on each side of SetAsset so that a change in the update's
				// real or virtual status can be detected.
				beforeActualSound = IsActualSound();
			}

			result = projectManager.SetAsset(setObject);

			if (ObjectType.Sound == iAsset.ObjectType)
			{
				afterActualSound = IsActualSound();
			}

			// Going from no real sound to some adds sound.bdmv. In that case the BD file call's
			// result replaces the SetAsset result.
			if (ObjectType.Sound == iAsset.ObjectType && beforeActualSound == false)
			{
				if (true == afterActualSound)
				{
					result = projectManager.AddBDFile(BDROM_FILETYPE.SOUND, "sound.bdmv");
				}
			}
			if (ObjectType.Sound == iAsset.ObjectType)
			{
				// Going from some real sound to none removes sound.bdmv. For example, setting the
				// only real sound to virtual gives before true and after false.
				if (true == beforeActualSound && false == afterActualSound)
				{
					result = projectManager.RemoveBDFile(BDROM_FILETYPE.SOUND, "sound.bdmv");
				}
			}
			return result;
		}
		/// <summary>
		/// Remove
		/// </summary>
		/// <param name="ObjectID">リムーブオブジェクトID</param>
		/// <param name="removeObjectType">削除対象オブジェクトタイプ</param>
		/// <returns>ERROR</returns>
		private AuthAppResult WrapRemoveAsset(long ObjectID, ObjectType removeObjectType)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
			// The Success value set above is always replaced by the RemoveAsset result.
			result = projectManager.RemoveAsset(ObjectID, removeObjectType);
			if (!result.IsResultSuccess)
			{
				return result;
			}

			// The check runs after the removal, so the removed sound no longer counts. If it was
			// the last real one, sound.bdmv is removed.
			if (ObjectType.Sound == removeObjectType)
			{
				if (false == IsActualSound())
				{
					result = projectManager.RemoveBDFile(BDROM_FILETYPE.SOUND, "sound.bdmv");
				}
			}
			return result;
		}

		/// <summary>
		/// 実際のサウンド有無チェック
		/// </summary>
		/// <returns>false：実際のサウンドは無い true：実際のサウンドがある</returns>
		private bool IsActualSound()
		{
			// The loop stops at the first non-virtual sound; an empty sound list gives false.
			bool actual = false;
			ArrayList list = projectManager.GetSoundAll();
			foreach (SoundWave sound in list)
			{
				if (!sound.IsVirtual)
				{
					actual = true;
					break;
				}
			}
			return actual;
		}

		/// <summary>
		/// ODS再生処理
		/// </summary>
		/// <param name="encodeObjInfo">ODS再生用のエンコードに関わるObjecクラス</param>
		/// <returns>処理結果</returns>
		public AuthAppResult EsMuiOdsReproduction(EncodedObjectInfo encodeObjInfo)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			try
			{
				// Anything that is not an AbstractAsset is rejected without a message.
				if (!(encodeObjInfo.pasteObject is AbstractAsset))
				{
					result.Code = AuthAppResultCode.Error;
					return result;
				}

				AbstractAsset jsAsset = (AbstractAsset)encodeObjInfo.pasteObject;

				if (ObjectType.IG == jsAsset.ObjectType)
				{
					//IG
					result = ODSReproductionIG(encodeObjInfo);
				}
				else if (ObjectType.PG == jsAsset.ObjectType)
				{
					//PG
					result = ODSReproductionPG(encodeObjInfo);
				}

				// Any failure from the IG or PG step is reported as Error. Asset types
				// other than IG and PG skip that step and go straight to the file copies.
				if (!result.IsResultSuccess)
				{
					result.Code = AuthAppResultCode.Error;
					return result;
				}

				// The ES copy is optional: if the source is missing, the step is skipped. Because
				// overwrite is false, an existing destination throws, and that is reported as
				// NotFileCopy.
				if (File.Exists(encodeObjInfo.pasteBeforeEsPath) == true)
				{
					try
					{
						File.Copy(encodeObjInfo.pasteBeforeEsPath, jsAsset.FilePath, false);
					}
					catch
					{
						return this.WrapErrMsgOutPut(AuthAppResultCode.NotFileCopy, encodeObjInfo.pasteBeforeEsPath);
					}
				}

				// Unlike the ES file, the ".mui" companion is required: a missing source stops
				// with FileNotFound, reported with the destination path.
				if (File.Exists(encodeObjInfo.pasteBeforeEsPath + ".mui") == true)
				{
					try
					{

						File.Copy(encodeObjInfo.pasteBeforeEsPath + ".mui", jsAsset.FilePath + ".mui", false);
					}
					catch
					{
						return this.WrapErrMsgOutPut(AuthAppResultCode.NotFileCopy, encodeObjInfo.pasteBeforeEsPath + ".mui");
					}
				}
				else
				{
					return this.WrapErrMsgOutPut(AuthAppResultCode.FileNotFound, jsAsset.FilePath);
				}
			}
			catch
			{
				// Any other exception, including one raised inside the IG or PG step, is reduced
				// to a generic ApplicationError.
				return this.WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
			}

			return result;
		}
		/// <summary>
		/// After FetchGraphicAsset loads the asset's graphics, walks every epoch, display set and
		/// composition object. Each OSD still whose file ends in ".ods" gets a new OdsAsset: the
		/// file is copied into a "PgODS_" folder, the asset is registered, and the composition
		/// object is pointed at the copy and saved. Each failure returns at once, so references
		/// already handled keep their changes.
		/// </summary>
		public AuthAppResult PGOdsAssetOdsFileReproduction(PGAsset pgAsset)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			FetchGraphicAsset(pgAsset, true);

			foreach (PGEpoch epoch in pgAsset.Epochs)
				foreach (PGDisplaySet dset in epoch.DisplaySets)
					foreach (CompositionObject cobj in dset.CompositionObject)
					{
						// A null reference ends the scan of this display set's remaining
						// composition objects; it does not just skip this one.
						if (cobj.ObjectRef == null)
							break;
						if (cobj.ObjectRef != null && cobj.ObjectRef.CodingType == CodingType.Still_OSDImage && string.Compare(Path.GetExtension(cobj.ObjectRef.FilePath).ToLower(), ".ods") == 0)
						{
							object newAsset = null;
							result = projectManager.NewAsset(ObjectType.StillImage, CodingType.Still_OSDImage, false, null, ref newAsset);
							if (!result.IsResultSuccess)
								return result;

							OdsAsset newOds = (OdsAsset)newAsset;
							newOds.ParentFolderID = -10L;

							if (!Directory.Exists(Path.GetDirectoryName(cobj.ObjectRef.FilePath)))
							{
								return WrapErrMsgOutPut(AuthAppResultCode.FileNotFound, cobj.ObjectRef.FilePath);
							}
							// The folder is placed beside the source file's parent folder. For
							// example, C:\p\a\b\x.ods for asset ID 7 gives C:\p\a\PgODS_7.
							string AcquirementPGfolder = Path.GetDirectoryName(Path.GetDirectoryName(cobj.ObjectRef.FilePath));
							string PgODS = @"\PgODS_" + pgAsset.ID;
							string PGfiledestination = AcquirementPGfolder + PgODS;

							if (!Directory.Exists(PGfiledestination))
							{
								Directory.CreateDirectory(PGfiledestination);
							}


							int num = 1;
							string FileName = cobj.ObjectRef.Name;
							// Name clashes add a counter before a forced ".ods" extension, and
							// suffixes accumulate: "x.ods" becomes "x(1).ods", then "x(1)(2).ods"
							// if that also exists.
							while (File.Exists(PGfiledestination + @"\" + FileName))
							{
								FileName = Path.GetFileNameWithoutExtension(FileName) + "(" + num.ToString() + ")" + ".ods";
								num++;
							}
							newOds.Name = FileName;
							newOds.FilePath = PGfiledestination + @"\" + newOds.Name;
							newOds.Width = cobj.ObjectRef.Width;
							newOds.Height = cobj.ObjectRef.Height;
							// Size, data offset and length, and the source image metrics are taken
							// from the referenced asset, which is cast to OdsAsset.
							newOds.DataOffset = ((OdsAsset)cobj.ObjectRef).DataOffset;
							newOds.DataLength = ((OdsAsset)cobj.ObjectRef).DataLength;
							//ODS作成時のコピー元の画像メトリクス情報追加処理
							newOds.OrigImage = ((OdsAsset)cobj.ObjectRef).OrigImage;

							if (File.Exists(cobj.ObjectRef.FilePath))
							{
								try
								{
									// The file is copied before the asset is registered, so a
									// failed add later still leaves the copy in the destination
									// folder.
									File.Copy(cobj.ObjectRef.FilePath, newOds.FilePath, false);
								}
								catch
								{
									return WrapErrMsgOutPut(AuthAppResultCode.NotFileCopy, newOds.FilePath);
								}
							}
							else
							{
								return WrapErrMsgOutPut(AuthAppResultCode.FileNotFound, newOds.FilePath);
							}

							long newObjectID = 0;
							// Going through WrapAddAsset applies the same checks as any other add.
							// A failure is reported only as a generic ApplicationError.
							result = WrapAddAsset(newOds, ref newObjectID);
							if (!result.IsResultSuccess)
							{
								return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
							}
							cobj.ObjectRef = (StillImage)newOds;
							// The composition object itself is passed to WrapSetAsset, so it must
							// be an IAssetObject; otherwise the result is Error.
							result = WrapSetAsset(cobj);
							if (!result.IsResultSuccess)
							{
								return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
							}
						}
					}
			return result;
		}

		/// <summary>
		/// PG/IG ODS再生処理
		/// </summary>
		/// <param name="encodeObjInfo">ODS再生用のエンコードに関わるObjecクラス</param>
		/// <returns>処理結果</returns>
		public AuthAppResult ODSReproductionIG(EncodedObjectInfo encodeObjInfo)
		{
			// Every page is handled in order: composition objects of the in effect, then the out
			// effect, then each button's normal, selected and activated image lists. One
			// odsExtractionList is passed by reference to every SetObjectRefODS call in this
			// traversal.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

			if (!(encodeObjInfo.pasteObject is IGAsset))
			{
				result.Code = AuthAppResultCode.Error;
				return result;
			}
			//抜き出し対象用フィルタリング用
			ArrayList odsExtractionList = new ArrayList();
			OdsAsset newOds = null;
			IGAsset pasteObject = (IGAsset)encodeObjInfo.pasteObject;

			foreach (IGEpoch epoch in pasteObject.Epochs)
				foreach (IGDisplaySet dset in epoch.DisplaySets)
					foreach (IGPage page in dset.Pages)
					{
						//in
						foreach (Effect effect in page.InEffect.Effects)
							foreach (CompositionObject cobj in effect.CompositionObjects)
								if (cobj.ObjectRef != null && cobj.ObjectRef.CodingType == CodingType.Still_OSDImage)
								{
									//ode作成
									result = SetObjectRefODS(ref odsExtractionList, cobj.ObjectRef, pasteObject, out newOds);
									// newOds may come back null. The reference's path and ID are
									// updated only when it is not, and that happens before the
									// result is checked.
									if (newOds != null)
									{
										cobj.ObjectRef.FilePath = newOds.FilePath;
										cobj.ObjectRef.ID = newOds.ID;
									}
									if (!result.IsResultSuccess)
									{
										return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
									}
									result = WrapSetAsset(cobj);

									if (!result.IsResultSuccess)
									{
										return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
									}
								}

						//out
						foreach (Effect effect in page.OutEffect.Effects)
							foreach (CompositionObject cobj in effect.CompositionObjects)
								if (cobj.ObjectRef != null && cobj.ObjectRef.CodingType == CodingType.Still_OSDImage)
								{
									//ode作成
									result = SetObjectRefODS(ref odsExtractionList, cobj.ObjectRef, pasteObject, out newOds);
									if (newOds != null)
									{
										cobj.ObjectRef.FilePath = newOds.FilePath;
										cobj.ObjectRef.ID = newOds.ID;
									}
									if (!result.IsResultSuccess)
									{
										return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
									}
									result = WrapSetAsset(cobj);
									if (!result.IsResultSuccess)
									{
										return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
									}
								}
						//buttonOverlapGroup
						foreach (ButtonOverlapGroup buttonOverlapGroup in page.ButtonOverlapGroup)
							foreach (Button btn in buttonOverlapGroup.Buttons)
							{
								// Records whether any of the three state lists held an OSD image,
								// so that each button is saved at most once, after all its images
								// are handled.
								bool isSetButton = false;

								//Normal
								foreach (StillImage imageRef in btn.NormalStateInfoDB.ObjectRef)
								{
									if (imageRef.CodingType == CodingType.Still_OSDImage)
									{
										result = SetObjectRefODS(ref odsExtractionList, imageRef, pasteObject, out newOds);

										if (newOds != null)
										{
											imageRef.FilePath = newOds.FilePath;
											imageRef.ID = newOds.ID;
										}
										if (!result.IsResultSuccess)
										{
											return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
										}
										isSetButton = true;
									}
								}
								//Select
								foreach (StillImage imageRef in btn.SelectedStateInfoDB.ObjectRef)
								{
									if (imageRef.CodingType == CodingType.Still_OSDImage)
									{
										result = SetObjectRefODS(ref odsExtractionList, imageRef, pasteObject, out newOds);
										if (newOds != null)
										{
											imageRef.FilePath = newOds.FilePath;
											imageRef.ID = newOds.ID;
										}
										if (!result.IsResultSuccess)
										{
											return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
										}
										isSetButton = true;
									}
								}
								//Active
								foreach (StillImage imageRef in btn.ActivatedStateInfoDB.ObjectRef)
								{
									if (imageRef.CodingType == CodingType.Still_OSDImage)
									{
										result = SetObjectRefODS(ref odsExtractionList, imageRef, pasteObject, out newOds);
										if (newOds != null)
										{
											imageRef.FilePath = newOds.FilePath;
											imageRef.ID = newOds.ID;
										}
										if (!result.IsResultSuccess)
										{
											return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
										}
										isSetButton = true;
									}
								}
								if (isSetButton)
								{
									result = WrapSetAsset(btn);
								}
								// When no image on the button changed, this tests the result left
								// by the previous step, which has already passed its own check.
								if (!result.IsResultSuccess)
								{
									return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
								}
							}
					}

			// Reaching this point means every step succeeded, so the result is set to Success even
			// if nothing matched.
			result.Code = AuthAppResultCode.Success;
			return result;
		}
		/// <summary>
		/// PG/IG ODS再生処理
		/// </summary>
		/// <param name="encodeObjInfo">ODS再生用のエンコードに関わるObjecクラス</param>
        /// <returns>戻り値：処理結果</returns>
		public AuthAppResult ODSReproductionPG(EncodedObjectInfo encodeObjInfo)
		{
			// Starts as Error so that a paste that is not PG returns Error without a message.
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			if (!(encodeObjInfo.pasteObject is PGAsset))
			{
				return result;
			}
			//抜き出し対象用フィルタリング用
			ArrayList odsExtractionList = new ArrayList();
			// This instance is replaced by the out argument of the first SetObjectRefODS call.
			OdsAsset newOds = new OdsAsset();

			PGAsset pasteObject = (PGAsset)encodeObjInfo.pasteObject;
			FetchGraphicAsset(pasteObject, true);

			foreach (PGEpoch epoch in pasteObject.Epochs)
				foreach (PGDisplaySet dset in epoch.DisplaySets)
					foreach (CompositionObject cobj in dset.CompositionObject)
						if (cobj.ObjectRef != null && cobj.ObjectRef.CodingType == CodingType.Still_OSDImage)
						{
							//Oｄｓアセットのみ静止画コピーする
							if (string.Compare((Path.GetExtension(cobj.ObjectRef.FilePath).ToLower()), ".ods") == 0)
							{
								// The first reference whose file has an ".ods" extension hands the
								// whole asset to PGOdsAssetOdsFileReproduction and returns its
								// result. That method fetches the graphics again and rescans from
								// the start. References already handled by SetObjectRefODS keep
								// their changes.
								return this.PGOdsAssetOdsFileReproduction(pasteObject);
							}
							else
							{
								result = SetObjectRefODS(ref odsExtractionList, cobj.ObjectRef, pasteObject, out newOds);

								if (newOds != null)
								{
									cobj.ObjectRef.FilePath = newOds.FilePath;
									cobj.ObjectRef.ID = newOds.ID;
								}

								if (!result.IsResultSuccess)
								{
									return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
								}
								result = WrapSetAsset(cobj);
								if (!result.IsResultSuccess)
								{
									return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
								}

							}
						}

			// The Error starting value is replaced here, so an asset with no OSD references
			// returns Success.
			result.Code = AuthAppResultCode.Success;
			return result;
		}
		#endregion
	}
}
