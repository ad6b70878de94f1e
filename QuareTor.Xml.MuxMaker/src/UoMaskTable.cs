/*
 * Records a set of boolean masks, one per named operation. Each mask has a second boolean that
 * says whether it was ever set. The constructor clears every presence flag. Each Set method stores
 * its value and raises its own flag, and no method here lowers a flag again. Get returns false
 * both for a mask set to false and for one never touched, so a reader calls the matching Is...Flg
 * method to tell the two apart. There is no validation and no link between masks: each setter
 * writes only its own value and flag.
 */
namespace QuareTor.Xml.MuxMaker
{
	public class UoMaskTable
	{
		/// <summary>
		/// Mask values. Each has a matching ...Flg field below, and Get returns false for any mask
		/// whose setter was never called.
		/// </summary>
		protected bool reservedForMenuCallMask;
		protected bool	reservedForTitleSearchMask;
		protected bool	chapterSearchMask;
		protected bool	timeSearchMask;
		protected bool	skipToNextPointMask;
		protected bool	skipBackToPreviousPointMask;
		protected bool	playMask;
		protected bool	stopMask;
		protected bool	pauseOnMask;
		protected bool	pauseOffMask;
		protected bool 	stillOffMask;
		protected bool	forwardPlayMask;
		protected bool	backwardPlayMask;
		protected bool	resumeMask;
		protected bool	moveUpSelectedButtonMask;
		protected bool	moveDownSelectedButtonMask;
		protected bool	moveLeftSelectedButtonMask;
		protected bool	moveRightSelectedButtonMask;
		protected bool	selectButtonMask;
		protected bool	activateButtonMask;
		protected bool	selectAndActivateMask;
		protected bool	audioChangeMask;
		protected bool	pgTextStChangeMask;
		protected bool	angleChangeMask;
		protected bool	popupOnMask;
		protected bool	popupOffMask;
		protected bool	selectMenuLanguageMask;
		/// <summary>
		/// The m_ prefixed masks are also given false explicitly in the constructor. The others
		/// keep the bool default, which is the same value.
		/// </summary>
		protected bool	m_pgTextStEnableDisableMask;
		protected bool	m_pgTextStStreamNumberChangeMask;
		protected bool	m_secondaryVideoEnableDisableMask;
		protected bool	m_secondaryVideoStreamNumberChangeMask;
		protected bool	m_secondaryAudioEnableDisableMask;
		protected bool	m_secondaryAudioStreamNumberChangeMask;
		protected bool	m_pipPgTextStEnableDisableMask;
		protected bool	m_pipPgTextStStreamNumberChangeMask;
		//*******************************************************
		//flag

		/// <summary>
		///  Present flags
		/// </summary>	
		protected bool	reservedForMenuCallMaskFlg;
		/// <summary>
		/// Each flag starts false and becomes true on the first call to the matching setter,
		/// whatever value is passed.
		/// </summary>
		protected bool	reservedForTitleSearchMaskFlg;
		protected bool	chapterSearchMaskFlg;
		protected bool	timeSearchMaskFlg;
		protected bool	skipToNextPointMaskFlg;
		protected bool	skipBackToPreviousPointMaskFlg;
		protected bool	playMaskFlg;
		protected bool	stopMaskFlg;
		protected bool	pauseOnMaskFlg;
		protected bool	pauseOffMaskFlg;
		protected bool 	stillOffMaskFlg;
		protected bool	forwardPlayMaskFlg;
		protected bool	backwardPlayMaskFlg;
		protected bool	resumeMaskFlg;
		protected bool	moveUpSelectedButtonMaskFlg;
		protected bool	moveDownSelectedButtonMaskFlg;
		protected bool	moveLeftSelectedButtonMaskFlg;
		protected bool	moveRightSelectedButtonMaskFlg;
		protected bool	selectButtonMaskFlg;
		protected bool	activateButtonMaskFlg;
		protected bool	selectAndActivateMaskFlg;
		protected bool	audioChangeMaskFlg;
		protected bool	pgTextStChangeMaskFlg;
		protected bool	angleChangeMaskFlg;
		protected bool	popupOnMaskFlg;
		protected bool	popupOffMaskFlg;
		protected bool	selectMenuLanguageMaskFlg;
		protected bool	m_pgTextStEnableDisableMaskFlg;
		protected bool	m_pgTextStStreamNumberChangeMaskFlg;
		protected bool	m_secondaryVideoEnableDisableMaskFlg;
		protected bool	m_secondaryVideoStreamNumberChangeMaskFlg;
		protected bool	m_secondaryAudioEnableDisableMaskFlg;
		protected bool	m_secondaryAudioStreamNumberChangeMaskFlg;
		protected bool	m_pipPgTextStEnableDisableMaskFlg;
		protected bool	m_pipPgTextStStreamNumberChangeMaskFlg;

