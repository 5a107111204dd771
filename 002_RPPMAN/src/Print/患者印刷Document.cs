/*
 * Prints a patient intake sheet. The header shows the patient's ID, reading, name, birth date,
 * sex, phone, insurance class, copay rate, addresses, insurer numbers, public-expense numbers and
 * 乳障母傷. A fixed questionnaire follows on allergies, side effects, medical history, other clinics,
 * concurrent drugs, pregnancy, habits, driving and compliance. When the patient is null, each
 * header field falls back to a bare label or a printed set of choices, so the sheet can be filled
 * in by hand. The constructor registers the drawing routine under the FILE key of the inherited
 * variable table.
 */
using System;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Print
{
	class 患者印刷Document : RPPPrintDocument
	{
		/// <summary>
		/// Patient whose data fills the header; it may be null, which selects the blank-form
		/// branches in DrawFILE.
		/// </summary>
		readonly RPPMAN.ModelInterfaces.I患者 m_患者;
		protected override float PAGE_WIDTH { get { return 776; } }

		internal 患者印刷Document(I患者 患者, ReceptDataSet.PRINTRow[] template)
			: base(template)
		{
			m_患者 = 患者;
			// Registers DrawFILE under the FILE key of the variable table inherited from
			// RPPPrintDocument.
			m_variable_table["FILE"] = DrawFILE;
		}

		protected override IndentUnits IndentUnit { get { return IndentUnits.DOTNET_FRAMEWORK; } }
		public override void OnBeginPrint(IPrintEventArgs e)
		{
			base.OnBeginPrint(e);
		}

		void DrawFILE()
		{
			this.DrawText("患者番号　：");
			if (m_患者 != null)
			{
				this.DrawText(" {0}", m_患者.ID);
			}
			this.CarriageReturn();
			if (m_患者 != null)
			{
				// Padding an empty first argument to 36 columns starts the reading at column 36;
				// the null branch still emits a line so the rows below stay in place.
				this.DrawTextLine("{0,36}{1}", "", m_患者.フリガナ);
			}
			else
			{
				this.DrawTextLine("");
			}
			// The name line is drawn at scale 22, so its 18-column padding gives a wider indent
			// than it would at normal size; scale 11 is restored before the remaining lines.
			this.SetFont倍率(22);
			if (m_患者 != null)
			{
				this.DrawTextLine("{0,18}{1}  様", "", m_患者.氏名);
			}
			else
			{
				this.DrawTextLine("{0,34}様", "");
			}
			this.SetFont倍率(11);
			this.NewLine();
			if (m_患者 != null)
			{
				this.DrawTextLine("生年月日  ： {0}      性    別　： {1}", Util.DateToFullString(m_患者.生年月日), m_患者.性別);
			}
			else
			{
				this.DrawTextLine("生年月日  ： 明大昭平  年  月  日      性    別　： 男.女      [福祉：有.無]");
			}
			if (m_患者 != null)
			{
				this.DrawText("電話番号　： {0,-25}", m_患者.Tel);
				// Both flags are tested separately, so both tags print if both are set and neither
				// prints if neither is.
				if (m_患者.Is被保険者)
				{
					this.DrawText("[被保険者]");
				}
				if (m_患者.Is被扶養者)
				{
					this.DrawText("[被扶養者]");
				}
				// The rate is multiplied by 10 and formatted with ##: a value of 3 prints 30%,
				// while 0 prints only %, because ## shows no digits for zero.
				this.DrawTextLine("           負担割合　： {0:##}%", m_患者.一部負担金の割合 * 10m);
			}
			else
			{
				this.DrawTextLine("電話番号　： {0,-26}[被保険者.被扶者]       負担割合　：  %", "");
			}
			this.NewLine();
			if (m_患者 != null)
			{
				this.DrawTextLine("住所  １  ： {0}", m_患者.住所1);
			}
			else
			{
				this.DrawTextLine("住所  １  ：");
			}
			if (m_患者 != null)
			{
				this.DrawTextLine("住所  ２  ： {0}", m_患者.住所2);
			}
			else
			{
				this.DrawTextLine("住所  ２  ：");
			}
			this.NewLine();
			if (m_患者 != null)
			{
				this.DrawTextLine("保険番号　： {0}", m_患者.保険者番号);
				// The branch number is appended in parentheses only when it is non-empty; ntenum
				// is read from the underlying data row.
				if (String.IsNullOrEmpty(m_患者.枝番))
				{
					this.DrawTextLine("記号番号　： {0}", m_患者.DataRow.ntenum);
				}
				else
				{
					this.DrawTextLine("記号番号　： {0} ({1})", m_患者.DataRow.ntenum, m_患者.枝番);
				}

			}
			else
			{
				this.DrawTextLine("保険番号　：");
				this.DrawTextLine("記号番号　：");
			}
			if (m_患者 != null)
			{
				this.DrawTextLine("公費負担　： {0}", m_患者.公費負担者1);
				this.DrawTextLine("公費受給　： {0}", m_患者.公費受給者1);
			}
			else
			{
				this.DrawTextLine("公費負担　：");
				this.DrawTextLine("公費受給　：");
			}
			if (m_患者 != null)
			{
				this.DrawTextLine("乳障母傷　： {0}", m_患者.乳障母傷);
			}
			else
			{
				this.DrawTextLine("乳障母傷　：");
			}
			// From here on the sheet prints the same fixed questionnaire whether or not a patient
			// was given.
			this.DrawTextLine("薬学的管理に関する生活像　：");
			this.DrawHorizontalRule();
			this.DrawTextLine("アレルギー歴: ない.ある　　　　　　　　　食品：卵、牛乳、小麦、その他（　　　　　）");
			this.DrawTextLine("  原因(薬剤):");
			this.DrawTextLine("  イべント  :");
			this.NewLine();
			this.DrawTextLine(" 副作用歴　 : ない.ある");
			this.DrawTextLine("  原因(薬剤):");
			this.DrawTextLine("  イべント  :");
			this.NewLine();
			this.DrawHorizontalRule();
			this.DrawTextLine("病歴.既往症歴\t: ない.ある");
			this.DrawTextLine("心臓疾患(                           ).血液疾患(                           )");
			this.DrawTextLine("腎臓疾患(                           ).肝臓疾患(                           )");
			this.DrawTextLine("高血圧.糖尿病.消化性潰瘍.喘息.鼻炎.緑内障.白内障");
			this.DrawTextLine("前立線肥大症.甲状腺機能亢進症.不眠症");
			this.DrawTextLine("その他(                                                   )");
			this.NewLine();
			this.DrawHorizontalRule();
			this.DrawTextLine("他科受診  : ない.ある");
			this.DrawTextLine("病医院名  :");
			this.NewLine();
			this.NewLine();
			this.DrawHorizontalRule();
			this.DrawTextLine("併用薬剤  : ない.ある");
			this.NewLine();
			this.DrawTextLine("市販薬(健康食品)  : ない.ある");
			this.NewLine();
			this.DrawHorizontalRule();
			this.DrawTextLine("妊娠  : ない.ある    予定日     年   月         授乳 : ない.ある");
			this.NewLine();
			this.DrawHorizontalRule();
			this.DrawTextLine("嗜好品    : アルコール:ない.ある (一日     ml) .たばこ\t：ない.ある (一日     本)");
			this.DrawTextLine("　　　   コーヒー：ない.ある　(一日      杯) .その他(               )");
			this.DrawHorizontalRule();
			this.DrawTextLine("車の運転　：ない.ある  機械作業\t: ない.ある  その他(               )");
			this.DrawHorizontalRule();
			this.DrawTextLine("コンプライアンス  : 良い.普通.良くない");
			this.NewLine();
			this.DrawHorizontalRule();
			this.DrawTextLine("手帳発行［望・否］　後発薬品［望・否］　残薬状況［無・有］");
		}
	}
}
