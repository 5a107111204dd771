/*
 * Hosts the medical ticket view model in a modal WPF window and lets that view model close it. The
 * view model sends a DialogResultMessage on its Token channel, and the handler copies the result
 * into DialogResult, which closes a window shown with ShowDialog.
 */
using RPPMAN.ViewModels.Input;
using RPPMAN.ViewModels.Input.患者選択;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Views.Controls;
using RPPMAN.ViewModels;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// MedicalTicketDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class MedicalTicketDialog : Window
    {
        private readonly IMedicalTicketDialogViewModel viewModel;

        public MedicalTicketDialog(IMedicalTicketDialogViewModel viewModel)
        {
            InitializeComponent();

            this.viewModel = viewModel;

            DataContext = viewModel;
            WeakReferenceMessenger.Default.Register<MedicalTicketDialog, DialogResultMessage, string>(this, viewModel.Token, (r, m) => OnDialogResultMessage(r, m));
        }

        private void OnDialogResultMessage(MedicalTicketDialog recepient, DialogResultMessage message)
        {
            this.DialogResult = message.DialogResult;
        }

        /// <summary>
        /// A close not started through DialogResult, such as the title-bar button, is passed to
        /// CloseCommand with false so the view model decides. The close then goes ahead only if
        /// DialogResult has a value by the time the command returns.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (!this.DialogResult.HasValue)
            {
                viewModel.CloseCommand.Execute(false);
                // もし、DialogResult プロパティが未設定なら、ユーザーがダイアログを閉じようとしていると判断し、閉じる操作をキャンセルする
                if (!this.DialogResult.HasValue)
                {
                    e.Cancel = true;
                }
            }
        }
    }
}
