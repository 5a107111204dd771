
namespace RPPMAN.Models.Nsips
{
    /// <summary>
    /// Update kinds are written by their letter code; declaration order gives the numbers, so order
    /// must not change.
    /// </summary>
    public enum Nsips更新区分
    {
        /// <summary>
        /// 新規(追加)
        /// </summary>
        [CodeText("A")]
        新規,
        /// <summary>
        /// 更新(修正)
        /// </summary>
        [CodeText("U")]
        更新,
        /// <summary>
        /// 削除
        /// </summary>
        [CodeText("D")]
        削除,
        /// <summary>
        /// 再送信
        /// </summary>
        [CodeText("P")]
        再送信,
        /// <summary>
        /// 一括送信
        /// </summary>
        [CodeText("B")]
        一括送信
    }
}
