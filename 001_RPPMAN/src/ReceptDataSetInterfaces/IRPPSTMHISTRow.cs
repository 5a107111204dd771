/*
 * Row contract for RPPSTMHIST records. Each row repeats the IPersonRow fields and points back to
 * its IPATMASRow through PATMASRow. It is the parent of IRPPSTMBYOINRow rows, which lead on to
 * INFO and then PHY rows, and it also owns a second child list of IRPPSTMTEKIYOURow rows.
 */
using RPPMAN.Enums;
using System;

namespace RPPMAN.ReceptDataSetInterfaces
{
	public interface IRPPSTMHISTRow : IPersonRow, IDataRow
	{
		IRPPSTMBYOINRow[] GetRPPSTMBYOINRows();
		IRPPSTMTEKIYOURow[] GetRPPSTMTEKIYOURows();

		int collected_amount { get; set; }
		string manual { get; set; }
		int patcod { get; set; }
		IPATMASRow PATMASRow { get; }
		int stmcode { get; set; }
		string stmday { get; set; }
		string timfg { get; set; }
		int 先発理由code { get; set; }
		string 先発理由text { get; set; }
		string 時間加算日時 { get; set; }
		string info { get; set; }
		string yakpaychk { get; set; }
		string tenchk { get; set; }
		string yakpay { get; set; }
		string sidomax { get; set; }
		string hounisu { get; set; }
		string hutan { get; set; }
		string pbchk { get; set; }
		string nsips_code { get; set; }

		bool TryGet調剤日(out DateTime result);
		/// <summary>
		/// Sets the flag chosen by a DpaychkTypes value to v.
		/// </summary>
		void SetDpaychk(DpaychkTypes t, bool v);
	}
}
