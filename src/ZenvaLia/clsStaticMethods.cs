using System.Windows.Forms;

namespace ZenvaLia
{
	/// <summary>
	/// Static helpers shared by the forms; no state is kept between calls.
	/// </summary>
	public static class clsStaticMethods
	{

		//This method will TopMost = false, the message and then TopMost = true.
		//This allows the jobs to be put back on top when different work is done.
		public static void showMsg(Form f, string msg, string caption)
		{
			// Drop TopMost first so the message box is not hidden behind the always-on-top form;
			// it is restored afterwards.
			f.TopMost = false;
			MessageBox.Show(msg, caption);
			f.TopMost = true;
		}

	}
}
