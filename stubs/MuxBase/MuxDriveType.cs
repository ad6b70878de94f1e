// Stand-in for MuxBase.MuxDriveType of the mux core's base library (not in this code, can't be
// had): the kind of drive or disc a mux run writes for. Only the kinds callers name, one name per
// kind; the values are the stand-in's own.
namespace MuxBase
{
	public enum MuxDriveType
	{
		MUX_HDD,
		MUX_USB,
		DRIVE_TYPE_CD,
		DRIVE_TYPE_DVD,
		DRIVE_TYPE_BD_DUAL,
		BDROM,
		driveType_BD9,
	}
}
