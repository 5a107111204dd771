using System;
using System.Linq;
using System.Windows.Forms;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.ReceptDataSetTableAdapters;
using RPPMAN.Tests.Editing;
using RPPMAN.Views;
using RPPMAN.Views.Input;
using RPPMAN.Views.Screens;
using Xunit;

namespace RPPMAN.Tests
{
    // The patient and reception screens (処方せん編集) as the user drives them: function keys through
    // MainForm, the fields of the screens' own controls, and the modal dialogs they open answered by
    // ModalDriver. The data folder is a first install's (EditingData); the tests start behind
    // Startup's checks.
    [Collection("DataDirectory")]
    public class EditingTests : IClassFixture<EditingData>, IDisposable
    {
        private const int WM_KEYDOWN = 0x100;

        private readonly EditingData data;
        private readonly IConfig config;

        public EditingTests(EditingData data)
        {
            this.data = data;
            data.Use();
            config = RPPCFG.Instance;
            RPPCFG.Instance = EditingData.NewConfig();
        }

        public void Dispose()
        {
            RPPCFG.Instance = config;
        }

        // J2: F5 on the patient list starts a patient, the fields are typed into 患者編集Control and
        // F1 (OK) saves it to PATMAS; the list then shows it and is back in list mode. Two patients
        // are registered one after the other, the list not searched. A birth year past the
        // calendar's end first fails the limit's calculation, shown in the error dialog with the version,
        // and an empty name is refused. The list opened from the menu, nothing listed, closes with F12.
        [Fact]
        public void PatientRegisteredOnThePatientListIsSavedToPATMAS()
        {
            // 基本設定 has given the 調剤基本料 and this month's 加算 is chosen, so the menu asks nothing first.
            RPPCFG.Instance.BasModeH30 = (int)Enums.調剤基本料コード.調剤基本料１;
            var koumode = new ReceptDataSet.KOUMODEDataTable();
            var month = koumode.NewKOUMODERow();
            month.year_month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            month.enabled = 0;
            koumode.AddKOUMODERow(month);
            using (var adapter = new KOUMODETableAdapter())
                adapter.Update(koumode);
            using (var driver = new ModalDriver())
            {
                driver.Then<MainForm>(form => Press(Find<Control>(form, "c患者DataGridView"), Keys.F12));
                new ViewModels.MainWindowViewModel(null, null, null, null, null, null, RPPCFG.Instance, null).処方せん編集Command.Execute(null);
                Assert.True(driver.Unexpected.Count == 0, string.Join("\n", driver.Unexpected));

                string error = null;
                driver.Then<ErrorDialog>(dialog =>
                {
                    error = Find<TextBox>(dialog, "textBox1").Text;
                    Find<Button>(dialog, "buttonContinue").PerformClick();
                });
                var screen = new 患者一覧画面();
                using (var form = new MainForm(screen))
                {
                    form.Show();
                    Application.DoEvents();
                    var grid = Find<DataGridView>(screen, "c患者DataGridView");

                    foreach (var (フリガナ, 氏名) in new[] { ("ﾔｯｷｮｸ ﾀﾛｳ", "薬局 太郎"), ("ﾔｯｷｮｸ ｼﾞﾛｳ", "薬局 次郎") })
                    {
                        Press(grid, Keys.F5);
                        var edit = Find<Control>(screen, "患者編集Control1");
                        Find<TextBox>(edit, "フリガナTextBox").Text = フリガナ;
                        Find<TextBox>(edit, "氏名TextBox").Text = 氏名;
                        if (error == null)
                        {
                            Find<TextBox>(edit, "生年月日TextBox").Text = "9999/04/01";
                            Assert.Contains("Version:" + Util.GetVersion(), error);
                            Assert.Contains("ArgumentOutOfRangeException", error);
                            Find<TextBox>(edit, "生年月日TextBox").Text = "S50/04/01";
                            Find<TextBox>(edit, "氏名TextBox").Text = "";
                            driver.Answer("入力に問題があります", DialogResult.OK);
                            Press(Find<Control>(edit, "氏名TextBox"), Keys.F1);
                            Assert.Equal(0, driver.Pending);
                            Find<TextBox>(edit, "氏名TextBox").Text = 氏名;
                        }
                        Find<TextBox>(edit, "生年月日TextBox").Text = "S50/04/01";
                        Find<TextBox>(edit, "保険者番号TextBox").Text = "06130011";
                        Find<TextBox>(edit, "被保険者記号TextBox").Text = "12";
                        Find<TextBox>(edit, "被保険者番号TextBox").Text = "345";
                        Find<TextBox>(edit, "一部負担金の割合TextBox").Text = "3";
                        Press(Find<Control>(edit, "氏名TextBox"), Keys.F1);

                        Assert.True(driver.Unexpected.Count == 0, string.Join("\n", driver.Unexpected));
                        // The list shows the patient just saved, whatever the search text.
                        Assert.Contains(((BindingSource)grid.DataSource).Cast<object>(), item => (item as I患者)?.氏名 == 氏名);
                        Assert.True(grid.Enabled, "still in edit mode");
                    }
                }
            }

            var table = new ReceptDataSet.PATMASDataTable();
            using (var adapter = new PATMASTableAdapter())
                adapter.Fill(table);
            var row = Assert.Single(table, r => r.patknj == "薬局 太郎");
            Assert.Equal("ﾔｯｷｮｸ ﾀﾛｳ", row.patank);
            Assert.Equal(new DateTime(1975, 4, 1), Util.ParseShortDate(row.patbdy));
            Assert.Equal("06130011", row.kennum);
            Assert.Equal(30, row.payrte1);
            Assert.Single(table, r => r.patknj == "薬局 次郎");
        }

