/*
 * Base form for dialogs that edit a single model. A subclass fills LoadFromModel and SaveToModel,
 * and raises ValueChanged through OnValueChanged. Keyboard shortcuts are handled here before the
 * focused control sees them.
 */
using System;
using System.Windows.Forms;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// モデルを1つ編集する入力ダイアログの基底クラス。
    /// LoadFromModel で読み込み、OK で閉じたら呼び出し元が SaveToModel で書き戻す。
    /// </summary>
    /// <typeparam name="TModel">編集するモデルの型</typeparam>
    public abstract class InputDialogBase<TModel> : Form, IInputControl<TModel> where TModel : IModelBase
    {
        /// <summary>
        /// 入力値が変化したときのイベント
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// 親コントロール(ダイアログを開いた受付内容のリスト)
        /// </summary>
        public 受付内容ListControl OwnerControl { get; set; }

        /// <summary>
        /// モデルからフォームへ読み込む。
        /// </summary>
        public abstract void LoadFromModel(TModel model);

        /// <summary>
        /// フォームからモデルへ保存する。
        /// </summary>
        public abstract void SaveToModel(TModel model);

        protected virtual void OnValueChanged(EventArgs e)
        {
            // The dialog is passed as the sender. With no handlers attached, nothing happens.
            ValueChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Ctrl+S / Ctrl+Enter で OK、Enter / Shift+Enter でフォーカス移動、Ctrl+Q でキャンセル。
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Control | Keys.S:
                case Keys.Control | Keys.Return:
                    // In a dialog without an AcceptButton, Ctrl+S and Ctrl+Enter are not consumed
                    // here and go on to the checks below.
                    if (AcceptButton != null)
                    {
                        AcceptButton.PerformClick();
                        // Returning true marks the key as handled, so the focused control does not
                        // get it as well.
                        return true;
                    }
                    break;
            }
            // Keys not handled above go to Util.ProcessCmdKey first. The form's default handling
            // runs only when that call returns false.
            if (Util.ProcessCmdKey(this, ref msg, keyData))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
