/*
 * Record contract giving a version string and an Is処方せん flag.
 */
namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    public interface IVersionRecord : IRecord
    {
        string Version { get; }
        bool Is処方せん { get; }
    }
}
