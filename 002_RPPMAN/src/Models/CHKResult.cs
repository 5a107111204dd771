using RPPMAN.Enums;

namespace RPPMAN.Models {

	/// <summary>
	/// 集計結果基底クラス
	/// </summary>
	internal abstract class CHKResult {

		// プロパティ
		internal abstract float PAGE_WIDTH {
			get;
		}

		// メソッド
		/// <summary>
		/// 集計
		/// </summary>
		internal abstract void Calc(CHKModel model, 改定 改定);
		/// <summary>
		/// CSV書き込み
		/// </summary>
		internal abstract void WriteCSV(CSV csv);
	}
}
