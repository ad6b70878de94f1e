/*
 * Builds ProjectMngCore's per-type dispatch table. The constructor creates the DB access object
 * and the system information access, then fills assetFunc with one AssetFunc per ObjectType. Each
 * entry holds the delegates that create, read from a DB object, and store that kind of asset.
 * Callers look up an entry by ObjectType and invoke the delegate they need, so an ObjectType with
 * no registration has no handler in the table. Folder, NaviCmdList and UOMaskTable are registered
 * with a null NewFunc, so invoking NewFunc for those types throws NullReferenceException.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Objects.Asset;
using QuareTor.Xml.SysInfoMaker;

namespace QuareTor.Client.ProjectManager
{
	public partial class ProjectMngCore
	{
		/// <summary>
		/// DBアクセスインタフェース (ProjectMngDataSetIF) とシステム情報アクセスを作成し、
		/// ObjectType 別のアセット処理関数 (NewFunc/GetFunc/SetFunc) を assetFunc に登録する。
		/// </summary>
		public ProjectMngCore()
		{
			// The two access objects are created before the table and are not passed to
			// RegisterAssetFunc; the table holds only delegates.
			access = new ProjectMngDataSetIF();
			systemInfoAccess = new AuthoringSystemInfoAccess();

			// The table must exist before the first RegisterAssetFunc call, because that method
			// writes into it through the indexer and would throw on a null Hashtable.
			assetFunc = new Hashtable();

			// 素材
			RegisterAssetFunc(ObjectType.Video, new AssetFunc.NewAssetFunc(NewVideo),
				new AssetFunc.GetAssetFunc(GetVideo), new AssetFunc.SetAssetFunc(SetVideo));
			// The three methods in each registration are paired only here. Changing which method
			// handles create, read or store for a type means editing its line.
			RegisterAssetFunc(ObjectType.Audio, new AssetFunc.NewAssetFunc(NewAudio),
				new AssetFunc.GetAssetFunc(GetAudio), new AssetFunc.SetAssetFunc(SetAudio));
			RegisterAssetFunc(ObjectType.PG, new AssetFunc.NewAssetFunc(NewPg),
				new AssetFunc.GetAssetFunc(GetPG), new AssetFunc.SetAssetFunc(SetPg));
			RegisterAssetFunc(ObjectType.IG, new AssetFunc.NewAssetFunc(NewIg),
				new AssetFunc.GetAssetFunc(GetIG), new AssetFunc.SetAssetFunc(SetIg));
			// TextST is stored through SetTextSTAsset, whose name does not follow the Set plus
			// type pattern of its neighbours.
			RegisterAssetFunc(ObjectType.TextST, new AssetFunc.NewAssetFunc(NewTextSt),
				new AssetFunc.GetAssetFunc(GetTextST), new AssetFunc.SetAssetFunc(SetTextSTAsset));
			RegisterAssetFunc(ObjectType.StillImage, new AssetFunc.NewAssetFunc(NewStillImage),
				new AssetFunc.GetAssetFunc(GetStillImage), new AssetFunc.SetAssetFunc(SetStillImage));
			RegisterAssetFunc(ObjectType.Sound, new AssetFunc.NewAssetFunc(NewSound),
				new AssetFunc.GetAssetFunc(GetSound), new AssetFunc.SetAssetFunc(SetSound));
			RegisterAssetFunc(ObjectType.Font, new AssetFunc.NewAssetFunc(NewFont),
				new AssetFunc.GetAssetFunc(GetFont), new AssetFunc.SetAssetFunc(SetFont));
			RegisterAssetFunc(ObjectType.Jar, new AssetFunc.NewAssetFunc(NewJar),
				new AssetFunc.GetAssetFunc(GetJar), new AssetFunc.SetAssetFunc(SetJar));

			// IG/PG の定義
			RegisterAssetFunc(ObjectType.IGEpoch, new AssetFunc.NewAssetFunc(NewIgEpoch),
				new AssetFunc.GetAssetFunc(GetIgEpoch), new AssetFunc.SetAssetFunc(SetIgEpoch));
			RegisterAssetFunc(ObjectType.PGEpoch, new AssetFunc.NewAssetFunc(NewPgEpoch),
				new AssetFunc.GetAssetFunc(GetPgEpoch), new AssetFunc.SetAssetFunc(SetPgEpoch));
			RegisterAssetFunc(ObjectType.IGDisplaySet, new AssetFunc.NewAssetFunc(NewIgDisplaySet),
				new AssetFunc.GetAssetFunc(GetIgDisplaySet), new AssetFunc.SetAssetFunc(SetIgDisplaySet));
			RegisterAssetFunc(ObjectType.PGDisplaySet, new AssetFunc.NewAssetFunc(NewPgDisplaySet),
				new AssetFunc.GetAssetFunc(GetPgDisplaySet), new AssetFunc.SetAssetFunc(SetPgDisplaySet));
			RegisterAssetFunc(ObjectType.IGPage, new AssetFunc.NewAssetFunc(NewIgPage),
				new AssetFunc.GetAssetFunc(GetIgPage), new AssetFunc.SetAssetFunc(SetIgPage));
			RegisterAssetFunc(ObjectType.PGPage, new AssetFunc.NewAssetFunc(NewPgPage),
				new AssetFunc.GetAssetFunc(GetPgPage), new AssetFunc.SetAssetFunc(SetPgPage));
			// IGEffect maps to NewEffect/GetEffect/SetEffect and IGEffectSequence to the
			// EffectSequence methods, without the Ig prefix used by the other IG entries.
			RegisterAssetFunc(ObjectType.IGEffect, new AssetFunc.NewAssetFunc(NewEffect),
				new AssetFunc.GetAssetFunc(GetEffect), new AssetFunc.SetAssetFunc(SetEffect));
			RegisterAssetFunc(ObjectType.IGEffectSequence, new AssetFunc.NewAssetFunc(NewEffectSequence),
				new AssetFunc.GetAssetFunc(GetEffectSequence), new AssetFunc.SetAssetFunc(SetEffectSequence));
			RegisterAssetFunc(ObjectType.IGButtonOverlapGroup, new AssetFunc.NewAssetFunc(NewBog),
				new AssetFunc.GetAssetFunc(GetBog), new AssetFunc.SetAssetFunc(SetBog));
			RegisterAssetFunc(ObjectType.IGButton, new AssetFunc.NewAssetFunc(NewButton),
				new AssetFunc.GetAssetFunc(GetButton), new AssetFunc.SetAssetFunc(SetButton));
			RegisterAssetFunc(ObjectType.IGPGPalette, new AssetFunc.NewAssetFunc(NewIgPgPalette),
				new AssetFunc.GetAssetFunc(GetIgPgPalette), new AssetFunc.SetAssetFunc(SetIgPgPalette));
			RegisterAssetFunc(ObjectType.IGPGWindow, new AssetFunc.NewAssetFunc(NewWindow),
				new AssetFunc.GetAssetFunc(GetWindow), new AssetFunc.SetAssetFunc(SetWindow));
			RegisterAssetFunc(ObjectType.IGPGCompositionObject, new AssetFunc.NewAssetFunc(NewCompositionObject),
				new AssetFunc.GetAssetFunc(GetCompositionObject), new AssetFunc.SetAssetFunc(SetCompositionObject));

			// テキスト字幕の定義
			RegisterAssetFunc(ObjectType.TextSTPalette, new AssetFunc.NewAssetFunc(NewTextStPalette),
				new AssetFunc.GetAssetFunc(GetTextStPalette), new AssetFunc.SetAssetFunc(SetTextStPalette));
			RegisterAssetFunc(ObjectType.TextSTDialogStyle, new AssetFunc.NewAssetFunc(NewTextSTDialogStyle),
				new AssetFunc.GetAssetFunc(GetTextSTDialogStyle), new AssetFunc.SetAssetFunc(SetTextSTDialogStyle));
			RegisterAssetFunc(ObjectType.TextSTRegionStyle, new AssetFunc.NewAssetFunc(NewTextSTRegionStyle),
				new AssetFunc.GetAssetFunc(GetTextSTRegionStyle), new AssetFunc.SetAssetFunc(SetTextSTRegionStyle));
			RegisterAssetFunc(ObjectType.TextSTUserControlStyle, new AssetFunc.NewAssetFunc(NewTextSTUserControlStyle),
				new AssetFunc.GetAssetFunc(GetTextSTUserControlStyle), new AssetFunc.SetAssetFunc(SetTextSTUserControlStyle));
			RegisterAssetFunc(ObjectType.TextSTDialogPresentation, new AssetFunc.NewAssetFunc(NewTextSTDialogPresentation),
				new AssetFunc.GetAssetFunc(GetTextSTDialogPresentation), new AssetFunc.SetAssetFunc(SetTextSTDialogPresentation));
			RegisterAssetFunc(ObjectType.TextSTDialogRegion, new AssetFunc.NewAssetFunc(NewTextSTDialogRegion),
				new AssetFunc.GetAssetFunc(GetTextSTDialogRegion), new AssetFunc.SetAssetFunc(SetTextSTDialogRegion));
			RegisterAssetFunc(ObjectType.TextSTRegionSubtitle, new AssetFunc.NewAssetFunc(NewTextSTRegionSubtitle),
				new AssetFunc.GetAssetFunc(GetTextSTRegionSubtitle), new AssetFunc.SetAssetFunc(SetTextSTRegionSubtitle));

			// 新規作成関数を持たないもの (GetFunc/SetFunc のみ)
			RegisterAssetFunc(ObjectType.Folder, null,
				new AssetFunc.GetAssetFunc(GetFolder), new AssetFunc.SetAssetFunc(SetFolder));
			// NaviCmdList stores through SetNaviCmdListProc. Like Folder and UOMaskTable, this
			// table gives it a read and a store delegate but no way to create a new asset.
			RegisterAssetFunc(ObjectType.NaviCmdList, null,
				new AssetFunc.GetAssetFunc(GetNaviCmdList), new AssetFunc.SetAssetFunc(SetNaviCmdListProc));
			RegisterAssetFunc(ObjectType.UOMaskTable, null,
				new AssetFunc.GetAssetFunc(GetUoMaskTable), new AssetFunc.SetAssetFunc(SetUoMaskTable));
		}

		/// <summary>
		/// ObjectType の処理関数を assetFunc に登録する
		/// </summary>
		private void RegisterAssetFunc(ObjectType objectType, AssetFunc.NewAssetFunc newFunc, AssetFunc.GetAssetFunc getFunc, AssetFunc.SetAssetFunc setFunc)
		{
			// A separate AssetFunc is built for each call, and each delegate is stored exactly as
			// given, nulls included.
			AssetFunc func = new AssetFunc();
			func.NewFunc = newFunc;
			func.GetFunc = getFunc;
			func.SetFunc = setFunc;
			// Indexer assignment rather than Add: registering the same ObjectType again replaces
			// the earlier entry instead of throwing ArgumentException.
			assetFunc[objectType] = func;
		}
	}
}
