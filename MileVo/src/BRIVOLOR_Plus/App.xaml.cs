using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using MileVo;

namespace BRIVOLOR_Plus
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        Mutex mutex;

        public App()
        {
            this.Startup += App_Startup;
            DispatcherUnhandledException += App_DispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
            this.Exit += App_Exit;
        }

        private void App_Startup(object sender, StartupEventArgs e)
        {
            bool bNew;
            var instanceName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
            // Named after the process, so a second copy of the same executable sees bNew false.
            // The field keeps the mutex owned while the app runs.
            mutex = new Mutex(true, instanceName, out bNew);
            if (!bNew)
            {
                // Exits before Global is initialised, so the second copy never touches the shared
                // settings.
                Environment.Exit(0);
            }

            Global.CmdLine = e.Args;  // 获取命令行参数

            Global.InitParameters();
  
        }

        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                // Marking the exception handled keeps the application running after it is logged.
                e.Handled = true;
                Global.SaveLogFile(e.Exception, Global.ExceptionType.DispatcherUnhandledException);
            }
            catch (Exception)
            {
                // A failure to log is not rethrown: it would come back to this handler, fail to
                // log again and repeat without end. SaveLogFile has already sent the exception to
                // the debugger output.
            }
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                // This handler cannot stop the process from ending. It only records the exception.
                Global.SaveLogFile(e.ExceptionObject as Exception, Global.ExceptionType.ThreadUnhandledException);
            }
            catch (Exception ex)
            {
                this.Dispatcher.BeginInvoke((Action)(() => { throw ex; }));
            }
        }

        private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            try
            {
                // Marks the task exception observed, so it is not escalated when the task is
                // collected.
                e.SetObserved();
                Global.SaveLogFile(e.Exception, Global.ExceptionType.UnobservedTaskException);
            }
            catch (Exception)
            {
                // Not rethrown: on the finalizer thread that would end the process, although the
                // exception is marked observed.
            }
        }

        private void App_Exit(object sender, ExitEventArgs e)
        {
        }
    }
}
