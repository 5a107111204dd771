/*
 * Represents one dispensing (剤) row of an imported prescription. Parsed formats the CSV dosage
 * form, usage and quantity, and Selected formats the edited form, usage, quantity and total days.
 * ExecuteEdit loads EditData into a Windows Forms dialog and, only on OK, saves it back, refreshes
 * Selected and re-announces HasErrors.
 */
namespace RPPMAN.ViewModels.Input.処方せん取込
{
    using System;
    using System.Windows.Forms;
    using CommunityToolkit.Mvvm.Messaging;
    using RPPMAN.ModelInterfaces.PrescriptionCSV;
    using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
    using RPPMAN.Views.Input;

    /// <summary>
    /// 剤情報レコードViewModel
    /// </summary>
    public class 剤ViewModel : 処方せんItemViewModelBase
    {
        private readonly I剤情報 model;
        private readonly Func<I調剤行編集Dialog> createDialog;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public 剤ViewModel(
            I剤情報 model,
            Func<I調剤行編集Dialog> createDialog,
            IMessenger messenger)
            : base(messenger)
        {
            this.model = model;
            this.createDialog = createDialog;
        }

        /// <inheritdoc />
        public override string Parsed
        {
            get
            {
                // 剤形名称が入ってる場合その文字列を使うように
                var drug_formu = this.model.剤形区分.ToString();
                // For その他 the free-text 剤形名称 replaces the enum name.
                if (this.model.剤形区分 == 剤形区分コード.その他)
                {
                    drug_formu = this.model.剤形名称;
                }

                // With a total, the per-split quantity and the total are joined by D; for example
                // 5 and 14 give "数量:5D14". Otherwise the plain 調剤数量 is shown. Both texts begin
                // with four spaces.
                if (this.model.総調剤数量.HasValue)
                {
                    return string.Format(
                        "    {0} {1} 数量:{2}D{3}",
                        drug_formu,
                        this.model.用法名称,
                        this.model.分割回ごと調剤数量,
                        this.model.総調剤数量);
                }

                return string.Format(
                    "    {0} {1} 数量:{2}",
                    drug_formu,
                    this.model.用法名称,
                    this.model.調剤数量);
            }
        }

        /// <inheritdoc />
        public override string Selected =>
            this.model.EditData.全体日数 > 0 ? string.Format(
                "{0} {1} {2}D{3}",
                this.model.EditData.処方.剤形.宣言名(),
                this.model.EditData.処方.用法,
                this.model.EditData.処方せん上の数量,
                this.model.EditData.全体日数)
            : string.Format(
                "{0} {1} {2}",
                this.model.EditData.処方.剤形.宣言名(),
                this.model.EditData.処方.用法,
                this.model.EditData.処方せん上の数量);

        private void Validate()
        {
            // Records no errors itself; it only re-announces HasErrors, so the base handler
            // refreshes ToolTip.
            this.OnPropertyChanged(nameof(this.HasErrors));
        }

        protected override void ExecuteEdit()
        {
            // The using declaration disposes the dialog when the method returns, whatever the
            // result.
            using var form = this.createDialog();
            form.LoadFromModel(this.model.EditData);
            if (form.ShowDialog() == DialogResult.OK)
            {
                form.SaveToModel(this.model.EditData);
                this.OnPropertyChanged(nameof(this.Selected));
                this.Validate();
            }
        }
    }
}
