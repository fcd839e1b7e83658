// Stand-in for the maker's shared library DllShare (not available here): the program's shared data,
// the about-box base and the version checks, written from the program's callers. The maker's update
// server is replaced by LatestVersion.txt in the user data folder.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DllShare
{
    public class CShareData
    {
        /// <summary>
        /// The support page's address: a placeholder of this stand-in.
        /// </summary>
        public static string SupportWebAddress = "https://example.com/support";

        public string Name;
        public string Version;
        public string Date;
        public int CopyrightYear;

        /// <summary>
        /// Keeps name, version, date and first copyright year; the other values are taken as given.
        /// </summary>
        public CShareData(string name, string version, string date, int copyrightYear, string code1, string code2, int value1, int value2, int value3)
        {
            Name = name;
            Version = version;
            Date = date;
            CopyrightYear = copyrightYear;
        }

        /// <summary>
        /// What the maker's library checks on opening is not known: this only logs the opening.
        /// </summary>
        public void OpenCheck()
        {
            CSystemLog.WriteMessage(Name + " " + Version + " opened");
        }
    }

    /// <summary>
    /// About-box base: icon, name, version, date, copyright year and an OK button.
    /// </summary>
    public class CVersionDlg : Form
    {
        protected PictureBox PB_Icon = new PictureBox { Location = new Point(12, 12), Size = new Size(64, 64), SizeMode = PictureBoxSizeMode.Zoom };
        private readonly Label L_Text = new Label { Location = new Point(88, 12), Size = new Size(260, 70) };
        private readonly Button B_OK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(271, 92), Size = new Size(75, 23) };

        public CVersionDlg()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Text = "バージョン情報";
            AcceptButton = B_OK;
            Controls.AddRange(new Control[] { PB_Icon, L_Text, B_OK });
        }

        public void InitSet(CShareData shareData)
        {
            L_Text.Text = shareData.Name + "\nVersion " + shareData.Version + "\n" + shareData.Date + "\nCopyright (C) " + shareData.CopyrightYear;
        }

        public static void ViewManual()
        {
            Process.Start(CShareData.SupportWebAddress + "/manual");
        }

        /// <summary>
        /// Opens a mail to report a fault, its subject naming the program and its version.
        /// </summary>
        public static void ErrorReportReq(CShareData shareData)
        {
            Process.Start("mailto:support@example.com?subject=" + Uri.EscapeDataString(shareData.Name + " " + shareData.Version + " 不具合報告"));
        }
    }

    public static class CVersionCheckDlg
    {
        public static void Check(CShareData shareData)
        {
            Version latest = GetLatestVersion();
            if (latest == null)
            {
                MessageBox.Show("最新バージョンの情報を取得できませんでした。");
            }
            else if (!NewerCheck(shareData, latest))
            {
                MessageBox.Show("最新のバージョンです。");
            }
        }

        /// <summary>
        /// The latest version written in LatestVersion.txt in the user data folder, or null.
        /// </summary>
        internal static Version GetLatestVersion()
        {
            string path = Path.Combine(CApp.GetUserAppDataPath(), "LatestVersion.txt");
            Version latest;
            return File.Exists(path) && Version.TryParse(File.ReadAllText(path).Trim(), out latest) ? latest : null;
        }

        /// <summary>
        /// Tells of the latest version when it is newer than the running one.
        /// </summary>
        internal static bool NewerCheck(CShareData shareData, Version latest)
        {
            if (latest <= new Version(shareData.Version))
            {
                return false;
            }
            MessageBox.Show("新しいバージョン " + latest + " があります。");
            return true;
        }
    }

    public static class CAutoVersionCheck
    {
        public static void Check(CShareData shareData)
        {
            Version latest = CVersionCheckDlg.GetLatestVersion();
            if (latest != null)
            {
                CVersionCheckDlg.NewerCheck(shareData, latest);
            }
        }
    }
}
