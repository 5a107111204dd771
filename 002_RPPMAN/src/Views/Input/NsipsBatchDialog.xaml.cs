/*
 * WPF window bound to its view model, which drives it through WeakReferenceMessenger messages sent
 * on the view model's token. One message sets DialogResult and the other shows a message box. A
 * close started by the user goes through the view model's CloseCommand and is cancelled when no
 * result is set. Once the window is closed, its registrations are removed and the view model is
 * disposed if it is disposable.
 */
using System;
using System.ComponentModel;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.ViewModels.Input;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// NSIPS一括出力。期間の受付を読み込み、選んだ受付を選んだ送信先へ出力する。
    /// </summary>
    public partial class NsipsBatchDialog : Window
    {
        private readonly NsipsBatchDialogViewModel viewModel;

        public NsipsBatchDialog(NsipsBatchDialogViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            DataContext = viewModel;
            // The font size is taken from the shared configuration, in device-independent units.
            FontSize = RPPCFG.Instance.FontSizeInDIP();

            // The token acts as the channel, so a window receives only messages sent with its own
            // view model's Token.
            WeakReferenceMessenger.Default.Register<NsipsBatchDialog, DialogResultMessage, string>(this, viewModel.Token, OnDialogResultMessage);
            WeakReferenceMessenger.Default.Register<NsipsBatchDialog, MessageBoxMessage, string>(this, viewModel.Token, OnMessageBoxMessage);
        }

        private void OnDialogResultMessage(NsipsBatchDialog recepient, DialogResultMessage message)
        {
            // On a window shown modally, setting DialogResult closes it. Window_Closing then finds
            // a value and lets the close go on.
            DialogResult = message.DialogResult;
        }

        private void OnMessageBoxMessage(NsipsBatchDialog recepient, MessageBoxMessage message)
        {
            RPPMessageBox.Show(message.MessageText);
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // 読み込み中・出力中は閉じるコマンドが実行できないので、閉じない
            if (!DialogResult.HasValue)
            {
                // A close without a result, such as the title bar button, is handed to the view
                // model's close command.
                if (viewModel.CloseCommand.CanExecute(null))
                {
                    viewModel.CloseCommand.Execute(null);
                }
                // The close goes ahead only if the command set a result while it ran. Otherwise
                // the window stays open.
                if (!DialogResult.HasValue)
                {
                    e.Cancel = true;
                }
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Unregistering stops messages on the token from reaching a window that is already
            // closed.
            WeakReferenceMessenger.Default.UnregisterAll(this);
            (viewModel as IDisposable)?.Dispose();
        }
    }
}
