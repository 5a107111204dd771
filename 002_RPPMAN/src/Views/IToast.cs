/*
 * Declares a toast that shows info messages and can be shut down.
 */
namespace RPPMAN.Views
{
    public interface IToast
    {
        void Info(string message);

        void Shutdown();
    }
}
