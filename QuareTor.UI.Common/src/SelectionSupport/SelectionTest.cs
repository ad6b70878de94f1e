/*
 * Drives a UISelectionBase through current-item changes, single and bulk adds, removes, clears and
 * an update batch. A handler keeps the last SelectionChanged arguments in lastEventArgs, and Run
 * resets that field to null between steps.
 */
namespace QuareTor.UI.Common.SelectionSupport
{
	public class SelectionTest : IUISelectionContainer
	{
		public SelectionTest()
		{
			m_selection = new UISelectionBase(this);
		}
		
		public void Run()
		{
			m_selection.SelectionChanged += new UISelectionEventHandler(m_selection_SelectionChanged);
			lastEventArgs = null;

			m_selection.CurrentItem = myItems[0];
			lastEventArgs = null;
				
			m_selection.CurrentItem = null;
			m_selection.Items.Add(myItems[0]);
			m_selection.Items.Remove(myItems[0]);
			m_selection.Items.AddRange(myItems);
			for(int i=0; i<m_selection.Items.Count; i++)
				;
				
			m_selection.Items.Clear();
				
			lastEventArgs = null;
			// While updating, the three adds below raise no event; EndUpdate then raises a single
			// one with reason Changed.
			m_selection.BeginUpdate();
			m_selection.Items.Add(myItems[0]);
			m_selection.Items.Add(myItems[1]);
			m_selection.Items.Add(myItems[3]);
			m_selection.EndUpdate();

			m_selection.Items.Insert(2, myItems[2]);
			for(int i=0; i<m_selection.Items.Count; i++)
				;
		}
		
		static void Main()
		{
			SelectionTest ste = new SelectionTest();
			ste.Run();
		}
		
		UISelectionBase m_selection;
		static object[] myItems = new object[] { "aaa", "bbb", "ccc", "ddd", "eee", "fff" };

		public IUISelection Selection
		{
			get { return m_selection; }
		}
		
		UISelectionEventArgs lastEventArgs = null;
		private void m_selection_SelectionChanged(object sender, UISelectionEventArgs e)
		{
			lastEventArgs = e;
		}
	}

}
