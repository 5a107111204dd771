/*
 * Record contract whose only member, 総使用回数, is a plain integer count.
 */
namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface Iリフィル処方箋情報Record : IRecord
    {
        int 総使用回数 { get; }
    }
}
