using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AForge.Video.DirectShow;
using FastBitmapLib;

namespace VPTool
{
    public partial class pnlMain : Panel
    {
        /// <summary>
        /// Pairs a DeckLink display mode with the name that mode reports, read once in the
        /// constructor through GetName.
        /// </summary>
        class DisplayModeEntry
        {
            public String name;
            public DeckLinkAPI.IDeckLinkDisplayMode displayMode;

            public DisplayModeEntry(DeckLinkAPI.IDeckLinkDisplayMode mode)
            {
                displayMode = mode;
                displayMode.GetName(out name);

            }
        }

        #region Aja

        /// <summary>
        /// Returns the given width and height unchanged as a Size; no resolution is checked or
        /// adjusted here.
        /// </summary>
        Size CheckResolutionSize(int nWidth, int nHeight)
        {
            return new Size() { Width = nWidth, Height = nHeight };
        }
        /// <summary>
        /// Converts one AJA frame of packed 8-bit YUV 4:2:2 (two bytes per pixel) into a new 24-bit
        /// RGB Bitmap, decimating frames wider than 3000 pixels by an integer factor. As a side
        /// effect it stores the output size in m_nDisplayResolutionW/H. InBuffer is read through
        /// raw pointers, so it must hold at least width*height*2 bytes. The caller owns the
        /// returned Bitmap.
        /// </summary>
        private unsafe System.Drawing.Bitmap WriteBMPFileFrom8BitYUVResize(IntPtr InBuffer, int width, int height)
        {
            System.Drawing.Bitmap bmp;
            Rectangle rect;
            IntPtr ptr;
            System.Drawing.Imaging.BitmapData bmpData;
            byte YUV0;
            byte YUV1;
            byte YUV2;
            byte YUV3;
            float Y0;
            float Y1;
            float Y0UVR;
            float Y0UVG;
            float Y0UVB;
            float Y1UVR;
            float Y1UVG;
            float Y1UVB;
            int rTIndex = 0, wTIndex = 0;
            int resizeW;
            int resizeH;
            int skipY;
            int skipX;
            DateTime t1 = DateTime.Now;

            // For a 3840x2160 input nZoomSc is 3840/1920 = 2, giving a 1920x1080 bitmap. A
            // 4096-wide input also gives factor 2 and an output 2048 wide, while widths from 3001
            // to 3839 give factor 1 and keep full size.
            if (width > 3000)
            {
                int nZoomSc = width / 1920;
                resizeW = width / nZoomSc;
                resizeH = height / nZoomSc;
                Program.m_ctrl.m_nDisplayResolutionW = resizeW;
                Program.m_ctrl.m_nDisplayResolutionH = resizeH;
                // In the reduced path every nZoomSc-th row and one 4-byte group in every nZoomSc
                // are visited (factor 2: every second row and fourth column); otherwise every row
                // and every second column, which covers one 4-byte group per two pixels.
                skipY = nZoomSc;
                skipX = 2 * nZoomSc;
            }
            else
            {
                resizeW = width;
                resizeH = height;
                Program.m_ctrl.m_nDisplayResolutionW = width;
                Program.m_ctrl.m_nDisplayResolutionH = height;
                skipY = 1;
                skipX = 2;
            }

            // The bitmap is locked once for the whole frame and written through Scan0; UnlockBits
            // below must run before the Bitmap is used or returned.
            bmp = new System.Drawing.Bitmap(resizeW, resizeH, PixelFormat.Format24bppRgb);
            rect = new Rectangle(0, 0, resizeW, resizeH);
            bmpData = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            ptr = bmpData.Scan0;
            // Despite their names, ix walks source rows and iy source columns. Each inner step
            // reads one 4-byte group and writes two output pixels, so a row produces width/skipX*2
            // pixels; at factor 2 with width 4096 that is 1024*2 = 2048, equal to resizeW.
            for (int ix = 0; ix < height; ix += skipY)
            {
                for (int iy = 0; iy < width; iy += skipX)
                {
                    // Each 4-byte group holds the two pixels' shared chroma around two luma bytes.
                    // Bytes 1 and 3 are luma for the left and right pixel, and bytes 0 and 2 are
                    // the chroma pair both pixels use, Cb then Cr (AJA's 8-bit layout): YUV0 takes
                    // Cr, which the red term uses, and YUV2 Cb, which the blue term uses.
                    YUV0 = *(((byte*)InBuffer) + 2 + rTIndex + ix / skipY * (skipY - 1) * 2 * width);
                    // The row term ix/skipY*(skipY-1)*2*width adds the source rows skipped so far,
                    // because rTIndex already advances one full source row (width*2 bytes) per
                    // output row. For ix = 2 and width 3840 the term is 1*1*2*3840 = 7680 bytes,
                    // exactly one skipped row; with skipY = 1 the term is always 0.
                    YUV1 = *(((byte*)InBuffer) + 1 + rTIndex + ix / skipY * (skipY - 1) * 2 * width);
                    YUV2 = *(((byte*)InBuffer) + rTIndex + ix / skipY * (skipY - 1) * 2 * width);
                    YUV3 = *(((byte*)InBuffer) + 3 + rTIndex + ix / skipY * (skipY - 1) * 2 * width);
                    // Advances by skipX pixels' worth of source bytes at two bytes per pixel: 4
                    // bytes at full size and 8 at factor 2, so at factor 2 every other group is
                    // passed over.
                    rTIndex += skipX * 2;
                    // BT.601 studio-range conversion: luma is offset by 16 and scaled by 1.164, so
                    // 16 maps to black and 235 to about 255, while chroma is centred on 128. For Y
                    // = 235 with both chroma bytes at 128, every channel is 1.164*219 ≈ 254.9,
                    // stored as 254.
                    Y0 = 1.164F * (float)(YUV1 - 16);
                    Y1 = 1.164F * (float)(YUV3 - 16);
                    // Both pixels of a group share the same chroma, so the Y1 terms repeat the Y0
                    // terms and only the luma differs between the two output pixels.
                    Y0UVR = 1.596F * (float)(YUV0 - 128);
                    Y0UVG = 0.813F * (float)(YUV0 - 128) + 0.391F * (float)(YUV2 - 128);
                    Y0UVB = 2.018F * (float)(YUV2 - 128);
                    Y1UVR = 1.596F * (float)(YUV0 - 128);
                    Y1UVG = 0.813F * (float)(YUV0 - 128) + 0.391F * (float)(YUV2 - 128);
                    Y1UVB = 2.018F * (float)(YUV2 - 128);

                    float fR1 = Y0 + Y0UVR;
                    float fG1 = Y0 - Y0UVG;
                    float fB1 = Y0 + Y0UVB;;
                    float fR2 = Y1 + Y1UVR;
                    float fG2 = Y1 - Y1UVG;
                    float fB2 = Y1 + Y1UVB;

                    // Each group of two pixels writes six output bytes, three per pixel, one after
                    // another from the start of the locked bitmap, in its memory order B, G, R.
                    byte* bTextPtr = ((byte*)ptr) + wTIndex;
                    // Each channel is clamped to 0..255 before the cast truncates: -12.3 becomes
                    // 0, 301.7 becomes 255 and 127.9 becomes 127.
                    bTextPtr[0] = (byte)(fB1 < 0 ? 0 : fB1 > 255 ? 255 : fB1);
                    bTextPtr[1] = (byte)(fG1 < 0 ? 0 : fG1 > 255 ? 255 : fG1);
                    bTextPtr[2] = (byte)(fR1 < 0 ? 0 : fR1 > 255 ? 255 : fR1);
                    bTextPtr[3] = (byte)(fB2 < 0 ? 0 : fB2 > 255 ? 255 : fB2);
                    bTextPtr[4] = (byte)(fG2 < 0 ? 0 : fG2 > 255 ? 255 : fG2);
                    bTextPtr[5] = (byte)(fR2 < 0 ? 0 : fR2 > 255 ? 255 : fR2);
                    wTIndex += 6;
                }
            }
            // Logs the conversion time to the console for every frame.
            bmp.UnlockBits(bmpData);
            Console.WriteLine("WriteBMPFileFrom8BitYUV takes " + (DateTime.Now - t1).TotalSeconds.ToString() + " second");
            return bmp;
        }

