using System;
using System.Collections.Generic;
using DeckLinkAPI;

namespace VPTool
{
    /// <summary>
    /// One DeckLink card as a video source: its name, the display modes of its input, and capture
    /// into a screen preview callback. A card without an input throws DeckLinkInputInvalidException.
    /// </summary>
    public class DeckLinkDevice : IDeckLinkInputCallback
    {
        private readonly IDeckLinkInput m_deckLinkInput;
        private _BMDDisplayMode m_displayMode;
        private bool m_bApplyDetectedInputMode = false;
        private bool m_bCapturing = false;

        /// <summary>
        /// Raised on the driver's thread when the input reports the format of its signal.
        /// </summary>
        public event EventHandler<DeckLinkDeviceInputFormatEventArgs> InputFormatChanged;

        public DeckLinkDevice(IDeckLink deckLink)
        {
            m_deckLinkInput = deckLink as IDeckLinkInput;
            if (m_deckLinkInput == null)
                throw new DeckLinkInputInvalidException();
            DeviceName = DeckLinkDeviceTools.GetDisplayLabel(deckLink);
        }

        public string DeviceName { get; }

        public IEnumerable<IDeckLinkDisplayMode> DisplayModes
        {
            get
            {
                IDeckLinkDisplayModeIterator displayModeIterator;
                m_deckLinkInput.GetDisplayModeIterator(out displayModeIterator);
                while (true)
                {
                    IDeckLinkDisplayMode displayMode;
                    displayModeIterator.Next(out displayMode);
                    if (displayMode == null)
                        yield break;
                    yield return displayMode;
                }
            }
        }

        #region Methods
        /// <summary>
        /// Captures 8-bit YUV frames in displayMode; every frame goes to screenPreviewCallback. With
        /// bApplyDetectedInputMode the input detects the signal's format and follows it.
        /// </summary>
        public void StartCapture(_BMDDisplayMode displayMode, IDeckLinkScreenPreviewCallback screenPreviewCallback, bool bApplyDetectedInputMode)
        {
            if (m_bCapturing)
                return;
            m_displayMode = displayMode;
            m_bApplyDetectedInputMode = bApplyDetectedInputMode;
            _BMDVideoInputFlags videoInputFlags = bApplyDetectedInputMode ? _BMDVideoInputFlags.bmdVideoInputEnableFormatDetection : _BMDVideoInputFlags.bmdVideoInputFlagDefault;
            // The driver's objects live in the multithreaded apartment, so they are called from a
            // pool thread.
            new MTAAction(() =>
            {
                m_deckLinkInput.SetScreenPreviewCallback(screenPreviewCallback);
                m_deckLinkInput.SetCallback(this);
                m_deckLinkInput.EnableVideoInput(displayMode, _BMDPixelFormat.bmdFormat8BitYUV, videoInputFlags);
                m_deckLinkInput.StartStreams();
            });
            m_bCapturing = true;
        }

        public void StopCapture()
        {
            if (!m_bCapturing)
                return;
            new MTAAction(() =>
            {
                m_deckLinkInput.StopStreams();
                m_deckLinkInput.DisableVideoInput();
                m_deckLinkInput.SetScreenPreviewCallback(null);
                m_deckLinkInput.SetCallback(null);
            });
            m_bCapturing = false;
        }
        #endregion

        #region IDeckLinkInputCallback
        void IDeckLinkInputCallback.VideoInputFormatChanged(_BMDVideoInputFormatChangedEvents notificationEvents, IDeckLinkDisplayMode newDisplayMode, _BMDDetectedVideoInputFormatFlags detectedSignalFlags)
        {
            _BMDDisplayMode displayMode = newDisplayMode.GetDisplayMode();
            // The input is enabled again in the signal's mode; a report of the mode already in use
            // changes nothing.
            if (m_bApplyDetectedInputMode && displayMode != m_displayMode)
            {
                m_displayMode = displayMode;
                m_deckLinkInput.StopStreams();
                m_deckLinkInput.EnableVideoInput(displayMode, _BMDPixelFormat.bmdFormat8BitYUV, _BMDVideoInputFlags.bmdVideoInputEnableFormatDetection);
                m_deckLinkInput.FlushStreams();
                m_deckLinkInput.StartStreams();
            }
            InputFormatChanged?.Invoke(this, new DeckLinkDeviceInputFormatEventArgs(displayMode,
                (detectedSignalFlags & _BMDDetectedVideoInputFormatFlags.bmdDetectedVideoInputDualStream3D) != 0));
        }

        void IDeckLinkInputCallback.VideoInputFrameArrived(IDeckLinkVideoInputFrame videoFrame, IDeckLinkAudioInputPacket audioPacket)
        {
            // The frames reach the page through the screen preview callback.
        }
        #endregion
    }
}