        // J1/J2: on the patient list a saved patient is changed through 患者編集Control (F6, F1
        // saves), found by the search text box and deleted (Del, confirmed) from the last line of a
        // longer list; a patient with a reception is not deleted.
        [Fact]
        public void PatientEditedSearchedAndDeletedOnThePatientListChangesPATMAS()
        {
            var 受付有ID = Insert患者();
            var 患者ID = Insert患者();
            var dataset = new ReceptDataSet();
            var hist = dataset.RPPSTMHIST.NewRPPSTMHISTRow();
            hist.stmcode = dataset.RPPSTMHIST.GetNextStmCode();
            hist.stmday = "R07/04/01";
            hist.patcod = (short)受付有ID;
            dataset.RPPSTMHIST.AddRPPSTMHISTRow(hist);
            using (var adapter = new RPPSTMHISTTableAdapter())
                adapter.Update(dataset.RPPSTMHIST);

            using (var driver = new ModalDriver())
            {
                var screen = new 患者一覧画面();
                using (var form = new MainForm(screen))
                {
                    form.Show();
                    Application.DoEvents();
                    var search = Find<TextBox>(screen, "searchTextBox");
                    var grid = Find<DataGridView>(screen, "c患者DataGridView");
                    var edit = Find<Control>(screen, "患者編集Control1");

                    search.Text = "ｳｹﾂｹ";
                    SelectPatient(grid, 受付有ID);
                    driver.Answer("受付データが存在しますので削除できません", DialogResult.OK);
                    Press(grid, Keys.Delete);
                    Assert.NotNull(Find患者(受付有ID));

                    SelectPatient(grid, 患者ID);
                    Press(grid, Keys.F6);
                    Find<TextBox>(edit, "氏名TextBox").Text = "編集 次郎";
                    Find<TextBox>(edit, "TelTextBox").Text = "03-1234-5678";
                    Press(Find<Control>(edit, "氏名TextBox"), Keys.F1);
                    Assert.Equal("編集 次郎", Find患者(患者ID).patknj);
                    Assert.Equal("03-1234-5678", Find患者(患者ID).pattel);

                    search.Text = "1234-5678";
                    Assert.Equal(new[] { 患者ID }, ((BindingSource)grid.DataSource).Cast<I患者>().Select(p => p.ID));

                    // Deleted from the last line of the list searched again.
                    search.Text = "ｳｹﾂｹ";
                    Assert.Equal(患者ID, ((BindingSource)grid.DataSource).Cast<I患者>().Last().ID);
                    SelectPatient(grid, 患者ID);
                    driver.Answer("削除してよろしいですか", DialogResult.Yes);
                    Press(grid, Keys.Delete);
                    Assert.Null(Find患者(患者ID));
                    var listed = ((BindingSource)grid.DataSource).Cast<I患者>().Select(p => p.ID).ToList();
                    Assert.Contains(受付有ID, listed);
                    Assert.DoesNotContain(患者ID, listed);

                    Assert.True(driver.Unexpected.Count == 0, string.Join("\n", driver.Unexpected));
                    Assert.Equal(0, driver.Pending);
                }
            }
        }