        /// <summary>
        /// Applies the same display-size rule as WriteBMPFileFrom8BitYUVResize to an already
        /// decoded Bitmap. It sets m_nDisplayResolutionW/H, copies the width x height area of
        /// InputImg with Clone and passes that copy to Program.m_ctrl.ResizeImage at the display
        /// size. Returns null when InputImg is null, but the display resolution fields are updated
        /// even then.
        /// </summary>
        private System.Drawing.Bitmap BMDImageResolutionResizeToDisplaySize(System.Drawing.Bitmap InputImg,int width, int height)
        {
            int resizeW = 0;
            int resizeH = 0;
            System.Drawing.Bitmap bmpResize = null;
            if (width > 3000)
            {
                int nZoomSc = width / 1920;
                resizeW = width / nZoomSc;
                resizeH = height / nZoomSc;
                Program.m_ctrl.m_nDisplayResolutionW = resizeW;
                Program.m_ctrl.m_nDisplayResolutionH = resizeH;
            }
            else
            {
                resizeW = width;
                resizeH = height;
                Program.m_ctrl.m_nDisplayResolutionW = width;
                Program.m_ctrl.m_nDisplayResolutionH = height;
            }
            // Clone copies only the width x height area starting at the origin, so that rectangle
            // must lie within InputImg or Clone throws.
            if (InputImg != null)
                bmpResize = Program.m_ctrl.ResizeImage(InputImg.Clone(new Rectangle(0, 0, width, height), InputImg.PixelFormat), Program.m_ctrl.m_nDisplayResolutionW, Program.m_ctrl.m_nDisplayResolutionH);
            return bmpResize;
        }

        /// <summary>
        /// Full-size variant of the YUV 4:2:2 conversion: every row and every 4-byte group is read,
        /// so width*height*2 input bytes yield a width x height Bitmap. Unlike the resizing
        /// variant, it leaves the display resolution fields unchanged.
        /// </summary>
        private unsafe System.Drawing.Bitmap WriteBMPFileFrom8BitYUV(IntPtr InBuffer, int width, int height)
        {
            // input format: 4:2:2 8bits
            lock (Program.m_ctrl.m_lockerBmpSave)
            {
            }
            // The empty lock above only waits until any thread currently holding m_lockerBmpSave
            // releases it; the conversion itself runs without the lock.
            System.Drawing.Bitmap bmp;
            Rectangle rect;
            IntPtr ptr;
            System.Drawing.Imaging.BitmapData bmpData;
            byte YUV0;
            byte YUV1;
            byte YUV2;
            byte YUV3;
            float Y0;
            float Y1;
            float Y0UVR;
            float Y0UVG;
            float Y0UVB;
            float Y1UVR;
            float Y1UVG;
            float Y1UVB;
            int rTIndex = 0, wTIndex = 0;
            DateTime t1 = DateTime.Now;

                bmp = new System.Drawing.Bitmap(width, height, PixelFormat.Format24bppRgb);
                rect = new Rectangle(0, 0, width, height);
                bmpData = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                ptr = bmpData.Scan0;
                
                for (int ix = 0; ix < height; ix++)
                {
                    for (int iy = 0; iy < width; iy += 2)
                    {
                        // bytes 0 and 2 are Cb and Cr: YUV0 takes Cr (red term), YUV2 Cb (blue term)
                        YUV0 = *(((byte*)InBuffer) + 2 + rTIndex);
                        YUV1 = *(((byte*)InBuffer) + 1 + rTIndex);
                        YUV2 = *(((byte*)InBuffer) + rTIndex);
                        YUV3 = *(((byte*)InBuffer) + 3 + rTIndex);
                        // Each step consumes one 4-byte group (two pixels), so a row uses width*2
                        // bytes and rTIndex ends at width*height*2.
                        rTIndex += 4;
                        Y0 = 1.164F * (float)(YUV1 - 16);
                        Y1 = 1.164F * (float)(YUV3 - 16);
                        Y0UVR = 1.596F * (float)(YUV0 - 128);
                        Y0UVG = 0.813F * (float)(YUV0 - 128) + 0.391F * (float)(YUV2 - 128);
                        Y0UVB = 2.018F * (float)(YUV2 - 128);
                        Y1UVR = 1.596F * (float)(YUV0 - 128);
                        Y1UVG = 0.813F * (float)(YUV0 - 128) + 0.391F * (float)(YUV2 - 128);
                        Y1UVB = 2.018F * (float)(YUV2 - 128);

                        float fR1 = Y0 + Y0UVR;
                        float fG1 = Y0 - Y0UVG;
                        float fB1 = Y0 + Y0UVB;;
                        float fR2 = Y1 + Y1UVR;
                        float fG2 = Y1 - Y1UVG;
                        float fB2 = Y1 + Y1UVB;

                        // the bitmap's memory order is B, G, R
                        byte* bTextPtr = ((byte*)ptr) + wTIndex;
                        bTextPtr[0] = (byte)(fB1 < 0 ? 0 : fB1 > 255 ? 255 : fB1);
                        bTextPtr[1] = (byte)(fG1 < 0 ? 0 : fG1 > 255 ? 255 : fG1);
                        bTextPtr[2] = (byte)(fR1 < 0 ? 0 : fR1 > 255 ? 255 : fR1);
                        bTextPtr[3] = (byte)(fB2 < 0 ? 0 : fB2 > 255 ? 255 : fB2);
                        bTextPtr[4] = (byte)(fG2 < 0 ? 0 : fG2 > 255 ? 255 : fG2);
                        bTextPtr[5] = (byte)(fR2 < 0 ? 0 : fR2 > 255 ? 255 : fR2);
                        wTIndex += 6;
                    }
                }
                bmp.UnlockBits(bmpData);
                Console.WriteLine("WriteBMPFileFrom8BitYUV takes " + (DateTime.Now - t1).TotalSeconds.ToString() + " second");
                return bmp;
        }

