/*
 * Shows one drug-supplement record as category and information, indented twelve spaces, four more
 * than drug and dosage-supplement rows; only Parsed is overridden.
 */
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.ViewModels.Input.処方せん取込
{
    public class 薬品補足ViewModel : 処方せんItemViewModelBase
    {
        /// <summary>
        /// データ
        /// </summary>
        private I薬品補足Record model;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public 薬品補足ViewModel(I薬品補足Record model, IMessenger messenger) : base(messenger)
        {
            this.model = model;
        }

        public override string Parsed
            => $"            {model.区分} {model.情報}";
    }
}
