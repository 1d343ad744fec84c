/*
 * Callback signatures for input display-mode changes and signal presence.
 */
namespace VPTool
{
	public delegate void DeckLinkFormatChangedHandler(DeckLinkAPI.IDeckLinkDisplayMode newDisplayMode);

	public delegate void DeckLinkInputSignalHandler(bool inputSignal);
}
