/*
 * A modal window for the drug-image selection view model. The view model sends a
 * DialogResultMessage on its Token channel, and the handler copies the result into DialogResult,
 * which closes a window shown with ShowDialog.
 */
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ViewModels;
using RPPMAN.ViewModels.Input;
using RPPMAN.Views.Controls;
using System.Windows;
using System.Windows.Controls;


namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 薬品画像選択Dialog.xaml の相互作用ロジック
    /// </summary>
    public partial class 薬品画像選択Dialog : Window
    {
        public 薬品画像選択Dialog(薬品画像選択DialogViewModel viewModel)
        {
            InitializeComponent();

            DataContext = viewModel;
            WeakReferenceMessenger.Default.Register<薬品画像選択Dialog, DialogResultMessage, string>(this, viewModel.Token, (r, m) => OnDialogResultMessage(r, m));
        }

        private void OnDialogResultMessage(薬品画像選択Dialog recepient, DialogResultMessage message)
        {
            this.DialogResult = message.DialogResult;
        }

    }
}
