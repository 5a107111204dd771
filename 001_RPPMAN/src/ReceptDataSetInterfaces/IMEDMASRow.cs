/*
 * Row contract for a MEDMAS record. It holds mostly string text fields and one int medcod, and
 * FindDocByName returns a related IMEDDOCRow for a given name.
 */
namespace RPPMAN.ReceptDataSetInterfaces
{
	public interface IMEDMASRow : IDataRow
	{
		string faxnum { get; set; }
		string medank { get; set; }
		string medknj { get; set; }
		string telnum { get; set; }
		string 郵便番号 { get; set; }
		string medad1 { get; set; }
		string medad2 { get; set; }
		string prefcode { get; set; }
		string kindcode { get; set; }
		string orgcode { get; set; }
		int medcod { get; set; }
		string medmem { get; set; }

		IMEDDOCRow FindDocByName(string name);
	}
}
