/*
 * Edits one patient record: insurer, public-funding, contact and birth-date fields are bound by
 * naming convention to properties of whatever object is assigned to DataSource. Assigning
 * DataSource clears and rebuilds every binding and adds hand-made bindings for birth date, age,
 * co-payment ratio, memo, eligibility and insurer name. It then refreshes derived displays and
 * reads every value from the source. While the user types, change events recompute the usual-ratio
 * hint, the self-pay limit and the visibility of each public-funding ratio row. These
 * recomputations read the live screen through EditingPerson, not the bound source. Validating
 * handlers flag errors through errorProvider1, and IsEdit switches the whole form between editable
 * and read-only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RPPMAN.Models;
using RPPMAN.ModelInterfaces;
using RPPMAN.Records;
using RPPMAN.Enums;
using Cレセプト種別 = RPPMAN.Models.Cレセプト種別;

namespace RPPMAN.Views
{
    public partial class 患者編集Control : UserControl
    {
        /// <summary>
        /// Choices for 一部負担金区分ComboBox, assigned in the constructor; the designer sets
        /// DisplayMember to Label and ValueMember to Value, so the combo shows the text and binds
        /// the enum. なし comes first, and EditingPerson also falls back to なし when nothing is
        /// selected.
        /// </summary>
        public static readonly C選択肢<一部負担金区分コード>[] 一部負担金区分選択肢 = { 
            new C選択肢<一部負担金区分コード>(一部負担金区分コード.なし, "------"), 
            new C選択肢<一部負担金区分コード>(一部負担金区分コード.所得者Ⅰ, "低所得者Ⅰ"), 
            new C選択肢<一部負担金区分コード>(一部負担金区分コード.所得者Ⅱ, "低所得者Ⅱ") 
        };

        /// <summary>
        /// Choices for 減免区分ComboBox, wired the same way as 一部負担金区分選択肢 with なし as the first entry.
        /// </summary>
        public static readonly C選択肢<減免区分コード>[] 減免区分選択肢 = { 
            new C選択肢<減免区分コード>(減免区分コード.なし, "------"), 
            new C選択肢<減免区分コード>(減免区分コード.減額, "減額"), 
            new C選択肢<減免区分コード>(減免区分コード.免除, "免除"), 
            new C選択肢<減免区分コード>(減免区分コード.支払猶予, "支払猶予") 
        };

        /// <summary>
        /// Drives the name-based binding in the DataSource setter: a control whose exact runtime
        /// type is listed has every occurrence of the prefix removed from its Name, and the rest is
        /// the source property path. For example, 氏名TextBox binds Text to 氏名, RadioButtonIsIs男
        /// would not occur but RadioButtonIs男 binds Checked to Is男, and 情報レベルComboBox binds
        /// SelectedValue to 情報レベル. Matching uses GetType() ==, so a subclass needs its own row,
        /// which is why IntTextBox and DecimalTextBox are listed separately from TextBox.
        /// </summary>
        private static readonly BindingInfo[] BINDING_INFO_TABLE = {
            new BindingInfo(typeof(TextBox), "TextBox", "Text"),
            new BindingInfo(typeof(Controls.DecimalTextBox), "TextBox", "Text"),
            new BindingInfo(typeof(Controls.IntTextBox), "TextBox", "Text"),
            new BindingInfo(typeof(ComboBox), "ComboBox", "SelectedValue"),
            new BindingInfo(typeof(CheckBox), "CheckBox", "Checked"),
            new BindingInfo(typeof(RadioButton), "RadioButton", "Checked") 
        };

        /// <summary>
        /// Immutable row of BINDING_INFO_TABLE: the control type to match, the name prefix to strip
        /// and the control property to bind.
        /// </summary>
        private class BindingInfo
        {
            private readonly Type m_control_type;
            private readonly string m_control_name_prefix;
            private readonly string m_control_property;

            internal Type ControlType
            {
                get { return m_control_type; }
            }

            internal string ControlNamePrefix
            {
                get { return m_control_name_prefix; }
            }

            internal string ControlProperty
            {
                get { return m_control_property; }
            }

            internal BindingInfo(Type control_type, string control_name_prefix, string control_property)
            {
                m_control_type = control_type;
                m_control_name_prefix = control_name_prefix;
                m_control_property = control_property;
            }
        }

        /// <summary>
        /// Object last assigned to DataSource; null means no control is bound and most refresh
        /// logic returns early.
        /// </summary>
        private object m_data_source;
        /// <summary>
        /// Last value given to IsEdit; the IsEdit loop reads it to decide whether to clear error
        /// icons.
        /// </summary>
        private bool m_is_edit;

        public 患者編集Control()
        {
            // Must run first, since every line below touches controls it creates.
            InitializeComponent();
            // Lists are attached only after InitializeComponent has created the combo boxes; their
            // display and value members come from the designer.
            情報レベルComboBox.DataSource = C指導文マスター.情報レベル選択肢;
            一部負担金区分ComboBox.DataSource = 一部負担金区分選択肢;
            減免区分ComboBox.DataSource = 減免区分選択肢;
            // Any control that is a MaskedTextBox, including subclasses, selects all of its text
            // when it gains focus, so typing replaces the old value.
            foreach (Control control in AllControls())
            {
                MaskedTextBox textbox = control as MaskedTextBox;
                if (textbox != null)
                {
                    textbox.GotFocus += delegate {
                        textbox.SelectAll();
                    };
                }
            }
            // A change in the special-notes list can change the self-pay limit, so it triggers the
            // same recomputation as the ratio and count fields.
            レセプト特記事項Control1.PropertyChanged += new PropertyChangedEventHandler(レセプト特記事項Control1_PropertyChanged);
        }

        /// <summary>
        /// Read-only view over the controls' current contents, shaped as IPersonModelBase so model
        /// code such as C高額医療費 can judge unsaved input. Each getter reads its control when called
        /// and caches nothing, so a fresh instance is created for each recomputation.
        /// </summary>
        private class EditingPerson : IPersonModelBase, IUseDefaultTypeConverter
        {
            private readonly 患者編集Control outer;
            internal EditingPerson(患者編集Control outer)
            {
                this.outer = outer;
            }

            public string フリガナ
            {
                get { return outer.フリガナTextBox.Text; }
                set { throw new NotImplementedException(); }
            }
            public string 氏名
            {
                get { return outer.氏名TextBox.Text; }
                set { throw new NotImplementedException(); }
            }
            public 男女区分コード 性別
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }
            public bool Is男
            {
                get { return outer.RadioButtonIs男.Checked; }
                set { throw new NotImplementedException(); }
            }
            public bool Is女
            {
                get { return outer.RadioButtonIs女.Checked; }
                set { throw new NotImplementedException(); }
            }
            public DateTime 生年月日
            {
                // Starts from DateTime.MinValue, and an ArgumentOutOfRangeException raised while
                // parsing is swallowed, so an unparsable birth date never makes this getter throw.
                get { DateTime value = DateTime.MinValue; try { Util.TryParseShortDate(outer.生年月日TextBox.Text, out value); } catch (ArgumentOutOfRangeException) { } return value; }
                set { throw new NotImplementedException(); }
            }
            public string Tel
            {
                get { return outer.TelTextBox.Text; }
                set { throw new NotImplementedException(); }
            }
            public string 住所1
            {
                get { return outer.住所1TextBox.Text; }
                set { throw new NotImplementedException(); }
            }
            public string 住所2
            {
                get { return outer.住所2TextBox.Text; }
                set { throw new NotImplementedException(); }
            }
            public bool Is被保険者
            {
                get { return outer.RadioButtonIs被保険者.Checked; }
                set { throw new NotImplementedException(); }
            }
            public bool Is被扶養者
            {
                get { return outer.RadioButtonIs被扶養者.Checked; }
                set { throw new NotImplementedException(); }
            }
            public string 本人_家族
            {
                get { throw new NotImplementedException(); }
            }
            public string 保険者番号
            {
                get { return outer.保険者番号TextBox.Text; }
                set { throw new NotImplementedException(); }
            }
            public string 保険者名
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }
            public string 被保険者記号
            {
                get { return outer.被保険者記号TextBox.Text; }
                set { throw new NotImplementedException(); }
            }
            public string 被保険者番号
            {
                get { return outer.被保険者番号TextBox.Text; }
                set { throw new NotImplementedException(); }
            }
            public string 枝番
            {
                get { return outer.枝番TextBox.Text; }
                set { throw new NotImplementedException(); }
            }
            public string 公費負担者1
            {
                get { return outer.公費負担者1TextBox.Text; }
                set { throw new NotImplementedException(); }
            }
            public string 公費受給者1
            {
                get { return outer.公費受給者1TextBox.Text; }
                set { throw new NotImplementedException(); }
            }
            public decimal? 公費負担割合1
            {
                get {
					// Blank or whitespace text yields null, so an empty ratio field is told apart
					// from an entered ratio of 0.
					if (string.IsNullOrWhiteSpace(outer.公費負担割合1TextBox.Text)) {
						return null;
					}
					return outer.公費負担割合1TextBox.Value;
				}
                set { throw new NotImplementedException(); }
            }
            public string 公費負担者2
            {
                get { return outer.公費負担者2TextBox.Text; }
                set { throw new NotImplementedException(); }
            }
            public string 公費受給者2
            {
                get { return outer.公費受給者2TextBox.Text; }
                set { throw new NotImplementedException(); }
            }
            public decimal? 公費負担割合2
            {
                get {
					if (string.IsNullOrWhiteSpace(outer.公費負担割合2TextBox.Text)) {
						return null;
					}
					return outer.公費負担割合2TextBox.Value;
				}
                set { throw new NotImplementedException(); }
            }
            public string 公費負担者3
            {
                get { return outer.公費負担者3TextBox.Text; }
                set { throw new NotImplementedException(); }
            }
            public string 公費受給者3
            {
                get { return outer.公費受給者3TextBox.Text; }
                set { throw new NotImplementedException(); }
            }
            public decimal? 公費負担割合3
            {
                get {
					if (string.IsNullOrWhiteSpace(outer.公費負担割合3TextBox.Text)) {
						return null;
					}
					return outer.公費負担割合3TextBox.Value;
				}
                set { throw new NotImplementedException(); }
            }
            public string 公費負担者4
            {
                get { return outer.公費負担者4TextBox.Text; }
                set { throw new NotImplementedException(); }
            }
            public string 公費受給者4
            {
                get { return outer.公費受給者4TextBox.Text; }
                set { throw new NotImplementedException(); }
            }
            public decimal? 公費負担割合4
            {
                get {
					if (string.IsNullOrWhiteSpace(outer.公費負担割合4TextBox.Text)) {
						return null;
					}
					return outer.公費負担割合4TextBox.Value;
				}
                set { throw new NotImplementedException(); }
            }
            public string 乳障母傷
            {
                get { return outer.乳障母傷TextBox.Text; }
                set { throw new NotImplementedException(); }
            }
            public int 情報レベル
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }
            public bool 先発品印字
            {
                get
                {
                    throw new NotImplementedException();
                }
                set
                {
                    throw new NotImplementedException();
                }
            }
            public decimal 一部負担金の割合
            {
                get { return outer.一部負担金の割合TextBox.Value; }
                set { throw new NotImplementedException(); }
            }
            public Iレセプト特記事項List レセプト特記事項
            {
                get { return outer.レセプト特記事項Control1.Value; }
                set { throw new NotImplementedException(); }
            }

            public 一部負担金区分コード 一部負担金区分
            {
                get
                {
                    // SelectedValue is null when no item is selected, which maps to なし; otherwise
                    // it holds the enum taken from the Value member of the choice.
                    object value = outer.一部負担金区分ComboBox.SelectedValue;
                    if (value == null)
                        return 一部負担金区分コード.なし;
                    else
                        return (一部負担金区分コード)value;
                }
                set { throw new NotImplementedException(); }
            }

            public bool 多数回該当
            {
                get { return outer.多数回該当CheckBox.Checked; }
                set { throw new NotImplementedException(); }
            }

            public 減免区分コード 減免区分
            {
                get
                {
                    object value = outer.減免区分ComboBox.SelectedValue;
                    if (value == null)
                        return 減免区分コード.なし;
                    else
                        return (減免区分コード)value;
                }
                set { throw new NotImplementedException(); }
            }

            public string 減免割合
            {
                get { return outer.減免割合TextBox.Text; }
                set { throw new NotImplementedException(); }
            }

            public string 減免金額
            {
                get { return outer.減免金額TextBox.Text; }
                set { throw new NotImplementedException(); }
            }

            /// <summary>
            /// Raw birth-date text exactly as typed, before any parsing.
            /// </summary>
            public string 生年月日String {
                get { return outer.生年月日TextBox.Text; }
            }

            public string 住所
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }

            public string 資格確認Text
            {
                // Returns an empty string, so eligibility text is never taken from the screen.
                get { return ""; }
            }

            public void SetPersonData(IPersonModelBase from)
            {
                throw new NotImplementedException();
            }
            /// <summary>
            /// IsNullOrEmpty is the test, so an empty insurer number yields null, while whitespace
            /// still produces an Editing保険者 that carries only the number.
            /// </summary>
            public I保険者 Get保険()
            {
                if (string.IsNullOrEmpty(outer.保険者番号TextBox.Text))
                {
                    return null;
                }
                else
                {
                    return new Editing保険者(outer.保険者番号TextBox.Text);
                }
            }
            /// <summary>
            /// Same rule as Get保険: an empty 負担者番号 means no 公費 in this slot, and any other text
            /// becomes an Editing公費.
            /// </summary>
            public I公費 Get公費1()
            {
                if (string.IsNullOrEmpty(outer.公費負担者1TextBox.Text))
                {
                    return null;
                }
                else
                {
                    return new Editing公費(outer.公費負担者1TextBox.Text);
                }
            }
            public I公費 Get公費2()
            {
                if (string.IsNullOrEmpty(outer.公費負担者2TextBox.Text))
                {
                    return null;
                }
                else
                {
                    return new Editing公費(outer.公費負担者2TextBox.Text);
                }
            }
            public I公費 Get公費3()
            {
                if (string.IsNullOrEmpty(outer.公費負担者3TextBox.Text))
                {
                    return null;
                }
                else
                {
                    return new Editing公費(outer.公費負担者3TextBox.Text);
                }
            }
            public I公費 Get公費4()
            {
                if (string.IsNullOrEmpty(outer.公費負担者4TextBox.Text))
                {
                    return null;
                }
                else
                {
                    return new Editing公費(outer.公費負担者4TextBox.Text);
                }
            }
            /// <summary>
            /// Builds the list in a fixed order: medical insurance first, then 公費1 to 公費4, skipping
            /// blank slots. For example, a filled insurer and 公費2 with the rest blank gives two
            /// entries, insurer then 公費2. Additions go through the ICollection&lt;I公的負担&gt; view,
            /// and the list is locked before it is returned.
            /// </summary>
            public I公的負担List Get公的負担List()
            {
                C公的負担List 公的負担List = new C公的負担List();
                ICollection<I公的負担> collection = 公的負担List;
                var 医療保険 = Get保険();
                if (医療保険 != null)
                {
                    collection.Add(医療保険);
                }
                var 公費1 = Get公費1();
                if (公費1 != null)
                {
                    collection.Add(公費1);
                }
                var 公費2 = Get公費2();
                if (公費2 != null)
                {
                    collection.Add(公費2);
                }
                var 公費3 = Get公費3();
                if (公費3 != null)
                {
                    collection.Add(公費3);
                }
                var 公費4 = Get公費4();
                if (公費4 != null)
                {
                    collection.Add(公費4);
                }
                公的負担List.Lock();
                return 公的負担List;
            }
            /// <summary>
            /// Uses the raw insurer-number text and the parsed birth date, judged as of today.
            /// </summary>
            public bool Is高齢受給者()
            {
                return C受付.Is高齢受給者(outer.保険者番号TextBox.Text, 生年月日, DateTime.Today);
            }
            public bool Is高齢受給者(DateTime 判定基準日)
            {
                return C受付.Is高齢受給者(outer.保険者番号TextBox.Text, 生年月日, 判定基準日);
            }
            public bool Is後期高齢者()
            {
                return C受付.Is後期高齢者(outer.保険者番号TextBox.Text, 生年月日, DateTime.Today);
            }
            /// <summary>
            /// Tied to the ratio field, not to an income code: an entered ratio of exactly 3 counts
            /// as 現役並み所得者.
            /// </summary>
            public bool Is現役並み所得者()
            {
                return 一部負担金の割合 == 3;
            }
            /// <summary>
            /// True only when the person is a 後期高齢者 today and the ratio field holds exactly 2.
            /// </summary>
            public bool Is後期高齢者窓口負担２割()
            {
                return Is後期高齢者() && 一部負担金の割合 == 2;
            }
            public bool Is七十五歳到達月()
            {
                return C受付.Is七十五歳到達月(生年月日, DateTime.Today);
            }

            /// <summary>
            /// Always today's date; it ignores the control's 基準日 property.
            /// </summary>
            public DateTime 判定基準日
            {
                get
                {
                    return DateTime.Today;
                }
            }
        }

        /// <summary>
        /// Minimal insurer built from just the typed number, with its 種別 derived from that number
        /// through Get法別番号.
        /// </summary>
        private class Editing保険者 : C保険者
        {
            private readonly string _保険者番号;

            internal Editing保険者(string 保険者番号)
            {
                _保険者番号 = 保険者番号;
            }

            public override string 保険者番号
            {
                get { return _保険者番号; }
            }

            public override 法別番号Types Get種別()
            {
                return 公的負担Extensions.Get法別番号(_保険者番号);
            }
        }

        /// <summary>
        /// Minimal public-funding entry built from the typed 負担者番号, with its 種別 derived from that
        /// number.
        /// </summary>
        private class Editing公費 : C公費
        {
            private readonly string _負担者番号;

            internal Editing公費(string 負担者番号)
            {
                _負担者番号 = 負担者番号;
            }

            public override string 負担者番号
            {
                get { return _負担者番号; }
            }

            public override 法別番号Types Get種別()
            {
                return 公的負担Extensions.Get法別番号(_負担者番号);
            }
        }

        public object DataSource
        {
            get
            {
                return m_data_source;
            }
            set
            {
                m_data_source = value;

                // Walks every control depth-first, including this one, and tests each against
                // every table row; at most one row can match, because types are compared exactly.
                foreach (Control control in AllControls())
                {
                    foreach (BindingInfo info in BINDING_INFO_TABLE)
                    {
                        if (control.GetType() == info.ControlType)
                        {
                            // Existing bindings are cleared before any new ones are added, so
                            // reassigning the source never leaves a control bound twice. Setting
                            // the source to null unbinds the control.
                            control.DataBindings.Clear();
                            if (m_data_source != null)
                            {
                                // Binds controls that sit directly on this control or inside plain
                                // containers such as GroupBox and Panel. Children of a nested
                                // UserControl, such as the parts of レセプト特記事項Control1, are skipped
                                // because their names do not follow this form's naming rule.
                                if (!(control.Parent is UserControl) || control.Parent == this)
                                {
                                    // Replace removes every occurrence of the prefix. For example,
                                    // 公費負担割合1TextBox becomes 公費負担割合1, and TelTextBox becomes Tel.
                                    string property_path = control.Name.Replace(info.ControlNamePrefix, "");
                                    // Formatting is enabled, and the source is written on every
                                    // property change. A null source value displays as an empty
                                    // string.
                                    control.DataBindings.Add(
                                        info.ControlProperty,
                                        m_data_source,
                                        property_path,
                                        true, // formattingEnabled
                                        DataSourceUpdateMode.OnPropertyChanged,
                                        string.Empty // nullValue
                                    );
                                }
                            }
                        }
                    }
                }

                // 年齢は別扱い
                label年齢.DataBindings.Clear();
                if (m_data_source != null)
                {
                    // The age label has no matching property of its own, so it reads 生年月日 and
                    // formats it. The value must be a DateTime, or the cast in Format fails.
                    Binding binding = label年齢.DataBindings.Add("Text", m_data_source, "生年月日");
                    binding.Format += delegate(object _, ConvertEventArgs e)
                        {
                            // MinValue stands for an unknown birth date and shows "(--歳)".
                            // Otherwise CalcAge against today is used; an age of 7 shows "(7歳)".
                            if ((DateTime)e.Value == DateTime.MinValue)
                            {
                                e.Value = "(--歳)";
                            }
                            else
                            {
                                e.Value = string.Format("({0:#0}歳)", Util.CalcAge((DateTime)e.Value, DateTime.Today));
                            }
                        };
                }

                // The date control's type is not in the binding table, so it is bound here by
                // hand. With update mode Never and formatting off, the source changes only when
                // Leave fires or when ValidateChildren writes it explicitly.
                生年月日TextBox.DataBindings.Clear();
                if (m_data_source != null)
                {
                    Binding binding = 生年月日TextBox.DataBindings.Add("Text", m_data_source, "生年月日", false, DataSourceUpdateMode.Never);
                    生年月日TextBox.Leave += delegate {
                        binding.WriteValue();
                    };

                    binding.Format += delegate(object _, ConvertEventArgs e)
                        {
                            // Shows the stored DateTime in the short date form that the Parse
                            // handler below reads back.
                            DateTime dt = (DateTime)e.Value;
                            e.Value = Util.DateToShortString(dt);
                        };
                    // Typed text is first normalised by the control and then parsed as a short
                    // date. A failed parse writes back the date already stored.
                    binding.Parse += delegate(object _, ConvertEventArgs e)
                        {
                            string value = e.Value.ToString();
                            var date = 生年月日TextBox.FormatDate(value);
                            if (date != null && Util.TryParseShortDate(date, out var d))
                            {
                                e.Value = d;
                            }
                            else
                            {
                                // Reads 生年月日 of the binding manager's current item through its
                                // property descriptor and returns it as the parsed value.
                                e.Value = binding.BindingManagerBase.GetItemProperties()["生年月日"].GetValue(binding.BindingManagerBase.Current);
                            }
                        };
                }

                // This field got its binding from the table loop, which happens only when a source
                // is set, hence the count check. The binding is switched to write only on Leave or
                // on ValidateChildren, so partial input is not pushed while the user types.
                if (一部負担金の割合TextBox.DataBindings.Count > 0)
                {
                    Binding binding = 一部負担金の割合TextBox.DataBindings["Text"];
                    binding.DataSourceUpdateMode = DataSourceUpdateMode.Never;
                    一部負担金の割合TextBox.Leave += delegate {
                        binding.WriteValue();
                    };

                    binding.Format += delegate (object _, ConvertEventArgs e)
                    {
                        // A negative stored value shows as blank; with the Parse rule below, -1
                        // and an empty box convert into each other.
                        if (e.Value.ToString().Contains("-"))
                        {
                            e.Value = "";
                        }
                        else
                        {
                            // With an insurer number entered, a stored ratio above 10 also shows
                            // as blank; for example 30 displays as empty rather than 30. The cast
                            // requires the bound property to be decimal.
                            if (!string.IsNullOrWhiteSpace(保険者番号TextBox.Text)
                                && (decimal)e.Value > 10)
                            {
                                e.Value = "";
                            }
                        }
                    };

                    binding.Parse += delegate (object _, ConvertEventArgs e)
                    {
                        // A blank or whitespace-only entry is stored as -1m, the value the Format
                        // handler shows as empty again. Other text is left to default conversion.
                        if (string.IsNullOrEmpty(e.Value.ToString().Trim()))
                        {
                            e.Value = -1m;
                        }
                    };
                }

                レセプト特記事項Control1.DataBindings.Clear();
                if (m_data_source != null)
                {
                    // The special-notes control exposes its list through Value. It is bound
                    // without formatting, so the source receives the list object itself.
                    レセプト特記事項Control1.DataBindings.Add("Value", m_data_source, "レセプト特記事項", false, DataSourceUpdateMode.OnPropertyChanged);
                }
                // A source without a Comment property loses the memo binding, and the memo group
                // is hidden. A null source counts as having one, so clearing the source leaves the
                // group as it was.
                if (!ContainsComment(m_data_source))
                {
                    Binding b = CommentTextBox.DataBindings["Text"];
                    CommentTextBox.DataBindings.Remove(b);
                    groupBox2.Visible = false;
                }

                資格確認Label.DataBindings.Clear();
                if (m_data_source != null)
                {
                    // Text and colour are both bound to 資格確認Text: text containing 無効 is drawn red,
                    // and anything else, null included, is drawn black.
                    資格確認Label.DataBindings.Add("Text", m_data_source, "資格確認Text");
                    var binding = new Binding("ForeColor", m_data_source, "資格確認Text");
                    binding.Format += delegate (object _, ConvertEventArgs e)
                    {
                        if (e.Value != null && e.Value.ToString().Contains("無効"))
                        {
                            e.Value = Color.Red;
                        }
                        else
                        {
                            e.Value = Color.Black;
                        }
                    };
                    資格確認Label.DataBindings.Add(binding);
                }

                lblKnpnam.DataBindings.Clear();
                if (m_data_source != null)
                {
                    lblKnpnam.DataBindings.Add("Text", m_data_source, "保険者名");
                }

                // Derived displays depend on the new bindings and on DataSource being non-null, so
                // they run after binding. ReloadData then pulls every bound value from the source.
                Update通常負担割合();
                Update公費1負担割合Enabled();
                Update公費2負担割合Enabled();
                Update公費3負担割合Enabled();
                Update公費4負担割合Enabled();

                ReloadData();
            }
        }

        /// <summary>
        /// Decides whether the memo field applies to a source. Null and I患者 count as yes. An
        /// ITypedList counts as yes only when it exposes a Comment property. Any other object
        /// counts as no, so the memo group is hidden for it.
        /// </summary>
        private bool ContainsComment(object dataSource)
        {
            if (dataSource == null)
            {
                return true;
            }
            else if (dataSource is I患者)
            {
                return true;
            }
            else if (dataSource is ITypedList)
            {
                ITypedList list = (ITypedList)dataSource;
                return list.GetItemProperties(null)["Comment"] != null;
            }
            else
            {
                return false;
            }
        }

        //Controlが作成されたとき
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
        }

        //自分と子の全コントロールに対し検証イベントを起こす
        public override bool ValidateChildren()
        {
            // Both fields write to the source only on Leave, so their pending text is pushed
            // first; without this, validation that ends while focus stays in either field would
            // leave the source stale. Both bindings exist only while a source is set.
            if (m_data_source != null)
            {
                生年月日TextBox.DataBindings["Text"].WriteValue();
                一部負担金の割合TextBox.DataBindings["Text"].WriteValue();
            }
            return base.ValidateChildren();
        }

        /// <summary>
        /// Reference date for the usual-ratio hint. Update通常負担割合 asserts that its year is at least
        /// 1868, so it must be set before DataSource is assigned; the default DateTime has year 1.
        /// </summary>
        public DateTime 基準日 { get; set; }

        //データをロードし紐づけられた表示データを更新する
        public void ReloadData()
        {
            // Calls ReadValue on every binding of every control, this control included, to reload
            // the displays from the source without rebinding.
            foreach (Control control in AllControls())
            {
                foreach (Binding binding in control.DataBindings)
                {
                    binding.ReadValue();
                }
            }
        }

        //入力可能状態か
        internal bool IsEdit
        {
            set
            {
                m_is_edit = value;

                // A list taken first: an error provider may add its icon controls to the parents
                // while they are walked (Mono's does).
                foreach (Control control in AllControls().ToList())
                {
                    // Text boxes stay focusable but turn read-only outside edit mode, while
                    // buttons, which include check boxes and radio buttons, and list controls such
                    // as combo boxes are disabled.
                    if (control is TextBoxBase)
                    {
                        TextBoxBase e = (TextBoxBase)control;
                        e.ReadOnly = !value;
                    }
                    if (control is ButtonBase)
                    {
                        ButtonBase b = (ButtonBase)control;
                        b.Enabled = value;
                    }
                    if (control is ListControl)
                    {
                        ListControl c = (ListControl)control;
                        c.Enabled = value;
                    }

                    // Leaving edit mode clears every error icon, so warnings from a cancelled edit
                    // do not remain on a read-only form.
                    if (!m_is_edit)
                        errorProvider1.SetError(control, "");
                }
                // The special-notes control is a UserControl and matches none of the checks above,
                // so it is enabled explicitly.
                レセプト特記事項Control1.Enabled = value;
                //Note:入力可能状態(false)の時はTabStopをfalseにする
                TabStop = value;
            }
        }

        private IEnumerable<Control> AllControls()
        {
            return AllControls(this);
        }

        /// <summary>
        /// Lazy pre-order walk: the root first, then each child's subtree in Controls order,
        /// recursing through nested containers.
        /// </summary>
        private IEnumerable<Control> AllControls(Control control)
        {
            yield return control;
            foreach (Control child in control.Controls)
            {
                foreach (Control result in AllControls(child))
                {
                    yield return result;
                }
            }
        }

        private void 保険者番号TextBox_TextChanged(object sender, EventArgs e)
        {
            Update通常負担割合();
            Update自己負担限度額();
            // An eight-character insurer number starting with "01" turns the IME off for 記号; any
            // other number restores hiragana input.
            if (保険者番号TextBox.Text.Length == 8 &&
                保険者番号TextBox.Text.StartsWith("01"))
                被保険者記号TextBox.ImeMode = ImeMode.Off;
            else
                被保険者記号TextBox.ImeMode = ImeMode.Hiragana;
        }

        private void 公費負担者1TextBox_TextChanged(object sender, EventArgs e)
        {
            // The usual-ratio hint depends on both the insurer number and the 公費1 number, since
            // C保険者種別 is looked up from the pair.
            Update通常負担割合();
            Update公費1負担割合Enabled();
        }

        private void 公費負担者2TextBox_TextChanged(object sender, EventArgs e)
        {
            Update公費2負担割合Enabled();
        }

        private void 公費負担者3TextBox_TextChanged(object sender, EventArgs e)
        {
            Update公費3負担割合Enabled();
        }

        private void 公費負担者4TextBox_TextChanged(object sender, EventArgs e)
        {
            Update公費4負担割合Enabled();
        }


        private void 生年月日TextBox_TextChanged(object sender, EventArgs e)
        {
            Update通常負担割合();
            Update自己負担限度額();
        }

        /// <summary>
        /// Chooses the hint beside the ratio field. A zero insured rate clears it. A parsable birth
        /// date may select the preschool text or the elderly text. Otherwise the rate for 被保険者 or
        /// 被扶養者 is divided by 10; for example, a rate of 30 shows "(通常3割)".
        /// </summary>
        private void Update通常負担割合()
        {
            if (DataSource == null)
            {
                return;
            }

            // Only asserts; execution continues even when 基準日 is unset.
            Logger.Assert(基準日.Year >= 1868, "基準日が設定されていません");

            C保険者種別 種別 = C保険者種別.Get種別(保険者番号TextBox.Text, 公費負担者1TextBox.Text);
            if (種別.被保険者負担率 == 0)
            {
                lblPayrte1.Text = "";
                return;
            }
            try
            {
                if (Util.TryParseShortDate(生年月日TextBox.Text, out var date))
                {

                    if (Cレセプト種別.Isこども医療(date, 基準日))
                    {
                        lblPayrte1.Text = "(未就学:通常2割)";
                        return;
                    }
                    // Elderly status is judged against 基準日. A number starting with "39", or a
                    // birth date on or before the given date, gets the 1割 text; any other elderly
                    // case gets 2割.
                    if (C受付.Is高齢受給者(保険者番号TextBox.Text, date, 基準日))
                    {
                        if (保険者番号TextBox.Text.StartsWith("39") ||
                            date <= new DateTime(1944, 4, 1)) //昭和19年4月1日
                            lblPayrte1.Text = "(高齢者:通常1割)";
                        else
                            lblPayrte1.Text = "(高齢者:通常2割)";
                        return;
                    }
                }
            }
            catch (ArgumentOutOfRangeException)
            {
            }

            if (RadioButtonIs被保険者.Checked)
            {
                lblPayrte1.Text = string.Format("(通常{0}割)", (decimal)種別.被保険者負担率 / 10);
            }
            else
            {
                lblPayrte1.Text = string.Format("(通常{0}割)", (decimal)種別.被扶養者負担率 / 10);
            }
        }

        private void Update自己負担限度額()
        {
            // The label is cleared first, so an exception or a null result leaves it blank instead
            // of showing a stale limit.
            自己負担限度額Label.Text = "";
            IPersonModelBase person = new EditingPerson(this);
            C高額医療費.C自己負担限度額 result = null;
            try
            {
                result = C高額医療費.自己負担限度額(person, null);
            }
            catch (Exception e)
            {
                // A calculation error is reported in a dialog and the label stays blank; the
                // exception does not propagate to the event that triggered the update.
                ErrorDialog.Show(e);
            }
            if (result == null)
                return;
            自己負担限度額Label.Text = result.ToString();
        }

        /// <summary>
        /// Label, box and unit for 公費1 are shown together only when the slot holds a number that is
        /// not a 国公費. Slots 2 to 4 follow the same pattern.
        /// </summary>
        private void Update公費1負担割合Enabled()
        {
            IPersonModelBase person = new EditingPerson(this);
            bool isEnable = Is公費負担割合Enabled(person.Get公費1());
            公費負担割合1Label.Visible = isEnable;
            公費負担割合1TextBox.Visible = isEnable;
            公費負担割合1UnitLabel.Visible = isEnable;
        }

        private void Update公費2負担割合Enabled()
        {
            IPersonModelBase person = new EditingPerson(this);
            bool isEnable = Is公費負担割合Enabled(person.Get公費2());
            公費負担割合2Label.Visible = isEnable;
            公費負担割合2TextBox.Visible = isEnable;
            公費負担割合2UnitLabel.Visible = isEnable;
        }

        private void Update公費3負担割合Enabled()
        {
            IPersonModelBase person = new EditingPerson(this);
            bool isEnable = Is公費負担割合Enabled(person.Get公費3());
            公費負担割合3Label.Visible = isEnable;
            公費負担割合3TextBox.Visible = isEnable;
            公費負担割合3UnitLabel.Visible = isEnable;
        }

        private void Update公費4負担割合Enabled()
        {
            IPersonModelBase person = new EditingPerson(this);
            bool isEnable = Is公費負担割合Enabled(person.Get公費4());
            公費負担割合4Label.Visible = isEnable;
            公費負担割合4TextBox.Visible = isEnable;
            公費負担割合4UnitLabel.Visible = isEnable;
        }

        /// <summary>
        /// Null, meaning an empty 負担者番号, and 国公費 both hide the ratio row; any other 公費 shows it.
        /// </summary>
        private bool Is公費負担割合Enabled(I公費 公費)
        {
            if (公費 == null)
            {
                return false;
            }
            if (公費.Is国公費())
            {
                return false;
            }
            return true;
        }

        private void フリガナTextBox_Validating(object sender, CancelEventArgs e)
        {
            // Whitespace-only input counts as empty. Cancelling keeps focus in the box until a
            // reading is entered, and the matching Validated handler then clears the error icon.
            if (string.IsNullOrEmpty(フリガナTextBox.Text.Trim()))
            {
                errorProvider1.SetError(フリガナTextBox, "入力されていません");
                e.Cancel = true;
            }
        }

        private void フリガナTextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(フリガナTextBox, "");
        }

        private void 氏名TextBox_Validating(object sender, CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(氏名TextBox.Text.Trim()))
            {
                errorProvider1.SetError(氏名TextBox, "入力されていません");
                e.Cancel = true;
            }
        }

        private void 氏名TextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(氏名TextBox, "");
        }

        private void RadioButtonIs女_Validating(object sender, CancelEventArgs e)
        {

        }

        private void RadioButtonIs女_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(RadioButtonIs女, "");
        }

        private void 生年月日TextBox_Validating(object sender, CancelEventArgs e)
        {
            // Validity is decided by the date control's own IsValid, not by
            // Util.TryParseShortDate.
            if (!生年月日TextBox.IsValid())
            {
                errorProvider1.SetError(生年月日TextBox, "日付が正しく入力されていません。");
                e.Cancel = true;
            }
        }

        private void 生年月日TextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(生年月日TextBox, "");
        }

        private void TelTextBox_Validating(object sender, CancelEventArgs e)
        {

        }

        private void TelTextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(TelTextBox, "");
        }

        private void 住所1TextBox_Validating(object sender, CancelEventArgs e)
        {

        }

        private void 住所1TextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(住所1TextBox, "");
        }

        private void 住所2TextBox_Validating(object sender, CancelEventArgs e)
        {

        }

        private void 住所2TextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(住所2TextBox, "");
        }

        private void RadioButtonIs被保険者_Validating(object sender, CancelEventArgs e)
        {

        }

        private void RadioButtonIs被保険者_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(RadioButtonIs被保険者, "");
        }

        private void 一部負担金の割合TextBox_Validating(object sender, CancelEventArgs e)
        {
            // An empty ratio is an error only when an insurer number is present. Whitespace is not
            // treated as empty, so it falls to the parse check and is reported as incorrectly
            // entered.
            if (string.IsNullOrEmpty(一部負担金の割合TextBox.Text)) {
				if (!string.IsNullOrEmpty(保険者番号TextBox.Text)) {
					errorProvider1.SetError(一部負担金の割合TextBox, "入力されていません");
					e.Cancel = true;
				}
            }
            else
            {
                Decimal test;
                if (!decimal.TryParse(一部負担金の割合TextBox.Text, out test))
                {
                    errorProvider1.SetError(一部負担金の割合TextBox, "正しく入力されていません。");
                    e.Cancel = true;
                }
            }
        }

        private void 一部負担金の割合TextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(一部負担金の割合TextBox, "");
            // The self-pay limit depends on the ratio, so it is recomputed once an accepted value
            // leaves validation.
            Update自己負担限度額();
        }

        private void 保険者番号TextBox_Validating(object sender, CancelEventArgs e)
        {

        }

        private void 保険者番号TextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(保険者番号TextBox, "");
        }

        private void 被保険者記号TextBox_Validating(object sender, CancelEventArgs e)
        {
            // Too many characters only shows a warning and lets focus move, while a half-width or
            // full-width space cancels the focus change.
            if (被保険者記号TextBox.Text.Length > 10)
            {
                errorProvider1.SetError(被保険者記号TextBox, "10桁を超えています");
            }
            else if (被保険者記号TextBox.Text.Contains(" ") ||
                     被保険者記号TextBox.Text.Contains("　"))
            {
                errorProvider1.SetError(被保険者記号TextBox, "空白が含まれています");
                e.Cancel = true;
            }
        }

        private void 被保険者記号TextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(被保険者記号TextBox, "");
        }

        private void 被保険者番号TextBox_Validating(object sender, CancelEventArgs e)
        {
            // The number is required only when an insurer number is filled in; either kind of
            // space in it cancels.
            if (!string.IsNullOrEmpty(保険者番号TextBox.Text.Trim()) && string.IsNullOrEmpty(被保険者番号TextBox.Text.Trim()))
            {
                errorProvider1.SetError(被保険者番号TextBox, "入力されていません");
                e.Cancel = true;
            }
            else if (被保険者番号TextBox.Text.Contains(" ") ||
                     被保険者番号TextBox.Text.Contains("　"))
            {
                errorProvider1.SetError(被保険者番号TextBox, "空白が含まれています");
                e.Cancel = true;
            }
        }

        private void 被保険者番号TextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(被保険者番号TextBox, "");
        }

        private void 情報レベルComboBox_Validating(object sender, CancelEventArgs e)
        {
            // A missing selection shows a warning but does not cancel, so focus can still move.
            if (情報レベルComboBox.SelectedIndex < 0)
            {
                errorProvider1.SetError(情報レベルComboBox, "選択されていません");
            }
        }

        private void 情報レベルComboBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(情報レベルComboBox, "");
        }

        private void 公費負担者1TextBox_Validating(object sender, CancelEventArgs e)
        {

        }

        private void 公費負担者1TextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(公費負担者1TextBox, "");
        }

        private void 公費受給者1TextBox_Validating(object sender, CancelEventArgs e)
        {

        }

        private void 公費受給者1TextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(公費受給者1TextBox, "");
        }

        private void 乳障母傷TextBox_Validating(object sender, CancelEventArgs e)
        {

        }

        private void 乳障母傷TextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(乳障母傷TextBox, "");
        }

        private void 公費負担者2TextBox_Validating(object sender, CancelEventArgs e)
        {

        }

        private void 公費負担者2TextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(公費負担者2TextBox, "");
        }

        private void 公費受給者2TextBox_Validating(object sender, CancelEventArgs e)
        {

        }

        private void 公費受給者2TextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(公費受給者2TextBox, "");
        }

        private void 公費負担者3TextBox_Validating(object sender, CancelEventArgs e)
        {

        }

        private void 公費負担者3TextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(公費負担者3TextBox, "");
        }

        private void 公費受給者3TextBox_Validating(object sender, CancelEventArgs e)
        {

        }

        private void 公費受給者3TextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(公費受給者3TextBox, "");
        }

        private void 公費負担者4TextBox_Validating(object sender, CancelEventArgs e)
        {

        }

        private void 公費負担者4TextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(公費負担者4TextBox, "");
        }

        private void 公費受給者4TextBox_Validating(object sender, CancelEventArgs e)
        {

        }

        private void 公費受給者4TextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(公費受給者4TextBox, "");
        }

        private void フリガナTextBox_ReadOnlyChanged(object sender, EventArgs e)
        {
            // Becoming editable, for example through IsEdit set to true, puts focus in the reading
            // field.
            if (!フリガナTextBox.ReadOnly)
            {
                フリガナTextBox.Focus();
            }
        }

        private void RadioButtonIs被保険者_CheckedChanged(object sender, EventArgs e)
        {
            // The hint uses the 被扶養者 rate when 被保険者 is unchecked, so a change of this radio button
            // changes the text.
            Update通常負担割合();
        }

        private void レセプト特記事項Control1_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Update自己負担限度額();
        }

        private void 一部負担金区分ComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            Update自己負担限度額();
        }

        private void 多数回該当CheckBoxCheckedChanged(object sender, EventArgs e)
        {
            Update自己負担限度額();
        }

        private void 住所1TextBox_TextChanged(object sender, EventArgs e)
        {
            // Only in read-only mode; while editing, the caret stays where the user typed.
            if (住所1TextBox.ReadOnly)
            {
                // ReadOnlyのとき末尾にカーソルを移動しておく
                住所1TextBox.Select(住所1TextBox.Text.Length, 0);
            }
        }
    }
}
