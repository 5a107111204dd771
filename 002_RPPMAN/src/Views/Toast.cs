/*
 * Shows a small topmost tool window with a message at the bottom-right of the work area, and
 * closes it after five seconds without taking focus or blocking the caller. Every call runs on the
 * WPF dispatcher thread through Invoke, so the windows list is only touched there. Info adds each
 * window to the list, its Closed handler removes it, and Shutdown closes any that are still open.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace RPPMAN.Views
{
    /// <summary>
    /// 画面の右下に数秒だけ出る通知。表示しても処理は止まらない。
    /// </summary>
    public class Toast : IToast
    {
        /// <summary>
        /// Each toast stays this long unless Shutdown closes it first.
        /// </summary>
        private static readonly TimeSpan DisplayTime = TimeSpan.FromSeconds(5);
        private readonly List<Window> windows = new List<Window>();

        public void Info(string message)
        {
            Invoke(() =>
            {
                var window = new Window
                {
                    Title = "RPPMAN",
                    Content = new TextBlock { Text = message, Margin = new Thickness(12), TextWrapping = TextWrapping.Wrap },
                    Width = 320,
                    SizeToContent = SizeToContent.Height,
                    WindowStyle = WindowStyle.ToolWindow,
                    ResizeMode = ResizeMode.NoResize,
                    ShowInTaskbar = false,
                    ShowActivated = false,
                    Topmost = true,
                };
                // The position is set on Loaded because ActualWidth and ActualHeight are only
                // known after layout. With SizeToContent, the height follows the wrapped text.
                window.Loaded += (_, e) =>
                {
                    var area = SystemParameters.WorkArea;
                    window.Left = area.Right - window.ActualWidth;
                    window.Top = area.Bottom - window.ActualHeight;
                };
                window.Closed += (_, e) => windows.Remove(window);
                var timer = new DispatcherTimer { Interval = DisplayTime };
                timer.Tick += (_, e) =>
                {
                    // The timer is stopped before closing so that it does not tick a second time.
                    timer.Stop();
                    window.Close();
                };
                windows.Add(window);
                window.Show();
                timer.Start();
            });
        }

        /// <summary>
        /// 終了時に、出ている通知を閉じる。
        /// </summary>
        public void Shutdown()
        {
            Invoke(() =>
            {
                // A copy is walked because each Close runs the Closed handler, which would
                // otherwise remove the window from the list while the loop is on it.
                foreach (var window in windows.ToArray())
                {
                    window.Close();
                }
            });
        }

        private static void Invoke(Action action)
        {
            var application = Application.Current;
            // With no WPF Application, or when already on its dispatcher thread, the action runs
            // inline. Otherwise Dispatcher.Invoke runs it on that thread and waits for it to
            // finish.
            if (application == null || application.Dispatcher.CheckAccess())
            {
                action();
                return;
            }
            application.Dispatcher.Invoke(action);
        }
    }
}
