/*
 * Checks that BdAuthoringAccessXml finds elements by their ID attribute, and lists IDs by element
 * name, on a document saved and loaded again. It also checks that deleting an element removes it
 * from both lookups.
 */
using System.IO;
using QuareTor.Xml;
using Xunit;

namespace QuareTor.Tests
{
    public class XmlAccessTests
    {
        [Fact]
        public void ElementsWithIDsAreFoundAfterSavingAndLoading()
        {
            // A GUID in the temp file name keeps runs and tests from sharing a file.
            string path = Path.Combine(Path.GetTempPath(), "quaretor-xml-" + System.Guid.NewGuid().ToString("N") + ".xml");
            var xml = new BdAuthoringAccessXml();
            // With a null parent, the new Project element becomes the document's root.
            DbNode root = xml.AddElement(xml.CreateElement("Project"), null);
            DbNode list = xml.AddTextElement("PlayList", "Main", root);
            // The ID is plain attribute text. After loading, GetElementByID(7) finds the element
            // through this value.
            list.SetAttributeText("ID", "7");
            // AddValueElement returns the new node, so its ID can be set in the same chained call.
            xml.AddValueElement("Number", 3, list).SetAttributeText("ID", "8");
            Assert.True(xml.SaveXml(path));

            // The file is deleted right after loading. Every lookup below therefore works on the
            // loaded document in memory.
            var loaded = new BdAuthoringAccessXml(path);
            File.Delete(path);
            Assert.Equal("PlayList", loaded.GetElementByID(7).GetElementName());
            Assert.Equal(3, loaded.GetElementByID(8).GetElementValue(typeof(int)));
            Assert.Equal(new long[] { 8 }, loaded.GetIDsByNodeName("Number"));
            // An ID that no element carries gives null, not an exception.
            Assert.Null(loaded.GetElementByID(9));
        }

        [Fact]
        public void DeletingAnElementReleasesTheIDsBelowIt()
        {
            string path = Path.Combine(Path.GetTempPath(), "quaretor-xml-" + System.Guid.NewGuid().ToString("N") + ".xml");
            var xml = new BdAuthoringAccessXml();
            DbNode root = xml.AddElement(xml.CreateElement("Project"), null);
            DbNode list = xml.AddTextElement("PlayList", "Main", root);
            list.SetAttributeText("ID", "7");
            Assert.True(xml.SaveXml(path));
            var loaded = new BdAuthoringAccessXml(path);
            File.Delete(path);
            // After the delete, neither the ID lookup nor the lookup by name may still find the
            // removed PlayList.
            loaded.DeleteElement(loaded.GetElementByID(7));
            Assert.Null(loaded.GetElementByID(7));
            Assert.Empty(loaded.GetIDsByNodeName("PlayList"));
        }
    }
}
