namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// 口頭同意区分
    ///
    /// 口頭等による説明が不要、かつ口頭等による説明の同意がいずれも行われていない場合に送信する。
    /// 資格確認検索時の処方箋券面表示項目確認時に要指定。
    /// </summary>
    public enum 口頭同意区分
    {
        /// <summary>
        /// Oral consent codes sent with the request.
        /// </summary>
        口頭等による同意なし = 0,
        口頭等による同意あり = 1,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        Checked = 口頭等による同意あり,
        Unchecked = 口頭等による同意なし,
    }
}
