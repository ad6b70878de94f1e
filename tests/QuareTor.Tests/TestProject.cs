using System.Drawing;
using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Engine.Scenario;
using QuareTor.Objects.Project;
using Xunit;

namespace QuareTor.Tests
{
    // What the tests share: a folder of their own, and a new project made as EventMng.NewProject
    // makes it.
    internal static class TestProject
    {
        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "quaretor-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static ProjectMng New(string path)
        {
            var info = new ProjectInfoAsset();
            info.ProjectName = "Disc";
            info.OutputPath = Path.GetDirectoryName(path);
            var pm = new ProjectMng();
            pm.SetProjectStateUpdatableFlag(false);
            Assert.True(pm.NewProject(path, info).IsResultSuccess);
            Assert.True(new ScenarioEditorEngine(pm).InitScenario().IsResultSuccess);
            pm.SetProjectStateUpdatableFlag(true);
            pm.ClearDeltas();
            pm.AcceptChanges();
            return pm;
        }

        // A new project "Disc" in dir, made through ASBD as a script client starts one.
        public static QuareTor.Library.ASBD_API.ASBD NewAsbdProject(string dir, out string path)
        {
            path = Path.Combine(dir, "Disc");
            var asbd = new QuareTor.Library.ASBD_API.ASBD();
            NewProject(asbd, path);
            return asbd;
        }

        // ASBD_NewProject as a host goes on from it: the event manager saves and locks the new
        // project on its broadcast thread, and a save or open of that file before it finishes
        // meets the file still being written or locked.
        public static void NewProject(QuareTor.Library.ASBD_API.ASBD asbd, string path)
        {
            Assert.Equal(QuareTor.Library.ASBD_API.ASBD_Error.Success, asbd.ASBD_NewProject(path, Path.GetFileName(path), "00000001", "00000000000000000000000000000001"));
            WaitForNewProjectSaved(asbd.ProjectManger);
        }

        // The new project's save on the broadcast thread has ended once its state leaves None.
        public static void WaitForNewProjectSaved(ProjectMng pm)
        {
            for (int i = 0; i < 250 && pm.GetProjectState() == ProjectState.None; i++)
                System.Threading.Thread.Sleep(20);
        }

        // A new asset of the kind, under parentId, added to the project.
        public static object AddNewAsset(ProjectMng pm, QuareTor.Common.ObjectType type, QuareTor.Objects.Asset.CodingType coding, long parentId)
        {
            object o = null;
            Assert.True(pm.NewAsset(type, coding, false, null, ref o).IsResultSuccess, "new " + type);
            ((QuareTor.Common.Interface.IAssetObject)o).ParentObjectID = parentId;
            long id = 0;
            var added = pm.AddAsset(o, ref id);
            Assert.True(added.IsResultSuccess, "add " + type + " " + added.Code);
            return o;
        }
   
        // An 8-bit indexed PNG written by hand (IHDR, PLTE, tRNS, IDAT, IEND): entry 0
        // transparent black, entry 1 the colour, a bar of it inside a transparent margin.
        public static string WritePalettePng(string path, int width, int height, Color color, int margin = 4)
        {
            var pixels = new MemoryStream();
            for (int y = 0; y < height; y++)
            {
                pixels.WriteByte(0);   // filter: none
                for (int x = 0; x < width; x++)
                    pixels.WriteByte((byte)(y >= margin && y < height - margin && x >= margin && x < width - margin ? 1 : 0));
            }
            var zlib = new MemoryStream();
            zlib.WriteByte(0x78);
            zlib.WriteByte(0x01);
            using (var deflate = new System.IO.Compression.DeflateStream(zlib, System.IO.Compression.CompressionMode.Compress, true))
                deflate.Write(pixels.ToArray(), 0, (int)pixels.Length);
            uint a = 1, b = 0;
            foreach (byte v in pixels.ToArray()) { a = (a + v) % 65521; b = (b + a) % 65521; }
            zlib.Write(BigEndian(b << 16 | a), 0, 4);
            using (var png = File.Create(path))
            {
                png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                var header = new MemoryStream();
                header.Write(BigEndian((uint)width), 0, 4);
                header.Write(BigEndian((uint)height), 0, 4);
                header.Write(new byte[] { 8, 3, 0, 0, 0 }, 0, 5);
                PngChunk(png, "IHDR", header.ToArray());
                PngChunk(png, "PLTE", new byte[] { 0, 0, 0, color.R, color.G, color.B });
                PngChunk(png, "tRNS", new byte[] { 0, 255 });
                PngChunk(png, "IDAT", zlib.ToArray());
                PngChunk(png, "IEND", new byte[0]);
            }
            return path;
        }

        private static byte[] BigEndian(uint v)
        {
            return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        }

        private static void PngChunk(Stream png, string type, byte[] data)
        {
            byte[] typed = new byte[4 + data.Length];
            System.Text.Encoding.ASCII.GetBytes(type, 0, 4, typed, 0);
            data.CopyTo(typed, 4);
            uint crc = 0xFFFFFFFF;
            foreach (byte v in typed)
            {
                crc ^= v;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            png.Write(BigEndian((uint)data.Length), 0, 4);
            png.Write(typed, 0, typed.Length);
            png.Write(BigEndian(~crc), 0, 4);
        }

        // As a user pressing OK (the form's accept button, else its btn_OK, else its OK result) in
        // the open forms with one of these titles (or names), on the form's own thread, kept in
        // PressedOn by title and name. Called from a timer: forms that open or close meanwhile
        // are seen on the next tick.
        public static readonly System.Collections.Hashtable PressedOn = System.Collections.Hashtable.Synchronized(new System.Collections.Hashtable());

        public static void PressOk(params string[] titles)
        {
            try
            {
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                    if (form.Visible && (System.Array.IndexOf(titles, form.Text) >= 0 || System.Array.IndexOf(titles, form.Name) >= 0))
                        form.BeginInvoke(new System.Action(() =>
                        {
                            PressedOn[form.Text] = PressedOn[form.Name] = System.Threading.Thread.CurrentThread.ManagedThreadId;
                            var ok = form.AcceptButton ?? form.Controls["btn_OK"] as System.Windows.Forms.IButtonControl;
                            if (ok != null)
                                ok.PerformClick();
                            else
                                form.DialogResult = System.Windows.Forms.DialogResult.OK;
                        }));
            }
            catch (System.InvalidOperationException)
            {
            }
        }
    }
}