        /// <summary>
        /// Clamps to 0..255 and truncates toward zero: -3 gives 0, 300 gives 255 and 99.6 gives 99,
        /// the same result as the inline conditionals in the converters.
        /// </summary>
        private static byte clamp(float input)
        {
            if (input < 0)
                input = 0;
            if (input > 255)
                input = 255;
            return (byte)input;
        }

        /// <summary>
        /// Asks the native AJA layer to select channel index 1, check its channels and report their
        /// names, then adds one drop-down label per name. getAllChannelName returns a
        /// semicolon-separated ANSI string, and the names are kept in m_lsAJAInputChannel. Returns
        /// true once the labels are added.
        /// </summary>
        private bool initGetAjaInput()
        {

            setChannalIdx4K(1);
            AJAcheckChannals4K();
            IntPtr x = getAllChannelName();
            string sAllChannel = Marshal.PtrToStringAnsi(x);
            Program.m_ctrl.FormatLine("sAllChannel:", sAllChannel);
            string[] sDevices = sAllChannel.Split(';');
            m_lsAJAInputChannel = sDevices.ToList();
            Program.m_ctrl.FormatLine("m_lsAJAInputChannel size:", m_lsAJAInputChannel.Count.ToString());
            // Splitting on ';' leaves empty entries ("A;B;" gives "A", "B" and ""), so blanks are
            // removed before labels are made. The two log lines record the count before and after
            // that removal.
            m_lsAJAInputChannel.RemoveAll(item => item == "");
            Program.m_ctrl.FormatLine("m_lsAJAInputChannel size:", m_lsAJAInputChannel.Count.ToString());


            if (m_lsAJAInputChannel.Count < 0)
                return false;
            
            for (int iIndex = 0; iIndex < m_lsAJAInputChannel.Count; ++iIndex)
            {
                AddPnlCmbList(m_lsAJAInputChannel[iIndex]);
                // After each label, the drop-down's maximum size and its region with 5-pixel
                // rounded corners are rebuilt from the height in m_nPnlVideoCmbList_nT.
                m_pnlVideoCmbList.MaximumSize = new Size(m_nLabelW - 1, m_nPnlVideoCmbList_nT);
                m_pnlVideoCmbList.Region = Region.FromHrgn(CreateRoundRectRgn(-1, -1, m_pnlVideoCmbList.MaximumSize.Width + 1, m_pnlVideoCmbList.MaximumSize.Height + 1, 5, 5));
            }
            
            return true;
        }

        /// <summary>
        /// Aborts the thread in m_threadGetAjaNewFrame and clears the field. The cleared field is
        /// also what tells threadResolutionChangeReminder to exit. Does nothing when no thread is
        /// set.
        /// </summary>
        public void StopAjaThread()
        {
            if (m_threadGetAjaNewFrame != null)
            {
                m_threadGetAjaNewFrame.Abort();
                m_threadGetAjaNewFrame = null;
            }
        }
        /// <summary>
        /// For each native AJA capture that has a thread, the matching CloseAja or CloseAja4k call
        /// runs before that thread is aborted. The field is then cleared, so a second call does
        /// nothing.
        /// </summary>
        public void StopAjaDllThread()
        {
            if (m_threadDllGetAjaNewFrame != null)
            {
                Program.m_ctrl.FormatLine("StopAjaDllThread", "CloseAja");
                CloseAja();
                m_threadDllGetAjaNewFrame.Abort();
                m_threadDllGetAjaNewFrame = null;
            }
            if (m_threadDllGetAjaNewFrame4k != null)
            {
                Program.m_ctrl.FormatLine("StopAjaDllThread", "CloseAja4k");
                CloseAja4k();
                m_threadDllGetAjaNewFrame4k.Abort();
                m_threadDllGetAjaNewFrame4k = null;
            }
        }


        /// <summary>
        /// Reads the selected channel's current AJA format index after Aja4KOr1080 prepares that
        /// channel. Returns true only when the index is nonzero and differs from
        /// m_nAjaCurFormatIndex; in that case the new index is stored and both native capture
        /// threads are stopped. Exceptions are logged and give false.
        /// </summary>
        private bool AjaCheckResolution()
        {

            DateTime t1 = DateTime.Now;
            try
            {
                Aja4KOr1080(m_nSelectedAJAInputChannel);

                int curFormatIndex = AJAGetVideoFormat4k();


                // A reading of 0 leaves m_nAjaCurFormatIndex unchanged, so readings of 5, 0 and 5
                // in turn are never reported as a change.
                if (curFormatIndex != m_nAjaCurFormatIndex && curFormatIndex != 0)
                {
                    m_nAjaCurFormatIndex = curFormatIndex;
                    Program.m_ctrl.FormatLine("AjaChangeResolution", "Change resolution to :" + m_nAjaCurFormatIndex.ToString());
                    Console.WriteLine("Change resolution to :" + m_nAjaCurFormatIndex.ToString());
                    StopAjaDllThread();
                    return true;
                }

                t1 = DateTime.Now;
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine("AjaCheckResolution", "Exception error:" + ex.ToString());
            }

            return false;

        }

