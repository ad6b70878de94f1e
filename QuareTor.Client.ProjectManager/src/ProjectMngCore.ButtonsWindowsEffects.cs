/*
 * Converts interactive-graphics assets (buttons, button overlap groups, windows, composition
 * objects, effects, effect sequences and palettes) between their object form and their database
 * records. The New methods build an empty object for a given id. The Set methods first copy the
 * common asset fields with SetAssetSubordinate, then add type-specific fields, write the record
 * through this.access, and set the asset's update flag on success. The Get methods rebuild objects
 * from records and resolve each referenced id through GetAsset. The Remove methods delete the
 * record and release its id with ReturnUsedId.
 */
using System;
using System.Collections;
using System.Security;

using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using QuareTor.Database;
using QuareTor.Library;
using QuareTor.Library.Mui;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;

namespace QuareTor.Client.ProjectManager
{
	public partial class ProjectMngCore
	{
		/// <summary>
		/// Rebuilds a Button from a DbButton and returns it with its four neighbour ids. Each
		/// optional field is copied only when its presence flag on the record is set, and any
		/// exception during the conversion makes the method return null instead of a partial
		/// result.
		/// </summary>
		protected ProjectMngCore.ButtonInfoStruct GetButtonProc(object dbObj)
		{
			ProjectMngCore.ButtonInfoStruct result = new ProjectMngCore.ButtonInfoStruct();
            QuareTor.Objects.Asset.Button button = null;

			try
			{
				// The cast throws if the caller passes anything other than a DbButton; the catch
				// below turns that into a null return.
				DbButton dbButton = (DbButton)dbObj;
                if (dbButton.IsIdFlg())
                {
                    // The button is constructed from the record's id and name when the record
                    // carries an id.
                    button = new QuareTor.Objects.Asset.Button(dbButton.GetId(), dbButton.GetName());
                }

				GetAssetSubordinate(button, dbButton);

				if (dbButton.IsNaviCmdListIdRefFlg())
				{
					button.NaviCmdList = (QuareTor.Objects.BD.NaviCmdList)GetNaviCmdList(dbButton.GetNaviCmdListIdRef());
				}
				if (dbButton.IsAutoActionFlagFlg())
				{
					// Goes through int so the database enum value maps onto the object-layer enum
					// by number, not by name.
					button.AutoActionFlag = (QuareTor.Objects.Asset.AutoActionFlagType)((int)dbButton.GetAutoActionFlag());
				}
				if (dbButton.IsButtonIdFlg())
				{
					button.ButtonID = dbButton.GetButtonId();
				}

                // A coordinate the record lacks keeps the value the new struct starts with.
                QuareTor.Objects.Asset.ButtonPositionStruct dataStruct = new QuareTor.Objects.Asset.ButtonPositionStruct();
				if (dbButton.IsButtonHorizontalPosFlg())
				{
					dataStruct.HorizontalPosition = dbButton.GetButtonHorizontalPos();
				}
				if (dbButton.IsButtonVerticalPosFlg())
				{
					dataStruct.VerticalPosition = dbButton.GetButtonVerticalPos();
				}
				button.ButtonPositionDB = dataStruct;

				if (dbButton.IsButtonNumericSelectValueFlg())
				{
					button.ButtonNumericSelectValue = dbButton.GetButtonNumericSelectValue();
				}

				// Neighbour objects are not resolved here; the neighbour ids travel back
				// separately in the result.
				button.NeigborInfoDB = default(QuareTor.Objects.Asset.NeigborInfoStruct);

				// Each of the three state blocks follows the same shape: the struct is always
				// assigned to the button, even when the record has no state info, so callers get
				// an empty state rather than nothing.
				QuareTor.Database.DbButton.ActivatedStateInfo tempActivatedStateInfo = dbButton.GetActivatedStateInfo();
                QuareTor.Objects.Asset.ActivatedStateInfoStruct tempActivatedStateInfo2 = new QuareTor.Objects.Asset.ActivatedStateInfoStruct();
				if (tempActivatedStateInfo != null)
				{
                    // Image ids are resolved as StillImage assets in stored order, so the frame
                    // order of the state matches the record.
                    foreach (long temp in tempActivatedStateInfo.GetObjectDataIdList())
					{
						tempActivatedStateInfo2.ObjectRef.Add((StillImage)GetAsset(temp, ObjectType.StillImage));
					}
					if (tempActivatedStateInfo.IsSoundIdRefFlg())
					{
						tempActivatedStateInfo2.SoundRef = (SoundAsset)GetAsset(tempActivatedStateInfo.GetSoundIdRef(), ObjectType.Sound);
					}
				}
				button.ActivatedStateInfoDB = tempActivatedStateInfo2;

                QuareTor.Database.DbButton.NormalStateInfo tempNormalStateInfo = dbButton.GetNormalStateInfo();
                QuareTor.Objects.Asset.NormalStateInfoStruct tempNormalStateInfo2 = new QuareTor.Objects.Asset.NormalStateInfoStruct();
				if (tempNormalStateInfo != null)
				{
                    foreach (long temp in tempNormalStateInfo.GetObjectDataIdList())
					{
						tempNormalStateInfo2.ObjectRef.Add((StillImage)GetAsset(temp, ObjectType.StillImage));
					}
					if (tempNormalStateInfo.IsRepeatFlagFlg())
					{
                        // Cast straight to the object-layer repeat enum, so the numeric values of
                        // both enums must line up.
                        tempNormalStateInfo2.RepeatFlag = (QuareTor.Objects.Asset.ButtonRepeatFlag)tempNormalStateInfo.GetRepeatFlag();
					}
				}
				button.NormalStateInfoDB = tempNormalStateInfo2;

                QuareTor.Database.DbButton.SelectedStateInfo tempSelectedStateInfo = dbButton.GetSelectedStateInfo();
                QuareTor.Objects.Asset.SelectedStateInfoStruct tempSelectedStateInfo2 = new QuareTor.Objects.Asset.SelectedStateInfoStruct();
				if (tempSelectedStateInfo != null)
				{
                    foreach (long temp in tempSelectedStateInfo.GetObjectDataIdList())
					{
						tempSelectedStateInfo2.ObjectRef.Add((StillImage)GetAsset(temp, ObjectType.StillImage));
					}
					if (tempSelectedStateInfo.IsRepeatFlagFlg())
					{
                        tempSelectedStateInfo2.RepeatFlag = (QuareTor.Objects.Asset.ButtonRepeatFlag)tempSelectedStateInfo.GetRepeatFlag();
					}
					if (tempSelectedStateInfo.IsSoundIdRefFlg())
					{
						tempSelectedStateInfo2.SoundRef = (SoundAsset)GetAsset(tempSelectedStateInfo.GetSoundIdRef(), ObjectType.Sound);
					}
				}
				button.SelectedStateInfoDB = tempSelectedStateInfo2;

				result.btn = button;

				// -1 means that the record had no reference in that direction; any other value is
				// a stored button id.
				result.leftButtonIdRef = -1L;
				result.lowerButtonIdRef = -1L;
				result.rightButtonIdRef = -1L;
				result.upperButtonIdRef = -1L;

				if (dbButton.IsLeftButtonIdRefFlg())
				{
					result.leftButtonIdRef = dbButton.GetLeftButtonIdRef();
				}
				if (dbButton.IsLowerButtonIdRefFlg())
				{
					result.lowerButtonIdRef = dbButton.GetLowerButtonIdRef();
				}
				if (dbButton.IsUpperButtonIdRefFlg())
				{
					result.upperButtonIdRef = dbButton.GetUpperButtonIdRef();
				}
				if (dbButton.IsRightButtonIdRefFlg())
				{
					result.rightButtonIdRef = dbButton.GetRightButtonIdRef();
				}
			}
            catch
			{
				return null;
			}
			return result;
		}

