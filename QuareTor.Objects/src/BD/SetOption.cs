/*
 * Set options come in two blocks: operations 0x01 to 0x0F, then system settings from 0x01, which
 * skip 0x0A to 0x0F, going from StillOff 0x09 to SetMessageBD 0x10.
 */
namespace QuareTor.Objects.BD
{
	public enum SetOption : byte
	{
		Reserved = 0x00,

		Move = 0x01,
		Swap = 0x02,
		Add = 0x03,
		Sub = 0x04,
		Mul = 0x05,
		Div = 0x06,
		Mod = 0x07,
		Rnd = 0x08,
		And = 0x09,
		Or = 0x0A,
		Xor = 0x0B,
		BitSet = 0x0C,
		BitClear = 0x0D,
		ShiftLeft = 0x0E,
		ShiftRight = 0x0F,

		SetStream = 0x01,
		SetNVTimer = 0x02,
		SetbuttonPage = 0x03,
		EnableButton = 0x04,
		DisableButton = 0x05,
		SetSecondaryStream = 0x06,
		PopupMenuOff = 0x07,
		StillOn = 0x08,
        StillOff = 0x09,
        SetMessageBD = 0x10,
        SetStatusBD = 0x11
	}
}
