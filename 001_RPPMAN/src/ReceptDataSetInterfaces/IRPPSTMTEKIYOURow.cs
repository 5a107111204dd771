/*
 * Row contract for RPPSTMTEKIYOU records, an int id and comment text, reached through
 * IRPPSTMHISTRow.GetRPPSTMTEKIYOURows.
 */
namespace RPPMAN.ReceptDataSetInterfaces
{
	public interface IRPPSTMTEKIYOURow : IDataRow
	{
		string comment { get; set; }
		int id { get; set; }
	}
}
