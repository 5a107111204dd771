/*
 * Record contract with 電話番号, FAX番号 and その他連絡先 as strings.
 */
namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I医療機関電話Record : IRecord
    {
        string 電話番号 { get; }
        string FAX番号 { get; }
        string その他連絡先 { get; }
    }
}
