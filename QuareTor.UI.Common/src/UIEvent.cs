using System;
namespace QuareTor.UI.Common
{
	#region event data
	/// <summary>
	/// Carries both the newly activated and the previously active editor, so handlers can act on
	/// each.
	/// </summary>
	public class ActiveEditorChangedEventArgs : EventArgs 
	{
		#region Constructor
		/// <summary>
		/// The argument order is new, then previous. Swapping them at a call site compiles silently
		/// because both have the same type.
		/// </summary>
		public ActiveEditorChangedEventArgs(IUIEditor newActiveEditor, IUIEditor prevActiveEditor)
		{
			m_newActiveEditor = newActiveEditor;
			m_prevActiveEditor = prevActiveEditor;
		}
		#endregion

		#region Accessor
		/// <summary>
		/// Get the currently Active owner of Active window(view or document) in window manager.
		/// </summary>
		public IUIEditor NewActiveEditor 
		{
			get
			{
				return m_newActiveEditor;
			}
		}

		/// <summary>
		/// Get interface of User's interface which was activated last time of Active window(view or document) in window manager.
		/// </summary>
		public IUIEditor PreviousActiveEditor 
		{
			get
			{
				return m_prevActiveEditor;
			}
		}
		#endregion

		private IUIEditor m_prevActiveEditor;
		private IUIEditor m_newActiveEditor;
	}

	#endregion

	#region event data
	public class ActiveContentChangedEventArgs : EventArgs 
	{
		#region Member Variables
		private IUIContent m_prevActiveContent;
		private IUIContent m_newActiveContent;
		#endregion




		#region Constructor
		/// <summary>
		/// The same order as the editor variant: new content first, then previous.
		/// </summary>
		public ActiveContentChangedEventArgs(IUIContent newActiveContent, IUIContent prevActiveContent)
		{
			m_newActiveContent = newActiveContent;
			m_prevActiveContent = prevActiveContent;
		}
		#endregion

		#region Accessor
		/// <summary>
		/// Get the currently Active owner of Active window(view or document) in window manager.
		/// </summary>
		public IUIContent NewActiveContent 
		{
			get
			{
				return m_newActiveContent;
			}
		}

		/// <summary>
		/// Get interface of User's interface which was activated last time of Active window(view or document) in window manager.
		/// </summary>
		public IUIContent PreviousActiveContent 
		{
			get
			{
				return m_prevActiveContent;
			}
		}
		#endregion
	}
	#endregion

	#region UI selection event data
	public class UISelectionEventArgs : EventArgs
	{
		#region Member Variables
		private UISelectionEventReason    m_reason;
		#endregion

		#region Constructor
		/// <summary>
		/// Without a reason argument, Reason keeps the enum's default value 0.
		/// </summary>
		public UISelectionEventArgs()
		{
		}

		public UISelectionEventArgs(UISelectionEventReason reason)
		{
			m_reason = reason;
		}
		#endregion

		#region Accessor
		public UISelectionEventReason Reason 
		{
			get
			{
				return m_reason;
			}
		}
		#endregion
	}
	#endregion
}
