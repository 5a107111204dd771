/*
 * Let passes its receiver to func unchanged, even when null, and returns func's result.
 */
using System;

namespace RPPMAN.Models.資格確認
{
	/// <summary>
	/// 値を関数に渡して、その結果を返す。x?.Let(v => ...) の形で、値があるときだけ変換する
	/// </summary>
	public static class LetExtension
	{
		public static TResult Let<T, TResult>(this T self, Func<T, TResult> func) {
			return func(self);
		}
	}
}
