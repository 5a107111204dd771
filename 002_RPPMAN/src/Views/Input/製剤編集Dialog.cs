/*
 * Edits a dispensing record's preparation add-on code and, for injections only, its day count.
 * LoadFromModel stores the dosage form and dispensing date, builds the fixed list of preparation
 * kinds and shows only those active for that form and date. It then selects the saved code through
 * Set製剤. Choosing a kind refills the detail list through Update製剤詳細List, and SaveToModel reads the
 * code back through Get製剤. Automatic validation is disabled, so closing with OK calls
 * ValidateChildren, and a failed check keeps the dialog open.
 */
using ModelInterfaces = RPPMAN.ModelInterfaces;

namespace RPPMAN.Views.Input
{
    using RPPMAN.Enums;
    using RPPMAN.Models;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog to edit <see cref="調剤Model.製剤"/> and <see cref="調剤Model.製剤日数"/>.
    /// </summary>
    public partial class 製剤編集Dialog : InputDialogBase<ModelInterfaces.I調剤>
    {
        /// <summary>
        /// Set in LoadFromModel and read by the later handlers, so LoadFromModel must run before
        /// the dialog is shown.
        /// </summary>
        private 剤形コード m_剤形;
        private DateTime m_調剤日;
        private C製剤種別[] m_製剤種別List;

        #region コンストラクタ / ロード / セーブ

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public 製剤編集Dialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Modelの値をフォームに読み込む.
        /// </summary>
        /// <param name="model">データ元のModel.</param>
        public override void LoadFromModel(ModelInterfaces.I調剤 model)
        {
            m_剤形 = model.処方.剤形;
            m_調剤日 = model.Get受付().調剤日;
            // The full list is kept, including kinds hidden below, because Set製剤 searches this
            // list and not the list box items.
            m_製剤種別List = Get製剤種別List(m_調剤日);

            label一包化警告.Visible = (m_剤形 == 剤形コード.分包);

            listBox製剤種別.Items.Clear();
            foreach (C製剤種別 製剤種別 in m_製剤種別List)
            {
                if (製剤種別.IsActive(m_剤形, m_調剤日))
                    listBox製剤種別.Items.Add(製剤種別);
            }
            // "通常の製剤" has category 通常料 and no fixed entry, so IsActive always returns true for it.
            // It is therefore always item 0. Selecting it fires SelectedIndexChanged, which fills
            // the detail list before Set製剤 changes the selection.
            listBox製剤種別.SelectedIndex = 0;

            Set製剤(model.製剤);

            日数TextBox.Value = model.製剤日数;
            // Only injections allow a day count; SaveToModel writes it back only while the box is
            // enabled, so any other form keeps the model's existing value.
            日数TextBox.Enabled = (m_剤形 == 剤形コード.注射);
        }

        /// <summary>
        /// フォームに入力された値をModelに保存する.
        /// </summary>
        /// <param name="model">保存先のModel.</param>
        public override void SaveToModel(ModelInterfaces.I調剤 model)
        {
            model.製剤 = Get製剤();
            if (日数TextBox.Enabled)
                model.製剤日数 = 日数TextBox.Value;
        }

        /// <summary>
        /// フォームに入力された値から'製剤'の値を返す.
        /// </summary>
        /// <returns>'製剤'の値.</returns>
        private 加算料コード? Get製剤()
        {
            C調剤行為マスター data;

            // A selected detail entry takes priority over the kind's own fixed entry.
            data = listBox製剤詳細.SelectedValue as C調剤行為マスター;
            if (data != null)
                return (加算料コード)data.調剤行為コード;

            // Kinds with no detail entries fall back here: "嚥下困難者用製剤" returns its fixed code, and
            // "通常の製剤" returns null (no add-on).
            var data2 = listBox製剤種別.SelectedItem as C製剤種別;
            if (data2.調剤行為 != null)
                return (加算料コード)data2.調剤行為.調剤行為コード;

            return null;
        }

