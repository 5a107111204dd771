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
	}
}
