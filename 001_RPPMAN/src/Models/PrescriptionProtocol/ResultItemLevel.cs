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
        Error
    }
}
