/*
 * Starts the Windows Forms application only if no other instance holds the named mutex.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace ZenvaLia
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.SetCompatibleTextRenderingDefault(false);
            bool createdNew;
            // createdNew is false when another process already created this name.
            Mutex mutex = new Mutex(true, "YouCannotHaveTwoInstancesOfZenvaLiaRunningSimultaneously", out createdNew);
            if (!createdNew)
            {
                MessageBox.Show("Another instance is already running.");
                return;
            }
            Application.Run(new Form1());

            // Keeps the mutex reachable until the form closes, so collection cannot free it early.
            GC.KeepAlive(mutex);
        }
    }
}
