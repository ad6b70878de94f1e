/*
 * Two value structs: one groups three integer file counts, the other an ArrayList with two boolean
 * update flags.
 */
using System.Collections;

namespace QuareTor.External.MuxControl
{
	public struct MuxFileInfo
	{
		public int NumOfTSProcessingFile;
		public int NumOfDBProcessFile;
		public int NumOfFSImageFile;
	}

	public struct MuxUpdateObjectInfo
	{
		public ArrayList ClipFileIDList;
		public bool bUpdateDB;
		public bool bUpdateFS;
	}
}
