/*
 * Local int copies of enumerations from the DeckLink COM type library. Each enum carries a
 * TypeIdentifier with one shared scope GUID and the library's own type name, so the runtime treats
 * it as equivalent to the same-named type from that library. Some enums hold single-bit values
 * meant to be combined with OR, while others hold whole codes that are used one at a time.
 */
using System.Runtime.InteropServices;

namespace DeckLinkAPI
{
	[TypeIdentifier("d864517a-edd5-466d-867d-c819f1c052bb", "DeckLinkAPI._BMDSupportedVideoModeFlags")]
	public enum _BMDSupportedVideoModeFlags
	{
		/// <summary>
		/// Default is 0 and means no bit is set; the other members are distinct powers of two, so
		/// one mode can report several at once, e.g. Keying | SDIDualLink = 1 + 8 = 9.
		/// </summary>
		bmdSupportedVideoModeDefault = 0,
		bmdSupportedVideoModeKeying = 1,
		bmdSupportedVideoModeDualStream3D = 2,
		bmdSupportedVideoModeSDISingleLink = 4,
		bmdSupportedVideoModeSDIDualLink = 8,
		bmdSupportedVideoModeSDIQuadLink = 16,
		bmdSupportedVideoModeInAnyProfile = 32
	}

	[TypeIdentifier("d864517a-edd5-466d-867d-c819f1c052bb", "DeckLinkAPI._BMDVideoConnection")]
	public enum _BMDVideoConnection
	{
		bmdVideoConnectionUnspecified = 0,
		bmdVideoConnectionSDI = 1,
		bmdVideoConnectionHDMI = 2,
		bmdVideoConnectionOpticalSDI = 4,
		bmdVideoConnectionComponent = 8,
		bmdVideoConnectionComposite = 0x10,
		bmdVideoConnectionSVideo = 0x20
	}

	[TypeIdentifier("d864517a-edd5-466d-867d-c819f1c052bb", "DeckLinkAPI._BMDVideoIOSupport")]
	public enum _BMDVideoIOSupport
	{
		/// <summary>
		/// The two bits combine, so a device that both captures and plays back reports 1 | 2 = 3.
		/// </summary>
		bmdDeviceSupportsCapture = 1,
		bmdDeviceSupportsPlayback = 2
	}

	[TypeIdentifier("d864517a-edd5-466d-867d-c819f1c052bb", "DeckLinkAPI._BMDVideoInputConversionMode")]
	public enum _BMDVideoInputConversionMode
	{
		/// <summary>
		/// These members are whole codes rather than bits; each is below 2^31, as the default int
		/// underlying type requires.
		/// </summary>
		bmdNoVideoInputConversion = 1852796517,
		bmdVideoInputLetterboxDownconversionFromHD1080 = 825257058,
		bmdVideoInputAnamorphicDownconversionFromHD1080 = 825254253,
		bmdVideoInputLetterboxDownconversionFromHD720 = 926051426,
		bmdVideoInputAnamorphicDownconversionFromHD720 = 926048621,
		bmdVideoInputLetterboxUpconversion = 1818391920,
		bmdVideoInputAnamorphicUpconversion = 1634563440
	}

	[TypeIdentifier("d864517a-edd5-466d-867d-c819f1c052bb", "DeckLinkAPI._BMDVideoInputFlags")]
	public enum _BMDVideoInputFlags
	{
		bmdVideoInputFlagDefault = 0,
		bmdVideoInputEnableFormatDetection = 1,
		bmdVideoInputDualStream3D = 2,
		bmdVideoInputSynchronizeToCaptureGroup = 4
	}

	[TypeIdentifier("d864517a-edd5-466d-867d-c819f1c052bb", "DeckLinkAPI._BMDVideoInputFormatChangedEvents")]
	public enum _BMDVideoInputFormatChangedEvents
	{
		/// <summary>
		/// Several changes can arrive together as one value: a display mode change plus a
		/// colorspace change is 1 | 4 = 5.
		/// </summary>
		bmdVideoInputDisplayModeChanged = 1,
		bmdVideoInputFieldDominanceChanged = 2,
		bmdVideoInputColorspaceChanged = 4
	}

	[TypeIdentifier("d864517a-edd5-466d-867d-c819f1c052bb", "DeckLinkAPI._BMDDisplayMode")]
	public enum _BMDDisplayMode
	{
		/// <summary>
		/// Each value is four ASCII characters read as a big-endian number: 0x48703330 is "Hp30".
		/// </summary>
		bmdModeHD1080p30 = 0x48703330
	}

	[TypeIdentifier("d864517a-edd5-466d-867d-c819f1c052bb", "DeckLinkAPI._BMDPixelFormat")]
	public enum _BMDPixelFormat
	{
		/// <summary>
		/// 8BitYUV packs two pixels in four bytes, Cb Y0 Cr Y1 ("2vuy"); 8BitBGRA is four bytes a
		/// pixel in the order B G R A ("BGRA").
		/// </summary>
		bmdFormat8BitYUV = 0x32767579,
		bmdFormat8BitBGRA = 0x42475241
	}

	[TypeIdentifier("d864517a-edd5-466d-867d-c819f1c052bb", "DeckLinkAPI._BMDFrameFlags")]
	public enum _BMDFrameFlags
	{
		bmdFrameFlagDefault = 0
	}

	[TypeIdentifier("d864517a-edd5-466d-867d-c819f1c052bb", "DeckLinkAPI._BMDDetectedVideoInputFormatFlags")]
	public enum _BMDDetectedVideoInputFormatFlags
	{
		bmdDetectedVideoInputYCbCr422 = 1,
		bmdDetectedVideoInputDualStream3D = 4
	}

	[TypeIdentifier("d864517a-edd5-466d-867d-c819f1c052bb", "DeckLinkAPI._BMDDeckLinkConfigurationID")]
	public enum _BMDDeckLinkConfigurationID
	{
		/// <summary>
		/// Configuration and attribute IDs are whole codes of the same kind as the display mode,
		/// not bits to combine.
		/// </summary>
		bmdDeckLinkConfigVideoInputConnection = 0x7669636e
	}

	[TypeIdentifier("d864517a-edd5-466d-867d-c819f1c052bb", "DeckLinkAPI._BMDDeckLinkAttributeID")]
	public enum _BMDDeckLinkAttributeID
	{
		BMDDeckLinkDuplex = 0x64757078
	}

	[TypeIdentifier("d864517a-edd5-466d-867d-c819f1c052bb", "DeckLinkAPI._BMDDuplexMode")]
	public enum _BMDDuplexMode
	{
		/// <summary>
		/// An inactive device belongs to a profile that gives its connectors to another device.
		/// </summary>
		bmdDuplexHalf = 0x64786861,
		bmdDuplexInactive = 0x6478696e
	}
}
