/*
 * One int Code option whose IsEnabled the caller can also set.
 */
namespace RPPMAN.ViewModels
{
    public interface I地域支援体制加算ViewModel
    {
        int Code { get; }
        bool IsEnabled { get; set; }
    }
}