		/// <summary>
		/// Constructor
		/// </summary>
		public UoMaskTable(){
			// Assigning false here matches what a new object already holds. Every mask therefore
			// starts as not set.
			reservedForMenuCallMaskFlg		= false;
			reservedForTitleSearchMaskFlg	= false;
			chapterSearchMaskFlg			= false;
			timeSearchMaskFlg				= false;
			skipToNextPointMaskFlg			= false;
			skipBackToPreviousPointMaskFlg	= false;
			playMaskFlg						= false;
			stopMaskFlg						= false;
			pauseOnMaskFlg					= false;
			pauseOffMaskFlg					= false;
			stillOffMaskFlg					= false;
			forwardPlayMaskFlg				= false;
			backwardPlayMaskFlg				= false;
			resumeMaskFlg					= false;
			moveUpSelectedButtonMaskFlg		= false;
			moveDownSelectedButtonMaskFlg	= false;
			moveLeftSelectedButtonMaskFlg	= false;
			moveRightSelectedButtonMaskFlg	= false;
			selectButtonMaskFlg				= false;
			activateButtonMaskFlg			= false;
			selectAndActivateMaskFlg		= false;
			audioChangeMaskFlg				= false;
			pgTextStChangeMaskFlg			= false;
			angleChangeMaskFlg				= false;
			popupOnMaskFlg					= false;
			popupOffMaskFlg					= false;
			selectMenuLanguageMaskFlg		= false;
			// The eight m_ mask values are assigned here as well as their flags, unlike the
			// earlier masks whose values are left at the default.
			m_pgTextStEnableDisableMask		= false;
			m_pgTextStStreamNumberChangeMask		= false;
			m_secondaryVideoEnableDisableMask		= false;
			m_secondaryVideoStreamNumberChangeMask	= false;
			m_secondaryAudioEnableDisableMask		= false;
			m_secondaryAudioStreamNumberChangeMask	= false;
			m_pipPgTextStEnableDisableMask			= false;
			m_pipPgTextStStreamNumberChangeMask		= false;
			// Flags for the m_ masks, cleared like all the earlier flags.
			m_pgTextStEnableDisableMaskFlg		= false;
			m_pgTextStStreamNumberChangeMaskFlg		= false;
			m_secondaryVideoEnableDisableMaskFlg	= false;
			m_secondaryVideoStreamNumberChangeMaskFlg	= false;
			m_secondaryAudioEnableDisableMaskFlg		= false;
			m_secondaryAudioStreamNumberChangeMaskFlg	= false;
			m_pipPgTextStEnableDisableMaskFlg			= false;
			m_pipPgTextStStreamNumberChangeMaskFlg		= false;
		}
		
		/// <summary>
		/// Get/Set the reservedForMenuCallMask
		/// </summary>
		public void SetReservedForMenuCallMask(bool reservedForMenuCallMask){
			// SetReservedForMenuCallMask(false) leaves Get false but turns the flag true. That
			// flag is the only difference from a fresh table.
			this.reservedForMenuCallMask = reservedForMenuCallMask;
			reservedForMenuCallMaskFlg = true;
		}
		public bool GetReservedForMenuCallMask(){
			return reservedForMenuCallMask;
		}
		/// <summary>
		/// False means SetReservedForMenuCallMask has never been called on this object.
		/// </summary>
		public bool IsReservedForMenuCallMaskFlg(){
			return reservedForMenuCallMaskFlg;
		}

