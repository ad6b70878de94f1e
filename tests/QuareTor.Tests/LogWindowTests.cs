using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using QuareTor.Environment;
using QuareTor.Resource;
using QuareTor.UI.Common;
using QuareTor.UI.Log;
using Xunit;

namespace QuareTor.Tests
{
    public class LogWindowTests
    {
        // The desktop program's application centre, as far as LogCtrl asks it: it keeps the
        // panes LogCtrl adds.
        private class Host : RealProxy
        {
            public readonly List<Control> Panes = new List<Control>();
            public Host() : base(typeof(IAppCenter)) { }
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName == "AddContent")
                {
                    Panes.Add((Control)call.Args[0]);
                }
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }

        // As the host starts: the message resources from the program's resource folder, the log
        // window's panes; then a simulator line written by key lands in the third pane with the
        // message's text and the argument it was given.
        [Fact]
        public void AKeyedSimulatorMessageShowsItsTextInTheThirdPane()
        {
            AppEnv.Init();
            MessageResourceAccessor.CreateMessageResource(AppEnv.ResourceFolderPath);
            var host = new Host();
            new LogCtrl().InitializeEditors((IAppCenter)host.GetTransparentProxy());

            LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "CannotCreateAumapFile", "a.mui");

            Assert.Equal(3, host.Panes.Count);
            Assert.Equal("Error : Cannot create aumap file: a.mui\n", host.Panes[2].Controls.OfType<RichTextBox>().Single().Text);
        }

        // With file logging on and a log file that cannot be written, the line still shows in
        // its pane.
        [Fact]
        public void AMessageIsShownWhenTheLogFileCannotBeWritten()
        {
            AppEnv.Init();
            MessageResourceAccessor.CreateMessageResource(AppEnv.ResourceFolderPath);
            var host = new Host();
            var log = new LogCtrl();
            log.InitializeEditors((IAppCenter)host.GetTransparentProxy());
            string dir = TestProject.NewDir();
            string project = Path.Combine(dir, "disc.xml");
            File.WriteAllText(project, "<AuthoringDBFile/>");
            string logFile = Path.Combine(dir, "disc.log");
            Directory.CreateDirectory(logFile);   // a folder holds the log file's name
            Assert.True(log.SetLogSave(project, logFile));
            try
            {
                LogCtrl.OutPutByKey(LogWindowType.Simulate, LogType.Error, "CannotCreateAumapFile", "a.mui");
            }
            finally
            {
                log.SetLogSave(null, null);
            }

            Assert.Equal("Error : Cannot create aumap file: a.mui\n", host.Panes[2].Controls.OfType<RichTextBox>().Single().Text);
            Directory.Delete(dir, true);
        }
    }
}
