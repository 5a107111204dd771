/*
 * Per drug line, keyed by RP番号 and RP内連番, holding boolean flags for which of the first three 公費
 * and the 特殊公費 apply.
 */
namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I負担区分Record : IRecord
    {
        int RP番号 { get; }
        int RP内連番 { get; }
        bool 第一公費負担 { get; }
        bool 第二公費負担 { get; }
        bool 第三公費負担 { get; }
        bool 特殊公費負担 { get; }
    }
}
