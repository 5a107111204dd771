/*
 * A modal window bound to the given view model and closed through a DialogResultMessage on the
 * view model's token; setting DialogResult closes it, as WPF does for a window opened with
 * ShowDialog. A close by the title bar runs CloseCommand first and is cancelled if no result
 * follows.
 */
using System;
using System.ComponentModel;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.ViewModels.Input;
using RPPMAN.ViewModels.電子処方せん;

namespace RPPMAN.Views.電子処方せん
{
    /// <summary>
    /// 電子処方せんの処方内容と調剤結果の明細
    /// </summary>
    public partial class 電子処方せん明細Dialog : Window
    {
        private readonly I電子処方せん明細DialogViewModel viewModel;

        public 電子処方せん明細Dialog(I電子処方せん明細DialogViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            DataContext = viewModel;
            FontSize = RPPCFG.Instance.FontSizeInDIP();

            WeakReferenceMessenger.Default.Register<電子処方せん明細Dialog, DialogResultMessage, string>(this, viewModel.Token, OnDialogResultMessage);
        }

        private void OnDialogResultMessage(電子処方せん明細Dialog recepient, DialogResultMessage message)
        {
            DialogResult = message.DialogResult;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (!DialogResult.HasValue)
            {
                viewModel.CloseCommand.Execute(false);
                if (!DialogResult.HasValue)
                {
                    e.Cancel = true;
                }
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // UnregisterAll removes every registration of this window under any token, so no later
            // message reaches the closed window; the view model it was given is disposed here.
            WeakReferenceMessenger.Default.UnregisterAll(this);
            (viewModel as IDisposable)?.Dispose();
        }
    }
}
