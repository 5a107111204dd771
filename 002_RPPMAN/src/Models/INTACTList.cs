/*
 * Ties INTACTItem rows to the INTACT master table and the INTSUB sub table through the shared
 * loader, and finds rows by actid.
 */
using System.Collections.Generic;

namespace RPPMAN.Models {
	class INTACTList : MasterAndSubList<INTACTList, INTACTItem> {
		internal override string MasterTableName { get { return "INTACT"; } }

		internal override string SubTableName { get { return "INTSUB"; } }

		/// <summary>
		/// Returns the sub-table matches when there are any, and otherwise the master matches.
		/// </summary>
		internal static IEnumerable<INTACTItem> FindAllByActID(int actid) {
			return FindAllItem((item) => {
				return (item.actid == actid);
			});
		}
	}

	class INTACTItem {
		public int code { get; set; }
		public int actid { get; set; }
		public int id { get; set; }
		public string item3 { get; set; }
		public string item4 { get; set; }
		public string item5 { get; set; }
		public string item6 { get; set; }
		public string item7 { get; set; }
	}
}
