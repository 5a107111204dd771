/*
 * Record contract giving 患者負担率 and 保険給付率 as two separate integers.
 */
namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface I負担_給付率Record : IRecord
    {
        int 患者負担率 { get; }
        int 保険給付率 { get; }
    }
}
