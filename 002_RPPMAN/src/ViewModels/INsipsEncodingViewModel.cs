/*
 * Exposes one NsipsEncodeMode per entry of the encoding option list.
 */
using RPPMAN.Models.Nsips;

namespace RPPMAN.ViewModels
{
    public interface INsipsEncodingViewModel
    {
        NsipsEncodeMode Mode { get; }
    }
}
