/*
 * Checkable row wrapping one I受付, with its display fields as read-only strings.
 */
using RPPMAN.ModelInterfaces;

namespace RPPMAN.ViewModels.Input
{
    public interface INsips受付ViewModel
    {
        I受付 受付 { get; }

        bool IsChecked { get; set; }
        string 調剤日 { get; }
        string 患者名 { get; }
        string 病院名 { get; }
        string 医師名 { get; }
    }
}
