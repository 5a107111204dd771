namespace RPPMAN.ViewModels.電子処方せん
{
    /// <summary>
    /// 電子処方せん明細用調剤データビューモデルIF
    /// </summary>
    public interface IDispensingItemViewModel : IViewModel
    {
        /// <summary>
        /// RP番号
        /// </summary>
        public string RP番号 { get; }

        /// <summary>
        /// 調剤データテキスト
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// 追加か
        /// </summary>
        public bool IsAdditional { get; }
    }
}
