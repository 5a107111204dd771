/*
 * Lays out and prints one A4 form, on a ruled grid of 83 columns by 69 rows, for each item in the
 * data, and fills it from the item's models and the global configuration. The base document calls
 * DrawFILE through the "FILE" entry in m_variable_table. DrawFILE starts a new page between items
 * and passes a page counter by reference. For each item, the header values are drawn once. Then
 * each page from CalcPages gets the template, the body rows and the footer. Every OCR-style value
 * goes through OCRBlock, which swaps in the OCRB font and sets m_is_ocr, then restores both when
 * disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.Records;
using RPPMAN.RecordInterfaces;

namespace RPPMAN.Print
{
	public class 調剤報酬明細書Document : 明細書BaseDocument
	{
		/// <summary>
		/// Items to print, one form each; may be null, in which case DrawFILE prints nothing.
		/// </summary>
		private readonly IEnumerable<C調剤報酬明細書Item> m_data;

		private readonly Font m_gothic_font = new Font("ＭＳ ゴシック", 6);

		private readonly Font m_mincho_font = new Font("ＭＳ 明朝", 6);

		private readonly Font m_ocr_font = new Font("OCRB", 10);

		private readonly Font m_hoken_font = new Font("OCRB", 6);

		/// <summary>
		/// The three pens are created in the constructor and disposed by the Disposed handler
		/// registered there.
		/// </summary>
		private readonly Pen m_bold_pen;

		private readonly Pen m_more_bold_pen;

		private readonly Pen m_dash_pen;

		/// <summary>
		/// First grid row of the detail area; DrawBody starts its row cursor here.
		/// </summary>
		internal const int 明細部先頭行 = 24;

		/// <summary>
		/// Last detail row: 54 - 24 + 1 = 31 rows, which matches the 基本行数 passed to CalcPages.
		/// </summary>
		internal const int 明細部末尾行 = 54;

		public 調剤報酬明細書Document(IEnumerable<C調剤報酬明細書Item> data)
		{
			m_data = data;
			m_bold_pen = new Pen(Color.Black, 2);
			m_more_bold_pen = new Pen(Color.Black, 3);
			m_dash_pen = new Pen(Color.Black)
			{
				DashStyle = System.Drawing.Drawing2D.DashStyle.Dash
			};
			Disposed += delegate
			{
				m_bold_pen.Dispose();
				m_more_bold_pen.Dispose();
				m_dash_pen.Dispose();
			};
			// Registers DrawFILE so the base class can invoke it by the "FILE" key.
			m_variable_table["FILE"] = DrawFILE;
		}

		protected override int COLS => 83;

		protected override int ROWS => 69;

		/// <summary>
		/// Printable area in grid cells (columns 4 to 80, rows 2 to 67), the same span the
		/// template's outer rules use.
		/// </summary>
		protected override RectangleF PrintRange => RectangleF.FromLTRB(4f, 2f, 80f, 67f);

		protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
		{
			base.OnQueryPageSettings(e);
			// Picks the first A4 size the printer reports; if none is found, the page keeps
			// whatever the base call chose.
			foreach (PaperSize item in PrinterSettings.PaperSizes)
			{
				if (item.Kind == PaperKind.A4)
				{
					e.PageSettings.PaperSize = item;
					break;
				}
			}
		}

		/// <summary>
		/// Walks the items, starting a new page before every item but the first. pagenum keeps
		/// counting across items because Draw調剤報酬明細書 advances it for each extra page. Example: the
		/// first item spans 2 pages, so pagenum ends at 2; the second item then starts on page 3.
		/// </summary>
		private void DrawFILE()
		{
			if (m_data == null)
			{
				return;
			}
			int pagenum = 1;
			bool isFirstPage = true;
			foreach (C調剤報酬明細書Item 調剤報酬明細 in m_data)
			{
				if (isFirstPage)
				{
					isFirstPage = false;
				}
				else
				{
					NewPage();
					pagenum++;
				}
				Draw調剤報酬明細書(調剤報酬明細, ref pagenum);
			}
		}

		/// <summary>
		/// Prints one item across as many pages as CalcPages returns. It records the starting page
		/// number in item.PageNum before drawing. The header is drawn once, before the first page's
		/// template, so header values appear only on that page. The template and footer are redrawn
		/// on every page.
		/// </summary>
		private void Draw調剤報酬明細書(C調剤報酬明細書Item item, ref int pagenum)
		{
			bool is_公費2あり = item.Get公費(2) != null;
			bool is_公費対象外の薬剤あり = item.Is公費対象外の薬剤あり();
			item.PageNum = pagenum;
			DrawWaterMark();
			DrawHeader(item);
			// Rows per page, equal to the detail rows 24 through 54 of the grid.
			int 基本行数 = 31;
			bool isFirstPage = true;
			foreach (var page in item.CalcPages(基本行数))
			{
				if (isFirstPage)
				{
					isFirstPage = false;
				}
				else
				{
					NewPage();
					pagenum++;
					DrawWaterMark();
				}
				DrawTemplate(item.調剤年月);
				DrawBody(page, is_公費2あり, is_公費対象外の薬剤あり);
				DrawFooter(item);
			}
		}

		/// <summary>
		/// Chooses the template variant from the 改定 value that Util.Get改定 derives from the
		/// dispensing month.
		/// </summary>
		private void DrawTemplate(DateTime 調剤年月)
		{
			DrawTemplate(Util.Get改定(調剤年月));
		}

		/// <summary>
		/// Draws the static form: titles, boxes and rules at fixed grid coordinates. It uses the
		/// mincho font at scale 1 for labels and gothic at 1.4 for the title. Coordinates are in
		/// grid cells, with fractions for half-cell positions.
		/// </summary>
		private void DrawTemplate(改定 改定)
		{
			SetFont(m_gothic_font);
			SetFont倍率(1.4f, 1.4f);
			PutText(6f, 3f, "調剤報酬明細書");
			SetFont(m_mincho_font);
			SetFont倍率(1f, 1f);
			PutText(27f, 3f, "　　　　　年　　　月分　県番　　　薬コ");
			DrawRectangle(60f, 3f, 80f, 4.5f);
			float[] 左右の罫線 = new float[3] { 65f, 70f, 75f };
			foreach (float x in 左右の罫線)
			{
				DrawLine(x, 3f, x, 4.5f);
			}
			DrawRectangle(45f, 4.5f, 80f, 6.5f);
			左右の罫線 = new float[2] { 49f, 73f };
			foreach (float x2 in 左右の罫線)
			{
				DrawLine(x2, 4.5f, x2, 6.5f);
			}
			float[] 上側の罫線 = new float[3] { 55f, 61f, 70f };
			foreach (float x3 in 上側の罫線)
			{
				DrawLine(x3, 6f, x3, 6.5f);
			}
			PutText(46f, 5f, "保険");
			DrawRectangle(45f, 6.5f, 56f, 9.5f);
			DrawRectangle(m_more_bold_pen, 56f, 6.5f, 58f, 9.5f);
			DrawRectangle(m_bold_pen, 58f, 6.5f, 77f, 9.5f);
			PutText(47f, 8f, "記号・番号");
			DrawRectangle(4f, 4.5f, 41.3f, 10.4f);
			float[] 上の罫線 = new float[2] { 6.5f, 8.5f };
			foreach (float y in 上の罫線)
			{
				DrawLine(4f, y, 41.3f, y);
			}
			float[] 左右の罫線2 = new float[3] { 7.5f, 23.5f, 27.5f };
			foreach (float x4 in 左右の罫線2)
			{
				DrawLine(x4, 4.5f, x4, 10.4f);
			}
			PutText(4f, 5f, "　－　");
			PutText(24f, 5f, "　－　");
			PutText(4f, 7f, "公負①");
			PutText(24f, 7f, "公受①");
			PutText(4f, 9f, "公負②");
			PutText(24f, 9f, "公受②");
			float[] 左右の罫線3 = new float[4] { 11.5f, 15.5f, 21.5f, 39.5f };
			foreach (float x5 in 左右の罫線3)
			{
				DrawLine(x5, 6f, x5, 6.5f);
				DrawLine(x5, 8f, x5, 8.5f);
				DrawLine(x5, 10f, x5, 10.4f);
			}
			PutText(43f, 11f, "保険薬");
			PutText(43f, 12f, "局の所");
			PutText(43f, 13f, "在地及");
			PutText(43f, 14f, "び名称");
			DrawRectangle(4f, 11f, 41.3f, 15.5f);
			DrawLine(5.4f, 11f, 5.4f, 14f);
			DrawLine(11f, 14f, 11f, 15.5f);
			DrawLine(32f, 11f, 32f, 15.5f);
			DrawLine(4f, 14f, 32f, 14f);
			PutText縦(4f, 11f, "氏　名");
			PutText(33f, 11f, "特　記　事　項");
			PutText(21f, 13f, "年　　　月　　　日生");
			PutText(4f, 14f, "職務上の事由");
			DrawRectangle(4f, 15.5f, 80f, 63f);
			// Horizontal rules of the main box. 24 and 55 bound the detail rows, and 58 to 62
			// split the totals rows.
			float[] 上の罫線2 = new float[6] { 21f, 24f, 55f, 58f, 61f, 62f };
			foreach (float y2 in 上の罫線2)
			{
				DrawLine(4f, y2, 80f, y2);
			}
			float[] 左右の罫線4 = new float[6] { 6f, 35.6f, 37.4f, 71f, 72f, 73f };
			foreach (float x6 in 左右の罫線4)
			{
				DrawLine(x6, 15.5f, x6, 21f);
			}
			PutText縦(4.5f, 16f, "医療機関");
			DrawLine(6f, 20f, 35.6f, 20f);
			float[] 左右の罫線5 = new float[5] { 8f, 12f, 15f, 17f, 19f };
			foreach (float x7 in 左右の罫線5)
			{
				DrawLine(x7, 20f, x7, 21f);
			}
			PutText(6f, 20f, "県番");
			PutText(12f, 20f, "点数表");
			PutText(17f, 20f, "医コ");
			PutText縦(36f, 16f, "保険医氏名");
			PutText縦(38f, 16f, "１２３４５");
			PutText縦(54.5f, 16f, "６７８９");
			PutText(54.5f, 20f, "10");
			PutText縦(71f, 16f, "受付回数");
			float[] 上の罫線3 = new float[2] { 17.5f, 19.5f };
			foreach (float y3 in 上の罫線3)
			{
				DrawLine(72f, y3, 80f, y3);
			}
			PutText(72f, 16f, "保　　　　　 回");
			PutText(72f, 18f, "①　　　　　 回");
			PutText(72f, 20f, "②　　　　　 回");
			DrawLine(16f, 22f, 52f, 22f);
			DrawLine(55f, 22f, 74f, 22f);
			float[] 左右の罫線6 = new float[6] { 6f, 11f, 16f, 52f, 55f, 74f };
			foreach (float x8 in 左右の罫線6)
			{
				DrawLine(x8, 21f, x8, 55f);
			}
			float[] 左右の罫線7 = new float[2] { 59f, 66f };
			foreach (float x9 in 左右の罫線7)
			{
				DrawLine(x9, 22f, x9, 55f);
			}
			// Dashed divider inside the drug column of the detail area.
			DrawLine(m_dash_pen, 46f, 22f, 46f, 55f);
			PutText(4f, 21f, "医師");
			PutText(28f, 21f, "処" + new string('　', 9) + "方");
			PutText(52f, 21f, "調　剤");
			PutText(58f, 21f, "調　剤　報　酬　点　数　　　 点 公費分点数");
			PutText(4f, 22f, "番号 処方月日  調剤月日");
			PutText(22f, 22f, "医薬品名・規格・用量・用法");
			PutText(46f, 22f, "単位薬剤料点数　量");
			// For 改定 values of 21 or more, the column heading is stacked as two five-character
			// lines. Each character is placed 0.75 columns apart to fit the narrow cell; lower
			// values get a single three-character label.
			if ((int)改定 >= 21)
			{
				PutText(55f, 22f, "薬");
				PutText(55.75f, 22f, "剤");
				PutText(56.5f, 22f, "調");
				PutText(57.25f, 22f, "製");
				PutText(58f, 22f, "料");
				PutText(55f, 23f, "調");
				PutText(55.75f, 23f, "剤");
				PutText(56.5f, 23f, "管");
				PutText(57.25f, 23f, "理");
				PutText(58f, 23f, "料");
			}
			else
			{
				PutText(55.5f, 22f, "調剤料");
			}
			PutText(60f, 22f, "薬　剤　料　　　加　算　料　　　　　 点");
			float[] 左右の罫線8 = new float[2] { 6f, 68f };
			foreach (float x11 in 左右の罫線8)
			{
				DrawLine(x11, 55f, x11, 58f);
			}
			float[] 上の罫線4 = new float[2] { 56f, 57f };
			foreach (float y4 in 上の罫線4)
			{
				DrawLine(68f, y4, 80f, y4);
			}
			PutText縦(4.5f, 55f, "摘　要");
			PutText(68f, 55f, "※高額　　　　　　　　円");
			PutText(68f, 56f, "※公　　　　　　　　　点");
			PutText(68f, 57f, "※公　　　　　　　　　点");
			float[] 左右の罫線9 = new float[6] { 6f, 19f, 30f, 39f, 45f, 51f };
			foreach (float x12 in 左右の罫線9)
			{
				DrawLine(x12, 58f, x12, 63f);
			}
			DrawLine(m_dash_pen, 45f, 60f, 80f, 60f);
			PutText縦(4.5f, 58f, "保　険①②");
			PutText(9f, 58f, "請　　　　　求　　点※　　決　　　定　　点　一部負担金額　円　基本料　点　時間外　点");
			PutText(57f, 58f, "薬　　　学　　　管　　　理　　　料");
		}

		/// <summary>
		/// Fills the first-page values: notes, pharmacy details from RPPCFG, institution name and
		/// code, up to 10 doctors, points per payer row, the 摘要 lines and the OCR lines. Payer rows
		/// are fixed: 保険者 on row 60, 公費(1) on row 61 and 公費(2) on row 62.
		/// </summary>
		private void DrawHeader(C調剤報酬明細書Item item)
		{
			Cレセプト共通Model rec1 = item.レセプト共通;
			SetFont(m_gothic_font);
			SetFont倍率(1f, 1f);
			Draw特記事項(rec1.レセプト特記事項);
			PutText全角(47f, 11f, RPPCFG.Instance.Jusho);
			PutText全角(47f, 12f, RPPCFG.Instance.YkkName);
			PutText全角(47f, 13f, RPPCFG.Instance.YTel);
			if (!string.IsNullOrEmpty(rec1.麻薬免許番号))
			{
				PutText全角(47f, 14f, "麻：{0}号", rec1.麻薬免許番号);
			}
			if (rec1.医療機関名称_所在地_所在地 != null)
			{
				// Splits the address at the first full-width space. The first part goes on row 16
				// and any remainder on row 17.
				string[] array = rec1.医療機関名称_所在地_所在地.Split(new char[1] { '　' }, 2);
				PutText全角(7f, 16f, array[0]);
				if (array.Length >= 2)
				{
					PutText(7f, 17f, array[1]);
				}
			}
			PutText全角(7f, 18f, rec1.医療機関名称_所在地_名称);
			SetFont倍率(2f, 1.5f);
			Put保険等の番号(8.3f, 19.9f, rec1.医療機関名称_所在地_コード_都道府県);
			Put保険等の番号(15.3f, 19.9f, rec1.医療機関名称_所在地_コード_点数表);
			Put保険等の番号(19.3f, 19.9f, rec1.医療機関名称_所在地_コード_医療機関コード);
			SetFont倍率(1f, 1f);
			// Indexes 保険医List 0 to 9, so the list must have at least 10 slots. Slots 0 to 4 go in
			// the left column at x=40 and slots 5 to 9 in the right column at x=56.5, both
			// starting at row 16. Example: i=7 gives x 56.5 and y 18.
			for (int i = 0; i < 10; i++)
			{
				float x = ((i >= 5) ? 56.5f : 40f);
				float y = 16f + (float)(i % 5);
				if (rec1.保険医List[i] != null)
				{
					PutText全角(x, y, rec1.保険医List[i].氏名);
				}
			}
			string text = item.Get基本料記号();
			// Symbols of up to 6 characters fit on row 59; longer text is moved up to row 57.
			if (text.Length <= 6)
			{
				PutText(39f, 59f, text);
			}
			else
			{
				PutText(39f, 57f, text);
			}
			PutText(45f, 59f, item.Get時間外等記号());
			PutOCRText(52f, 59f, item.Get薬学管理料記号());
			I公的負担Record i保険者Model = item.保険者;
			負担区分Flags 基本料算定対象 = 負担区分Flags.医療保険;
			I公費Model 基本料対象公費 = item.Get公費(3);
			// When there is no 保険者 but 公費(3) has 法別番号 _12, that 公費 takes its place on row 60, and
			// the points are computed with 第三公費 instead of 医療保険. 一部負担金 and 減免 are still read only
			// from item.保険者, so they stay blank in this case.
			if (i保険者Model == null && 基本料対象公費 != null && 基本料対象公費.公費負担医療_負担者番号.Get法別番号() == 法別番号Types._12)
			{
				i保険者Model = 基本料対象公費;
				基本料算定対象 = 負担区分Flags.第三公費;
			}
			if (i保険者Model != null)
			{
				PutOCRText(73f, 16f, "{0,5}", i保険者Model.処方箋受付回数);
				PutOCRText(7f, 60f, "{0,11}", i保険者Model.合計点数);
				// A 減免 entry takes precedence. Draw減免 then prints 一部負担金 on row 59 and the 減免 text
				// on row 60, instead of 一部負担金 alone on row 60.
				if (item.保険者 != null && item.保険者.負担金額減免_減免区分.HasValue)
				{
					Draw減免(item.保険者);
				}
				else if (item.保険者 != null && item.保険者.一部負担金.HasValue)
				{
					PutOCRText(31f, 60f, "{0,7}", item.保険者.一部負担金.Value);
				}
				int pt = item.Get基本料点数(基本料算定対象);
				PutOCRText(39f, 60f, "{0,6}", pt);
				int pt2 = item.Get時間外点数(基本料算定対象);
				PutOCRText(45f, 60f, "{0,6}", pt2);
				int pt3 = item.Get薬学管理料点数(基本料算定対象);
				PutOCRText(63f, 60f, "{0,6}", pt3);
			}
			I公費Model i公費Model = item.Get公費(1);
			if (i公費Model != null)
			{
				PutOCRText(73f, 18f, "{0,5}", i公費Model.処方箋受付回数);
				PutOCRText(7f, 61f, "{0,11}", i公費Model.合計点数);
				if (i公費Model.一部負担金額.HasValue)
				{
					PutOCRText(31f, 61f, "{0,7}", i公費Model.一部負担金額.Value);
				}
				if (i公費Model.公費給付対象一部負担金.HasValue)
				{
					PutOCRText(31f, 59f, "({0,6})", i公費Model.公費給付対象一部負担金.Value);
				}
				item.Get基本料点数(負担区分Flags.第一公費);
				item.Get時間外点数(負担区分Flags.第一公費);
				item.Get薬学管理料点数(負担区分Flags.第一公費);
				PutOCRText(39f, 61f, "{0,6}", item.Get基本料点数(負担区分Flags.第一公費));
				PutOCRText(45f, 61f, "{0,6}", item.Get時間外点数(負担区分Flags.第一公費));
				PutOCRText(63f, 61f, "{0,6}", item.Get薬学管理料点数(負担区分Flags.第一公費));
			}
			I公費Model i公費Model2 = item.Get公費(2);
			if (i公費Model2 != null)
			{
				PutOCRText(73f, 20f, "{0,5}", i公費Model2.処方箋受付回数);
				PutOCRText(7f, 62f, "{0,11}", i公費Model2.合計点数);
				if (i公費Model2.一部負担金額.HasValue)
				{
					PutOCRText(31f, 62f, "{0,7}", i公費Model2.一部負担金額.Value);
				}
				PutOCRText(39f, 62f, "{0,6}", item.Get基本料点数(負担区分Flags.第二公費));
				PutOCRText(45f, 62f, "{0,6}", item.Get時間外点数(負担区分Flags.第二公費));
				PutOCRText(63f, 62f, "{0,6}", item.Get薬学管理料点数(負担区分Flags.第二公費));
			}
			List<string> list = new List<string>();
			foreach (C摘要欄Model item2 in item.レセプト共通.摘要List)
			{
				string c文字データ = item2.文字データ;
				// These two texts are not listed in the 摘要 area; they are drawn large and red near
				// the top-right corner. The scale is reset afterwards so later text is unaffected.
				if (c文字データ == "災１" || c文字データ == "災２")
				{
					SetFont倍率(2f, 2f);
					PutText(76f, 1f, Brushes.Red, item2.文字データ);
					SetFont倍率(1f, 1f);
				}
				else
				{
					// Each other entry is formatted and converted to full-width characters with
					// the Japanese locale (1041).
					list.Add(Microsoft.VisualBasic.Strings.StrConv(Format摘要(item2), Microsoft.VisualBasic.VbStrConv.Wide, 1041));
				}
			}
			// Only 一部負担金区分 codes _1 and _3 add an extra 摘要 line; any other value adds nothing.
			一部負担金区分コード? 一部負担金区分 = item.レセプト共通.一部負担金区分;
			if (一部負担金区分.HasValue)
			{
				switch (一部負担金区分.Value)
				{
				case 一部負担金区分コード._1:
					list.Add("低所得者Ⅱ");
					break;
				case 一部負担金区分コード._3:
					list.Add("低所得者Ⅰ");
					break;
				}
			}
			Draw摘要欄(list);
			DrawOCR(item);
		}

		/// <summary>
		/// Deferred until print time. It lays the lines out in rows 55 to 58 between grid columns 6
		/// and 68, five lines per sub-column. The number of sub-columns is ceil(count / 5), with a
		/// minimum of 1 so the division stays valid when the list is empty. Example: 12 lines give
		/// 3 sub-columns, each a third of the width, and the 7th line (index 6) lands in sub-column
		/// 1, row 1.
		/// </summary>
		private void Draw摘要欄(IEnumerable<string> lines)
		{
			AddCommand(delegate(IPrintPageEventArgs e)
			{
				// Grid positions are converted with CHAR_PITCH * 2 per column and LINE_PITCH per
				// row, then shifted by the margin bounds.
				float num = 6f * CHAR_PITCH * 2f - (float)e.MarginBounds.Left;
				float num2 = 55f * LINE_PITCH - (float)e.MarginBounds.Top;
				float num3 = 68f * CHAR_PITCH * 2f - (float)e.MarginBounds.Left;
				float num4 = 58f * LINE_PITCH - (float)e.MarginBounds.Top;
				float num5 = (float)Math.Ceiling((float)lines.Count() / 5f);
				if (num5 == 0f)
				{
					num5 = 1f;
				}
				float width = (num3 - num) / num5;
				float num6 = 4f;
				// Leaves 4 units of padding above and below, then divides the remaining height
				// into five line slots.
				float num7 = (num4 - num2 - num6 * 2f) / 5f;
				int num8 = 0;
				int num9 = 0;
				foreach (string item in lines)
				{
					float x = num + (float)num9 * width;
					float num10 = num2 + num6 + (float)num8 * num7;
					// Each line is fitted into its sub-column width by DrawStringInWidth.
					e.Graphics.DrawStringInWidth(item, m_current_font, Brushes.Black, x, num10, width);
					num8++;
					if (num8 >= 5)
					{
						num8 = 0;
						num9++;
					}
				}
			});
		}

		/// <summary>
		/// Turns a 摘要 entry into display text. Listed codes get a fixed or formatted label, and
		/// paired codes produce identical text. Every other code uses its label, with the data
		/// reformatted by the second and third digits of the code.
		/// </summary>
		private string Format摘要(C摘要欄Model 摘要)
		{
			switch (摘要.コメントコード)
			{
			case コメントコード._810000001:
				return 摘要.文字データ;
			case コメントコード._840000138:
				return string.Format("かかりつけ薬剤師包括管理料算定日 {0}日", 摘要.文字データ);
			case コメントコード._840000137:
				return string.Format("かかりつけ薬剤師指導料算定日 {0}日", 摘要.文字データ);
			case コメントコード._840000102:
				return string.Format("在宅患者訪問薬剤管理指導日 {0}日", 摘要.文字データ);
			case コメントコード._840000109:
				return string.Format("服薬管理支援日 {0}日", 摘要.文字データ);
			case コメントコード._840000110:
				return string.Format("退院時共同指導日 {0}日", 摘要.文字データ);
			case コメントコード._830000030:
				return string.Format("処方医氏名：　{0}", 摘要.文字データ);
			case コメントコード._830000031:
				return string.Format("保健医療機関：　{0}", 摘要.文字データ);
			case コメントコード._820100373:
			case コメントコード._820000167:
				return "820100373 後発医薬品を調剤しなかった理由：　患者の意向";
			case コメントコード._820100374:
			case コメントコード._820000168:
				return "820100374 後発医薬品を調剤しなかった理由：　保険薬局の備蓄";
			case コメントコード._820100375:
			case コメントコード._820000169:
				return "820100375 後発医薬品を調剤しなかった理由：　後発医薬品なし";
			case コメントコード._820100376:
			case コメントコード._820000170:
				return string.Format("820100376 後発医薬品を調剤しなかった理由：　{0}", 摘要.文字データ);
			case コメントコード._820100367:
				return "820100367 調剤技術上の必要性";
			case コメントコード._820100368:
				return "820100368 内服用固形剤と内服用液剤";
			case コメントコード._820100369:
				return "820100369 服用方法が異なる";
			case コメントコード._830100001:
				return string.Format("830100001 その他：　{0}", 摘要.文字データ);
			case コメントコード._820100103:
				return "820100103 同居する同一世帯の患者が２人以上";
			case コメントコード._820100371:
				return "820100371 訪問薬剤管理指導を行う患者数が当該建築物の戸数の10パーセント以下";
			case コメントコード._820100372:
				return "820100372 当該建築物戸数が20戸未満で訪問薬剤管理指導を行う患者が２人以下";
			case コメントコード._820100094:
				return "820100094 ユニット数が３以下の認知症対応型共同生活介護事業所";
			case コメントコード._820100377:
				return "820100377 処方箋記載により確認";
			case コメントコード._820100378:
				return "820100378 疑義照会により確認";
			default:
				{
					// Takes digits 2 and 3 of the decimal code. Example: a code of 850100001
					// yields "50" and is formatted as a date, while "51" is formatted as a time.
					// For any other digits the data is appended unchanged.
					string text = ((int)摘要.コメントコード).ToString().Substring(1, 2);
					string c文字データ = 摘要.文字データ;
					switch (text)
					{
					case "50":
						c文字データ = Format年月日摘要(c文字データ);
						break;
					case "51":
						c文字データ = Format時刻摘要(c文字データ);
						break;
					}
					return $"{摘要.コメントコード.GetLabel()}{c文字データ}";
				}
			}
		}

		/// <summary>
		/// Narrows the code string, parses it with Util.CodeStringToDate, and prints it in the
		/// Japanese-era culture as a full-width 年月日 string. On ArgumentOutOfRangeException or
		/// FormatException the input is returned unchanged; other exceptions propagate.
		/// </summary>
		private string Format年月日摘要(string code)
		{
			try
			{
				DateTime dateTime = Util.CodeStringToDate(Microsoft.VisualBasic.Strings.StrConv(code, Microsoft.VisualBasic.VbStrConv.Narrow, 1041));
				return Microsoft.VisualBasic.Strings.StrConv(dateTime.ToString("ggyy年MM月dd日", Util.Get和暦Culture()), Microsoft.VisualBasic.VbStrConv.Wide, 1041);
			}
			catch (ArgumentOutOfRangeException)
			{
			}
			catch (FormatException)
			{
			}
			return code;
		}

		/// <summary>
		/// Needs at least 4 characters, or Substring throws. Example: "0930" becomes "09時30分".
		/// </summary>
		private string Format時刻摘要(string code)
		{
			return $"{code.Substring(0, 2)}時{code.Substring(2, 2)}分";
		}

		/// <summary>
		/// Draws the per-page identity fields: submission target, era, year and month, prefecture
		/// and pharmacy codes, patient name, sex and birth date, the receipt type codes, insurer or
		/// 公費 numbers, and 給付割合.
		/// </summary>
		private void DrawFooter(C調剤報酬明細書Item item)
		{
			Cレセプト共通Model tid = item.レセプト共通;
			SetFont(m_gothic_font);
			SetFont倍率(1.4f, 1.4f);
			switch (item.提出先)
			{
			case 審査支払機関コード.社会保険診療報酬支払基金:
				PutOCRText(20.5f, 2.8f, "1");
				PutText(22f, 3f, "社");
				break;
			case 審査支払機関コード.国保連合会:
				PutOCRText(20.5f, 2.8f, "2");
				PutText(22f, 3f, "国");
				break;
			}
			SetFont倍率(1f, 1f);
			DateTime dateTime = tid.調剤年月;
			// "%g" formats only the era name for the dispensing month; the year and month are
			// printed separately in OCR digits.
			string text = dateTime.ToString("%g", Util.Get和暦Culture());
			PutText(27f, 3f, "{0}", text);
			string text2 = dateTime.ToString("yy", Util.Get和暦Culture());
			PutOCRText(29.5f, 3f, "{0:##}", text2);
			string text3 = dateTime.ToString("MM", Util.Get和暦Culture());
			PutOCRText(33.5f, 3f, "{0:##}", text3);
			PutOCRText(41.5f, 3f, ((int)RPPCFG.Instance.都道府県).ToString());
			PutOCRText(46.5f, 3f, RPPCFG.Instance.YkkCode);
			SetFont倍率(2f, 2f);
			PutText(6f, 11.3f, tid.氏名);
			SetFont倍率(1f, 1f);
			PutOCRText(6f, 13f, "{0}", (int)tid.男女区分);
			switch (tid.男女区分)
			{
			case 男女区分コード.男:
				PutText(8f, 13f, "男");
				break;
			case 男女区分コード.女:
				PutText(8f, 13f, "女");
				break;
			}
			DateTime c生年月日 = tid.生年月日;
			JapaneseCalendar japaneseCalendar = new JapaneseCalendar();
			// JapaneseCalendar eras 1 to 5 get a one-character label beside the number; any other
			// era prints only the number.
			int num = japaneseCalendar.GetEra(c生年月日);
			PutOCRText(15f, 13f, "{0}", num);
			switch (num)
			{
			case 1:
				PutText(17f, 13f, "明");
				break;
			case 2:
				PutText(17f, 13f, "大");
				break;
			case 3:
				PutText(17f, 13f, "昭");
				break;
			case 4:
				PutText(17f, 13f, "平");
				break;
			case 5:
				PutText(17f, 13f, "令");
				break;
			}
			PutOCRText(19f, 13f, "{0,2}", japaneseCalendar.GetYear(c生年月日));
			PutOCRText(23f, 13f, "{0,2}", japaneseCalendar.GetMonth(c生年月日));
			PutOCRText(27f, 13f, "{0,2}", japaneseCalendar.GetDayOfMonth(c生年月日));
			SetFont倍率(1f, 1f);
			Iレセプト種別 レ種 = tid.レセプト種別;
			PutOCRText(60f, 3f, "4");
			PutText(61f, 3f, " 調 剤");
			PutOCRText(65f, 3f, "{0}", (int)レ種.保険種別1);
			switch (レ種.保険種別1)
			{
			case 保険種別1コード._1:
				switch (item.提出先)
				{
				case 審査支払機関コード.社会保険診療報酬支払基金:
					PutText(66f, 3f, " 社");
					break;
				case 審査支払機関コード.国保連合会:
					PutText(66f, 3f, " 国");
					break;
				}
				break;
			case 保険種別1コード._2:
				PutText(66f, 3f, " 公 費");
				break;
			case 保険種別1コード._3:
				PutText(66f, 3f, " 後 期");
				break;
			case 保険種別1コード._4:
				PutText(66f, 3f, " 退 職");
				break;
			}
			PutOCRText(70f, 3f, "{0}", レ種.公的負担者数);
			// Count 1 and count 2 have their own labels, 0 prints no label, and any other value
			// gets the "３ 併" label.
			switch (レ種.公的負担者数)
			{
			case 1:
				PutText(71f, 3f, " 単 独");
				break;
			case 2:
				PutText(71f, 3f, " ２ 併");
				break;
			default:
				if (レ種.公的負担者数 != 0)
				{
					PutText(71f, 3f, " ３ 併");
				}
				break;
			}
			PutOCRText(75f, 3f, "{0}", (int)レ種.本人_家族);
			switch (レ種.本人_家族)
			{
			case 本人_家族コード._2:
				PutText(76f, 3f, " 本 外");
				break;
			case 本人_家族コード._4:
				PutText(76f, 3f, " 六 外");
				break;
			case 本人_家族コード._6:
				PutText(76f, 3f, " 家 外");
				break;
			case 本人_家族コード._8:
				PutText(76f, 3f, " 高外一");
				break;
			case 本人_家族コード._0:
				PutText(76f, 3f, " 高外７");
				break;
			}
			I保険者Model i保険者Model = item.保険者;
			I公費Model i公費Model = item.Get公費(3);
			// Insurer numbers use the OCR insurer font at scale 3. The same 公費(3) with 法別番号 _12
			// fallback as in DrawHeader applies when 保険者 is absent.
			if (i保険者Model != null)
			{
				SetFont倍率(3f, 3f);
				Put保険等の番号(49.4f, 4.8f, i保険者Model.保険者番号);
				int num2 = 0;
				if (!string.IsNullOrEmpty(i保険者Model.被保険者証の記号))
				{
					num2 = i保険者Model.被保険者証の記号.Length;
				}
				// Strings under 10 characters print at scale 2. Longer ones shrink to 18 / length
				// so the total width stays about 18 units; example: 12 characters give scale 1.5.
				if (num2 < 10)
				{
					SetFont倍率(2f, 2f);
				}
				else
				{
					SetFont倍率(18f / (float)num2, 18f / (float)num2);
				}
				if (!string.IsNullOrEmpty(i保険者Model.被保険者証の記号))
				{
					// A 記号 starting with a digit is printed in the OCR insurer font. Otherwise it
					// is drawn as plain text at a slightly adjusted position.
					if (char.IsDigit(i保険者Model.被保険者証の記号[0]))
					{
						Put保険等の番号(58.8f, 6.9f, i保険者Model.被保険者証の記号);
					}
					else
					{
						PutText(59f, 6.6f, i保険者Model.被保険者証の記号);
					}
				}
				num2 = 0;
				if (!string.IsNullOrEmpty(i保険者Model.被保険者証の番号))
				{
					num2 = i保険者Model.被保険者証の番号.Length;
				}
				if (num2 < 10)
				{
					SetFont倍率(2f, 2f);
				}
				else
				{
					SetFont倍率(18f / (float)num2, 18f / (float)num2);
				}
				Put保険等の番号(58.8f, 8.1f, i保険者Model.被保険者証の番号);
			}
			else if (i公費Model != null && i公費Model.公費負担医療_負担者番号.Get法別番号() == 法別番号Types._12)
			{
				SetFont倍率(3f, 3f);
				Put保険等の番号(49.4f, 4.8f, i公費Model.公費負担医療_負担者番号);
				SetFont倍率(2f, 2f);
				Put保険等の番号(58.8f, 8.1f, i公費Model.公費負担医療_受給者番号);
			}
			if (tid.給付割合.HasValue)
			{
				SetFont倍率(1f, 1f);
				PutText全角(75f, 5f, "給割");
				// Integer division keeps only the tens digit; example: 70 prints 7.
				PutOCRText(77f, 5f, "{0}", tid.給付割合.Value / 10);
			}
			I公費Model i公費Model2 = item.Get公費(1);
			if (i公費Model2 != null)
			{
				SetFont倍率(2f, 2f);
				// For these two 受給者番号 values, only the first two characters of 負担者番号 are printed
				// and the 受給者番号 is omitted. 負担者番号 must then have at least 2 characters.
				if (i公費Model2.公費負担医療_受給者番号 == "0000000" || i公費Model2.公費負担医療_受給者番号 == "9999999")
				{
					Put保険等の番号(7.8f, 7f, i公費Model2.公費負担医療_負担者番号.Substring(0, 2));
				}
				else
				{
					Put保険等の番号(7.8f, 7f, i公費Model2.公費負担医療_負担者番号);
					Put保険等の番号(27.8f, 7f, i公費Model2.公費負担医療_受給者番号);
				}
			}
			I公費Model i公費Model3 = item.Get公費(2);
			if (i公費Model3 == null)
			{
				return;
			}
			SetFont倍率(2f, 2f);
			if (i公費Model3.公費負担医療_受給者番号 == "0000000" || i公費Model3.公費負担医療_受給者番号 == "9999999")
			{
				Put保険等の番号(7.8f, 9f, i公費Model3.公費負担医療_負担者番号.Substring(0, 2));
				return;
			}
			Put保険等の番号(7.8f, 9f, i公費Model3.公費負担医療_負担者番号);
			Put保険等の番号(27.8f, 9f, i公費Model3.公費負担医療_受給者番号);
		}

		/// <summary>
		/// Prints one page's detail lines from row 24, one row per Line, with a horizontal rule
		/// under each 処方 group. When 公費(2) exists, an extra rule at column 77 splits the last
		/// column into two 3-wide point columns.
		/// </summary>
		private void DrawBody(C調剤報酬明細書Item.Page page, bool is_公費2あり, bool is_公費対象外の薬剤あり)
		{
			if (is_公費2あり)
			{
				DrawLine(77f, 23f, 77f, 55f);
			}
			SetFont(m_gothic_font);
			SetFont倍率(1f, 1f);
			float num = 24f;
			foreach (C調剤報酬明細書Item.C処方Item item in page.Get処方List())
			{
				foreach (C調剤報酬明細書Item.Line item2 in item.GetLines())
				{
					PutOCRText(4f, num, "{0,2}", item2.医師番号);
					PutOCRText(6f, num, "{0,5}", item2.処方月日);
					PutOCRText(11f, num, "{0,5}", item2.調剤月日);
					PutText(16f, num, 46f, "{0}", item2.処方);
					PutOCRText(36f, num, "{0}", item2.使用量);
					PutText(44f, num, 4f, "{0}", item2.使用量単位);
					// A leading "*" is stripped before printing. If the item has drugs outside 公費,
					// a line is drawn 0.8 rows below the row top under the value.
					if (item2.単位薬剤料.StartsWith("*"))
					{
						PutOCRText(46f, num, "{0,6}", item2.単位薬剤料.Substring(1));
						if (is_公費対象外の薬剤あり)
						{
							DrawLine(46.2f, num + 0.8f, 51.8f, num + 0.8f);
						}
					}
					else
					{
						PutOCRText(46f, num, "{0,6}", item2.単位薬剤料);
					}
					// Values longer than 3 characters don't fit the OCR field, so they are drawn
					// as normal text padded to 6.
					if (item2.調剤数量.Length > 3)
					{
						PutText(52f, num, "{0,6}", item2.調剤数量);
					}
					else
					{
						PutOCRText(52f, num, "{0,3}", item2.調剤数量);
					}
					if (item2.薬剤調製料_調剤管理料.StartsWith("*"))
					{
						PutOCRText(55f, num, "{0,4}", item2.薬剤調製料_調剤管理料.Substring(1));
						if (is_公費対象外の薬剤あり)
						{
							DrawLine(55.2f, num + 0.8f, 58.8f, num + 0.8f);
						}
					}
					else
					{
						PutOCRText(55f, num, "{0,4}", item2.薬剤調製料_調剤管理料);
					}
					PutOCRText(59f, num, "{0,7}", item2.薬剤料);
					PutOCRText(66f, num, 8f, "{0}", item2.加算料);
					if (is_公費2あり)
					{
						if (item2.公費1点数.Length > 3)
						{
							PutText(74f, num, "{0,6}", item2.公費1点数);
						}
						else
						{
							PutOCRText(74f, num, "{0,3}", item2.公費1点数);
						}
						if (item2.公費2点数.Length > 3)
						{
							PutText(77f, num, "{0,6}", item2.公費2点数);
						}
						else
						{
							PutOCRText(77f, num, "{0,3}", item2.公費2点数);
						}
					}
					else
					{
						PutOCRText(74f, num, "{0,6}", item2.公費1点数);
					}
					// Lines flagged Is公費対象薬 get a line across the drug-name area, and only when
					// the item has drugs outside 公費.
					if (is_公費対象外の薬剤あり && item2.Is公費対象薬)
					{
						DrawLine(16.2f, num + 0.8f, 45.8f, num + 0.8f);
					}
					num += 1f;
				}
				DrawLine(4f, num, 80f, num);
			}
		}

		/// <summary>
		/// Prints the three OCR lines bottom-up: GetOCRText(0) on row 66, 1 on row 65 and 2 on row
		/// 64.
		/// </summary>
		private void DrawOCR(C調剤報酬明細書Item item)
		{
			SetFont倍率(1f, 1f);
			float[] array = new float[3] { 66f, 65f, 64f };
			for (int i = 0; i < 3; i++)
			{
				PutOCRText(13f, array[i], "{0}", item.GetOCRText(i));
			}
		}

		/// <summary>
		/// Prints at most 6 entries, at the fixed slots in 特記事項出力位置. Each appears as its two-digit
		/// numeric code followed by its name; example: value 3 prints "03 " then the name.
		/// </summary>
		private void Draw特記事項(Iレセプト特記事項List list)
		{
			if (list == null)
			{
				return;
			}
			for (int i = 0; i < list.Count && i < 特記事項出力位置.Length; i++)
			{
				PutText(特記事項出力位置[i].X, 特記事項出力位置[i].Y, "{0:00} {1}", (int)list[i], list[i]);
			}
		}

		/// <summary>
		/// Uses the OCR block, so m_is_ocr is set, but replaces the 10pt OCRB font with the 6pt
		/// m_hoken_font. The text is converted to half-width before drawing.
		/// </summary>
		private void Put保険等の番号(float x, float y, string text)
		{
			using (WithOCRFont())
			{
				SetFont(m_hoken_font);
				PutText(x, y, "{0}", Microsoft.VisualBasic.Strings.StrConv(text, Microsoft.VisualBasic.VbStrConv.Narrow, 1041));
			}
		}

		private OCRBlock WithOCRFont()
		{
			return new OCRBlock(this);
		}

		/// <summary>
		/// A null format draws nothing. The formatted result is converted to half-width with the
		/// Japanese locale before drawing in the OCR font.
		/// </summary>
		protected void PutOCRText(float x, float y, string format, params object[] args)
		{
			if (format == null)
			{
				return;
			}
			using (WithOCRFont())
			{
				string text = string.Format(format, args);
				PutText(x, y, "{0}", Microsoft.VisualBasic.Strings.StrConv(text, Microsoft.VisualBasic.VbStrConv.Narrow, 1041));
			}
		}

		/// <summary>
		/// Same as the overload above, but passes a width to PutText to constrain the drawn text.
		/// </summary>
		protected void PutOCRText(float x, float y, float width, string format, params object[] args)
		{
			if (format == null)
			{
				return;
			}
			using (WithOCRFont())
			{
				string text = string.Format(format, args);
				PutText(x, y, width, "{0}", Microsoft.VisualBasic.Strings.StrConv(text, Microsoft.VisualBasic.VbStrConv.Narrow, 1041));
			}
		}

		/// <summary>
		/// Two columns of three rows inside the notes box, filled top to bottom, left column first.
		/// </summary>
		private static readonly PointF[] 特記事項出力位置 = new PointF[6]
		{
			new PointF(33f, 12f),
			new PointF(33f, 13f),
			new PointF(33f, 14f),
			new PointF(37f, 12f),
			new PointF(37f, 13f),
			new PointF(37f, 14f)
		};

		/// <summary>
		/// Only when Util.IsAcademic is true, queues a print-time command that tiles a watermark
		/// text in light gray. The text is rotated by -5 degrees and repeated from 200 units left
		/// of the margin to 200 below it, stepping by its measured size. The original transform is
		/// saved and restored so later commands are not rotated.
		/// </summary>
		private void DrawWaterMark()
		{
			if (!Util.IsAcademic)
			{
				return;
			}
			AddCommand(delegate(IPrintPageEventArgs e)
			{
				using (Font font = new Font("ＭＳ 明朝", 24f))
				{
					string s = "RPPアカデミック版";
					SizeF sizeF = e.Graphics.MeasureString(s, font);
					System.Drawing.Drawing2D.Matrix transform = e.Graphics.Transform;
					e.Graphics.RotateTransform(-5f);
					float num = e.MarginBounds.Top;
					while (num < (float)(e.MarginBounds.Bottom + 200))
					{
						for (float num2 = e.MarginBounds.Left - 200; num2 < (float)e.MarginBounds.Right; num2 += sizeF.Width)
						{
							e.Graphics.DrawString(s, font, Brushes.LightGray, num2, num);
						}
						num += sizeF.Height;
					}
					e.Graphics.Transform = transform;
				}
			});
		}

		/// <summary>
		/// Caller guarantees 負担金額減免_減免区分 has a value. The text is the declared name of 減免区分, plus
		/// 減免割合 × 0.1 followed by 割 (example: 5 gives 0.5割), plus 減免金額 followed by 円, each added
		/// only when present. It is fitted into a 14-column width on row 60.
		/// </summary>
		private void Draw減免(I保険者Model 保険者)
		{
			if (保険者.一部負担金.HasValue)
			{
				PutOCRText(31f, 59f, "{0,7}", 保険者.一部負担金.Value);
			}
			string text = 保険者.負担金額減免_減免区分.Value.宣言名();
			if (保険者.負担金額減免_減免割合.HasValue)
			{
				text += $"{保険者.負担金額減免_減免割合.Value * 0.1}割";
			}
			if (保険者.負担金額減免_減免金額.HasValue)
			{
				text += $"{保険者.負担金額減免_減免金額.Value}円";
			}
			PutText(31f, 60f, 14f, "{0}", text);
		}

		/// <summary>
		/// Scope for OCR drawing. The constructor saves the current font, switches to m_ocr_font
		/// and sets m_is_ocr. Dispose restores the saved font and clears the flag, so callers wrap
		/// it in a using block.
		/// </summary>
		private class OCRBlock : IDisposable
		{
			private readonly 調剤報酬明細書Document m_outer;

			private readonly Font m_old_font;

			internal OCRBlock(調剤報酬明細書Document outer)
			{
				m_outer = outer;
				m_old_font = m_outer.GetFont();
				m_outer.SetFont(m_outer.m_ocr_font);
				m_outer.m_is_ocr = true;
			}

			public void Dispose()
			{
				m_outer.SetFont(m_old_font);
				m_outer.m_is_ocr = false;
				GC.SuppressFinalize(this);
			}
		}
	}
}
