namespace RPPMAN.ViewModels.電子処方せん
{
    /// <summary>
    /// 結果リストダイアログ用処理リストデータビューモデルIF
    /// </summary>
    public interface IResultItemViewModel : IViewModel
    {
        /// <summary>
        /// 分類
        /// </summary>
        public string Kind { get; }

        /// <summary>
        /// レベル
        /// </summary>
        public string Level { get; }

        /// <summary>
        /// コード
        /// </summary>
        public string Code { get; }

        /// <summary>
        /// メッセージ
        /// </summary>
        public string Message { get; }
    }
}
