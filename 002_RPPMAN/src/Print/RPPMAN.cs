/*
 * Prints receipts from a dispensing record (I受付) by filling text templates. Each %-prefixed
 * four-letter token in a template is looked up in m_variable_table and drawn by its handler.
 * 受付Document registers the shared handlers. 介護領収書Document then overwrites some of them and adds
 * its own, so PPAY and TPYK print a month-wide home-care charge instead of the single-visit
 * payment. Most handlers return without drawing when m_受付 is null. The handlers that print
 * RPPCFG.Instance settings do not check it, and neither does DrawQRCode, which queues deferred
 * commands that move the shared m_current_pos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.GrpcodEnums;
using RPPMAN.Models;

namespace RPPMAN.Print
{
	#region 介護領収書

	/// <summary>
	/// Home-care (居宅療養管理指導) receipt that covers every qualifying visit in the month of the current
	/// record, with the charge optionally limited to the first four visits.
	/// </summary>
	class 介護領収書Document : 受付Document
	{
		#region 徴収定義
		/// <summary>
		/// Selects which of the month's visits are charged: the four earliest by date, or all of
		/// them.
		/// </summary>
		internal enum 徴収Types
		{
			上限4回分,
			上限なし,
		}
		private readonly 徴収Types _徴収;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// The base constructor runs first, so these assignments replace the base TPYK handler and
		/// add MONT and DAYS. PPAY is redirected through the DrawPPAY override instead. No 負担割合 is
		/// passed, so WARI uses the record's own ratio.
		/// </summary>
		internal 介護領収書Document(I受付 受付, ReceptDataSet.PRINTRow[] template,
			印刷日付種別Types 日付種別, DateTime ユーザー日付, 徴収Types 徴収)
			: base(受付, template, 日付種別, ユーザー日付, null)
		{
			m_variable_table["TPYK"] = DrawTPYK;
			m_variable_table["MONT"] = DrawMONT;
			m_variable_table["DAYS"] = DrawDAYS;
			_徴収 = 徴収;
		}
		#endregion

		#region プロパティ
		protected override float PAGE_WIDTH { get { return 725; } }
		protected override RPPPrintDocument.IndentUnits IndentUnit { get { return RPPPrintDocument.IndentUnits.DOS_PCPR_PRINTER; } }
		#endregion

		#region 徴収選択肢
		/// <summary>
		/// Pairs each 徴収Types value with its display label; 徴収選択肢 hands every caller this same
		/// array instance.
		/// </summary>
		static readonly C選択肢<徴収Types>[] _徴収選択肢 =
			new[]
			{
				new C選択肢<徴収Types>(徴収Types.上限4回分, "上限４回分"),
				new C選択肢<徴収Types>(徴収Types.上限なし, "上限なし"),
			};
		public static C選択肢<徴収Types>[] 徴収選択肢 { get { return _徴収選択肢; } }
		#endregion


		#region 月内介護受付List → IEnumerable<I受付>
		/// <summary>
		/// Selects the patient's records whose 調剤日 is in the same year and month as the current
		/// record and that include 居宅療養管理指導, ordered by date. The query is lazy and is re-run on
		/// each enumeration.
		/// </summary>
		private IEnumerable<I受付> 月内介護受付List()
		{
			if(m_受付 == null) return new List<I受付>();
			return 
				m_受付.患者.Children
					.Where(u => u.調剤日.Year == m_受付.調剤日.Year)
					.Where(u => u.調剤日.Month == m_受付.調剤日.Month)
					.Where(u => u.Has居宅療養管理指導())
					.OrderBy(u => u.調剤日);
		}
		#endregion

		#region 徴収金額(I受付 u) → int
		/// <summary>
		/// Checks the visit kinds in a fixed priority order and uses the first one with a nonzero
		/// count. It then compares 調剤日 against cutoffs from newest to oldest, and the first cutoff
		/// reached picks the amount. A visit with none of the three kinds yields 0, which still
		/// fills one of the four slots under 上限4回分.
		/// </summary>
		static int 徴収金額(I受付 u)
		{
			if(u.Get薬学管理料回数(薬学管理料Types.居宅療養管理指導_医師)
			   > 0)
			{
				if(u.調剤日 >= new DateTime(2024, 6, 1)) 
					return 518;
				else if(u.調剤日 >= new DateTime(2021, 4, 1))
					return 517;
				else if(u.調剤日 >= new DateTime(2019, 10, 1))
					return 509;
				else if(u.調剤日 >= new DateTime(2018, 4, 1))
					return 507;
				else if(u.調剤日 >= new DateTime(2014, 4, 1)) 
					return 503;
				else 
					return 500;
			}
			else if(u.Get薬学管理料回数(薬学管理料Types.居宅療養管理指導_薬局医療系員)
				 > 0)
			{
				if(u.調剤日 >= new DateTime(2024, 6, 1)) 
					return 379;
				else if(u.調剤日 >= new DateTime(2021, 4, 1)) 
					return 378;
				else if(u.調剤日 >= new DateTime(2019, 10, 1)) 
					return 377;
				else if(u.調剤日 >= new DateTime(2018, 4, 1)) 
					return 376;
				else if(u.調剤日 >= new DateTime(2014, 4, 1))
					return 352;
				else
					return 350;
			}
			else if(u.Get薬学管理料回数(薬学管理料Types.居宅療養管理指導_その他の者)
				 > 0)
			{
				if(u.調剤日 >= new DateTime(2024, 6, 1)) 
					return 342;
				else if(u.調剤日 >= new DateTime(2021, 4, 1)) 
					return 341;
				else if(u.調剤日 >= new DateTime(2019, 10, 1)) 
					return 345;
				else
					return 344;
			}
			else
			{
				return 0;
			}
		}
		#endregion

		#region 月内徴収金額() → int
		/// <summary>
		/// Example: five visits charged 379 each give 1516 under 上限4回分, because Take(4) keeps the
		/// four earliest from the date-ordered list, and 1895 under 上限なし. An enum value outside the
		/// two cases throws InvalidOperationException.
		/// </summary>
		private int 月内徴収金額()
		{
			if(m_受付 == null) return 0;
			var dic = 
				月内介護受付List()
					.Select(u => 徴収金額(u));
			switch(_徴収)
			{
			case 徴収Types.上限4回分:
				return dic.Take(4).Sum();
			case 徴収Types.上限なし:
				return dic.Sum();
			default:
				throw new InvalidOperationException(_徴収.ToString());
			}
		}
		#endregion

		#region DrawPPAY
		/// <summary>
		/// Prints the month total instead of the single-visit payment; the verbatim string puts a
		/// literal backslash before the amount.
		/// </summary>
		protected override void DrawPPAY()
		{
			DrawText(@"\{0}", 月内徴収金額());
		}
		#endregion

		#region DrawTPYK
		private void DrawTPYK()
		{
			// {0:C} uses the current culture's currency format.
			DrawText("{0:C}", 月内徴収金額());
		}
		#endregion

		#region DrawMONT
		private void DrawMONT()
		{
			if(m_受付 == null) return;
			DrawText("{0}", m_受付.調剤日.Month);
		}
		#endregion

		#region DrawDAYS
		/// <summary>
		/// Example: visits on the 5th and 12th print as 5日、 12日.
		/// </summary>
		private void DrawDAYS()
		{
			if(m_受付 == null) return;
			var dic = 
				月内介護受付List()
					.Select(u => $"{u.調剤日.Day}日");
			DrawText("{0}", string.Join("、 ", dic.ToArray()));
		}
		#endregion

		#region UpdateTemplate
		/// <summary>
		/// Stores the layout named 介護領収書 through the base UpdateTemplate. Each row has two numeric
		/// fields and a text part, and %JDTE, %NAME, %TPYK, %MONT, %DAYS, %BNAM, %YADD and %YTEL
		/// are replaced by the handlers registered under those keys.
		/// </summary>
		internal static void UpdateTemplate(System.Data.OleDb.OleDbConnection conn)
		{
			RPPPrintDocument.UpdateTemplate(conn, "介護領収書", @"
                0000|40|
                0400|18|居宅療養管理指導 領収書
                0000|22|
                0950|11|%JDTE
                0000|11|
                0000|11|
                0225|18|%NAME 様
                0225|11|~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
                0000|11|
                0275|18|%TPYK.-
                0225|11|~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
                0000|11|
                0400|11|%MONT月分(%DAYS)として領収致しました
                0000|11|
                0000|11|
                0800|11|%BNAM
                0800|11|%YADD
                0800|11|TEL: %YTEL
            ");
		}
		#endregion
	}
	#endregion

	#region 受付Document
	/// <summary>
	/// Base for documents printed from one dispensing record. It holds the record, the date mode,
	/// the user date and an optional burden-ratio override.
	/// </summary>
	abstract public class 受付Document : RPPPrintDocument
	{
		#region メンバー変数
		private readonly Enums.印刷日付種別Types m_日付種別;
		private readonly DateTime m_ユーザー日付;
		protected readonly I受付 m_受付;
		/// <summary>
		/// When set, WARI prints this value as is instead of deriving the ratio from the record.
		/// </summary>
		protected readonly int? m_負担割合;
		#endregion
		#region 定数
		protected const float QRCODE_ZOOM = 2;
		#endregion
		#region コンストラクタ
		/// <summary>
		/// Every other constructor chains to this one, so all documents get these bindings. Derived
		/// constructors run afterwards and may overwrite any key.
		/// </summary>
		protected 受付Document(I受付 受付, ReceptDataSet.PRINTRow[] template, int? 負担割合)
			: base(template)
		{
			m_受付 = 受付;
			m_負担割合 = 負担割合;
			m_variable_table["JDTE"] = DrawJDTE;
			m_variable_table["DATE"] = DrawDATE;
			m_variable_table["PPAY"] = DrawPPAY;
			m_variable_table["NAME"] = DrawNAME;
			m_variable_table["DNAM"] = DrawDNAM;
			m_variable_table["MNAM"] = DrawMNAM;
			m_variable_table["MADD"] = DrawMADD;
			m_variable_table["MTEL"] = DrawMTEL;
			m_variable_table["YADD"] = DrawYADD;
			m_variable_table["BNAM"] = DrawBNAM;
			m_variable_table["JNAM"] = DrawJNAM;
			m_variable_table["DTEN"] = DrawDTEN;
			m_variable_table["GTEN"] = DrawGTEN;
			m_variable_table["TPYK"] = DrawTPYK;
			m_variable_table["WARI"] = DrawWARI;
			m_variable_table["BTEN"] = DrawBTEN;
			m_variable_table["STEN"] = DrawSTEN;
			m_variable_table["ZTEN"] = DrawZTEN;
			m_variable_table["HIYO"] = DrawHIYO;
			m_variable_table["HONK"] = DrawHONK;
			m_variable_table["BSPA"] = DrawBSPA;
			m_variable_table["PNUM"] = DrawPNUM;
			m_variable_table["PSEX"] = DrawPSEX;
			m_variable_table["BIRT"] = DrawBIRT;
			m_variable_table["SDTE"] = DrawSDTE;
			m_variable_table["TDTE"] = DrawTDTE;
			m_variable_table["YTEL"] = DrawYTEL;
			m_variable_table["YFAX"] = DrawYFAX;
			m_variable_table["QRCD"] = DrawQRCode;
			m_variable_table["HPAY"] = DrawHPAY;
			m_variable_table["JPAY"] = DrawJPAY;
		}

		/// <summary>
		/// Leaves m_日付種別 at its enum default and m_ユーザー日付 at DateTime.MinValue.
		/// </summary>
		protected 受付Document(I受付 受付, ReceptDataSet.PRINTRow[] template)
			: this(受付, template, null)
		{
		}
		protected 受付Document(I受付 受付, ReceptDataSet.PRINTRow[] template, Enums.印刷日付種別Types 日付種別, DateTime ユーザー日付, int? 負担割合)
			: this(受付, template, 負担割合)
		{
			m_日付種別 = 日付種別;
			m_ユーザー日付 = ユーザー日付;
		}
		protected 受付Document(I受付 受付, ReceptDataSet.PRINTRow[] template, Enums.印刷日付種別Types 日付種別, DateTime ユーザー日付)
			: this(受付, template, 日付種別, ユーザー日付, null)
		{
		}
		#endregion

		#region DrawJDTE
		private void DrawJDTE()
		{
			DrawJDTE(m_日付種別);
		}
		private void DrawJDTE(Enums.印刷日付種別Types 日付種別)
		{
			if(m_受付 == null) return;
			DrawText(GetJDTE(日付種別));
		}
		protected string GetJDTE()
		{
			return GetJDTE(m_日付種別);
		}
		/// <summary>
		/// Formats each distinct date of the chosen kind in full form and joins them with commas. A
		/// DateTime.MinValue entry prints 日付エラー. With no record the result is an empty string.
		/// </summary>
		protected string GetJDTE(Enums.印刷日付種別Types 日付種別)
		{
			if(m_受付 == null) return "";
			List<string> dic = new List<string>();
			foreach(var dt in Get日付List(日付種別))
			{
				if(dt == DateTime.MinValue)
					dic.Add("日付エラー");
				else
					dic.Add(Util.DateToFullString(dt));
			}
			return string.Join(",", dic.ToArray());
		}
		#endregion

		#region DrawDATE
		private void DrawDATE()
		{
			DrawDATE(m_日付種別);
		}
		private void DrawDATE(Enums.印刷日付種別Types 日付種別)
		{
			if(m_受付 == null) return;
			var dic = new List<string>();
			foreach(var dt in Get日付List(日付種別))
			{
				dic.Add(Util.DateToShortString(dt));
			}
			DrawText(string.Join(",", dic.ToArray()));
		}
		#endregion

		#region Get日付List
		/// <summary>
		/// Builds the dates for the mode: one 処方日 per child prescription, today, the dispensing
		/// date or the user date; any other mode gives an empty list. Duplicates are dropped in
		/// first-seen order, so two prescriptions from the same day print once. Callers check m_受付
		/// for null first, because this method reads it.
		/// </summary>
		private IEnumerable<DateTime> Get日付List(Enums.印刷日付種別Types 日付種別)
		{
			List<DateTime> lst = new List<DateTime>();
			switch(日付種別)
			{
			case 印刷日付種別Types.処方日:
				foreach(var p in m_受付.Children)
				{
					lst.Add(p.処方日);
				}
				break;
			case 印刷日付種別Types.日付なし:
				lst.Add(DateTime.Today);
				break;
			case 印刷日付種別Types.調剤日:
				lst.Add(m_受付.調剤日);
				break;
			case 印刷日付種別Types.ユーザー:
				lst.Add(m_ユーザー日付);
				break;
			}
			List<DateTime> dic = new List<DateTime>();
			foreach(var dt in lst)
			{
				if(dic.Contains(dt) == false)
					dic.Add(dt);
			}
			return dic;
		}
		#endregion

		#region DrawPPAY
		protected virtual void DrawPPAY()
		{
			if(m_受付 == null) return;
			DrawText(@"\{0}", m_受付.患者負担金額計算.患者負担金額_10円単位);
		}
		#endregion

		#region DrawNAME
		private void DrawNAME()
		{
			if(m_受付 == null) return;
			DrawText(m_受付.氏名);
		}
		#endregion

		#region DrawDNAM
		/// <summary>
		/// Joins the doctor name of every child prescription with 、, so a doctor who appears twice
		/// is printed twice.
		/// </summary>
		private void DrawDNAM()
		{
			if(m_受付 == null) return;
			var dic = new List<string>();
			foreach(var p in m_受付.Children)
			{
				dic.Add(p.医師.氏名);
			}
			DrawText("{0}", string.Join("、", dic.ToArray()));
		}
		#endregion

		#region DrawMNAM
		/// <summary>
		/// Prints only the first child prescription's institution; with no children nothing is
		/// drawn. MADD and MTEL follow the same rule.
		/// </summary>
		private void DrawMNAM()
		{
			if(m_受付 == null) return;
			foreach(var p in m_受付.Children)
			{
				DrawText("{0}", p.医療機関.名称);
				break;
			}
		}
		#endregion

		#region DrawMADD
		private void DrawMADD()
		{
			if(m_受付 == null) return;
			foreach(var p in m_受付.Children)
			{
				DrawText("{0}", p.医療機関.所在地);
				break;
			}
		}
		#endregion

		#region DrawMTEL
		private void DrawMTEL()
		{
			if(m_受付 == null) return;
			foreach(var p in m_受付.Children)
			{
				DrawText("{0}", p.医療機関.Tel);
				break;
			}
		}
		#endregion

		#region DrawYADD
		private void DrawYADD()
		{
			DrawText("{0}", RPPCFG.Instance.Jusho);
		}
		#endregion

		#region DrawBNAM
		private void DrawBNAM()
		{
			DrawText("{0}", RPPCFG.Instance.YkkName);
		}
		#endregion

		#region DrawJNAM
		private void DrawJNAM()
		{
			DrawText("{0}", RPPCFG.Instance.Name);
		}
		#endregion

		#region DrawDTEN
		/// <summary>
		/// Drug-fee points minus special-material points, which ZTEN prints on their own; {0,5}
		/// right-aligns to width 5.
		/// </summary>
		private void DrawDTEN()
		{
			if(m_受付 == null) return;
			DrawText("{0,5}", m_受付.全点数計算.薬剤料 - m_受付.全点数計算.特定医療保険材料点数);
		}
		#endregion

		#region DrawGTEN
		private void DrawGTEN()
		{
			if(m_受付 == null) return;
			DrawText("{0,5}", m_受付.全点数計算.合計);
		}
		#endregion

		#region DrawTPYK
		private void DrawTPYK()
		{
			if(m_受付 == null) return;
			DrawText("{0:C}", m_受付.患者負担金額計算.患者負担金額_10円単位);
		}
		#endregion

		#region DrawHPAY
		/// <summary>
		/// Patient payment minus 選定療養薬剤料, which JPAY prints separately, so HPAY plus JPAY equals
		/// the payment the base PPAY prints.
		/// </summary>
		private void DrawHPAY()
		{
			if(m_受付 == null) return;
			DrawText("{0,5}", m_受付.患者負担金額計算.患者負担金額_10円単位 - m_受付.患者負担金額計算.選定療養薬剤料);
		}
		#endregion

		#region DrawJPAY
		private void DrawJPAY()
		{
			if(m_受付 == null) return;
			DrawText("{0,5}", m_受付.患者負担金額計算.選定療養薬剤料);
		}
		#endregion

		#region DrawWARI
		private void DrawWARI()
		{
			if(m_受付 == null) return;
			if(m_負担割合 != null)
			{
				DrawText("{0,4}", m_負担割合.Value);
			}
			else
			{
				DrawText("{0,4}", m_受付.一部負担金の割合 * 10);
			}
		}
		#endregion

		#region DrawBTEN
		/// <summary>
		/// Total points minus drug fee and pharmaceutical management fee; STEN prints the
		/// management fee part.
		/// </summary>
		private void DrawBTEN()
		{
			if(m_受付 == null) return;
			DrawText("{0,5}", m_受付.全点数計算.合計 - m_受付.全点数計算.薬剤料 - m_受付.全点数計算.薬学管理料);
		}
		#endregion

		#region DrawSTEN
		private void DrawSTEN()
		{
			if(m_受付 == null) return;
			DrawText("{0,5}", m_受付.全点数計算.薬学管理料);
		}
		#endregion

		#region DrawZTEN
		private void DrawZTEN()
		{
			if(m_受付 == null) return;
			DrawText("{0,5}", m_受付.全点数計算.特定医療保険材料点数);
		}
		#endregion

		#region DrawHIYO
		private void DrawHIYO()
		{
			if(m_受付 == null) return;
			Grpcod c = new Grpcod(m_受付);
			switch(c.保険区分)
			{
			case 保険区分Types.社保:
				DrawText("{0:-5}", "社保");
				break;
			case 保険区分Types.自費:
				DrawText("{0:-5}", "自費");
				break;
			case 保険区分Types.長寿:
				DrawText("{0:-5}", "長寿");
				break;
			default:
				// Every 保険区分 not matched above prints as 国保.
				DrawText("{0:-5}", "国保");
				break;
			}
		}
		#endregion

		#region DrawHONK
		private void DrawHONK()
		{
			if(m_受付 == null) return;
			DrawText("{0:-5}", m_受付.本人_家族);
		}
		#endregion

		#region DrawBSPA
		private void DrawBSPA()
		{

		}
		#endregion

		#region DrawPNUM
		private void DrawPNUM()
		{
			if(m_受付 == null) return;
			DrawText("{0:4}", m_受付.患者.ID);
		}
		#endregion

		#region DrawPSEX
		private void DrawPSEX()
		{
			if(m_受付 == null) return;
			DrawText("{0:-4}", m_受付.性別);
		}
		#endregion

		#region DrawBIRT
		private void DrawBIRT()
		{
			if(m_受付 == null) return;
			DrawText(Util.DateToFullString(m_受付.生年月日));
		}
		#endregion

		#region DrawTDTE
		private void DrawTDTE()
		{
			DrawJDTE(印刷日付種別Types.調剤日);
		}
		#endregion

		#region DrawSDTE
		private void DrawSDTE()
		{
			DrawJDTE(印刷日付種別Types.処方日);
		}
		#endregion

		#region DrawYTEL
		private void DrawYTEL()
		{
			DrawText("{0}", RPPCFG.Instance.YTel);
		}
		#endregion

		#region DrawYFAX
		private void DrawYFAX()
		{
			DrawText("{0}", RPPCFG.Instance.YFax);
		}
		#endregion

		#region DrawQRCode
		/// <summary>
		/// Encodes the record's dispensing CSV into QR symbols and queues one drawing command per
		/// symbol; the commands run later, during page printing. Each cell is step wide, so a
		/// symbol Width of 25 gives (25 + 8) * 2 = 66.
		/// </summary>
		protected void DrawQRCode()
		{
			var csv = new Models.DispensingCSV.DispensingCSV(m_受付, RPPCFG.Instance);
			QRCode qrcode = new QRCode();
			qrcode.Encode(csv.ToString());
			const float spacing = 8;
			float step = (qrcode.Width + spacing) * QRCODE_ZOOM;
			// The indent is read when the token is processed, and every queued command reuses that
			// value.
			float indent_size = GetRealIndentSize(m_base_indent + m_indent);
			AddCommand((e) =>
			{
				// QRコードをいくつ書くかわからないので、ここで予め予告しておく。
				// もし、溢れても、printpagebegin が呼び出されて、改ページされる。
				if(e.MarginBounds.Top + m_current_pos.Y + step >= e.MarginBounds.Bottom)
					e.HasMorePages = true;
			});

			for(int i = 0; i < qrcode.Count; ++i)
			{
				// Copies the loop counter so that each lambda draws its own symbol index and not
				// the counter's final value.
				int n = i;
				// Draws at the current position and moves one cell right. When another cell would
				// reach the right margin, it wraps to a new row at indent_size and sets
				// HasMorePages if that row would reach the bottom margin.
				AddCommand((e) =>
				{
					if(m_current_pos.X < indent_size) m_current_pos.X = indent_size;
					qrcode.DrawTo(e.Graphics, e.MarginBounds.Left + m_current_pos.X + spacing, e.MarginBounds.Top + m_current_pos.Y + spacing, QRCODE_ZOOM, n);
					m_current_pos.X += step;
					if(e.MarginBounds.Left + m_current_pos.X + step >= e.MarginBounds.Right)
					{
						m_current_pos.X = indent_size;
						m_current_pos.Y += step;
						if(e.MarginBounds.Top + m_current_pos.Y + step >= e.MarginBounds.Bottom)
							e.HasMorePages = true;
					}
				});
			}
			// If the last row holds any symbols, moves down one row so that later text does not
			// overlap it, then resets X to 0.
			AddCommand((e) =>
			{
				if(m_current_pos.X > indent_size)
				{
					m_current_pos.Y += step;
				}
				m_current_pos.X = 0;
			});
		}
		#endregion
	}
	#endregion
}