        // J5/J6: F3 on the reception list starts today's reception; on 受付内容ListControl F1 adds a
        // prescription (交付日, with a new clinic and doctor), a dispensing line (調剤行編集Dialog)
        // and two drugs (医薬品行編集Dialog), and F12 leaves editing, asks to save and saves the
        // whole reception; F1 on the patient list opens 受付一覧画面 again with the reception, its
        // lines and its points.
        [Fact]
        public void ReceptionEnteredWithAPrescriptionALineAndTwoDrugsIsSaved()
        {
            var 患者ID = Insert患者();
            var dataset = new ReceptDataSet();
            using (var adapter = new PATMASTableAdapter())
                adapter.Fill(dataset.PATMAS);
            var 患者 = new ModelSetForEdit(dataset).患者List.Single(p => p.ID == 患者ID);
            var 行 = new[] { "調剤日", "交付日", "処方", "薬品", "薬品" };
            string 点数;

            using (var driver = new ModalDriver())
            {
                var screen = new 受付一覧画面();
                screen.患者 = 患者;
                using (var form = new MainForm(screen))
                {
                    form.Show();
                    Application.DoEvents();

                    Press(Find<Control>(screen, "処方せん受付ListDataGridView"), Keys.F3);
                    var list = Find<DataGridView>(Find<Control>(screen, "受付内容ListControl1"), "dataGridView1");

                    SelectRow(list, "（新規交付日）");
                    Press(list, Keys.F1);

                    SelectRow(list, "（新規処方）");
                    driver.Then<調剤行編集Dialog>(dialog =>
                    {
                        SelectItem(Find<ListBox>(dialog, "剤形ListBox"), "内");
                        SelectItem(Find<ListBox>(dialog, "服用回数ListBox"), "１日３回");
                        SelectItem(Find<ListBox>(dialog, "服用時期ListBox"), "毎食後");
                        SelectItem(Find<ListBox>(dialog, "使用方法ListBox"), "毎食後");
                        Find<TextBox>(dialog, "数量TextBox").Text = "7";
                        Find<Button>(dialog, "buttonOK").PerformClick();
                    });
                    Press(list, Keys.F1);
                    Assert.True(driver.Unexpected.Count == 0, string.Join("\n", driver.Unexpected));

                    foreach (var (薬品名, 数量) in new[] { ("ロキソニン", "3"), ("カロナール", "2") })
                    {
                        SelectRow(list, "（新規薬品）");
                        driver.Then<医薬品行編集Dialog>(dialog =>
                        {
                            Find<TextBox>(dialog, "SearchTextBox").Text = 薬品名;
                            var kinds = Find<TabControl>(dialog, "tabControlSearchKind");
                            kinds.SelectedTab = kinds.TabPages["tabPageMaster"];
                            var drugs = Find<DataGridView>(dialog, "yAKMASItemDataGridView");
                            drugs.CurrentCell = drugs[0, 0];
                            Find<TextBox>(dialog, "数量TextBox").Text = 数量;
                            Find<Button>(dialog, "buttonOK").PerformClick();
                        });
                        Press(list, Keys.F1);
                    }
                    Assert.Equal(行, Kinds(list));

                    // On a holiday or out of hours the reception, still 時間内, warns that 時間加算 is
                    // missing; the user goes on.
                    if (!string.IsNullOrEmpty(Find<受付編集Control>(screen, "受付編集Control1").GetWarningText()))
                        driver.Answer("警告があります", DialogResult.OK);
                    点数 = Find<Label>(screen, "label合計").Text;
                    Assert.EndsWith("点", 点数);
                    driver.Answer("保存しますか", DialogResult.Yes);
                    Press(list, Keys.F12);

                    Assert.True(driver.Unexpected.Count == 0, string.Join("\n", driver.Unexpected));
                    Assert.Equal(0, driver.Pending);
                }

                var patients = new 患者一覧画面();
                using (var form = new MainForm(patients))
                {
                    form.Show();
                    Application.DoEvents();
                    Find<TextBox>(patients, "searchTextBox").Text = "ｳｹﾂｹ";
                    var grid = Find<DataGridView>(patients, "c患者DataGridView");
                    SelectPatient(grid, 患者ID);
                    driver.Then<MainForm>(child =>
                    {
                        Assert.Equal(行, Kinds(Find<DataGridView>(child, "dataGridView1")));
                        Assert.Equal(点数, Find<Label>(child, "label合計").Text);
                        child.DialogResult = DialogResult.Cancel;
                    });
                    Press(grid, Keys.F1);
                    Assert.True(driver.Unexpected.Count == 0, string.Join("\n", driver.Unexpected));
                    Assert.Equal(0, driver.Pending);
                }
            }

            // Read back as 受付一覧画面 reads a patient's receptions (FillByPerson).
            var saved = new ReceptDataSet();
            using (var adapter = new RPPSTMHISTTableAdapter())
                adapter.FillByPerson(saved.RPPSTMHIST, (short)患者ID);
            using (var adapter = new RPPSTMBYOINTableAdapter())
                adapter.FillByPerson(saved.RPPSTMBYOIN, (short)患者ID);
            using (var adapter = new RPPSTMINFOTableAdapter())
                adapter.FillByPerson(saved.RPPSTMINFO, (short)患者ID);
            using (var adapter = new RPPSTMPHYTableAdapter())
                adapter.FillByPerson(saved.RPPSTMPHY, 患者ID);
            var 受付 = Assert.Single(saved.RPPSTMHIST);
            Assert.Equal(DateTime.Today, Util.ParseShortDate(受付.stmday));
            using (var adapter = new MEDMASTableAdapter())
                adapter.Fill(saved.MEDMAS);
            using (var adapter = new MEDDOCTableAdapter())
                adapter.Fill(saved.MEDDOC);
            var 処方せん = Assert.Single(saved.RPPSTMBYOIN);
            Assert.Equal(saved.MEDMAS.Rows.Cast<ReceptDataSet.MEDMASRow>().Single(r => r.medknj == "新規クリニック").medcod, 処方せん.medcode);
            Assert.Equal(saved.MEDDOC.Rows.Cast<ReceptDataSet.MEDDOCRow>().Single(r => r.docknj == "新規 一郎").doccod, 処方せん.doccode);
            Assert.Null(処方せん.疑義照会結果);
            Assert.Equal(7, Assert.Single(saved.RPPSTMINFO).days);
            Assert.Equal(new[] { ("6200988010", 3m), ("6200000330", 2m) },
                saved.RPPSTMPHY.Select(r => (r.knpplus, decimal.Parse(r.heft))));
        }