        /// <summary>
        /// '製剤'の値をフォームに設定する.
        /// </summary>
        /// <param name="製剤"></param>
        private void Set製剤(加算料コード? 製剤)
        {
            // A null code means no add-on, which is represented by the 通常料 kind that has no fixed
            // entry.
            if (!製剤.HasValue)
            {
                foreach (C製剤種別 製剤種別 in m_製剤種別List)
                {
                    if ((製剤種別.調剤行為種類2 == 調剤行為種類2コード.通常料)
                        && (製剤種別.調剤行為 == null))
                    {
                        listBox製剤種別.SelectedItem = 製剤種別;
                        break;
                    }
                }
                return;
            }

            // An unknown code for this date returns early and leaves the selection made in
            // LoadFromModel.
            C調剤行為マスター data = C調剤行為マスター.FromCode(製剤.Value, m_調剤日);
            if (data == null)
                return;

            foreach (C製剤種別 製剤種別 in m_製剤種別List)
            {
                if (製剤種別.調剤行為種類2 == data.調剤行為種類2)
                {
                    // For categories other than 通常料, the category alone identifies the kind. For
                    // 通常料, the fixed entry's code must also match, which separates "嚥下困難者用製剤" from
                    // "通常の製剤".
                    if ((製剤種別.調剤行為種類2 != 調剤行為種類2コード.通常料)
                        || ((製剤種別.調剤行為 != null)
                            && (製剤種別.調剤行為.調剤行為コード == data.調剤行為コード)))
                    {
                        listBox製剤種別.SelectedItem = 製剤種別;
                        break;
                    }
                }
            }

            // This runs after the kind is selected because that selection replaces the detail
            // DataSource, which would otherwise drop this choice.
            listBox製剤詳細.SelectedValue = data;
        }

        #endregion

        /// <summary>
        /// 製剤種別が変更されたとき, リストを更新する.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox製剤種別_SelectedIndexChanged(object sender, EventArgs e)
        {
            Update製剤詳細List();
        }

        /// <summary>
        /// 製剤種別のバリデーション.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox製剤種別_Validating(object sender, CancelEventArgs e)
        {
            if (listBox製剤種別.SelectedItem as C製剤種別 == null)
            {
                e.Cancel = true;
                errorProvider1.SetError(listBox製剤種別, "選択されていません");
            }
        }

        /// <summary>
        /// 製剤種別のバリデーション完了.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox製剤種別_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(listBox製剤種別, "");
        }

        /// <summary>
        /// 製剤詳細のバリデーション.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox製剤詳細_Validating(object sender, CancelEventArgs e)
        {
            // A detail entry is required only when the list has entries; 通常料 kinds produce an
            // empty list.
            if (listBox製剤詳細.Items.Count > 0)
            {
                if (listBox製剤詳細.SelectedValue as C調剤行為マスター == null)
                {
                    e.Cancel = true;
                    errorProvider1.SetError(listBox製剤詳細, "選択されていません");
                }
            }
        }

