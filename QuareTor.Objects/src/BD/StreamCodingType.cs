/*
 * Stream coding byte values, e.g. 0x1B for AVC video; they differ from CodingType numbers, so the
 * two enums do not cast into each other.
 */
namespace QuareTor.Objects.BD
{
	public enum StreamCodingType
	{
		Undefined = 0x00,    // MakeMUXData上は許されないが独自拡張で使用

		MPEG2Video = 0x02,
		MPEG4AVCVideo = 0x1B,
		VC1Video = 0xEA,
		LPCMAudio =0x80,
		DolbyAC3Audio = 0x81,
		DTSAudio = 0x82,
		DolbyLosslessAudio = 0x83,
		DolbyDigitalPlusAudio = 0x84,
		DTSHDAudioExceptXLL = 0x85,		// Primary
		DTSHDAudioXLL = 0x86,			// Primary
		DolbyDigitalPlusAudioForSecondary = 0xA1,
		DTSHDAudioForSecondary = 0xA2,	// Secondary
		PresentionGraphics = 0x90,
		InteractiveGraphics = 0x91,
		TextSubtitle = 0x92
	}
}
