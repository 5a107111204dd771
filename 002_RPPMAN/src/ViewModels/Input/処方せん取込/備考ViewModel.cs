/*
 * Wraps a remarks record from the prescription CSV, showing its kind and text joined by a space as
 * the parsed line; it keeps the base's empty Selected text and its no-op edit.
 */
namespace RPPMAN.ViewModels.Input.処方せん取込
{
    using CommunityToolkit.Mvvm.Messaging;
    using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

    /// <summary>
    /// 備考レコードViewModel
    /// </summary>
    internal class 備考ViewModel : 処方せんItemViewModelBase
    {
        private I備考Record model;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public 備考ViewModel(
            I備考Record model,
            IMessenger messenger)
            : base(messenger)
        {
            this.model = model;
        }

        /// <inheritdoc />
        public override string Parsed => string.Format(
            "{0} {1}",
            this.model.種別,
            this.model.備考);
    }
}