        /// <summary>
        /// 製剤詳細のバリデーション完了.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox製剤詳細_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(listBox製剤詳細, "");
        }

        /// <summary>
        /// OKでフォームを閉じるとき, 入力値に問題があれば閉じるのをキャンセルする.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 調剤行編集Dialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only an OK close is validated; Cancel closes without checks.
            if (DialogResult == DialogResult.OK)
                e.Cancel = !ValidateChildren();
        }

        /// <summary>
        /// 製剤種別のリスト.
        /// </summary>
        /// <param name="調剤日"></param>
        /// <returns></returns>
        private static C製剤種別[] Get製剤種別List(DateTime 調剤日)
        {
            // A new array is built on each call, and the swallowing entry's master data is looked
            // up for the given date. The labels and order match the placeholder items in the
            // designer.
            return new C製剤種別[] {
                new C製剤種別("通常の製剤", 調剤行為種類2コード.通常料, null),
                new C製剤種別("自家製剤", 調剤行為種類2コード.自家製剤, null),
                new C製剤種別("計量混合調剤", 調剤行為種類2コード.計量混合, null),
                new C製剤種別("無菌製剤", 調剤行為種類2コード.自家製剤無菌, null),
                new C製剤種別("嚥下困難者用製剤", 調剤行為種類2コード.通常料, 
                    C調剤行為マスター.FromCode(加算料コード.嚥下調整, 調剤日)),
            };
        }

        /// <summary>
        /// 製剤種別間の区別をつけるためのクラス.
        /// </summary>
        class C製剤種別
        {
            readonly string m_label;
            readonly 調剤行為種類2コード m_調剤行為種類2;
            readonly C調剤行為マスター m_調剤行為;

            public override string ToString()
            {
                return m_label;
            }

            internal 調剤行為種類2コード 調剤行為種類2
            {
                get { return m_調剤行為種類2; }
            }
            internal C調剤行為マスター 調剤行為
            {
                get { return m_調剤行為; }
            }

            internal C製剤種別(string label, 調剤行為種類2コード code, C調剤行為マスター data)
            {
                m_label = label;
                m_調剤行為種類2 = code;
                m_調剤行為 = data;
            }

            /// <summary>
            /// Lazily yields master entries valid on the date whose category matches this kind.
            /// Entries marked as deleted and entries not meant for the dosage form are skipped. 通常料
            /// kinds yield nothing.
            /// </summary>
            internal IEnumerable<C調剤行為マスター> Get調剤行為List(剤形コード 剤形, DateTime 調剤日)
            {
                if (m_調剤行為種類2 == 調剤行為種類2コード.通常料)
                    yield break;

                foreach (C調剤行為マスター data in C調剤行為マスター.GetList(調剤日))
                {
                    if (data.変更区分 == 変更区分コード.削除)
                        continue;

                    if (data.調剤行為種類2 != m_調剤行為種類2)
                        continue;

                    if (!Is対象剤形(data, 剤形))
                        continue;

                    yield return data;
                }
            }

            internal bool IsActive(剤形コード 剤形, DateTime 調剤日)
            {
                if (m_調剤行為種類2 == 調剤行為種類2コード.通常料)
                {
                    if (m_調剤行為 == null)
                        return true;
                    return Is対象剤形(m_調剤行為, 剤形);
                }
                else
                {
                    // MoveNext only checks whether at least one matching entry exists, and stops
                    // reading the master list at the first match.
                    return Get調剤行為List(剤形, 調剤日).GetEnumerator().MoveNext();
                }
            }

            /// <summary>
            /// 対象剤形かどうか, 判定する.
            /// </summary>
            private static bool Is対象剤形(C調剤行為マスター 調剤行為, 剤形コード 剤形)
            {
                // An entry whose dosage form is the same as the record's always qualifies.
                if (調剤行為.剤形 == 剤形)
                    return true;

                // 計量混合 entries apply to 内服, 屯服 and 外用 regardless of their own form; for example,
                // an 内服 entry qualifies when the record is 外用.
                if (調剤行為.調剤行為種類2 == 調剤行為種類2コード.計量混合)
                {
                    switch (剤形)
                    {
                        case 剤形コード.内服:
                        case 剤形コード.屯服:
                        case 剤形コード.外用:
                            return true;
                        default:
                            return false;
                    }
                }

                // A 屯服 record may use an 内服 entry. The name decides: a name containing "屯服"
                // qualifies even if it also contains "内服", a name containing only "内服" does not,
                // and a name containing neither qualifies.
                if (剤形 == 剤形コード.屯服)
                {
                    if (調剤行為.剤形 != 剤形コード.内服)
                        return false;

                    if (調剤行為.漢字名称.Contains("屯服"))
                        return true;

                    if (調剤行為.漢字名称.Contains("内服"))
                        return false;

                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// 製剤詳細を更新する
        /// </summary>
        private void Update製剤詳細List()
        {
            var list = new List<C選択肢<C調剤行為マスター>>();
            var type = listBox製剤種別.SelectedItem as C製剤種別;
            // Without a selected kind the previous DataSource is left in place.
            if (type == null)
                return;
            foreach (C調剤行為マスター item in type.Get調剤行為List(m_剤形, m_調剤日))
            {
                var label = item.ToString();
                // The comma forms are removed first so that no separator is left behind; for
                // example, "自家製剤加算、液剤" becomes "液剤".
                label = label.Replace("自家製剤加算、", "");
                label = label.Replace("計量混合調剤加算、", "");
                label = label.Replace("自家製剤加算", "");
                label = label.Replace("計量混合調剤加算", "");
                label = label.Replace("特別乳幼児用製剤", "特別乳幼児");
                list.Add(new C選択肢<C調剤行為マスター>(item, label));
            }
            // Assigning a new list resets the detail selection, which is why Set製剤 sets the detail
            // entry last.
            listBox製剤詳細.DataSource = list;
        }

        /// <summary>
        /// フォントが変更された時、リストボックスの項目の高さを同じだけ変更する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 調剤行編集Dialog_FontChanged(object sender, EventArgs e)
        {
            // Scales the 20-pixel height set at a 9pt base; for example, a 12pt font gives 20×12/9
            // = 26.67, which Convert.ToInt32 rounds to 27.
            int ih = Convert.ToInt32(20f * Font.Size / 9f);
            listBox製剤種別.ItemHeight = ih;
            listBox製剤詳細.ItemHeight = ih;
        }
    }
}