        /// <summary>
        /// Frame puller of the AJA source: takes each new frame of the native capture, keeps its 8-bit
        /// YUV 4:2:2 bytes as the only entry of m_lsAJAImageBuffer (the capture saves it at full size)
        /// and publishes the preview, reduced to display size. Runs until StopAjaThread aborts it; the
        /// buffer is then emptied, so the capture saves the other sources' m_bmpSave again.
        /// </summary>
        private void StartAjaCam()
        {
            // Resetting m_bRecordLog makes the first frame of this run write a single "In AJA
            // frame loop" log line.
            m_bRecordLog = false;
            try
            {
                while (true)
                {
                    try
                    {
                        // The native layer returns IntPtr.Zero until a new frame is ready, so the
                        // loop polls every 10 ms.
                        IntPtr pFrame = AJANewFrameArrived4k();
                        if (pFrame == IntPtr.Zero)
                        {
                            Thread.Sleep(10);
                            continue;
                        }
                        if (!m_bRecordLog)
                        {
                            Program.m_ctrl.FormatLine(m_sTAG, "In AJA frame loop");
                            m_bRecordLog = true;
                        }
                        int nWidth = AJAGetResolutionW4k();
                        int nHeight = AJAGetResolutionH4k();
                        // Marshal.Copy puts the raw bytes into a managed array, so the buffered
                        // frame stays as it is when the native buffer is reused.
                        byte[] aryFrame = new byte[AJANewFrameSize4k()];
                        Marshal.Copy(pFrame, aryFrame, 0, aryFrame.Length);
                        Bitmap bmp = WriteBMPFileFrom8BitYUVResize(pFrame, nWidth, nHeight);

                        // All save-side fields change together under m_lockerBmpSave, so a reader
                        // holding that lock sees the buffer, the size and m_bmpSave of one frame.
                        // m_bmpSave gets its own clone because bmp itself goes to the scaling
                        // side.
                        lock (Program.m_ctrl.m_lockerBmpSave)
                        {
                            Program.m_ctrl.m_lsAJAImageBuffer.Clear();
                            Program.m_ctrl.m_lsAJAImageBuffer.Add(aryFrame);
                            Program.m_ctrl.m_nCamResolutionW = nWidth;
                            Program.m_ctrl.m_nCamResolutionH = nHeight;
                            Program.m_ctrl.m_bmpSave = (Bitmap)bmp.Clone();
                        }
                        lock (Program.m_ctrl.m_lockerBmpDwScale)
                        {
                            // The same Bitmap object is both queued and stored in m_bmpDWScale.
                            m_queBmpSrc.Enqueue(bmp);
                            Program.m_ctrl.m_bmpDWScale = bmp;
                        }
                        m_dtUpdatePic = DateTime.Now;

                        // The preview is shown only while a video is selected and no capture runs.
                        // The lambda reads m_bmpSave when the UI thread runs it, so it shows
                        // whichever frame is newest by then.
                        if (m_bSelectVideo && !m_bStartCpt)
                        {
                            lock (Program.m_ctrl.m_lockerBmpSave)
                            {
                                this.BeginInvoke((Action)(() => m_pbCamView.Image = Program.m_ctrl.m_bmpSave));
                            }
                        }
                    }
                    catch (ThreadAbortException)
                    {
                        // Rethrown so that an abort leaves the loop at once instead of being
                        // logged and slept on like a frame error.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        // Any other failure is logged and followed by a 100 ms pause before
                        // polling again, so a persistent error is logged about ten times a second
                        // at most.
                        Program.m_ctrl.FormatLine(m_sTAG, "StartAjaCam: " + ex);
                        Thread.Sleep(100);
                    }
                }
            }
            finally
            {
                lock (Program.m_ctrl.m_lockerBmpSave)
                {
                    Program.m_ctrl.m_lsAJAImageBuffer.Clear();
                }
            }
        }

        /// <summary>
        /// Watches the AJA input's format once a second while this is the newest watcher and an AJA
        /// frame thread runs. On a change AjaCheckResolution has already stopped the native capture,
        /// so the source is released and the user is asked to pick it again.
        /// </summary>
        private void threadResolutionChangeReminder()
        {
            do
            {
                Thread.Sleep(1000);
                // If a second watcher task is started, m_taskCheckAjaResolution holds that task's
                // Id, and the first watcher returns after its next one-second sleep.
                if (m_threadGetAjaNewFrame == null || m_taskCheckAjaResolution == null || m_taskCheckAjaResolution.Id != System.Threading.Tasks.Task.CurrentId)
                    return;
            } while (!AjaCheckResolution());

            try
            {
                // Invoke runs the release on the UI thread and waits for it; if the call throws,
                // for example because the panel has no window handle, the exception is logged.
                Invoke(new DelRelaunchReminder(() =>
                {
                    // a running capture is stopped without asking, as OnHide does
                    if (m_bStartCpt)
                        M_IcobtnStart_MouseClick(null, null);
                    releaseCam();
                    m_btnCmbVideo.Text = " Select";
                    CustomMessageBox.ShowMessage("The resolution of the AJA input changed. Select the video source again.", MessageBoxButtons.OK, "", "", "");
                }));
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine("threadResolutionChangeReminder", ex.ToString());
            }
        }

        #endregion Aja

        #region DeckLink
        /// <summary>
        /// Creates the DeckLink frame converter, preview callback and discovery object, and
        /// connects RenderFrame to ProcessDeckLinkImage and DeviceArrived to AddDeckLinkDevice.
        /// Enable is called last, so both handlers are in place before any card is reported.
        /// DeckLinkDeviceDict is recreated empty on each call. Returns false, with a log line, when
        /// any step throws.
        /// </summary>
        bool initDeckLink()
        {
            DeckLinkDeviceDict = new Dictionary<string, DeckLinkDevice>();
            try
            {
                m_frameConverter = new Bgra32FrameConverter();
                m_previewCallback = new PreviewCallback();
                m_previewCallback.RenderFrame += ProcessDeckLinkImage;
                m_deckLinkDiscovery = new DeckLinkDeviceDiscovery();
                m_deckLinkDiscovery.DeviceArrived += AddDeckLinkDevice;

                m_deckLinkDiscovery.Enable();

                return true;
            }
            catch (Exception e)
            {
                Program.m_ctrl.FormatLine(m_sTAG, "Failed to init DeckLink: " + e);
                return false;
            }
        }

