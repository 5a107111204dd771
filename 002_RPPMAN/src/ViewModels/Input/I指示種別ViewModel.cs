/*
 * Wraps one 指示種別コード and redeclares ToString as part of the contract.
 */
using RPPMAN.Enums;

namespace RPPMAN.ViewModels.Input
{
    public interface I指示種別ViewModel
    {
        指示種別コード Code { get; }

        string ToString();
    }
}
