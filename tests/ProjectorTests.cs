using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Xunit;
using Projector = PJLinkProjector.PJLinkProjector;

namespace プロジェクタ自動OFF.Tests
{
    /// <summary>
    /// The PJLink exchange against the projector stand-in on 127.0.0.1, started from the main form's
    /// buttons and schedule.
    /// </summary>
    public class ProjectorTests
    {
        private static CProjectorData Data(string name, Projector projector)
        {
            return Ui.Data(name, port: projector.Port);
        }

        /// <summary>
        /// Pumps the form until done, then a little longer so a stray request would show.
        /// </summary>
        private static void Settle(Func<bool> done, int ms = 10000)
        {
            Ui.Pump(done, ms);
            Stopwatch watch = Stopwatch.StartNew();
            // The stopwatch starts only after done holds, so 300 ms always follow it; a request
            // sent in that time still lands in Requests and fails an exact-sequence assert.
            Ui.Pump(() => watch.ElapsedMilliseconds > 300);
        }

        /// <summary>
        /// Unlocks the keys, selects the first row and clicks the buttons.
        /// </summary>
        private static void Press(CMainForm form, params string[] buttons)
        {
            Ui.Unlock(form);
            Ui.Select(form, 0);
            foreach (string button in buttons)
            {
                Ui.Click(form, button);
            }
        }

        [Fact]
        public void PowerOn_SwitchesSelectedProjectorOn()
        {
            Projector pj = new Projector(0, null, 1200);
            Ui.Reset(Data("A", pj));
            Ui.Run(form =>
            {
                Press(form, "B_電源ON");
                Settle(() => "○".Equals(Ui.Cell(form, 0, "C_電源")));
            });
            Assert.True(pj.Power);
            // Turning on expects POWR 1 alone, with no lamp query after it, unlike turning off.
            Assert.Equal(new[] { "%1POWR 1" }, pj.Requests);
        }

        [Fact]
        public void PowerOff_SwitchesOffThenReadsLamps()
        {
            Projector pj = new Projector(0, null, 1200, 800) { Power = true };
            Ui.Reset(Data("A", pj));
            Ui.Run(form =>
            {
                Press(form, "B_電源OFF");
                // After POWR 0 the projector's Power is false, so LAMP ? gets 1200 0 800 0: the
                // wait ends when 800 reaches the second lamp cell, and the power cell must then be
                // empty.
                Settle(() => 800.Equals(Ui.Cell(form, 0, "C_ランプ2")));
                Assert.Equal(1200, Ui.Cell(form, 0, "C_ランプ1"));
                Assert.Equal("", Ui.Cell(form, 0, "C_電源"));
            });
            Assert.False(pj.Power);
            Assert.Equal(new[] { "%1POWR 0", "%1LAMP ?" }, pj.Requests);
        }

        [Fact]
        public void Survey_AsksSelectedProjectorOnly()
        {
            Projector idle = new Projector(0, null, 100);
            Projector pj = new Projector(0, null, 2500) { Power = true };
            Ui.Reset(Data("A", idle), Data("B", pj));
            Ui.Run(form =>
            {
                Ui.Select(form, 1);
                Ui.Click(form, "B_個別調査");
                Settle(() => 2500.Equals(Ui.Cell(form, 1, "C_ランプ1")));
                // Row 1's projector is on with 2500 lamp hours, and both its power and
                // lamp-warning cells must show ○.
                Assert.Equal(new[] { "○", "○" }, new[] { Ui.Cell(form, 1, "C_電源"), Ui.Cell(form, 1, "C_LampWarn") });
                Assert.Equal(0, Ui.Cell(form, 0, "C_ランプ1"));
            });
            Assert.Equal(new[] { "%1POWR ?", "%1LAMP ?" }, pj.Requests);
            Assert.Empty(idle.Requests);
        }

        [Fact]
        public void SurveyAll_AsksEveryProjector()
        {
            Projector a = new Projector(0, null, 100);
            Projector b = new Projector(0, null, 200, 300);
            Ui.Reset(Data("A", a), Data("B", b));
            Ui.Run(form =>
            {
                // Called with no row indexes; the all-projectors survey must still ask both.
                Ui.Select(form);
                Ui.Click(form, "B_全数調査");
                Settle(() => 100.Equals(Ui.Cell(form, 0, "C_ランプ1")) && 300.Equals(Ui.Cell(form, 1, "C_ランプ2")));
            });
            Assert.Equal(new[] { "%1POWR ?", "%1LAMP ?" }, a.Requests);
            Assert.Equal(new[] { "%1POWR ?", "%1LAMP ?" }, b.Requests);
        }

