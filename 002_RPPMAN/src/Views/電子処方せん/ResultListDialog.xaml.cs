/*
 * Shows a results list view model in a WPF window, closing through DialogResultMessages keyed by
 * the view model's Token. A close started by the user runs CloseCommand with false, and the window
 * stays open unless that produced a DialogResult. When closed, it unregisters from the messenger
 * and disposes the view model if it is IDisposable.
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
    /// 電子処方箋管理サービスの処理結果一覧
    /// </summary>
    public partial class ResultListDialog : Window
    {
        private readonly IResultListDialogViewModel viewModel;

        public ResultListDialog(IResultListDialogViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            DataContext = viewModel;
            // 受付一覧画面(WinForms)からも開かれるので、フォントは設定から取る
            FontSize = RPPCFG.Instance.FontSizeInDIP();

            // Registration is per Token, so only this view model's messages set this window's
            // DialogResult.
            WeakReferenceMessenger.Default.Register<ResultListDialog, DialogResultMessage, string>(this, viewModel.Token, OnDialogResultMessage);
        }

        private void OnDialogResultMessage(ResultListDialog recepient, DialogResultMessage message)
        {
            DialogResult = message.DialogResult;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (!DialogResult.HasValue)
            {
                // Unlike the image window, there is no CanExecute check here before the command
                // runs.
                viewModel.CloseCommand.Execute(false);
                if (!DialogResult.HasValue)
                {
                    e.Cancel = true;
                }
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Disposal is conditional because the interface does not require IDisposable.
            WeakReferenceMessenger.Default.UnregisterAll(this);
            (viewModel as IDisposable)?.Dispose();
        }
    }
}
