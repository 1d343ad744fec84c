using System;
using DeckLinkAPI;

namespace VPTool
{
    /// <summary>
    /// Simple helper routines for working with DeckLink devices.
    /// </summary>
    public static class DeckLinkDeviceTools
    {
        #region Methods
        /// <summary>
        /// Returns the display name the DeckLink driver reports for this device.
        /// </summary>
        public static string GetDisplayLabel(IDeckLink device)
        {
            string displayLabel;
            device.GetDisplayName(out displayLabel);
            return displayLabel;
        }
        public static bool IsDeviceActive(IDeckLink device)
        {
            IDeckLinkProfileAttributes deckLinkAttributes = device as IDeckLinkProfileAttributes;
            long flag;
            // Any duplex mode other than inactive counts as active, so half and full duplex both
            // count.
            deckLinkAttributes.GetInt(_BMDDeckLinkAttributeID.BMDDeckLinkDuplex, out flag);
            return flag != (long)(_BMDDuplexMode.bmdDuplexInactive);
        }
        #endregion
    }

    /// <summary>
    /// Event args class used when DeckLink devices are added or removed.
    /// </summary>
    public class DeckLinkDiscoveryEventArgs : EventArgs
    {
        /// <summary>
        /// Readonly so event handlers cannot swap the device the event refers to.
        /// </summary>
        public readonly IDeckLink deckLink;
        /// <summary>
        /// Constructor, takes the added or removed IDeckLink object
        /// </summary>
        /// <param name="deckLink"></param>
        public DeckLinkDiscoveryEventArgs(IDeckLink deckLink)
        {
            this.deckLink = deckLink;
        }
    }
}
