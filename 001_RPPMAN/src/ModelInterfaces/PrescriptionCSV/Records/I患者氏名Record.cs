/*
 * Record contract with a patient コード plus kanji and kana names.
 */
namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I患者氏名Record : IRecord
    {
        string コード { get; }
        string 漢字氏名 { get; }
        string カナ氏名 { get; }
    }
}
