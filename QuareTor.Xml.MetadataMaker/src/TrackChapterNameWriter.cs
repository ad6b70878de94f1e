///////////////////////////////////////////////////////////////////////////
// !!CAUTION!!
// Don't manually edit this file.
// Changes made to this file may have no effect or cause errors.
///////////////////////////////////////////////////////////////////////////
using System.Xml;
using System.Collections;
using System.Text;

namespace QuareTor.Xml.MetadataMaker {
    /// <summary>
    /// Writes a Chapters object as an indented UTF-8 XML file with root "chapters" and one "name"
    /// element per stored name.
    /// </summary>
    public class TrackChapterNameWriter {
        private Chapters m_chapters;

        public TrackChapterNameWriter(Chapters chapters) {
            // Only the reference is kept, so the names written are those present when Write runs.
            m_chapters = (Chapters)chapters;
        }

        public void Write(string path) {
            XmlTextWriter xmlTextWriter = null;

            try {
                xmlTextWriter = new XmlTextWriter(path, Encoding.UTF8);
                xmlTextWriter.Formatting = Formatting.Indented;

                WriteDocument(xmlTextWriter);
            } finally {
                if (xmlTextWriter != null) {
                    xmlTextWriter.Close();
                }
            }
        }

        protected void WriteDocument(XmlWriter writer) {
            writer.WriteStartDocument();

            writer.WriteStartElement("chapters");

            ArrayList nameArrayList = m_chapters.GetName();

            foreach (string val in nameArrayList) {
                // Null and empty entries are left out, so the file holds only names with text,
                // which are also the only ones TrackChapterNameReader would add back.
                if (val != null && val != "") {
                    writer.WriteElementString("name", val);
                }
            }

            writer.WriteEndElement();

            writer.WriteEndDocument();
        }
    }
}
