/*
 * Pairs a コメントコード value with its CommentDataKind.
 */
using RPPMAN.Enums;

namespace RPPMAN.ViewModels.Input
{
    public interface IコメントコードViewModel
    {
        コメントコード Code { get; }
        CommentDataKind DataKind { get; }
    }
}
