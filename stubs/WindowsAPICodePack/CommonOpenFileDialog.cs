// stubs/WindowsAPICodePack: a stand-in for CommonOpenFileDialog of Microsoft.WindowsAPICodePack
// (the Windows API Code Pack shell library, not served here), with the members ConfigDialog uses.
// It chooses a folder through the framework's FolderBrowserDialog (a file, when IsFolderPicker is
// off, through OpenFileDialog), owned by the WPF window it is shown from.
using System;
using System.Windows.Forms;
using System.Windows.Interop;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2,
    }

    public class CommonOpenFileDialog : IDisposable
    {
        private CommonDialog dialog;

        /// <summary>
        /// フォルダを選択するか（false ならファイルを選択する）
        /// </summary>
        public bool IsFolderPicker { get; set; }

        /// <summary>
        /// 最初に開くフォルダ
        /// </summary>
        public string InitialDirectory { get; set; }

        /// <summary>
        /// 選択されたフォルダまたはファイル
        /// </summary>
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog(System.Windows.Window ownerWindow)
        {
            this.dialog?.Dispose();
            if (this.IsFolderPicker)
            {
                this.dialog = new FolderBrowserDialog { SelectedPath = this.InitialDirectory ?? "" };
            }
            else
            {
                this.dialog = new OpenFileDialog { InitialDirectory = this.InitialDirectory ?? "" };
            }

            var owner = new NativeWindow();
            owner.AssignHandle(new WindowInteropHelper(ownerWindow).Handle);
            try
            {
                if (this.dialog.ShowDialog(owner) != DialogResult.OK)
                {
                    return CommonFileDialogResult.Cancel;
                }
            }
            finally
            {
                owner.ReleaseHandle();
            }

            this.FileName = this.dialog is FolderBrowserDialog folder ? folder.SelectedPath : ((OpenFileDialog)this.dialog).FileName;
            return CommonFileDialogResult.Ok;
        }

        public void Dispose()
        {
            this.dialog?.Dispose();
        }
    }
}
