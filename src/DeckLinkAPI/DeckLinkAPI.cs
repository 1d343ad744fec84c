/*
 * Declares, as COM interfaces, the parts of the DeckLink capture API that the program calls:
 * device discovery, configuration and attributes, display-mode listing, video input, frame access
 * and pixel-format conversion. Discovery reports each IDeckLink through a notification callback.
 * An input is enabled in a mode taken from its iterator, and frames then reach managed code
 * through IDeckLinkInputCallback or IDeckLinkScreenPreviewCallback. Every interface is
 * InterfaceIsIUnknown, so the runtime calls members by their position in the native vtable, and
 * reordering or inserting members changes which native method runs.
 */
namespace DeckLinkAPI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("C418FBDD-0587-48ED-8FE5-640F0A14AF91"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeIdentifier]
    public interface IDeckLink
    {
        /// <summary>
        /// The BSTR that comes back is turned into a managed string by the marshaler.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetDisplayName([MarshalAs(UnmanagedType.BStr)] out string displayName);
    }

    [ComImport, Guid("912F634B-2D4E-40A4-8AAB-8D80B73F1289"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDeckLinkConfiguration
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetInt([In] _BMDDeckLinkConfigurationID cfgID, [In] long value);
        /// <summary>
        /// The setting is chosen by _BMDDeckLinkConfigurationID and its value is carried as a
        /// 64-bit long. Because these are ComImport methods without PreserveSig, a failing HRESULT
        /// is thrown as a COMException rather than returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetInt([In] _BMDDeckLinkConfigurationID cfgID, out long value);
    }

    /// <summary>
    /// Managed code implements this interface and passes it to InstallDeviceNotifications. Devices
    /// are then reported one IDeckLink at a time through DeckLinkDeviceArrived and
    /// DeckLinkDeviceRemoved.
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
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InstallDeviceNotifications([MarshalAs(UnmanagedType.Interface), In] IDeckLinkDeviceNotificationCallback deviceNotificationCallback);
        /// <summary>
        /// Stops the callbacks registered by InstallDeviceNotifications. Call it before the
        /// callback object is dropped, so that no notification reaches a managed object that is
        /// gone.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void UninstallDeviceNotifications();
    }

    /// <summary>
    /// The CoClass attribute lets code write new CDeckLinkDiscovery(), which creates a
    /// CDeckLinkDiscoveryClass and returns it as this interface. It shares IDeckLinkDiscovery's
    /// Guid, so the object is queried for that interface.
    /// </summary>
    [ComImport, Guid("CDBF631C-BC76-45FA-B44D-C55059BC6101"), CoClass(typeof(CDeckLinkDiscoveryClass)), TypeIdentifier]
    public interface CDeckLinkDiscovery : IDeckLinkDiscovery
    {
    }

    /// <summary>
    /// Returns null in displayModeIterator's place once every mode has been handed out.
    /// </summary>
    [ComImport, Guid("9C88499F-F601-4021-B80B-032E4EB41C35"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDeckLinkDisplayModeIterator
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Next([MarshalAs(UnmanagedType.Interface)] out IDeckLinkDisplayMode deckLinkDisplayMode);
    }

    [ComImport, Guid("3EB2C1AB-0A3D-4523-A3AD-F40D7FB14E78"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDeckLinkDisplayMode
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetName([MarshalAs(UnmanagedType.BStr)] out string name);
        /// <summary>
        /// Returns the value that EnableVideoInput takes as displayMode, so a mode picked from the
        /// iterator can be passed straight through.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        _BMDDisplayMode GetDisplayMode();
    }

    /// <summary>
    /// The capture side of a device; GetDisplayModeIterator lists the modes the input can be enabled
    /// in.
    /// </summary>
    [ComImport, Guid("C21CDB6E-F414-46E4-A636-80A566E0ED37"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDeckLinkInput
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetDisplayModeIterator([MarshalAs(UnmanagedType.Interface)] out IDeckLinkDisplayModeIterator iterator);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetScreenPreviewCallback([MarshalAs(UnmanagedType.Interface), In] IDeckLinkScreenPreviewCallback previewCallback);
        /// <summary>
        /// Fixes the mode, pixel format and flags that StartStreams then delivers frames in.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EnableVideoInput([In] _BMDDisplayMode displayMode, [In] _BMDPixelFormat pixelFormat, [In] _BMDVideoInputFlags flags);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DisableVideoInput();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StartStreams();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StopStreams();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void FlushStreams();
        /// <summary>
        /// Registers the receiver of VideoInputFrameArrived and VideoInputFormatChanged. This is
        /// separate from the preview receiver set by SetScreenPreviewCallback.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetCallback([MarshalAs(UnmanagedType.Interface), In] IDeckLinkInputCallback theCallback);
    }

    /// <summary>
    /// Implemented on the managed side; the input calls it from its own thread.
    /// </summary>
    [ComImport, Guid("C6FCE4C9-C4E4-4047-82FB-5D238232A902"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDeckLinkInputCallback
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void VideoInputFormatChanged([In] _BMDVideoInputFormatChangedEvents notificationEvents, [MarshalAs(UnmanagedType.Interface), In] IDeckLinkDisplayMode newDisplayMode, [In] _BMDDetectedVideoInputFormatFlags detectedSignalFlags);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void VideoInputFrameArrived([MarshalAs(UnmanagedType.Interface), In] IDeckLinkVideoInputFrame videoFrame, [MarshalAs(UnmanagedType.Interface), In] IDeckLinkAudioInputPacket audioPacket);
    }

    /// <summary>
    /// No members are declared, so the audio packet given to VideoInputFrameArrived can only be
    /// held or released here, not read.
    /// </summary>
    [ComImport, Guid("E43D5870-2894-11DE-8C30-0800200C9A66"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDeckLinkAudioInputPacket
    {
    }

    /// <summary>
    /// The pixels start at the address GetBytes gives, GetRowBytes apart; the address stays valid
    /// while the frame is referenced.
    /// </summary>
    [ComImport, Guid("3F716FE0-F023-4111-BE5D-EF4414C05B17"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDeckLinkVideoFrame
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetWidth();
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetHeight();
        /// <summary>
        /// Row r starts at the GetBytes address plus r × GetRowBytes(); with 7680 row bytes, row 10
        /// starts 76800 bytes in. Rows can be padded, so step by GetRowBytes and not by the width
        /// times the pixel size.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetRowBytes();
        [MethodImpl(MethodImplOptions.InternalCall)]
        _BMDPixelFormat GetPixelFormat();
        [MethodImpl(MethodImplOptions.InternalCall)]
        _BMDFrameFlags GetFlags();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetBytes(out IntPtr buffer);
    }

    [ComImport, Guid("05CFE374-537C-4094-9A57-680525118F44"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDeckLinkVideoInputFrame : IDeckLinkVideoFrame
    {
    }

    /// <summary>
    /// Implemented on the managed side; the input hands it every captured frame for display.
    /// </summary>
    [ComImport, Guid("B1D3F49A-85FE-4C5D-95C8-0B5D5DCCD438"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDeckLinkScreenPreviewCallback
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DrawFrame([MarshalAs(UnmanagedType.Interface), In] IDeckLinkVideoFrame theFrame);
    }

    [ComImport, Guid("17D4BF8E-4911-473A-80A0-731CF6FF345B"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDeckLinkProfileAttributes
    {
        /// <summary>
        /// Reads a fixed device attribute into a 64-bit long. Unlike IDeckLinkConfiguration, there
        /// is no setter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetInt([In] _BMDDeckLinkAttributeID cfgID, out long value);
    }

    /// <summary>
    /// Converts srcFrame's pixels into dstFrame's pixel format; both frames have the same size.
    /// </summary>
    [ComImport, Guid("3BBCB8A2-DA2C-42D9-B5D8-88083644E99A"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDeckLinkVideoConversion
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ConvertFrame([MarshalAs(UnmanagedType.Interface), In] IDeckLinkVideoFrame srcFrame, [MarshalAs(UnmanagedType.Interface), In] IDeckLinkVideoFrame dstFrame);
    }

    /// <summary>
    /// Uses the same CoClass pattern as CDeckLinkDiscovery: new CDeckLinkVideoConversion() creates
    /// the converter behind IDeckLinkVideoConversion.
    /// </summary>
    [ComImport, Guid("3BBCB8A2-DA2C-42D9-B5D8-88083644E99A"), CoClass(typeof(CDeckLinkVideoConversionClass)), TypeIdentifier]
    public interface CDeckLinkVideoConversion : IDeckLinkVideoConversion
    {
    }
}