		/// <summary>
		/// Deletes the button's record and, only after the removal succeeds, hands its id back with
		/// ReturnUsedId, so a failed removal does not free an id still held by a stored asset. A
		/// failed cast or a database exception is turned into a result code.
		/// </summary>
		protected AuthAppResult RemoveButton(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            
			try
			{
                QuareTor.Objects.Asset.Button button = (QuareTor.Objects.Asset.Button)obj;
				result = this.access.RemoveAsset(button.ID, button.ObjectType);
				if (result.IsResultSuccess)
				{
					this.ReturnUsedId(button.ID);
				}
			}
			catch (System.Exception value)
			{
				// The result keeps its Error start value unless RemoveAsset already replaced it;
				// only the code is overwritten.
				result.Code = this.ConvertExceptionToPmngCode(value);
			}
			return result;
		}

		/// <summary>
		/// Builds an empty button overlap group with the given id and a fixed default name; if
		/// construction throws, the method returns null.
		/// </summary>
		protected object NewBog(CodingType codingType, bool isVirtual, string filePath, long id)
		{
			object result = null;
			try
			{
				result = new QuareTor.Objects.Asset.ButtonOverlapGroup(id, "BOG#?");
			}
			catch
			{
			}
			return result;
		}

		/// <summary>
		/// Writes a button overlap group as a DbBog. The common asset fields go first, and if that
		/// step fails its result is returned without writing anything.
		/// </summary>
		protected AuthAppResult SetBog(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            // This cast sits outside any try, so a wrong object type raises an exception to the
            // caller rather than an error result.
            QuareTor.Objects.Asset.ButtonOverlapGroup buttonOverlapGroup = (QuareTor.Objects.Asset.ButtonOverlapGroup)obj;
            DbBog bog = new DbBog();
			result = this.SetAssetSubordinate(obj, bog);
			if (!result.IsResultSuccess)
			{
				return result;
			}
			// A group without a default button leaves that reference unset on the record.
			if (buttonOverlapGroup.DefaultValidButtonRef != null)
			{
				bog.SetDefaultValidButtonIdRef(buttonOverlapGroup.DefaultValidButtonRef.ID);
			}
			// Button ids are stored in collection order, which GetBog later replays with
			// AddButton.
			foreach (QuareTor.Objects.Asset.Button current in buttonOverlapGroup.Buttons)
			{
				bog.AddButtonIdList(current.ID);
			}
			result = this.access.SetBog(bog);
			if (result.IsResultSuccess)
			{
				// The update flag is set only after the database write succeeds.
				this.SetUpdateFlag(((QuareTor.Objects.Asset.AbstractAsset)buttonOverlapGroup).ID, ObjectType.IGButtonOverlapGroup, true);
			}
			return result;
		}

