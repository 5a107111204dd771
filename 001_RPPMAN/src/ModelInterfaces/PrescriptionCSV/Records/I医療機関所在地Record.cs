/*
 * Record contract holding 郵便番号 and 所在地 as two separate strings.
 */
namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I医療機関所在地Record : IRecord
    {
        string 郵便番号 { get; }
        string 所在地 { get; }
    }
}
