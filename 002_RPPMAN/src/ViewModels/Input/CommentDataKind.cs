namespace RPPMAN.ViewModels.Input
{
    /// <summary>コメントデータ種別。</summary>
    public enum CommentDataKind
    {
        /// <summary>文字データ。</summary>
        文字データ,
        /// <summary>年月日。</summary>
        年月日,
        /// <summary>時刻。</summary>
        時刻,
        /// <summary>数値。</summary>
        数値
    }
}
