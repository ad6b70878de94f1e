using System.Drawing;
using System.Drawing.Imaging;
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
            Assert.Equal(QuareTor.Library.ASBD_API.ASBD_Error.Success, asbd.ASBD_NewProject(path, "Disc", "00000001", "00000000000000000000000000000001"));
            return asbd;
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
   
        // An 8-bit indexed PNG (PLTE and tRNS): entry 0 transparent, entry 1 the colour, a bar of
        // it inside a transparent margin.
        public static string WritePalettePng(string path, int width, int height, Color color, int margin = 4)
        {
            using (var bmp = new Bitmap(width, height, PixelFormat.Format8bppIndexed))
            {
                var palette = bmp.Palette;
                palette.Entries[0] = Color.FromArgb(0, 0, 0, 0);
                palette.Entries[1] = color;
                bmp.Palette = palette;
                var bits = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
                var pixels = new byte[bits.Stride * height];
                for (int y = margin; y < height - margin; y++)
                    for (int x = margin; x < width - margin; x++)
                        pixels[y * bits.Stride + x] = 1;
                System.Runtime.InteropServices.Marshal.Copy(pixels, 0, bits.Scan0, pixels.Length);
                bmp.UnlockBits(bits);
                bmp.Save(path, ImageFormat.Png);
            }
            return path;
        }

        // As a user pressing OK (the form's accept button, else its OK result) in the open forms
        // with one of these titles. Called from a timer: forms that open or close meanwhile are
        // seen on the next tick.
        public static void PressOk(params string[] titles)
        {
            try
            {
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                    if (form.Visible && System.Array.IndexOf(titles, form.Text) >= 0)
                        form.BeginInvoke(new System.Action(() =>
                        {
                            if (form.AcceptButton != null)
                                form.AcceptButton.PerformClick();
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
