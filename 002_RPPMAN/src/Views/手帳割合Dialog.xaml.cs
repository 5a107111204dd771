/*
 * Binds a WPF dialog to its view model and sets its DialogResult, which closes the dialog, when a
 * DialogResultMessage arrives on the view model's token.
 */
using System.Windows;
using RPPMAN.ViewModels.手帳割合;
using RPPMAN.ViewModels.Input;
using CommunityToolkit.Mvvm.Messaging;

namespace RPPMAN.Views
{
    public partial class 手帳割合Dialog : Window
    {
        public 手帳割合Dialog(手帳割合DialogViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            WeakReferenceMessenger.Default.Register<手帳割合Dialog, DialogResultMessage, string>(this, viewModel.Token, (recepient, message) =>
            {
                DialogResult = message.DialogResult;
            });
        }
    }
}