        // 医薬品行編集Dialog lists the first 300 drugs that match and a notice row after them; the
        // notice row is no drug, so selecting it keeps the drug chosen before.
        [Fact]
        public void NoticeRowOfALongDrugListChoosesNoDrug()
        {
            var items = System.Linq.Enumerable.Range(0, 301).Select(i => new YAKMASItem { knpplus = $"{999100000 + i,9}0", yakname = $"一覧薬{i:000}" }).ToList();
            // Lists of dialogs closed before are not told, as they would rebuild on a closed grid.
            YAKMASList.Sub.RaiseListChangedEvents = false;
            items.ForEach(YAKMASList.Sub.Add);
            try
            {
                using (var dialog = new 医薬品行編集Dialog(DateTime.Today, false))
                {
                    dialog.Show();
                    Find<TextBox>(dialog, "SearchTextBox").Text = "一覧薬";
                    var drugs = Find<DataGridView>(dialog, "yAKMASItemDataGridView");
                    for (var wait = DateTime.Now.AddSeconds(10); drugs.RowCount < 301 && DateTime.Now < wait; )
                        Application.DoEvents();
                    Assert.Equal(301, drugs.RowCount);
                    drugs.CurrentCell = drugs[0, 299];
                    drugs.CurrentCell = drugs[0, 300];
                    Assert.Equal("一覧薬299", Find<Label>(dialog, "label薬品名").Text);
                }
            }
            finally
            {
                items.ForEach(item => YAKMASList.Sub.Remove(item));
                YAKMASList.Sub.RaiseListChangedEvents = true;
            }
        }

