namespace RPPMAN.Models.Nsips
{
    /// <summary>
    /// Packaging direction; values follow declaration order, so order must not change.
    /// </summary>
    public enum Nsips一包化区分 {
        一包化なし,
        一包化たて,
        一包化よこ
    }
}
