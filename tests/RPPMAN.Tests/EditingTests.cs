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
        // F1 (OK) saves it to PATMAS; the list then shows it.
        [Fact]
        public void PatientRegisteredOnThePatientListIsSavedToPATMAS()
        {
            using (var driver = new ModalDriver())
            {
                var screen = new 患者一覧画面();
                using (var form = new MainForm(screen))
                {
                    form.Show();
                    Application.DoEvents();

                    Press(Find<Control>(screen, "c患者DataGridView"), Keys.F5);
                    var edit = Find<Control>(screen, "患者編集Control1");
                    Find<TextBox>(edit, "フリガナTextBox").Text = "ﾔｯｷｮｸ ﾀﾛｳ";
                    Find<TextBox>(edit, "氏名TextBox").Text = "薬局 太郎";
                    Find<TextBox>(edit, "生年月日TextBox").Text = "S50/04/01";
                    Find<TextBox>(edit, "保険者番号TextBox").Text = "06130011";
                    Find<TextBox>(edit, "被保険者記号TextBox").Text = "12";
                    Find<TextBox>(edit, "被保険者番号TextBox").Text = "345";
                    Find<TextBox>(edit, "一部負担金の割合TextBox").Text = "3";
                    Press(Find<Control>(edit, "氏名TextBox"), Keys.F1);

                    Assert.Empty(driver.Unexpected);
                    Assert.Equal("薬局 太郎", (screen.Selected as I患者)?.氏名);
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
        }

        private static void Press(Control focused, Keys key)
        {
            var msg = Message.Create(focused.Handle, WM_KEYDOWN, (IntPtr)key, IntPtr.Zero);
            Assert.True(focused.PreProcessMessage(ref msg), key + " was not taken");
            Application.DoEvents();
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)Assert.Single(parent.Controls.Find(name, true));
        }
    }
}
