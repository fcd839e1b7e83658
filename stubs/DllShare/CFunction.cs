// Stand-in for the maker's shared library DllShare (not available here): helper functions that the
// program calls, written from its callers.
using System.Windows.Forms;

namespace DllShare
{
    public static class CFunction
    {
        /// <summary>
        /// Stops the form timer, sets its interval and starts it again.
        /// </summary>
        public static void TimerReStart(Timer timer, int ms)
        {
            timer.Stop();
            timer.Interval = ms;
            timer.Start();
        }

        /// <summary>
        /// The integer that the value's text holds, 0 when it holds none.
        /// </summary>
        public static int ObjectToInt(object value)
        {
            int ret;
            return int.TryParse(System.Convert.ToString(value), out ret) ? ret : 0;
        }

        /// <summary>
        /// The grid's mark: "○" for true, "" for false.
        /// </summary>
        public static string Getマル(bool flag)
        {
            return flag ? "○" : "";
        }
    }
}
