using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace VPTool
{
    public partial class Control
    {
        #region "Online update"
        /// <summary>
        /// The update needs the update server, so the check is whether its host answers on the
        /// port of m_sDownloadVersionJsonUrl.
        /// </summary>
        public bool CheckInternet()
        {
            try
            {
                Uri uri = new Uri(m_sDownloadVersionJsonUrl);
                using (TcpClient client = new TcpClient())
                {
                    return client.ConnectAsync(uri.Host, uri.Port).Wait(3000) && client.Connected;
                }
            }
            catch (Exception e)
            {
                FormatLine(m_sTAG, "CheckInternet: " + e.GetBaseException().Message);
                return false;
            }
        }

        /// <summary>
        /// Saves the version JSON, {"version": "a.b.c.d"}, to m_sDownloadVersionJsonPath and sets
        /// m_sCloudVersion from it. False, with m_sCloudVersion left empty, when either fails.
        /// </summary>
        public bool DownloadJsonFromUrl()
        {
            try
            {
                m_wcJson.DownloadFile(m_sDownloadVersionJsonUrl, m_sDownloadVersionJsonPath);
                m_sCloudVersion = (string)JObject.Parse(File.ReadAllText(m_sDownloadVersionJsonPath))["version"] ?? "";
                return m_sCloudVersion != "";
            }
            catch (Exception e)
            {
                FormatLine(m_sTAG, "DownloadJsonFromUrl: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// bCloud true: sVersion (the cloud's) is newer than the running version, so an update is
        /// there. bCloud false: the running version is newer than sVersion (the one that started
        /// the last update), so that update took.
        /// </summary>
        public bool CompareVersion(string sVersion, bool bCloud)
        {
            Version verRunning = new Version(m_sVersion);
            Version ver = new Version(sVersion);
            return bCloud ? ver > verRunning : verRunning > ver;
        }

        /// <summary>
        /// Size of the installer in whole megabytes, rounded up, for the dialogs' "MB" texts.
        /// </summary>
        public void GetFileSizeUrl()
        {
            try
            {
                WebRequest request = WebRequest.Create(m_sDownloadMSIUrl);
                request.Method = "HEAD";
                using (WebResponse response = request.GetResponse())
                {
                    m_nDownloadFileSize = (int)Math.Ceiling(response.ContentLength / 1048576.0);
                }
            }
            catch (Exception e)
            {
                FormatLine(m_sTAG, "GetFileSizeUrl: " + e.Message);
            }
        }

        /// <summary>
        /// Downloads the installer to m_sDownloadMSIPath and returns when it is done. Meanwhile
        /// m_nDownloadProgress follows it for the dialog's bar; it is 100 only after a whole
        /// download. CancelDownload ends it with false.
        /// </summary>
        public bool DownloadMsiFromUrl()
        {
            try
            {
                m_nDownloadProgress = 0;
                m_wcMsi = new WebClient();
                // progress events may come in any order from the thread pool: keep the highest
                m_wcMsi.DownloadProgressChanged += (sender, e) => m_nDownloadProgress = Math.Max(m_nDownloadProgress, Math.Min(99, e.ProgressPercentage));
                m_wcMsi.DownloadFileTaskAsync(new Uri(m_sDownloadMSIUrl), m_sDownloadMSIPath).Wait();
                m_nDownloadProgress = 100;
                return true;
            }
            catch (Exception e)
            {
                FormatLine(m_sTAG, "DownloadMsiFromUrl: " + e.GetBaseException().Message);
                return false;
            }
        }

        public void CancelDownload()
        {
            m_wcMsi.CancelAsync();
        }

        /// <summary>
        /// Starts Windows Installer on the downloaded package (msiexec is found on PATH) and marks
        /// the update, so the next start shows its result (ini keys Updated and PriVersion, which
        /// saveIni writes next).
        /// </summary>
        public bool RunInstallMSI()
        {
            try
            {
                Process.Start(new ProcessStartInfo("msiexec", "/i \"" + m_sDownloadMSIPath + "\"") { UseShellExecute = false });
                m_sPriVersion = m_sVersion;
                m_bHasUpdated = true;
                return true;
            }
            catch (Exception e)
            {
                FormatLine(m_sTAG, "RunInstallMSI: " + e.Message);
                return false;
            }
        }
        #endregion
    }
}
