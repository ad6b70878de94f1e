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
    /// Writes the Search given to the constructor as an XML file with root "search" and one "scene"
    /// per entry of GetScene. Each scene holds its blocks and ref elements in a fixed order, in the
    /// layout SceneSearchReader reads back.
    /// </summary>
    public class SceneSearchWriter {
        private Search m_search;

        public SceneSearchWriter(Search search) {
            // Only the reference is kept, so Write outputs the object's contents as they are when
            // Write is called.
            m_search = (Search)search;
        }

        public void Write(string path) {
            XmlTextWriter xmlTextWriter = null;

            try {
                // Creates or replaces the file at path, and Encoding.UTF8 makes the writer put a
                // byte order mark at the start. The writer is closed in finally even when writing
                // throws.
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
            // Writes the XML declaration, which must come before the root element.
            writer.WriteStartDocument();
            writer.WriteStartElement("search");

            WriteSceneInfoBlock(writer);

            writer.WriteEndElement();
            writer.WriteEndDocument();
        }

        protected void WriteSceneInfoBlock(XmlWriter writer) {
            ArrayList sceneArrayList = m_search.GetScene();

            // The foreach casts each item to SceneType, so an item of another type throws
            // InvalidCastException. Children go out in the order scenetype, scenetyperef,
            // character, characterref, actor, actorref, authordef, authordefref; the reader
            // accepts them in any order.
            foreach (SceneType sceneType in sceneArrayList) {
                writer.WriteStartElement("scene");

                // entry_point is written for every scene, while the three attributes below are
                // left out when null or empty.
                writer.WriteAttributeString("entry_point", sceneType.GetEntryPoint());
                
                if (sceneType.GetDuration() != null && sceneType.GetDuration() != "") {
                    writer.WriteAttributeString("duration", sceneType.GetDuration());
                }
                if (sceneType.GetAngleNum() != null && sceneType.GetAngleNum() != "") {
                    writer.WriteAttributeString("angle_num", sceneType.GetAngleNum());
                }
                if (sceneType.GetThumbnail() != null && sceneType.GetThumbnail() != "") {
                    writer.WriteAttributeString("thumbnail", sceneType.GetThumbnail());
                }
                
                

                // A scenetype element is written when the scene holds one; a scenetyperef element
                // is written for every scene, whatever value it holds.
                if (sceneType.GetSceneType() != null) {
                    WriteSceneTypeInfoBlock(writer, sceneType.GetSceneType());
                }

                writer.WriteStartElement("scenetyperef");

                writer.WriteAttributeString("idref", sceneType.GetSceneTypeRef());

                writer.WriteEndElement();

                foreach (SceneSearchCommonType character in sceneType.GetCharacter()) {
                    WriteCharacterTypeInfoBlock(writer, character);
                }

                foreach (string character in sceneType.GetCharacterRef()) {
                    writer.WriteStartElement("characterref");

                    writer.WriteAttributeString("idref", character);

                    writer.WriteEndElement();
                }
                foreach (SceneSearchCommonType actor in sceneType.GetActor()) {
                    WriteActorTypeInfoBlock(writer, actor);
                }

                foreach (string actor in sceneType.GetActorRef()) {
                    writer.WriteStartElement("actorref");

                    writer.WriteAttributeString("idref", actor);

                    writer.WriteEndElement();
                }
                foreach (SceneSearchCommonType authordef in sceneType.GetAuthorDef()) {
                    WriteAuthordefInfoBlock(writer, authordef);
                }

                foreach (string authordef in sceneType.GetAuthorDefRef()) {
                    writer.WriteStartElement("authordefref");

                    writer.WriteAttributeString("idref", authordef);

                    writer.WriteEndElement();
                }
                
                writer.WriteEndElement();
            }
        }

        protected void WriteSceneTypeInfoBlock(XmlWriter writer, SceneSearchCommonType sceneType) {
            writer.WriteStartElement("scenetype");

            WriteSceneSearchCommonTypeInfoBlock(writer, sceneType);

            writer.WriteEndElement();
        }

        protected void WriteCharacterTypeInfoBlock(XmlWriter writer, SceneSearchCommonType sceneType) {
            writer.WriteStartElement("character");

            WriteSceneSearchCommonTypeInfoBlock(writer, sceneType);

            writer.WriteEndElement();
        }

        protected void WriteActorTypeInfoBlock(XmlWriter writer, SceneSearchCommonType sceneType) {
            writer.WriteStartElement("actor");

            WriteSceneSearchCommonTypeInfoBlock(writer, sceneType);

            writer.WriteEndElement();
        }

        protected void WriteAuthordefInfoBlock(XmlWriter writer, SceneSearchCommonType sceneType) {
            writer.WriteStartElement("authordef");

            WriteSceneSearchCommonTypeInfoBlock(writer, sceneType);

            writer.WriteEndElement();
        }

        /// <summary>
        /// The four block writers share this method. Id, relation and thumbnail are written
        /// whenever they are not null, so an empty string still gives an empty attribute. They come
        /// before the child elements because XmlWriter cannot add attributes once element content
        /// has started.
        /// </summary>
        protected void WriteSceneSearchCommonTypeInfoBlock(XmlWriter writer, SceneSearchCommonType sceneType) {
            InternalWriteAttributeString(writer, (sceneType.GetId() != null), "id", (string)sceneType.GetId());
            InternalWriteAttributeString(writer, (sceneType.GetRelation() != null), "relation", (string)sceneType.GetRelation());
            InternalWriteAttributeString(writer, (sceneType.GetThumbnail() != null), "thumbnail", (string)sceneType.GetThumbnail());

            // One "description" and one "name" element per list entry, matching the repeated
            // children that SceneTypeInfoAnalyzeTable reads.
            foreach (string val in sceneType.GetDescription()) {
                writer.WriteElementString("description", val);
            }

            foreach (string val in sceneType.GetName()) {
                writer.WriteElementString("name", val);
            }

            // Nested authordef blocks recurse through WriteAuthordefInfoBlock and back into this
            // method, to any depth. This mirrors the reader, which follows nesting only under an
            // authordef.
            if (sceneType is AuthorDefType_Search) {
                foreach (AuthorDefType_Search authordef in ((AuthorDefType_Search)sceneType).GetAuthorDefType()) {
                    WriteAuthordefInfoBlock(writer, authordef);
                }
            }
        }


        /// <summary>
        /// Writes the element only when output is true.
        /// </summary>
        protected void InternalWriteElementString(XmlWriter writer, bool output, string localName, string value) {
            if (output) {
                writer.WriteElementString(localName, value);
            }
        }

        /// <summary>
        /// Callers pass the null test as output instead of wrapping each attribute in an if.
        /// </summary>
        protected void InternalWriteAttributeString(XmlWriter writer, bool output, string localName, string value) {
            if (output) {
                writer.WriteAttributeString(localName, value);
            }
        }
    }
}
