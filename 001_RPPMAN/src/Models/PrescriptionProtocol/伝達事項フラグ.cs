namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// 伝達事項フラグ.
    /// <para>
    /// 引数有、処方せん詳情報閲覧フラグ =1、伝達情報閲覧フラグ=1の場合必須。
    /// </para>
    /// </summary>
    public enum 伝達事項フラグ
    {
        /// <summary>
        /// Values 1 and 2 are protocol codes, not booleans.
        /// </summary>
        次の診療までに医師に伝達したい事項無し = 1,
        次の診療までに医師に伝達したい事項有り = 2
    }
}
