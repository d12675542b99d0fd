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
		static void Main(string[] args)
		{
			// Form1_Load opens the file named by the arguments, rejoined at their spaces.
			Application.Run(new Form1(args));
		}
	}
}
