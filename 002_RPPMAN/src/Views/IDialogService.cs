/*
 * Declares how view models show errors, messages and confirmations without referring to views.
 * Every member returns a Task, so callers can await the dialog.
 */
using System;


namespace RPPMAN.Views
{
    /// <summary>
    /// ダイアログ画面切り替えサービスIF
    /// </summary>
    /// <remarks>
    /// ViewModelが画面切り替えを行うためにある。
    /// </remarks>
    public interface IDialogService
    {
        System.Threading.Tasks.Task ShowError(Exception error, string title, string buttonText, Action afterHideCallback);

        System.Threading.Tasks.Task ShowError(string message, string title, string buttonText, Action afterHideCallback);

        System.Threading.Tasks.Task ShowMessage(string message, string title);

        System.Threading.Tasks.Task ShowMessage(string message, string title, string buttonText, Action afterHideCallback);

        /// <summary>
        /// This is the only overload returning Task&lt;bool&gt;; it takes confirm and cancel texts,
        /// and its callback also receives a bool.
        /// </summary>
        System.Threading.Tasks.Task<bool> ShowMessage(string message, string title, string buttonConfirmText, string buttonCancelText, Action<bool> afterHideCallback);

        System.Threading.Tasks.Task ShowMessageBox(string message, string title);
    }
}
