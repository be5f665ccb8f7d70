/*
 * Runs the main form in only one instance, using a named mutex.
 */
using System;
using System.Windows.Forms;

namespace TrackerConnector
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            System.Threading.Mutex mutex = new System.Threading.Mutex(false, "TrackerConnector");
            // WaitOne(0) tries to take the mutex without waiting; false means another process
            // holds it.
            bool alreadyStarted = !mutex.WaitOne(0, false);
            if (!alreadyStarted)
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new FormMain());
                // Keeps the mutex referenced until the form closes, so it is not collected and
                // released early.
                GC.KeepAlive(mutex);
            }
            else
            {
                MessageBox.Show("应用程序已经启动！");
            }
                
        }
    }
}