		/// <summary>
		/// Get/Set the reservedForTitleSearchMask
		/// </summary>
		public void SetReservedForTitleSearchMask(bool reservedForTitleSearchMask){
			// A second call replaces the value while the flag simply stays true, so the last value
			// passed wins.
			this.reservedForTitleSearchMask = reservedForTitleSearchMask;
			reservedForTitleSearchMaskFlg = true;
		}
		public bool GetReservedForTitleSearchMask(){
			return reservedForTitleSearchMask;
		}
		public bool IsReservedForTitleSearchMaskFlg(){
			return reservedForTitleSearchMaskFlg;
		}

		/// <summary>
		/// Get/Set the chapterSearchMask
		/// </summary>
		public void SetChapterSearchMask(bool chapterSearchMask){
			// Writes only the chapter search pair. The time search mask and flag keep whatever
			// they held.
			this.chapterSearchMask = chapterSearchMask;
			chapterSearchMaskFlg = true;
		}
		public bool GetChapterSearchMask(){
			return chapterSearchMask;
		}
		public bool IsChapterSearchMaskFlg(){
			return chapterSearchMaskFlg;
		}

		/// <summary>
		/// Get/Set the timeSearchMask
		/// </summary>
		public void SetTimeSearchMask(bool timeSearchMask){
			// Independent of chapterSearchMask. Setting both true takes two separate calls.
			this.timeSearchMask = timeSearchMask;
			timeSearchMaskFlg = true;
		}
		public bool GetTimeSearchMask(){
			return timeSearchMask;
		}
		public bool IsTimeSearchMaskFlg(){
			return timeSearchMaskFlg;
		}

		/// <summary>
		/// Get/Set the skipToNextPointMask
		/// </summary>
		public void SetSkipToNextPointMask(bool skipToNextPointMask){
			// The skip-forward and skip-back masks are separate fields. Setting one leaves the
			// other's value and flag untouched.
			this.skipToNextPointMask = skipToNextPointMask;
			skipToNextPointMaskFlg = true;
		}
		public bool GetSkipToNextPointMask(){
			return skipToNextPointMask;
		}
		public bool IsSkipToNextPointMaskFlg(){
			return skipToNextPointMaskFlg;
		}

		/// <summary>
		/// Get/Set the skipBackToPreviousPointMask
		/// </summary>
		public void SetSkipBackToPreviousPointMask(bool skipBackToPreviousPointMask){
			// Calling this with true and later with false leaves Get false and the flag true.
			this.skipBackToPreviousPointMask = skipBackToPreviousPointMask;
			skipBackToPreviousPointMaskFlg = true;
		}
		public bool GetSkipBackToPreviousPointMask(){
			return skipBackToPreviousPointMask;
		}
		public bool IsSkipBackToPreviousPointMaskFlg(){
			return skipBackToPreviousPointMaskFlg;
		}

		/// <summary>
		/// Get/Set the playMask
		/// </summary>
		public void SetPlayMask(bool playMask){
			// playMask and stopMask are stored separately, and nothing keeps them consistent with
			// each other.
			this.playMask = playMask;
			playMaskFlg = true;
		}
		public bool GetPlayMask(){
			return playMask;
		}
		public bool IsPlayMaskFlg(){
			return playMaskFlg;
		}

		/// <summary>
		/// Get/Set the stopMask
		/// </summary>
		public void SetStopMask(bool stopMask){
			// Raises stopMaskFlg even when the value passed equals the current one.
			this.stopMask = stopMask;
			stopMaskFlg = true;
		}
		public bool GetStopMask(){
			return stopMask;
		}
		public bool IsStopMaskFlg(){
			return stopMaskFlg;
		}

