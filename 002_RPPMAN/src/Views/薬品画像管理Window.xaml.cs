/*
 * Hosts the drug-image management view model as a WPF window and ties its closing to that view
 * model through messages keyed by the view model's Token. A DialogResultMessage sets DialogResult.
 * Any other close first goes through CloseCommand, and the window stays open unless that led to a
 * DialogResult. When closed, the window drops its messenger registrations and disposes the view
 * model.
 */
using System;
using System.ComponentModel;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.ViewModels.Input;
using RPPMAN.ViewModels.薬品画像管理;

namespace RPPMAN.Views
{
    /// <summary>
    /// 医薬品画像。差し替えた画像の一覧と変更、じほう社の画像CDの取り込み、画像のダウンロード。
    /// </summary>
    public partial class 薬品画像管理Window : Window
    {
        private readonly 薬品画像管理ViewModel viewModel;

        public 薬品画像管理Window(薬品画像管理ViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            DataContext = viewModel;
            FontSize = RPPCFG.Instance.FontSizeInDIP();

            // Only messages sent with this view model's Token reach the handler, so several open
            // windows do not close one another.
            WeakReferenceMessenger.Default.Register<薬品画像管理Window, DialogResultMessage, string>(this, viewModel.Token, OnDialogResultMessage);
        }

        private void OnDialogResultMessage(薬品画像管理Window recepient, DialogResultMessage message)
        {
            DialogResult = message.DialogResult;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // 取り込み中は閉じるコマンドが実行できないので、閉じない
            if (!DialogResult.HasValue)
            {
                if (viewModel.CloseCommand.CanExecute(null))
                {
                    viewModel.CloseCommand.Execute(null);
                }
                // Cancel unless the command ended in a DialogResultMessage, as happens when it
                // cannot run.
                if (!DialogResult.HasValue)
                {
                    e.Cancel = true;
                }
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Dropping every registration on close keeps the messenger from delivering to a closed
            // window.
            WeakReferenceMessenger.Default.UnregisterAll(this);
            viewModel.Dispose();
        }
    }
}