        /// <summary>
        /// DeviceArrived handler: keeps each active card that has an input, under its name. It may run
        /// on the driver's thread, so the card's label is left to threadUpdateCamDevice, through
        /// m_sAddBMDCamName; a card also listed by DirectShow is then dropped there (m_bRemoveDupliBMD).
        /// </summary>
        private void AddDeckLinkDevice(object sender, DeckLinkDiscoveryEventArgs e)
        {
            try
            {
                // An inactive card has given its connectors to another card of its profile.
                if (!DeckLinkDeviceTools.IsDeviceActive(e.deckLink))
                    return;
                DeckLinkDevice deckLinkDevice = new DeckLinkDevice(e.deckLink);
                // Only the first card seen under a name is kept; a later arrival with the same
                // DeviceName is ignored.
                if (DeckLinkDeviceDict.ContainsKey(deckLinkDevice.DeviceName))
                    return;
                DeckLinkDeviceDict.Add(deckLinkDevice.DeviceName, deckLinkDevice);
                m_bRemoveDupliBMD = true;
                m_sAddBMDCamName = deckLinkDevice.DeviceName;
                Program.m_ctrl.FormatLine(m_sTAG, "DeckLink device arrived: " + deckLinkDevice.DeviceName);
            }
            catch (DeckLinkInputInvalidException)
            {
                // a card without an input is no video source
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine(m_sTAG, "Failed to add DeckLink device: " + ex);
            }
        }

        #endregion DeckLink

        #region Hardware Control
        /// <summary>
        /// Lists the DirectShow cameras into m_USB_Webcams and adds a label for each to the video
        /// drop-down. Returns false when there is none or the listing fails.
        /// </summary>
        private bool initCam()
        {
            try
            {
                // FilterInfoCollection enumerates the DirectShow video input category when it is
                // constructed, and labels are added in that order.
                m_USB_Webcams = new FilterInfoCollection(FilterCategory.VideoInputDevice);
                for (int i = 0; i < m_USB_Webcams.Count; i++)
                {
                    AddPnlCmbList(m_USB_Webcams[i].Name);
                    m_pnlVideoCmbList.MaximumSize = new Size(m_nLabelW - 1, m_nPnlVideoCmbList_nT);
                    m_pnlVideoCmbList.Region = Region.FromHrgn(CreateRoundRectRgn(-1, -1, m_pnlVideoCmbList.MaximumSize.Width + 1, m_pnlVideoCmbList.MaximumSize.Height + 1, 5, 5));
                }
                Program.m_ctrl.FormatLine(m_sTAG, "Webcam count: " + m_USB_Webcams.Count.ToString());
                return m_USB_Webcams.Count > 0;
            }
            catch (Exception e)
            {
                Program.m_ctrl.FormatLine(m_sTAG, "Failed to init webcam: " + e);
                return false;
            }
        }

        /// <summary>
        /// Starts the DirectShow camera at position nIndx of m_USB_Webcams after stopping every
        /// other source; its frames go to Cam_NewFrame. Unlike the name overload, it starts no
        /// ThrdDirectShow thread. Failures are logged.
        /// </summary>
        private void startCam(int nIndx)
        {
            try
            {
                StopDirectShow();
                StopDeckLinkCam();
                StopAjaThread();
                m_bRecordLog = false;
                m_myCam = new VideoCaptureDevice(m_USB_Webcams[nIndx].MonikerString);
                m_myCam.NewFrame += new AForge.Video.NewFrameEventHandler(Cam_NewFrame);
                m_myCam.Start();
                Program.m_ctrl.FormatLine(m_sTAG, "Start camera:" + m_USB_Webcams[nIndx].Name);
            }
            catch (Exception e)
            {
                Program.m_ctrl.FormatLine(m_sTAG, "Failed to start camera: " + m_USB_Webcams[nIndx].Name + ", reason:" + e.ToString());
            }
        }

        /// <summary>
        /// Starts the first DirectShow camera whose name equals sCamName with its surrounding
        /// spaces trimmed (labels carry a leading space), then starts ThrdDirectShow beside it.
        /// When no name matches, the other sources are still stopped and nothing is started.
        /// </summary>
        private void startCam(string sCamName)
        {
            try
            {
                StopDirectShow();
                StopDeckLinkCam();
                StopAjaThread();
                m_bRecordLog = false;
                for (int i = 0; i < m_USB_Webcams.Count; i++)
                {
                    if (m_USB_Webcams[i].Name == sCamName.Trim())
                    {
                        m_myCam = new VideoCaptureDevice(m_USB_Webcams[i].MonikerString);
                        m_myCam.NewFrame += new AForge.Video.NewFrameEventHandler(Cam_NewFrame);
                        m_myCam.Start();
                        m_thrdDirectShow = new System.Threading.Thread(new System.Threading.ThreadStart(ThrdDirectShow));
                        m_thrdDirectShow.Start();

                        Program.m_ctrl.FormatLine(m_sTAG, "Start camera:" + m_USB_Webcams[i].Name);
                        break;
                    }
                }
            }
            catch (Exception e)
            {

                Program.m_ctrl.FormatLine(m_sTAG, "Failed to start camera: " + sCamName + ", reason:" + e.ToString());
            }
        }

        /// <summary>
        /// Variant that opens the matched camera through Emgu CV's VideoCapture, using its position
        /// i in the DirectShow list. Frames go to M_myCamObs_ImageGrabbed, and ThrdDirectShow is
        /// started as in the DirectShow path.
        /// </summary>
        private void startCam_obs(string sCamName)
        {
            try
            {
                StopDirectShow();
                StopDeckLinkCam();
                StopAjaThread();
                m_bRecordLog = false;
                for (int i = 0; i < m_USB_Webcams.Count; i++)
                {
                    if (m_USB_Webcams[i].Name == sCamName.Trim())
                    {
                        m_myCamObs = new Emgu.CV.VideoCapture(i, Emgu.CV.VideoCapture.API.Any);
                        m_myCamObs.ImageGrabbed += M_myCamObs_ImageGrabbed;
                        m_myCamObs.Start();
                        m_thrdDirectShow = new System.Threading.Thread(new System.Threading.ThreadStart(ThrdDirectShow));
                        m_thrdDirectShow.Start();
                        Program.m_ctrl.FormatLine(m_sTAG, "Start camera:" + m_USB_Webcams[i].Name);
                        break;
                    }
                }
            }
            catch (Exception e)
            {

                Program.m_ctrl.FormatLine(m_sTAG, "Failed to start camera: " + sCamName + ", reason:" + e.ToString());
            }
        }

