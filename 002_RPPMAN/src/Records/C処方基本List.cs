/*
 * Binds the generic receipt model list to 処方基本 models under a receipt-common parent; the base
 * class does the work.
 */
using System;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Records
{
	/// <summary>
	/// 処方基本レコードモデルの一覧を表します。
	/// </summary>
	public class C処方基本List : ReceptModelList<I処方基本Model, Iレセプト共通Model>
	{
		public C処方基本List(Iレセプト共通Model parent, Func<I処方基本Model> factory, Func<int> offset)
			: base(parent, factory, offset)
		{ }
	}
}
