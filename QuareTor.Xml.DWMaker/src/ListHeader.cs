/************************************************************/
/*                                                          */
/*      List Header要素エレメントクラス                     */
/*                                                          */
/************************************************************/

namespace QuareTor.Xml.DWMaker
{
	/// <summary>
	/// List Header要素エレメントクラス
	/// </summary>
	public class ListHeader
	{
		/// <summary>ディスク情報識別文字</summary>
		protected string		discInformationIdentifier;
		/// <summary>DIフォーマット</summary>
		protected byte[]		diFormat;
		/// <summary>DIブロック内のDiユニット数</summary>
		protected byte[]		numOfDiUnitsInEachDiBlock;
		/// <summary>DIユニットが適用される層の番号</summary>
		protected byte[]		numOfLayerToWhichThisDiUnitApplies;
		/// <summary>DIブロック内でのDIユニット順序番号</summary>
		protected byte[]		diUnitSeqNumInDiBlock;
		/// <summary>継続フラグ</summary>
		protected byte[]		continuationFlag;
		/// <summary>DIユニット内のDIバイト数</summary>
		protected byte[]		numOfDiBytesInUseInThisDiUnit;
		/// <summary>
		/// List Header要素に必要な、各項目の初期化を行います。
		/// </summary>
		public ListHeader()
		{
			// Each field is a one-element array, so the getters hand out the array itself and
			// callers read the value at index 0. Because the setters write into that same element,
			// an array fetched earlier also shows later changes.
			diFormat = new byte[1];
			numOfDiUnitsInEachDiBlock = new byte[1];
			// No value is assigned to this field or to the one above, so both stay 0, the default
			// for a new byte array, until their setters are called.
			numOfLayerToWhichThisDiUnitApplies = new byte[1];
			diUnitSeqNumInDiBlock = new byte[1];
			continuationFlag = new byte[1];
			numOfDiBytesInUseInThisDiUnit = new byte[1];
			// The defaults give a usable header without any setter calls: identifier "DI", format
			// 1, sequence number 0, continuation flag 0 and 32 bytes in use.
			discInformationIdentifier = "DI";
			diFormat[0] = 1;
			diUnitSeqNumInDiBlock[0] = 0;
			continuationFlag[0] = 0;
			numOfDiBytesInUseInThisDiUnit[0] = 32;
		}
		/// <summary>
		/// ディスク情報識別文字を設定します。
		/// </summary>
		/// <param name="discInformationIdentifier">ディスク情報識別文字</param>
		/// <returns>設定可能なパラメータならtrue、それ以外ならfalse</returns>
		public bool SetDiscInformationIdentifier(string discInformationIdentifier)
		{
			bool ret = false;
			// Null is stored and counts as success. A string of any length other than 2 returns
			// false and keeps the previous identifier, so "DIX" fails and "DI" stays in place.
			if (discInformationIdentifier == null)
			{
				this.discInformationIdentifier = null;
				ret = true;
			}
			else if (discInformationIdentifier.Length != 2)
			{
				// 2文字固定長
			}
			else
			{
				this.discInformationIdentifier = discInformationIdentifier;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// ディスク情報識別文字を返します。
		/// </summary>
		/// <returns>ディスク情報識別文字</returns>
		public string GetDiscInformationIdentifier()
		{
			return discInformationIdentifier;
		}
		/// <summary>
		/// ディスク情報フォーマットを設定します。
		/// </summary>
		/// <param name="diFormat">ディスク情報フォーマット</param>
		public void SetDiFormat(byte diFormat)
		{
			// No range check is made here, so any byte from 0 to 255 is stored. The array object
			// stays the same, only its element changes.
			this.diFormat[0] = diFormat;
		}
		/// <summary>
		/// ディスク情報フォーマットを返します。
		/// </summary>
		/// <returns>ディスク情報フォーマット</returns>
		public byte[] GetDiFormat()
		{
			return diFormat;
		}
		/// <summary>
		/// DIブロック内のDiユニット数を設定します。
		/// </summary>
		/// <param name="numOfDiUnitsInEachDiBlock">DIブロック内のDiユニット数</param>
		public void SetNumOfDiUnitsInEachDiBlock(byte numOfDiUnitsInEachDiBlock)
		{
			// This setter checks nothing, so the caller must keep the count consistent with the
			// sequence numbers it assigns through SetDiUnitSeqNumInDiBlock.
			this.numOfDiUnitsInEachDiBlock[0] = numOfDiUnitsInEachDiBlock;
		}
		/// <summary>
		/// DIブロック内のDiユニット数を返します。
		/// </summary>
		/// <returns>DIブロック内のDiユニット数</returns>
		public byte[] GetNumOfDiUnitsInEachDiBlock()
		{
			return numOfDiUnitsInEachDiBlock;
		}
		/// <summary>
		/// DIユニットが適用される層の番号を設定します。
		/// </summary>
		/// <param name="numOfLayerToWhichThisDiUnitApplies">DIユニットが適用される層の番号</param>
		public void SetNumOfLayerToWhichThisDiUnitApplies(byte numOfLayerToWhichThisDiUnitApplies)
		{
			this.numOfLayerToWhichThisDiUnitApplies[0] = numOfLayerToWhichThisDiUnitApplies;
		}
		/// <summary>
		/// DIユニットが適用される層の番号を返します。
		/// </summary>
		/// <returns>DIユニットが適用される層の番号</returns>
		public byte[] GetNumOfLayerToWhichThisDiUnitApplies()
		{
			return numOfLayerToWhichThisDiUnitApplies;
		}
		/// <summary>
		/// DIブロック内でのDIユニット順序番号を設定します。
		/// </summary>
		/// <param name="diUnitSeqNumInDiBlock">DIブロック内でのDIユニット順序番号</param>
		public void SetDiUnitSeqNumInDiBlock(byte diUnitSeqNumInDiBlock)
		{
			// The value is stored without comparing it to the unit count, so a sequence number of
			// 5 in a block of 2 is still accepted.
			this.diUnitSeqNumInDiBlock[0] = diUnitSeqNumInDiBlock;
		}
		/// <summary>
		/// DIブロック内でのDIユニット順序番号を返します。
		/// </summary>
		/// <returns>DIブロック内でのDIユニット順序番号</returns>
		public byte[] GetDiUnitSeqNumInDiBlock()
		{
			return diUnitSeqNumInDiBlock;
		}
		/// <summary>
		/// 継続フラグを設定します。
		/// </summary>
		/// <param name="continuationFlag">継続フラグ</param>
		/// <returns>設定可能なパラメータならtrue、それ以外ならfalse</returns>
		public bool SetContinuationFlag(byte continuationFlag)
		{
			bool ret = false;
			// Only 0 and 1 pass this check. For example, 2 returns false and leaves the earlier
			// flag, 0 by default, unchanged.
			if (continuationFlag == 0 ||
			    continuationFlag == 1)
			{
				this.continuationFlag[0] = continuationFlag;
				ret = true;
			}
			return ret;
		}
		/// <summary>
		/// 継続フラグを返します。
		/// </summary>
		/// <returns>継続フラグ</returns>
		public byte[] GetContinuationFlag()
		{
			return continuationFlag;
		}
		/// <summary>
		/// DIユニット内のDIバイト数を設定します。
		/// </summary>
		/// <param name="numOfDiBytesInUseInThisDiUnit">DIユニット内のDIバイト数</param>
		public void SetNumOfDiBytesInUseInThisDiUnit(byte numOfDiBytesInUseInThisDiUnit)
		{
			// The byte parameter limits this to 0 to 255. The constructor's value of 32 remains
			// until this is called.
			this.numOfDiBytesInUseInThisDiUnit[0] = numOfDiBytesInUseInThisDiUnit;
		}
		/// <summary>
		/// DIユニット内のDIバイト数を返します。
		/// </summary>
		/// <returns>DIユニット内のDIバイト数</returns>
		public byte[] GetNumOfDiBytesInUseInThisDiUnit()
		{
			// Callers get the live array, so writing to its element changes this header without
			// calling the setter.
			return numOfDiBytesInUseInThisDiUnit;
		}
	}
}
