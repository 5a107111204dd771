using RPPMAN.Models.PrescriptionProtocol;

namespace RPPMAN.ViewModels.電子処方せん
{
    /// <summary>
    /// 受付中処方箋一覧画面リストデータビューモデルIF
    /// </summary>
    public interface I受付中処方箋ViewModel : IViewModel
    {
        /// <summary>
        /// 電子データ本体
        /// </summary>
        public ReceptionPrescriptionIdList Item { get; set; }

        /// <summary>
        /// 処方元医療機関名
        /// </summary>
        public string 医療機関 { get; }

        /// <summary>
        /// 処方箋ID
        /// </summary>
        public string 処方箋ID { get; }

        /// <summary>
        /// 処方引換番号
        /// </summary>
        public string 引換番号 { get; }

        /// <summary>
        /// 処方箋登録日時
        /// </summary>
        public string 処方箋登録日時 { get; }
    }
}
