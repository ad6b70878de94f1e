/*
 * Contracts for a selection with items, a current item and a change event, and for a container
 * that exposes one selection.
 */
using System.Collections.Generic;

namespace QuareTor.UI.Common
{
	/// <summary>
	/// IUISelection‚ðŽÀ‘•‚·‚é‚É‚Í‚± ‚Ìİ’è‚ª•K—v‚È‡‚ª‚Ù‚Æ‚ñ‚Ç
	/// </summary>
	public interface IUISelection
	{
		System.Collections.ICollection Items { get; }
		object CurrentItem { get; }
		event UISelectionEventHandler SelectionChanged;
	}

	/// <summary>
	/// Content‚É‚±‚ÌInterface‚ð‚Í‚à‚Á‚½ê‡‚Ìˆ—‚Æ‚µ‚Äˆø”‚É“ü‚ê‚é‚à‚Ì‚Æ‚¢‚¤ˆÓ–¡‚ÅŒ©‚Ä‚¢‚¢‚Æ‚Ì‚±
	/// </summary>
	public interface IUISelectionContainer
	{
		IUISelection Selection { get; }
	}
}
