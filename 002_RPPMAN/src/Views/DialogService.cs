/*
 * Shows messages for view models through RPPMessageBox, one box per call. Each method blocks until
 * the box is closed, then runs the optional callback, then returns a task that has already
 * completed. The overloads that take no callback call the others or the box directly.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace RPPMAN.Views
{
    /// <summary>
    /// ビューモデルから使うメッセージ表示。RPPMessageBoxで表示し、閉じられてから完了したTaskを返すので、
    /// 呼び出し側はWaitやResultで待ってもよい。ボタンの文字は標準のもの(はい/いいえ、OK)になる。
    /// </summary>
    public class DialogService : IDialogService
    {
        public Task ShowError(Exception error, string title, string buttonText, Action afterHideCallback)
        {
            // Only the exception's Message text is shown. A null exception throws here, before any
            // box appears.
            return ShowError(error.Message, title, buttonText, afterHideCallback);
        }

        public Task ShowError(string message, string title, string buttonText, Action afterHideCallback)
        {
            RPPMessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            // The callback runs only after the box has been closed. A null callback is skipped.
            afterHideCallback?.Invoke();
            return Task.CompletedTask;
        }

        public Task ShowMessage(string message, string title)
        {
            RPPMessageBox.Show(message, title);
            return Task.CompletedTask;
        }

        public Task ShowMessage(string message, string title, string buttonText, Action afterHideCallback)
        {
            RPPMessageBox.Show(message, title);
            afterHideCallback?.Invoke();
            return Task.CompletedTask;
        }

        public Task<bool> ShowMessage(string message, string title, string buttonConfirmText, string buttonCancelText, Action<bool> afterHideCallback)
        {
            // Only a Yes result counts as confirmed, so any other result gives false.
            bool confirmed = RPPMessageBox.Show(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
            afterHideCallback?.Invoke(confirmed);
            // The task carries the same value that was passed to the callback.
            return Task.FromResult(confirmed);
        }

        public Task ShowMessageBox(string message, string title)
        {
            return ShowMessage(message, title);
        }
    }
}
