using System;

namespace RPPMAN.Enums {
	/// <summary>
	/// 表番号5 公費除外区分出力順序表（医科歯科）
	/// </summary>
	/// <remarks>
	/// 表番号4 公費除外区分出力順序表（調剤）
	/// と同じ
	/// </remarks>
	[Flags]
	public enum 公費除外Flags : int {
		/// <summary>
		/// Bits combine: 第一公費 | 第三公費 is 5, and NONE is the empty set.
		/// </summary>
		NONE = 0,
		第一公費 = 1,
		第二公費 = 2,
		第三公費 = 4,
		第四公費 = 8,
		// The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
		None = NONE,
		First = 第一公費,
		Second = 第二公費,
		Third = 第三公費,
		Fourth = 第四公費,
		公費1適用外 = 第一公費,
		公費2適用外 = 第二公費,
		公費3適用外 = 第三公費,
		公費4適用外 = 第四公費,
		F公費除外_1 = 第一公費,
		F公費除外_2 = 第二公費,
		F公費除外_3 = 第三公費,
		F公費除外_4 = 第四公費,
	}
}