		/// <summary>
		/// Rebuilds a button overlap group from a DbBog. Input of any other type yields null
		/// without an exception, and any exception during conversion also yields null.
		/// </summary>
		protected object GetBog(object dbObj)
		{
			QuareTor.Objects.Asset.ButtonOverlapGroup result = null;
			try
			{
				if (dbObj is DbBog)
				{
					DbBog dbBog = (DbBog)dbObj;
                    result = new QuareTor.Objects.Asset.ButtonOverlapGroup(dbBog.GetId(), dbBog.GetName());
					foreach (long current in dbBog.GetButtonIdList())
					{
						// Each member id is resolved as a button asset and added in stored order,
						// before the common fields are copied.
						result.AddButton((QuareTor.Objects.Asset.Button)GetAsset(current, ObjectType.IGButton));
					}

					GetAssetSubordinate(result, dbBog);

					if (dbBog.IsDefaultValidButtonIdRefFlg())
					{
						// The default button is looked up by id through GetAsset on its own,
						// separate from the member list.
						result.DefaultValidButtonRef = (QuareTor.Objects.Asset.Button)GetAsset(dbBog.GetDefaultValidButtonIdRef(), ObjectType.IGButton);
					}
				}
			}
			catch
			{
				return null;
			}
			return result;
		}

		/// <summary>
		/// Same removal pattern as RemoveButton: the id is released only when the database removal
		/// succeeds.
		/// </summary>
		protected AuthAppResult RemoveBog(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
                QuareTor.Objects.Asset.ButtonOverlapGroup buttonOverlapGroup = (QuareTor.Objects.Asset.ButtonOverlapGroup)obj;
                result = this.access.RemoveAsset(buttonOverlapGroup.ID, buttonOverlapGroup.ObjectType);
				if (result.IsResultSuccess)
				{
					this.ReturnUsedId(buttonOverlapGroup.ID);
				}
			}
			catch (System.Exception value)
			{
				result.Code = this.ConvertExceptionToPmngCode(value);
			}
			return result;
		}

		/// <summary>
		/// Builds an empty window with the given id and a fixed default name; construction failure
		/// gives null.
		/// </summary>
		protected object NewWindow(CodingType codingType, bool isVirtual, string filePath, long id)
		{
            object result = null;
			try
			{
                result = new QuareTor.Objects.Asset.Window(id, "Window#?");
			}
			catch
			{
			}
			return result;
		}
        
