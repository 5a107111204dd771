/*
 * Row contract for RPPSTMBYOIN records, which sit between a parent IRPPSTMHISTRow and their
 * IRPPSTMINFORow children. They also carry links to MEDMAS and MEDDOC rows.
 */
using System;

namespace RPPMAN.ReceptDataSetInterfaces
{
	public interface IRPPSTMBYOINRow : IDataRow
	{
		IRPPSTMHISTRow RPPSTMHISTRow { get; }
		IMEDDOCRow MEDDOCRowParent { get; set; }

		IRPPSTMINFORow[] GetRPPSTMINFORows();

		string outdate { get; set; }
		int 指示種別 { get; set; }
		int 分割回 { get; set; }
		int 分割指示回数 { get; set; }
		bool 後発品変更不可 { get; set; }
		string chkfg_1 { get; set; }
		short b_patcod { get; set; }
		string medname { get; set; }
		int paycode { get; set; }
		string docname { get; set; }
		IMEDMASRow MEDMASRow { get; set; }
		int medcode { get; set; }
		int doccode { get; set; }
		string 疑義照会結果 { get; set; }

		/// <summary>
		/// 分割回 and 分割指示回数 may be empty. Clear them with these setters, and test them with the
		/// matching Is…Null methods before reading.
		/// </summary>
		void Set分割指示回数Null();
		void Set分割回Null();
		bool TryGet処方日(out DateTime result);
		bool Is分割指示回数Null();
		bool Is分割回Null();
	}
}
