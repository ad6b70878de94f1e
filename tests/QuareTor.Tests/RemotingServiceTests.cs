using System;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Security.Cryptography;
using System.Threading;
using QuareTor.External.DWControl;
using QuareTor.External.DWRemoting;
using QuareTor.External.DWRemoting.Client;
using QuareTor.External.MuxControl;
using QuareTor.External.MuxRemoting;
using QuareTor.External.MuxRemoting.Client;
using QuareTor.Library.ASBD_API;
using QuareTor.Objects;
using Xunit;

namespace QuareTor.Tests
{
    // The mux and disc-writing services as their controllers call them through the remoting
    // clients, each published in this process on its TCP port on localhost.
    public class RemotingServiceTests
    {
        // Publishes service as its server program does, runs test, and frees the port.
        private static void Serving(MarshalByRefObject service, int port, string path, Type type, Action test)
        {
            IChannel channel = QuareTor.Common.RemotingServer.Publish(service, port, path, type);
            try
            {
                test();
            }
            finally
            {
                RemotingServices.Disconnect(service);
                ChannelServices.UnregisterChannel(channel);
            }
        }

        // Asks for the request's state, as the monitor dialogs do, until it has ended.
        private static T Ended<T>(Func<T> info, Func<T, bool> ended)
        {
            T last = info();
            for (int i = 0; i < 500 && !ended(last); i++)
            {
                Thread.Sleep(20);
                last = info();
            }
            return last;
        }

        [Fact]
        public void TheMuxServiceRunsTheRequestThroughTheMuxEngineAndTheControllerCollectsItsResult()
        {
            string dir = TestProject.NewDir();
            var asbd = DiscWritingControllerTests.MuxedProject(dir);
            string request = Path.Combine(dir, "ProjectDefinition.xml");
            File.WriteAllText(request, "<ProjectDefinition />");
            Serving(new MuxRemotingService(), MuxRemotingConsts.MuxServiceDefaultPort, MuxRemotingConsts.MuxServiceDefaultPath, typeof(IMuxRemotingService), () =>
            {
                // as MuxController.RequestToMUXServer sends it and the monitor dialog follows it
                var client = new MuxRemotingClient();
                client.ConnectToService("localhost");
                Guid id = client.Enqueue(new MuxEnqueueStruct(request, 0));
                Guid next = client.Enqueue(new MuxEnqueueStruct(request, 0));
                MuxRequestInfo info = Ended(() => client.GetRequestInfo(next), i => (i.Status & MuxRequestStatus.EndFlag) != 0);
                MuxRequestInfo first = client.GetRequestInfo(id);

                // both served, one after the other in their order, each with the status the engine
                // ended its run with (the stand-in ends every run in error)
                Assert.All(new[] { first, info }, i => Assert.Equal(MuxRequestStatus.Processed, i.Status));
                Assert.True(first.EndProcessTime <= info.StartProcessTime);
                Assert.All(new[] { first, info }, i => Assert.Equal(MuxCommon.MuxStatusCode.Process_Stop_MPToolProcessingError, i.LastMuxStatusCode));

                // the controller collects it: the request is confirmed and its ID cleared
                var mux = (MUXInfo)asbd.ProjectManger.GetMuxInfo();
                mux.MuxServer = "localhost";
                mux.MuxRequestID = id;
                Assert.True(asbd.ProjectManger.SetMuxInfo(mux).IsResultSuccess);
                Assert.True(new MuxController(null, asbd.EventManger, asbd.ProjectManger).ConfirmAndCollectResultOfMuxRequest());
                Assert.Equal(Guid.Empty, ((MUXInfo)asbd.ProjectManger.GetMuxInfo()).MuxRequestID);
                Assert.Equal(MuxRequestStatus.Processed | MuxRequestStatus.ConfirmedFlag, client.GetRequestInfo(id).Status);
                Assert.Null(client.GetRequestInfo(Guid.NewGuid()));
            });
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
        }

        [Fact]
        public void TheDiscWritingServiceCopiesAndVerifiesTheImageAndWritesTheHashAndCopyProtectionTable()
        {
            string dir = TestProject.NewDir();
            var asbd = DiscWritingControllerTests.MuxedProject(dir);
            // the image folder as the mux leaves it: the image, one layer's PIC info (layer 0, value,
            // FAU, LAU), the UCD
            var image = new byte[2048 * 40];
            new Random(3).NextBytes(image);
            string images = Path.Combine(dir, "image");
            File.WriteAllBytes(Path.Combine(images, "FSImage0.img"), image);
            File.WriteAllBytes(Path.Combine(images, "Pic_info_mux.dat"), new byte[] { 1, 0, 0, 0, 0, 0, 5, 0, 0x10, 0, 0, 0, 0x12, 0x34, 0x56 });
            File.WriteAllBytes(Path.Combine(images, "ucd0.dat"), new byte[2048]);

            string cmf = Path.Combine(dir, "cmf");
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_WriteDLFile(cmf, null));
            Assert.True(File.Exists(Path.Combine(cmf, "DWDefinition.xml")));

            Serving(new DWRemotingService(), DWRemotingConsts.DWServiceDefaultPort, DWRemotingConsts.DWServiceDefaultPath, typeof(IDWRemotingService), () =>
            {
                // as DLController.Execute sends it and the monitor dialog follows it
                var client = new DWRemotingClient();
                client.ConnectToService("localhost");
                Guid id = client.Enqueue(Path.Combine(cmf + @"\", "DLDefinition.xml"));
                DWRequestInfo info = Ended(() => client.GetRequestInfo(id), i => (i.Status & DWRequestStatus.EndFlag) != 0);
                Assert.Equal(DWRequestStatus.Processed, info.Status);
                Assert.Equal((int)StatusCode.DWNLDR_SN_S_DONE, info.LastDWStatusCode);
                Assert.True(info.IsDonePIC && info.IsDoneDownload && info.IsDoneVerify);

                Assert.Equal(image, File.ReadAllBytes(Path.Combine(cmf, "Dst0", "FSImage0.img")));
                using (var sha = SHA1.Create())
                {
                    Assert.Equal(string.Concat(sha.ComputeHash(image).Select(b => b.ToString("X2"))), File.ReadAllText(Path.Combine(cmf, "DAL0.SHA")));
                }
                byte[] cptbl = File.ReadAllBytes(Path.Combine(cmf, "CPTBL0.DAT"));
                Assert.Equal(0, cptbl[5]);   // layer 0
                Assert.Equal(new byte[] { 0, 0x10, 0, 0, 0, 0, 0, 5 }, cptbl.Skip(64).Take(8).ToArray());
                Assert.False(File.Exists(Path.Combine(cmf, "CPTBL1.DAT")));

                // the DL controller collects it
                var access = new DLDBAccess(asbd.ProjectManger);
                DownloaderInfo dl = access.GetDLInfo();
                dl.DWRequestID = id;
                access.SetDLInfo(dl);
                Assert.True(new DLController(asbd.ProjectManger).ConfirmAndCollectReesultOfDWRequest());
                Assert.True(access.GetDLInfo().DownloaderResult.isDoneVerifyProcess);
            });
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
        }
    }
}
