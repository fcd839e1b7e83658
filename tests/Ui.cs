using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace プロジェクタ自動OFF.Tests
{
    /// <summary>
    /// Runs the main form as Main does, on its own UI thread, in a user data folder of the tests, and
    /// answers the dialogs and message boxes it opens so no test waits on a person.
    /// </summary>
    internal static class Ui
    {
        internal static readonly string Root = Path.Combine(Path.GetTempPath(), "ProjectorAutoOffTests" + Process.GetCurrentProcess().Id);
        internal static readonly string Bin = Path.Combine(Root, "bin");
        internal static readonly string DataDir;
        /// <summary>
        /// Every form runs on this one UI thread, as in the program: the async exchange returns to
        /// the thread of the first form.
        /// </summary>
        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

        static Ui()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("PATH", Bin + ":" + Environment.GetEnvironmentVariable("PATH"));
            DataDir = DllShare.CApp.GetUserAppDataPath();
            Thread thread = new Thread(() =>
            {
                foreach (Action work in Work.GetConsumingEnumerable())
                {
                    work();
                }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Runs act and returns the address that it opened with Process.Start. Mono first runs a
        /// program found on PATH under the address's own name (and then starts no URL handler), so a
        /// recorder is put there.
        /// </summary>
        internal static string Opened(string address, Action act)
        {
            string recorder = Bin + "/" + address;
            string record = Path.Combine(Root, "opened.txt");
            File.Delete(record);
            Directory.CreateDirectory(Path.GetDirectoryName(recorder));
            File.WriteAllText(recorder, "#!/bin/sh\necho \"$0\" > '" + record + "'\n");
            Process.Start("chmod", "+x '" + recorder + "'").WaitForExit();
            try
            {
                act();
                Pump(() => File.Exists(record) && File.ReadAllText(record).Length > 0);
                return File.ReadAllText(record).Trim().Substring(Bin.Length + 1);
            }
            finally
            {
                Directory.Delete(Bin, true);
            }
        }

        internal static string DataFile(string name)
        {
            return Path.Combine(DataDir, "DATA", name);
        }

        /// <summary>
        /// Clears the user data folder, then writes the given projectors as the saved list.
        /// </summary>
        internal static void Reset(params CProjectorData[] saved)
        {
            Directory.Delete(DataDir, true);
            Directory.CreateDirectory(Path.Combine(DataDir, "DATA"));
            if (saved.Length > 0)
            {
                CDataBackup.SaveFile(saved.Select(d => new CProjector(d)).ToList());
            }
        }

        internal static CProjectorData Data(string name, string ip = "127.0.0.1", int port = 1)
        {
            return new CProjectorData { Name = name, IpAddress = ip, PortNo = port, Password = "" };
        }

        /// <summary>
        /// Shows a new main form on the UI thread, waits for Shown, runs body and closes the form if body left it open;
        /// returns the messages shown while starting.
        /// </summary>
        internal static List<string> Run(Action<CMainForm> body)
        {
            Exception error = null;
            List<string> messages = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                Work.Add(() =>
                {
                    try
                    {
                        CMainForm form = new CMainForm();
                        messages = Answer(form.Show);
                        Pump(() => Find<CheckBox>(form, "CB_キーロック").Checked);
                        body(form);
                        if (!form.IsDisposed)
                        {
                            form.Close();
                        }
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
            return messages;
        }

        /// <summary>
        /// Pumps the UI thread's messages until done returns true; fails after ten seconds.
        /// </summary>
        internal static void Pump(Func<bool> done, int ms = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            Application.DoEvents();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < ms, "timed out");
                Thread.Sleep(10);
                Application.DoEvents();
            }
        }

        internal static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        internal static void Click(Control form, string name)
        {
            Find<Button>(form, name).PerformClick();
        }

        internal static void Menu(Form form, string name)
        {
            form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).Single(i => i.Name == name).PerformClick();
        }

        internal static void Unlock(Form form)
        {
            Find<CheckBox>(form, "CB_キーロック").Checked = false;
        }

        internal static object Cell(Form form, int row, string column)
        {
            return Grid(form).Rows[row].Cells[column].Value;
        }

        internal static DataGridView Grid(Form form)
        {
            return Find<DataGridView>(form, "DGV_ProjectorList");
        }

        internal static void Select(Form form, params int[] rows)
        {
            DataGridView grid = Grid(form);
            grid.ClearSelection();
            foreach (int row in rows)
            {
                grid.Rows[row].Selected = true;
            }
        }

        /// <summary>
        /// Runs act while a watcher answers what it opens on the UI thread: each message box is
        /// closed and its text returned; the newest other dialog is handed to answer once, and
        /// cancelled if still open later.
        /// </summary>
        internal static List<string> Answer(Action act, Action<Form> answer = null)
        {
            List<string> messages = new List<string>();
            HashSet<Form> answered = new HashSet<Form>();
            bool done = false;
            Action check = () =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null)
                {
                    return;
                }
                FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null)
                {
                    messages.Add((string)text.GetValue(dialog));
                    dialog.DialogResult = DialogResult.OK;
                }
                else if (answer != null && answered.Add(dialog))
                {
                    answer(dialog);
                }
                else
                {
                    dialog.DialogResult = DialogResult.Cancel;
                }
            };
            // A form timer does not tick again while its handler waits in a dialog, so a thread
            // posts each check to the UI thread, where the innermost message loop runs it.
            using (Control ui = new Control())
            {
                ui.CreateControl();
                Thread watcher = new Thread(() =>
                {
                    while (!done)
                    {
                        Thread.Sleep(50);
                        ui.BeginInvoke(check);
                    }
                });
                watcher.Start();
                try
                {
                    act();
                }
                finally
                {
                    done = true;
                    watcher.Join();
                    Application.DoEvents();
                }
            }
            return messages;
        }

        /// <summary>
        /// Fills the projector dialog's name, address and port, then clicks OK.
        /// </summary>
        internal static Action<Form> Enter(string name, string ip, string port)
        {
            return dlg =>
            {
                Find<TextBox>(dlg, "TB_表示名称").Text = name;
                Find<TextBox>(dlg, "TB_IPアドレス").Text = ip;
                Find<TextBox>(dlg, "TB_ポート番号").Text = port;
                Click(dlg, "B_OK");
            };
        }
    }
}
