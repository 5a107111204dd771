namespace RPPMAN.ModelInterfaces.PrescriptionCSV.Records
{
    /// <summary>
    /// One parsed line of a prescription CSV file; each record kind adds its own fields.
    /// </summary>
    public interface IRecord
    {
    }
}
