namespace DeckLinkAPI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM binds these methods by their position in the native vtable, so their order and
    /// signatures must match the native interface exactly.
    /// </summary>
    [ComImport, Guid("C418FBDD-0587-48ED-8FE5-640F0A14AF91"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeIdentifier]
    public interface IDeckLink
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetDisplayName([MarshalAs(UnmanagedType.BStr)] out string displayName);
    }

    /// <summary>
    /// TypeIdentifier makes this interface type-equivalent, through its GUID, to other declarations
    /// of the same interface.
    /// </summary>
    [ComImport, Guid("912F634B-2D4E-40A4-8AAB-8D80B73F1289"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDeckLinkConfiguration
    {
        /// <summary>
        /// The value is a 64-bit integer whatever setting cfgID names.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetInt([In] _BMDDeckLinkConfigurationID cfgID, [In] long value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetInt([In] _BMDDeckLinkConfigurationID cfgID, out long value);
    }

    /// <summary>
    /// Implemented on the managed side and called from native code when a device is connected or
    /// removed.
    /// </summary>
    [ComImport, Guid("4997053B-0ADF-4CC8-AC70-7A50C4BE728F"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDeckLinkDeviceNotificationCallback
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeckLinkDeviceArrived([MarshalAs(UnmanagedType.Interface), In] IDeckLink deckLinkDevice);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeckLinkDeviceRemoved([MarshalAs(UnmanagedType.Interface), In] IDeckLink deckLinkDevice);
    }

    [ComImport, TypeIdentifier, Guid("CDBF631C-BC76-45FA-B44D-C55059BC6101"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDeckLinkDiscovery
    {
        /// <summary>
        /// Notifications are delivered to the given callback until UninstallDeviceNotifications is
        /// called.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InstallDeviceNotifications([MarshalAs(UnmanagedType.Interface), In] IDeckLinkDeviceNotificationCallback deviceNotificationCallback);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void UninstallDeviceNotifications();
    }
}
