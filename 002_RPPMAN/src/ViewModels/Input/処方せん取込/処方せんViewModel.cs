/*
 * Represents the header row of an imported prescription. Parsed shows the issue date, institution
 * and doctor as read from the CSV, while Selected shows the values in EditData that the user picks
 * in an edit dialog. Validate records an error when no institution or doctor is chosen, when a
 * matching prescription was already received today, or when a refill lacks its use number.
 * ExecuteEdit opens the dialog inside a dependency-injection scope and copies edits back only on a
 * true result, then refreshes Selected and revalidates.
 */
namespace RPPMAN.ViewModels.Input.処方せん取込
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CommunityToolkit.Mvvm.DependencyInjection;
    using CommunityToolkit.Mvvm.Messaging;
    using RPPMAN.ModelInterfaces;
    using RPPMAN.ModelInterfaces.PrescriptionCSV;
    using RPPMAN.Views.Input;
    using SimpleInjector;
    using SimpleInjector.Lifestyles;
    using Util = RPPMAN.Util;

    /// <summary>
    /// 処方せんレコードViewModel
    /// </summary>
    public class 処方せんViewModel : 処方せんItemViewModelBase
    {
        private readonly IPrescriptionCSV model;
        private readonly Func<I処方せん行編集Dialog> createDialog;
        private readonly IEnumerable<I処方せん> 既存処方せんList;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public 処方せんViewModel(
            IPrescriptionCSV model,
            Func<I処方せん行編集Dialog> createDialog,
            IEnumerable<I処方せん> 既存処方せんList,
            IMessenger messenger)
            : base(messenger)
        {
            this.model = model;
            this.createDialog = createDialog;
            this.既存処方せんList = 既存処方せんList;

            // Validating at construction shows missing selections before any edit.
            this.Validate();
        }

        /// <inheritdoc />
        public override string Parsed => string.Format(
            "{0}\n{1}\n{2}",
            this.Parsed交付,
            this.Parsed医療機関,
            this.Parsed医師);

        /// <inheritdoc />
        public override string Selected => string.Format(
                "{0}\n{1}\n{2}",
                this.Selected交付,
                this.Selected医療機関,
                this.Selected医師);

        private string Parsed交付
        {
            get
            {
                // Whenever 分割回数 has a value, 分割回.Value is read too; for example 3 and 2 give
                // "分割指示:3分割中2回目". Without 分割回数 the text is empty and the line ends in a space.
                var bunkai = this.model.分割回数.HasValue ? string.Format(
                    "分割指示:{0}分割中{1}回目",
                    this.model.分割回数.Value,
                    this.model.分割回.Value) : "";
                // The expiry date appears only when 使用期限年月日 has a value.
                return this.model.使用期限年月日.HasValue ? string.Format(
                    "交付:{0} 期限:{1} {2}",
                    Util.DateToShortString(this.model.処方せん交付年月日),
                    Util.DateToShortString(this.model.使用期限年月日.Value),
                    bunkai)
                    : string.Format(
                    "交付:{0} {1}",
                    Util.DateToShortString(this.model.処方せん交付年月日),
                    bunkai);
            }
        }

        /// <summary>
        /// The first two values each appear twice: default formatting first, then with the D
        /// specifier inside the parentheses, joined by a hyphen.
        /// </summary>
        private string Parsed医療機関 => string.Format(
            "{0}{1}({0:D}-{1:D}){2} {3} {4} {5} {6}",
            this.model.医療機関都道府県,
            this.model.医療機関コード種別,
            this.model.医療機関コード,
            this.model.医療機関名称,
            this.model.医療機関郵便番号,
            this.model.医療機関所在地,
            this.model.医療機関電話番号);

        private string Parsed医師
        {
            get
            {
                var siryo = string.Empty;
                // A numeric department code is preferred; the department name is used only when
                // the code is absent.
                if (this.model.診療科コード.HasValue)
                {
                    siryo = this.model.診療科コード.Value.ToString();
                }
                else
                {
                    siryo = this.model.診療科名;
                }

                return string.Format(
                    "{0} {1} {2} ({3})",
                    siryo,
                    this.model.医師コード,
                    this.model.医師漢字氏名,
                    this.model.医師カナ氏名);
            }
        }

        private string Selected交付
        {
            get
            {
                var kahenhin = this.model.EditData.後発品変更不可 ? "後発品への変更不可" : "";
                // The split text appears only for the 分割指示 kind, and then reads both 分割指示回数 and
                // 分割回 through Value.
                var bunkai = this.model.EditData.指示種別 == Enums.指示種別コード.分割指示
                    ? string.Format(
                        "分割指示:{0}分割中{1}回目",
                        this.model.EditData.分割指示回数.Value,
                        this.model.EditData.分割回.Value)
                    : "";
                return string.Format(
                    "交付:{0} {1} {2}",
                    Util.DateToShortString(this.model.EditData.処方日),
                    kahenhin,
                    bunkai);
            }
        }

        private string Selected医療機関
        {
            get
            {
                return this.Is医療機関Selected
                    ? string.Format(
                    "{0} {1}",
                    this.model.EditData.医療機関.ID,
                    this.model.EditData.医療機関.名称)
                    : "医療機関を選択してください";
            }
        }

        private bool Is医療機関Selected
        {
            get
            {
                // The lifted comparison is false when the institution is null, so both a null
                // institution and an ID of 0 or less count as not selected.
                return this.model.EditData.医療機関?.ID > 0;
            }
        }

        private string Selected医師
        {
            get
            {
                return this.Is医師Selected
                    ? string.Format(
                    "{0} {1}",
                    this.model.EditData.医師.ID.doccode,
                    this.model.EditData.医師.氏名)
                    : "医師を選択してください";
            }
        }

        private bool Is医師Selected
        {
            get
            {
                // The null-conditional chain makes a missing doctor, a missing ID or a doccode of
                // 0 or less all count as not selected.
                return this.model.EditData.医師?.ID?.doccode > 0;
            }
        }

        private bool Is受付済
        {
            get
            {
                // These guards also keep IsSame from dereferencing a null institution or doctor in
                // EditData.
                if (!this.Is医療機関Selected)
                {
                    return false;
                }

                if (!this.Is医師Selected)
                {
                    return false;
                }

                // A null list skips the duplicate check entirely.
                if (this.既存処方せんList == null)
                {
                    return false;
                }

                return this.既存処方せんList.Any(
                    f => this.IsSame(f));
            }
        }

        private bool IsSame(I処方せん other)
        {
            // The comparison is exact: a null 調剤日 never matches, and only a value equal to
            // DateTime.Today (midnight today) does.
            var 調剤日 = other.処方せん受付?.調剤日;
            var 本日 = DateTime.Today;
            if (調剤日 != 本日)
            {
                return false;
            }

            if (other.医療機関.ID != this.model.EditData.医療機関.ID)
            {
                return false;
            }

            if (other.医師.ID.doccode != this.model.EditData.医師.ID.doccode)
            {
                return false;
            }

            // The lifted equality treats two null patient IDs as equal, so a missing patient on
            // both sides still matches.
            var 患者ID = other.処方せん受付?.患者?.ID;
            if (患者ID != this.model.EditData.処方せん受付?.患者?.ID)
            {
                return false;
            }

            return true;
        }

        private bool Need分割回
        {
            get
            {
                // Only a refill (リフィル) whose 分割回 is null needs the use number entered.
                if (this.model.EditData.指示種別 != Enums.指示種別コード.リフィル)
                {
                    return false;
                }

                return this.model.EditData.分割回 == null;
            }
        }

        internal void Validate()
        {
            // Errors are keyed by the names "医療機関" and "医師" produced by nameof, so bindings on
            // those names show them.
            this.ClearError(nameof(this.model.EditData.医療機関));
            if (!this.Is医療機関Selected)
            {
                this.SetError("医療機関を選択してください", nameof(this.model.EditData.医療機関));
            }

            this.ClearError(nameof(this.model.EditData.医師));
            if (!this.Is医師Selected)
            {
                this.SetError("医師を選択してください", nameof(this.model.EditData.医師));
            }

            // The "処方せん" key is shared by the already-received and refill checks and is cleared
            // once for both.
            this.ClearError("処方せん");
            if (this.Is受付済)
            {
                this.SetError("この処方せんは受付済です", "処方せん");
            }

            if (this.Need分割回)
            {
                this.SetError("リフィル処方せんです\n何回目の使用か入力してください", "処方せん");
            }

            // Announcing HasErrors makes the base handler refresh ToolTip.
            this.OnPropertyChanged(nameof(this.HasErrors));
        }

        protected override void ExecuteEdit()
        {
            // The scope opens before createDialog runs, so scoped services resolve inside it. The
            // form is disposed first, then the scope.
            using (ThreadScopedLifestyle.BeginScope(Ioc.Default.GetService<Container>()))
            using (var form = this.createDialog())
            {
                form.PrescriptionFile = this.model;
                form.LoadFromModel(this.model.EditData);
                // Only a true result writes back and revalidates; any other result leaves this
                // code's EditData untouched.
                if (form.ShowDialog() == true)
                {
                    form.SaveToModel(this.model.EditData);
                    this.OnPropertyChanged(nameof(this.Selected));
                    this.Validate();
                }
            }
        }
    }
}
