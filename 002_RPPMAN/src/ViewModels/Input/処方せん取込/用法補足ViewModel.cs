/*
 * Shows one dosage-supplement record as its category and information text, indented eight spaces
 * to match drug rows; only Parsed is overridden.
 */
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.ViewModels.Input.処方せん取込
{
    class 用法補足ViewModel : 処方せんItemViewModelBase
    {
        /// <summary>
        /// データ
        /// </summary>
        private I用法補足Record model;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public 用法補足ViewModel(I用法補足Record model, IMessenger messenger) : base(messenger)
        {
            this.model = model;
        }

        public override string Parsed
            => $"        {model.区分} {model.情報}";
    }
}
