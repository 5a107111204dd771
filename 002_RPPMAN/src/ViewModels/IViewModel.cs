/*
 * Base view-model contract: change, changing and validation-error notification, plus a read-only
 * Token.
 */
using System.ComponentModel;

namespace RPPMAN.ViewModels
{
    public interface IViewModel : INotifyDataErrorInfo, INotifyPropertyChanged, INotifyPropertyChanging
    {
        string Token { get; }
    }
}
