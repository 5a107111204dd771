using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ViewModels;

namespace RPPMAN.Views
{
    /// <summary>
    /// 時間のかかる処理の進捗。ProgressWindowViewModelが"show"を送ると表示し、"close"で消える。
    /// </summary>
    public class ProgressWindow : Window
    {
        public ProgressWindow(ProgressWindowViewModel viewModel)
        {
            DataContext = viewModel;

            Title = "RPPMAN";
            Width = 400;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            var text = new TextBlock { Margin = new Thickness(0, 0, 0, 8) };
            text.SetBinding(TextBlock.TextProperty, nameof(ProgressWindowViewModel.Text));
            var bar = new ProgressBar { Height = 20 };
            bar.SetBinding(RangeBase.MaximumProperty, nameof(ProgressWindowViewModel.Count));
            bar.SetBinding(RangeBase.ValueProperty, nameof(ProgressWindowViewModel.Value));
            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(text);
            panel.Children.Add(bar);
            Content = panel;

            WeakReferenceMessenger.Default.Register<ProgressWindow, NotificationMessage, string>(this, viewModel.Token, OnNotificationMessage);
        }

        private void OnNotificationMessage(ProgressWindow recepient, NotificationMessage message)
        {
            // Report is called from worker threads, so the window is handled on its own thread.
            // "close" hides it, so that an updater that reports again can show it again.
            Dispatcher.BeginInvoke((System.Action)(() =>
            {
                switch (message.Notification)
                {
                    case "show":
                        if (!IsVisible)
                        {
                            Show();
                        }
                        break;
                    case "close":
                        Hide();
                        break;
                }
            }));
        }
    }
}
