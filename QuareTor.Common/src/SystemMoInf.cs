namespace QuareTor.Common
{
    /// <summary>
    /// Internal MO Information
    /// </summary>
    public class SystemMoInf
    {
        // MOIDの定義
        public const int SYS_MO_ID_INIT_CHAP_GPR = 0;					// InitChapGpr

	    /// <summary>
	    /// Name paired with MO ID 0; the ID and the name must stay in step with each other.
	    /// </summary>
	    public const string SYS_MO_NAME_INIT_CHAP_GPR = "InitChapGpr";	// InitChapGpr
    }
}
