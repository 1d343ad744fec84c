using System;
using DeckLinkAPI;

namespace VPTool
{
    /// <summary>
    /// Reports the DeckLink cards: once enabled, DeviceArrived is raised for each card present and for
    /// each card connected later, DeviceRemoved for each card that goes, until Disable.
    /// </summary>
    public class DeckLinkDeviceDiscovery : IDeckLinkDeviceNotificationCallback
    {
        private IDeckLinkDiscovery m_deckLinkDiscovery = null;

        public event EventHandler<DeckLinkDiscoveryEventArgs> DeviceArrived;
        public event EventHandler<DeckLinkDiscoveryEventArgs> DeviceRemoved;

        #region Methods
        public void Enable()
        {
            if (m_deckLinkDiscovery != null)
                return;
            m_deckLinkDiscovery = new CDeckLinkDiscovery();
            m_deckLinkDiscovery.InstallDeviceNotifications(this);
        }

        public void Disable()
        {
            if (m_deckLinkDiscovery == null)
                return;
            m_deckLinkDiscovery.UninstallDeviceNotifications();
            m_deckLinkDiscovery = null;
        }
        #endregion

        #region IDeckLinkDeviceNotificationCallback
        void IDeckLinkDeviceNotificationCallback.DeckLinkDeviceArrived(IDeckLink deckLinkDevice)
        {
            DeviceArrived?.Invoke(this, new DeckLinkDiscoveryEventArgs(deckLinkDevice));
        }

        void IDeckLinkDeviceNotificationCallback.DeckLinkDeviceRemoved(IDeckLink deckLinkDevice)
        {
            DeviceRemoved?.Invoke(this, new DeckLinkDiscoveryEventArgs(deckLinkDevice));
        }
        #endregion
    }
}
