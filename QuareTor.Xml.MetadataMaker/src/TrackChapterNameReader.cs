///////////////////////////////////////////////////////////////////////////
// !!CAUTION!!
// Don't manually edit this file.
// Changes made to this file may have no effect or cause errors.
///////////////////////////////////////////////////////////////////////////
using System;
using System.Xml;
using System.Collections;
using System.Security.Cryptography.X509Certificates;

//インスタンスクラスを記述
namespace QuareTor.Xml.MetadataMaker {
    /// <summary>
    /// Holds the list of chapter names read from or written to a "chapters" file.
    /// </summary>
    public class Chapters {
        //他の分類でかかわらないもの
        protected System.Collections.ArrayList m_name;

        public Chapters() {
            //他の分類でかかわらないもの
            m_name = new System.Collections.ArrayList();
        }
        //属性以外
        public System.Collections.ArrayList GetName() { return m_name; }
        /// <summary>
        /// A name longer than 256 characters is refused with false and not added; a null name
        /// throws NullReferenceException at the length check.
        /// </summary>
        public bool SetName(string name) {
            if(name.Length > 256) return false;
            m_name.Add(name);
            return true;
        }
    }
    /// <summary>
    /// Reads a file with root "chapters" into m_chapters, adding the text of each "name" child
    /// through SetName and skipping every other node.
    /// </summary>
    public class TrackChapterNameReader {
        private Chapters m_chapters;

        public TrackChapterNameReader() {
            m_chapters = new Chapters();
        }

        public Chapters Chapters {
            get {
                return m_chapters;
            }

            set {
                m_chapters = (Chapters)value;
            }
        }

        public void Read(string path) {
            XmlTextReader xmlTextReader = null;

            try {
                xmlTextReader = new XmlTextReader(path);
                // As in SceneSearchReader, external resources are not resolved.
                xmlTextReader.XmlResolver = null;
                ReadDocument(xmlTextReader);
            } finally {
                if (xmlTextReader != null) {
                    xmlTextReader.Close();
                }
            }
        }

        protected void ReadDocument(XmlReader reader) {
            // A root other than "chapters" ends in the exception below; an empty <chapters/> adds
            // no names.
            if (reader.MoveToContent() == XmlNodeType.Element) {
                if (reader.Name.Equals("chapters")) {
                    if (!reader.IsEmptyElement) {
                        reader.ReadStartElement("chapters");

                        while (reader.MoveToContent() != XmlNodeType.EndElement) {
                            if (reader.NodeType == XmlNodeType.Element) {
                                // Child elements other than "name" are skipped.
                                if (reader.Name.Equals("name")) {
                                    if (!reader.IsEmptyElement) {
                                        // Takes the first node inside <name>. For
                                        // <name>Intro</name> that is the text "Intro", which
                                        // SetName stores; Skip then moves to </name>, and the
                                        // check below steps past it. Empty or whitespace-only
                                        // names add nothing.
                                        if (reader.Read()) {
                                            if (reader.HasValue && reader.NodeType != XmlNodeType.Whitespace) {
                                                // The bool from SetName is not checked, so a name
                                                // over 256 characters is left out with no error.
                                                m_chapters.SetName(reader.Value);
                                            }
                                            reader.Skip();
                                        }

                                        if (reader.NodeType == XmlNodeType.EndElement) {
                                            reader.Skip();
                                        }
                                    } else {
                                        reader.Skip();
                                    }
                                } else {
                                    reader.Skip();
                                }
                            } else {
                                reader.Skip();
                            }
                        }

                        reader.ReadEndElement();
                    } else {
                        reader.Skip();
                    }

                    return;
                }
            }
            
            throw new Exception("not a metadata file.");
        }
    }
}