		/// <summary>
		/// Get/Set the pauseOnMask
		/// </summary>
		public void SetPauseOnMask(bool pauseOnMask){
			// The on and off pause masks are two independent booleans. Both can be true at once,
			// since no setter checks the other.
			this.pauseOnMask = pauseOnMask;
			pauseOnMaskFlg = true;
		}
		public bool GetPauseOnMask(){
			return pauseOnMask;
		}
		public bool IsPauseOnMaskFlg(){
			return pauseOnMaskFlg;
		}

		/// <summary>
		/// Get/Set the pauseOffMask
		/// </summary>
		public void SetPauseOffMask(bool pauseOffMask){
			// Touches only pauseOffMask and its flag, never pauseOnMask.
			this.pauseOffMask = pauseOffMask;
			pauseOffMaskFlg = true;
		}
		public bool GetPauseOffMask(){
			return pauseOffMask;
		}
		public bool IsPauseOffMaskFlg(){
			return pauseOffMaskFlg;
		}

		/// <summary>
		/// Get/Set the stillOffMask
		/// </summary>
		public void SetStillOffMask(bool stillOffMask){
			// Same store-and-flag pattern. On a fresh table, Get false with flag false means not
			// set.
			this.stillOffMask = stillOffMask;
			stillOffMaskFlg = true;
		}
		public bool GetStillOffMask(){
			return stillOffMask;
		}
		public bool IsStillOffMaskFlg(){
			return stillOffMaskFlg;
		}

		/// <summary>
		/// Get/Set the forwardPlayMask
		/// </summary>
		public void SetForwardPlayMask(bool forwardPlayMask){
			// forwardPlayMask and backwardPlayMask are independent. Each has its own flag.
			this.forwardPlayMask = forwardPlayMask;
			forwardPlayMaskFlg = true;
		}
		public bool GetForwardPlayMask(){
			return forwardPlayMask;
		}
		public bool IsForwardPlayMaskFlg(){
			return forwardPlayMaskFlg;
		}

		/// <summary>
		/// Get/Set the backwardPlayMask
		/// </summary>
		public void SetBackwardPlayMask(bool backwardPlayMask){
			// Writes the backward mask only. The forward pair is unchanged.
			this.backwardPlayMask = backwardPlayMask;
			backwardPlayMaskFlg = true;
		}
		public bool GetBackwardPlayMask(){
			return backwardPlayMask;
		}
		public bool IsBackwardPlayMaskFlg(){
			return backwardPlayMaskFlg;
		}

		/// <summary>
		/// Get/Set the resumeMask
		/// </summary>
		public void SetResumeMask(bool resumeMask){
			// Stores the value and raises resumeMaskFlg in one step, so the flag never lags the
			// value.
			this.resumeMask = resumeMask;
			resumeMaskFlg = true;
		}

		public bool GetResumeMask(){
			return resumeMask;
		}

		public bool IsResumeMaskFlg(){
			return resumeMaskFlg;
		}

		/// <summary>
		/// Get/Set the moveUpSelectedButtonMask
		/// </summary>
		public void SetMoveUpSelectedButtonMask(bool moveUpSelectedButtonMask){
			// The four move masks (up, down, left, right) are separate fields, each with its own
			// setter and flag.
			this.moveUpSelectedButtonMask = moveUpSelectedButtonMask;
			moveUpSelectedButtonMaskFlg = true;
		}
		public bool GetMoveUpSelectedButtonMask(){
			return moveUpSelectedButtonMask;
		}
		public bool IsMoveUpSelectedButtonMaskFlg(){
			return moveUpSelectedButtonMaskFlg;
		}

		/// <summary>
		/// Get/Set the moveDownSelectedButtonMask
		/// </summary>
		public void SetMoveDownSelectedButtonMask(bool moveDownSelectedButtonMask){
			// Changes only the down pair. The up, left and right masks keep their state.
			this.moveDownSelectedButtonMask = moveDownSelectedButtonMask;
			moveDownSelectedButtonMaskFlg = true;
		}
		public bool GetMoveDownSelectedButtonMask(){
			return moveDownSelectedButtonMask;
		}
		public bool IsMoveDownSelectedButtonMaskFlg(){
			return moveDownSelectedButtonMaskFlg;
		}

