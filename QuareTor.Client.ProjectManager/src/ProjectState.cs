/*
 * Tracks a project's current ProjectState together with the one before it, and carries that pair
 * to event handlers. ProjectStateInfo is a struct, so its changing methods act only on the copy
 * they are called on. ProjectStateChangedEventArgs keeps its own copy, taken at construction, and
 * exposes it read-only.
 */
using System;

namespace QuareTor.Client.ProjectManager
{
    #region ProjectStateInfo
	/// <summary>
	/// Package管理情報をとりまとめるクラス
	/// </summary>
	public struct ProjectStateInfo
	{
        #region メンバー変数
		private ProjectState m_previousState;
		private ProjectState m_currentState;
        #endregion

        #region コンストラクタ
		public ProjectStateInfo( ProjectState previous, ProjectState current )
		{
			this.m_previousState = previous;
			this.m_currentState  = current;
        }
		#endregion

        #region プロパティ
		public ProjectState PreviousState
		{
			get{ return m_previousState; }
		}

		public ProjectState CurrentState
		{
			get{ return m_currentState; }
		}
		#endregion

		#region ProjectStateの変更
		/// <summary>
		/// ProjectStateプロパティのセット
		/// </summary>
		/// <param name="state"></param>
		public bool ProjectStateChanged( ProjectState state )
		{
			bool ret = false;

			// Setting the same state again does nothing and returns false, so a repeat does not
			// overwrite PreviousState. Example: current A, set B, gives previous A and current B;
			// setting B again leaves them unchanged and returns false.
			if( state != m_currentState )
			{
				m_previousState = m_currentState;
				m_currentState  = state;
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// ProjectStateセット
		/// </summary>
		/// <param name="stateInfo"></param>
		public bool SetProjectStateInfo( ProjectStateInfo stateInfo )
		{
			bool ret = false;

			// Copies both states when either one differs. Unlike ProjectStateChanged, it does not
			// shift the current state into the previous one.
			if( stateInfo.PreviousState != m_previousState
			 || stateInfo.CurrentState  != m_currentState )
			{
				m_previousState = stateInfo.PreviousState;
				m_currentState  = stateInfo.CurrentState;
				ret = true;
			}
			return ret;
		}
		#endregion
	}
	#endregion

    #region ProjectStateChangedEventArgs
    public class ProjectStateChangedEventArgs : EventArgs
    {
		private ProjectStateInfo m_projectStateInfo;
		
        public ProjectStateChangedEventArgs(ProjectStateInfo info)
        {
		    m_projectStateInfo = info;
        }
		
        public ProjectState PreviousState
        {
            get{ return m_projectStateInfo.PreviousState; }
        }

		public ProjectState CurrentState
        {
            get{ return m_projectStateInfo.CurrentState; }
        }        
    }
    #endregion
}
