using RPPMAN.ViewModels.Input.処方せん取込;
using System.Collections.Generic;
using System.Windows.Input;

namespace RPPMAN.ViewModels.電子処方せん
{
    /// <summary>
    /// 電子処方せん明細ダイアログビューモデルIF
    /// </summary>
    public interface I電子処方せん明細DialogViewModel : IViewModel
    {
        /// <summary>
        /// データセット
        /// </summary>
        /// <param name="prescriptionId"></param>
        /// <param name="prescriptionText"></param>
        /// <param name="dispensingResultId"></param>
        /// <param name="dispensingText"></param>
        void SetData(string prescriptionId, string prescriptionText, string dispensingResultId, string dispensingText);

        /// <summary>
        /// 処方箋ID
        /// </summary>
        public string PrescriptionId { get; }

        /// <summary>
        /// 調剤結果ID
        /// </summary>
        public string DispensingResultId { get;  }

        /// <summary>
        /// 処方箋データ行リスト
        /// </summary>
        public IEnumerable<I処方せんItemViewModel> PrescriptionItems { get; }

        /// <summary>
        /// 調剤データ行リスト
        /// </summary>
        public IEnumerable<IDispensingItemViewModel> DispensingItems { get; }

        /// <summary>
        /// ダイアログ閉じるコマンド
        /// </summary>
        public ICommand CloseCommand { get; }
    }


}
