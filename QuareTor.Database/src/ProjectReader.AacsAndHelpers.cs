/*
 * XML readers for a project file's copy-control parts and the shared helpers they use. Each Read
 * method checks that the reader sits on its named element and walks its children in a loop. Known
 * children are handed to a nested reader, a setter or an analyze table, and any other node is
 * skipped. The loop ends at the matching end tag, which is then consumed, so the reader always
 * finishes just past the element it was given. The primitive helpers turn element text into
 * strings, ID lists and byte arrays, and ConvertPath resolves relative paths against the stored
 * directory.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml;
using System.Text;
using QuareTor.Common.Error;
using QuareTor.Common;
using QuareTor.Database.DataSet;

namespace QuareTor.Database
{
  public partial class ProjectReader
  {
    protected void ReadCPSUnitUsageFile( SafeXmlTextReader reader, DbCPSUnitUsageFile usageFile )
    {
      if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "CPSUnitUsageFile"))
      {
        // A self-closing element has no end tag, so ReadStartElement and ReadEndElement would fail
        // on it; Skip steps over it instead.
        if (reader.IsEmptyElement)
        {
          reader.Skip();
          return;
        }
        reader.ReadStartElement("CPSUnitUsageFile");
        while (reader.MoveToContent() != XmlNodeType.EndElement)
        {
          if (reader.NodeType == XmlNodeType.Element)
          {
            if (string.Equals(reader.Name, "NumberOfPrimaryCCILoops"))
            {
              // InternalReadElementString leaves the reader after the child's end tag, so the
              // loop's next MoveToContent lands on the following sibling.
              usageFile.SetNumberOfPrimaryCCILoops(XmlConvert.ToUInt16(InternalReadElementString(reader)));
            }
            else if (string.Equals(reader.Name, "NumberOfSecondaryCCILoops"))
            {
              usageFile.SetNumberOfSecondaryCCILoops(XmlConvert.ToUInt16(InternalReadElementString(reader)));
            }
            else if (string.Equals(reader.Name, "BasicCCIForAACSList"))
            {
              // A new list object is created for each BasicCCIForAACSList child and added to the
              // usage file, so repeated lists are kept side by side rather than merged.
              DbBasicCCIForAACS basicCCI = new DbBasicCCIForAACS();
              ReadBasicCCIForAACSList(reader, basicCCI);
              usageFile.AddBasicCCIForAACSList(basicCCI);
            }
            else
            {
              reader.Skip();
            }
          }
          else
          {
			  // Text, whitespace and other non-element nodes are skipped so that the loop always
			  // advances and cannot spin on one node.
			  reader.Skip();
          }
        }

        reader.ReadEndElement();

      }
    }

    protected void ReadBasicCCIForAACSList( SafeXmlTextReader reader, DbBasicCCIForAACS basicCCI )
    {
      if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "BasicCCIForAACSList"))
      {
        if (reader.IsEmptyElement)
        {
          reader.Skip();
          return;
        }
        reader.ReadStartElement("BasicCCIForAACSList");
        while (reader.MoveToContent() != XmlNodeType.EndElement)
        {
          if (reader.NodeType == XmlNodeType.Element)
          {
            if (string.Equals(reader.Name, "BasicCCIForAACS"))
            {
              // Every BasicCCIForAACS entry in the list writes into the same basicCCI object
              // passed in by the caller.
              ReadBasicCCIForAACS(reader, basicCCI);
            }
            else
            {
              reader.Skip();
            }
          }
          else
          {
            reader.Skip();
          }
        }

        reader.ReadEndElement();

      }
    }

    protected void ReadBasicCCIForAACS( SafeXmlTextReader reader, DbBasicCCIForAACS basicCCI )
    {
      if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "BasicCCIForAACS"))
      {
        reader.ReadStartElement("BasicCCIForAACS");
        while (reader.MoveToContent() != XmlNodeType.EndElement)
        {
          if (reader.NodeType == XmlNodeType.Element)
          {
            // A false result from the table means the element was not consumed, so it is skipped
            // here to keep the reader moving.
            if (!BasicCCIForAACSAnalyzeTable.Analyze(reader, basicCCI))
            {
              reader.Skip();
            }
          }
          else
          {
            reader.Skip();
          }
        }

        reader.ReadEndElement();

      }
    }
    protected void ReadCPCMFBlock( SafeXmlTextReader reader )
    {
      if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "CPCMF_Block"))
      {
        if (reader.IsEmptyElement)
        {
          reader.Skip();
          return;
        }
        reader.ReadStartElement("CPCMF_Block");
        while (reader.MoveToContent() != XmlNodeType.EndElement)
        {
          if (reader.NodeType == XmlNodeType.Element)
          {
            if (string.Equals(reader.Name, "CPCMF"))
            {
              ReadCPCMF(reader);
            }
            else
            {
              reader.Skip();
            }
          }
          else
          {
            reader.Skip();
          }
        }

        reader.ReadEndElement();

      }
    }

    protected void ReadCPCMF( SafeXmlTextReader reader )
    {
      if (reader.MoveToContent() == XmlNodeType.Element && string.Equals(reader.Name, "CPCMF"))
      {
        DbCPCMF cpcmf = new DbCPCMF();
        // The attribute is optional; when it is absent the flag stays at whatever DbCPCMF starts
        // with.
        if (reader.MoveToAttribute("UpdateFlag"))
        {
          cpcmf.SetUpdateFlag(XmlConvert.ToBoolean(reader.Value));
        }
        // MoveToAttribute leaves the reader on the attribute node, and ReadStartElement needs it
        // back on the element itself.
        reader.MoveToElement();
        reader.ReadStartElement("CPCMF");
        while (reader.MoveToContent() != XmlNodeType.EndElement)
        {
          if (reader.NodeType == XmlNodeType.Element)
          {
            if (!CPCMFAnalyzeTable.Analyze(reader, cpcmf))
            {
              reader.Skip();
            }
          }
          else
          {
            reader.Skip();
          }
        }
        // Each CPCMF element read replaces the accessor's CPCMF with a freshly built object.
        m_dataSetAccessor.SetDbCPCMF(cpcmf);
        reader.ReadEndElement();
      }
    }
    #region Primitive converting method.

    internal static string InternalReadElementString( SafeXmlTextReader reader )
    {
      string content = string.Empty;

      //check for <element/>
      if (reader.NodeType == XmlNodeType.Element)
      {
        if (reader.IsEmptyElement)
        {
          reader.Skip();
        }
        else
        {
          // For text content, Read lands on the text node and Skip moves to the end tag, which the
          // check below then consumes. For <a>text</a> the result is "text". A child element
          // instead yields an empty string once it has been skipped.
          if (reader.Read())
          {
            // Comments carry a value too, so they are excluded explicitly to keep comment text out
            // of the result.
            if (reader.HasValue && reader.NodeType != XmlNodeType.Comment )
            {
                content = reader.Value;
            }
            reader.Skip();
          }
          if (reader.NodeType == XmlNodeType.EndElement)
          {
            reader.Skip();
          }
        }
      }
      return content;
    }

    /// <summary>
    /// The reader must already be on the list element; entries whose name differs from elementName
    /// are skipped, and each matching entry must parse as a 64-bit integer.
    /// </summary>
    internal void InternalReadIDList( SafeXmlTextReader reader, string listName, string elementName, ArrayList idList )
    {
      if (reader.IsEmptyElement)
      {
        reader.Skip();
        return;
      }
      reader.ReadStartElement(listName);
      while (reader.MoveToContent() != XmlNodeType.EndElement )
      {
        if (reader.NodeType == XmlNodeType.Element && string.Equals(reader.Name, elementName))
        {
          long id = XmlConvert.ToInt64(InternalReadElementString(reader)); //<ElementName>value</ElementName>
          idList.Add(id);
        }
        else
        {
          reader.Skip();
        }
      }

      reader.ReadEndElement();
    }
    internal void InternalReadStringList( SafeXmlTextReader reader, string listName, string elementName, ArrayList stringList )
    {
      if (reader.IsEmptyElement)
      {
        reader.Skip();
        return;
      }
      reader.ReadStartElement(listName);
      while (reader.MoveToContent() != XmlNodeType.EndElement )
      {
        if (reader.NodeType == XmlNodeType.Element && string.Equals(reader.Name, elementName))
        {
          stringList.Add(InternalReadElementString(reader));
        }
        else
        {
          reader.Skip();
        }
      }

      reader.ReadEndElement();
    }
    /// <summary>
    /// Only the children are walked; the caller must have read the start tag and must read the end
    /// tag itself.
    /// </summary>
    internal void InternalReadContent( SafeXmlTextReader reader, string blockName, AnalyzeTable analyzeTable, object target )
    {
      while (reader.MoveToContent() != XmlNodeType.EndElement)
      {
        if (reader.NodeType == XmlNodeType.Element)
        {
          if (!analyzeTable.Analyze(reader, target))
          {
            reader.Skip();
          }
        }
        else
        {
          reader.Skip();
        }
      }
    }

    internal static string NoConvertMethod( string value )
    {
      return value;
    }
    /// <summary>
    /// Two hex characters are consumed at a time, so "0A1F" becomes {0x0A, 0x1F}. An odd trailing
    /// character or a non-hex pair throws, and the catch stops parsing, keeping the bytes read so
    /// far: "0A1" gives {0x0A}.
    /// </summary>
    internal static byte[] InternalConvertToByteArray( string value )
    {
      ArrayList byteList = new ArrayList();
      StringBuilder sourceBuilder = new StringBuilder(value);

      while (sourceBuilder.Length > 0)
      {
        try
        {
          byteList.Add(Convert.ToByte(sourceBuilder.ToString(0, 2), 16));
          sourceBuilder = sourceBuilder.Remove(0, 2);
        }
        catch (Exception)
        {
          break;
        }
      }
      byte[] result = new byte[byteList.Count];
      byteList.CopyTo(result);
      return result;
    }
    #endregion
    #region ConvertPath method.

    /// <summary>
    /// Rooted paths are returned unchanged, and null or empty paths also pass through as they are.
    /// </summary>
    private string ConvertPath( string path )
    {
      string result = path;

      // Convert path
      if (!Path.IsPathRooted(path))
      {
        if (path == null || string.Equals(string.Empty, path))
        {
          return path;
        }
        // GetFullPath resolves against the process-wide current directory, so it is switched to
        // m_currentDir first; this changes that directory for the whole process.
        if (m_currentDir != Directory.GetCurrentDirectory())
        {
          Directory.SetCurrentDirectory(m_currentDir);
        }
        result = Path.GetFullPath(path);
      }
      return result;
    }

    #endregion
  }
}
