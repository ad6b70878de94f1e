/*
 * Sub-path type byte; values 2, 3 and 5 to 7 each carry two names, so ToString on those may give
 * either name.
 */
namespace QuareTor.Objects.BD{public enum SubPathType:byte {
	reserved1 = 0x00,
	reserved2 = 0x01,
	PrimaryAudioForBrowsableSlideShow = 0x02,
	IGMenu = 0x03,
	TextST = 0x04,
	OutOfMux_Sync_PiP_MoreES = 0x05,
	OutOfMux_ASync_PiP = 0x06,
	InMux_Sync_PiP = 0x07,
	PrimaryAudioForLocalStrage = 0x05,
	PGForLocalStrage = 0x06,
	IGForLocalStrage = 0x07,
	SecondaryAudioForLocalStrage = 0x08,
	Audio = 0x02,
	IG = 0x03
}}
