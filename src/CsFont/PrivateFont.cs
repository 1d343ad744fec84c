/*
 * Loads three embedded font resources into a PrivateFontCollection that other code reads through
 * the static pfc field. The bytes of each font are copied into unmanaged memory. That same buffer
 * is registered with GDI through AddFontMemResourceEx and added to the GDI+ collection. pfc holds
 * an empty collection until a PrivateFont is constructed, because only the constructor fills it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing.Text;

namespace CsFont {
    public class PrivateFont {
        #region CONSTRUCTOR
        public PrivateFont() {
            pfc = PrivateFont.LoadFont();
        }
        #endregion

        #region PUBLIC METHODS
        public static PrivateFontCollection LoadFont() {
            PrivateFontCollection font = new PrivateFontCollection();
            byte[][] fontBytes = new byte[][] {
                VPTool.Properties.Resources.Roboto_Regular,
                VPTool.Properties.Resources.Roboto_Medium,
                VPTool.Properties.Resources.Roboto_Bold
            };

            try {
                foreach (byte[] fontByte in fontBytes) {
                    int nLen = fontByte.Length;
                    // The buffer is recorded in fontMemory and nothing here frees it, so the
                    // memory stays allocated after the loop for both registrations.
                    IntPtr pFont = Marshal.AllocCoTaskMem(nLen);
                    Marshal.Copy(fontByte, 0, pFont, nLen);

                    uint cnt = 0;
                    AddFontMemResourceEx(pFont, (uint)nLen, IntPtr.Zero, ref cnt);
                    font.AddMemoryFont(pFont, nLen);

                    fontMemory.Add(pFont);
                }

            } catch (Exception ee) {
                // Any failure ends the loop, and the returned collection keeps whichever fonts
                // were added before it.
                Console.WriteLine(ee);
            }
            return font;
        }
        #endregion

        #region PUBLIC VARIABLES
        public static PrivateFontCollection pfc = new PrivateFontCollection();
        private static readonly List<IntPtr> fontMemory = new List<IntPtr>();
        [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr AddFontMemResourceEx(IntPtr pbFont, uint cbFont, IntPtr pdv, [System.Runtime.InteropServices.In] ref uint pcFonts);
        #endregion
    }
}
