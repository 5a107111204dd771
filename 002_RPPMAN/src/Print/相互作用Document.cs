/*
 * Prints every drug interaction found for a reception, or a single message when there are none.
 */
using System;
using System.Linq;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Print
{
	class 相互作用Document : 受付Document
	{
		protected override float PAGE_WIDTH { get { return 799; } }

		internal 相互作用Document(I受付 受付, ReceptDataSet.PRINTRow[] template)
			: base(受付, template)
		{
			m_variable_table["FILE"] = DrawFILE;
		}

		protected override IndentUnits IndentUnit { get { return IndentUnits.DOTNET_FRAMEWORK; } }

		void DrawFILE()
		{
			if (m_受付 == null) //プレビュー用
			{
				return;
			}
			var list = m_受付.Get全相互作用();
			// An empty sequence, or one whose first element is null, prints the message instead of
			// the list.
			if (list.FirstOrDefault() == null)
			{
				this.DrawText("相互作用は見つかりませんでした。");
				return;
			}
			foreach (I相互作用 i in list)
			{
				// Drug names are left-aligned in 26-column fields so the second drug and the code
				// line up across entries.
				this.DrawTextLine("・{0,-26} {1} {2,-26} {3}",
					i.医薬品名称, i.Other調剤日, i.Other医薬品名称, i.症状コード);
				// A line break after every 。 puts each sentence on its own line; a blank line then
				// separates entries.
				this.DrawTextLine("{0}", i.症状.Replace("。", "。\n"));
				this.DrawTextLine("");
			}
		}
	}
}
