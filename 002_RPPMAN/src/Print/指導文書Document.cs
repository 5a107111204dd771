/*
 * Prints a medication guidance document for a reception. For each medicine it draws the name, then
 * labelled sections from the guidance master filtered by the reception's information level, and
 * optionally brand-name product details. DrawMultiLine puts the section header before the first
 * line of a text and indents the remaining lines.
 */
using System;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Print
{
	class 指導文書Document : 受付Document
	{
		protected override float PAGE_WIDTH { get { return 805; } }

		internal 指導文書Document(I受付 受付, ReceptDataSet.PRINTRow[] template, RPPMAN.Enums.印刷日付種別Types 日付種別, DateTime ユーザー日付)
			: base(受付, template, 日付種別, ユーザー日付)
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
			foreach (I医薬品 med in m_受付.Get全医薬品())
			{
				this.DrawTextLine("{0}", med.名称);
				this.NewLine();
				var pInfo = RPPMAN.Models.C指導文マスター.From医薬品(med);
				if (pInfo != null)
				{
					if (!String.IsNullOrEmpty(pInfo.効きめ))
					{
						this.DrawMultiLine("[効 き め]", pInfo.効きめ);
					}
					// A higher 情報レベル hides more sections: efficacy prints whenever it is present,
					// SSE needs ≤0, interactions ≤1, side effects ≤2 and cautions ≤3. At level 2,
					// for example, efficacy, side effects and cautions print.
					if (m_受付.情報レベル <= 0 && !String.IsNullOrEmpty(pInfo.ＳＳＥ))
					{
						this.DrawMultiLine("[Ｓ Ｓ Ｅ]", pInfo.ＳＳＥ);
					}
					if (m_受付.情報レベル <= 2 && !String.IsNullOrEmpty(pInfo.副作用))
					{
						this.DrawMultiLine("[副 作 用]", pInfo.副作用);
					}
					if (m_受付.情報レベル <= 1 && !String.IsNullOrEmpty(pInfo.相互作用))
					{
						this.DrawMultiLine("[相互作用]", pInfo.相互作用);
					}
					if (m_受付.情報レベル <= 3 && !String.IsNullOrEmpty(pInfo.Get注意(m_受付)))
					{
						this.DrawMultiLine("[注    意]", pInfo.Get注意(m_受付));
					}
				}
				// Brand-name product text is fetched for the reception's dispensing date and
				// printed only when the flag is set and the text is non-empty.
				if (m_受付.先発品印字)
				{
					string splist = med.Get先発品情報(m_受付.調剤日);
					if (!String.IsNullOrEmpty(splist))
					{
						this.DrawMultiLine("[先 発 品]", splist);
					}
				}
			}
		}

		/// <summary>
		/// Splits on '\n' only: header [効 き め] with body "a\nb" gives "   [効 き め]a" and then "
		/// b". An empty body prints the header alone.
		/// </summary>
		internal void DrawMultiLine(string header, string body)
		{
			bool isFirstRow = true;
			foreach (string l in body.Split(new char[] { '\n' }))
			{
				if (isFirstRow)
				{
					isFirstRow = false;
					this.DrawTextLine("   {0}{1}", header, l);
				}
				else
				{
					this.DrawTextLine("   {0}", l);
				}
			}
		}
	}
}
