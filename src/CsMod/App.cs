/*
 * Application base class on top of Mod. init checks that the app resource folder exists and that
 * the primary screen is at least 1280 by 768. initLang loads key/text pairs from a per-language
 * XML file for getLangStr. initReg keeps a per-user registry branch under Software holding a
 * one-time random id and a last-start time that must move forward, and getRegStr reads values from
 * that branch. All of these read settings from m_dicBak, so Language must be set before initLang,
 * and Corporation and Application name before initReg or getRegStr. The rest XOR-scrambles text to
 * and from files and appends log lines.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.Win32;
using System.Xml;
namespace CsMod
{ // App
    //============================================================
    /// <summary>
    /// アプリケーション　メインクラス。
    /// </summary>
    public class App : Mod
    { // App
        //------------------------------------------------------------
        // Variables
        // key, value
        protected Dictionary<string, string> m_dicLang = new Dictionary<string, string>();

        public bool m_bIsModified = false;
        public Dictionary<string, string> m_dicProj = new Dictionary<string, string>();
        //------------------------------------------------------------
        // Constructor, initialize and entry
        public App()
        {
            m_dicBak["Name"] = "Application";
            // Language picks the file initLang reads, app\lang\<Language>.xml; with this default
            // that is app\lang\chs.xml.
            m_dicBak["Language"] = "chs";
        }
        /// <summary>
        /// 初回のみ呼び出される。
        /// </summary>
        /// <returns>起動許可
        /// </returns>
        public override int init() 
        {	
            var sPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app");

            if (!Directory.Exists(sPath))
            {
                sPath = "The resource files do not exist.";
                MessageBox.Show(sPath);

                // Return code: 1 when either the folder check or the screen check fails, 6 when
                // both pass; the message box has already been shown by then.
                return 1;
            }
            // Each dimension is checked on its own, so a 1366 by 720 screen fails on height alone.
            if (Screen.PrimaryScreen.Bounds.Width < 1280 || Screen.PrimaryScreen.Bounds.Height < 768)
            {
                var msg = "Screen resolution is not valid.";
                sPath = "Minimum screen width(pixel)";
                sPath = string.Format("{0}: {1}", sPath, 1280);
                msg = string.Format("{0}\r\n{1}", msg, sPath);
                sPath = "Minimum screen height(pixel)";
                sPath = string.Format("{0}: {1}", sPath, 768);
                msg = string.Format("{0}\r\n{1}", msg, sPath);
                MessageBox.Show(msg);

                return 1;
            }
            //	Success
            return 6;
        }
        /// <summary>
        /// XML ファイルから言語リソースを読み出す
        /// </summary>
        /// <returns></returns>
        public bool initLang()
        {
            string msg;
            string sKey;
            string sVal;
            string sPath = string.Format(@"app\lang\{0}.xml", m_dicBak["Language"]);
            string sPathFull = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sPath);

            if (!File.Exists(sPathFull))
            {
                msg = string.Format("File is not found. path={0}", sPath);
                Debug.WriteLine(msg);
                return false;
            }
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                xmldoc.XmlResolver = null;
                xmldoc.Load(sPathFull);

                // Expected layout is a root element whose children each hold entries carrying a
                // key attribute, with the text as inner text. A missing root, or an entry without
                // a key attribute, throws inside the try and returns false, keeping the entries
                // read so far.
                var roots = xmldoc.SelectSingleNode("root").ChildNodes;
                for (int i = 0; i < roots.Count; i++)
                {
                    // chain
                    var chain = roots[i];
                    var chainNodes = chain.ChildNodes;
                    for (int j = 0; j < chainNodes.Count; j++)
                    {
                        var chainNode = chainNodes[j];
                        sKey = chainNode.Attributes["key"].Value;
                        sVal = chainNode.InnerText;
                        // A repeated key overwrites the earlier text, and entries from earlier
                        // calls stay in the dictionary.
                        m_dicLang[sKey] = sVal;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.StackTrace + ":" + e.Message);
                return false;
            }

            return true;
        }
        public string getLangStr(string sKey)
        {
            string msg;
            string sVal = sKey;

            // A missing key returns the key itself, so untranslated text shows its key instead of
            // failing.
            try { sVal = m_dicLang[sKey]; }
            catch (KeyNotFoundException)
            {
                msg = string.Format("Key is not found. key={0}", sKey);
                Debug.WriteLine(msg);
            }

            return sVal;
        }
        public string getRegStr(string sKey)
        {
            var ret = "";
            // The branch must already exist, as created by initReg; this method does not create
            // it. A name that is absent gives null.
            var keySoft = Registry.CurrentUser.OpenSubKey("Software", true);
            var keyCorp = keySoft.OpenSubKey(m_dicBak["Corporation"], true);
            var keyApp = keyCorp.OpenSubKey(m_dicBak["Application name"], true);
            ret = (string)keyApp.GetValue(sKey);

            return ret;
        }
        /// <summary>
        /// Returns false only when the stored start time is not earlier than now, for example after
        /// the clock is set back. In that case the stored time is left unchanged.
        /// </summary>
        public bool initReg()
        {
            const string sNameId = "Application idenfication";
            var sErrMsg = "";
            var sCorp = m_dicBak["Corporation"];
            var sApp = m_dicBak["Application name"];
            var keySoft = Registry.CurrentUser.OpenSubKey("Software", true);
            var keyCorp = keySoft.OpenSubKey(sCorp, true);
            // The handle returned by CreateSubKey is not kept, and the key is reopened with write
            // access for the SetValue calls below.
            if (keyCorp == null)
            {
                keySoft.CreateSubKey(sCorp);
                keyCorp = keySoft.OpenSubKey(sCorp, true);
            }
            var keyApp = keyCorp.OpenSubKey(sApp, true);
            if (keyApp == null)
            {
                keyCorp.CreateSubKey(sApp);
                keyApp = keyCorp.OpenSubKey(sApp, true);
            }

            // id at first startup
            var vId = keyApp.GetValue(sNameId);
            if (vId == null)
            {
                // Written only when absent, so the id stays the same on later starts. The "N"
                // format gives 32 hex digits with no hyphens.
                string id = Guid.NewGuid().ToString("N");
                keyApp.SetValue(sNameId, id);
            }

            // dt
            const string sNameDt = "Date";
            var dtNow = DateTime.Now;
            // The same en-US culture both formats and parses the time, so the stored text reads
            // back the same whatever the user's locale is.
            var culture = new System.Globalization.CultureInfo("en-US");

            var vDt = keyApp.GetValue(sNameDt);
            if (vDt == null)
            {
                string s1 = dtNow.ToString(culture);
                keyApp.SetValue(sNameDt, s1);
            }
            // Update the date if it is later than the stored one, otherwise fail.
            else
            {
                string s1 = (string)vDt;
                // A stored value that does not parse in this culture throws a FormatException,
                // which is not caught here.
                var dtRd = DateTime.Parse(s1, culture);
                var ret = DateTime.Compare(dtNow, dtRd);
                if (ret > 0)
                {
                    var s2 = dtNow.ToString(culture);
                    keyApp.SetValue(sNameDt, s2);
                }
                else
                {
                    sErrMsg = string.Format("dateNow={0}, dateRd={1}",
                        dtNow.ToString(culture), dtRd.ToString(culture));
                    Debug.WriteLine(sErrMsg);
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Each UTF-8 byte is XORed with the key bytes used in a cycle: with an n-byte key, byte i
        /// uses key byte i % n, so for n = 36, byte 40 uses key byte 4. decodeFile applies the same
        /// XOR, which reverses it as long as the key is unchanged.
        /// </summary>
        public void encodeFile(string sTxt, string sPath)
        {
            // convert
            byte[] arrKey = System.Text.Encoding.UTF8.GetBytes(ConstDef.sGuid);
            byte[] arrTxt = System.Text.Encoding.UTF8.GetBytes(sTxt);
            for (int i = 0; i < arrTxt.Length; i++)
            {
                int u = i % arrKey.Length;
                arrTxt[i] = (byte)(arrTxt[i] ^ arrKey[u]);
            }

            // write
            using (var fileStream = new FileStream(sPath, FileMode.Create, FileAccess.Write))
            {
                fileStream.Write(arrTxt, 0, arrTxt.Length);
            }
        }
        public string decodeFile(string sPath)
        {
            var ret = "";

            // read
            byte[] arrKey = System.Text.Encoding.UTF8.GetBytes(ConstDef.sGuid);
            using (var fileStream = new FileStream(sPath, FileMode.Open, FileAccess.Read))
            {
                byte[] arrTxt = new byte[fileStream.Length];
                fileStream.Read(arrTxt, 0, arrTxt.Length);
                for (int i = 0; i < arrTxt.Length; i++)
                {
                    int u = i % arrKey.Length;
                    arrTxt[i] = (byte)(arrTxt[i] ^ arrKey[u]);
                }
                ret = System.Text.Encoding.UTF8.GetString(arrTxt);
            }

            return ret;
        }
        public void writeLog(string sPath, string sLog)
        {
            try
            {
                // Opens in append mode, creating the file if needed. Any failure, such as a bad
                // path or a locked file, is silently ignored.
                using (StreamWriter sw = new StreamWriter(sPath, true))
                {
                    sw.WriteLine(sLog);
                }
            }
            catch
            {
                // nothing to do.
            }
        }
        /// <summary>
        /// Base version saves nothing and reports success.
        /// </summary>
        public virtual bool saveProj()
        {
            return true;
        }
    } // App
} // CsMod
