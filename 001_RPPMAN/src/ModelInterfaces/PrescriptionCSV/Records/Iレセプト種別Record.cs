/*
 * Record contract exposing a single string, レセプト種別, with no parsing.
 */
namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface Iレセプト種別Record : IRecord
    {
        string レセプト種別 { get; }
    }
}