		/// <summary>
		/// Get/Set the moveLeftSelectedButtonMask
		/// </summary>
		public void SetMoveLeftSelectedButtonMask(bool moveLeftSelectedButtonMask){
			// Same pattern as the other move masks. A table where only this was called reports its
			// flag true and the other three false.
			this.moveLeftSelectedButtonMask = moveLeftSelectedButtonMask;
			moveLeftSelectedButtonMaskFlg = true;
		}
		public bool GetMoveLeftSelectedButtonMask(){
			return moveLeftSelectedButtonMask;
		}
		public bool IsMoveLeftSelectedButtonMaskFlg(){
			return moveLeftSelectedButtonMaskFlg;
		}

		/// <summary>
		/// Get/Set the moveRightSelectedButtonMask
		/// </summary>
		public void SetMoveRightSelectedButtonMask(bool moveRightSelectedButtonMask){
			// Independent of the other move masks. Its flag is raised even when false is passed.
			this.moveRightSelectedButtonMask = moveRightSelectedButtonMask;
			moveRightSelectedButtonMaskFlg = true;
		}
		public bool GetMoveRightSelectedButtonMask(){
			return moveRightSelectedButtonMask;
		}
		public bool IsMoveRightSelectedButtonMaskFlg(){
			return moveRightSelectedButtonMaskFlg;
		}

		/// <summary>
		/// Get/Set the selectButtonMask
		/// </summary>
		public void SetSelectButtonMask(bool selectButtonMask){
			// The select, activate and select-and-activate masks are three separate fields.
			// Setting one does not change the other two.
			this.selectButtonMask = selectButtonMask;
			selectButtonMaskFlg = true;
		}
		public bool GetSelectButtonMask(){
			return selectButtonMask;
		}
		public bool IsSelectButtonMaskFlg(){
			return selectButtonMaskFlg;
		}

		/// <summary>
		/// Get/Set the activateButtonMask
		/// </summary>
		public void SetActivateButtonMask(bool activateButtonMask){
			// Writes only activateButtonMask and its flag. selectButtonMask is untouched.
			this.activateButtonMask = activateButtonMask;
			activateButtonMaskFlg = true;
		}
		public bool GetActivateButtonMask(){
			return activateButtonMask;
		}
		public bool IsActivateButtonMaskFlg(){
			return activateButtonMaskFlg;
		}

		/// <summary>
		/// Get/Set the selectAndActivateMask
		/// </summary>
		public void SetSelectAndActivateMask(bool selectAndActivateMask){
			// Setting this does not set selectButtonMask or activateButtonMask; each needs its own
			// call.
			this.selectAndActivateMask = selectAndActivateMask;
			selectAndActivateMaskFlg = true;
		}
		public bool GetSelectAndActivateMask(){
			return selectAndActivateMask;
		}
		public bool IsSelectAndActivateMaskFlg(){
			return selectAndActivateMaskFlg;
		}

		/// <summary>
		/// Get/Set the audioChangeMask
		/// </summary>
		public void SetAudioChangeMask(bool audioChangeMask){
			// Stores the value with no check and marks it set.
			this.audioChangeMask = audioChangeMask;
			audioChangeMaskFlg = true;
		}
		public bool GetAudioChangeMask(){
			return audioChangeMask;
		}
		public bool IsAudioChangeMaskFlg(){
			return audioChangeMaskFlg;
		}

		/// <summary>
		/// Get/Set the pgTextStChangeMask
		/// </summary>
		public void SetPgTextStChangeMask(bool pgTextStChangeMask){
			// The pgTextSt change mask is separate from the m_pgTextSt enable/disable and stream
			// number masks further down.
			this.pgTextStChangeMask = pgTextStChangeMask;
			pgTextStChangeMaskFlg = true;
		}
		public bool GetPgTextStChangeMask(){
			return pgTextStChangeMask;
		}
		public bool IsPgTextStChangeMaskFlg(){
			return pgTextStChangeMaskFlg;
		}

