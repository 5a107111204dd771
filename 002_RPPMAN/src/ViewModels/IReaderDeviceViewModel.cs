/*
 * Pairs a PortName with a Caption for each entry of ReaderDeviceList.
 */
namespace RPPMAN.ViewModels
{
    public interface IReaderDeviceViewModel
    {
        string PortName { get; }
        string Caption { get; }
    }
}
