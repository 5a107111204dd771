/*
 * Numbered record pairing a 薬品名称 string with a free コメント.
 */
namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I提供診療情報Record : IRecord
    {
        int 提供診療情報連番 { get; }
        string 薬品名称 { get; }
        string コメント { get; }
    }
}
