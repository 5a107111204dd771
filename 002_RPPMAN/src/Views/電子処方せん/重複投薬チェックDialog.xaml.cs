/*
 * A modal window bound to the given view model, which closes it by sending a DialogResultMessage
 * on its token; the handler sets DialogResult, which closes a window opened with ShowDialog. A
 * close by the title bar runs CloseCommand first and is cancelled if no result comes of it. After
 * closing, the window leaves the messenger and disposes the view model if it is IDisposable.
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
    /// 重複投薬等チェックの実行と結果の表示
    /// </summary>
    public partial class 重複投薬チェックDialog : Window
    {
        private readonly I重複投薬チェックDialogViewModel viewModel;

        public 重複投薬チェックDialog(I重複投薬チェックDialogViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            DataContext = viewModel;
            // 受付一覧画面(WinForms)からも開かれるので、フォントは設定から取る
            FontSize = RPPCFG.Instance.FontSizeInDIP();

            // The token keeps this window to its own view model's messages, so a window registered
            // for the same message type under another token is not reached.
            WeakReferenceMessenger.Default.Register<重複投薬チェックDialog, DialogResultMessage, string>(this, viewModel.Token, OnDialogResultMessage);
        }

        private void OnDialogResultMessage(重複投薬チェックDialog recepient, DialogResultMessage message)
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
            WeakReferenceMessenger.Default.UnregisterAll(this);
            (viewModel as IDisposable)?.Dispose();
        }
    }
}
