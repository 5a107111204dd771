/*
 * Keeps field 1 unparsed as the string レセプト種別; a missing field gives string.Empty.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
	public class レセプト種別Record : Iレセプト種別Record
	{
		public レセプト種別Record(RecordFields fields)
		{
			this.レセプト種別 = fields[1];
		}

		public string レセプト種別 { get; private set; }
	}
}
