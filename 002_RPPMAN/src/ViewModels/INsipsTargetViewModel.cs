/*
 * Extends INsipsTarget with a read-only Folder and four per-entry commands, Up, Down, Open and
 * Delete, for list binding.
 */
using System.Windows.Input;
using RPPMAN.Models.Nsips;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.ViewModels
{
    public interface INsipsTargetViewModel : INsipsTarget
    {
        string Folder { get; }

        ICommand UpCommand { get; }
        ICommand DownCommand { get; }
        ICommand OpenCommand { get; }
        ICommand DeleteCommand { get; }
    }
}
