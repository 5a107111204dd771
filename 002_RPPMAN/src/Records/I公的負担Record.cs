namespace RPPMAN.Records
{
    /// <summary>
    /// 区分:12 保険者負担レコードまたは公費レコードとして使えることを表すインターフェイスです
    /// </summary>
    public interface I公的負担Record
    {
        /// <summary>
        /// ３９．処方箋受付回数を取得または設定します
        /// </summary>
        int 処方箋受付回数 { get; }

        /// <summary>
        /// ３５．合計点数を取得および設定します
        /// </summary>
        int 合計点数 { get; }
    }
}
