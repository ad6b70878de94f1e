/*
 * Declares the LocalResult and ODSGroup enums and the ISegment_CS interface, which exposes a
 * composition number, composition state and stream asset, and asks implementers to compare display
 * sets; nothing here has behaviour.
 */
using System;

using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;

using MUI;


using QuareTor.Library;
using QuareTor.Client.ProjectManager;


namespace QuareTor.Library.EncDec
{
	#region 列挙型

	public enum LocalResult : int
	{
		Impossible,
		ContainAll,
		ContainPartial
	};

	public enum ODSGroup
	{
		/// <summary>
		/// As the first member with no explicit value, NotDefined is 0 and is the default of an
		/// unassigned ODSGroup.
		/// </summary>
		NotDefined,

		FirstPageInEffect,
		FirstPageDefaultValidButtonNormal,
		FirstPageDefaultSelectedButtonSelected,
		FirstPageDefaultValidButtonSelected,
		FirstPageDefaultValidButtonActivated,
		FirstPageElse,

		Else
	};

	#endregion

	public interface ISegment_CS
	{
		UInt16 CompositionNumber
		{
			set;
			get;
		}

		EpochFlag CompositionState
		{
			set;
			get;
		}
		GraphBaseAsset StreamAsset
		{
			set;
			get;
		}
		void AddCompositionNumber();
		UInt64 GetVideoInitializeDuration();
		bool IsSameDisplaySet(IGPGDisplaySet prev);
	}
}
