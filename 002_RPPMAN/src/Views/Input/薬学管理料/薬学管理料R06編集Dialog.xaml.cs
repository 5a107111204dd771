/*
 * Wraps an I薬学管理料R06編集DialogViewModel in a WPF dialog that plugs into the reception input
 * interface. Loading, saving, the owner control and disposal pass straight to the view model. The
 * view model controls the window through token-scoped messages. A DialogResultMessage sets
 * DialogResult, which closes a modally shown window, and a MessageBoxMessage pops up its text with
 * RPPMessageBox.
 */
using System;
using System.Windows;

using CommunityToolkit.Mvvm.Messaging;

using RPPMAN.ViewModels.Input;
using RPPMAN.ViewModels.Input.薬学管理料;
using RPPMAN.Views.Controls;

namespace RPPMAN.Views.Input.薬学管理料
{
    /// <summary>
    /// 薬学管理料R06編集Dialog.xaml の相互作用ロジック
    /// </summary>
    public partial class 薬学管理料R06編集Dialog : Window, IInputControl<ModelInterfaces.I受付>, IDisposable
    {
        private readonly I薬学管理料R06編集DialogViewModel viewModel;

        public 薬学管理料R06編集Dialog(I薬学管理料R06編集DialogViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            DataContext = this.viewModel;
            // Keying both registrations by the view model's token limits delivery to that view
            // model's messages, and the messenger keeps only a weak reference to the window.
            WeakReferenceMessenger.Default.Register<薬学管理料R06編集Dialog, DialogResultMessage, string>(this, viewModel.Token, OnDialogResultMessage);
            WeakReferenceMessenger.Default.Register<薬学管理料R06編集Dialog, MessageBoxMessage, string>(this, viewModel.Token, OnMessageBoxMessage);
        }

        public 受付内容ListControl OwnerControl { get => viewModel.OwnerControl; set => viewModel.OwnerControl = value; }

        public event EventHandler ValueChanged;
        protected void RaiseValueChanged(EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }

        public void Dispose()
        {
            viewModel.Dispose();
        }

        public void LoadFromModel(ModelInterfaces.I受付 model) => viewModel.LoadFromModel(model);

        public void SaveToModel(ModelInterfaces.I受付 model) => viewModel.SaveToModel(model);

        private void OnDialogResultMessage(薬学管理料R06編集Dialog recepient, DialogResultMessage message)
        {
            this.DialogResult = message.DialogResult;
        }

        private void OnMessageBoxMessage(薬学管理料R06編集Dialog recepient, MessageBoxMessage message)
        {
            RPPMessageBox.Show(message.MessageText);
        }
    }
}
