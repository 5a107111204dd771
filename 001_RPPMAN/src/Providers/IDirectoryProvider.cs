/*
 * Supplies data and application directory paths and creates directories by name.
 */
namespace RPPMAN.Providers
{
    public interface IDirectoryProvider
    {
        string GetDataDirectory();
        string GetAppDirectory();
        void CreateDirectory(string dirname);
    }
}
