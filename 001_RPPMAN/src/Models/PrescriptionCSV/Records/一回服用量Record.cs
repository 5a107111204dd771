/*
 * Reads RP番号 and RP内連番 with int.Parse, which throws on bad input, keeps 一回服用量 as text, and leaves
 * 一日服用回数 null when field 4 is not an integer.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
	public class 一回服用量Record : I一回服用量Record
	{
		public 一回服用量Record(RecordFields fields)
		{
			this.RP番号 = int.Parse(fields[1]);
			this.RP内連番 = int.Parse(fields[2]);
			this.一回服用量 = fields[3];
			this.一日服用回数 = int.TryParse(fields[4], out var intValue) ? intValue : default(int?);
		}

		public int RP番号 { get; private set; }
		public int RP内連番 { get; private set; }
		public string 一回服用量 { get; private set; }
		public int? 一日服用回数 { get; private set; }
	}
}
