/*
 * Shows a modal text prompt backed by a prompt view model. Callers set the message and title
 * through SetLabels and read the entered text from Input. The view model closes the window by
 * sending a DialogResultMessage on its Token channel, which sets DialogResult. A user close first
 * runs CloseCommand and is cancelled unless a result has been set by then.
 */
using RPPMAN.ViewModels.Input;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Views.Controls;
using RPPMAN.ViewModels;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// PromptDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class PromptDialog : Window
    {
        private readonly IPromptDialogViewModel viewModel;


        public PromptDialog(IPromptDialogViewModel viewModel)
        {
            InitializeComponent();

            this.viewModel = viewModel;

            DataContext = viewModel;
            WeakReferenceMessenger.Default.Register<PromptDialog, DialogResultMessage, string>(this, viewModel.Token, (r, m) => OnDialogResultMessage(r, m));

        }

        /// <summary>
        /// Writes straight into the view model, so the window shows these values from its
        /// DataContext instead of keeping its own copy.
        /// </summary>
        public void SetLabels(string message, string title)
        {
            viewModel.Message = message;
            viewModel.Title = title;
        }

        /// <summary>
        /// Reads the view model at call time, so it returns whatever text the user has entered at
        /// that moment.
        /// </summary>
        public string Input
        {
            get
            {
                return viewModel.Input;
            }
        }

        private void OnDialogResultMessage(PromptDialog recepient, DialogResultMessage message)
        {
            this.DialogResult = message.DialogResult;
        }

        /// <summary>
        /// CloseCommand gets false so the view model can answer a title-bar close; without a result
        /// from it, the window stays open.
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
