/*
 * Shows a modal dialog whose state lives in a view model. The window forwards the patient, the
 * confirmation results, the diff list and disposal to that view model, and handles two messages
 * sent under its token. A result message sets DialogResult, which ends the dialog. A child-screen
 * message opens the medical ticket dialog modally over this one.
 */
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.資格確認;
using RPPMAN.ViewModels;
using RPPMAN.ViewModels.Input;
using RPPMAN.ViewModels.Input.患者選択;
using System.Collections.Generic;
using System.Windows;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 資格確認結果反映Dialog.xaml の相互作用ロジック
    /// </summary>
    public partial class 資格確認結果反映Dialog : Window, I資格確認結果反映Dialog
    {
        /// <summary>
        /// The window keeps no edit state of its own; every public member reads or writes through
        /// this view model.
        /// </summary>
        private readonly I資格確認結果反映DialogViewModel viewModel;

        public 資格確認結果反映Dialog(I資格確認結果反映DialogViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            this.DataContext = viewModel;


            // Both registrations are keyed by the view model's token, so only messages sent for
            // this dialog's own view model arrive, and the weak registration does not keep the
            // window alive.
            WeakReferenceMessenger.Default.Register<資格確認結果反映Dialog, DialogResultMessage, string>(this, viewModel.Token, OnDialogResultMessage);
            WeakReferenceMessenger.Default.Register<資格確認結果反映Dialog, ShowChildScreenMessage<IMedicalTicketDialogViewModel>, string>(this, viewModel.Token, OnShowMedicalTicketMessage);
        }

        public void Set資格確認結果(資格確認Response res, IEnumerable<ResultOfQualificationConfirmation> resultList)
        {
            viewModel.Set資格確認結果(res, resultList);
        }

        public I患者 患者
        {
            get => viewModel.患者;

            set => viewModel.患者 = value;
        }

        public IEnumerable<I患者DiffViewModel> ApplyDiffList => viewModel.ApplyDiffList;

        public bool HasDiff => viewModel.HasDiff;

        public void Dispose()
        {
            viewModel.Dispose();
        }

        bool? I資格確認結果反映Dialog.ShowDialog() => base.ShowDialog();

        private void OnDialogResultMessage(資格確認結果反映Dialog recepient, DialogResultMessage message)
        {
            // Assigning DialogResult on a window shown with ShowDialog closes it, and
            // Window_Closing then sees a non-null result and skips the cancel path.
            this.DialogResult = message.DialogResult;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Skips the cancel logic when the window is closing before it has loaded, so that
            // close is never blocked.
            if (!this.IsLoaded) return;
            if (this.DialogResult == null)
            {
                // When DialogResult is still null, the close goes through the cancel command, and
                // the close is stopped if that command did not set a result.
                viewModel.CancelCommand.Execute(null);
                if (this.DialogResult == null)
                {
                    // 抑止する
                    e.Cancel = true;
                }
            }
        }

        private void OnShowMedicalTicketMessage(資格確認結果反映Dialog recepient, ShowChildScreenMessage<IMedicalTicketDialogViewModel> message)
        {
            // The child is owned by this window and takes its font size; ShowDialog blocks this
            // handler until the child closes.
            var dlg = new MedicalTicketDialog(message.ViewModel) { Owner = this, FontSize = FontSize };
            dlg.ShowDialog();
        }
    }

}