		/// <summary>
		/// Writes a window as a DbWindow whose rectangle (id, position and size) is held in a
		/// nested DbAWindow attached before the write.
		/// </summary>
		protected AuthAppResult SetWindow(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            QuareTor.Objects.Asset.Window window = (QuareTor.Objects.Asset.Window)obj;
            DbWindow dbWindow = new DbWindow();
			result = SetAssetSubordinate(obj, dbWindow);
			if (!result.IsResultSuccess)
			{
				return result;
			}
            // The rectangle is taken from GetWindowRect, while GetWindow fills WindowRectDB when
            // reading back.
            QuareTor.Objects.Asset.AWindow windowRect = window.GetWindowRect();
			DbAWindow value = new DbAWindow();
			value.SetWindowId(windowRect.WindowID);
			value.SetWindowHorizontalPos(windowRect.HorizontalPosition);
			value.SetWindowVarticalPos(windowRect.VerticalPosition);
			value.SetWindowWidth(windowRect.Width);
			value.SetWindowHeight(windowRect.Height);
			dbWindow.SetAWindow(value);
			result = this.access.SetWindow(dbWindow);
			if (result.IsResultSuccess)
			{
				this.SetUpdateFlag(((QuareTor.Objects.Asset.AbstractAsset)window).ID, ObjectType.IGPGWindow, true);
			}
			return result;
		}

		/// <summary>
		/// Rebuilds a window from a DbWindow; other input types give null, as does any exception.
		/// </summary>
		protected object GetWindow(object dbObj)
		{
            QuareTor.Objects.Asset.Window result = null;
			try
			{
				if (dbObj is DbWindow)
				{
					DbWindow dbWindow = (DbWindow)dbObj;
					result = new QuareTor.Objects.Asset.Window(dbWindow.GetId(), dbWindow.GetName());
					GetAssetSubordinate(result, dbWindow);
					DbAWindow dbAWindow = dbWindow.GetAWindow();
					if (dbAWindow != null)
					{
                        // Starts from the default struct, so a field whose flag is missing keeps
                        // its default value.
                        QuareTor.Objects.Asset.AWindow tempAWindow = default(QuareTor.Objects.Asset.AWindow);
						if (dbAWindow.IsWindowIdFlg())
						{
							tempAWindow.WindowID = dbAWindow.GetWindowId();
						}
						// The rectangle is assigned only when all four position and size flags are
						// present. For example, a record with id, horizontal position, vertical
						// position and width but no height leaves WindowRectDB unset, and the
						// window id read above is not assigned either.
						if (dbAWindow.IsWindowHorizontalPosFlg() && dbAWindow.IsWindowVarticalPosFlg() && dbAWindow.IsWindowWidthFlg() && dbAWindow.IsWindowHeightFlg())
						{
							tempAWindow.HorizontalPosition = dbAWindow.GetWindowHorizontalPos();
							tempAWindow.VerticalPosition = dbAWindow.GetWindowVarticalPos();
							tempAWindow.Width = dbAWindow.GetWindowWidth();
							tempAWindow.Height = dbAWindow.GetWindowHeight();
							result.WindowRectDB = tempAWindow;
						}
					}
				}
			}
			catch
			{
				return null;
			}
			return result;
		}

