/*
 * A WPF window that hands loading, saving and new-data setup to its view model and lets the view
 * model close it through a messenger. Setting DialogResult from a message on the view model's
 * token ends ShowDialog. A close with no result yet runs the view model's close command first.
 */
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using RPPMAN.ViewModels.Input;
using System;
using System.ComponentModel;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 摘要行編集Dialog.xaml の相互作用ロジック
    /// </summary>
    public partial class 摘要行編集Dialog : System.Windows.Window, IInputControl<I摘要>, I摘要行編集Dialog
    {
        private readonly I摘要行編集DialogViewModel viewModel;

        public 摘要行編集Dialog(I摘要行編集DialogViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            DataContext = viewModel;
            // Only messages sent with this view model's Token reach this window; the weak
            // registration does not keep the window alive.
            WeakReferenceMessenger.Default.Register<摘要行編集Dialog, DialogResultMessage, string>(this, viewModel.Token, OnDialogResultMessage);
        }

        public 受付内容ListControl OwnerControl { get => viewModel.OwnerControl; set => viewModel.OwnerControl = value; }

        public event EventHandler ValueChanged;
        protected void RaiseValueChanged(EventArgs e) => ValueChanged?.Invoke(this, e);

        public void Dispose() => viewModel.Dispose();
        public void LoadFromModel(I摘要 model) => viewModel.LoadFromModel(model);
        public void SaveToModel(I摘要 model) => viewModel.SaveToModel(model);
        public void NewData(I受付 parent) => viewModel.NewData(parent);

        /// <summary>
        /// Assigning DialogResult closes a modal window, so Window_Closing then sees a value and
        /// lets the close go ahead.
        /// </summary>
        public void OnDialogResultMessage(摘要行編集Dialog recepient, DialogResultMessage message) => DialogResult = message.DialogResult;

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (!DialogResult.HasValue)
            {
                viewModel.CloseCommand.Execute(false);
                // If the close command set no result, the window stays open.
                if(!DialogResult.HasValue)
                {
                    e.Cancel = true;
                }
            }
        }

        bool? I摘要行編集Dialog.ShowDialog() => ShowDialog();
    }
}
