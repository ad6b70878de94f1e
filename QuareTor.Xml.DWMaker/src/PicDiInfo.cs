/************************************************************/
/*                                                          */
/*  Physical Information ID information エレメントクラス    */
/*                                                          */
/************************************************************/

namespace QuareTor.Xml.DWMaker
{
	/// <summary>
	/// Physical Information ID information エレメントクラス
	/// </summary>
	public class PicDiInfo
	{
		/// <summary>Disc Information Unit 0</summary>
		protected DiscInformationUnit discInformationUnit0;
		/// <summary>Disc Information Unit 1</summary>
		protected DiscInformationUnit discInformationUnit1;
		/// <summary>CPS Sector</summary>
		protected CpsSector cpsSector;
		/// <summary>Emergency Break</summary>
		protected EmergencyBreak m_emergencyBreak;
		/// <summary>
		/// Physical Information ID information構築クラス（コンストラクタ）
		/// </summary>
		public PicDiInfo()
		{
		}
		/// <summary>
		/// Disc Information Unit 0を設定する
		/// </summary>
		/// <param name="discInformationUnit0">Disc Information Unit 0</param>
		public void SetDiscInformationUnit0(DiscInformationUnit discInformationUnit0)
		{
			// No setter in this class validates its argument; null is stored as given, and the
			// object is held by reference, not copied.
			this.discInformationUnit0 = discInformationUnit0;
		}
		/// <summary>
		/// Disc Information Unit 0を返す
		/// </summary>
		/// <returns>Disc Information Unit 0</returns>
		public DiscInformationUnit GetDiscInformationUnit0()
		{
			return discInformationUnit0;
		}
		/// <summary>
		/// Disc Information Unit 1を設定する
		/// </summary>
		/// <param name="discInformationUnit1">Disc Information Unit1</param>
		public void SetDiscInformationUnit1(DiscInformationUnit discInformationUnit1)
		{
			this.discInformationUnit1 = discInformationUnit1;
		}
		/// <summary>
		/// Disc Information Unit 1を返す
		/// </summary>
		/// <returns>Disc Information Unit 1</returns>
		public DiscInformationUnit GetDiscInformationUnit1()
		{
			return discInformationUnit1;
		}
		/// <summary>
		/// CPS Sectorを設定する
		/// </summary>
		/// <param name="cpsSector">CPS Sector</param>
		public void SetCpsSector(CpsSector cpsSector)
		{
			this.cpsSector = cpsSector;
		}
		/// <summary>
		/// CPS Sectorを返す
		/// </summary>
		/// <returns>CPS Sector</returns>
		public CpsSector GetCpsSector()
		{
			return cpsSector;
		}
		/// <summary>
		/// Emergency Breakを設定する
		/// </summary>
		/// <param name="emergencyBreak">Emergency Break</param>
		public void SetEmergencyBreak(EmergencyBreak emergencyBreak)
		{
			// The field keeps the m_ prefix unlike its siblings; it is accessed only through these
			// two methods.
			this.m_emergencyBreak = emergencyBreak;
		}
		/// <summary>
		/// Emergency Breakを返す
		/// </summary>
		/// <returns>Emergency Break</returns>
		public EmergencyBreak GetEmergencyBreak()
		{
			return m_emergencyBreak;
		}
	}
}
