/*
 * Keeps this WPF app to a single running copy. On startup it creates a named mutex and takes
 * ownership of it. If that name was already held, it finds the other processes with the same
 * process name and restores and foregrounds each one's main window. It then shuts this copy down
 * and exits.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;

namespace FnHotkeyWidget
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
         /// <summary>
         /// Kept in a field so the owned mutex stays referenced while this instance runs.
         /// </summary>
         private Mutex mutex;
        public App()
        {
            this.Startup += new StartupEventHandler(App_Startup);
        }

        private void App_Startup(object sender, StartupEventArgs e)
        {
           // createdNew is false when another copy already holds this named mutex.
           mutex = new Mutex(true, @"FnHotkeyWidget", out bool createdNew);
           if (!createdNew)
           {
               var processes = RunningInstances();

               // Each other process found is brought forward; with zero matches it goes straight
               // to exit.
               if (processes != null && processes.Count() > 0)
               {
                   Array.ForEach(processes, x =>
                   {
                       HandleRunningInstance(x);
                   });
               }
               App.Current.Shutdown();
               // Exit(0) ends the process at once, so startup of this second copy does not
               // continue.
               System.Environment.Exit(0);
           }
         }
        /// <summary>
        /// 窗口声明
        /// </summary>
        private const Int32 SW_SHOWNORMAL = 1;
   
        [DllImport("User32.dll")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        static extern bool SetForegroundWindow(IntPtr hWnd);
        /// <summary>
        /// 将当前的实例显示到前端
        /// </summary>
        static void HandleRunningInstance(Process instance)
        {

            // SW_SHOWNORMAL restores a minimized window; the async call does not wait on the
            // target's thread.
            ShowWindowAsync(instance.MainWindowHandle, SW_SHOWNORMAL);
            SetForegroundWindow(instance.MainWindowHandle);
        }

        /// <summary>
        /// 查找指定进行名称的进程集合
        /// </summary>
        static Process[] RunningInstances()
        {
            Process currentProcess = Process.GetCurrentProcess();
            // Matches by process name only and drops this process by Id.
            return (System.Diagnostics.Process.GetProcessesByName(currentProcess.ProcessName).Where(x => x.Id != currentProcess.Id)).ToArray();
        }
    }
}
