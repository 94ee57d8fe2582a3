using System;
using System.Windows.Forms;

namespace Util2{
	///<summary>Just for testing clsUtil2.</summary>
	static class Program{
		/// <summary>
		/// File dialogs need a single-threaded apartment.
		/// </summary>
		[STAThread]
		static void Main(){
			Application.EnableVisualStyles();
			// This must run before any window is created.
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new frmUtil2());
		}//Main
	}//cls
}//ns
