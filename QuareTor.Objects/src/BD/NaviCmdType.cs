namespace QuareTor.Objects.BD
{
	public enum NaviCmdType : int
	{
		/// <summary>
		/// The numbering is flat across all groups and starts at 1, unlike the per-group option
		/// enums, so 0 is not a command.
		/// </summary>
		Nop = 1,
		GoTo = 2,
		Break = 3,

		JumpObject = 4,
		JumpTitle = 5,
		CallObject = 6,
		CallTitle = 7,
		Resume = 8,

		PlayPL = 9,
		PlayPLatPI = 10,
		PlayPLatMK = 11,
		TerminatePL = 12,
		LinkPI = 13,
		LinkMK = 14,

		BC = 15,
		EQ = 16,
		NE = 17,
		GE = 18,
		GT = 19,
		LE = 20,
		LT = 21,

		Move = 22,
		Swap = 23,
		Add = 24,
		Sub = 25,
		Mul = 26,
		Div = 27,
		Mod = 28,
		Rnd = 29,
		And = 30,
		Or = 31,
		Xor = 32,
		BitSet = 33,
		BitClear = 34,
		ShiftLeft = 35,
		ShiftRight = 36,

		SetStream = 37,
		SetNVTimer = 38,
		SetButtonPage = 39,
		EnableButton = 40,
		DisableButton = 41,
		SetSecondaryStream = 42,
		PopupMenuOff = 43,
		StillOn = 44,
		StillOff = 45,
        SetMessageBD = 46,
        SetStatusBD = 47,

        JumpChapter = 48,

        /// <summary>
        /// The SK_ variants come after JumpChapter, and Else (52) must stay last.
        /// </summary>
        SK_PlayPL =  49,
        SK_PlayPLatPI = 50,
        SK_PlayPLatMK = 51,
		Else = 52,

        /// <summary>
        /// Not a command: 0, the type of an empty NaviCmdUIInf (a label line, or no compare
        /// command). Else stays the highest value.
        /// </summary>
        Label = 0
	}
}
