using System;
using System.Collections;

namespace QuareTor.UI.Common.SelectionSupport
{
	/// <summary>
	/// Summary description for UISelectionBase.
	/// </summary>
	public class UISelectionBase : IUISelection, IUISelectionObjectCollectionOwner
	{
		/// <summary>
		/// Constructs an UISelectionBase.
		/// </summary>
		public UISelectionBase()
		{
			// The collection reports every change back to this instance, which turns it into a
			// SelectionChanged event.
			m_collection = new UISelectionObjectCollection(this);
		}

		/// <summary>
		/// Constructs an UISelectionBase with an owner object.
		/// </summary>
		/// <param name="owner">An owner object.</param>
		public UISelectionBase(object owner) : this()
		{
			m_owner = owner;
		}


		#region Properties

		/// <summary>
		/// Gets the owner object this instance belongs to.
		/// </summary>
		/// <value>A owner object.</value>
		public object Owner
		{
			get { return m_owner; }
		}

		/// <summary>
		/// Gets the collection of items in a selection.
		/// </summary>
		public UISelectionObjectCollection Items
		{
			get {return m_collection;}
		}

		/// <summary>
		/// Gets or sets current item in the selection.
		/// </summary>
		public object CurrentItem
		{
			// The current item is not required to be in Items; the two are tracked separately.
			get {return  m_currentItem; }
			set { SetCurrentItem(value); }
		}

		/// <summary>
		/// Gets the collection of items in this selection object.
		/// </summary>
		/// <value>An ICollection object that contains this selection items.</value>
		System.Collections.ICollection IUISelection.Items
		{
			get { return m_collection; }
		}

		/// <summary>
		/// Gets the current item in this selection object.
		/// </summary>
		object IUISelection.CurrentItem
		{
			get{return m_currentItem;}
		}

		#endregion //Properties

		#region Events

		/// <summary>
		/// Occurs when the currency is changed on a selection.
		/// </summary>
		private UISelectionEventHandler EH_SelectionChanged;
		public event UISelectionEventHandler SelectionChanged
		{
			// Synchronized locks the instance, so concurrent subscribe and unsubscribe calls do
			// not lose handlers.
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				EH_SelectionChanged = (QuareTor.UI.Common.UISelectionEventHandler)System.Delegate.Combine(EH_SelectionChanged, value);
			}

			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				EH_SelectionChanged = (QuareTor.UI.Common.UISelectionEventHandler)System.Delegate.Remove(EH_SelectionChanged, value);
			}
		}
		#endregion //Events

		#region Interface implementation

		void IUISelectionObjectCollectionOwner.CollectionAdded(object value)
		{
			// The value is not forwarded; listeners get only the reason and must read Items
			// themselves.
			OnSelectionChanged
				(new UISelectionEventArgs(UISelectionEventReason.Added));
		}
		void IUISelectionObjectCollectionOwner.CollectionRemoved(object value)
		{
			OnSelectionChanged
				(new UISelectionEventArgs(UISelectionEventReason.Removed));
		}
		void IUISelectionObjectCollectionOwner.CollectionCleared()
		{
			OnSelectionChanged
				(new UISelectionEventArgs(UISelectionEventReason.Cleared));
		}
		void IUISelectionObjectCollectionOwner.CollectionItemChanged(object value)
		{
			OnSelectionChanged
				(new UISelectionEventArgs(UISelectionEventReason.ItemChanged));
		}

		#endregion


		protected void SetCurrentItem(object value)
		{
			// Compares by reference, so setting an equal but distinct object still raises the
			// event, and setting the same object raises none.
			if(m_currentItem != value){
				m_currentItem = value;
				OnSelectionChanged
					(new UISelectionEventArgs(UISelectionEventReason.CurrentItemChanged));
			}
		}

		/// <summary>
		/// freeze the raising SelectionChanged for update
		/// </summary>
		public void BeginUpdate()
		{
			// Calls do not nest: one EndUpdate resumes events even after several BeginUpdate
			// calls.
			m_updating = true;
		}

		/// <summary>
		/// restart the raising SelectionChanged after update and raise SelectionChanged
		/// </summary>
		public void EndUpdate()
		{ 
			m_updating = false;
			// Changed is raised on every EndUpdate, even when nothing changed during the update.
			OnSelectionChanged
				(new UISelectionEventArgs(UISelectionEventReason.Changed));
		}
		
		protected virtual void OnSelectionChanged(UISelectionEventArgs e)
		{
			// Events are dropped while updating, not queued; EndUpdate's single Changed event
			// stands in for them.
			if(EH_SelectionChanged != null && !m_updating)
				EH_SelectionChanged(this, e);
		}

		protected UISelectionObjectCollection m_collection;
		protected object m_currentItem;
		protected object m_owner;
		protected bool m_updating;
	}
}
