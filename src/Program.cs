using System;
using System.Windows.Forms;

namespace BRAMEDEX
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new MainForm());
		}
	}
}
