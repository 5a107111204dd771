namespace RPPMAN.Models.Nsips
{
    /// <summary>
    /// Packaging direction; values follow declaration order, so order must not change.
    /// </summary>
    public enum Nsips一包化区分 {
        一包化なし,
        一包化たて,
        一包化よこ,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        Any = 一包化なし,
        たて = 一包化たて,
        よこ = 一包化よこ,
    }
}
