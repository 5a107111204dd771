using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RPPMAN.Views.Screens
{
    /// <summary>
    /// ファンクションキー。値はキーの番号(F1なら1)で、AddFunctionやFunctionKeyCheckの番号と同じ。
    /// </summary>
    public enum FunctionKeyType
    {
        F1 = 1,
        F2 = 2,
        F3 = 3,
        F4 = 4,
        F5 = 5,
        F6 = 6,
        F7 = 7,
        F8 = 8,
        F9 = 9,
        F10 = 10,
        F11 = 11,
        F12 = 12,
    }

    /// <summary>
    /// 画面のファンクションキーF1～F12とショートカットキーの割り当て。
    /// 画面のGetFunctionKeysが作り、MainFormがキーバーに表示してキー入力で実行する。
    /// </summary>
    public class FunctionKeys
    {
        internal const int Count = 12;

        private readonly string[] m_labels = new string[Count + 1];
        private readonly Action[] m_actions = new Action[Count + 1];
        private readonly bool[] m_isDefault = new bool[Count + 1];
        private readonly Dictionary<Keys, Action> m_shortcuts = new Dictionary<Keys, Action>();

        /// <summary>
        /// key(1～12)に表示名とその処理を割り当てる。isDefaultのキーは既定の操作として強調表示され、
        /// Ctrl+Sでも実行される。
        /// </summary>
        public void AddFunction(int key, string label, Action action, bool isDefault = false)
        {
            m_labels[key] = label;
            m_actions[key] = action;
            m_isDefault[key] = isDefault;
        }

        public void AddFunction(FunctionKeyType key, string label, Action action, bool isDefault = false)
        {
            AddFunction((int)key, label, action, isDefault);
        }

        /// <summary>
        /// keysのどれかが押されたときにactionを実行する。
        /// </summary>
        public void AddShortcut(Action action, params Keys[] keys)
        {
            foreach (var key in keys)
            {
                m_shortcuts[key] = action;
            }
        }

        internal string GetLabel(int key)
        {
            return m_labels[key];
        }

        internal bool IsDefault(int key)
        {
            return m_isDefault[key];
        }

        internal bool HasFunction(int key)
        {
            return m_actions[key] != null;
        }

        /// <summary>
        /// key(1～12)の処理を実行する。割り当てが無ければfalse。
        /// </summary>
        internal bool Execute(int key)
        {
            var action = m_actions[key];
            if (action == null)
            {
                return false;
            }
            action();
            return true;
        }

        /// <summary>
        /// 押されたキーに割り当てられた処理を実行する。F1～F12はそのキー、Ctrl+QはF12(閉じる・戻る)、
        /// Ctrl+Sは既定のキー、その他はショートカット。実行したらtrue。
        /// </summary>
        internal bool ProcessKey(Keys keyData)
        {
            if (keyData >= Keys.F1 && keyData <= Keys.F12)
            {
                return Execute(keyData - Keys.F1 + 1);
            }
            if (m_shortcuts.TryGetValue(keyData, out var shortcut))
            {
                shortcut();
                return true;
            }
            if (keyData == (Keys.Control | Keys.Q))
            {
                return Execute(12);
            }
            if (keyData == (Keys.Control | Keys.S))
            {
                for (int key = 1; key <= Count; key++)
                {
                    if (m_isDefault[key])
                    {
                        return Execute(key);
                    }
                }
            }
            return false;
        }
    }
}