		/// <summary>
		/// Get/Set the angleChangeMask
		/// </summary>
		public void SetAngleChangeMask(bool angleChangeMask){
			// Stores the value and raises angleChangeMaskFlg. A fresh table returns false from
			// both Get and the flag check.
			this.angleChangeMask = angleChangeMask;
			angleChangeMaskFlg = true;
		}
		public bool GetAngleChangeMask(){
			return angleChangeMask;
		}
		public bool IsAngleChangeMaskFlg(){
			return angleChangeMaskFlg;
		}

		/// <summary>
		/// Get/Set the popupOnMask
		/// </summary>
		public void SetPopupOnMask(bool popupOnMask){
			// The popup on and off masks are independent. Both may be set true, and nothing here
			// prevents it.
			this.popupOnMask = popupOnMask;
			popupOnMaskFlg = true;
		}
		public bool GetPopupOnMask(){
			return popupOnMask;
		}
		public bool IsPopupOnMaskFlg(){
			return popupOnMaskFlg;
		}

		/// <summary>
		/// Get/Set the popupOffMask
		/// </summary>
		public void SetPopupOffMask(bool popupOffMask){
			// Touches only the off pair, never popupOnMask.
			this.popupOffMask = popupOffMask;
			popupOffMaskFlg = true;
		}
		public bool GetPopupOffMask(){
			return popupOffMask;
		}
		public bool IsPopupOffMaskFlg(){
			return popupOffMaskFlg;
		}

		/// <summary>
		/// Get/Set the selectMenuLanguageMask
		/// </summary>
		public void SetSelectMenuLanguageMask(bool selectMenuLanguageMask){
			// Last of the masks without the m_ prefix. It follows the same store-and-flag rule.
			this.selectMenuLanguageMask = selectMenuLanguageMask;
			selectMenuLanguageMaskFlg = true;
		}
		public bool GetSelectMenuLanguageMask(){
			return selectMenuLanguageMask;
		}
		public bool IsSelectMenuLanguageMaskFlg(){
			return selectMenuLanguageMaskFlg;
		}

		/// <summary>
		/// Get/Set the pgTextStEnableDisableMask
		/// </summary>
		public void SetPgTextStEnableDisableMask(bool pgTextStEnableDisableMask){
			// Sets m_pgTextStEnableDisableMask, which the constructor had already made false. Its
			// flag is what shows whether this call happened.
			this.m_pgTextStEnableDisableMask = pgTextStEnableDisableMask;
			m_pgTextStEnableDisableMaskFlg = true;
		}
		public bool GetPgTextStEnableDisableMask(){
			return m_pgTextStEnableDisableMask;
		}
		public bool IsPgTextStEnableDisableMaskFlg(){
			return m_pgTextStEnableDisableMaskFlg;
		}

		/// <summary>
		/// Get/Set the pgTextStStreamNumberChangeMask
		/// </summary>
		public void SetPgTextStStreamNumberChangeMask(bool pgTextStStreamNumberChangeMask){
			// Separate from the enable/disable mask above. Setting one leaves the other's flag
			// false.
			this.m_pgTextStStreamNumberChangeMask = pgTextStStreamNumberChangeMask;
			m_pgTextStStreamNumberChangeMaskFlg = true;
		}
		public bool GetPgTextStStreamNumberChangeMask(){
			return m_pgTextStStreamNumberChangeMask;
		}
		public bool IsPgTextStStreamNumberChangeMaskFlg(){
			return m_pgTextStStreamNumberChangeMaskFlg;
		}

		/// <summary>
		/// Get/Set the secondaryVideoEnableDisableMask
		/// </summary>
		public void SetSecondaryVideoEnableDisableMask(bool secondaryVideoEnableDisableMask){
			// The secondary video enable/disable and stream number masks form a pair of
			// independent fields, each with its own flag.
			this.m_secondaryVideoEnableDisableMask = secondaryVideoEnableDisableMask;
			m_secondaryVideoEnableDisableMaskFlg = true;
		}
		public bool GetSecondaryVideoEnableDisableMask(){
			return m_secondaryVideoEnableDisableMask;
		}
		public bool IsSecondaryVideoEnableDisableMaskFlg(){
			return m_secondaryVideoEnableDisableMaskFlg;
		}

