/*
 * Wraps an ArrayList as an IList and reports each change to an optional owner: adds and inserts go
 * to CollectionAdded, removals to CollectionRemoved, clears to CollectionCleared and indexer sets
 * to CollectionItemChanged. Reads pass straight to the inner list. Each notice is sent after the
 * inner list has changed, so the owner sees the new contents; with no owner the collection acts as
 * a plain list.
 */
using System;
using System.Collections;

namespace QuareTor.UI.Common.SelectionSupport
{
	/// <summary>
	/// Summary description for UISelectionObjectCollection.
	/// </summary>
	public class UISelectionObjectCollection : IList
	{
		public UISelectionObjectCollection()
		{
			m_innerCollection = new ArrayList();
		}

		public UISelectionObjectCollection(IUISelectionObjectCollectionOwner owner) : this()
		{
			m_owner = owner;
		}  

		#region Implementation of ICollection
		public bool IsSynchronized
		{
			get { return m_innerCollection.IsSynchronized; }
		}

		public int Count
		{
			get { return m_innerCollection.Count; }
		}

		public void CopyTo(Array array, int index)
		{
			m_innerCollection.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get { return m_innerCollection.SyncRoot; }
		}
		#endregion

		#region Implementation of IEnumerable
		public IEnumerator GetEnumerator()
		{
			return m_innerCollection.GetEnumerator();
		}
		#endregion

		#region Implementation of IList
		public bool IsReadOnly
		{
			get { return m_innerCollection.IsReadOnly; }
		}

		public object this[int index]
		{
			get { return m_innerCollection[index]; }
			set 
			{ 
				m_innerCollection[index] = value;
				// The item read back at the index is the new value just stored, so the owner
				// receives that value.
				OnItemChanged(m_innerCollection[index]); 
			}
		}

		public void RemoveAt(int index)
		{
			// The item is read before removal so the owner can be told which object left.
			object o = m_innerCollection[index];
			m_innerCollection.RemoveAt(index);
			OnRemoved(o);
		}

		public void Insert(int index, object value)
		{
			m_innerCollection.Insert(index,  value);
			OnAdded(value);
		}

		public void Remove(object value)
		{
			// The notice is sent even when value was not in the list, since ArrayList.Remove then
			// changes nothing.
			m_innerCollection.Remove(value);
			OnRemoved(value); 
		}

		public bool Contains(object value)
		{
			return m_innerCollection.Contains(value);
		}

		public void Clear()
		{
			m_innerCollection.Clear();
			OnCleared();
		}

		public int IndexOf(object value)
		{
			return m_innerCollection.IndexOf(value);
		}

		public int Add(object value)
		{
			int ret = m_innerCollection.Add(value);
			OnAdded(value); 
			return ret;
		}
		#endregion

		#region Implementation of IList
		public bool IsFixedSize
		{
			get { return m_innerCollection.IsFixedSize; }
		}
		#endregion

		/// <summary>
		/// Range operations report once and pass null in place of a single item.
		/// </summary>
		public void AddRange(System.Collections.ICollection c)
		{
			m_innerCollection.AddRange(c);
			OnAdded(null);
		}

		public void RemoveRange(int index, int count)
		{
			m_innerCollection.RemoveRange(index, count);
			OnRemoved(null);
		}

		#region virtual methods for events

		/// <summary>
		/// The owner is null when the parameterless constructor is used, and then every notice is
		/// dropped.
		/// </summary>
		protected void
			OnAdded(object value)
		{
			if(m_owner != null)
				m_owner.CollectionAdded(value);
		}
		protected void
			OnRemoved(object value)
		{
			if(m_owner != null)
				m_owner.CollectionRemoved(value);
		}
		protected void 
			OnCleared()
		{
			if(m_owner != null)
				m_owner.CollectionCleared();
		}
		protected void
			OnItemChanged(object value)
		{
			if(m_owner != null)
				m_owner.CollectionItemChanged(value);
		}
		#endregion

	
		private ArrayList m_innerCollection;
		private IUISelectionObjectCollectionOwner m_owner;
	}
}
