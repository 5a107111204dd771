using System;
using System.Windows;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.DependencyInjection;
using RPPMAN.ViewModels;
using RPPMAN.Views;

namespace RPPMAN
{
    /// <summary>
    /// アプリケーション。起動処理(Startup)を進捗ウィンドウ付きで行ってから、メインウィンドウを表示する。
    /// </summary>
    public class App : Application
    {
        private readonly Func<MainWindow> createMainWindow;

        public App(Func<MainWindow> createMainWindow)
        {
            this.createMainWindow = createMainWindow;
            // The progress window is the first window; its closing must not end the program.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            DispatcherUnhandledException += App_DispatcherUnhandledException;
        }

        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            try
            {
                // Resolved here, on the dispatcher's thread, so that the progress window belongs
                // to it. Startup reports through it, which shows the window.
                var progress = Ioc.Default.GetService<IProgress<ProgressInfo>>();
                // Awaited, not waited on: Startup's worker shows dialogs through this dispatcher.
                await new Startup(progress).Run();

                var mainWindow = createMainWindow();
                MainWindow = mainWindow;
                ShutdownMode = ShutdownMode.OnMainWindowClose;
                mainWindow.Show();
            }
            catch (Exception ex)
            {
                ShowException(ex);
                Shutdown(1);
            }
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            ShowException(e.Exception);
            e.Handled = true;
        }

        /// <summary>
        /// 内部エラーを表示する。Appが無くても、どのスレッドからでも呼べる。
        /// </summary>
        public static void ShowException(Exception e)
        {
            var application = Current;
            if (application != null && !application.Dispatcher.CheckAccess())
            {
                application.Dispatcher.Invoke(() => ErrorDialog.Show(e));
                return;
            }
            ErrorDialog.Show(e);
        }
    }
}