		/// <summary>
		/// Deletes the window record and releases its id only on success; exceptions become a
		/// result code.
		/// </summary>
		protected AuthAppResult RemoveWindow(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
                QuareTor.Objects.Asset.Window window = (QuareTor.Objects.Asset.Window)obj;
                result = this.access.RemoveAsset(window.ID, window.ObjectType);
				if (result.IsResultSuccess)
				{
					this.ReturnUsedId(window.ID);
				}
			}
			catch (System.Exception value)
			{
				result.Code = this.ConvertExceptionToPmngCode(value);
			}
			return result;
		}

		/// <summary>
		/// Builds an empty composition object with the given id and a fixed default name;
		/// construction failure gives null.
		/// </summary>
		protected object NewCompositionObject(CodingType codingType, bool isVirtual, string filePath, long id)
		{
            object result = null;
			try
			{
                result = new QuareTor.Objects.Asset.CompositionObject(id, "CompositionObject#?");
			}
			catch
			{
			}
			return result;
		}
        
		/// <summary>
		/// Writes a composition object as a DbComposition. Window and image references are stored
		/// only when present. The cropping flag, composition position, cropping rectangle and
		/// forced-on flag are always written, whatever the cropping flag says.
		/// </summary>
		protected AuthAppResult SetCompositionObject(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            QuareTor.Objects.Asset.CompositionObject compositionObject = (QuareTor.Objects.Asset.CompositionObject)obj;
			DbComposition dbComposition = new DbComposition();
			result = SetAssetSubordinate(obj, dbComposition);
			if (!result.IsResultSuccess)
			{
				return result;
			}
			if (compositionObject.WindowRef != null)
			{
				dbComposition.SetWindowIdRef(compositionObject.WindowRef.ID);
			}
			dbComposition.SetCroppingFlag(compositionObject.ObjectCroppingFlag);
			if (compositionObject.ObjectRef != null)
			{
				dbComposition.SetObjectIdRef(compositionObject.ObjectRef.ID);
			}
			dbComposition.SetObjectHorizontalPosition(compositionObject.CompositionPosition.HorizontalPosition);
			dbComposition.SetObjectVerticalPosition(compositionObject.CompositionPosition.VerticalPosition);
			dbComposition.SetHorizontalPosition(compositionObject.CroppingRect.HorizontalPosition);
			dbComposition.SetVerticalPosition(compositionObject.CroppingRect.VerticalPosition);
			dbComposition.SetWidth(compositionObject.CroppingRect.Width);
			dbComposition.SetHeight(compositionObject.CroppingRect.Height);
			dbComposition.SetForcedOnFlag(compositionObject.ForcedOnFlag);
			result = this.access.SetComposition(dbComposition);
			if (result.IsResultSuccess)
			{
				this.SetUpdateFlag(((QuareTor.Objects.Asset.AbstractAsset)compositionObject).ID, ObjectType.IGPGCompositionObject, true);
			}
			return result;
		}

		/// <summary>
		/// Rebuilds a composition object from a DbComposition, resolving its window and image by
		/// id. Other input types, or any exception, give null.
		/// </summary>
		protected object GetCompositionObject(object dbObj)
		{
			QuareTor.Objects.Asset.CompositionObject result = null;
			try
			{
				if (dbObj is DbComposition)
				{
					DbComposition dbComposition = (DbComposition)dbObj;
                    result = new QuareTor.Objects.Asset.CompositionObject(dbComposition.GetId(), dbComposition.GetName());
					GetAssetSubordinate(result, dbComposition);
					QuareTor.Objects.Asset.Window windowRef = null;
					if (dbComposition.IsWindowIdRefFlg())
					{
						windowRef = (QuareTor.Objects.Asset.Window)GetAsset(dbComposition.GetWindowIdRef(), ObjectType.IGPGWindow);
						result.WindowRef = windowRef;
					}
					if (dbComposition.IsCroppingFlagFlg())
					{
						result.ObjectCroppingFlag = dbComposition.GetCroppingFlag();
						// The cropping rectangle is read only when the stored cropping flag is
						// present and true; with cropping off, CroppingRectDB is left as the
						// object had it.
						if (result.ObjectCroppingFlag)
						{
                            // Each edge is copied on its own flag, so a missing width, for
                            // example, stays at the default while the other three are filled.
                            QuareTor.Objects.Asset.ACroppingRect tempCroppingRectDB = default(QuareTor.Objects.Asset.ACroppingRect);
							if (dbComposition.IsHorizontalPositionFlg())
							{
								tempCroppingRectDB.HorizontalPosition = dbComposition.GetHorizontalPosition();
							}
							if (dbComposition.IsVerticalPositionFlg())
							{
								tempCroppingRectDB.VerticalPosition = dbComposition.GetVerticalPosition();
							}
							if (dbComposition.IsWidthFlg())
							{
								tempCroppingRectDB.Width = dbComposition.GetWidth();
							}
							if (dbComposition.IsHeightFlg())
							{
								tempCroppingRectDB.Height = dbComposition.GetHeight();
							}
							result.CroppingRectDB = tempCroppingRectDB;
						}
					}
					if (dbComposition.IsObjectIdRefFlg())
					{
						result.ObjectRef = (StillImage)GetAsset(dbComposition.GetObjectIdRef(), ObjectType.StillImage);
					}
                    // The composition position is assigned even when neither coordinate flag is
                    // set, in which case both coordinates keep their default values.
                    QuareTor.Objects.Asset.CompositionPosition tempCompositionPositionDB = default(QuareTor.Objects.Asset.CompositionPosition);
					if (dbComposition.IsObjectHorizontalPositionFlg())
					{
						tempCompositionPositionDB.HorizontalPosition = dbComposition.GetObjectHorizontalPosition();
					}
					if (dbComposition.IsObjectVerticalPositionFlg())
					{
						tempCompositionPositionDB.VerticalPosition = dbComposition.GetObjectVerticalPosition();
					}
					result.CompositionPositionDB = tempCompositionPositionDB;
					if (dbComposition.IsForcedOnFlagFlg())
					{
						result.ForcedOnFlag = dbComposition.GetForcedOnFlag();
					}
				}
			}
			catch
			{
				return null;
			}
			return result;
		}

		/// <summary>
		/// Deletes the composition object and releases its id only after a successful removal.
		/// </summary>
		protected AuthAppResult RemoveCompositionObject(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
                QuareTor.Objects.Asset.CompositionObject compositionObject = (QuareTor.Objects.Asset.CompositionObject)obj;
                result = this.access.RemoveAsset(compositionObject.ID, compositionObject.ObjectType);
				if (result.IsResultSuccess)
				{
					this.ReturnUsedId(compositionObject.ID);
				}
			}
			catch (System.Exception value)
			{
				result.Code = this.ConvertExceptionToPmngCode(value);
			}
			return result;
		}

		/// <summary>
		/// Builds an empty effect with the given id and a fixed default name; construction failure
		/// gives null.
		/// </summary>
		protected object NewEffect(CodingType codingType, bool isVirtual, string filePath, long id)
		{
            object result = null;
			try
			{
                result = new QuareTor.Objects.Asset.Effect(id, "Effect#?");
			}
			catch
			{
			}
			return result;
		}

		/// <summary>
		/// Writes an effect as a DbEffect: composition object ids in list order, the duration, the
		/// palette id when a palette is set, and the background colour when one exists and
		/// converts.
		/// </summary>
		protected AuthAppResult SetEffect(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            QuareTor.Objects.Asset.Effect effect = (QuareTor.Objects.Asset.Effect)obj;
			DbEffect dbEffect = new DbEffect();
			result = this.SetAssetSubordinate(obj, dbEffect);
			if (!result.IsResultSuccess)
			{
				return result;
			}
			foreach (QuareTor.Objects.Asset.CompositionObject current in effect.CompositionObjects)
			{
				dbEffect.AddCompositionObjectId(current.ID);
			}
			dbEffect.SetEffectDuration(effect.GetEffectDuration());
			if (effect.PaletteRef != null)
			{
				dbEffect.SetPalletIdRef(effect.PaletteRef.ID);
			}
			if (effect.BackColorInfo != null)
			{
				// ConvertBackColorInfo maps the object form to the database form; a null
				// conversion result leaves the record without background colour rather than
				// failing the write.
				QuareTor.Database.DbBackColorInfo backColorInfo = this.ConvertBackColorInfo(effect.BackColorInfo);
				if (backColorInfo != null)
				{
					dbEffect.SetBackColorInfo(backColorInfo);
				}
			}
			result = this.access.SetEffect(dbEffect);
			if (result.IsResultSuccess)
			{
				this.SetUpdateFlag(((QuareTor.Objects.Asset.AbstractAsset)effect).ID, ObjectType.IGEffect, true);
			}
			return result;
		}

		/// <summary>
		/// Rebuilds an effect from a DbEffect. A record without an id, or input of another type,
		/// yields null, and so does any exception while resolving references.
		/// </summary>
		protected object GetEffect(object dbObj)
		{
			QuareTor.Objects.Asset.Effect result = null;
			try
			{
				if (dbObj is DbEffect)
				{
					DbEffect dbEffect = (DbEffect)dbObj;
					if (dbEffect.IsIdFlg())
					{
						// When the record references a palette, it is resolved and passed to the
						// constructor; the later block sets PaletteRef from the same id.
						if (dbEffect.IsPalletIdRefFlg())
						{
                            result = new QuareTor.Objects.Asset.Effect(dbEffect.GetId(), dbEffect.GetName(), (QuareTor.Objects.Asset.IGPGPalette)GetAsset(dbEffect.GetPalletIdRef(), ObjectType.IGPGPalette));
						}
						else
						{
                            result = new QuareTor.Objects.Asset.Effect(dbEffect.GetId(), dbEffect.GetName());
						}

						GetAssetSubordinate(result, dbEffect);

						foreach (long current in dbEffect.GetCompositionObjectIdList())
						{
							// Composition objects are resolved and added in stored order, matching
							// the order SetEffect wrote them.
							result.AddCompositionObject((QuareTor.Objects.Asset.CompositionObject)GetAsset(current, ObjectType.IGPGCompositionObject));
						}
						if (dbEffect.IsEffectDurationFlg())
						{
							result.EffectDurationDB = dbEffect.GetEffectDuration();
						}

						if (dbEffect.IsPalletIdRefFlg())
						{
                            result.PaletteRef = (QuareTor.Objects.Asset.IGPGPalette)GetAsset(dbEffect.GetPalletIdRef(), ObjectType.IGPGPalette);
						}
						QuareTor.Database.DbBackColorInfo backColorInfo = dbEffect.GetBackColorInfo();
						if (backColorInfo != null)
						{
                            // The same ConvertBackColorInfo name maps the database form back to
                            // the object form; a null conversion result leaves the effect's
                            // background colour untouched.
                            QuareTor.Objects.Asset.BackColorInfo objBackColorInfo = this.ConvertBackColorInfo(backColorInfo);
							if (objBackColorInfo != null)
							{
								result.BackColorInfo = objBackColorInfo;
							}
						}
					}
				}
			}
			catch
			{
				return null;
			}
			return result;
		}

		/// <summary>
		/// Deletes the effect record and releases its id only on success; exceptions become a
		/// result code.
		/// </summary>
		protected AuthAppResult RemoveEffect(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
                QuareTor.Objects.Asset.Effect effect = (QuareTor.Objects.Asset.Effect)obj;
                result = this.access.RemoveAsset(effect.ID, effect.ObjectType);
				if (result.IsResultSuccess)
				{
					this.ReturnUsedId(effect.ID);
				}
			}
			catch (System.Exception value)
			{
				result.Code = this.ConvertExceptionToPmngCode(value);
			}
			return result;
		}

		/// <summary>
		/// Builds an empty effect sequence with the given id and a fixed default name; construction
		/// failure gives null.
		/// </summary>
		protected object NewEffectSequence(CodingType codingType, bool isVirtual, string filePath, long id)
		{
            object result = null;
			try
			{
                result = new QuareTor.Objects.Asset.EffectSequence(id, "EffectSequence#?");
			}
			catch
			{
			}
			return result;
		}

		/// <summary>
		/// Writes an effect sequence as two id lists, effects then windows, each in collection
		/// order, and sets the update flag after a successful write.
		/// </summary>
		protected AuthAppResult SetEffectSequence(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            QuareTor.Objects.Asset.EffectSequence effectSequence = (QuareTor.Objects.Asset.EffectSequence)obj;
			DbEffectSequence dbEffectSequence = new DbEffectSequence();
			result = this.SetAssetSubordinate(obj, dbEffectSequence);
			if (!result.IsResultSuccess)
			{
				return result;
			}
			foreach (QuareTor.Objects.Asset.Effect current in effectSequence.Effects)
			{
				dbEffectSequence.AddEffectId(current.ID);
			}
			foreach (QuareTor.Objects.Asset.Window current2 in effectSequence.Windows)
			{
				dbEffectSequence.AddWindowIdList(current2.ID);
			}
			result = this.access.SetEffectSequence(dbEffectSequence);
			if (result.IsResultSuccess)
			{
				this.SetUpdateFlag(((QuareTor.Objects.Asset.AbstractAsset)effectSequence).ID, ObjectType.IGEffectSequence, true);
			}
			return result;
		}

		/// <summary>
		/// Rebuilds an effect sequence, resolving effect ids and then window ids in stored order. A
		/// record without an id or of another type gives null, as does any exception.
		/// </summary>
		protected object GetEffectSequence(object dbObj)
		{
			QuareTor.Objects.Asset.EffectSequence result = null;
			QuareTor.Objects.Asset.EffectSequence result2;
			try
			{
				if (dbObj is DbEffectSequence)
				{
					DbEffectSequence dbEffectSequence = (DbEffectSequence)dbObj;
					if (dbEffectSequence.IsIdFlg())
					{
                        result = new QuareTor.Objects.Asset.EffectSequence(dbEffectSequence.GetId(), dbEffectSequence.GetName());
						GetAssetSubordinate(result, dbEffectSequence);
						foreach (long current in dbEffectSequence.GetEffectIdList())
						{
							result.AddEffect((QuareTor.Objects.Asset.Effect)GetAsset(current, ObjectType.IGEffect));
						}
						foreach (long current2 in dbEffectSequence.GetWindowIdList())
						{
							result.AddWindow((QuareTor.Objects.Asset.Window)GetAsset(current2, ObjectType.IGPGWindow));
						}
					}
				}
			}
			catch
			{
				result2 = null;
				return result2;
			}
			result2 = result;
			return result2;
		}
        
		/// <summary>
		/// Deletes the effect sequence and releases its id only after a successful removal.
		/// </summary>
		protected AuthAppResult RemoveEffectSequence(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
			try
			{
                QuareTor.Objects.Asset.EffectSequence effectSequence = (QuareTor.Objects.Asset.EffectSequence)obj;
                result = this.access.RemoveAsset(effectSequence.ID, effectSequence.ObjectType);
				if (result.IsResultSuccess)
				{
					this.ReturnUsedId(effectSequence.ID);
				}
			}
			catch (System.Exception value)
			{
				result.Code = this.ConvertExceptionToPmngCode(value);
			}
			return result;
		}

		/// <summary>
		/// Builds an empty interactive-graphics palette with the given id and a fixed default name;
		/// construction failure gives null.
		/// </summary>
		protected object NewIgPgPalette(CodingType codingType, bool isVirtual, string filePath, long id)
		{
			object result = null;
			try
			{
                result = new QuareTor.Objects.Asset.IGPGPalette(id, "Palette#?");
			}
			catch
			{
			}
			return result;
		}

		/// <summary>
		/// Builds an empty text-subtitle palette with the given id and the fixed name "Palette";
		/// construction failure gives null.
		/// </summary>
		protected object NewTextStPalette(CodingType codingType, bool isVirtual, string filePath, long id)
		{
			object result = null;
			try
			{
                result = new QuareTor.Objects.Asset.TextSTPalette(id, "Palette");
			}
			catch
			{
			}
			return result;
		}
        
		/// <summary>
		/// Writes an interactive-graphics palette: one DbYUVPalette per entry, then the palette id,
		/// version number and entry count, and sets the update flag after a successful write.
		/// </summary>
		protected AuthAppResult SetIgPgPalette(object obj)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            QuareTor.Objects.Asset.IGPGPalette paletteAufObj = (QuareTor.Objects.Asset.IGPGPalette)obj;
			DbIgPgPalette dbIgPgPalette = new DbIgPgPalette();
			result = this.SetAssetSubordinate(obj, dbIgPgPalette);
			if (!result.IsResultSuccess)
			{
				return result;
			}
			ArrayList arrayList = new ArrayList();
			// The loop index is cast to byte because the palette indexer takes a byte. With
			// NumberOfPalette of 3, entries 0, 1 and 2 become three DbYUVPalette items in index
			// order, and the stored entry count is 3.
			for (int i = 0; i < paletteAufObj.NumberOfPalette; i++)
			{
				DbYUVPalette dbYUVPalette = new DbYUVPalette();
				dbYUVPalette.SetEntryId(paletteAufObj[(byte)i].entry_id);
				dbYUVPalette.SetCb(paletteAufObj[(byte)i].Cb);
				dbYUVPalette.SetCr(paletteAufObj[(byte)i].Cr);
				dbYUVPalette.SetT(paletteAufObj[(byte)i].T);
				dbYUVPalette.SetY(paletteAufObj[(byte)i].Y);
				arrayList.Add(dbYUVPalette);
			}
			// The list is attached only after all entries are built, so the record never holds a
			// partial palette list.
			dbIgPgPalette.SetPaletteListToPalettesValue(arrayList);
			dbIgPgPalette.SetPaletteId(paletteAufObj.PaletteID);
			dbIgPgPalette.SetPaletteVersionNumber(paletteAufObj.GetPaletteVersionNumber());
			dbIgPgPalette.SetPaletteEntryCount(paletteAufObj.NumberOfPalette);
			result = this.access.SetIgPgPalette(dbIgPgPalette);
			if (result.IsResultSuccess)
			{
				this.SetUpdateFlag(((QuareTor.Objects.Asset.AbstractAsset)paletteAufObj).ID, ObjectType.IGPGPalette, true);
			}
			return result;
		}
	}
}