		/// <summary>
		/// Get/Set the secondaryVideoStreamNumberChangeMask
		/// </summary>
		public void SetSecondaryVideoStreamNumberChangeMask(bool secondaryVideoStreamNumberChangeMask){
			// Writes only the stream number mask for secondary video. The enable/disable pair is
			// unchanged.
			this.m_secondaryVideoStreamNumberChangeMask = secondaryVideoStreamNumberChangeMask;
			m_secondaryVideoStreamNumberChangeMaskFlg = true;
		}
		public bool GetSecondaryVideoStreamNumberChangeMask(){
			return m_secondaryVideoStreamNumberChangeMask;
		}
		public bool IsSecondaryVideoStreamNumberChangeMaskFlg(){
			return m_secondaryVideoStreamNumberChangeMaskFlg;
		}

		/// <summary>
		/// Get/Set the secondaryAudioEnableDisableMask
		/// </summary>
		public void SetSecondaryAudioEnableDisableMask(bool secondaryAudioEnableDisableMask){
			// Secondary audio masks follow the same two-field pattern as the secondary video
			// masks, with no link between the two groups.
			this.m_secondaryAudioEnableDisableMask = secondaryAudioEnableDisableMask;
			m_secondaryAudioEnableDisableMaskFlg = true;
		}
		public bool GetSecondaryAudioEnableDisableMask(){
			return m_secondaryAudioEnableDisableMask;
		}
		public bool IsSecondaryAudioEnableDisableMaskFlg(){
			return m_secondaryAudioEnableDisableMaskFlg;
		}

		/// <summary>
		/// Get/Set the secondaryAudioStreamNumberChangeMask
		/// </summary>
		public void SetSecondaryAudioStreamNumberChangeMask(bool secondaryAudioStreamNumberChangeMask){
			// A repeated call overwrites the value. The flag stays true once raised.
			this.m_secondaryAudioStreamNumberChangeMask = secondaryAudioStreamNumberChangeMask;
			m_secondaryAudioStreamNumberChangeMaskFlg = true;
		}
		public bool GetSecondaryAudioStreamNumberChangeMask(){
			return m_secondaryAudioStreamNumberChangeMask;
		}
		public bool IsSecondaryAudioStreamNumberChangeMaskFlg(){
			return m_secondaryAudioStreamNumberChangeMaskFlg;
		}

		/// <summary>
		/// Get/Set the pipPgTextStEnableDisableMask
		/// </summary>
		public void SetPipPgTextStEnableDisableMask(bool pipPgTextStEnableDisableMask){
			// The pip pgTextSt masks are separate fields from the plain pgTextSt masks. Setting
			// one group leaves the other untouched.
			this.m_pipPgTextStEnableDisableMask = pipPgTextStEnableDisableMask;
			m_pipPgTextStEnableDisableMaskFlg = true;
		}
		public bool GetPipPgTextStEnableDisableMask(){
			return m_pipPgTextStEnableDisableMask;
		}
		public bool IsPipPgTextStEnableDisableMaskFlg(){
			return m_pipPgTextStEnableDisableMaskFlg;
		}

		/// <summary>
		/// Get/Set the pipPgTextStStreamNumberChangeMask
		/// </summary>
		public void SetPipPgTextStStreamNumberChangeMask(bool pipPgTextStStreamNumberChangeMask){
			// Last mask in the table. It is stored and flagged like every other, with no
			// validation.
			this.m_pipPgTextStStreamNumberChangeMask = pipPgTextStStreamNumberChangeMask;
			m_pipPgTextStStreamNumberChangeMaskFlg = true;
		}
		public bool GetPipPgTextStStreamNumberChangeMask(){
			return m_pipPgTextStStreamNumberChangeMask;
		}
		public bool IsPipPgTextStStreamNumberChangeMaskFlg(){
			return m_pipPgTextStStreamNumberChangeMaskFlg;
		}
	}
}
