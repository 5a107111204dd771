/*
 * Wraps one Nsips一包化区分 value offered through Nsips一包化方向List.
 */
using RPPMAN.Models.Nsips;

namespace RPPMAN.ViewModels
{
    public interface INsips一包化方向ViewModel
    {
        Nsips一包化区分 一包化方向 { get; }
    }
}
