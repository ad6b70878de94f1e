/*
 * Collects disc-level facts for a BDCMF step from a project manager and the project's clips, and
 * checks a BDCMF asset, reporting the outcome in a message box. The constructor keeps only disc
 * clips, keyed and sorted by clip ID. Init must run before the flags, IsBDJ or the public
 * CreatePlayingTimeInfo overload are used. It looks for BD+ commands in the navigation commands of
 * every movie object, and only if none match, in every button of the clips' IG streams; then it
 * reads SK and layer data from the AACS info and builds a PlayingTimeInfo over the kept clips.
 * BDCMFAssetCheck does not depend on Init: its five section checks each return error and warning
 * text, which is merged under section headings and shown to the user.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using QuareTor.Client.ProjectManager;
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Objects.BDCMF;
using QuareTor.Objects.CPS;
using QuareTor.Objects.Project;
using QuareTor.Resource;

namespace QuareTor.Library.BD
{
	/// <summary>
	/// Summary description for BDCMFLib.
	/// </summary>
	public class BDCMFLib
	{
		/// <summary>
		/// Supplies the movie objects and the AACS info, and is handed to the PlayingTimeInfo built
		/// in Init.
		/// </summary>
		private ProjectMng m_pmng = null;		
		/// <summary>
		/// Disc clips only, keyed by ClipInfo.ID. SortedList keeps them in ascending ID order, and
		/// that order is the order in which clips reach PlayingTimeInfo.
		/// </summary>
		private SortedList m_clipList = null;
		private ProjectInfoAsset m_projectInfoAsset = null;
		/// <summary>
		/// Set by CheckBDPlusDisc during Init and false until then.
		/// </summary>
		private bool m_isBDPlusDisc = false;
		/// <summary>
		/// m_isSK and m_numberOfLayers come from the AACS info in CheckSK. If that info is missing,
		/// Init fails and both keep their defaults of false and 1.
		/// </summary>
		private bool m_isSK = false;
		private int m_numberOfLayers = 1;
		/// <summary>
		/// Copied from the project info asset only after both checks in Init succeed, so it stays
		/// null if Init stopped earlier.
		/// </summary>
		private string m_applicationName = null;
		private string m_applicationVersion = null;
		private Hashtable m_contentsList = null;
		/// <summary>
		/// Assigned by the private CreatePlayingTimeInfo in Init. IsBDJ and the public
		/// CreatePlayingTimeInfo dereference it, so Init must have reached its last step before
		/// either is used.
		/// </summary>
		private PlayingTimeInfo m_playingTimeInfo = null;
        private ArrayList m_CPSUnitInfoAssetList = null;

		public BDCMFLib( ProjectMng pmng, SortedList clipList, ProjectInfoAsset projectInfoAsset, Hashtable contentsList )
		{
			m_pmng = pmng;

            // A new list is built instead of keeping the caller's list, so clips of other project
            // types never enter this object. SortedList.Add throws ArgumentException if two disc
            // clips share an ID.
            m_clipList = new SortedList();
            foreach ( DictionaryEntry entry in clipList )
            {
                // Every value in clipList must be a ClipInfo, or the cast throws
                // InvalidCastException.
                ClipInfo clip = ( ClipInfo )entry.Value;
                if ( clip.ProjectType == QuareTor.Common.ProjectType.Disc )                             
                    m_clipList.Add( clip.ID, clip);
			}
            
			// Init reads Software and Version from this asset, so it must be non-null by the time
			// Init runs.
			m_projectInfoAsset = projectInfoAsset;
		}

		/// <summary>
		/// Runs the setup steps in a fixed order and returns the first failing result unchanged;
		/// later steps are skipped and their fields keep whatever they held. For example, if
		/// GetAACSInfo returns null, m_isBDPlusDisc is already set, but the application name, the
		/// version and the playing-time info stay null.
		/// </summary>
		public AuthAppResult Init()
		{
			AuthAppResult ar = null;

			if( ( ar = CheckBDPlusDisc() ).IsResultSuccess == false )
			{
				return ar;
			}

			if( ( ar = CheckSK() ).IsResultSuccess == false )
			{
				return ar;
			}

			// Reached only when both the BD+ check and the SK check succeeded.
			m_applicationName = m_projectInfoAsset.Software;
			m_applicationVersion = m_projectInfoAsset.Version;

			// Last step. It builds m_playingTimeInfo over every kept clip, using the filtered list
			// from the constructor.
			if( ( ar = CreatePlayingTimeInfo() ).IsResultSuccess == false )
            {
                return ar;
            }
   
			
			return new AuthAppResult( AuthAppResultCode.Success );			
		}
        
        /// <summary>
        /// Disc Clip Check
        /// </summary>
        /// <param name="clipBDID"></param>
        /// <returns></returns>
        public bool IsDiscClip( int clipBDID )
        {
            bool res = false;

            // Linear search on BDID rather than on the list's ID key, so only kept disc clips can
            // match, and an empty list gives false. For example, kept clips with BDIDs 3 and 7
            // give true for 7 and false for 5.
            for( int i = 0; i < m_clipList.Count; i++ )
            {
                ClipInfo clip = ( ClipInfo )m_clipList.GetByIndex( i );
                if( clip.BDID == clipBDID )
                {
                    res = true;
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// Create PlayingTimeInfo(for Edit For BDCMF)
        /// </summary>
        /// <param name="clipList_in">Clip List of PlayingTimeInfo</param>
        /// <returns></returns>
        public AuthAppResult CreatePlayingTimeInfo( SortedList clipList_in )
        {
            ArrayList clipInfoArray = new ArrayList();
            // Builds the argument in m_clipList's ascending-ID order. For each kept clip it takes
            // the entry with the same ID from clipList_in; entries of clipList_in that match no
            // kept clip are ignored.
            for( int i = 0; i < m_clipList.Count; i++ )
            {
                ClipInfo clip = ( ClipInfo )m_clipList.GetByIndex( i );
                ClipInfo clip_in = ( ClipInfo )clipList_in[ clip.ID ];
                // The SortedList indexer returns null for a missing key. A kept clip absent from
                // clipList_in therefore aborts the whole call with an exception rather than an
                // error result.
                if( clip_in == null )
                {
                    throw new Exception( "Application Error. CreatePlayingTimeInfo()" );
                }
                clipInfoArray.Add( clip_in );
            }
            // Reuses the PlayingTimeInfo made in Init and passes false where Init passed true.
            // Calling this before Init throws a NullReferenceException.
            return m_playingTimeInfo.MakePlayingTimeTable( clipInfoArray, false );
        }

		/// <summary>
		/// Check Disc is SK disc or not.
		/// </summary>
		/// <returns></returns>
		private AuthAppResult CheckSK()
		{
			// A null AACS info is reported as Error and leaves m_isSK and m_numberOfLayers
			// unchanged.
			AACSInfoAsset aacsInfoAsset = m_pmng.GetAACSInfo();
			
			if( aacsInfoAsset == null )
			{
				return new AuthAppResult( AuthAppResultCode.Error );
			}
			m_isSK = aacsInfoAsset.IsUseSKBFlag();
		    m_numberOfLayers = aacsInfoAsset.GetTotalNumberOfLayers();

			return new AuthAppResult( AuthAppResultCode.Success );			
		}
		
		/// <summary>
		/// Check Disc is BD+ disc or not
		/// </summary>
		/// <returns></returns>
		private AuthAppResult CheckBDPlusDisc()
		{
			// Only a null list fails. An empty list just means no movie object can hold a BD+
			// command.
			ArrayList allMOs = m_pmng.GetMovieObjectAll();
			if( allMOs == null )
			{
				return new AuthAppResult( AuthAppResultCode.Error );
			}

			// Reset first so that a repeated Init cannot keep a true from an earlier run. The IG
			// scan below runs only when no movie-object command matched, because || stops at the
			// first true.
			m_isBDPlusDisc = false;
			// Use BD+ NaviCmd
			if( IsUseBDPlusNaviCmd_MO( allMOs ) || IsUseBDPlusNaviCmd_IG() )
			{
				m_isBDPlusDisc = true;
			}
			return new AuthAppResult( AuthAppResultCode.Success );			
		}

		/// <summary>
		/// Is There the BD+ NaviCmd in BD?
		/// </summary>
		/// <param name="allMOs">All the MovieObject in BD</param>
		/// <returns>true in there the BD+ NaviCmd, else false</returns>
		private bool IsUseBDPlusNaviCmd_MO( ArrayList allMOs )
		{
			bool res = false;

            // The same variable is passed by ref to every GetNaviCmdUIInf call, and its type is
            // tested right after each call.
            NaviCmdUIInf naviCmdInfo = new NaviCmdUIInf();
			foreach( MovieObject mo in allMOs )
			{
				for( int i = 0; i < mo.NaviCmdList.Number_of_NaviCmd; i++ )
				{
                    mo.NaviCmdList.GetNaviCmdUIInf( i, ref naviCmdInfo );
					// The assignment keeps the match in res. The inner break ends this object's
					// commands and the check below ends the outer loop, so the scan stops at the
					// first BD+ command found.
					if( res = IsBDPlusNaviCmd( naviCmdInfo ) )
					{
						break;
					}
				}
				if( res )
				{
					break;
				}
			}
			return res;
		}

        /// <summary>
        /// Only the type field of the command is tested; its operands are not examined.
        /// </summary>
        private bool IsBDPlusNaviCmd( NaviCmdUIInf naviCmdInfo )
        {
            // Only the two BD+ command types, SetStatusBD and SetMessageBD, count here.
            if( naviCmdInfo.type == NaviCmdType.SetStatusBD || naviCmdInfo.type == NaviCmdType.SetMessageBD )
            {
                return true;
            }
            return false;
        }

		/// <summary>
		/// Is There the BD+ NaviCmd in BD?		
		/// </summary>
		/// <returns>true in there the BD+ NaviCmd, else false</returns>
		private bool IsUseBDPlusNaviCmd_IG()
		{
			bool res = false;
			// !res in the loop condition stops the clip loop as soon as any button command
			// matched.
			for( int i = 0; i < m_clipList.Count && !res; i++ )
			{
				ClipInfo targetClip = ( ClipInfo )m_clipList.GetByIndex( i );
				// A clip with no IG streams yields null here and is skipped.
				ArrayList igStream = targetClip.GetClipStreamInfoArrayByStreamType( ClipStreamType.IG );
				if( igStream != null )
				{
					// To avoid dup of same IGAsset.
                    Hashtable igDuplicatedCheck = new Hashtable();
					foreach( ClipStreamInfo clipStream in igStream )
					{
						// StreamAsset of an IG stream must be an IGAsset, or the cast throws.
						IGAsset igAsset = ( IGAsset )clipStream.StreamAsset;
						// Keyed by IG asset ID, so streams of one clip that share an asset add it
						// once. The table is created anew for each clip, so an asset used by
						// several clips is scanned again for each of them.
						if( !igDuplicatedCheck.Contains( igAsset.ID ) )
						{
							igDuplicatedCheck.Add( igAsset.ID, igAsset );
						}
					}

					// Hashtable.Values has no defined order. This does no harm, because only
					// whether any match exists is returned.
					foreach( IGAsset igAsset in igDuplicatedCheck.Values )
					{
						ArrayList bos = GetBOinIG( igAsset );
						foreach( QuareTor.Objects.Asset.Button bo in bos )
						{
                            NaviCmdUIInf naviCmdInfo;
							for( int j = 0; j < bo.NaviCmdList.Number_of_NaviCmd; j++ )
							{
                                // Unlike the movie-object scan, a fresh NaviCmdUIInf is created
                                // before each command is read.
                                naviCmdInfo = new NaviCmdUIInf();
                                bo.NaviCmdList.GetNaviCmdUIInf( j, ref naviCmdInfo );
								if( res = IsBDPlusNaviCmd( naviCmdInfo ) )
								{
									break;
								}
							}
							// The break is repeated at each level so that the first match leaves
							// the button loop, then the IG loop, and finally, through the loop
							// condition, the clip loop.
							if( res )
							{
								break;
							}
						}
						if( res )
						{
							break;
						}
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Get the BOs in the IG
		/// </summary>
		/// <param name="igAsset">IG</param>
		/// <returns>ArrayList[Button]</returns>
		private ArrayList GetBOinIG( IGAsset igAsset )
		{
			// Flattens the IG tree in the order epoch, display set, page, button overlap group,
			// button, and skips any level whose list is null. The result is never null: it is
			// empty when nothing is found, and otherwise holds the buttons in traversal order.
			ArrayList boList = new ArrayList();
			ArrayList epochs = igAsset.Epochs;
			if( epochs != null )
			{
				foreach( IGEpoch epoch in epochs )
				{
					ArrayList displaySets = epoch.DisplaySets;
					if( displaySets != null )
					{
						foreach( IGDisplaySet displaySet in displaySets )
						{							
							ArrayList pageList = displaySet.Pages;
							if( pageList != null )
							{
								foreach( IGPage ipage in pageList )
								{
									ArrayList ovgList = ipage.ButtonOverlapGroup;
									if( ovgList != null )
									{
										foreach( ButtonOverlapGroup ovg in ovgList )
										{
											ArrayList bos = ovg.Buttons;
											if( bos != null )
											{
												// Appends all buttons of this overlap group at once,
												// so a single group can contribute several.
												boList.AddRange( bos );
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return boList;
		}

        #region Create PlyingTimeInfo

        /// <summary>
        /// Passes every kept clip, in ascending ID order, to a new PlayingTimeInfo bound to m_pmng.
        /// The field is assigned before the table is made, so it is non-null even when
        /// MakePlayingTimeTable fails. SetBDJContentInfo runs only after the table was made
        /// successfully.
        /// </summary>
        private AuthAppResult CreatePlayingTimeInfo()
        {
            ArrayList clipInfoArray = new ArrayList();
            for( int i = 0; i < m_clipList.Count; i++ )
            {
                ClipInfo clip = ( ClipInfo )m_clipList.GetByIndex( i );
                clipInfoArray.Add( clip );
            }

            m_playingTimeInfo = new PlayingTimeInfo( m_pmng );
        	AuthAppResult ar = m_playingTimeInfo.MakePlayingTimeTable( clipInfoArray, true );
			if( ar.IsResultSuccess == false )
			{
				return ar;
			}
			m_playingTimeInfo.SetBDJContentInfo();
            return ar;
        }
        #endregion

        /// <summary>
        /// Runs the five section checks in a fixed order and appends each section that produced
        /// text under its heading; the dialog then decides the return value. Any error shows an
        /// OK-only error box and returns false. Warnings alone show OK/Cancel, where Cancel returns
        /// false and OK returns true. No text at all shows nothing and returns true. fromEditor
        /// only changes the opening sentence of the error box.
        /// </summary>
        public bool BDCMFAssetCheck( BDCMFAsset BDCMFAsset, bool fromEditor )
        {
            string errMsg = "";
            string warningMsg = "";
            string totalMsg = "";
            bool isErr = false;
            bool isWarning = false;

            // errMsg and warningMsg are reused as out arguments. Each check resets both to empty
            // before adding text, so one section's messages never carry into the next.
            this.AssetCheck_General( BDCMFAsset.BDCMF_General, out errMsg, out warningMsg );
            if( errMsg != "" || warningMsg != "" )
            {
                totalMsg += "\n[General]" + errMsg + warningMsg;
                if( errMsg != "" )
                    isErr = true;
                if ( warningMsg != "" )
                    isWarning = true;
            }
            this.AssetCheck_DiscInfo( BDCMFAsset.BDCMF_DiscInfo, out errMsg, out warningMsg );
            if( errMsg != "" || warningMsg != "" )
            {
                // The first section with text gets one newline before its heading, and later
                // sections get two, which leaves a blank line between them. For example, a missing
                // Master ID and a missing Facility Name give the [General] heading with its error
                // line, then a blank line, then the [Process History] heading with its error line.
                if( totalMsg == "" )
                {
                    totalMsg += "\n[Disc Info]" + errMsg + warningMsg;
                }
                else
                {
                    totalMsg += "\n\n[Disc Info]" + errMsg + warningMsg;
                }
                if( errMsg != "" )
                    isErr = true;
                if( warningMsg != "" )
                    isWarning = true;
            }
            this.AssetCheck_TitleInfo( BDCMFAsset.BDCMF_TitleInfo, out errMsg, out warningMsg );
            if( errMsg != "" || warningMsg != "" )
            {
                if( totalMsg == "" )
                {
                    totalMsg += "\n[Title Info]" + errMsg + warningMsg;
                }
                else
                {
                    totalMsg += "\n\n[Title Info]" + errMsg + warningMsg;
                }
                if( errMsg != "" )
                    isErr = true;
                if( warningMsg != "" )
                    isWarning = true;
            }
            this.AssetCheck_ContentProtection( BDCMFAsset.BDCMF_ContentProtection, out errMsg, out warningMsg );
            if( errMsg != "" || warningMsg != "" )
            {
                if( totalMsg == "" )
                {
                    totalMsg += "\n[Content Protection]" + errMsg + warningMsg;
                }
                else
                {
                    totalMsg += "\n\n[Content Protection]" + errMsg + warningMsg;
                }
                if( errMsg != "" )
                    isErr = true;
                if( warningMsg != "" )
                    isWarning = true;
            }
            this.AssetCheck_ProcessHistory( BDCMFAsset.BDCMF_ProcessHistory, out errMsg, out warningMsg );
            if( errMsg != "" || warningMsg != "" )
            {
                if( totalMsg == "" )
                {
                    totalMsg += "\n[Process History]" + errMsg + warningMsg;
                }
                else
                {
                    totalMsg += "\n\n[Process History]" + errMsg + warningMsg;
                }
                if( errMsg != "" )
                    isErr = true;
                if( warningMsg != "" )
                    isWarning = true;
            }

            if( isErr )
            {
                string preMsg = null;
                if( fromEditor )
                {
                    preMsg = "BDCMF information is illegal or incomplete. \nPlease enter it again.\n";
                }
                else
                {
                    preMsg = "Some required informations of BDCMF are not inputed. \nPlease enter through BDCMF settings\n";
                }
                // When errors are present, warnings only change the caption; the box stays OK-only
                // and the result is still false.
                if( isWarning )
                {
                    System.Windows.Forms.MessageBox.Show( preMsg + totalMsg, "BDCMF Settings Error & Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error );
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show( preMsg + totalMsg, "BDCMF Settings Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error );
                }
            }
            else if( isWarning )
            {
                string preMsg = "Warning was detected. \nPlease confirm it.\n";
                DialogResult rslt = System.Windows.Forms.MessageBox.Show( preMsg + totalMsg, "BDCMF Settings Warning", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning );
                // Cancel is turned into an error so that the shared return below gives false; OK
                // leaves isErr false, so the method returns true.
                if( rslt == System.Windows.Forms.DialogResult.Cancel )
                {
                    isErr = true;
                }
            }
            if( isErr )
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        
        public bool IsBDPlusDisc
        {
            get{       return m_isBDPlusDisc;}
        }
        public bool IsBDJ
        {
            // Reads the PlayingTimeInfo built in Init, so Init must have reached its last step
            // first.
            get { return m_playingTimeInfo.BDJ; }
        }
        public bool IsSK
        {
            get{       return m_isSK;}
        }
        public int NumberOfLayers
        {
            get { return m_numberOfLayers; }
        }
        public string ApplicationName
        {
            get{       return m_applicationName;}
        }
        public string ApplicationVersion
        {
            get{       return m_applicationVersion;}
        }
        public PlayingTimeInfo PlayingTimeInfo
        {
            get{       return m_playingTimeInfo;}
        }
        public ArrayList CPSUnitInfoAssetList
        {
            get { return m_CPSUnitInfoAssetList; }
            set { m_CPSUnitInfoAssetList = value; }
        }

        /// <summary>
        /// Returns the internal list itself. Changes made by a caller therefore affect IsDiscClip,
        /// CreatePlayingTimeInfo and any later Init.
        /// </summary>
        public SortedList ClipList
        {
            get { return m_clipList; }
        }

        #region Asset Check
        private void AssetCheck_General( BDCMF_General asset, out string errMsg, out string warningMsg )
        {
            errMsg = "";
            warningMsg = "";
            // A null Master ID and an empty one both count as not entered; a string of spaces
            // passes.
            if( asset.MasterID == null || asset.MasterID == "" )
            {
                errMsg += GetErrorMsg( true, "BDCMF_MandatoryItemIsNotInputed", "Master ID" );
            }            
        }
        private void AssetCheck_DiscInfo( BDCMF_DiscInfo asset, out string errMsg, out string warningMsg )
        {
            errMsg = "";
            warningMsg = "";
            // One error is added when the BCA info reports its data combination as invalid. BDInfo
            // and BCAInfo must both be non-null.
            if( asset.BDInfo.BCAInfo.IsValid()==false )
            {
                errMsg += GetErrorMsg( true, "BDCMF_InvlidDataCombinationOfBCA" );
            }
        }
        private void AssetCheck_TitleInfo( BDCMF_TitleInfo asset, out string errMsg, out string warningMsg )
        {
            errMsg = "";
            warningMsg = "";
            // One error is added when the region data reports itself invalid.
            if( !asset.Region.IsValid() )
            {
                errMsg += GetErrorMsg( true, "BDCMF_InvlidCombinationOfRegion" );
            }
        }
        private void AssetCheck_ContentProtection( BDCMF_ContentProtection asset, out string errMsg, out string warningMsg )
        {
            errMsg = "";
            warningMsg = "";
        }
        private void AssetCheck_ProcessHistory( BDCMF_ProcessHistory asset, out string errMsg, out string warningMsg )
        {
            errMsg = "";
            warningMsg = "";
            // As with Master ID, both null and empty count as missing; Facility must be non-null.
            if( asset.Facility.Name == null || asset.Facility.Name == "" )
            {
                errMsg += GetErrorMsg( true, "BDCMF_MandatoryItemIsNotInputed", "Facility Name" );
            }            
        }
        
        /// <summary>
        /// Looks up the message text by key and fills its format items from logData with
        /// string.Format. It then prefixes a newline and an (Error) or (Warning) tag, so successive
        /// messages stack on their own lines under a section heading. A resource text that refers
        /// to more format items than logData supplies makes string.Format throw FormatException.
        /// </summary>
        private string GetErrorMsg( bool isError, string errorKey, params object[] logData )
        {
            string errMsg = MessageResourceAccessor.GetMessage( errorKey );
            errMsg = string.Format( errMsg, logData );
            string res = null;
            if( isError )
            {
                res = "\n(Error)    " + errMsg;
            }
            else
            {
                res = "\n(Warning) " + errMsg;
            }
            return res;
        }

        #endregion
    }
}