        /// <summary>
        /// Retrieves the grabbed frame into a new Mat, converts it to an 8-bit BGR image and saves
        /// it as a JPEG under a fixed relative file name, so each frame overwrites the previous
        /// file in the working directory. Nothing is published to the preview or save fields here.
        /// Conversion and save errors are logged with their stack trace.
        /// </summary>
        private void M_myCamObs_ImageGrabbed(object sender, EventArgs e)
        {
            if (!m_bRecordLog)
            {
                Program.m_ctrl.FormatLine(m_sTAG, "In callback Cam_NewFrame");
                m_bRecordLog = true;
            }
            Emgu.CV.Mat cvFrame = new Emgu.CV.Mat();
            m_myCamObs.Retrieve(cvFrame);

            if (cvFrame != null)
            {
                try
                {
                    Emgu.CV.Image<Emgu.CV.Structure.Bgr, byte> imageFrame = cvFrame.ToImage<Emgu.CV.Structure.Bgr, byte>();
                    imageFrame.Save("0207OBS.jpg");
                }
                catch (Exception ex)
                {
                    Program.m_ctrl.FormatLine(m_sTAG, ex.StackTrace + ":" + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Removes the drop-down labels of DirectShow cameras whose names contain "Blackmagic" or
        /// "Decklink", so a card also found by DeckLink discovery is not listed twice, then lays
        /// out the remaining labels again.
        /// </summary>
        void removeDupliBMD()
        {
            List<int> nDupliList = new List<int>();
            for (int i = 0; i < m_USB_Webcams.Count; i++)
            {
                if (m_USB_Webcams[i].Name.Contains("Blackmagic")|| m_USB_Webcams[i].Name.Contains("Decklink"))
                {
                    // Only the first m_lsLblCam.Count - DeckLinkDeviceDict.Count labels are
                    // searched, so the last DeckLinkDeviceDict.Count labels are never removed.
                    // Labels are matched as " " + name, and only the first match per camera is
                    // taken.
                    for (int nLblNameIdx = 0; nLblNameIdx < m_lsLblCam.Count - DeckLinkDeviceDict.Count; nLblNameIdx++)
                    {
                        if (m_lsLblCam[nLblNameIdx].Text == " " + m_USB_Webcams[i].Name)
                        {
                            nDupliList.Add(nLblNameIdx);
                            Program.m_ctrl.FormatLine("removeDupliBMD", m_lsLblCam[nLblNameIdx].Text);
                            break;
                        }
                    }
                }
            }
            try
            {
                // Removing from the back keeps the remaining indexes valid when they were found in
                // ascending order: for [0, 2] on labels A, B, C, index 2 goes first and then 0,
                // leaving B.
                nDupliList.Reverse();
                Program.m_ctrl.FormatLine("Total", nDupliList.Count.ToString());
                foreach (int nRemove in nDupliList)
                {
                    Program.m_ctrl.FormatLine("Remove", nRemove.ToString() + ":" + m_lsLblCam[nRemove].Text);
                    m_lsLblCam.RemoveAt(nRemove);
                }

                // The panel is emptied and each kept label is placed again at x = 10, stacked with
                // 8 pixels between labels. m_nPnlVideoCmbList_nT ends as the total height and
                // becomes the new maximum height.
                m_pnlVideoCmbList.Controls.Clear();
                m_nPnlVideoCmbList_nT = 0;
                foreach (System.Windows.Forms.Label OneLbl in m_lsLblCam.ToList())
                {
                    Program.m_ctrl.FormatLine("Re-add", OneLbl.Text);
                    int nL = 10;
                    OneLbl.Location = new Point(nL, m_nPnlVideoCmbList_nT);
                    m_pnlVideoCmbList.Controls.Add(OneLbl);
                    m_nPnlVideoCmbList_nT += OneLbl.Height + 8;
                }
                m_pnlVideoCmbList.MaximumSize = new Size(m_nLabelW - 1, m_nPnlVideoCmbList_nT);
            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine("removeDupliBMD", ex.ToString());
            }
            
        }

        /// <summary>
        /// Stops all sources, resets BgraFrameQueue and makes selectedCam the selected device, then
        /// reports whether it lists at least one display mode. No capture is started.
        /// m_selectedDeckLinkDevice stays set, so a later StopDeckLinkCam calls StopCapture on it.
        /// Any exception is logged and gives false.
        /// </summary>
        private bool CheckBMDIsInput(DeckLinkDevice selectedCam)
        {
            bool bCheckBMDIsInput = false;
            try
            {
                StopDirectShow();
                StopDeckLinkCam();
                StopAjaThread();
                m_bRecordLog = false;
                BgraFrameQueue = new ConcurrentQueue<DeckLinkAPI.IDeckLinkVideoFrame>();
                m_selectedDeckLinkDevice = selectedCam;
                List<DisplayModeEntry> displayModeEntries = new List<DisplayModeEntry>();
                foreach (DeckLinkAPI.IDeckLinkDisplayMode displayMode in m_selectedDeckLinkDevice.DisplayModes)
                {
                    displayModeEntries.Add(new DisplayModeEntry(displayMode));
                }

                Program.m_ctrl.FormatLine(m_sTAG, "CheckBMDIsInput: " + m_selectedDeckLinkDevice.DeviceName + ", displayModeEntries.Count:" + displayModeEntries.Count.ToString() + ", BgraFrameQueue count:" + BgraFrameQueue.Count.ToString());
                if (displayModeEntries.Count != 0)
                {
                    bCheckBMDIsInput = true;
                }
            }
            catch (Exception e)
            {
                Program.m_ctrl.FormatLine(m_sTAG, "CheckBMDIsInput: " + m_selectedDeckLinkDevice.DeviceName + ", reason: " + e);
            }

            return bCheckBMDIsInput;
        }

        /// <summary>
        /// Checks whether the card reports an input format within 200 ms of starting capture in its
        /// first display mode, with DetectedVideoFormatChanged attached to set bCamFormatChanged.
        /// Returns true only when that happens in time. Both exits stop the capture, replace
        /// BgraFrameQueue, detach the handler and clear the flag. A card with no display modes
        /// throws on displayModeEntries[0], which is logged and gives false.
        /// </summary>
        private bool CheckBMDWithCam(DeckLinkDevice  selectedCam)
        {
            bool bCheckFormatIsCorrect = false;
            try
            {
                StopDirectShow();
                StopDeckLinkCam();
                StopAjaThread();
                m_bRecordLog = false;
                BgraFrameQueue = new ConcurrentQueue<DeckLinkAPI.IDeckLinkVideoFrame>();
                m_selectedDeckLinkDevice = selectedCam;
                List<DisplayModeEntry> displayModeEntries = new List<DisplayModeEntry>();
                foreach (DeckLinkAPI.IDeckLinkDisplayMode displayMode in m_selectedDeckLinkDevice.DisplayModes)
                {
                    displayModeEntries.Add(new DisplayModeEntry(displayMode));
                }
                m_selectedDeckLinkDevice.InputFormatChanged += DetectedVideoFormatChanged;
                Program.m_ctrl.FormatLine("displayModeEntries[0].displayMode.GetDisplayMode()", displayModeEntries[0].displayMode.GetDisplayMode().ToString());
                m_selectedDeckLinkDevice.StartCapture(displayModeEntries[0].displayMode.GetDisplayMode(), m_previewCallback, true);

                DateTime t1 = DateTime.Now;
                // The calling thread spins on bCamFormatChanged for the whole wait; the flag is
                // set by whichever thread raises InputFormatChanged.
                while ((DateTime.Now - t1).TotalMilliseconds < 200 )
                {
                    if (bCamFormatChanged)
                    {
                        m_selectedDeckLinkDevice.StopCapture();
                        BgraFrameQueue = new ConcurrentQueue<DeckLinkAPI.IDeckLinkVideoFrame>();
                        m_selectedDeckLinkDevice.InputFormatChanged -= DetectedVideoFormatChanged;
                        bCamFormatChanged = false;
                        return true;
                    }
                }
                m_selectedDeckLinkDevice.StopCapture();
                BgraFrameQueue = new ConcurrentQueue<DeckLinkAPI.IDeckLinkVideoFrame>();
                m_selectedDeckLinkDevice.InputFormatChanged -= DetectedVideoFormatChanged;
                bCamFormatChanged = false;

            }
            catch (Exception e)
            {
                Program.m_ctrl.FormatLine(m_sTAG, "Failed to CheckBMDWithCam: " + m_selectedDeckLinkDevice.DeviceName + ", reason: " + e);
            }
            return bCheckFormatIsCorrect;
        }

        /// <summary>
        /// After stopping all other sources, starts capture on selectedCam in its first display
        /// mode. DetectedVideoFormatChanged is attached before the start, so a format report during
        /// start-up is handled. Frames reach ProcessDeckLinkImage through m_previewCallback. A card
        /// with no display modes becomes the selected device but is not started.
        /// </summary>
        private void StartDeckLinkCam(DeckLinkDevice selectedCam)
        {
            try
            {
                StopDirectShow();
                StopDeckLinkCam();
                StopAjaThread();
                m_bRecordLog = false;
                m_selectedDeckLinkDevice = selectedCam;
                List<DisplayModeEntry> displayModeEntries = new List<DisplayModeEntry>();
                foreach (DeckLinkAPI.IDeckLinkDisplayMode displayMode in m_selectedDeckLinkDevice.DisplayModes)
                {
                    displayModeEntries.Add(new DisplayModeEntry(displayMode));
                }
                if (displayModeEntries.Count != 0)
                {
                    m_selectedDeckLinkDevice.InputFormatChanged += DetectedVideoFormatChanged;
                    m_selectedDeckLinkDevice.StartCapture(displayModeEntries[0].displayMode.GetDisplayMode(), m_previewCallback, true);

                    Program.m_ctrl.FormatLine(m_sTAG, "Start DeckLink Camera: " + m_selectedDeckLinkDevice.DeviceName);
                }
            }
            catch (Exception e)
            {
                Program.m_ctrl.FormatLine(m_sTAG, "Failed to Start DeckLink Camera: " + m_selectedDeckLinkDevice.DeviceName + ", reason: " + e);
            }
        }

        /// <summary>
        /// Detaches the format handler before stopping capture, clears the selection, and aborts
        /// the render thread if one is set. Does nothing when neither is set.
        /// </summary>
        public void StopDeckLinkCam()
        {
            if (m_selectedDeckLinkDevice != null)
            {
                m_selectedDeckLinkDevice.InputFormatChanged -= DetectedVideoFormatChanged;
                m_selectedDeckLinkDevice.StopCapture();
                m_selectedDeckLinkDevice = null;
            }

            if (m_thrdDeckLinkRender != null)
            {
                m_thrdDeckLinkRender.Abort();
                m_thrdDeckLinkRender = null;
            }
        }

        /// <summary>
        /// Marks the format as changed and drops the ring buffer and the width history.
        /// ProcessDeckLinkImage then publishes nothing until three frames of one width have arrived
        /// and it has built new buffers.
        /// </summary>
        private void DetectedVideoFormatChanged(object sender, DeckLinkDeviceInputFormatEventArgs e)
        {
            Program.m_ctrl.FormatLine(m_sTAG, "Detected DeckLink Video Format Changed, displaymode: " + e.displayMode);
            bCamFormatChanged = true;
            CamFrameBuffer = null;
            TempCamBufferSize.Clear();
        }

        /// <summary>
        /// Frame handler that converts each frame to BGRA and keeps BgraFrameQueue short by
        /// dropping the oldest frame whenever it holds more than ten; it publishes nothing.
        /// </summary>
        private void ProcessDeckLinkImage_bak(object sender, EventArgs e)
        {
            try
            {
                if (!m_bRecordLog)
                {
                    Program.m_ctrl.FormatLine(m_sTAG, "In callback DeckLinkFrameArrived");
                    m_bRecordLog = true;
                }
                bool result;
                DeckLinkAPI.IDeckLinkVideoFrame receivedFrame;

                result = m_previewCallback.DeckLinkFrameQueue.TryDequeue(out receivedFrame);
                if (result)
                {
                    DeckLinkAPI.IDeckLinkVideoFrame convertedFrame = m_frameConverter.ConvertFrame(receivedFrame);
                    if (BgraFrameQueue.Count > 10)
                    {
                        DeckLinkAPI.IDeckLinkVideoFrame droppedFrame;
                        BgraFrameQueue.TryDequeue(out droppedFrame);
                    }
                    BgraFrameQueue.Enqueue(convertedFrame);
                }

            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine(m_sTAG, "Failed to process DeckLink image: " + ex);
            }
        }

        /// <summary>
        /// RenderFrame handler for the DeckLink preview: takes one frame from the callback's queue,
        /// converts it to BGRA and publishes it at full size to the save and scaling fields. After
        /// a format change, it waits for three frames of the same width before allocating four
        /// bitmaps of that size, which are then reused in turn. Does nothing when the callback's
        /// queue is empty.
        /// </summary>
        private void ProcessDeckLinkImage(object sender, EventArgs e)
        {
            try
            {
                if (!m_bRecordLog)
                {
                    Program.m_ctrl.FormatLine(m_sTAG, "In callback DeckLinkFrameArrived");
                    m_bRecordLog = true;
                }
                bool result;
                DeckLinkAPI.IDeckLinkVideoFrame receivedFrame;

                result = m_previewCallback.DeckLinkFrameQueue.TryDequeue(out receivedFrame);
                if (result)
                {
                    DeckLinkAPI.IDeckLinkVideoFrame convertedFrame = m_frameConverter.ConvertFrame(receivedFrame);
                    // The converted frame is queued and dequeued at once, so DataFrame is this
                    // frame when the queue was empty and otherwise the oldest queued one.
                    BgraFrameQueue.Enqueue(convertedFrame);
                    bool bDeQBgraFrameQueueOK = false;
                    DeckLinkAPI.IDeckLinkVideoFrame DataFrame = null;
                    try
                    {
                        bDeQBgraFrameQueueOK = BgraFrameQueue.TryDequeue(out DataFrame);
                        if (bCamFormatChanged && bDeQBgraFrameQueueOK)
                        {
                            int nCamWidth = DataFrame.GetWidth();
                            // Widths are stacked while bCamFormatChanged is set, and a differing
                            // width clears the stack first. For widths 1920, 3840, 3840, 3840 the
                            // stack goes [1920], [3840], [3840, 3840], [3840, 3840, 3840], and the
                            // buffers are built only at the third equal width.
                            if (TempCamBufferSize.Count == 0)
                            {
                                TempCamBufferSize.Push(nCamWidth);
                            }
                            else
                            {
                                if (TempCamBufferSize.Peek() != nCamWidth)
                                {
                                    TempCamBufferSize.Clear();
                                }
                                TempCamBufferSize.Push(nCamWidth);
                            }

                            if (TempCamBufferSize.Count == 3)
                            {
                                // Four slots of the stable frame size are allocated. Clearing
                                // bCamFormatChanged stops any further widths from being stacked.
                                CamFrameBuffer = new List<Bitmap>()
                                {
                                    new Bitmap(nCamWidth, DataFrame.GetHeight()),
                                    new Bitmap(nCamWidth, DataFrame.GetHeight()),
                                    new Bitmap(nCamWidth, DataFrame.GetHeight()),
                                    new Bitmap(nCamWidth, DataFrame.GetHeight())
                                };
                                bCamFormatChanged = false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Program.m_ctrl.FormatLine("ThrdDeckLinkRender1", ex.StackTrace + ": " + ex);
                    }

                    try
                    {

                        if (CamFrameBuffer != null & bDeQBgraFrameQueueOK && DataFrame != null)
                        {
                            IntPtr outBytes;
                            DataFrame.GetBytes(out outBytes);
                            // The Bitmap wraps the card's BGRA bytes in place with the frame's row
                            // stride. Format32bppArgb keeps its bytes in B, G, R, A order, which
                            // matches BGRA. The wrapper lives only for the copy into the ring
                            // slot.
                            using (Bitmap bmpFrame = new Bitmap(DataFrame.GetWidth(), DataFrame.GetHeight(), DataFrame.GetRowBytes(), PixelFormat.Format32bppArgb, outBytes))
                            {
                                FastBitmap.CopyPixels(bmpFrame, CamFrameBuffer[m_CamFrameBufferIndex]);
                                bmpFrame.Dispose();
                                lock (Program.m_ctrl.m_lockerBmpDwScale)
                                {
                                    // The slot itself, not a copy, goes to the scaling queue and
                                    // m_bmpDWScale, while m_bmpSave gets a clone. The same slot is
                                    // written again four frames later.
                                    m_queBmpSrc.Enqueue(CamFrameBuffer[m_CamFrameBufferIndex]);
                                    Program.m_ctrl.m_bmpDWScale = CamFrameBuffer[m_CamFrameBufferIndex];
                                }
                                lock (Program.m_ctrl.m_lockerBmpSave)
                                {
                                    Program.m_ctrl.m_bmpSave = (Bitmap)CamFrameBuffer[m_CamFrameBufferIndex].Clone();
                                }
                                m_dtUpdatePic = DateTime.Now;
                                // Camera and display resolutions are both set to the full frame
                                // size, because DeckLink frames are not reduced here.
                                Program.m_ctrl.m_nCamResolutionW = CamFrameBuffer[m_CamFrameBufferIndex].Width;
                                Program.m_ctrl.m_nCamResolutionH = CamFrameBuffer[m_CamFrameBufferIndex].Height;
                                Program.m_ctrl.m_nDisplayResolutionW = CamFrameBuffer[m_CamFrameBufferIndex].Width;
                                Program.m_ctrl.m_nDisplayResolutionH = CamFrameBuffer[m_CamFrameBufferIndex].Height;

                                // Same preview rule as the AJA path; the 10 ms pause comes before
                                // the newest m_bmpSave is posted to the UI thread.
                                if (m_bSelectVideo && !m_bStartCpt)
                                {
                                    System.Threading.Thread.Sleep(10);
                                    lock (Program.m_ctrl.m_lockerBmpSave)
                                    {
                                        this.BeginInvoke((Action)(() => m_pbCamView.Image = Program.m_ctrl.m_bmpSave));
                                    }
                                }
                            }
                            // The ring index advances only after a frame was published, wrapping
                            // from 3 back to 0.
                            m_CamFrameBufferIndex = (m_CamFrameBufferIndex + 1) % 4;
                        }
                        // Every frame taken from the callback queue ends with a 5 ms pause on the
                        // thread that raised RenderFrame.
                        System.Threading.Thread.Sleep(5);
                    }
                    catch (Exception ex)
                    {
                        Program.m_ctrl.FormatLine("ThrdDeckLinkRender2", ex.StackTrace + ": " + ex);
                    }
                }


            }
            catch (Exception ex)
            {
                Program.m_ctrl.FormatLine(m_sTAG, "Failed to process DeckLink image: " + ex);
            }
        }
        #endregion Hardware Control
    }
}
