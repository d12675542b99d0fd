using System;
using System.Windows.Forms;

namespace tallaFen
{
	/// <summary>
	/// Summary description for Program.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[MTAThread]
		static void Main()
		{
			// The parameterless constructor leaves args null, so Form1_Load opens no command-line
			// file.
			Application.Run(new Form1());
		}
	}
}
