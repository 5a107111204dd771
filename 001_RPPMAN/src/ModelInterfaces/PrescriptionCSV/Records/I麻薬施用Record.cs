/*
 * Record contract holding 免許番号, 患者住所 and 患者電話番号 strings.
 */
namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I麻薬施用Record : IRecord
    {
        string 免許番号 { get; }
        string 患者住所 { get; }
        string 患者電話番号 { get; }
    }
}
