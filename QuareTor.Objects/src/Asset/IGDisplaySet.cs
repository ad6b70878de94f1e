using System;
using System.Collections;
using System.Runtime.Serialization;
using QuareTor.Common;
using QuareTor.Common.Exceptions;
using QuareTor.Resource;

namespace QuareTor.Objects.Asset
{
	/// <summary>
	/// Display Set object class
	/// </summary>
	//////////////////////////////////////////////////////////////////////////
	/// <summary>Display Set story object class</summary>
	/// <since>0.5.0.0</since>
	/// <date>2004/8/10</date>
	/// <lock>yyyy/mm/dd</lock>
	//////////////////////////////////////////////////////////////////////////
	[Serializable]
	public class IGDisplaySet : IGPGDisplaySet
	{
		///////////////////////////////////////////////////////////////
		// Events

		/// <summary>
		///Page was read out.event handler
		/// </summary>
		public delegate void PagesRequiredEventHandler(object sender, PagesRequiredEventArgs e);
		private static event PagesRequiredEventHandler _pagesRequired;
		/// <summary>
		/// This event is static, so one subscriber serves every display set. The set that needs
		/// pages arrives in the event arguments, not in sender, which is passed as null.
		/// </summary>
		public static event PagesRequiredEventHandler PagesRequired
		{
			// Synchronized on a static accessor locks the type, so adding and removing handlers
			// from several threads does not lose subscriptions.
			[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { _pagesRequired += value; }
			[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { _pagesRequired -= value; }
		}

		/// <summary>
		/// Raises the request with a null sender. Handlers must take the set from e.DisplaySet.
		/// </summary>
		private static void OnPagesRequired(PagesRequiredEventArgs e)
		{
			if (_pagesRequired != null)
			{
				_pagesRequired(null, e);
			}
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Event argument that call back the page when setting
		/// a page acquisition and the page</summary>
		/// <since>1.0.3.2</since>
		/// <date>2004/10/25</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public class PagesRequiredEventArgs : EventArgs
		{
			private IGDisplaySet _displaySet;
			private bool _handled;

			public IGDisplaySet DisplaySet { get { return this._displaySet; } }
			public bool Handled
			{
				get { return this._handled; }
				set { this._handled = value; }
			}

			public PagesRequiredEventArgs(
				IGDisplaySet displaySet
				)
			{
				this._displaySet = displaySet;
			}
		}



		///////////////////////////////////////////////////////////////
		/// <summary>Constructor that is receiving ID and name</summary>
		/// <param name="lID">ID assigned from Repository object and is used by the list</param>
		/// <param name="strName">Name to be given to the DisplaySet</param>
		/// <param name="fEpochFlag">Whether continue the subsequent DisplaySet
		/// of the DisplaySet of composition state of flag is Epoch And the DisplaySet</param>
		/// <since>0.5.0.0</since>
		/// <date>2004/8/10</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public IGDisplaySet(long lID, string strName, EpochFlag fEpochFlag)
			: base(lID, strName, fEpochFlag)
		{
			// Hook the serialization.
			m_serializationHooker = new _SerializationHooker(this);

			// Without a name, one is derived from the ID. For example, ID 7 gives "DisplaySet#7".
			if (strName == null)
			{
				// Add serial number in the case of the design name is not
				this.Name = "DisplaySet#" + lID.ToString();
			}

			// The type is set after the base constructor, which runs first, so this is the value
			// that remains on the object.
			this.ObjectType = ObjectType.IGDisplaySet;
		}

		///////////////////////////////////////////////////////////////
		// Properties

		///////////////////////////////////////////////////////////////
		/// <summary>Flow control model of object DisplaySet value that defines
		/// is set or acquisition</summary>
		////////////////////////////////////////////////////////////
		public StreamModelType StreamModel
		{
			set { this.m_bStreamModel = value; }
			get { return this.m_bStreamModel; }
		}

		///////////////////////////////////////////////////////////////
		/// <summary>User interface model of object DisplaySet value is defined
		/// is set or acquisition</summary>
		/// <since>0.5.0.0</since>
		/// <version>1.0.3.0</version>
		/// <date>2004/8/10,2004/9/16</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public UserInterfaceModelType UserInterfaceModel
		{
			set { this.m_bUserInterfaceModel = value; }
			get { return this.m_bUserInterfaceModel; }
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Value presented page is set or acquisition</summary>
		/// <exception cref="InvalidDataException">The invalid value
		/// Has been set</exception>
		////////////////////////////////////////////////////////////
		public ArrayList Pages
		{
			set
			{
				// Null is rejected because a null list means "not loaded yet" and would start a
				// fetch on the next read.
				if (value == null)
				{
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_CanNotBeNull"));
				}

				this.m_bPages = value;
			}
			// Reading this property may raise PagesRequired and load pages as a side effect. Code
			// that must not trigger loading should use m_bPages or GetPageCount instead.
			get
			{
				// Call back of event
				FetchPages();
				return this.m_bPages;
			}
		}

		public IGPage GetNamedPage(string strPageName)
		{
			// This reads through Pages, so it may load the pages before searching them.
			return FindNamedChild(this.Pages, strPageName) as IGPage;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Value presented palette is set or acquisition</summary>
		/// <exception cref="InvalidDataException">The invalid value
		/// Has been set</exception>
		/// <since>0.5.0.0</since>
		/// <date>2004/8/14</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public ArrayList Palettes
		{
			set
			{
				if (value == null)
				{
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_CanNotBeNull"));
				}

				this.m_bPalettes = value;
			}
			// Palettes are not lazily loaded, so reading this property never raises an event.
			get { return this.m_bPalettes; }
		}

		public IGPGPalette GetNamedPalette(string strPaletteName)
		{
			return FindNamedChild(this.m_bPalettes, strPaletteName) as IGPGPalette;
		}

		public int NumberOfPalettes
		{
			// This is never null through the setter, because Palettes rejects null.
			get { return this.m_bPalettes.Count; }
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Preservation key time series for the tab writing value
		/// UO from DB It acquires and is set into this object</summary>
		/// <since>0.5.0.0</since>
		/// <date>2004/8/15</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public uint UserTumeoutDurationDB
		{
			// This bypasses the 24-bit ceiling enforced by SetUserTumeoutDuration.
			get { return this.m_nUserTumeoutDuration; }
			set { this.m_nUserTumeoutDuration = value; }
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Preservation key time series for the tab writing value
		/// SE from DB It acquires and is set into this object</summary>
		/// <since>0.5.0.0</since>
		/// <date>2004/8/15</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public ulong SelectionTimeoutPtsDB
		{
			// This bypasses the stream-model gate and the 33-bit check that apply to
			// SetSelectionTimeoutPts, so any value is stored as is.
			get { return this.m_bTimeoutPts.SelectionTimeoutPts; }
			set { this.m_bTimeoutPts.SelectionTimeoutPts = value; }
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Preservation key time series for the tab writing value
		/// CO from DB It acquires and is set into this object</summary>
		/// <since>0.5.0.0</since>
		/// <date>2004/8/15</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public ulong CompositionTimeoutPtsDB
		{
			// This bypasses the stream-model gate and the 33-bit check that apply to
			// SetCompositionTimeoutPts.
			get { return this.m_bTimeoutPts.CompositionTimeoutPts; }
			set { this.m_bTimeoutPts.CompositionTimeoutPts = value; }
		}

		///////////////////////////////////////////////////////////////
		/// <summary>DisplaySet value of PTS is managed in DB+P1 The ("Storyboard":ID)
		/// that and is set, this "Storyboard" UO acquires</summary>
		/// <since>0.5.0.0</since>
		/// <date>2004/8/15</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public ulong PtsDB
		{
			// This bypasses the 33-bit ceiling enforced by SetPts.
			get { return this.m_lPts; }
			set { this.m_lPts = value; }
		}


		///////////////////////////////////////////////////////////////
		/// <summary>Composition timeout value of PTS You can design, and is used
		/// загрузчик</summary>
		/// <since>0.5.0.0</since>
		/// <date>2004/9/17</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public ulong CompositionTimeoutPts_Adjusted
		{
			set { this.m_CompositionTimeoutPts_Adjusted = value; }
			get { return this.m_CompositionTimeoutPts_Adjusted; }
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Fetch <see cref="PagesRequired"><c>PagesRequired</c></see>event</summary>
		////////////////////////////////////////////////////////////
		protected void FetchPages()
		{
			// Pages are loaded lazily. A null list means they have not been fetched yet. The event
			// runs only once per set, because afterwards the list is non-null.
			if (this.m_bPages == null)
			{
				PagesRequiredEventArgs _event = new PagesRequiredEventArgs(this);
				OnPagesRequired( _event );
				// If no handler claims the request, an empty list is used so that callers never
				// get null. A handler that sets Handled is expected to have assigned Pages itself.
				// If it does not, the list stays null.
				if (!_event.Handled)
				{
					this.m_bPages = new ArrayList();
				}
			}
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Check whether is in scope, check the frame grid unit for
		/// user раскрытия interval value. When out scope and the abnormal value
		/// Is returned</summary>
		/// <param name="nFps">The number of the display frame(to be unnecessary future release)</param>
		/// <returns>The confirmation result </returns>
		/// <since>0.5.0.0</since>
		/// <date>2004/9/7</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		private bool checkUserTumeoutDurationValue(int nFps, uint nVal)
		{
			// Zero is treated as "not set" and passes.
			if (nVal == 0)
			{
				return true;	// No setting
			}
			if (nVal > 0xffffff)
			{
				return false;
			}

			return true;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Motion picture frame rate relation is returned to frame number
		/// per second</summary>
		/// <param name="rate">Rate of the motion picture frame</param>
		/// <returns>The number of the frame per second</returns>
		/// <since>0.5.0.0</since>
		/// <date>2004/9/9</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		private int videoFrameRateToFps(VideoFrameRate rate)
		{
			// Fractional rates share the next whole rate. For example, 23.97 maps to 24, 29.97 to
			// 30, and 59.94 to 60. Any other rate gives 0.
			switch (rate)
			{
				case VideoFrameRate.Rate_23_97:
				case VideoFrameRate.Rate_24_00:
					return 24;
				case VideoFrameRate.Rate_25_00:
					return 25;
				case VideoFrameRate.Rate_29_97:
				case VideoFrameRate.Rate_30_00:
					return 30;
				case VideoFrameRate.Rate_50_00:
					return 50;
				case VideoFrameRate.Rate_59_94:
				case VideoFrameRate.Rate_60_00:
					return 60;
				default:
					return 0;
			}
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Set PTS of effectiveness start.</summary>
		/// <param name="nFps">The number of the display frame(to be unnecessary future release)</param>
		/// <param name="lValue">Value of effectiveness start PTS</param>
		/// <exception cref="MaxOverException">The numerical value is excessive value.
		/// It is applied by the upper limit 0x1ffffffff</exception>
		/// <since>0.5.0.0</since>
		/// <date>2004/9/7</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public void SetPts(int nFps, ulong lValue)
		{
			// PTS values are limited to 33 bits, so the largest accepted value is 0x1ffffffff =
			// 8589934591.
			if (lValue > 0x1ffffffffUL)
			{
				throw new MaxOverException(string.Format(MessageResourceAccessor.GetMessage("OverMax_LessThan33bits"), lValue));
			}

			this.m_lPts = lValue;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Important! The dynamic link framework is not applied to ID
		/// replace specification: Set PTS of effectiveness start.</summary>
		/// <param name="rate">Value of moving image rate</param>
		/// <param name="nValue">Value of effectiveness start PTS</param>
		/// <exception cref="MaxOverException">The numerical value is excessive value.
		/// It is applied by the upper limit 0x1ffffffff</exception>
		/// <since>0.5.0.0</since>
		/// <date>2004/9/7</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public void SetPts(VideoFrameRate rate, ulong nValue)
		{
			// The frame rate is converted to frames per second only to pick the shared overload.
			// The value is stored as given.
			SetPts(this.videoFrameRateToFps(rate), nValue);
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Acquisition of effectiveness start PTS</summary>
		/// <returns>Value of effectiveness start PTS</returns>
		/// <since>0.5.0.0</since>
		/// <date>2004/9/7</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public ulong GetPts()
		{
			return this.m_lPts;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>User раскрытие interval value is acquired</summary>
		/// <returns>User раскрытие interval value</returns>
		/// <since>1.0.4.0</since>
		/// <date>2004/10/15</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public uint GetUserTumeoutDuration()
		{
			return m_nUserTumeoutDuration;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Set user раскрытие interval value. At this time, the confirmation
		/// of maximum value and frame grid are required for contents confirmation
		/// This function for before confirm. Arrange variety call the function
		/// which does not handicap in being specified frame rate plane</summary>
		/// <param name="nFps">The number of the display frame(to be unnecessary future release)</param>
		/// <param name="nValue">User раскрытие interval value</param>
		/// <exception cref="MaxOverException">The numerical value is excessive value.
		/// It is applied by the upper limit 0xffffff[1/45000]=371.17s</exception>
		/// <exception cref="InvalidDataException">Invalid data{user раскрытия interval
		/// It is not adjacent to frame grid interval}</exception>
		/// <since>0.5.0.0</since>
		/// <version>1.0.3.2</version>
		/// <date>2004/9/7,2004/10/25</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public void SetUserTumeoutDuration(int nFps, uint nValue)
		{
			// The duration is limited to 24 bits, so the largest accepted value is 0xffffff =
			// 16777215.
			if (nValue > 0x00ffffff)
			{
				throw new MaxOverException(string.Format(MessageResourceAccessor.GetMessage("OverMax_LessThan24bits"), nValue));
			}

			// A zero duration means "no setting" and is always accepted.
			if (!checkUserTumeoutDurationValue(nFps, nValue))
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_AlignedWithTheFrameGrid"));
			}

			this.m_nUserTumeoutDuration = nValue;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>User раскрытие interval value is set</summary>
		/// <param name="rate">Value of moving image rate</param>
		/// <param name="nValue">User раскрытие interval value</param>
		/// <param name="err">Name of error object</param>
		/// <param name="maxErr">Name of Max value of object</param>
		/// <exception cref="MaxOverException">The numerical value is excessive value.
		/// It is applied by the upper limit 0xffffff[1/45000]=371.17s</exception>
		/// <exception cref="InvalidDataException">Invalid data{user раскрытия interval
		/// It is not adjacent to frame grid interval}</exception>
		/// <since>0.5.0.0</since>
		/// <version>1.0.3.2</version>
		/// <date>2004/9/7,2004/10/25</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public void SetUserTumeoutDuration(VideoFrameRate rate, uint nValue,string err, string maxErr)
		{
			// Rates outside the known list map to 0 frames per second and still reach the checks.
			int _nFps = this.videoFrameRateToFps(rate);

			// Same limits as the frame-count overload. The difference is that the error message is
			// built from the caller's names for the field and its maximum.
			if (nValue > 0x00ffffff)
			{
				throw new MaxOverException(string.Format(MessageResourceAccessor.
					GetMessage("OverMax_LessThan_MAX_MSG"), maxErr, err));
			}

			if (!checkUserTumeoutDurationValue(_nFps, nValue))
			{
				throw new InvalidDataException(MessageResourceAccessor.
					GetMessage("InvalidData_AlignedWithTheFrameGrid"));
			}

			this.m_nUserTumeoutDuration = nValue;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Important! The dynamic link framework is not applied to ID
		/// replace specification: User раскрытие interval value is set</summary>
		/// <param name="rate">Value of moving image rate</param>
		/// <param name="nValue">User раскрытие interval value</param>
		/// <exception cref="MaxOverException">The numerical value is excessive value</exception>
		/// <exception cref="InvalidDataException">Invalid data{user раскрытия interval
		/// It is not adjacent to frame grid interval}</exception>
		/// <since>0.5.0.0</since>
		/// <date>2004/9/7</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public void SetUserTumeoutDuration(VideoFrameRate rate, uint nValue)
		{
			SetUserTumeoutDuration(this.videoFrameRateToFps(rate), nValue);
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Effectiveness time-out PTS is acquired only when flow control
		/// model is 0 in the case of. Exceptional!By other cases</summary>
		/// <returns>Value of effectiveness time-out PTS</returns>
		/// <exception cref="InvalidDataException">The value of flow control model
		/// is not 0!</exception>
		/// <since>0.5.0.0</since>
		/// <date>2004/9/7</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public ulong GetSelectionTimeoutPts()
		{
			// The timeout PTS values are only readable under stream model 0. Any other model
			// throws instead of returning a value.
			if (this.m_bStreamModel == 0)
			{
				return this.m_bTimeoutPts.SelectionTimeoutPts;
			}

			throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_InCaseOfStreamModel0"));
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Effectiveness time-out PTS is set only when flow control
		/// model is 0 in the case of.</summary>
		/// <param name="lValue">Value of effectiveness time-out PTS</param>
		/// <exception cref="InvalidDataException">The value of flow control model
		/// is not 0!</exception>
		/// <param name="nFps">The number of dispaly frame (It comes off in the future)</param>
		/// <exception cref="MaxOverException">The numerical value is excessive value.
		/// It is applied by the upper limit 0x1ffffffff</exception>
		/// <since>0.5.0.0</since>
		/// <date>2004/9/7</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public void SetSelectionTimeoutPts(int nFps, ulong lValue)
		{
			// Setting is allowed only under stream model 0. Other models throw before the range
			// check.
			if (this.m_bStreamModel == 0)
			{
				// The same 33-bit ceiling as SetPts applies, 8589934591.
				if (lValue > 0x1ffffffffUL)
				{
					throw new MaxOverException(string.Format(MessageResourceAccessor.GetMessage("OverMax_LessThan33bits"), lValue));
				}
				this.m_bTimeoutPts.SelectionTimeoutPts = lValue;
				return;
			}

			throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidDataInCaseOfStreamModel_CanNotBeSet00"));
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Important! The dynamic link framework is not applied to ID
		/// replace specification: Exclusive time-out PTS is set only when
		/// flow control model is 0 in the case of</summary>
		/// <param name="rate">Value of moving image rate</param>
		/// <param name="lValue">Value of effectiveness time-out PTS</param>
		/// <exception cref="InvalidDataException">The value of flow control model
		/// is not 0!</exception>
		/// <exception cref="MaxOverException">The numerical value is excessive value.
		///  It is applied by the upper limit 0x1ffffffff</exception>
		/// <since>0.5.0.0</since>
		/// <date>2004/9/7</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public void SetSelectionTimeoutPts(VideoFrameRate rate, ulong lValue)
		{
			SetSelectionTimeoutPts(this.videoFrameRateToFps(rate), lValue);
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Composition timeout PTS is set only when flow control
		/// model is 0 in the case of.</summary>
		/// <param name="nFps">The number of dispaly frame (It comes off in the future)</param>
		/// <param name="lValue">Value of Composition timeout PTS</param>
		/// <exception cref="InvalidDataException">The value of flow control model
		/// is not 0!</exception>
		/// <exception cref="MaxOverException">The numerical value is excessive value.
		///  It is applied by the upper limit 0x1ffffffff</exception>
		/// <since>0.5.0.0</since>
		/// <date>2004/9/7</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public void SetCompositionTimeoutPts(int nFps, ulong lValue)
		{
			// This has the same model gate and the same 33-bit ceiling as the selection timeout.
			if (this.m_bStreamModel == 0)
			{
				if (lValue > 0x1ffffffffUL)
				{
					throw new MaxOverException(string.Format(MessageResourceAccessor.GetMessage("OverMax_LessThan33bits"), lValue));
				}
				this.m_bTimeoutPts.CompositionTimeoutPts = lValue;
				return;
			}
			throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidDataInCaseOfStreamModel_CanNotBeSet00"));
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Important! The dynamic link framework is not applied to ID
		/// replace specification: Exclusive time-out PTS is set only when
		/// flow control model is 0 in the case of</summary>
		/// <param name="rate">Value of moving image rate</param>
		/// <param name="lValue">Value of Composition timeout PTS</param>
		/// <exception cref="InvalidDataException">The value of flow control model
		/// is not 0!</exception>
		/// <exception cref="MaxOverException">The numerical value is excessive value.
		///  It is applied by the upper limit 0x1ffffffff</exception>
		/// <since>0.5.0.0</since>
		/// <date>2004/9/7</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public void SetCompositionTimeoutPts(VideoFrameRate rate, ulong lValue)
		{
			SetCompositionTimeoutPts(this.videoFrameRateToFps(rate), lValue);
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Acquisition of Composition timeout PTS is acquired only when
		/// flow control model is 0 in the case of. Exceptional!By other cases</summary>
		/// <returns>Value of Composition timeout PTS</returns>
		/// <exception cref="InvalidDataException">The value of flow control model
		/// is not 0!</exception>
		/// <since>0.5.0.0</since>
		/// <date>2004/9/7</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		public ulong GetCompositionTimeoutPts()
		{
			// The model gate matches the setter. The DB properties read the same field without the
			// gate.
			if (this.m_bStreamModel == 0)
			{
				return this.m_bTimeoutPts.CompositionTimeoutPts;
			}
			throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_InCaseOfStreamModel0"));
		}

		/// <summary>
		/// Returns the count without forcing a load. Before the pages are fetched, it reports the
		/// count stored through SetPageCount, which is zero unless set.
		/// </summary>
		public int GetPageCount()
		{
			if (m_bPages == null)
			{
				return m_numberOfPages;
			}

			return m_bPages.Count;
		}

		/// <summary>
		/// Only meaningful while the pages are not loaded. Once the list exists, GetPageCount
		/// ignores this value.
		/// </summary>
		public void SetPageCount(int count)
		{
			m_numberOfPages = count;
		}

		/// <summary>
		/// AssetIDを判定して、一致するものを削除する
		/// </summary>
		public bool RemovePageByAssetID(long lID)
		{
			// This goes through Pages, so it may load the pages before searching them.
			return QuareTor.Objects.Asset.GraphAsset.SortByAsset.RemoveItemByAssetID(lID, this.Pages);
		}

		/// <summary>
		/// ページを作成して、ページリストに登録する (ファイルから読み込む時に必要)
		/// </summary>
		public bool CreatePage(
			long lID, string strName
			)
		{

			// No capacity check is made here, unlike in AddPage. This path can exceed the page
			// limit.
			IGPage page = new IGPage(lID, strName);

			// Move the page to the list.
			this.Pages.Add(page);

			return true;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Add the page to the end</summary>
		/// <param name="page">The refrerence to the page to be added</param>
		/// <returns>Return value</returns>
		////////////////////////////////////////////////////////////
		public bool AddPage(IGPage page)
		{
			if (page == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}
			// The capacity rule lives in IGCheck and is checked before anything is added, so a
			// rejected call leaves the list unchanged.
			if (!IGCheck.CanAddPagesToDisplaySet(this, 1))
			{
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage("OutOfRange_PageIsMaximumNumber"));
			}

			this.Pages.Add(page);
			return true;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>End is added to the page array</summary>
		/// <param name="pages">Array of the page to be added</param>
		/// <returns>Return value</returns>
		////////////////////////////////////////////////////////////
		public bool AddPages(IGPage[] pages)
		{
			if (pages == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}
			// The whole array is checked against the capacity as one batch, so the pages are added
			// either all or none.
			if (!IGCheck.CanAddPagesToDisplaySet(this, pages.Length))
			{
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage("OutOfRange_PageIsMaximumNumber"));
			}

			this.Pages.AddRange(pages);
			return true;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>End is added to the page array</summary>
		/// <param name="arypages">Array of the page to be added</param>
		/// <returns>Return value</returns>
		////////////////////////////////////////////////////////////
		public bool AddPages(ArrayList arypages)
		{
			if (arypages == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}
			if (!IGCheck.CanAddPagesToDisplaySet(this, arypages.Count))
			{
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage("OutOfRange_PageIsMaximumNumber"));
			}
			// Items are added one by one with no type check. Non-page items in the list end up in
			// the page list.
			for (int i = 0; i < arypages.Count; i++)
			{
				this.Pages.Add(arypages[i]);
			}
			return true;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Specified position is inserted and page is added</summary>
		/// <param name="nPos">The position to be inserted</param>
		/// <param name="page">The refrerence to the page to be added</param>
		/// <returns>Return value</returns>
		////////////////////////////////////////////////////////////
		public bool InsertPage(int nPos, IGPage page)
		{
			if (page == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}
			// nPos equal to the page count is allowed and appends at the end. The bound comes from
			// GetPageCount, so before loading it is the stored count, and the insert below then
			// loads the pages.
			if (nPos < 0 || nPos > this.GetPageCount())
			{
				throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), this.GetPageCount(), nPos));
			}
			if (!IGCheck.CanAddPagesToDisplaySet(this, 1))
			{
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage("OutOfRange_PageIsMaximumNumber"));
			}

			this.Pages.Insert(nPos, page);
			return true;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Specified position is inserted and array of the street is added</summary>
		/// <param name="nPos">The position to be inserted</param>
		/// <param name="pages">Array of the addition street</param>
		/// <returns>Return value</returns>
		////////////////////////////////////////////////////////////
		public bool InsertPages(int nPos, IGPage[] pages)
		{
			if (pages == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}
			if (nPos < 0 || nPos > this.GetPageCount())
			{
				throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), this.GetPageCount(), nPos));
			}
			if (!IGCheck.CanAddPagesToDisplaySet(this, pages.Length))
			{
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage("OutOfRange_PageIsMaximumNumber"));
			}

			this.Pages.InsertRange(nPos, pages);
			return true;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Specified position is inserted and array of the street is added</summary>
		/// <param name="nPos">The position to be inserted</param>
		/// <param name="arypages">Array of the addition street</param>
		/// <returns>Return value</returns>
		////////////////////////////////////////////////////////////
		public bool InsertPages(int nPos, ArrayList arypages)
		{
			if (arypages == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("OutOfRange_MustNotBeNullData"));
			}
			if (nPos < 0 || nPos > this.GetPageCount())
			{
				throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), this.GetPageCount(), nPos));
			}
			if (!IGCheck.CanAddPagesToDisplaySet(this, arypages.Count))
			{
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage("OutOfRange_PageIsMaximumNumber"));
			}
			// Inserting at nPos + i keeps the added pages in their original order. For example,
			// inserting [a, b] at 2 puts a at 2 and b at 3.
			for (int i = 0; i < arypages.Count; i++)
			{
				// Items of the ArrayList are not type checked, so anything in it is inserted as a
				// page.
				this.Pages.Insert(nPos + i, arypages[i]);
			}
			return true;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>The page in the specified position is deleted from the page array</summary>
		/// <param name="nPos">Position to be deleted, starting from zero the top of the array</param>
		////////////////////////////////////////////////////////////
		public bool RemovePage(int nPos)
		{
			// On an empty list the upper bound is -1, so every position is rejected.
			if (nPos < 0 || nPos > this.GetPageCount() - 1)
			{
				throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), GetPageCount() - 1, nPos));
			}

			// ページ削除
			this.Pages.RemoveAt(nPos);

			return true;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Pages from the specified position are deleted from the page array only of specified number</summary>
		/// <param name="nPos">Topmost position of page to be deleted, starting from zero the top of the array</param>
		/// <param name="nCount">the number of pages to be deleted</param>
		/// <returns>Return value</returns>
		////////////////////////////////////////////////////////////
		public bool RemovePages(int nPos, int nCount)
		{
			// nCount of zero passes when nPos is a valid index and removes nothing. An empty list
			// always fails, because nPos must be at most count minus 1, which is -1.
			if (nPos < 0 || nPos > this.GetPageCount() - 1 || nPos + nCount > this.GetPageCount())
			{
				throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), GetPageCount() - 1, nPos));
			}

			// ページ削除
			this.Pages.RemoveRange(nPos, nCount);

			return true;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>All pages are deleted from the page list.</summary>
		/// <returns>Return value</returns>
		////////////////////////////////////////////////////////////
		public bool ClearPages()
		{
			// This replaces the list instead of clearing it. Anyone still holding the old list
			// keeps its contents, and because the new list is non-null, no fetch event fires
			// afterwards.
			this.m_bPages = new ArrayList();

			return true;
		}

		/// <summary>
		/// パレットを作成して、パレットリストに登録する (ファイルから読み込む時に必要)
		/// </summary>
		public virtual bool CreatePalette(
			long lID, string strName
			)
		{

			// No capacity check is made here, unlike in AddPalette.
			IGPGPalette pal = new IGPGPalette(lID, strName);

			// Move the palette to the list.
			this.m_bPalettes.Add(pal);

			return true;
		}

		/// <summary>
		/// AssetIDを判定して、一致するものを削除する
		/// </summary>
		public bool RemovePaletteByAssetID(long lID)
		{
			// The palette list is created with the object and the setter rejects null, so no
			// loading step is needed here.
			return QuareTor.Objects.Asset.GraphAsset.SortByAsset.RemoveItemByAssetID(lID, m_bPalettes);
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Add the palette to the end</summary>
		/// <param name="pal">The refrerence to the palette to be added</param>
		/// <returns>Return value</returns>
		////////////////////////////////////////////////////////////
		public bool AddPalette(IGPGPalette pal)
		{
			if (pal == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}
			// The palette capacity is checked before adding, so a failure leaves the list
			// unchanged.
			if (!IGCheck.CanAddPalettesToDisplaySet(this, 1))
			{
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage("OutOfRange_PaletteIsMaximumNumber"));
			}

			this.m_bPalettes.Add(pal);
			return true;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>End is added to the palette array</summary>
		/// <param name="pals">Array of the palette to be added</param>
		/// <returns>Return value</returns>
		////////////////////////////////////////////////////////////
		public bool AddPalettes(IGPGPalette[] pals)
		{
			if (pals == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}
			if (!IGCheck.CanAddPalettesToDisplaySet(this, pals.Length))
			{
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage("OutOfRange_PaletteIsMaximumNumber"));
			}

			this.m_bPalettes.AddRange(pals);
			return true;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>End is added to the palette array</summary>
		/// <param name="arypals">Array of the palette to be added</param>
		/// <returns>Return value</returns>
		////////////////////////////////////////////////////////////
		public bool AddPalettes(ArrayList arypals)
		{
			if (arypals == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}
			if (!IGCheck.CanAddPalettesToDisplaySet(this, arypals.Count))
			{
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage("OutOfRange_PaletteIsMaximumNumber"));
			}
			for (int i = 0; i < arypals.Count; i++)
			{
				this.m_bPalettes.Add(arypals[i]);
			}
			return true;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Specified position is inserted and palette is added</summary>
		/// <param name="nPos">The position to be inserted</param>
		/// <param name="pal">The refrerence to the palette to be added</param>
		/// <returns>Return value</returns>
		////////////////////////////////////////////////////////////
		public bool InsertPalette(int nPos, IGPGPalette pal)
		{
			if (pal == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}
			// nPos equal to the palette count appends at the end.
			if (nPos < 0 || nPos > m_bPalettes.Count)
			{
				throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bPalettes.Count, nPos));
			}
			if (!IGCheck.CanAddPalettesToDisplaySet(this, 1))
			{
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage("OutOfRange_PaletteIsMaximumNumber"));
			}

			this.m_bPalettes.Insert(nPos, pal);
			return true;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Specified position is inserted and array of the palette is added</summary>
		/// <param name="nPos">The position to be inserted</param>
		/// <param name="pals">Array of the addition palette</param>
		/// <returns>Return value</returns>
		////////////////////////////////////////////////////////////
		public bool InsertPalettes(int nPos, IGPGPalette[] pals)
		{
			if (pals == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}
			if (nPos < 0 || nPos > m_bPalettes.Count)
			{
				throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bPalettes.Count, nPos));
			}
			if (!IGCheck.CanAddPalettesToDisplaySet(this, pals.Length))
			{
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage("OutOfRange_PaletteIsMaximumNumber"));
			}

			this.m_bPalettes.InsertRange(nPos, pals);
			return true;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Specified position is inserted and array of the palette is added</summary>
		/// <param name="nPos">The position to be inserted</param>
		/// <param name="arypals">Array of the addition palette</param>
		/// <returns>Return value</returns>
		////////////////////////////////////////////////////////////
		public bool InsertPalettes(int nPos, ArrayList arypals)
		{
			if (arypals == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("InvalidData_MustNotBeNullData"));
			}
			if (nPos < 0 || nPos > m_bPalettes.Count)
			{
				throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bPalettes.Count, nPos));
			}
			if (!IGCheck.CanAddPalettesToDisplaySet(this, arypals.Count))
			{
				throw new OutOfRangeException(MessageResourceAccessor.GetMessage("OutOfRange_PaletteIsMaximumNumber"));
			}
			// Inserting at nPos + i keeps the inserted palettes in their given order.
			for (int i = 0; i < arypals.Count; i++)
			{
				this.m_bPalettes.Insert(nPos + i, arypals[i]);
			}
			return true;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>An object palette array in the specified position is deleted</summary>
		/// <param name="nPos">Position to be deleted, starting from zero the top of the array</param>
		////////////////////////////////////////////////////////////
		public bool RemovePalette(int nPos)
		{
			if (nPos < 0 || nPos > m_bPalettes.Count - 1)
			{
				throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bPalettes.Count - 1, nPos));
			}
			this.m_bPalettes.RemoveAt(nPos);
			return true;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Only a palette of a specified number are deleted from the palette array from specified position </summary>
		/// <param name="nPos">Topmost position of palette to be deleted, starting from zero the top of the array</param>
		/// <param name="nCount">the number of palettes to be deleted</param>
		/// <returns>Return value</returns>
		////////////////////////////////////////////////////////////
		public bool RemovePalettes(int nPos, int nCount)
		{
			// nCount of zero is accepted for a valid nPos. An empty list rejects every position.
			if (nPos < 0 || nPos > m_bPalettes.Count - 1 || nPos + nCount > m_bPalettes.Count)
			{
				throw new OutOfRangeException(string.Format(MessageResourceAccessor.GetMessage("OutOfRange_0_MAX_ERRVALUE"), m_bPalettes.Count - 1, nPos));
			}
			this.m_bPalettes.RemoveRange(nPos, nCount);
			return true;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>All palettes in the list are deleted</summary>
		/// <returns>Return value</returns>
		////////////////////////////////////////////////////////////
		public bool ClearPalettes()
		{
			// Unlike ClearPages, this empties the existing list in place, so references held
			// elsewhere see it emptied.
			this.m_bPalettes.Clear();
			return true;
		}

		///////////////////////////////////////////////////////////////
		/// <summary>Serialization wants to avoid</summary>
		////////////////////////////////////////////////////////////
		[NonSerialized]
		private ArrayList m_bPages = null;
		/// <summary>
		/// This is not serialized. After deserialization the stored count is zero, and the count
		/// comes from the restored list.
		/// </summary>
		[NonSerialized]
		private int m_numberOfPages = 0;

		///////////////////////////////////////////////////////////////
		/// <summary>Serialization wants to avoid</summary>
		////////////////////////////////////////////////////////////
		private _SerializationHooker	m_serializationHooker;
		/// <summary>
		/// The hooker writes its outer set and the outer set's page list by hand through
		/// ISerializable. The formatter then rebuilds both and puts the pages back on the outer
		/// set.
		/// </summary>
		[Serializable]
		private class _SerializationHooker : ISerializable
		{
			/// <summary>
			/// This is written explicitly in GetObjectData. Under ISerializable the attribute does
			/// not keep it out of the stream.
			/// </summary>
			[NonSerialized]
			private IGDisplaySet	m_outer;


			internal _SerializationHooker(IGDisplaySet outer)
			{
				m_outer = outer;
			}

			/// <summary>
			/// The formatter calls this when deserializing. The page list is restored only when the
			/// outer set came back, because a null outer has nowhere to receive it.
			/// </summary>
			protected _SerializationHooker(SerializationInfo info, StreamingContext context)
			{
				m_outer		= info.GetValue( "m_outer", typeof(IGDisplaySet) ) as IGDisplaySet;
				if (m_outer != null)
				{
					m_outer.m_bPages	= info.GetValue( "m_outer.m_bPages", typeof(ArrayList) ) as ArrayList;
				}
			}

			/// <summary>
			/// Pages are fetched through the event before writing, so a set whose pages were never
			/// loaded is still serialized with its pages. Without this, m_bPages could be null here
			/// and the pages would be lost.
			/// </summary>
			public void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				// Event call back only
				m_outer.FetchPages();

				info.AddValue( "m_outer",		m_outer,					typeof(IGDisplaySet) );
				info.AddValue( "m_outer.m_bPages",	m_outer.m_bPages,	typeof(ArrayList) );
			}

		}


		///////////////////////////////////////////////////////////////
		/// <summary>Flow control model of Display Set controls whether you set
		/// or acquire</summary>
		////////////////////////////////////////////////////////////
		private StreamModelType					m_bStreamModel		= StreamModelType.Multiplexed;

		///////////////////////////////////////////////////////////////
		/// <summary>User interface model of Display Set mainly whether you set
		/// or acquire to control</summary>
		/// <since>0.5.0.0</since>
		/// <version>1.0.3.0</version>
		/// <date>2004/8/10,2004/9/17</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		private UserInterfaceModelType			m_bUserInterfaceModel = UserInterfaceModelType.AlwaysOn;

		/// <summary>
		/// TimeoutPts is a struct held in a field, so the properties above change this copy in
		/// place rather than a temporary one.
		/// </summary>
		private IGDisplaySet.TimeoutPts m_bTimeoutPts = new IGDisplaySet.TimeoutPts();


		///////////////////////////////////////////////////////////////
		/// <summary>Userinterfacemodel value is Always for the flow control model
		/// of the case of the value cautious value 3000ms adding time for composition timeout
		/// You must preserve the value</summary>
		/// <since>0.5.0.0</since>
		/// <date>2004/9/1</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		private uint m_nUserTumeoutDuration = 0;

		///////////////////////////////////////////////////////////////
		/// <summary>Time stamp value of Display Set composition designated depending
		/// on its conditions from the designer opening and the ending time are managed
		/// by the value. Do not operate in the user preservation it type conversion is NOT
		/// compatible Since it is the value</summary>
		/// <since>0.5.0.0</since>
		/// <date>2004/8/15,2004/8/18</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		private ulong m_lPts = 0;

		///////////////////////////////////////////////////////////////
		/// <summary>Display Set palette list: PDS</summary>
		/// <since>0.5.0.0</since>
		/// <date>2004/9/1</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		private ArrayList m_bPalettes = new ArrayList();

		///////////////////////////////////////////////////////////////
		/// <summary>Composition timeout value of PTS You can design, and is used
		/// загрузчик</summary>
		/// <since>0.5.0.0</since>
		/// <date>2004/9/17</date>
		/// <lock>yyyy/mm/dd</lock>
		////////////////////////////////////////////////////////////
		private ulong m_CompositionTimeoutPts_Adjusted = 0;

		///////////////////////////////////////////////////////////////
		/// <summary>Time stamp value of Display Set composition designated depending
		/// on its conditions from the designer opening and the ending time are managed
		/// by the value. Do not operate in the user preservation it type conversion is NOT
		/// compatible Since it is the value</summary>
		////////////////////////////////////////////////////////////
		[Serializable]
		private struct TimeoutPts
		{
			public ulong			CompositionTimeoutPts;	// Effective PTS of the object
			public ulong			SelectionTimeoutPts;
		}
	}
}
