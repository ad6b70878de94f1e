/*
 * Integer status codes for the simulator engine: 0 means success and 1 to 8 name distinct
 * failures. The class holds only constants.
 */
namespace QuareTor.External.SimulatorDataEngine
{
	/// <summary>
	/// BDSM_CODE の概要の説明です。
	/// </summary>
	public class BDSM_CODE
	{
		public const int BDSM_OK					=  0;
		public const int BDSM_ERR_LOAD_DLL			=  1;
		public const int BDSM_ERR_GETPROCADR		=  2;
		public const int BDSM_ERR_CREATE_CORE		=  3;
		public const int BDSM_ERR_NO_INITIALYZE		=  4;
		public const int BDSM_ERR_FREE_DLL			=  5;
		public const int BDSM_ERR_OVER_ELEMENT		=  6;
		public const int BDSM_ERR_OUT_OF_MEMORY		=  7;
		public const int BDSM_ERR_FILE_OPEN			=  8;

		public BDSM_CODE()
		{
		}
	}
}
