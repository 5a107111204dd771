/*
 * Row contract for RPPSTMINFO records. Each row is owned by an IRPPSTMBYOINRow, reached back
 * through RPPSTMBYOINRow, and holds IRPPSTMPHYRow children. seizai_days and 全体日数 may be empty and
 * are tested with their Is…Null methods.
 */
using RPPMAN.Enums;

namespace RPPMAN.ReceptDataSetInterfaces
{
	public interface IRPPSTMINFORow : IDataRow
	{
		IRPPSTMPHYRow[] GetRPPSTMPHYRows();			

		string chkk1 { get; set; }
		string chkk2 { get; set; }
		int days { get; set; }
		int hoken_only { get; set; }
		short i_patcod { get; set; }
		string jikan { get; set; }
		int join_prev { get; set; }
		string keyi { get; set; }
		string mermo { get; set; }
		string part1 { get; set; }
		string part2 { get; set; }
		string print_memo { get; set; }
		IRPPSTMBYOINRow RPPSTMBYOINRow { get; }
		int seizai_days { get; set; }
		string taketime { get; set; }
		string taketimes { get; set; }
		string tokei { get; set; }
		string tukinuketen { get; set; }
		int 全体日数 { get; set; }
		string zain { get; set; }
		string takemode { get; set; }
		int infocode { get; set; }

		bool Isseizai_daysNull();
		bool Is全体日数Null();

		/// <summary>
		/// Reads or writes one char per ZainTypes value, so callers pass the enum rather than a
		/// position.
		/// </summary>
		char GetZain(ZainTypes 剤形);
		void SetZain(ZainTypes 剤形, char v);
	}
}
