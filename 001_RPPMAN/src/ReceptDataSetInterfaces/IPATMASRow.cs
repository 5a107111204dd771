/*
 * Extends IPersonRow with PATMAS fields, including a confirm_date that is tested or cleared
 * through its Null pair. GetRPPSTMHISTRows returns the related IRPPSTMHISTRow rows.
 */
using System;

namespace RPPMAN.ReceptDataSetInterfaces
{
	public interface IPATMASRow : IPersonRow, IDataRow
	{
		string mermo { get; set; }
		int patcod { get; set; }
		int sabun { get; set; }
		DateTime confirm_date { get; set; }
		int confirm_result { get; set; }
		bool 高齢者負担割合確認済 { get; set; }		
		bool 先発品印字 { get; set; }
		string Comment { get; set; }

		bool IspapcodNull();
		bool Isconfirm_dateNull();
		void Setconfirm_dateNull();
		IRPPSTMHISTRow[] GetRPPSTMHISTRows();
		/// <summary>
		/// RowState and Table expose the System.Data state of the row and the DataTable that owns
		/// it.
		/// </summary>
		System.Data.DataRowState RowState { get; }
		System.Data.DataTable Table { get; }
	}
}