        /// <summary>
        /// Waits for a fresh minute when the current one is nearly over, and returns the time.
        /// </summary>
        private static DateTime ScheduledNow(int seconds)
        {
            // For seconds = 15 at second 50, 50 > 44, so it sleeps (61 − 50) × 1000 = 11000 ms and
            // returns about one second into the next minute, leaving at least the given seconds
            // before the minute changes.
            if (DateTime.Now.Second > 59 - seconds)
            {
                Thread.Sleep((61 - DateTime.Now.Second) * 1000);
            }
            return DateTime.Now;
        }

        [Fact]
        public void Schedule_SwitchesOffAtSetMinute()
        {
            Projector pj = new Projector(0, null, 1200) { Power = true };
            CProjectorData data = Data("A", pj);
            // The off time falls in the current minute, so the form's own schedule must switch the
            // projector off within the 15 s that ScheduledNow leaves.
            data.PowerOffTime = ScheduledNow(15);
            Ui.Reset(data);
            Ui.Run(form => Settle(() => !pj.Power, 15000));
            // A scheduled off sends POWR 0 alone, without the LAMP ? that the off button adds.
            Assert.Equal(new[] { "%1POWR 0" }, pj.Requests);
        }

        [Fact]
        public void Schedule_SendsOnceAMinuteOnlyWhenChecked()
        {
            Projector on = new Projector(0, null, 1200);
            Projector off = new Projector(0, null, 1200);
            DateTime now = ScheduledNow(5);
            CProjectorData onData = Data("on", on);
            onData.PowerAutoOn = true;
            onData.PowerOnTime = now;
            onData.PowerAutoOff = false;
            onData.PowerOffTime = now;
            CProjectorData offData = Data("off", off);
            offData.PowerOffTime = now.AddMinutes(1);
            Ui.Reset(onData, offData);
            Ui.Run(form =>
            {
                // Main10S_Tick is private on CAction, so the test reaches it by reflection and
                // calls it with a null sender to tick on demand.
                MethodInfo tick = typeof(CAction).GetMethod("Main10S_Tick", BindingFlags.NonPublic | BindingFlags.Instance);
                Action tickNow = () => tick.Invoke(form.Action, new object[] { null, EventArgs.Empty });
                CProjectorData late = form.Action.ProjectorList[0].ProjectorData;
                tickNow();
                late.PowerAutoOff = true;   // checked partway through the minute: waits for the next day
                // The first tick sent POWR 1 to on; these two ticks in the same minute must send
                // neither a second POWR 1 nor the POWR 0 just checked.
                tickNow();
                tickNow();
                Settle(() => on.Requests.Count == 1);
                Assert.Empty(off.Requests);
                // Moving off's time to the current minute after the earlier ticks must make the
                // next tick send its POWR 0.
                form.Action.ProjectorList[1].ProjectorData.PowerOffTime = now;
                tickNow();
                Settle(() => off.Requests.Count == 1);
            });
            Assert.Equal(new[] { "%1POWR 1" }, on.Requests);
            Assert.Equal(new[] { "%1POWR 0" }, off.Requests);
        }

        [Fact]
        public void WrongPassword_EndsExchangeAndRightOneIsAnswered()
        {
            Projector pj = new Projector(0, "secret", 1200) { Power = true };
            CProjectorData data = Data("A", pj);
            data.Password = "wrong";
            Ui.Reset(data);
            Ui.Run(form =>
            {
                Ui.Select(form, 0);
                Ui.Click(form, "B_個別調査");
                // Each of the survey's two commands opens its own connection and is refused with
                // ERRA, and PJLinkProjector records nothing before authentication, so two
                // connections mark both as done.
                Settle(() => pj.Connections == 2);
                Assert.Equal("", Ui.Cell(form, 0, "C_電源"));
                // With the right password a second survey must get both answers, and only its two
                // requests end up in Requests.
                form.Action.ProjectorList[0].ProjectorData.Password = "secret";
                Ui.Click(form, "B_個別調査");
                Settle(() => "○".Equals(Ui.Cell(form, 0, "C_電源")) && 1200.Equals(Ui.Cell(form, 0, "C_ランプ1")));
            });
            Assert.Equal(new[] { "%1POWR ?", "%1LAMP ?" }, pj.Requests);
        }

        [Fact]
        public void NoProjectorListening_ClearsQueue()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            // Binding port 0 and stopping at once yields a port with nothing listening on it
            // during the first survey.
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Ui.Reset(Ui.Data("A", port: port));
            Projector pj = null;
            Ui.Run(form =>
            {
                Press(form, "B_個別調査");
                Settle(() => true);
                pj = new Projector(port, null, 1200);
                Ui.Click(form, "B_電源ON");
                Settle(() => pj.Requests.Count > 0);
            });
            // Only POWR 1 reaches the projector started later on that port, so the survey's POWR ?
            // and LAMP ? were dropped, not sent late.
            Assert.Equal(new[] { "%1POWR 1" }, pj.Requests);
        }

