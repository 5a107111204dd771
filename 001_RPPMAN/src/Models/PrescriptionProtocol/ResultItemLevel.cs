using RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// Severity of a result item; None means no problem.
    /// </summary>
    public enum ResultItemLevel
    {
        None,
        Warning,
        Error,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        正常 = None,
        異常 = Warning,
        エラー = Error,
    }
}
