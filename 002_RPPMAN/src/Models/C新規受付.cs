using RPPMAN.ModelInterfaces;

namespace RPPMAN.Models
{
    /// <summary>
    /// The empty line a patient's reception grid shows for adding a reception. It stands on a row
    /// of its own that is never put into the table, so it has no stmcode and its ID reads -1; the
    /// reception list keeps it last when sorting.
    /// </summary>
    internal class C新規受付 : C受付
    {
        internal C新規受付(IModelSet modelset) : base(modelset)
        {
        }
    }
}
