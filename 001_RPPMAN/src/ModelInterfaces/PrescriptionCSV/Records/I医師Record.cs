/*
 * Record contract with a doctor コード plus kana and kanji name strings.
 */
namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I医師Record : IRecord
    {
        string コード { get; }
        string カナ氏名 { get; }
        string 漢字氏名 { get; }
    }
}
