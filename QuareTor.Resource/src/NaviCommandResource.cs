/*
 * Looks up editor strings in editor_NaviCommand.resources for numbered Psr entries and two
 * reserved Gpr entries, building each Psr key from an ID and a string kind and passing every key
 * to the base class lookup.
 */
namespace QuareTor.Resource
{
    public class NaviCommandResource : ResourceAccesser
    {
        private const string m_editorResFileName = "editor_NaviCommand.resources";

        public NaviCommandResource(string resPath) : base(resPath, "editor_NaviCommand.resources")
        {
        }

        public string CreateKey(int psrID, PsrStringType type)
        {
            if (type == PsrStringType.PsrStringTypeName)
            {
                // The ID is zero-padded to at least two digits, so ID 5 gives Psr05_Name and ID
                // 123 gives Psr123_Name.
                return ("Psr" + psrID.ToString("d2") + "_Name");
            }
            if (type == PsrStringType.PsrStringTypeMemo)
            {
                return ("Psr" + psrID.ToString("d2") + "_Memo");
            }
            // Reached only for a value outside the two defined kinds, such as an integer cast to
            // the enum.
            return null;
        }

        public override string GetString(string key)
        {
            return base.GetString(key);
        }

        public string GetGprReservedMemo()
        {
            return base.GetString("Gpr_SystemReservedMemo");
        }

        public string GetGprReservedName()
        {
            return base.GetString("Gpr_SystemReservedName");
        }

        public string GetPsrMemo(int psrID)
        {
            return base.GetString(this.CreateKey(psrID, PsrStringType.PsrStringTypeMemo));
        }

        public string GetPsrName(int psrID)
        {
            return base.GetString(this.CreateKey(psrID, PsrStringType.PsrStringTypeName));
        }

        public enum PsrStringType
        {
            PsrStringTypeName = 1,
            PsrStringTypeMemo = 2
        }
    }
}
