using System.Windows.Forms;

namespace QuareTor.UI.Common
{
	/// <summary>
	/// UI界面上的开发上下文，UI部分将通过ACU获得所需的功能
	/// </summary>
	public sealed class ACU
	{
        /// <summary>
        /// 无操作实现
        /// </summary>
        internal class NullACUImpl : IACUImpl 
        {
            public IAppCenter AppCenter { get { return null; } }
            public Form MainForm { get { return null; } }
            public void Run(Form form) { }
        }

        /// <summary>
        /// 具体实现
        /// </summary>
        private static IACUImpl _acuImpl;

        /// <summary>
        /// Divisor from a 90 kHz presentation time to the 45 kHz time a play item stores (EventMng).
        /// </summary>
        public const int Time_45K_To_90K = 2;

        /// <summary>
        /// 应用程序的核心操作接口
        /// </summary>
        /// <remarks>
        /// <para>对非托管项目, 从原项目迁移过来的代码, 或不用AppCenter的代码，可以用它来掉未改写的API</para>
        /// <para>它的存在是权宜之计，应该在项目设计了AppCenter后立即改写代码尽可能减少</para>
        /// </remarks>
        public static IAppCenter AppCenter
        {
            get { return _acuImpl.AppCenter; }
        }

        /// <summary>
        /// 当前程序的主窗口（在用VSA时显示对话框，MessageBox等时可将它定义成owner，以固定住对话框的显示）
        /// </summary>
        public static Form MainForm
        {
            get
            {
                return _acuImpl.MainForm;
            }
        }


        private ACU() {}
        /// <summary>
        /// Starts with the no-op implementation so AppCenter and MainForm return null instead of
        /// throwing before SetACUImpl is called.
        /// </summary>
        static ACU()
        {
            _acuImpl = new NullACUImpl();
        }

        /// <summary>
        /// 设置ACU的实现
        /// </summary>
        /// <param name="acuImpl">ACU的实现</param>
        public static void SetACUImpl(IACUImpl acuImpl)
        {            
            // Passing null here makes AppCenter and MainForm throw NullReferenceException; no
            // check is made.
            _acuImpl = acuImpl;
        }
	}
}
