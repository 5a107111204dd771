/*
 * Shows a DebugWindowViewModel and sets DialogResult whenever a DialogResultMessage arrives on
 * that view model's token through the weak-reference messenger.
 */
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;

using RPPMAN.ViewModels.Debug;
using RPPMAN.ViewModels.Input;

namespace RPPMAN.Views.Debug
{
    public partial class DebugWindow : Window
    {
        public DebugWindow(DebugWindowViewModel viewModel)
        {
            InitializeComponent();

            this.DataContext = viewModel;

            WeakReferenceMessenger.Default.Register<DebugWindow, DialogResultMessage, string>(this, viewModel.Token, OnDialogResultMessage);
        }
        private void OnDialogResultMessage(object recepient, DialogResultMessage message)
        {
            this.DialogResult = message.DialogResult;
        }
    }
}
