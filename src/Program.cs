/*
 * Runs a CMainForm on the message loop until it closes, in a single-threaded apartment.
 */
using System;
using System.Windows.Forms;

namespace プロジェクタ自動OFF
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new CMainForm());
		}
	}
}
