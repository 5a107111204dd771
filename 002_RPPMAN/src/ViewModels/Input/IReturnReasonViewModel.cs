/*
 * Read-only strings for one Reasons entry: 返戻事由コード, 返戻理由 and 補足事項.
 */
namespace RPPMAN.ViewModels.Input
{
    public interface IReturnReasonViewModel
    {
        string 返戻事由コード { get; }
        string 返戻理由 { get; }
        string 補足事項 { get; }
    }
}
