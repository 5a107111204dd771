/*
 * Base of the screens shown inside MainForm. Status, progress, loading, function key and close
 * requests are forwarded to MainForm through null-conditional calls, so they do nothing until the
 * screen is hosted. Derived screens build their keys in GetFunctionKeys, which CreateFunctionKeys
 * exposes within the assembly. They call UpdateFunctionKeys whenever the keys they would return
 * change.
 */
using System.Windows.Forms;

namespace RPPMAN.Views.Screens
{
    /// <summary>
    /// MainFormに載せて表示する画面の基底クラス。
    /// ファンクションキーの割り当てはGetFunctionKeysで返し、状態が変わったらUpdateFunctionKeysで作り直す。
    /// </summary>
    public class RPPScreenBase : UserControl
    {
        /// <summary>
        /// この画面を表示しているMainForm。表示されるまではnull。
        /// </summary>
        public MainForm MainForm { get; internal set; }

        /// <summary>
        /// 強調表示しているファンクションキーの番号。無ければ-1。
        /// </summary>
        internal int CheckedFunctionKey { get; set; } = -1;

        /// <summary>
        /// MainFormが表示された直後に呼ばれる。
        /// </summary>
        internal virtual void Shown()
        {
        }

        /// <summary>
        /// MainFormが閉じられた後に呼ばれる。
        /// </summary>
        internal virtual void Closed()
        {
        }

        /// <summary>
        /// この画面のファンクションキー。派生クラスはbaseの結果に追加して返す。
        /// </summary>
        protected virtual FunctionKeys GetFunctionKeys()
        {
            // A new set on each call, so overrides add to base's result and no key state carries
            // over between calls.
            return new FunctionKeys();
        }

        internal FunctionKeys CreateFunctionKeys()
        {
            return GetFunctionKeys();
        }

        /// <summary>
        /// GetFunctionKeysを呼び直してキーバーを更新する。表示前は何もしない。
        /// </summary>
        protected void UpdateFunctionKeys()
        {
            MainForm?.UpdateFunctionKeys();
        }

        /// <summary>
        /// key(1～12)のファンクションキーを選択中として強調表示する。-1で解除。
        /// </summary>
        protected void FunctionKeyCheck(int key)
        {
            // The value is stored even when not hosted, so it is already set when a MainForm later
            // reads it.
            CheckedFunctionKey = key;
            MainForm?.UpdateFunctionKeyCheck();
        }

        protected void FunctionKeyCheck(FunctionKeyType key)
        {
            FunctionKeyCheck((int)key);
        }

        protected void SetStatusText(string text)
        {
            MainForm?.SetStatusText(text);
        }

        /// <summary>
        /// 進捗の最大値。0で進捗表示(ShowLoadingの表示も)を消す。
        /// </summary>
        protected void SetProgressMax(int max)
        {
            MainForm?.SetProgressMax(max);
        }

        protected void SetProgressValue(int value)
        {
            MainForm?.SetProgressValue(value);
        }

        /// <summary>
        /// 終わりの分からない処理中の表示。SetProgressMax(0)で消す。
        /// </summary>
        protected void ShowLoading()
        {
            MainForm?.ShowLoading();
        }

        /// <summary>
        /// 子画面を別のMainFormでモーダル表示し、閉じられるまで戻らない。
        /// </summary>
        protected void ShowChildScreen(RPPScreenBase screen)
        {
            // The child gets its own MainForm, which is disposed once ShowDialog returns.
            using (MainForm form = new MainForm(screen))
            {
                // When this screen is not hosted, the child opens at the default position with no
                // owner.
                if (MainForm == null)
                {
                    form.ShowDialog();
                    return;
                }
                // The child screen takes the place of this one on the display.
                form.StartPosition = FormStartPosition.Manual;
                // Copying bounds and window state puts the child over this screen's window, and
                // passing the owner makes it modal to that form.
                form.Bounds = MainForm.Bounds;
                form.WindowState = MainForm.WindowState;
                form.ShowDialog(MainForm);
            }
        }

        /// <summary>
        /// この画面を閉じる(表示しているMainFormを閉じる)。
        /// </summary>
        protected void Close()
        {
            MainForm?.Close();
        }
    }
}
