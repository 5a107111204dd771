/*
 * A modal window bound to the given view model, which drives it through the messenger on its
 * token. A message either sets DialogResult, closing a window opened with ShowDialog, or asks for
 * one of two child windows. A close by the title bar runs CloseCommand first and is cancelled if
 * that yields no result. After closing, the window leaves the messenger and disposes the view
 * model if it is IDisposable.
 */
using System;
using System.ComponentModel;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.ViewModels;
using RPPMAN.ViewModels.Input;
using RPPMAN.ViewModels.電子処方せん;

namespace RPPMAN.Views.電子処方せん
{
    /// <summary>
    /// 電子処方せんの検索と、選択した処方せんへの操作(明細・受付取消・調剤結果取消・回収)
    /// </summary>
    public partial class 電子処方せんDialog : Window
    {
        private readonly I電子処方せんDialogViewModel viewModel;

        public 電子処方せんDialog(I電子処方せんDialogViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            DataContext = viewModel;
            FontSize = RPPCFG.Instance.FontSizeInDIP();

            // 行のビューモデルが送る子画面の表示要求は、ダイアログのビューモデルがこのTokenで送り直す
            WeakReferenceMessenger.Default.Register<電子処方せんDialog, DialogResultMessage, string>(this, viewModel.Token, OnDialogResultMessage);
            WeakReferenceMessenger.Default.Register<電子処方せんDialog, ShowChildScreenMessage<I電子処方せん明細DialogViewModel>, string>(this, viewModel.Token, OnShow明細Message);
            WeakReferenceMessenger.Default.Register<電子処方せんDialog, ShowChildScreenMessage<IResultListDialogViewModel>, string>(this, viewModel.Token, OnShowResultListMessage);
        }

        private void OnDialogResultMessage(電子処方せんDialog recepient, DialogResultMessage message)
        {
            DialogResult = message.DialogResult;
        }

        private void OnShow明細Message(電子処方せんDialog recepient, ShowChildScreenMessage<I電子処方せん明細DialogViewModel> message)
        {
            // Owned by this window, the child stays above it, and it copies this window's font
            // size instead of reading the settings again. ShowDialog blocks inside this handler,
            // so the view model's Send call returns only after the child has closed.
            var dlg = new 電子処方せん明細Dialog(message.ViewModel) { Owner = this, FontSize = FontSize };
            dlg.ShowDialog();
        }

        private void OnShowResultListMessage(電子処方せんDialog recepient, ShowChildScreenMessage<IResultListDialogViewModel> message)
        {
            var dlg = new ResultListDialog(message.ViewModel) { Owner = this, FontSize = FontSize };
            dlg.ShowDialog();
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
