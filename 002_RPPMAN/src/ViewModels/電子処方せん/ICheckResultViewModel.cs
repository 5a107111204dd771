using System.Collections.Generic;

namespace RPPMAN.ViewModels.電子処方せん
{
    /// <summary>
    /// チェック結果データビューモデルIF
    /// </summary>
    public interface ICheckResultViewModel : IViewModel
    {
        /// <summary>
        /// メッセージ識別子
        /// </summary>
        public string MessageId { get; }

        /// <summary>
        /// メッセージ区分
        /// </summary>
        public string MessageCategory { get; }

        /// <summary>
        /// 医薬品（成分）名称
        /// </summary>
        public string PharmaceuticalsIngredientName { get; }

        /// <summary>
        /// 過去調剤年月日
        /// </summary>
        public string PastDate { get; }

        /// <summary>
        /// 過去医薬品名称
        /// </summary>
        public string PastPharmaceuticalName { get; }

        /// <summary>
        /// 薬剤師表示用連絡情報
        /// </summary>
        public string Message { get;}

        /// <summary>
        /// Label and text pairs shown for the row selected in the check result body.
        /// </summary>
        public IEnumerable<ICheckResultDetailItemViewModel> Details { get; }

    }
}
