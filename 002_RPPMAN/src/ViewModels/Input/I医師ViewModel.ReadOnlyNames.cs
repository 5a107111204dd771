/*
 * Contract for doctor list entries: row-backed identity and name getters, plus settable department
 * code and name.
 */
using RPPMAN.ReceptDataSetInterfaces;
namespace RPPMAN.ViewModels.Input
{
    public interface I医師ViewModel : IViewModel
    {
        IMEDDOCRow Row { get; }
        int 医療機関ID { get; }
        string ID { get; }
        string フリガナ { get; }
        string 医師名 { get; }

        string 診療科コード { get; set; }
        string 診療科名 { get; set; }
    }
}
