/*
 * Row contract for RPPSTMPHY records, the lowest level of the row chain. Each row points back to
 * its IRPPSTMINFORow and has no child lists of its own.
 */
namespace RPPMAN.ReceptDataSetInterfaces
{
	public interface IRPPSTMPHYRow : IDataRow
	{
		IRPPSTMINFORow RPPSTMINFORow { get; }

		string heft { get; set; }
		string ippanname { get; set; }
		bool is_ippan { get; set; }
		int itacode { get; set; }
		string knpplus { get; set; }
		int kouflag { get; set; }
		string kouhatu_code { get; set; }
		int phycode { get; set; }
		int p_patcod { get; set; }
		int sidcode { get; set; }
		string yakcost { get; set; }
		string yakname { get; set; }
		int yakrate { get; set; }
		int yakrule { get; set; }
		string yakunit { get; set; }
	}
}
