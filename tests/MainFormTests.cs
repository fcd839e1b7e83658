/*
 * Drives a CMainForm through its projector list: reading the saved list at start, the key lock
 * that gates the editing and power buttons, registering, editing and deleting rows, and writing
 * the list on exit. Tests assert on grid cells, on form.Action.ProjectorList and on SetupData.xml
 * and its backup SetupData.xbak. Several compare the exact list returned by the run or by an
 * answered click with the expected messages, so one extra or missing message fails them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace プロジェクタ自動OFF.Tests
{
    /// <summary>
    /// The main form's jobs, clicked as a user clicks them.
    /// </summary>
    public class MainFormTests
    {
        [Fact]
        public void Start_LoadsSavedListIntoGridAndLocksKeys()
        {
            Ui.Reset(Ui.Data("会議室A"), Ui.Data("会議室B"));
            // With 1.2.0 in LatestVersion.txt the start itself is expected to show the
            // newer-version message, checked once the run is over.
            File.WriteAllText(Path.Combine(Ui.DataDir, "LatestVersion.txt"), "1.2.0");
            List<string> messages = Ui.Run(form =>
            {
                DataGridView grid = Ui.Grid(form);
                Assert.Equal(new[] { "会議室A", "会議室B" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["C_名称"].Value));
                // C_No counts from 1: the row at index 1 must show 2.
                Assert.Equal(2, Ui.Cell(form, 1, "C_No"));
                Assert.False(Ui.Find<Button>(form, "B_登録").Enabled);
                Assert.True(Ui.Find<Button>(form, "B_全数調査").Enabled);
                Assert.Contains("opened", File.ReadAllText(Path.Combine(Ui.DataDir, "SystemLog.txt")));
            });
            Assert.Equal(new[] { "新しいバージョン 1.2.0 があります。" }, messages);
        }

        [Fact]
        public void KeyLock_UncheckedEnablesEditingAndPower()
        {
            Ui.Reset();
            Ui.Run(form =>
            {
                Ui.Unlock(form);
                Assert.All(new[] { "B_登録", "B_変更", "B_削除", "B_電源ON", "B_電源OFF" }, b => Assert.True(Ui.Find<Button>(form, b).Enabled));
            });
        }

        [Fact]
        public void Register_AddsProjectorToGridAndList()
        {
            Ui.Reset();
            Ui.Run(form =>
            {
                Ui.Unlock(form);
                Ui.Answer(() => Ui.Click(form, "B_登録"), Ui.Enter("ホール", "127.0.0.1", "1"));
                Assert.Equal("ホール", Ui.Grid(form).Rows.Cast<DataGridViewRow>().Single().Cells["C_名称"].Value);
                // The port typed as the text 1 must reach ProjectorData.PortNo as the number 1.
                Assert.Equal(1, form.Action.ProjectorList.Single().ProjectorData.PortNo);
            });
        }

        /// <summary>
        /// An empty address and a port of 0 or abc each give exactly one message and add nothing to
        /// the list or the grid; 0 and abc share a message, so a port of zero counts as not set.
        /// </summary>
        [Theory]
        [InlineData("", "4352", "IPアドレスが設定されていません。")]
        [InlineData("127.0.0.1", "0", "ポート番号が設定されていません。")]
        [InlineData("127.0.0.1", "abc", "ポート番号が設定されていません。")]
        public void Register_RejectsMissingAddressOrPort(string ip, string port, string message)
        {
            Ui.Reset();
            Ui.Run(form =>
            {
                Ui.Unlock(form);
                Assert.Equal(new[] { message }, Ui.Answer(() => Ui.Click(form, "B_登録"), Ui.Enter("x", ip, port)));
                Assert.Empty(form.Action.ProjectorList);
                Assert.Equal(0, Ui.Grid(form).Rows.Count);
            });
        }

        [Fact]
        public void Edit_RewritesSelectedRow()
        {
            Ui.Reset(Ui.Data("旧"), Ui.Data("他"));
            Ui.Run(form =>
            {
                Ui.Unlock(form);
                Ui.Select(form, 0);
                CProjector projector = form.Action.ProjectorList[0];
                Ui.Answer(() => Ui.Click(form, "B_変更"), Ui.Enter("新", "127.0.0.2", "2"));
                Assert.Equal("新", Ui.Cell(form, 0, "C_名称"));
                Assert.Equal("127.0.0.2", projector.ProjectorData.IpAddress);
                // Editing must change the CProjector already at index 0 in place, not replace it
                // with a new object.
                Assert.Same(projector, form.Action.ProjectorList[0]);
            });
        }

        [Theory]
        [InlineData(new int[0])]
        [InlineData(new[] { 0, 1 })]
        public void Edit_NeedsExactlyOneSelectedRow(int[] rows)
        {
            Ui.Reset(Ui.Data("A"), Ui.Data("B"));
            Ui.Run(form =>
            {
                Ui.Unlock(form);
                Ui.Select(form, rows);
                // With no rows or two rows selected only the not-selected message may appear; the
                // lambda fails the test if it is ever given a dialog.
                Assert.Equal(new[] { "プロジェクタが選択されていません。" }, Ui.Answer(() => Ui.Click(form, "B_変更"), f => Assert.Fail("dialog opened")));
            });
        }

        [Fact]
        public void Delete_RemovesSelectedProjectors()
        {
            Ui.Reset(Ui.Data("A"), Ui.Data("B"), Ui.Data("C"));
            Ui.Run(form =>
            {
                Ui.Unlock(form);
                // Rows 0 and 2, not next to each other, are both removed by one click, leaving
                // only B.
                Ui.Select(form, 0, 2);
                Ui.Click(form, "B_削除");
                Assert.Equal("B", form.Action.ProjectorList.Single().ProjectorData.Name);
                Assert.Equal(1, Ui.Grid(form).Rows.Count);
            });
        }

        [Fact]
        public void ExitMenu_SavesListThatNextStartReadsBack()
        {
            Ui.Reset(Ui.Data("A"));
            Ui.Run(form =>
            {
                Ui.Unlock(form);
                Ui.Answer(() => Ui.Click(form, "B_登録"), Ui.Enter("B", "127.0.0.1", "1"));
                Ui.Menu(form, "アプリケーションの終了ToolStripMenuItem");
                Assert.True(form.IsDisposed);
            });
            // After the exit the new entry B must be in SetupData.xml but not in SetupData.xbak,
            // so the backup holds the list as it was before this save.
            Assert.Contains("<Name>B</Name>", File.ReadAllText(Ui.DataFile("SetupData.xml")));
            Assert.DoesNotContain("<Name>B</Name>", File.ReadAllText(Ui.DataFile("SetupData.xbak")));
            // A second run on the same files must read back A and B in their order.
            Ui.Run(form => Assert.Equal(new[] { "A", "B" }, form.Action.ProjectorList.Select(p => p.ProjectorData.Name)));
        }

        [Fact]
        public void Close_WithoutChangesLeavesFileAlone()
        {
            Ui.Reset(Ui.Data("A"));
            Ui.Run(form => { });
            // With nothing changed the run must not write a backup.
            Assert.False(File.Exists(Ui.DataFile("SetupData.xbak")));
        }

        [Fact]
        public void Start_BrokenFileFallsBackToBackup()
        {
            Ui.Reset(Ui.Data("控え"));
            File.Copy(Ui.DataFile("SetupData.xml"), Ui.DataFile("SetupData.xbak"));
            File.WriteAllText(Ui.DataFile("SetupData.xml"), "<壊れた");
            // The main file is broken XML and the backup holds 控え, so the row must come from the
            // backup, with exactly one entry in the list the run returns.
            Assert.Single(Ui.Run(form => Assert.Equal("控え", Ui.Cell(form, 0, "C_名称"))));
        }

        [Fact]
        public void Start_BrokenFileAndBackupStopsWithEmptyList()
        {
            Ui.Reset();
            File.WriteAllText(Ui.DataFile("SetupData.xml"), "<壊れた");
            File.WriteAllText(Ui.DataFile("SetupData.xbak"), "<壊れた");
            // With both files broken the list must stay empty and the run must return two entries.
            Assert.Equal(2, Ui.Run(form => Assert.Empty(form.Action.ProjectorList)).Count);
        }
    }
}
