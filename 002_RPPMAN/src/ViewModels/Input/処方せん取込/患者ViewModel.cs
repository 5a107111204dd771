/*
 * Compares the patient record read from a prescription CSV with the patient chosen for the
 * prescription reception, lets the user pick that patient in a dialog, and flags mismatches.
 * Parsed formats the CSV fields and Selected formats the chosen patient in the same two-line
 * layout, so the two can be read side by side. Validate sets an error while no patient with a
 * positive ID is chosen. It sets warnings when the insurance numbers or the public-subsidy pairs
 * differ. It runs in the constructor and again after each dialog closed with OK, because
 * ExecuteEdit saves the dialog's result back into the reception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.PrescriptionCSV;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
using RPPMAN.ViewModels.Input.患者選択;
using RPPMAN.Views.Input;

namespace RPPMAN.ViewModels.Input.処方せん取込
{
    public class 患者ViewModel : 処方せんItemViewModelBase
    {
        /// <summary>
        /// データ
        /// </summary>
        private readonly IPrescriptionCSV model;
        /// <summary>
        /// 患者選択ダイアログを生成するファクトリ
        /// </summary>
        private readonly Func<I処方せん取込患者選択Dialog> createDialog;

        /// <summary>
        /// Handed to the selection dialog; when null, CanExecuteEdit disables editing.
        /// </summary>
        private readonly I患者マスタ 患者マスタ;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="createDialog">患者選択ダイアログのファクトリ</param>
        public 患者ViewModel(IPrescriptionCSV model, Func<I処方せん取込患者選択Dialog> createDialog, I患者マスタ 患者マスタ, IMessenger messenger) : base(messenger)
        {
            this.model = model;
            this.createDialog = createDialog;
            this.患者マスタ = 患者マスタ;
            // Runs before any edit so the error and warning state matches the data as loaded.
            Validate();
        }

        public override string Parsed
        {
            get
            {
                var str = new StringBuilder();
                // Line one holds code, name (kana), sex and birth date. Line two holds burden
                // category, insurance type, insurer number, symbol, number, branch and the 本人/家族
                // text.
                str.AppendFormat("{0} {1}({2}) {3} {4}\n{5} {6} {7} {8} {9} {10} {11}",
                                model.患者コード, model.患者漢字氏名, model.患者カナ氏名, model.患者性別, Util.DateToShortString(model.患者生年月日),
                                model.一部負担金区分, model.保険種別, model.保険者番号, model.被保険者証記号, model.被保険者証番号, model.被保険者証枝番,
                                Get本人家族(model.被保険者_被扶養者));
                // Entries are numbered from 1 in list order, so two entries print as 公費1 and 公費2.
                var counter = 1;
                foreach (var maker in model.公費List)
                {
                    str.AppendFormat("\n公費{0}: {1} {2}", counter, maker.負担者番号, maker.受給者番号);
                    counter++;
                }
                return str.ToString();
            }
        }

        public override string Selected
        {
            get
            {
                // Null when there is no reception or no patient yet, giving an empty string.
                var 患者 = model.EditData.処方せん受付?.患者;
                if(患者 is null)
                {
                    return "";
                }
                var str = new StringBuilder();
                str.AppendFormat("{0} {1}({2}) {3} {4}\n{5} {6} {7} {8} {9} {10} {11}",
                    患者.ID, 患者.氏名, 患者.フリガナ, 患者.性別, Util.DateToShortString(患者.生年月日),
                    Get患者一部負担金区分(患者), Get保険種別(患者), 患者.保険者番号, 患者.被保険者記号, 患者.被保険者番号, 患者.枝番, 患者.本人_家族);
                // Each slot is printed only when its payer number is set, and it keeps its slot
                // number; with slot 1 empty and slot 2 set, only 公費2 appears.
                if (!string.IsNullOrEmpty(患者.公費負担者1))
                {
                    str.AppendFormat("\n公費1: {0} {1}", 患者.公費負担者1, 患者.公費受給者1);
                }
                if (!string.IsNullOrEmpty(患者.公費負担者2))
                {
                    str.AppendFormat("\n公費2: {0} {1}", 患者.公費負担者2, 患者.公費受給者2);
                }
                if (!string.IsNullOrEmpty(患者.公費負担者3))
                {
                    str.AppendFormat("\n公費3: {0} {1}", 患者.公費負担者3, 患者.公費受給者3);
                }
                if (!string.IsNullOrEmpty(患者.公費負担者4))
                {
                    str.AppendFormat("\n公費4: {0} {1}", 患者.公費負担者4, 患者.公費受給者4);
                }
                return str.ToString();
            }
        }

        /// <summary>
        /// A missing patient, a missing ID or an ID of zero or less all count as not selected.
        /// </summary>
        private bool Is患者Selected => (model.EditData.処方せん受付?.患者?.ID ?? 0) > 0;

        private bool IsSame保険
        {
            get
            {
                var 患者 = model.EditData.処方せん受付?.患者;
                if(患者 is null)
                {
                    // With no patient, no insurance warning is raised; the missing selection is
                    // already reported as an error by Validate.
                    return true;
                }
                // Only insurer number, symbol and number are compared, each with
                // Util.EqualsIgnoreKind; the branch number is not checked.
                if (!Util.EqualsIgnoreKind(model.保険者番号, 患者.保険者番号))
                {
                    return false;
                }
                if (!Util.EqualsIgnoreKind(model.被保険者証記号, 患者.被保険者記号))
                {
                    return false;
                }
                if (!Util.EqualsIgnoreKind(model.被保険者証番号, 患者.被保険者番号))
                {
                    return false;
                }
                return true;
            }
        }

        private bool IsSame公費List
        {
            get
            {
                var 患者 = model.EditData.処方せん受付?.患者;
                if (患者 is null)
                {
                    return true;
                }

                // Both lists are sorted by payer and then recipient number, so slot order does not
                // matter. SequenceEqual then uses the IEquatable<公費> implementation, and lists of
                // different length are unequal.
                var a = this.Get患者公費List(患者)
                        .OrderBy(x => x.負担者番号)
                        .ThenBy(x => x.受給者番号);
                var b = this.Get処方せん公費List()
                        .OrderBy(x => x.負担者番号)
                        .ThenBy(x => x.受給者番号);

                return a.SequenceEqual(b);
            }
        }

        /// <summary>
        /// A payer/recipient number pair used only for comparison; equality goes through
        /// Util.EqualsIgnoreKind on both numbers.
        /// </summary>
        private class 公費 : IEquatable<公費>
        {
            public 公費(string 負担者番号, string 受給者番号)
            {
                this.負担者番号 = 負担者番号;
                this.受給者番号 = 受給者番号;
            }

            public string 負担者番号 { get; private set; }
            public string 受給者番号 { get; private set; }

            bool IEquatable<公費>.Equals(公費 other)
            {
                if (!Util.EqualsIgnoreKind(this.負担者番号, other.負担者番号))
                {
                    return false;
                }
                if (!Util.EqualsIgnoreKind(this.受給者番号, other.受給者番号))
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// 比較用に患者の公費リストを返す
        /// </summary>
        /// <param name="患者"></param>
        /// <returns></returns>
        private IEnumerable<公費> Get患者公費List(I患者 患者)
        {
            // 乳障母傷 is merged with slot 1. If it is empty, slot 1 is added when its payer is set.
            // If it is set and payer 1 is empty, it becomes a pair with an empty payer. If payer 1
            // is set but recipient 1 is empty, it fills the recipient, e.g. payer "P", 乳障母傷 "X"
            // gives one pair (P, X). Otherwise two pairs are yielded.
            if (string.IsNullOrEmpty(患者.乳障母傷))
            {
                if (!string.IsNullOrEmpty(患者.公費負担者1))
                {
                    yield return new 公費(患者.公費負担者1, 患者.公費受給者1);
                }
            }
            else if (string.IsNullOrEmpty(患者.公費負担者1))
            {
                yield return new 公費("", 患者.乳障母傷);
            }
            else if (string.IsNullOrEmpty(患者.公費受給者1))
            {
                yield return new 公費(患者.公費負担者1, 患者.乳障母傷);
            }
            else
            {
                yield return new 公費("", 患者.乳障母傷);
                yield return new 公費(患者.公費負担者1, 患者.公費受給者1);
            }
            // Slots 2 to 4 are added whenever the payer number is set, even if the recipient
            // number is empty.
            if (!string.IsNullOrEmpty(患者.公費負担者2))
            {
                yield return new 公費(患者.公費負担者2, 患者.公費受給者2);
            }
            if (!string.IsNullOrEmpty(患者.公費負担者3))
            {
                yield return new 公費(患者.公費負担者3, 患者.公費受給者3);
            }
            if (!string.IsNullOrEmpty(患者.公費負担者4))
            {
                yield return new 公費(患者.公費負担者4, 患者.公費受給者4);
            }
        }
        /// <summary>
        /// 比較用に処方せんの公費リストを返す
        /// </summary>
        /// <returns></returns>
        private IEnumerable<公費> Get処方せん公費List()
        {
            // The special subsidy comes first and is included only when its recipient number is
            // set; each entry of 公費List follows in order.
            if (!string.IsNullOrEmpty(this.model.特殊公費受給者番号))
            {
                yield return new 公費(this.model.特殊公費負担者番号, this.model.特殊公費受給者番号);
            }
            foreach (var i in this.model.公費List)
            {
                yield return new 公費(i.負担者番号, i.受給者番号);
            }
        }

        /// <summary>
        /// 検証
        /// </summary>
        private void Validate()
        {
            // Clearing first means the error reflects only the current selection; error and
            // warnings share the "患者" key.
            ClearError("患者");
            if (!Is患者Selected)
            {
                SetError("患者を選択してください", "患者");
            }
            ClearWarning("患者");
            // The two checks are independent, so when both insurance and subsidies differ, both
            // SetWarning calls are made.
            if (!IsSame保険)
            {
                SetWarning("保険が異なっています", "患者");
            }
            if (!IsSame公費List)
            {
                SetWarning("公費が異なっています", "患者");
            }
        }

        protected override void ExecuteEdit()
        {
            // Opens a SimpleInjector thread scope on the container from Ioc.Default before the
            // factory runs, so the dialog is created inside that scope, which ends when the block
            // exits.
            using (SimpleInjector.Lifestyles.ThreadScopedLifestyle.BeginScope(CommunityToolkit.Mvvm.DependencyInjection.Ioc.Default.GetService<SimpleInjector.Container>()))
            using (var dialog = this.createDialog())
            {
                // Master and the whole CSV model are set before LoadFromModel.
                dialog.患者マスタ = this.患者マスタ;
                dialog.PrescriptionFile = this.model;
                //モデルデータを画面に反映させる
                dialog.LoadFromModel(this.model.EditData.処方せん受付);
                //ダイアログを表示
                if (dialog.ShowDialog() == true)
                {
                    //OKが押されたらモデルに反映
                    dialog.SaveToModel(this.model.EditData.処方せん受付);
                    // Runs only after OK; on cancel the reception, Selected and validation stay
                    // unchanged.
                    OnPropertyChanged("Selected");
                    Validate();
                }
            }
        }
        protected override bool CanExecuteEdit()
        {
            return (this.患者マスタ != null);
        }
        private string Get本人家族(被保険者_被扶養者コード 被保険者_被扶養者)
        {
            switch (被保険者_被扶養者)
            {
                case 被保険者_被扶養者コード._1本人: return "本人";
                case 被保険者_被扶養者コード._2家族: return "家族";
                default: return "";
            }
        }
        /// <summary>
        /// The 本人/家族 code comes from the patient's insurance, birth date and today's date. 0本人 maps
        /// to 2一般, 8家族 to 1高齢 and 4家族 to 3低所得; any other code gives null, which prints as empty in
        /// Selected.
        /// </summary>
        private 患者一部負担金区分コード? Get患者一部負担金区分(I患者 患者)
        {
            switch (Models.Cレセプト種別.Get本人_家族(患者.Get保険(), 患者.生年月日, DateTime.Today))
            {
                case Enums.本人_家族コード._0本人: return 患者一部負担金区分コード._2一般;
                case Enums.本人_家族コード._8家族: return 患者一部負担金区分コード._1高齢;
                case Enums.本人_家族コード._4家族: return 患者一部負担金区分コード._3低所得;
                default: return null;
            }
        }
        private 保険種別コード? Get保険種別(I患者 患者)
        {
            var 保険者 = 患者.Get保険();
            // With no insurer, the result is null if there is no first public subsidy either, and
            // 国保 otherwise.
            if (保険者 is null)
            {
                if (患者.Get公費1() is null)
                {
                    return null;
                }
                return 保険種別コード._1国保;
            }
            // 法別 type 0公費 maps to 社保 and 39後期 to 後期高齢; every other type falls back to 国保.
            switch (保険者.Get種別())
            {
                case (Enums.法別番号Types._0公費): return 保険種別コード._2社保;
                case (Enums.法別番号Types._39後期): return 保険種別コード._7後期高齢;
                default: return 保険種別コード._1国保;
            }
        }
    }
}
