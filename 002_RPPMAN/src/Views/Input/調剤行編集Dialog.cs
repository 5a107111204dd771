/*
 * Edits one dispensing line (I調剤) in a dialog: four cascading list boxes over the same ZAIMAS
 * table pick the dosage form and usage, and other controls hold quantity, total days, exclusions
 * from each public-expense slot, two memos and the 剤判定 choice. The constructor fills ZAIMAS once
 * and wires each list's CurrentChanged to FollowParent, so each list below is re-filtered to the
 * children of the row above. The ListChanged handlers then enable or disable the boxes down the
 * chain. LoadFromModel turns a stored line back into list positions by trying three lookups in a
 * fixed order, and SaveToModel reads only the enabled boxes back into the model. The form's
 * AutoValidate is disabled, so the Validating handlers run only through ValidateChildren when the
 * dialog is closed with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.Views.Controls;
using 剤形コード = RPPMAN.Enums.剤形コード;
using 剤判定Types = RPPMAN.Enums.剤判定Types;
using 指示種別コード = RPPMAN.Enums.指示種別コード;

namespace RPPMAN.Views.Input
{
    public partial class 調剤行編集Dialog : InputDialogBase<I調剤>, I調剤行編集Dialog
    {
        /// <summary>
        /// Items for 剤判定ComboBox, which shows them through DisplayMember "Label" and ValueMember
        /// "Value". SaveToModel and the memo handlers cast SelectedValue back to 剤判定Types, so every
        /// entry must carry such a value.
        /// </summary>
        static readonly C選択肢<剤判定Types>[]
            _剤判定選択肢 = new[]
                        {
                            new C選択肢<剤判定Types>(剤判定Types.通常, "通常の計算"),
                            new C選択肢<剤判定Types>(剤判定Types.漸減,
                                                "１つ前のものと合算（漸減療法など）"),
                            new C選択肢<剤判定Types>(剤判定Types.配合不適,
                                                "配合不適により別剤とする"),
                            new C選択肢<剤判定Types>(剤判定Types.継続,
                                                "１つ前のものから継続（別剤として扱う)"),
                            new C選択肢<剤判定Types>(剤判定Types.同一有効成分剤形,
                                                "同一有効成分剤形"),
                        };

        /// <summary>
        /// Immutable result of the lookups in LoadFromModel: one ZAIMAS row per level, null where
        /// that level has nothing to select. SetSelection skips null rows, so those lists keep
        /// their default position.
        /// </summary>
        class C剤形用法選択状態
        {
            readonly ReceptDataSet.ZAIMASRow m_剤形;
            readonly ReceptDataSet.ZAIMASRow m_服用回数;
            readonly ReceptDataSet.ZAIMASRow m_使用時期;
            readonly ReceptDataSet.ZAIMASRow m_使用方法;

            internal ReceptDataSet.ZAIMASRow 剤形
            {
                get { return m_剤形; }
            }

            internal ReceptDataSet.ZAIMASRow 服用回数
            {
                get { return m_服用回数; }
            }

            internal ReceptDataSet.ZAIMASRow 使用時期
            {
                get { return m_使用時期; }
            }

            internal ReceptDataSet.ZAIMASRow 使用方法
            {
                get { return m_使用方法; }
            }

            internal C剤形用法選択状態(ReceptDataSet.ZAIMASRow 剤形,
                               ReceptDataSet.ZAIMASRow 服用回数,
                               ReceptDataSet.ZAIMASRow 使用時期,
                               ReceptDataSet.ZAIMASRow 使用方法)
            {
                m_剤形 = 剤形;
                m_服用回数 = 服用回数;
                m_使用時期 = 使用時期;
                m_使用方法 = 使用方法;
            }
        }

        /// <summary>
        /// One-based position of the edited line among the prescription's children. The auto-filled
        /// memo refers to the line before it (this value minus one).
        /// </summary>
        private int m_処方番号;

        /// <summary>
        /// The total-day fields are shown only when this is 内服. It must be set before the 剤形
        /// position changes, because 剤形BindingSource_CurrentChanged reads it.
        /// </summary>
        private 指示種別コード m_指示種別;

        public 調剤行編集Dialog()
        {
            InitializeComponent();

            var uiStyle = new UIStyle(this);
            // The UIStyle lives exactly as long as the dialog.
            this.Disposed += (_, e2) => uiStyle.Dispose();

            Logger.Debug("調剤行編集Dialog:Fill");
            // All four BindingSources view this one filled table. Only their filters differ. The
            // 剤形 list is fixed in the designer to bun_1 = 1 and bun_3 <> '-1', and the others
            // start with "1 = 0", which shows nothing.
            zAIMASTableAdapter.Fill(receptDataSet.ZAIMAS);
            // The lists are sorted once they hold rows (Mono's BindingSource sorts only a list it has).
            this.剤形BindingSource.Sort = "bun_3 asc";
            this.服用回数BindingSource.Sort = "bun_3 asc";
            this.使用時期BindingSource.Sort = "bun_3 asc";
            this.使用方法BindingSource.Sort = "bun_3 asc";
            // Each lower list shows the ZAIMAS_ZAIMAS children of the row picked above it.
            剤形BindingSource.CurrentChanged += (_, e2) => FollowParent(剤形BindingSource, 服用回数BindingSource);
            服用回数BindingSource.CurrentChanged += (_, e2) => FollowParent(服用回数BindingSource, 使用時期BindingSource);
            使用時期BindingSource.CurrentChanged += (_, e2) => FollowParent(使用時期BindingSource, 使用方法BindingSource);
            // The lambdas above react only to later position changes, so this call applies the
            // filter for whatever 剤形 row is already current. Filling the second list then cascades
            // further down through the ListChanged handlers.
            FollowParent(剤形BindingSource, 服用回数BindingSource);
            剤判定ComboBox.DataSource = _剤判定選択肢;
            // Hidden by default. Both the prescription constructor and LoadFromModel show these
            // fields again when the instruction kind is 内服.
            Set全体日数Visible(false);
        }

        /// <summary>
        /// Constructor for a new line on a given prescription. It sets up the exclusion checkboxes
        /// from the reception's public-expense list, not from a dispensing line.
        /// </summary>
        internal 調剤行編集Dialog(I処方せん 処方せん)
            : this()
        {
            m_指示種別 = 処方せん.指示種別;
            Set全体日数Visible(m_指示種別 == 指示種別コード.内服);

            var 受付 = 処方せん.処方せん受付;
            var 公的負担 = 受付.全点数計算.公的負担List;
            var 公費1 = 公的負担.Get公費(1);
            var 公費2 = 公的負担.Get公費(2);
            var 公費3 = 公的負担.Get公費(3);
            var 公費4 = 公的負担.Get公費(4);
            // Slot 1 is enabled by the reception's 公費併用 flag, not by whether a 公費1 exists. Slots
            // 2–4 are enabled only when that slot is present.
            checkBox公費1適用外.Enabled = 受付.全点数計算.公費併用;
            checkBox公費2適用外.Enabled = 公費2 != null;
            checkBox公費3適用外.Enabled = 公費3 != null;
            checkBox公費4適用外.Enabled = 公費4 != null;
            // A label is renamed to the abbreviation plus 適用外 only when the slot exists. Otherwise
            // the designer text such as "公費1適用外" stays.
            if (公費1 != null)
            {
                checkBox公費1適用外.Text = 公費1.Get略称() + "適用外";
            }

            if (公費2 != null)
            {
                checkBox公費2適用外.Text = 公費2.Get略称() + "適用外";
            }

            if (公費3 != null)
            {
                checkBox公費3適用外.Text = 公費3.Get略称() + "適用外";
            }

            if (公費4 != null)
            {
                checkBox公費4適用外.Text = 公費4.Get略称() + "適用外";
            }

            // The new line is numbered as if appended after the existing children. For example,
            // with 3 children it becomes 4, and a 漸減 memo then names No３.
            m_処方番号 = 処方せん.Children.Count + 1;
        }

        public override void LoadFromModel(I調剤 model)
        {
            var 調剤 = model;

            // Set before the SetSelection calls below. Moving the 剤形 position raises
            // 剤形BindingSource_CurrentChanged, which reads m_指示種別 to decide whether to show the
            // total-day fields.
            m_指示種別 = 調剤.処方せん.指示種別;
            Set全体日数Visible(m_指示種別 == 指示種別コード.内服);
            var 剤形用法選択状態 = Find剤形用法選択状態(調剤);
            if (剤形用法選択状態 != null)
            {
                // The order is top-down on purpose. Each position change re-filters the next list
                // through FollowParent, so a lower selection made first would be lost when its
                // list is rebuilt.
                SetSelection(剤形BindingSource, 剤形用法選択状態.剤形);
                SetSelection(服用回数BindingSource, 剤形用法選択状態.服用回数);
                SetSelection(使用時期BindingSource, 剤形用法選択状態.使用時期);
                SetSelection(使用方法BindingSource, 剤形用法選択状態.使用方法);
            }

            用法TextBox.Text = 調剤.処方.用法?.Text;
            // These are loaded after the 剤形 selection, because choosing a form whose unit is 調剤
            // forces both values to 1. Loading them afterwards keeps the stored numbers.
            数量TextBox.Value = 調剤.処方せん上の数量;
            全体日数TextBox.Value = 調剤.全体日数;
            var 公費1 = 調剤.Get公費(1);
            var 公費2 = 調剤.Get公費(2);
            var 公費3 = 調剤.Get公費(3);
            var 公費4 = 調剤.Get公費(4);
            // Same rules as the prescription constructor, but the slots and 公費併用 come from this
            // dispensing line itself.
            checkBox公費1適用外.Enabled = 調剤.公費併用;
            checkBox公費2適用外.Enabled = 公費2 != null;
            checkBox公費3適用外.Enabled = 公費3 != null;
            checkBox公費4適用外.Enabled = 公費4 != null;
            if (公費1 != null)
            {
                checkBox公費1適用外.Text = 公費1.Get略称() + "適用外";
            }

            if (公費2 != null)
            {
                checkBox公費2適用外.Text = 公費2.Get略称() + "適用外";
            }

            if (公費3 != null)
            {
                checkBox公費3適用外.Text = 公費3.Get略称() + "適用外";
            }

            if (公費4 != null)
            {
                checkBox公費4適用外.Text = 公費4.Get略称() + "適用外";
            }

            // Each flag bit drives one checkbox. A box can end up checked while disabled if the
            // stored flags say so.
            checkBox公費1適用外.Checked = (調剤.公費除外 & Enums.公費除外Flags.公費1適用外) != 0;
            checkBox公費2適用外.Checked = (調剤.公費除外 & Enums.公費除外Flags.公費2適用外) != 0;
            checkBox公費3適用外.Checked = (調剤.公費除外 & Enums.公費除外Flags.公費3適用外) != 0;
            checkBox公費4適用外.Checked = (調剤.公費除外 & Enums.公費除外Flags.公費4適用外) != 0;

            管理用メモTextBox.Text = 調剤.管理用メモ;
            印刷用メモTextBox.Text = 調剤.印刷用メモ;

            // The memos are loaded first, so a stored 印刷用メモ is not overwritten by the text that
            // 剤判定ComboBox_SelectedValueChanged writes into an empty memo.
            剤判定ComboBox.SelectedValue = 調剤.処方.剤判定;

            m_処方番号 = 1;
            // Counts the children before this line by reference equality. For example, the third
            // child yields 3. If the line is not found, the result is Children.Count + 1.
            foreach (var 他調剤 in 調剤.処方せん.Children)
            {
                if (他調剤 == 調剤)
                {
                    break;
                }

                m_処方番号++;
            }
        }

        /// <summary>
        /// Moves the list to the first item whose bun_3 equals the row's bun_3. It searches only
        /// the currently filtered, sorted view, so the list above must already be positioned. A
        /// null row or no match leaves the position unchanged.
        /// </summary>
        void SetSelection(BindingSource bindingSource, ReceptDataSet.ZAIMASRow row)
        {
            if (row == null)
            {
                return;
            }

            for (var i = 0; i < bindingSource.Count; i++)
            {
                var item = Util.GetRow<ReceptDataSet.ZAIMASRow>(bindingSource[i]);
                if (item.bun_3 != row.bun_3)
                {
                    continue;
                }

                bindingSource.Position = i;
                break;
            }
        }

        C剤形用法選択状態 Find剤形用法選択状態(I調剤 調剤)
        {
            // Maps the stored dosage form to a top-level ZAIMAS row. With no such row, nothing is
            // preselected.
            var 剤形Row = Zain.剤形ToZAIMAS(調剤.処方.剤形);
            if (剤形Row == null)
            {
                return null;
            }

            // Re-fetched by ID so that the returned rows belong to the receptDataSet filled by
            // this dialog. SetSelection compares them against those rows' bun_3.
            剤形Row = receptDataSet.ZAIMAS.FindByID(剤形Row.ID);

            // A form with no child rows needs only the top level selected.
            if (剤形Row.GetZAIMASRows().Length == 0)
            {
                return new C剤形用法選択状態(剤形Row, null, null, null);
            }

            // The three strategies run from the strictest to the loosest, and the first non-null
            // result wins.
            var selected = Find用法選択状態By選択肢文字列完全一致(調剤, 剤形Row);
            if (selected != null)
            {
                return selected;
            }

            selected = Find用法選択状態Byコード一致(調剤, 剤形Row);
            if (selected != null)
            {
                return selected;
            }

            selected = Find用法選択状態By選択肢文字列から求められるコードが一致(調剤, 剤形Row);
            if (selected != null)
            {
                return selected;
            }

            // If nothing matches, the second level falls back to the first child whose text
            // contains その他, which enables free-text usage. It becomes null if there is no such
            // child.
            return new C剤形用法選択状態(剤形Row,
                               剤形Row.GetZAIMASRows().FirstOrDefault(
                                   r => r.zaikei.Contains("その他")),
                               null, null);
        }

        /// <summary>
        /// Matches by stored text. The second-level zaikei must equal the row's taketimes, and a
        /// third-level or fourth-level zaikei must equal its taketime, both compared with trailing
        /// blanks trimmed. The 使用方法 slot is never filled by this lookup.
        /// </summary>
        C剤形用法選択状態 Find用法選択状態By選択肢文字列完全一致(
            I調剤 調剤, ReceptDataSet.ZAIMASRow 剤形Row)
        {
            var 用法 = 調剤.処方.用法;
            var taketime = (調剤.処方 as IModelBase<ReceptDataSetInterfaces.IRPPSTMINFORow>).DataRow
                                .taketimes.TrimEnd();
            var taketimeYouhou = (調剤.処方 as IModelBase<ReceptDataSetInterfaces.IRPPSTMINFORow>).DataRow
                                      .taketime.TrimEnd();
            foreach (var 剤形 in 剤形Row.GetZAIMASRows())
            {
                if (剤形.zaikei.TrimEnd() != taketime)
                {
                    continue;
                }

                // A matching second-level row with no children is a complete match on its own.
                if (剤形.GetZAIMASRows().Length == 0)
                {
                    return new C剤形用法選択状態(剤形Row, 剤形, null, null);
                }

                // If a third-level row has no children, it is compared itself. Otherwise its
                // children are compared instead. If nothing matches, the loop moves on to the next
                // second-level row.
                foreach (var 服用回数 in 剤形.GetZAIMASRows())
                {
                    if (服用回数.GetZAIMASRows().Length == 0)
                    {
                        if (服用回数.zaikei.TrimEnd() == taketimeYouhou)
                        {
                            return new C剤形用法選択状態(剤形Row, 剤形, 服用回数, null);
                        }
                    }
                    else
                    {
                        foreach (var 使用時期 in 服用回数.GetZAIMASRows())
                        {
                            if (使用時期.zaikei.TrimEnd() == taketimeYouhou)
                            {
                                return new C剤形用法選択状態(剤形Row, 剤形, 服用回数, 使用時期);
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Matches the numeric 用法 code against kaisi_pos values parsed as integers. Values that do
        /// not parse are skipped.
        /// </summary>
        C剤形用法選択状態 Find用法選択状態Byコード一致(I調剤 調剤, ReceptDataSet.ZAIMASRow 剤形Row)
        {
            if (調剤.処方.用法 == null)
            {
                return null;
            }

            var 用法コード = (int)調剤.処方.用法.Code;

            int code;
            // The deepest level is checked first. For each third-level row, its children are tried
            // before the row itself, and a second-level row is tried only after all its
            // descendants. So when several levels carry the same code, the deepest selection wins.
            foreach (var 剤形 in 剤形Row.GetZAIMASRows())
            {
                foreach (var 服用回数 in 剤形.GetZAIMASRows())
                {
                    foreach (var 使用時期 in 服用回数.GetZAIMASRows())
                    {
                        if (int.TryParse(使用時期.kaisi_pos, out code)
                            && code == 用法コード)
                        {
                            return new C剤形用法選択状態(剤形Row,
                                                     剤形,
                                                     服用回数,
                                                     使用時期);
                        }
                    }

                    if (int.TryParse(服用回数.kaisi_pos, out code)
                        && code == 用法コード)
                    {
                        return new C剤形用法選択状態(剤形Row,
                                                 剤形,
                                                 服用回数,
                                                 null);
                    }
                }

                if (int.TryParse(剤形.kaisi_pos, out code)
                    && code == 用法コード)
                {
                    return new C剤形用法選択状態(剤形Row, 剤形, null, null);
                }
            }

            return null;
        }

        /// <summary>
        /// For each candidate path, builds the 用法 that would be saved and compares its Code with
        /// the stored one. The form passed in comes from Get剤形(), which is the row currently
        /// selected in 剤形BindingSource.
        /// </summary>
        C剤形用法選択状態 Find用法選択状態By選択肢文字列から求められるコードが一致(
            I調剤 調剤, ReceptDataSet.ZAIMASRow 剤形Row)
        {
            // A missing 用法 and one with code 不明 are both treated as no code, so this lookup
            // returns null.
            var 用法コード = 調剤.処方.用法?.Code ?? Enums.用法コード.不明;
            if (用法コード == Enums.用法コード.不明)
            {
                return null;
            }

            foreach (var 剤形 in 剤形Row.GetZAIMASRows())
            {
                foreach (var 服用回数 in 剤形.GetZAIMASRows())
                {
                    foreach (var 使用時期 in 服用回数.GetZAIMASRows())
                    {
                        // Second-level text paired with fourth-level text. Rows at the third level
                        // contribute only as the path.
                        var 選択肢 = C用法.From服用回数と使用時期(
                            Get剤形(), 剤形.zaikei,
                            使用時期.zaikei);
                        if (選択肢.Code == 用法コード)
                        {
                            return new C剤形用法選択状態(剤形Row, 剤形, 服用回数, 使用時期);
                        }
                    }

                    var 選択肢2 = C用法.From服用回数と使用時期(Get剤形(), 剤形.zaikei,
                                            服用回数.zaikei);
                    if (選択肢2.Code == 用法コード)
                    {
                        return new C剤形用法選択状態(剤形Row, 剤形, 服用回数, null);
                    }
                }

                // An empty second text stands for selecting the second level alone.
                var 選択肢3 = C用法.From服用回数と使用時期(Get剤形(),
                                        剤形.zaikei, "");
                if (選択肢3.Code == 用法コード)
                {
                    return new C剤形用法選択状態(剤形Row, 剤形, null, null);
                }
            }

            return null;
        }

        public override void SaveToModel(I調剤 model)
        {
            var 調剤 = model;

            // The form is written before the usage. Get用法 also uses the selected form.
            調剤.処方.剤形 = Get剤形();
            調剤.処方.用法 = Get用法();
            ((IModelBase<ReceptDataSetInterfaces.IRPPSTMINFORow>)調剤.処方).DataRow.zain = GetZain();
            // Stored even when the field is hidden. For a form whose unit is 調剤, both values were
            // forced to 1 when that form was picked.
            調剤.処方せん上の数量 = 数量TextBox.Value;
            調剤.全体日数 = 全体日数TextBox.Value;
            // Built from zero and then assigned whole, so unchecked boxes clear any bits set
            // earlier. A checked box still sets its bit even when disabled.
            Enums.公費除外Flags 公費除外 = 0;
            if (checkBox公費1適用外.Checked)
            {
                公費除外 |= Enums.公費除外Flags.公費1適用外;
            }

            if (checkBox公費2適用外.Checked)
            {
                公費除外 |= Enums.公費除外Flags.公費2適用外;
            }

            if (checkBox公費3適用外.Checked)
            {
                公費除外 |= Enums.公費除外Flags.公費3適用外;
            }

            if (checkBox公費4適用外.Checked)
            {
                公費除外 |= Enums.公費除外Flags.公費4適用外;
            }

            調剤.公費除外 = 公費除外;
            調剤.管理用メモ = 管理用メモTextBox.Text;
            調剤.印刷用メモ = 印刷用メモTextBox.Text;
            // Always cast back to 剤判定Types, which relies on the combo holding one of the _剤判定選択肢
            // values.
            調剤.処方.剤判定 = (剤判定Types)剤判定ComboBox.SelectedValue;
        }

        /// <summary>
        /// Derives the form code from the zaikei text of the current 剤形 row.
        /// </summary>
        剤形コード Get剤形()
        {
            return Zain.Get剤形(Util.GetCurrentRow<ReceptDataSet.ZAIMASRow>(剤形BindingSource)
                              .zaikei);
        }

        C用法 Get用法()
        {
            // Free text takes priority. 用法TextBox is enabled only while the current second-level
            // row's zaikei contains その他.
            if (用法TextBox.Enabled)
            {
                return new C未コード化用法(用法TextBox.Text);
            }

            string 服用回数 = null;
            if (服用回数ListBox.Enabled)
            {
                服用回数 = Util.GetCurrentRow<ReceptDataSet.ZAIMASRow>(服用回数BindingSource)
                           .zaikei;
            }

            string 使用時期 = null;
            if (服用時期ListBox.Enabled)
            {
                使用時期 = Util.GetCurrentRow<ReceptDataSet.ZAIMASRow>(使用時期BindingSource)
                            .zaikei;
            }

            // When the fourth level is enabled, its text replaces the third level's, so the
            // deepest enabled level always becomes the second argument. For example, with levels 3
            // and 4 enabled, the 使用方法 text is passed and the 使用時期 text is dropped.
            if (使用方法ListBox.Enabled)
            {
                使用時期 = Util.GetCurrentRow<ReceptDataSet.ZAIMASRow>(使用方法BindingSource)
                            .zaikei;
            }

            return C用法.From服用回数と使用時期(Get剤形(), 服用回数, 使用時期);
        }

        /// <summary>
        /// Builds the zain string stored on the row. The selected bun_3 values (ValueMember) of the
        /// four lists are concatenated in order.
        /// </summary>
        string GetZain()
        {
            var zainList = new List<string>();
            foreach (var listbox in new[] { 剤形ListBox, 服用回数ListBox, 服用時期ListBox, 使用方法ListBox, })
            {
                if (listbox.Enabled)
                {
                    zainList.Add(listbox.SelectedValue.ToString());
                }
                else
                {
                    // A disabled level contributes "0". For example, bun_3 values "1" and "3" at
                    // levels 1–2, with levels 3–4 disabled, give "1300". Values are joined as they
                    // are, with no padding or separator.
                    zainList.Add("0");
                }
            }

            return string.Join("", zainList.ToArray());
        }

        /// <summary>
        /// Updates both unit labels from the selected form. For example, a form whose unit text is
        /// 日 shows 日分.
        /// </summary>
        void 剤形BindingSource_CurrentChanged(object sender, EventArgs e)
        {
            var row = ((剤形BindingSource.Current as DataRowView).Row as
                ReceptDataSet.ZAIMASRow);
            var zaikei = row.zaikei;
            var 剤形コード = Zain.Get剤形(zaikei);
            var 数量単位 = Enums.剤形コードExtension.数量単位(剤形コード);
            数量単位Label.Text = 数量単位 + "分";
            全体数量単位Label.Text = 数量単位 + "分";

            // With the unit 調剤, both counts are forced to 1 and their fields hidden.
            // 数量TextBox_Validating rejects 0 even when the field is hidden, so the forced 1 lets
            // OK pass.
            if (数量単位 == "調剤")
            {
                数量TextBox.Value = 1;

                全体日数TextBox.Value = 1;

                label今回日数.Visible = false;
                label全体日数.Visible = false;
                数量TextBox.Visible = false;
                全体日数TextBox.Visible = false;
                数量単位Label.Visible = false;
                全体数量単位Label.Visible = false;
            }
            else
            {
                数量TextBox.Visible = true;
                数量単位Label.Visible = true;

                // Quantity is shown again unconditionally. The total-day fields reappear only for
                // 内服.
                Set全体日数Visible(m_指示種別 == 指示種別コード.内服);
            }
        }

        private void 服用回数BindingSource_CurrentChanged(object sender, EventArgs e)
        {
            var 現在の服用回数 = (服用回数BindingSource.Current as DataRowView);
            if (現在の服用回数 == null)
            {
                return;
            }

            var 服用回数行 = (現在の服用回数.Row as ReceptDataSet.ZAIMASRow);
            // An empty list yields no current row, and the return above leaves the text box's
            // state unchanged.
            用法TextBox.Enabled = 服用回数行.zaikei.Contains("その他");
        }

        /// <summary>
        /// Shows in child the rows the relation ZAIMAS_ZAIMAS hangs under parent's current row
        /// (bun_1, bun_2 = its search_1, search_2), without rows of bun_3 '-1' or blank text; with
        /// no current row, none. The lower lists are filtered views of the one ZAIMAS table rather
        /// than relation members of the list above: Mono's BindingSource drops such a member
        /// whenever the list above is empty for a moment.
        /// </summary>
        void FollowParent(BindingSource parent, BindingSource child)
        {
            var row = Util.GetCurrentRow<ReceptDataSet.ZAIMASRow>(parent);
            // With no parent row or a null search key, the child is emptied. Otherwise, for
            // example, search_1 = 2 and search_2 = 5 give "bun_1 = 2 and bun_2 = 5 and bun_3 <>
            // '-1' and zaikei <> ''".
            var filter = row == null || row.IsNull("search_1") || row.IsNull("search_2")
                ? "1 = 0"
                : $"bun_1 = {row.search_1} and bun_2 = {row.search_2} and bun_3 <> '-1' and zaikei <> ''";
            // Assigning Filter refreshes the view and raises ListChanged. Skipping an unchanged
            // filter avoids re-running the cascade below for nothing.
            if (child.Filter != filter)
            {
                child.Filter = filter;
            }
        }

        /// <summary>
        /// An empty child list disables its box and empties the next level, so each ListChanged
        /// disables every level below it.
        /// </summary>
        void 服用回数BindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            服用回数ListBox.Enabled = 服用回数BindingSource.Count > 0;
            FollowParent(服用回数BindingSource, 使用時期BindingSource);
        }

        void 使用時期BindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            服用時期ListBox.Enabled = 使用時期BindingSource.Count > 0;
            FollowParent(使用時期BindingSource, 使用方法BindingSource);
        }

        void 使用方法BindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            // The bottom level has no child list, so the cascade stops here.
            使用方法ListBox.Enabled = 使用方法BindingSource.Count > 0;
        }

        /// <summary>
        /// Like every Validating handler here, this runs only through ValidateChildren in
        /// FormClosing. Setting e.Cancel marks the check as failed, and the matching Validated
        /// handler clears the error icon once the control passes.
        /// </summary>
        void 剤形ListBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (剤形ListBox.SelectedItem == null)
            {
                e.Cancel = true;
                errorProvider1.SetError(剤形ListBox, "剤形が選択されていません。");
            }
        }

        void 剤形ListBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(剤形ListBox, "");
        }

        /// <summary>
        /// A disabled level is never required, so only enabled lists must have a selection.
        /// </summary>
        private void 服用回数ListBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (服用回数ListBox.Enabled && 服用回数ListBox.SelectedItem == null)
            {
                e.Cancel = true;
                errorProvider1.SetError(服用回数ListBox, "服用回数が選択されていません。");
            }
        }

        private void 服用回数ListBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(服用回数ListBox, "");
        }

        void 服用時期ListBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (服用時期ListBox.Enabled && 服用時期ListBox.SelectedItem == null)
            {
                e.Cancel = true;
                errorProvider1.SetError(服用時期ListBox, "服用時期が選択されていません。");
            }
        }

        void 服用時期ListBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(服用時期ListBox, "");
        }

        void 使用方法ListBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (使用方法ListBox.Enabled && 使用方法ListBox.SelectedItem == null)
            {
                e.Cancel = true;
                errorProvider1.SetError(使用方法ListBox, "使用方法が選択されていません。");
            }
        }

        void 使用方法ListBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(使用方法ListBox, "");
        }

        /// <summary>
        /// 0 counts as not entered. The designer starts the field at 0.
        /// </summary>
        private void 数量TextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (数量TextBox.Value == 0)
            {
                e.Cancel = true;
                errorProvider1.SetError(数量TextBox, "数量が入力されていません");
            }
        }

        private void 数量TextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(数量TextBox, "");
        }

        /// <summary>
        /// Required only while visible, which means 内服 with a form whose unit is not 調剤.
        /// </summary>
        private void 全体日数TextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (全体日数TextBox.Visible && 全体日数TextBox.Value == 0)
            {
                e.Cancel = true;
                errorProvider1.SetError(全体日数TextBox, "全体日数が入力されていません");
            }
        }

        private void 全体日数TextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(全体日数TextBox, "");
        }

        /// <summary>
        /// When 剤判定 is 漸減, the printed memo must give the reason for combining. A memo of only
        /// blanks counts as empty.
        /// </summary>
        private void 印刷用メモTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (印刷用メモTextBox.Text.Trim() == ""
             && (剤判定Types)剤判定ComboBox.SelectedValue == 剤判定Types.漸減)
            {
                e.Cancel = true;
                errorProvider1.SetError(印刷用メモTextBox, "合算理由が入力されていません");
            }
        }

        private void 印刷用メモTextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(印刷用メモTextBox, "");
        }

        private void 調剤行編集Dialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // Closing with OK runs every Validating handler. Any failure keeps the dialog open
                // with its error icons, while Cancel closes without any checks.
                e.Cancel = !ValidateChildren();
            }
        }

        private void 調剤行編集Dialog_FontChanged(object sender, EventArgs e)
        {
            const int 基準の高さ = 20;
            // Scales the designer's 20-pixel item height with the font, using 9 pt as the base.
            // For example, a 12 pt font gives 20 × 12 / 9 ≈ 26.67, which Convert.ToInt32 rounds to
            // 27.
            var 高さ = Convert.ToInt32(基準の高さ * Font.Size / 9);
            剤形ListBox.ItemHeight = 高さ;
            服用回数ListBox.ItemHeight = 高さ;
            服用時期ListBox.ItemHeight = 高さ;
        }

        private void 剤判定ComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            // A memo the user has already typed is never replaced.
            if (印刷用メモTextBox.Text.Trim() != "")
            {
                return;
            }

            string 前;
            var 判定 = (剤判定Types)剤判定ComboBox.SelectedValue;
            switch (判定)
            {
                case 剤判定Types.漸減:
                case 剤判定Types.継続:
                    // The previous line's number is converted to full-width digits. For example,
                    // m_処方番号 4 gives "Ｎｏ３を服用後、服用". Choices other than 漸減 and 継続 leave the memo
                    // empty.
                    前 = Strings.StrConv((m_処方番号 - 1).ToString(), VbStrConv.Wide, 0x411);
                    印刷用メモTextBox.Text = "Ｎｏ" + 前 + "を服用後、服用";
                    break;
            }
        }

        /// <summary>
        /// Each list's DataError handler swallows only the case IsIgnoreException accepts and shows
        /// an error dialog for all other binding errors.
        /// </summary>
        void 剤形BindingSource_DataError(object sender, BindingManagerDataErrorEventArgs e)
        {
            if (IsIgnoreException(e.Exception, 剤形ListBox))
            {
                return;
            }

            ErrorDialog.Show(e.Exception);
        }

        void 服用回数BindingSource_DataError(object sender, BindingManagerDataErrorEventArgs e)
        {
            if (IsIgnoreException(e.Exception, 服用回数ListBox))
            {
                return;
            }

            ErrorDialog.Show(e.Exception);
        }

        void 使用時期BindingSource_DataError(object sender, BindingManagerDataErrorEventArgs e)
        {
            if (IsIgnoreException(e.Exception, 服用時期ListBox))
            {
                return;
            }

            ErrorDialog.Show(e.Exception);
        }

        void 使用方法BindingSource_DataError(object sender, BindingManagerDataErrorEventArgs e)
        {
            if (IsIgnoreException(e.Exception, 使用方法ListBox))
            {
                return;
            }

            ErrorDialog.Show(e.Exception);
        }

        /// <summary>
        /// Returns true only for an ArgumentOutOfRangeException thrown from the SelectedIndex
        /// setter while the list box has no items and no selection. That is the state a list is
        /// left in when its filter empties it. Each check returns false as soon as one condition
        /// fails.
        /// </summary>
        private bool IsIgnoreException(Exception ex, ListBox listBox)
        {
            if (!(ex is ArgumentOutOfRangeException))
            {
                return false;
            }

            var targetSite = ex.TargetSite;
            if (targetSite == null)
            {
                return false;
            }

            if (targetSite.Name != "set_SelectedIndex")
            {
                return false;
            }

            if (listBox.Items.Count > 0)
            {
                return false;
            }

            if (listBox.SelectedIndex != -1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Toggles only the two count labels, the total-day field and its unit label. Visibility of
        /// the quantity field is handled in 剤形BindingSource_CurrentChanged.
        /// </summary>
        void Set全体日数Visible(bool v)
        {
            label今回日数.Visible = v;
            label全体日数.Visible = v;
            全体日数TextBox.Visible = v;
            全体数量単位Label.Visible = v;
        }

        /// <summary>
        /// Exposes the modal call through the interface. OK is returned only once FormClosing's
        /// validation has let the dialog close.
        /// </summary>
        DialogResult I調剤行編集Dialog.ShowDialog()
        {
            return ShowDialog();
        }
    }
}
