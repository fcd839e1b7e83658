/*
 * Clicks each help menu item on a CMainForm and checks the result: the version dialog's labels,
 * picture and icon, the escaped address each link item leads to, and the update check's message as
 * LatestVersion.txt changes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace プロジェクタ自動OFF.Tests
{
    /// <summary>
    /// The ヘルプ menu's items, clicked on the main form.
    /// </summary>
    public class HelpMenuTests
    {
        [Fact]
        public void VersionInfo_ShowsNameVersionDateAndIcon()
        {
            Ui.Reset();
            Ui.Run(form => Ui.Answer(() => Ui.Menu(form, "バージョン情報ToolStripMenuItem"), dlg =>
            {
                string text = string.Join("\n", dlg.Controls.OfType<Label>().Select(l => l.Text));
                // The expected texts are sought in all labels joined by newlines, so any label may
                // hold any of them.
                Assert.All(new[] { "プロジェクタ自動OFF", "1.1.1", "2020/12/29", "2015" }, s => Assert.Contains(s, text));
                Assert.NotNull(dlg.Controls.OfType<PictureBox>().Single().Image);
                Assert.NotNull(dlg.Icon);
                dlg.DialogResult = DialogResult.OK;
            }));
        }

        [Theory]
        [InlineData("取扱説明書ToolStripMenuItem", "https://example.com/support/manual")]
        [InlineData("サポートページToolStripMenuItem", "https://example.com/support")]
        [InlineData("不具合報告ToolStripMenuItem", "mailto:support@example.com?subject=プロジェクタ自動OFF 1.1.1 不具合報告")]
        public void HelpItem_OpensItsAddress(string item, string address)
        {
            Ui.Reset();
            // Escaping the expected value turns the spaces and the Japanese subject of the mail
            // link into percent escapes, so it is compared in escaped form.
            address = Uri.EscapeUriString(address);
            Ui.Run(form => Assert.Equal(address, Ui.Opened(address, () => Ui.Menu(form, item))));
        }

        [Fact]
        public void VersionUpCheck_TellsOfNewerVersion()
        {
            Ui.Reset();
            File.WriteAllText(Path.Combine(Ui.DataDir, "LatestVersion.txt"), "1.1.0");
            Ui.Run(form =>
            {
                Assert.Equal(new[] { "最新のバージョンです。" }, Ui.Answer(() => Ui.Menu(form, "バージョンアップチェックToolStripMenuItem")));
                // 1.1.0 gives the up-to-date message; rewriting the file inside the same run must
                // change the answer, which holds only if it is read again on each click.
                File.WriteAllText(Path.Combine(Ui.DataDir, "LatestVersion.txt"), "1.2.0");
                Assert.Equal(new[] { "新しいバージョン 1.2.0 があります。" }, Ui.Answer(() => Ui.Menu(form, "バージョンアップチェックToolStripMenuItem")));
            });
        }
    }
}
