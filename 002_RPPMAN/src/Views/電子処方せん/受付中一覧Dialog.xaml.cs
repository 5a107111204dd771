/*
 * Lists a patient's receptions as a WPF dialog driven by view model messages on its Token. One
 * message sets DialogResult; another opens a ResultListDialog as an owned modal child for a child
 * view model. A user-started close runs CloseCommand with false and is cancelled if no
 * DialogResult follows. When closed, all registrations are dropped and the view model is disposed
 * if it is IDisposable.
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
    /// 患者の受付中の電子処方せん一覧(処方箋ID検索の結果)と受付取消
    /// </summary>
    public partial class 受付中一覧Dialog : Window
    {
        private readonly I受付中一覧DialogViewModel viewModel;

        public 受付中一覧Dialog(I受付中一覧DialogViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            DataContext = viewModel;
            FontSize = RPPCFG.Instance.FontSizeInDIP();

            WeakReferenceMessenger.Default.Register<受付中一覧Dialog, DialogResultMessage, string>(this, viewModel.Token, OnDialogResultMessage);
            // A second registration on the same Token lets the view model ask for the result list
            // without referencing any window type.
            WeakReferenceMessenger.Default.Register<受付中一覧Dialog, ShowChildScreenMessage<IResultListDialogViewModel>, string>(this, viewModel.Token, OnShowResultListMessage);
        }

        private void OnDialogResultMessage(受付中一覧Dialog recepient, DialogResultMessage message)
        {
            DialogResult = message.DialogResult;
        }

        private void OnShowResultListMessage(受付中一覧Dialog recepient, ShowChildScreenMessage<IResultListDialogViewModel> message)
        {
            // The object initializer runs after the child's constructor, so this dialog's font
            // size replaces the configured one; ShowDialog blocks until the child closes.
            var dlg = new ResultListDialog(message.ViewModel) { Owner = this, FontSize = FontSize };
            dlg.ShowDialog();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (!DialogResult.HasValue)
            {
                // Cancel the close unless the command led to a DialogResultMessage.
                viewModel.CloseCommand.Execute(false);
                if (!DialogResult.HasValue)
                {
                    e.Cancel = true;
                }
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Unregistering also stops further child-dialog requests from reaching this closed
            // window.
            WeakReferenceMessenger.Default.UnregisterAll(this);
            (viewModel as IDisposable)?.Dispose();
        }
    }
}
