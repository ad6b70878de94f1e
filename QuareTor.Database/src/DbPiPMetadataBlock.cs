/*
 * Keeps an ordered list of picture-in-picture metadata block headers, tagged with the PIP_METADATA
 * object type given to the base class; callers append headers one at a time and read back the
 * list.
 */
using System;
using System.Collections;

namespace QuareTor.Database
{
    /// <summary>
    /// Class for the picture-in-picture metadata block.
    /// </summary>
    public class DbPiPMetadataBlock : DbPLSubordinate
    {
        private ArrayList m_loopPiPMetadataBlockHeader;
        
        public DbPiPMetadataBlock()
            : base((byte)DbDataObjectType.PIP_METADATA)
        {            
            m_loopPiPMetadataBlockHeader = new ArrayList();            
        }

        /// <summary>
        /// Returns the live list rather than a copy, so a caller's changes alter this block's
        /// contents.
        /// </summary>
        public ArrayList GetLoopPiPMetadataBlockHeader()
        {
            return (this.m_loopPiPMetadataBlockHeader);
        }

        /// <summary>
        /// Appends in call order; duplicates and null are stored as given.
        /// </summary>
        public void AddLoopPiPMetadataBlockHeader(
            DbPiPMetadataBlockHeader pipMetadataBlockHeader)
        {
            m_loopPiPMetadataBlockHeader.Add(pipMetadataBlockHeader) ;
        }
    }
}
