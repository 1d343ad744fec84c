/*
 * Loads three font files embedded as application resources into a GDI+ private font collection, so
 * drawing code can make Font objects from them without installing them. LoadFont copies each
 * resource into unmanaged memory and registers that block. The constructor stores the result in
 * the static pfc field that other code reads, such as CardObj.paint with Families[0]. Until a
 * PrivateFont is constructed, pfc is the empty collection from its initializer.
 */
using System;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace CsFont
{
    // フォントの作成
    public class PrivateFont
    {
        /// <summary>
        /// Each construction replaces the shared collection for every reader.
        /// </summary>
        public PrivateFont()
        {
            //	外字フォント
            pfc = LoadFont();
        }

        // index into pfc.Families, in the order LoadFont adds the fonts
        public enum em
        {
            RobotoRegular = 0,
            Medium = 1,
            RobotoBold = 2
        }

        public static System.Drawing.Text.PrivateFontCollection pfc = new System.Drawing.Text.PrivateFontCollection();

        public static PrivateFontCollection LoadFont()
        {
            // pov1
            var pfc = new System.Drawing.Text.PrivateFontCollection();
            // If any step fails, the error is printed to the console and the collection comes back
            // holding only the fonts added before the failure, possibly none.
            try
            {
                int fontLength = VPTool.Properties.Resources.Roboto_Regular.Length;
                byte[] fontdata = VPTool.Properties.Resources.Roboto_Regular;
                // AddMemoryFont reads from an unmanaged pointer, so the managed bytes are first
                // copied into a CoTaskMem block of the same length.
                var data = Marshal.AllocCoTaskMem(fontLength);
                Marshal.Copy(fontdata, 0, data, fontLength);
                pfc.AddMemoryFont(data, fontLength);

                fontLength = VPTool.Properties.Resources.Roboto_Medium.Length;
                fontdata = VPTool.Properties.Resources.Roboto_Medium;
                data = Marshal.AllocCoTaskMem(fontLength);
                Marshal.Copy(fontdata, 0, data, fontLength);
                pfc.AddMemoryFont(data, fontLength);

                fontLength = VPTool.Properties.Resources.Roboto_Bold.Length;
                fontdata = VPTool.Properties.Resources.Roboto_Bold;
                data = Marshal.AllocCoTaskMem(fontLength);
                Marshal.Copy(fontdata, 0, data, fontLength);
                pfc.AddMemoryFont(data, fontLength);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            return pfc;
        }
    }
} // CsFont
