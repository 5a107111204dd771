/*
 * Editable view of one IMEDDOCRow. Row, 医療機関ID and ID are read-only; フリガナ, 医師名 and the 診療科 fields
 * are settable.
 */
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.ViewModels.Input
{
    public interface I医師ViewModel
        : IViewModel
    {
        IMEDDOCRow Row { get; }

        int 医療機関ID { get; }

        string ID { get; }
        string フリガナ { get; set; }
        string 医師名 { get; set; }
        string 診療科コード { get; set; }
        string 診療科名 { get; set; }
    }
}
