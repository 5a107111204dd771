/*
 * A modal dialog for a return receipt view model that also does UI work on the view model's
 * behalf. On the view model's Token channel it answers three messages. A dialog result closes the
 * window, a message box request shows RPPMessageBox, and a file-selection request opens a file
 * picker in the Downloads folder and writes the chosen path back into the message. Messenger
 * handlers run synchronously, so the sender can read FileName as soon as its send returns. A user
 * close first runs CloseCommand and is cancelled unless a result was set.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Win32;
using RPPMAN.ViewModels;
using RPPMAN.ViewModels.Input;
using RPPMAN.Views.Controls;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// ReturnReceiptDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class ReturnReceiptDialog : Window
    {
        /// <summary>
        /// With PreserveSig false, a failing HRESULT from the shell call is raised as an exception,
        /// and the returned path string becomes the method's return value.
        /// </summary>
        [DllImport("shell32", CharSet = CharSet.Unicode, ExactSpelling = true, PreserveSig = false)]
        private static extern string SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint dwFlags, IntPtr hToken);
        private static readonly Guid DownloadsGuid = new Guid("374DE290-123F-4565-9164-39C4925E467B");

        private readonly IReturnReceiptDialogViewModel viewModel;


        public ReturnReceiptDialog(IReturnReceiptDialogViewModel viewModel)
        {
            InitializeComponent();

            this.viewModel = viewModel;

            DataContext = viewModel;
            WeakReferenceMessenger.Default.Register<ReturnReceiptDialog, DialogResultMessage, string>(this, viewModel.Token, (r, m) => OnDialogResultMessage(r, m));
            WeakReferenceMessenger.Default.Register<ReturnReceiptDialog, MessageBoxMessage, string>(this, viewModel.Token, (r, m) => OnMessageBoxMessage(r, m));
            WeakReferenceMessenger.Default.Register<ReturnReceiptDialog, SelectLoadFileMessage, string>(this, viewModel.Token, (r, m) => OnSelectLoadFileMessage(r, m));
        }

        private void OnDialogResultMessage(ReturnReceiptDialog recepient, DialogResultMessage message)
        {
            this.DialogResult = message.DialogResult;
        }

        private void OnMessageBoxMessage(ReturnReceiptDialog recepient, MessageBoxMessage message)
        {
            RPPMessageBox.Show(message.MessageText);
        }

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


        /// <summary>
        /// When the user cancels the picker, message.FileName keeps whatever value it already had.
        /// </summary>
        private void OnSelectLoadFileMessage(ReturnReceiptDialog recepient, SelectLoadFileMessage message)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            // ファイルダイアログの初期フォルダとして、ダウンロードフォルダを指定
            openFileDialog.InitialDirectory = GetDownloadFolderPath();

            // The picker lists only files named RECEIPTY followed by anything, with a .HEN or .SAH
            // extension.
            openFileDialog.Filter = "返戻レセプト(RECEIPTY*.HEN;RECEIPTY*.SAH)|RECEIPTY*.HEN;RECEIPTY*.SAH";
            if (openFileDialog.ShowDialog() == true)
                message.FileName = openFileDialog.FileName;
        }


        /// <summary>
        /// ダウンロードフォルダの絶対パスを取得する
        /// </summary>
        /// <returns></returns>
        private string GetDownloadFolderPath()
        {
            // Flags 0 and a zero token ask for the current user's folder with default handling.
            return SHGetKnownFolderPath(DownloadsGuid, 0, IntPtr.Zero);
        }
    }
}
