using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.Models
{
	/// <summary>
	/// 担当薬局にとって便利な患者なextensionメソッド
	/// </summary>
	public static class C患者Extension
	{
		/// <summary>
		/// 患者に紐づく介護付加給付管理を取得する
		/// </summary>
		public static C介護List 介護List(this I患者 self) => ((C患者)self).介護List;
		/// <summary>
		/// 患者と同じ被保険者番号の介護付加給付管理を作成する
		/// </summary>
		public static C介護 New介護(this I患者 self) => ((C患者)self).New介護();
	}
}
