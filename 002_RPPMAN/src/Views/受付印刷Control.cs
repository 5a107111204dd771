/*
 * Builds print documents for one reception (受付) and shows the print options that fit the chosen
 * report type. For the current report type (m_種別) and print data, CreatePrintDocument looks up the
 * print template rows, builds the matching document class and applies any stored printer settings.
 * UpdateInterface shows only the option panels that apply to m_種別 and loads the remembered date
 * type and layout from RPPCFG. The option handlers write new choices back to RPPCFG or to the
 * patient row through PATMASTableAdapter, then call UpdatePreview. Two guard flags stop selections
 * made in code from being saved back as if the user had chosen them.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RPPMAN.Enums;
using RPPMAN.Models;
using RPPMAN.ModelInterfaces;
using RPPMAN.Print;
using RPPMAN.ReceptDataSetTableAdapters;
using RPPMAN.Views.Controls;

namespace RPPMAN.Views
{
    public class 受付印刷Control : 印刷Control
    {
        /// <summary>
        /// Report type passed to the last CreatePrintDocument call. UpdateInterface reads it to
        /// choose panels, and the 受付 setter uses it with m_書式 for its template lookup. It is null
        /// until the first document is built.
        /// </summary>
        private string m_種別;
        /// <summary>
        /// Print data from the last document build with a loaded reception. Only a change here
        /// reloads the start row from the matching template.
        /// </summary>
        private string m_書式;

        private readonly FlowLayoutPanel panel配置;
        private readonly ComboBox comboBox配置;

        private readonly FlowLayoutPanel panel開始行;
        private readonly NumericUpDown numericUpDown開始行;

        private readonly FlowLayoutPanel panel日付;
        private readonly ComboBox comboBox日付種別;
        private readonly 和暦DateTimeControl 和暦DateTimeユーザ日付;

        private readonly FlowLayoutPanel panel情報レベル;
        private readonly ComboBox comboBox情報レベル;

        private readonly FlowLayoutPanel panel先発品印字;
        private readonly CheckBox checkBox先発品印字;

        private readonly FlowLayoutPanel panel負担割合;
        private readonly TextBox textBox負担割合;

        private readonly FlowLayoutPanel panel介護徴収;
        private readonly ComboBox comboBox介護徴収;

        private readonly Label label警告;

        public 受付印刷Control()
        {
            // The number passed to CreatePanel becomes the group's TabIndex, which orders Tab
            // moves across the row: placement 18, start row 20, date 21, info level 31, brand flag
            // 32, burden 41, collection 51.
            panel配置 = CreatePanel(18);
            panel配置.Controls.Add(CreateLabel("配置:"));
            comboBox配置 = new ComboBox();
            comboBox配置.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox配置.Width = 80;
            foreach (お薬手帳配置Types item in Enum.GetValues(typeof(お薬手帳配置Types)))
            {
                comboBox配置.Items.Add(item);
            }
            // Default layout until UpdateInterface loads the stored one for お薬手帳. It is set before
            // the handler is attached, so this default is never written to RPPCFG.
            comboBox配置.SelectedItem = お薬手帳配置Types.A6ブロック;
            comboBox配置.SelectedIndexChanged += comboBox配置_SelectedIndexChanged;
            panel配置.Controls.Add(comboBox配置);
            flowLayoutPanel1.Controls.Add(panel配置);

            panel開始行 = CreatePanel(20);
            panel開始行.Controls.Add(CreateLabel("開始行:"));
            numericUpDown開始行 = new NumericUpDown();
            numericUpDown開始行.Minimum = 1;
            // Load薬歴印刷開始行 assigns Get開始行's result straight to Value, and NumericUpDown throws
            // ArgumentOutOfRangeException for anything outside 1..57.
            numericUpDown開始行.Maximum = 57;
            numericUpDown開始行.Width = 47;
            numericUpDown開始行.ValueChanged += UpdatePreview;
            panel開始行.Controls.Add(numericUpDown開始行);
            flowLayoutPanel1.Controls.Add(panel開始行);

            panel日付 = CreatePanel(21);
            panel日付.Controls.Add(CreateLabel("日付:"));
            comboBox日付種別 = new ComboBox();
            comboBox日付種別.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox日付種別.Width = 64;
            comboBox日付種別.TabIndex = 21;
            foreach (印刷日付種別Types item2 in Enum.GetValues(typeof(印刷日付種別Types)))
            {
                comboBox日付種別.Items.Add(item2);
            }
            comboBox日付種別.SelectedIndexChanged += comboBox日付種別_SelectedIndexChanged;
            panel日付.Controls.Add(comboBox日付種別);
            和暦DateTimeユーザ日付 = new 和暦DateTimeControl();
            和暦DateTimeユーザ日付.IsInputEra = false;
            和暦DateTimeユーザ日付.Value = DateTime.Today;
            // The preview refreshes when the date control passes validation on losing focus, not
            // on every edit.
            和暦DateTimeユーザ日付.Validated += UpdatePreview;
            和暦DateTimeユーザ日付.Width = 64;
            和暦DateTimeユーザ日付.AutoSize = false;
            panel日付.Controls.Add(和暦DateTimeユーザ日付);
            flowLayoutPanel1.Controls.Add(panel日付);

            panel情報レベル = CreatePanel(31);
            panel情報レベル.Controls.Add(CreateLabel("情報レベル:"));
            comboBox情報レベル = new ComboBox();
            comboBox情報レベル.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox情報レベル.AutoSize = false;
            comboBox情報レベル.Width = 32;
            // Its own BindingContext makes the choices and the first selection now, before the
            // handler below is attached: Mono's combo box would otherwise select them only when the
            // control is first shown, raising SelectedIndexChanged before a reception is assigned.
            comboBox情報レベル.BindingContext = new BindingContext();
            comboBox情報レベル.DataSource = C指導文マスター.情報レベル選択肢;
            comboBox情報レベル.SelectedIndexChanged += comboBox情報レベル_SelectedIndexChanged;
            panel情報レベル.Controls.Add(comboBox情報レベル);
            flowLayoutPanel1.Controls.Add(panel情報レベル);

            panel先発品印字 = CreatePanel(32);
            checkBox先発品印字 = new CheckBox();
            checkBox先発品印字.Text = "先発品印字";
            checkBox先発品印字.CheckedChanged += checkBox先発品印字_CheckedChanged;
            panel先発品印字.Controls.Add(checkBox先発品印字);
            flowLayoutPanel1.Controls.Add(panel先発品印字);

            panel負担割合 = CreatePanel(41);
            panel負担割合.Controls.Add(CreateLabel("負担割合:"));
            textBox負担割合 = new TextBox();
            textBox負担割合.AutoSize = false;
            textBox負担割合.Width = 32;
            // Up to three characters, for example "100". Text is not filtered here:
            // CreatePrintDocument turns anything int.TryParse rejects, including empty text, into
            // a null burden ratio.
            textBox負担割合.MaxLength = 3;
            textBox負担割合.Text = "";
            textBox負担割合.TextChanged += textBox負担割合_TextChanged;
            panel負担割合.Controls.Add(textBox負担割合);
            panel負担割合.Controls.Add(CreateLabel("％"));
            flowLayoutPanel1.Controls.Add(panel負担割合);

            panel介護徴収 = CreatePanel(51);
            panel介護徴収.Controls.Add(CreateLabel("徴収:"));
            // With ValueMember "Value", SelectedValue returns each choice's Value, which
            // CreatePrintDocument casts to 介護領収書Document.徴収Types.
            comboBox介護徴収 = new ComboBox
            {
                DropDownStyle = ComboBoxStyle.DropDownList,
                AutoSize = false,
                Width = 100,
                DataSource = 介護領収書Document.徴収選択肢,
                ValueMember = "Value",
            };
            comboBox介護徴収.SelectedIndexChanged += comboBox介護徴収_SelectedIndexChanged;
            panel介護徴収.Controls.Add(comboBox介護徴収);
            flowLayoutPanel1.Controls.Add(panel介護徴収);

            // Holds either empty text or "SSEあり", as set by Update警告.
            label警告 = CreateLabel("");
            label警告.ForeColor = Color.Red;
            label警告.Dock = DockStyle.Fill;
            label警告.TextAlign = ContentAlignment.MiddleLeft;
            flowLayoutPanel1.Controls.Add(label警告);

            // m_種別 is still null here, so every option panel stays hidden and the date type is set
            // to 調剤日 with the user date disabled.
            UpdateInterface();
        }

        /// <summary>
        /// Auto-sizing, non-wrapping group with an 8-pixel right margin, so each label and its
        /// input stay together side by side in flowLayoutPanel1.
        /// </summary>
        private FlowLayoutPanel CreatePanel(int tabIndex)
        {
            return new FlowLayoutPanel
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                WrapContents = false,
                Margin = new Padding(0, 0, 8, 0),
                TabIndex = tabIndex,
            };
        }

        /// <summary>
        /// Anchor None centres the label vertically next to its input within the flow row.
        /// </summary>
        private Label CreateLabel(string text)
        {
            return new Label()
            {
                AutoSize = true,
                Anchor = AnchorStyles.None,
                Text = text,
            };
        }

        /// <summary>
        /// The first argument of each choice is the report_type string that CreatePrintDocument and
        /// UpdateInterface switch on. An entry without a case in CreatePrintDocument reaches its
        /// NotImplementedException. A new array is built on each access.
        /// </summary>
        protected override C選択肢<string>[] 印刷種別選択肢 => new C選択肢<string>[]
        {
            new C選択肢<string>("LFD", "薬剤情報"),
            new C選択肢<string>("LFC", "領収書"),
            new C選択肢<string>("LFH", "お薬手帳"),
            new C選択肢<string>("LFI", "相互作用"),
            new C選択肢<string>("LFS", "指導文書"),
            new C選択肢<string>("一般名", "一般名報告書"),
            new C選択肢<string>("LFB", "薬歴印刷"),
            new C選択肢<string>("LFT", "調剤録"),
            new C選択肢<string>("調剤明細書", "調剤明細書"),
            new C選択肢<string>("介護領収書", "介護領収書"),
        };

        private I受付 m_受付;
        /// <summary>
        /// Storing m_受付 first matters because Load薬歴印刷開始行 and the patient-row handlers read it. A
        /// null assignment leaves the controls as they are and only clears the warning.
        /// </summary>
        public I受付 受付
        {
            get
            {
                return m_受付;
            }
            set
            {
                m_受付 = value;
                if (m_受付 != null)
                {
                    // The stored level is used directly as the combo index, so it must be below
                    // the number of 情報レベル選択肢. Otherwise SelectedIndex throws
                    // ArgumentOutOfRangeException.
                    comboBox情報レベル.SelectedIndex = ((IPersonModelBase)m_受付).情報レベル;
                    checkBox先発品印字.Checked = ((IPersonModelBase)m_受付).先発品印字;
                    // Uses the type and format from the last document build. Before any build,
                    // both are null.
                    var template = m_print_table.SelectByReportTypeAndPrintData(m_種別, m_書式);
                    Load薬歴印刷開始行(template);
                    UpdatePreview();
                }
                Update警告();
            }
        }

        /// <summary>
        /// Clears the label first, so a reception without SSE data, or no reception at all, leaves
        /// it empty.
        /// </summary>
        private void Update警告()
        {
            label警告.Text = "";
            if (受付 == null)
            {
                return;
            }
            if (IsSSEあり())
            {
                label警告.Text = "SSEあり";
            }
        }

        /// <summary>
        /// True as soon as any medicine of the reception maps to a guidance master row with a
        /// non-empty ＳＳＥ field. A medicine with no master row counts as false.
        /// </summary>
        private bool IsSSEあり()
        {
            if (受付 == null)
            {
                return false;
            }
            return 受付.Get全医薬品().Any(医薬品 =>
            {
                C指導文マスター 指導文マスター = C指導文マスター.From医薬品(医薬品);
                if (指導文マスター == null)
                {
                    return false;
                }
                return !string.IsNullOrEmpty(指導文マスター.ＳＳＥ);
            });
        }

        /// <summary>
        /// A type change updates the option panels even while no reception is loaded, so the panels
        /// follow the selected type from the start. The method still returns null in that case.
        /// </summary>
        protected override RPPPrintDocument CreatePrintDocument(string report_type, string print_data)
        {
            var template = m_print_table.SelectByReportTypeAndPrintData(report_type, print_data);

            if (report_type != m_種別)
            {
                m_種別 = report_type;
                UpdateInterface();
            }

            if (受付 == null)
            {
                return null;
            }

            // The user's start row is kept across rebuilds of the same format and reloaded from
            // the template only when the format changes.
            if (print_data != m_書式)
            {
                m_書式 = print_data;
                Load薬歴印刷開始行(template);
            }

            // Falls back to 調剤日 when the date combo has no selection.
            印刷日付種別Types 用法補足日付種別 = 印刷日付種別Types.調剤日;
            if (comboBox日付種別 != null && comboBox日付種別.SelectedItem != null)
            {
                用法補足日付種別 = (印刷日付種別Types)comboBox日付種別.SelectedItem;
            }

            RPPPrintDocument print_object;
            int? 負担割合 = null;
            // For example, "30" gives 30, while "" or "3a" leave 負担割合 null.
            if (int.TryParse(textBox負担割合.Text, out int tmp_負担割合))
            {
                負担割合 = tmp_負担割合;
            }
            switch (report_type)
            {
                case "LFB":
                    int 開始行 = 1;
                    if (numericUpDown開始行 != null)
                    {
                        開始行 = Convert.ToInt32(numericUpDown開始行.Value);
                        // The start row is saved as the patient's offset on every LFB build,
                        // including preview builds, so the value persists without a separate save
                        // step.
                        Save薬歴印刷開始行(template);
                    }
                    print_object = new 薬歴印刷Document(受付, 開始行, template);
                    break;
                case "LFI":
                    print_object = new 相互作用Document(受付, template);
                    break;
                case "LFS":
                    print_object = new 指導文書Document(受付, template, 用法補足日付種別, 和暦DateTimeユーザ日付.Value);
                    break;
                case "LFD":
                    print_object = new 薬剤情報Document(受付, template, 用法補足日付種別, 和暦DateTimeユーザ日付.Value);
                    break;
                case "LFC":
                    print_object = new 領収書Document(受付, template, 用法補足日付種別, 和暦DateTimeユーザ日付.Value, 負担割合);
                    break;
                case "LFT":
                    print_object = new 調剤録Document(受付, template, 用法補足日付種別, 和暦DateTimeユーザ日付.Value, 負担割合);
                    break;
                case "LFH":
                    お薬手帳配置Types お薬手帳配置 = (お薬手帳配置Types)comboBox配置.SelectedItem;
                    print_object = new お薬手帳Document(受付, template, 用法補足日付種別, 和暦DateTimeユーザ日付.Value, 負担割合, お薬手帳配置);
                    break;
                // This is the only document built without the template rows.
                case "調剤明細書":
                    print_object = new 調剤明細書Document(受付, 用法補足日付種別, 和暦DateTimeユーザ日付.Value);
                    break;
                case "一般名":
                    print_object = new 一般名処方せん報告書Document(受付, template, 用法補足日付種別, 和暦DateTimeユーザ日付.Value);
                    break;
                case "介護領収書":
                    print_object = new 介護領収書Document(受付, template, 用法補足日付種別, 和暦DateTimeユーザ日付.Value, (介護領収書Document.徴収Types)comboBox介護徴収.SelectedValue);
                    break;
                default:
                    throw new NotImplementedException();
            }

            // Printer settings are stored per report type. When a row exists, it is applied to the
            // new document before it is returned.
            var printer_settings = m_printer_table.FindByreport_type(report_type);
            if (printer_settings != null)
            {
                printer_settings.ReadSettings(print_object);
            }
            return print_object;
        }

        /// <summary>
        /// While true, comboBox日付種別_SelectedIndexChanged returns at once, so UpdateInterface's own
        /// selection is neither saved to RPPCFG nor previewed.
        /// </summary>
        private bool m_is日付種別Selecting;
        /// <summary>
        /// Same guard for the placement combo, set only around the LFH layout load.
        /// </summary>
        private bool m_is配置Selecting;

        private void UpdateInterface()
        {
            // Every panel is hidden first, then the three switches add panels by type. LFC shows
            // date and burden; LFS shows date, info level and brand flag; LFH shows date, burden
            // and, below, placement; 一般名 and 調剤明細書 show none.
            panel配置.Hide();
            panel開始行.Hide();
            panel日付.Hide();
            panel情報レベル.Hide();
            panel先発品印字.Hide();
            panel負担割合.Hide();
            panel介護徴収.Hide();

            switch (m_種別)
            {
                case "LFB":
                    panel開始行.Show();
                    break;
                case "LFS":
                case "LFD":
                case "LFC":
                case "LFT":
                case "LFH":
                case "介護領収書":
                    panel日付.Show();
                    break;
            }
            switch (m_種別)
            {
                case "LFS":
                case "LFD":
                    panel情報レベル.Show();
                    panel先発品印字.Show();
                    break;
            }
            switch (m_種別)
            {
                case "LFC":
                case "LFT":
                case "LFH":
                    panel負担割合.Show();
                    break;
            }

            印刷日付種別Types 日付種別 = 印刷日付種別Types.調剤日;
            // If RPPCFG.Instance fails to initialise, the TypeInitializationException is
            // swallowed, the date type stays 調剤日 and the LFH layout is not loaded.
            try
            {
                switch (m_種別)
                {
                    case "LFS":
                        日付種別 = RPPCFG.Instance.DateTypeBk;
                        break;
                    case "LFD":
                        日付種別 = RPPCFG.Instance.DateTypeDk;
                        break;
                    case "LFC":
                        日付種別 = RPPCFG.Instance.DateTypeMone;
                        break;
                    case "LFT":
                        日付種別 = RPPCFG.Instance.DateTypeDetMon;
                        break;
                    case "LFH":
                        panel配置.Show();
                        日付種別 = RPPCFG.Instance.DateTypeMed;
                        m_is配置Selecting = true;
                        comboBox配置.SelectedItem = RPPCFG.Instance.LayoutTypeMed;
                        m_is配置Selecting = false;
                        break;
                    // 介護領収書 has no stored date type, so every switch to it resets the date combo
                    // to 調剤日.
                    case "介護領収書":
                        panel介護徴収.Show();
                        break;
                }
            }
            catch (TypeInitializationException)
            {
                // ignored
            }
            m_is日付種別Selecting = true;
            comboBox日付種別.SelectedItem = 日付種別;
            // The user-entered date is editable only for the ユーザー date type.
            和暦DateTimeユーザ日付.Enabled = 日付種別 == 印刷日付種別Types.ユーザー;
            m_is日付種別Selecting = false;
        }

        /// <summary>
        /// Saves the choice per report type. For 介護領収書 nothing is stored, so its date choice lasts
        /// only until the next type change.
        /// </summary>
        private void comboBox日付種別_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_is日付種別Selecting)
            {
                return;
            }
            印刷日付種別Types 日付種別 = (印刷日付種別Types)comboBox日付種別.SelectedItem;
            和暦DateTimeユーザ日付.Enabled = 日付種別 == 印刷日付種別Types.ユーザー;
            switch (m_種別)
            {
                case "LFS":
                    RPPCFG.Instance.DateTypeBk = 日付種別;
                    break;
                case "LFD":
                    RPPCFG.Instance.DateTypeDk = 日付種別;
                    break;
                case "LFC":
                    RPPCFG.Instance.DateTypeMone = 日付種別;
                    break;
                case "LFT":
                    RPPCFG.Instance.DateTypeDetMon = 日付種別;
                    break;
                case "LFH":
                    RPPCFG.Instance.DateTypeMed = 日付種別;
                    break;
            }
            UpdatePreview();
        }

        /// <summary>
        /// Saves the お薬手帳 layout to RPPCFG so that UpdateInterface restores it the next time LFH is
        /// chosen.
        /// </summary>
        private void comboBox配置_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_is配置Selecting)
            {
                return;
            }
            var 配置 = (お薬手帳配置Types)comboBox配置.SelectedItem;
            RPPCFG.Instance.LayoutTypeMed = 配置;
            UpdatePreview();
        }

        /// <summary>
        /// Both this handler and the one below write the choice to the patient record at once. They
        /// do nothing without a loaded visit, and assigning 受付 fires this handler.
        /// </summary>
        private void comboBox情報レベル_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (受付 == null)
            {
                return;
            }
            // The combo index itself is stored as the level, the same value the 受付 setter reads
            // back as an index.
            I患者 患者 = 受付.患者;
            ((IPersonModelBase)患者).情報レベル = comboBox情報レベル.SelectedIndex;
            using (var PATMAS = new PATMASTableAdapter())
            {
                PATMAS.Update((ReceptDataSet.PATMASRow)患者.DataRow);
            }
            UpdatePreview();
        }

        private void checkBox先発品印字_CheckedChanged(object sender, EventArgs e)
        {
            if (受付 == null)
            {
                return;
            }
            I患者 患者 = 受付.患者;
            ((IPersonModelBase)患者).先発品印字 = checkBox先発品印字.Checked;
            using (var PATMAS = new PATMASTableAdapter())
            {
                PATMAS.Update((ReceptDataSet.PATMASRow)患者.DataRow);
            }

            UpdatePreview();
        }

        /// <summary>
        /// Runs the preview on every edit. The text is parsed later, in CreatePrintDocument.
        /// </summary>
        private void textBox負担割合_TextChanged(object sender, EventArgs e)
        {
            UpdatePreview();
        }

        /// <summary>
        /// Assigning Value raises ValueChanged, and therefore UpdatePreview, when the start row
        /// differs from the current one.
        /// </summary>
        private void Load薬歴印刷開始行(ReceptDataSet.PRINTRow[] template)
        {
            numericUpDown開始行.Value = 薬歴印刷Document.Get開始行(m_受付, template);
        }

        private void comboBox介護徴収_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatePreview();
        }

        /// <summary>
        /// Turns the chosen start row into a stored row offset for the patient and writes the
        /// patient row at once. It reads m_受付 without a null check and is called only after
        /// CreatePrintDocument has returned early for a null reception.
        /// </summary>
        private void Save薬歴印刷開始行(ReceptDataSet.PRINTRow[] template)
        {
            I患者 患者 = m_受付.患者;
            患者.薬歴印刷行オフセット = 薬歴印刷Document.Get印刷行オフセット(m_受付, Convert.ToInt32(numericUpDown開始行.Value), template);
            using (var PATMAS = new PATMASTableAdapter())
            {
                PATMAS.Update((ReceptDataSet.PATMASRow)患者.DataRow);
            }
        }
    }
}
