/*
 * A comment category that exposes its コメントコード entries as CodeList.
 */
using System.Collections.Generic;

namespace RPPMAN.ViewModels.Input
{
    public interface ICommentCategoryViewModel
    {
        IEnumerable<IコメントコードViewModel> CodeList { get; }
    }
}
