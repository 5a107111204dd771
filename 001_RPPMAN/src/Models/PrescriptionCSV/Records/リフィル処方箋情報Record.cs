/*
 * Holds field 1 as 総使用回数; int.Parse throws on an empty or non-numeric field.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
	public class リフィル処方箋情報Record : Iリフィル処方箋情報Record
	{
		public リフィル処方箋情報Record(RecordFields fields)
		{
			this.総使用回数 = int.Parse(fields[1]);
		}

		public int 総使用回数 { get; }
	}
}
