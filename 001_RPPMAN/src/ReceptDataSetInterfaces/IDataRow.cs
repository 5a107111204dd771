/*
 * Minimal row abstraction whose only operation is Delete.
 */
namespace RPPMAN.ReceptDataSetInterfaces
{
    public interface IDataRow
    {
        void Delete();
    }
}