        /// <summary>
        /// A patient (本人, 3割) as the patient list would have saved it; returns its code.
        /// </summary>
        internal static int Insert患者()
        {
            var dataset = new ReceptDataSet();
            using (var adapter = new PATMASTableAdapter())
            {
                adapter.Fill(dataset.PATMAS);
                var row = dataset.PATMAS.NewPATMASRow();
                row.patcod = dataset.PATMAS.GetNextPatCod();
                row.patknj = "受付 花子";
                row.patank = "ｳｹﾂｹ ﾊﾅｺ";
                row.patbdy = "S60/10/10";
                row.patsex = "1";
                row.ntekbn = "0";
                row.kennum = "06130011";
                row.ntenum = "12･345";
                row.payrte1 = 30;
                row.payrte2 = 30;
                row.mfkchk = "0";
                row.inflev = "3";
                row.skpayrte = "0";
                row.ropayrte = "0";
                row.sabun = 0;
                row.高齢者負担割合確認済 = false;
                dataset.PATMAS.AddPATMASRow(row);
                adapter.Update(dataset.PATMAS);
                return row.patcod;
            }
        }

        /// <summary>The patient's PATMAS row as saved, or null.</summary>
        private static ReceptDataSet.PATMASRow Find患者(int 患者ID)
        {
            var table = new ReceptDataSet.PATMASDataTable();
            using (var adapter = new PATMASTableAdapter())
                adapter.Fill(table);
            return table.FirstOrDefault(r => r.patcod == 患者ID);
        }

        /// <summary>The user clicks the patient's line of the list.</summary>
        internal static void SelectPatient(DataGridView grid, int 患者ID)
        {
            var row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (r.DataBoundItem as I患者)?.ID == 患者ID);
            Assert.True(row != null, 患者ID + " not listed");
            grid.CurrentCell = row.Cells[0];
            Application.DoEvents();
        }

        /// <summary>The kinds of line (調剤日, 交付日, ...) 受付内容ListControl shows.</summary>
        private static string[] Kinds(DataGridView list)
        {
            return list.Rows.Cast<DataGridViewRow>().Select(r => ((string)r.Cells[0].Value).Trim()).Where(t => t != "").ToArray();
        }

        /// <summary>The user clicks the line whose 内容 reads text.</summary>
        private static void SelectRow(DataGridView grid, string text)
        {
            var row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => ((string)r.Cells[1].Value)?.Trim() == text);
            Assert.True(row != null, text + " not in: " + string.Join(" / ", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value)));
            grid.CurrentCell = row.Cells[0];
            Application.DoEvents();
        }

        /// <summary>The user clicks the item of a ZAIMAS list that starts with text.</summary>
        private static void SelectItem(ListBox listBox, string text)
        {
            var texts = listBox.Items.Cast<object>().Select(listBox.GetItemText).ToList();
            var index = texts.FindIndex(t => t.StartsWith(text));
            Assert.True(index >= 0, listBox.Name + ": " + text + " not in: " + string.Join(" / ", texts));
            listBox.SelectedIndex = index;
        }

        internal static void Press(Control focused, Keys key)
        {
            var msg = Message.Create(focused.Handle, WM_KEYDOWN, (IntPtr)key, IntPtr.Zero);
            Assert.True(focused.PreProcessMessage(ref msg), key + " was not taken");
            Application.DoEvents();
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)Assert.Single(parent.Controls.Find(name, true));
        }
    }
}