        /// <summary>
        /// Listens on 127.0.0.1 and either closes each connection at once, or greets without a
        /// password and records the request it never answers; one entry per connection.
        /// </summary>
        private static TcpListener Unanswering(bool greet, List<string> requests)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        string request = "";
                        // Greeting with PJLINK 0 asks for no password; the request is read and the
                        // connection left open without an answer.
                        if (greet)
                        {
                            Projector.Send(client.GetStream(), "PJLINK 0");
                            request = Projector.ReadLine(client.GetStream());
                        }
                        else
                        {
                            // Closing before any greeting ends the form's exchange at once; an
                            // empty string is still recorded for the connection.
                            client.Close();
                        }
                        requests.Add(request);
                    }
                }
                catch (Exception e) when (e is SocketException || e is IOException)
                {
                    // Stop ends the listener.
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static CProjectorData Data(TcpListener listener)
        {
            return Ui.Data("A", port: ((IPEndPoint)listener.LocalEndpoint).Port);
        }

        [Fact]
        public void ClosedConnection_EndsExchangeAndNextCommandGoesOut()
        {
            List<string> connections = new List<string>();
            TcpListener closer = Unanswering(false, connections);
            Ui.Reset(Data(closer));
            Ui.Run(form =>
            {
                Ui.Select(form, 0);
                Ui.Click(form, "B_個別調査");
                // The survey's POWR ? fails on the closed connection, yet the LAMP ? after it must
                // still open a second one.
                Settle(() => connections.Count == 2);
            });
            closer.Stop();
            Assert.Equal(2, connections.Count);
        }

        [Fact]
        public void UnansweredRequest_TimesOutAndNextCommandGoesOut()
        {
            List<string> requests = new List<string>();
            TcpListener silent = Unanswering(true, requests);
            Ui.Reset(Data(silent));
            Ui.Run(form =>
            {
                Press(form, "B_個別調査", "B_電源ON");
                // POWR ?, LAMP ? and POWR 1 are queued; the first request is recorded and then
                // left unanswered.
                Settle(() => requests.Count == 1);
                // The thirty second reply timer is running: shorten it.
                FieldInfo timer = typeof(CProjector).GetField("AckWaitTimer", BindingFlags.NonPublic | BindingFlags.Instance);
                ((System.Timers.Timer)timer.GetValue(form.Action.ProjectorList[0])).Interval = 100;
                Settle(() => requests.Count == 2);
            });
            silent.Stop();
            // The LAMP ? that followed the timed-out POWR ? must come on a new connection, and no
            // third request may arrive within Settle's extra 300 ms.
            Assert.Equal(new[] { "%1POWR ?", "%1LAMP ?" }, requests);
        }

        [Fact]
        public void BackToBackCommands_GoOutOneAfterTheOther()
        {
            Projector pj = new Projector(0, null, 1200);
            Ui.Reset(Data("A", pj));
            Ui.Run(form =>
            {
                Press(form, "B_電源ON", "B_電源OFF");
                Settle(() => pj.Requests.Count == 3);
            });
            Assert.Equal(new[] { "%1POWR 1", "%1POWR 0", "%1LAMP ?" }, pj.Requests);
            Assert.Equal(3, pj.Connections);
            // Three connections with never more than one open at a time: each command's connection
            // ends before the next one starts.
            Assert.Equal(1, pj.MostOpen);
        }

        [Theory]
        [InlineData("POWR", "OK", true, 0, 0, true)]
        [InlineData("POWR", "ERR3", false, 0, 0, false)]
        [InlineData("LAMP", "1200 1", false, 1200, 0, true)]
        [InlineData("LAMP", "1200 1 800 0", false, 1200, 800, true)]
        public void SetState_AppliesReplies(string command, string reply, bool power, int lamp1, int lamp2, bool update)
        {
            // TxCommand stands for the request sent: POWR 1 for the OK case, a query with ?
            // otherwise.
            CProjectorData data = new CProjectorData { TxCommand = new CCommandData(command, " ", reply == "OK" ? "1" : "?", false) };
            data.SetState(new CCommandData(command, "=", reply, false));
            // POWR OK turns Power on with Update set, ERR3 leaves both false, and LAMP replies
            // fill LampTime1 and LampTime2 (0 with one lamp) while Power stays false even with
            // lamp flag 1.
            Assert.Equal(new object[] { power, lamp1, lamp2, update }, new object[] { data.Power, data.LampTime1, data.LampTime2, data.Update });
        }
    }
}
