/*
 * Prints a compact patient summary on a narrow page, one field per line: name, sex, birth date,
 * addresses, phone, insurer, symbol number, insurance class, copay rate and public-expense data. A
 * null patient cancels the print job in OnBeginPrint, and DrawFILE also returns early on null.
 */
using System;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Print
{
	class 手帳印刷Document : RPPPrintDocument
	{
		readonly RPPMAN.ModelInterfaces.I患者 m_患者;
		internal 手帳印刷Document(I患者 患者, ReceptDataSet.PRINTRow[] template)
			: base(template)
		{
			m_患者 = 患者;
			m_variable_table["FILE"] = DrawFILE;
		}

		protected override IndentUnits IndentUnit { get { return IndentUnits.DOTNET_FRAMEWORK; } }

		protected override float PAGE_WIDTH { get { return 397; } }

		public override void OnBeginPrint(IPrintEventArgs e)
		{
			if (m_患者 == null)
			{
				e.Cancel = true;
			}
			base.OnBeginPrint(e);
		}

		void DrawFILE()
		{
			if (m_患者 == null)
			{
				return;
			}
			this.DrawTextLine("患者氏名　：{0}", m_患者.氏名);
			this.DrawTextLine("性    別　：{0}", m_患者.性別);
			this.DrawTextLine("生年月日  ：{0}", Util.DateToFullString(m_患者.生年月日));
			this.DrawTextLine("住所  １  ：{0}", m_患者.住所1);
			this.DrawTextLine("住所  ２  ：{0}", m_患者.住所2);
			this.DrawTextLine("電話番号　：{0}", m_患者.Tel);
			this.DrawTextLine("保険番号　：{0}", m_患者.保険者番号);
			this.DrawTextLine("保険者名　：[ {0} ]", m_患者.保険者名);
			// Unlike the intake sheet, this check treats a whitespace-only branch number as
			// absent.
			if (!String.IsNullOrWhiteSpace(m_患者.枝番))
			{
				this.DrawTextLine("記号番号　：{0} ({1})", m_患者.DataRow.ntenum, m_患者.枝番);
			}
			else
			{
				this.DrawTextLine("記号番号　：{0}", m_患者.DataRow.ntenum);
			}
			if (m_患者.Is被保険者)
			{
				this.DrawTextLine("保険区分　：[被保険者]");
			}
			if (m_患者.Is被扶養者)
			{
				this.DrawTextLine("保険区分　：[被扶養者]");
			}
			// Uses the same ## formatting as the intake sheet: a rate of 3 prints 30%, and zero
			// prints just %.
			this.DrawTextLine("負担割合　：{0:##}%", m_患者.一部負担金の割合 * 10m);
			this.DrawTextLine("公費負担　：{0}", m_患者.公費負担者1);
			this.DrawTextLine("公費受給　：{0}", m_患者.公費受給者1);
			this.DrawTextLine("乳障母傷　：{0}", m_患者.乳障母傷);
		}
	}
}
