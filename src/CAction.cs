/*
 * Drives scheduled power switching for a list of projectors from a Windows Forms timer.
 * StartAction restarts the timer with 10000 as its interval, and each tick compares the current
 * hour and minute with every projector's on and off times. A latch flag on each projector lets a
 * matching minute send at most one command, even though several ticks fall inside it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace プロジェクタ自動OFF
{
    public class CAction : IDisposable
    {
        public List<CProjector> ProjectorList = new List<CProjector>();
        private readonly Timer T_Main10S;

        public CAction()
        {
            T_Main10S = new Timer();
            T_Main10S.Tick += Main10S_Tick;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (T_Main10S != null)
            {
                T_Main10S.Dispose();
                GC.SuppressFinalize(this);
            }
            return;
        }

        internal void StartAction()
        {
            DllShare.CFunction.TimerReStart(T_Main10S, 10000);
            return;
        }

        private void Main10S_Tick(object sender, EventArgs e)
        {
            DateTime nowTime = DateTime.Now;

            // Example: with PowerOnTime 8:30 and ticks at 8:30:05, 8:30:15 and so on, the first
            // tick sends power on and sets the latch. Later ticks in that minute skip the send,
            // and the first tick at 8:31 clears the latch.
            foreach (CProjector proj in ProjectorList)
            {
                if (nowTime.Hour == proj.ProjectorData.PowerOnTime.Hour && nowTime.Minute == proj.ProjectorData.PowerOnTime.Minute)
                {
                    if (!proj.ProjectorData.PoweOnReqDisable)
                    {
                        if (proj.ProjectorData.PowerAutoOn)
                        {
                            proj.SendPower(true);
                        }
                        // The latch is set even when automatic power on is off, so the minute
                        // match alone decides when it resets.
                        proj.ProjectorData.PoweOnReqDisable = true;
                    }
                }
                else
                {
                    proj.ProjectorData.PoweOnReqDisable = false;
                }

                if (nowTime.Hour == proj.ProjectorData.PowerOffTime.Hour && nowTime.Minute == proj.ProjectorData.PowerOffTime.Minute)
                {
                    if (!proj.ProjectorData.PoweOffReqDisable)
                    {
                        if (proj.ProjectorData.PowerAutoOff)
                        {
                            proj.SendPower(false);
                        }
                        proj.ProjectorData.PoweOffReqDisable = true;
                    }
                }
                else
                {
                    proj.ProjectorData.PoweOffReqDisable = false;
                }
            }
        }
    }
}
