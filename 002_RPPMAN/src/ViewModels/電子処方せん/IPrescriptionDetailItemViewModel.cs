namespace RPPMAN.ViewModels.電子処方せん
{
    /// <summary>
    /// 電子処方せん明細用処方箋詳細データビューモデルIF
    /// </summary>
    public interface IPrescriptionDetailItemViewModel : IViewModel
    {
        /// <summary>
        /// ラベル
        /// </summary>
        public string Label { get; }

        /// <summary>
        /// 処方箋データテキスト
        /// </summary>
        public string Text { get; }
    }
}
