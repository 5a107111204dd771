/*
 * Hosts one RPPScreenBase screen above a bar of twelve function-key buttons and a status strip,
 * and sizes the form to the screen plus both bars. The screen supplies the keys:
 * UpdateFunctionKeys rebuilds them from CreateFunctionKeys when the form is shown and whenever it
 * is called again, and both button clicks and ProcessCmdKey go through that FunctionKeys object.
 * The form's show and close events call the screen's Shown and Closed. The status and progress
 * setters switch to the UI thread with Invoke, so work on other threads can call them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RPPMAN.Views.Screens;

namespace RPPMAN.Views
{
    /// <summary>
    /// 画面(RPPScreenBase)を一つ載せるフォーム。下にファンクションキーF1～F12のバーと、
    /// ステータス表示・進捗表示がある。キーはキーボードからもクリックでも実行できる。
    /// </summary>
    public partial class MainForm : Form
    {
        private readonly RPPScreenBase m_screen;
        /// <summary>
        /// Null until the first UpdateFunctionKeys, which is why the click and key handlers check
        /// it for null.
        /// </summary>
        private FunctionKeys m_functionKeys;

        public MainForm(RPPScreenBase screen)
        {
            InitializeComponent();
            SetConfiguredFont();

            m_screen = screen;
            m_screen.MainForm = this;
            // Falls back to the screen's Name when its Text is null or empty.
            Text = string.IsNullOrEmpty(screen.Text) ? screen.Name : screen.Text;
            // The screen's own size becomes the area above the bars; for example, an 800x500
            // screen with a 44-high key bar and a 22-high status strip gives a client size of
            // 800x566.
            ClientSize = new Size(screen.Width, screen.Height + m_functionKeyPanel.Height + m_statusStrip.Height);
            screen.Dock = DockStyle.Fill;
            Controls.Add(screen);
            // Docked last, so the screen fills what the key bar and the status bar leave.
            screen.BringToFront();
        }

        /// <summary>
        /// 設定の文字サイズをフォントに反映する(MainForm.FontSize.cs)。
        /// </summary>
        partial void SetConfiguredFont();

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The screen is told first, so the key bar is built from the state the screen is in
            // after Shown.
            m_screen.Shown();
            UpdateFunctionKeys();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The screen hears of the close before the base raises FormClosed to other handlers.
            m_screen.Closed();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// フォーム直下のコントロール(画面)だけを検証する。Mono のフォームは閉じるときにこれを呼び、
        /// 中のコントロールが一つでも検証に失敗すると閉じない。そのままでは、AutoValidate = Disable で
        /// 保存時にだけ自分で検証する編集コントロール(患者編集Control)の空欄でも閉じられなくなる。
        /// .NET は閉じるときに呼ばない。
        /// </summary>
        public override bool ValidateChildren()
        {
            return ValidateChildren(ValidationConstraints.ImmediateChildren);
        }

        /// <summary>
        /// 画面のGetFunctionKeysからキーバーを作り直す。
        /// </summary>
        internal void UpdateFunctionKeys()
        {
            // A checked key stays checked while it keeps its label, and is cleared when the key
            // now does something else (e.g. leaving a print mode); the screen may check it again
            // inside GetFunctionKeys.
            int checkedKey = m_screen.CheckedFunctionKey;
            // No label is remembered when the checked key is out of range (for example -1) or when
            // no keys have been built yet.
            string checkedLabel = IsKey(checkedKey) ? m_functionKeys?.GetLabel(checkedKey) : null;

            m_functionKeys = m_screen.CreateFunctionKeys();

            // For example, if F5 was checked under one label and is rebuilt under another, with
            // the screen leaving it checked, the check becomes -1.
            if (checkedLabel != null && m_screen.CheckedFunctionKey == checkedKey && m_functionKeys.GetLabel(checkedKey) != checkedLabel)
            {
                m_screen.CheckedFunctionKey = -1;
            }
            for (int key = 1; key <= FunctionKeys.Count; key++)
            {
                Button button = m_functionKeyButtons[key - 1];
                string label = m_functionKeys.GetLabel(key);
                // A labelled key shows the key name on the first line and the label on the second,
                // for example "F3" and then its label.
                button.Text = label == null ? "F" + key : "F" + key + "\r\n" + label;
                button.Enabled = m_functionKeys.HasFunction(key);
                // The default key is shown in bold; null gives the others the form's font back.
                button.Font = m_functionKeys.IsDefault(key) ? new Font(Font, FontStyle.Bold) : null;
            }
            // The highlight is refreshed after the rebuild, so it matches a check that was just
            // cleared.
            UpdateFunctionKeyCheck();
        }

        /// <summary>
        /// 画面が選択中にしたキーを強調表示する。
        /// </summary>
        internal void UpdateFunctionKeyCheck()
        {
            for (int key = 1; key <= FunctionKeys.Count; key++)
            {
                Button button = m_functionKeyButtons[key - 1];
                bool isChecked = key == m_screen.CheckedFunctionKey;
                button.BackColor = isChecked ? UIStyle.FocusColor : SystemColors.Control;
                // Turning off the visual-style back colour lets the highlight colour show on the
                // checked button, and the others return to the system look.
                button.UseVisualStyleBackColor = !isChecked;
            }
        }

        private static bool IsKey(int key)
        {
            return key >= 1 && key <= FunctionKeys.Count;
        }

        private void FunctionKeyButton_Click(object sender, EventArgs e)
        {
            // The Tag set in the designer holds the key number 1 to 12, and a click does nothing
            // before the keys are first built.
            m_functionKeys?.Execute((int)((Button)sender).Tag);
        }

        /// <summary>
        /// F1～F12、Ctrl+Q、Ctrl+Sと画面のショートカットを、フォーカスのあるコントロールより先に処理する。
        /// 修飾キー無しのDeleteなどは、テキストの入力中ならその入力欄に渡す。
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool isFunctionKey = keyData >= Keys.F1 && keyData <= Keys.F12;
            // The message's window handle finds the control that gets the key; Ctrl+S has a
            // modifier, so it still reaches the keys inside a text box.
            bool isTextEdit = (keyData & Keys.Modifiers) == Keys.None && !isFunctionKey && Control.FromHandle(msg.HWnd) is TextBoxBase;
            // Returning true when ProcessKey handles the key stops the key from reaching the
            // focused control.
            if (m_functionKeys != null && !isTextEdit && m_functionKeys.ProcessKey(keyData))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        internal void SetStatusText(string text)
        {
            if (InvokeRequired)
            {
                // Invoke runs the same method on the UI thread and waits for it to finish.
                Invoke(new Action<string>(SetStatusText), text);
                return;
            }
            m_statusLabel.Text = text;
            // Refresh repaints right away, so the text shows even while the UI thread is busy with
            // a long task.
            m_statusStrip.Refresh();
        }

        /// <summary>
        /// 0で進捗表示を消す。
        /// </summary>
        internal void SetProgressMax(int max)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<int>(SetProgressMax), max);
                return;
            }
            // A bar that ShowLoading left in Marquee goes back to counting blocks.
            m_progressBar.Style = ProgressBarStyle.Blocks;
            if (max <= 0)
            {
                m_progressBar.Visible = false;
            }
            else
            {
                // Each new run starts from an empty bar.
                m_progressBar.Value = 0;
                m_progressBar.Maximum = max;
                m_progressBar.Visible = true;
            }
            m_statusStrip.Refresh();
        }

        internal void SetProgressValue(int value)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<int>(SetProgressValue), value);
                return;
            }
            // Values above the maximum are held at it, so 120 with a maximum of 100 shows 100.
            m_progressBar.Value = Math.Min(value, m_progressBar.Maximum);
            m_statusStrip.Refresh();
        }

        internal void ShowLoading()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(ShowLoading));
                return;
            }
            // Marquee animates without a value, for work of unknown length, until SetProgressMax
            // switches the style back.
            m_progressBar.Style = ProgressBarStyle.Marquee;
            m_progressBar.Visible = true;
            m_statusStrip.Refresh();
        }

        /// <summary>
        /// フォーカスを取らないボタン。クリックしても画面のフォーカスはそのまま。
        /// </summary>
        private class FunctionKeyButton : Button
        {
            internal FunctionKeyButton()
            {
                SetStyle(ControlStyles.Selectable, false);
            }
        }
    }
}
