using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.Tests.Editing;
using RPPMAN.Tests.Online;
using RPPMAN.Views.Input;
using Xunit;

namespace RPPMAN.Tests
{
    // 介護 records (介護一覧画面): a patient's 記録簿, 計画書 and 報告書 kept in kaigo\<patcod>.xml of
    // the data folder through C介護List. The forms are WPF controls bound to the record's XML
    // (介護編集Control), which do not run here; the tests go through what the screen and the
    // control call. The data folder is a first install's holding ClaimTests.AddReceptions'
    // patient and reception (PrescriptionData).
    [Collection("DataDirectory")]
    public class CareTests : IClassFixture<PrescriptionData>, IDisposable
    {
        private readonly PrescriptionData data;
        private readonly IConfig config;

        public CareTests(PrescriptionData data)
        {
            this.data = data;
            data.Editing.Use();
            // Each test starts from a patient without records.
            foreach (var file in Directory.GetFiles(Path.Combine(data.Editing.Dir, "kaigo")))
                File.Delete(file);
            config = RPPCFG.Instance;
            RPPCFG.Instance = EditingData.NewConfig();
        }

        public void Dispose()
        {
            RPPCFG.Instance = config;
        }

        // Job: 介護 records. F1 on an empty list makes the first record (the patient's name and
        // birth date filled in); 処方せん選択 (F1 while editing) copies the clinic, the doctor and the
        // drugs of the chosen prescription into the three forms; F12 saves the list, which the
        // patient's list reads back; F1 on a record then makes a copy of it.
        [Fact]
        public void RecordWithAPrescriptionIsSavedAndCopied()
        {
            var 患者 = Patient();
            var list = 患者.介護List();
            list.Load();
            Assert.Empty(list);
            var 介護 = 患者.New介護();
            using (var driver = new ModalDriver())
            {
                driver.Then<処方せん選択Dialog>(dialog =>
                {
                    var grid = (DataGridView)dialog.Controls.Find("dataGridView1", true).Single();
                    grid.CurrentCell = grid[0, 0];
                    dialog.DialogResult = DialogResult.OK;
                });
                using (var dialog = new 処方せん選択Dialog())
                {
                    dialog.LoadFromModel(介護);
                    if (dialog.ShowDialog() == DialogResult.OK)
                        dialog.SaveToModel(介護);
                }
                Assert.True(driver.Unexpected.Count == 0, string.Join("\n", driver.Unexpected));
            }
            Assert.True(list.HasChanges());
            list.Save();

            var saved = Patient().介護List();
            saved.Load();
            var record = Assert.Single(saved);
            Assert.Equal(DateTime.Today, record.作成日);
            Assert.Equal(new[] { "山田　太郎", "テスト医院", "医師　一郎" }, Texts(record.記録簿, "患者氏名", "主治医所属", "主治医氏名"));
            var drugs = record.記録簿.XmlElement.GetElementsByTagName("処方薬の服用状況").Cast<XmlElement>().ToList();
            Assert.Equal(9, drugs.Count);
            Assert.Contains("ロキソニン錠６０ｍｇ", drugs[0]["処方薬"].InnerText);
            Assert.Equal("21錠", drugs[0]["今回処方数"].InnerText);
            Assert.Equal(new[] { "テスト医院" }, Texts(record.計画書, "提出医療機関名"));
            Assert.Equal(new[] { "テスト医院", "医師　一郎" }, Texts(record.報告書, "医療機関名", "担当医師名"));

            record.同一内容で新規作成();
            saved.Save();
            var again = Patient().介護List();
            again.Load();
            Assert.Equal(2, again.Count);
            Assert.Equal(Texts(again[0].記録簿, "主治医所属", "処方薬"), Texts(again[1].記録簿, "主治医所属", "処方薬"));
        }

        // A file of the older, flat kind (every field of the 記録簿 straight under kaigo, the drug
        // table as 処方薬1 … 次回必要処方数9, no 作成日) is read into a 記録簿 with its nine drug rows,
        // an empty 計画書 and 報告書, and the visit date as its 作成日.
        [Fact]
        public void FlatRecordOfTheOlderKindIsReadIntoTheForms()
        {
            var names = new[] { "処方薬", "前回の服薬開始時の残薬数", "本日付残薬数", "服用数", "服用状況判断", "今回処方数", "本日最終残薬数", "次回必要処方数" };
            var xml = new StringBuilder("<kaigolist><kaigo><訪問日>R06/07/05</訪問日><患者氏名>介護 花子</患者氏名>");
            for (int i = 1; i <= 9; i++)
                foreach (var name in names)
                    xml.Append($"<{name}{i}>{name}{i}</{name}{i}>");
            xml.Append("</kaigo></kaigolist>");
            var 患者 = Patient();
            File.WriteAllText(Path.Combine(data.Editing.Dir, "kaigo", 患者.ID + ".xml"), xml.ToString());

            var list = 患者.介護List();
            list.Load();

            var record = Assert.Single(list);
            Assert.Equal(new DateTime(2024, 7, 5), record.作成日);
            Assert.Equal(new[] { "介護 花子" }, Texts(record.記録簿, "患者氏名"));
            var drugs = record.記録簿.XmlElement["処方薬の服用状況List"].ChildNodes.Cast<XmlElement>().ToList();
            Assert.Equal(9, drugs.Count);
            Assert.Equal(names.Select(name => name + "9"), drugs[8].ChildNodes.Cast<XmlElement>().Select(e => e.InnerText));
            Assert.Empty(record.計画書.XmlElement.ChildNodes);
            Assert.Empty(record.報告書.XmlElement.ChildNodes);
            Assert.False(list.HasChanges());
        }

        /// <summary>The patient as the patient list holds it.</summary>
        private static I患者 Patient()
        {
            return new ModelSetForEdit(Receptions.Load(1)).患者List.Single();
        }

        /// <summary>The texts of a form's fields (their first element by name).</summary>
        private static string[] Texts(C介護Base form, params string[] names)
        {
            return names.Select(name => form.XmlElement.GetElementsByTagName(name).Cast<XmlElement>().First().InnerText).ToArray();
        }
    }
}
