using System;
using System.Collections;

using QuareTor.Resource;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using CommonInterface = QuareTor.Common.Interface;

namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// TextSTAsset class is to handle as text subtitle asset.
	/// </summary>
	/// <history date="2008/10/21">Initial Version</history>
	[Serializable()]
	public class TextSTAsset : AbstractAsset
	{
		/// <summary>
		/// Video Width of Asset.
		/// </summary>
		private UInt16		m_sVideoWidth = 0;
		/// <summary>
		/// Video Height of Asset.
		/// </summary>
		private UInt16		m_sVideoHeight = 0;
		/// <summary>
        /// Video Frame Rate Type of Asset.
		/// </summary>
		private VideoFrameRate	m_bFrameRate;
		/// <summary>
		/// Flag to indicate using drop frame .
		/// </summary>
		private bool			m_bDropFrame = false;
		/// <summary>
		/// The object of SRC information.
		/// </summary>
		private ISRC			m_ISRC = new ISRC();
		/// <summary>
		/// Group Of Dialog Presentation Segments 
		/// </summary>
		private ArrayList		m_bDialogPresentations = new ArrayList();
		/// <summary>
		/// グローバルで設定するDialogStyleへの参照
		/// </summary>
		private TextSTDialogStyle m_bDialogStyle = null;
		/// <summary>
		/// テキスト字幕の言語コード
		/// </summary>
		private string			   m_sLangCode = null;
		/// <summary>
		/// テキスト字幕の文字コードタイプ
		/// </summary>
		private TextSTCharactorCode m_bCharactorCode = TextSTCharactorCode.Reserved;
		/// <summary>
		/// MUI File Path.
		/// </summary>
		private string				m_MUIFile = null;
		/// <summary>
		/// インポートのソースファイルのパス
		/// </summary>
		private string			m_sImportFilePath = null;
		/// <summary>
		/// アップデートフラグ
		/// </summary>
		private bool			m_UpdateFlag = true;
		/// <summary>
		/// BackColorInfoの保持用。明示的な保持の必要性は無いが、ロード以降変更されないため、ここで保持しておく。
		/// </summary>
		private BackColorInfo	m_BackColorInfo = new BackColorInfo();
		/// <summary>
		///  テキスト字幕再生開始時刻を示すPTS
		/// </summary>
		private ulong			m_textSTStartTime_adjusted = UInt64.MaxValue;	
		/// <summary>
		///  テキスト字幕再生終了時刻を示すPTS
		/// </summary>
		private ulong			m_textSTEndTime_adjusted = UInt64.MaxValue;	
		/// <summary>
		/// Extensionのデータ
		/// </summary>
		private object m_extension = null;

		/// <summary>
		/// Default Constructor
		/// </summary>
		/// <param name="id">ID of Asset.</param>
		/// <param name="name">Name of Asset.</param>
		/// <param name="isVirtualAsset">Flag to indicate Virtual.</param>
		/// <param name="filePath">File path of Asset.</param>
		public TextSTAsset(long id, string name, bool isVirtualAsset, string filePath)
			: base(id, name, CodingType.TextSubtitle, isVirtualAsset, filePath)
		{
			// Set Object Type.
			this.ObjectType			= QuareTor.Common.ObjectType.TextST;
		}

		/// <summary>
		/// Gets and sets the Dialog Presentation Segments
		/// </summary>
		public ArrayList DialogPresentations
		{
			get
			{
				return m_bDialogPresentations;
			}
			set
			{
				m_bDialogPresentations = value;
			}
		}
		/// <summary>
		/// テキスト字幕の言語コードを保持
		/// </summary>
		public string LanguageCode
		{
			get
			{
				return m_sLangCode;
			}
			set
			{
				m_sLangCode = value;
			}
		}
		///<summary>
		///テキスト字幕の文字コードタイプを保持。
		///</summary>
		public TextSTCharactorCode CharactorCode
		{
			get
			{
				return m_bCharactorCode;
			}
			set
			{
				m_bCharactorCode = value;
			}
		}

		/// <summary>
		/// グローバルで設定するDialogStyleへの参照を保持
		/// </summary>
		public TextSTDialogStyle DialogStyle
		{
			get
			{
				return m_bDialogStyle;
			}
			set
			{
				m_bDialogStyle = value;
			}
		}
		/// <summary>
		/// 全体のダイアログ数を保持
		/// </summary>
		public int NumberOfTotalPages
		{
			get
			{
				return m_bDialogPresentations.Count;
			}
		}
		/// <summary>
		/// Gets and sets the Video Width Info.
		/// </summary>
		public UInt16 VideoWidth
		{
			get
			{
				return m_sVideoWidth;
			}
			set
			{
				m_sVideoWidth = value;
			}
		}
		/// <summary>
		/// Gets and sets the Video Height Info.
		/// </summary>
		public UInt16 VideoHeight
		{
			get
			{
				return m_sVideoHeight;
			}
			set
			{
				m_sVideoHeight = value;
			}
		}
		/// <summary>
		/// Gets and sets the Video FrameRate Type.
		/// </summary>
		public VideoFrameRate FrameRate
		{
			get
			{
				return m_bFrameRate;
			}
			set
			{
				m_bFrameRate = value;
			}
		}
		/// <summary>
		/// Gets and sets the Flag of Using Drop Frame.
		/// </summary>
		public bool DropFrame
		{
			get
			{
				return m_bDropFrame;
			}
			set
			{
				m_bDropFrame = value;
			}
		}
		/// <summary>
		/// MUI情報が書かれたファイルパスを用意
		/// </summary>
		public string MUIFile
		{
			get
			{
				return m_MUIFile;
			}
			set
			{
				m_MUIFile = value;
			}
		}
		/// <summary>
		/// Gets and sets the SRC Info
		/// </summary>
		public ISRC Isrc
		{
			get
			{
				return m_ISRC;
			}
			set
			{
				m_ISRC = value;
			}
		}
		/// <summary>
		/// Gets and sets the Asset Path.
		/// </summary>
		public string ImportFilePath
		{
			get
			{
				return m_sImportFilePath;
			}
			set
			{
				m_sImportFilePath = value;
			}
		}
		/// <summary>
		/// Gets and sets the Flag of Update.
		/// </summary>
		public bool UpdateFlag
		{
			get
			{
				return m_UpdateFlag;
			}
			set
			{
				m_UpdateFlag = value;
			}
		}
		/// <summary>
		/// Gets and sets the Flag to indicate this Data is Virtual( virtual asset ) or not.
		/// </summary>
		public new bool IsVirtual
		{
			get
			{
				return base.IsVirtual;
			}
			set
			{
				// Virtual asset always needs update
				if( value )
				{
					m_UpdateFlag = true;
				}
				base.IsVirtual = value;
			}
		}

        /// <summary>
        /// Backgraund Color Info of PG_TextST.xml
        /// </summary>
		public BackColorInfo BackColorInfo
		{
			get
			{
				return m_BackColorInfo;
			}
			set
			{
				m_BackColorInfo = value;
			}
		}
		/// <summary>
		///  GET : テキスト字幕再生開始時刻を示すPTS | SET : テキスト字幕再生開始時刻を示すPTS
		/// </summary>
		public ulong TextSTStartTime_adjusted
		{
			get
			{
				return m_textSTStartTime_adjusted;
			}
			set
			{
				m_textSTStartTime_adjusted = value;
			}
		}

		/// <summary>
		///  GET : テキスト字幕再生終了時刻を示すPTS | SET : テキスト字幕再生終了時刻を示すPTS
		/// </summary>
		public ulong TextSTEndTime_adjusted
		{
			get
			{
				return m_textSTEndTime_adjusted;
			}
			set
			{
				m_textSTEndTime_adjusted = value;
			}
		}

		/// <summary>
		/// Orders dialog presentations by StartTime only; end times and other fields are ignored,
		/// and equal start times compare as 0.
		/// </summary>
		private class sortByPts : IComparer
		{
			int IComparer.Compare( object x, object y )
			{
				// Both arguments must be TextSTDialogPresentation; any other element in the list
				// makes the cast throw during the sort.
				TextSTDialogPresentation item1 = (TextSTDialogPresentation)x;
				TextSTDialogPresentation item2 = (TextSTDialogPresentation)y;
				if( item1.StartTime > item2.StartTime )
				{
				return 1;
				}
				if( item1.StartTime < item2.StartTime )
				{
					return -1;
                }
				return 0;
			}
		}
			

		/// <summary>
		/// Dialog Presentation Segmentをソートして返す。
		/// </summary>
		/// <returns></returns>
		public ArrayList GetSortedByTimeArray()
		{
			// Clone is shallow: the copy is reordered, but both lists hold the same presentation
			// objects, so the stored order never changes.
			ArrayList arrSort = (ArrayList)m_bDialogPresentations.Clone();
			sortByPts sortCompare = new sortByPts();

			//Dialog Presentationのstart timeでソートする。
			arrSort.Sort(sortCompare);

			return arrSort;
		}

		/// <summary>
		/// Get Total PTS.
		/// </summary>
		/// <returns>Total PTS.</returns>
		public ulong GetTotalPTS()
		{
			// No list check.
			if( 0 == m_bDialogPresentations.Count )
			{
				return 0;
			}

			// The minimum starts at this cap, so a start time above it never becomes the minimum.
			ulong ulMinimumPts = UInt64.MaxValue >> 31;
			ulong ulMaximumPts = 0;
			foreach( TextSTDialogPresentation dialogPresentation in m_bDialogPresentations )
			{
				// The span runs from the earliest start to the latest end, not a sum of durations.
				// Starts 100 and 300 with ends 250 and 500 give 500 - 100 = 400, even if the
				// presentations overlap or leave gaps.
				if( ulMinimumPts > dialogPresentation.StartTime )
				{
					ulMinimumPts = dialogPresentation.StartTime;
				}
				if( ulMaximumPts < dialogPresentation.EndTime )
				{
					ulMaximumPts = dialogPresentation.EndTime;
				}
			}
			// This keeps the unsigned subtraction below from wrapping when no end time reaches the
			// smallest start.
			if( ulMinimumPts > ulMaximumPts )
			{
				return 0;
			}
			return ulMaximumPts - ulMinimumPts;
		}

		/// <summary>
		/// Remove the Dialog Presentation by asset id from the list.
		/// </summary>
		/// <param name="lID">Asset ID</param>
		/// <returns>Result</returns>
		public bool RemoveDialogPresentationByAssetID( long lID )
		{
			// Removal by asset ID is delegated. The result tells whether an entry with that ID was
			// found.
			return( GraphAsset.SortByAsset.RemoveItemByAssetID( lID, m_bDialogPresentations ) );
		}

		/// <summary>
		/// Create the new Dialog Presentation instance and add the list.
		/// </summary>
		/// <param name="lID">ID</param>
		/// <param name="strName">Name</param>
		/// <returns>Result</returns>
		public bool CreateDialogPresentation( long lID, string strName )
		{
			// Create
			TextSTDialogPresentation newDialog = new TextSTDialogPresentation( lID, strName );
			// No duplicate-ID check is made here; an existing entry with the same ID stays in the
			// list.
			m_bDialogPresentations.Add( newDialog );
			return true;
		}

        /// <summary>
		/// Add the Dialog Presentation instance to the last position of the list.
		/// </summary>
		/// <param name="dlgPre">Dialog Presentation instance</param>
		/// <returns>Result</returns>
		public bool AddDialogPresentation( TextSTDialogPresentation dlgPre )
		{
			if( null == dlgPre )
			{
				throw new InvalidDataException( MessageResourceAccessor.GetMessage( "InvalidData_MustNotBeNullData" ) );
			}

			// Add
			m_bDialogPresentations.Add( dlgPre );
			return true;
		}

		/// <summary>
		/// Insert the Dialog Presentation to the specified position of the list.
		/// </summary>
		/// <param name="nPos">Position of the list( 0 base )</param>
		/// <param name="dlgPre">Dialog Presentation instance</param>
		/// <returns>Result</returns>
		public bool InsertDialogPresentation( int nPos, TextSTDialogPresentation dlgPre )
		{
			if( null == dlgPre )
			{
				throw new InvalidDataException( MessageResourceAccessor.GetMessage( "InvalidData_MustNotBeNullData" ) );
			}
			// nPos may equal Count, which appends at the end; only values outside 0..Count are
			// rejected.
			if( nPos < 0 || nPos > m_bDialogPresentations.Count )
			{
				throw new OutOfRangeException( string.Format(MessageResourceAccessor.GetMessage( "OutOfRange_0_MAX_ERRVALUE" ),m_bDialogPresentations.Count,nPos) );
			}

			// Insert
			m_bDialogPresentations.Insert( nPos, dlgPre );
			return true;
		}

		/// <summary>
		/// Remove the instance by the specified position from the list.
		/// </summary>
		/// <param name="nPos">Position of the list( 0 base )</param>
		/// <returns>Result</returns>
		public bool RemoveDialogPresentation( int nPos )
		{
			// Valid positions are 0..Count-1. On an empty list the upper bound is -1, so every
			// position throws.
			if( nPos < 0 || nPos > m_bDialogPresentations.Count - 1 )
			{
				throw new OutOfRangeException( string.Format(MessageResourceAccessor.GetMessage( "OutOfRange_0_MAX_ERRVALUE" ),m_bDialogPresentations.Count - 1,nPos) );
			}

			// Remove
			m_bDialogPresentations.RemoveAt( nPos );
			return true;
		}

		/// <summary>
		/// Remove all the instance from the list.
		/// </summary>
		/// <returns>Result</returns>
		public bool ClearDialogPresentations()
		{
			// Clear
			m_bDialogPresentations.Clear();
			return true;
		}

		/// <summary>
		/// Gets and sets the extension data.
		/// </summary>
		public object Extension
		{
			get
			{
				return m_extension;
			}
			set
			{
				m_extension = value;
			}
		}

	}
}
