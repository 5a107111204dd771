using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.Print;
using Xunit;

namespace RPPMAN.Tests
{
    public class PrintTests
    {
        // The e-お薬手帳 QR code: QRCode.cs calls qrcodelib.dll, which RPPMAN's config maps to
        // libqrencode; a text over 422 bytes is split into structured-append symbols of version 13
        // (69 modules), each drawn module by module.
        [Fact]
        public void QRCodeEncodesThroughLibqrencodeAndSplitsLongText()
        {
            var qrcode = new QRCode();
            qrcode.Encode(new string('1', 422) + "2");

            Assert.Equal(69, qrcode.Width);
            Assert.Equal(2, qrcode.Count);

            using (var bmp = new Bitmap(69, 69))
            using (var g = Graphics.FromImage(bmp))
            {
                qrcode.DrawTo(new GraphicsAdapter(g), 0, 0, 1, 1);
                // The top-left finder pattern: a dark corner module, a light ring inside it.
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(1, 1).ToArgb());
            }
        }

        // 患者印刷 (LRM) without a patient, the blank form, on A4 with margins of an inch: the PRINT
        // rows are printed in PRINT_ID order, each at its indent (page units) and font size (22 =
        // twice 11), a line of 1/6 inch times that size apart, and %FILE is replaced by the form the
        // document draws; the page, 776 wide, is shrunk to the 627 between the margins, and its 56
        // lines still fit on it.
        [Fact]
        public void PatientFormPrintsTheTemplateRowsAndFillsFile()
        {
            var table = new ReceptDataSet.PRINTDataTable();
            table.AddPRINTRow("LRM", 5, 100, 11, "%FILE", "患者印刷1");
            table.AddPRINTRow("LRM", 2, 300, 22, "薬剤服用歴簿", "患者印刷1");
            table.AddPRINTRow("LRM", 3, 0, 11, "", "患者印刷1");
            table.AddPRINTRow("LRM", 4, 0, 11, "", "患者印刷1");
            var rows = table.SelectByReportTypeAndPrintData("LRM", "患者印刷1");

            using (var document = new 患者印刷Document(null, rows))
            using (var bmp = new Bitmap(827, 1169))
            using (var g = Graphics.FromImage(bmp))
            {
                var graphics = new RecordingGraphics(new GraphicsAdapter(g));
                var page = new PageArgs(graphics, new Rectangle(100, 100, 627, 969), new Rectangle(0, 0, 827, 1169));
                const float scale = 627f / 776f;
                document.OnBeginPrint(new BeginArgs());
                document.OnPrintPage(page);

                Assert.False(page.HasMorePages);
                Assert.Equal(1, document.PageCount);
                var title = graphics.Texts.Single(t => t.Text == "薬剤服用歴簿");
                Assert.Equal(100 + 300 * scale, title.At.X, 3);
                Assert.Equal(100, title.At.Y, 3);
                Assert.Equal(2 * scale, title.Scale, 3);
                Assert.Equal("薬剤服用歴簿", graphics.Texts[0].Text);
                // Two lines of 11 after the title's line of 22: 100/6 × (2 + 1 + 1) below it.
                var first = graphics.Texts[1];
                Assert.Equal("患者番号　：", first.Text);
                Assert.Equal(100 + 100 * scale, first.At.X, 3);
                Assert.Equal(100 + 100f / 6 * 4 * scale, first.At.Y, 3);
                // The name line is twice as large, its "様" after 34 columns of the blank.
                Assert.Contains(graphics.Texts, t => t.Text == new string(' ', 34) + "様" && System.Math.Abs(t.Scale - 2 * scale) < 0.001);
                Assert.DoesNotContain(graphics.Texts, t => t.Text.Contains("%FILE"));
            }
        }
    }

    // A receipt (領収書, LFC) of a reception loaded from recept.mdb as the reception list loads
    // it: the template's %NAME, %JDTE and %PPAY become the patient, the dispensing date and the
    // co-payment, and %FILE the calculation's lines with the drug and the totals.
    [Collection("DataDirectory")]
    public class ReceiptPrintTests : IClassFixture<ClaimData>, System.IDisposable
    {
        private readonly IConfig config;

        public ReceiptPrintTests(ClaimData data)
        {
            System.AppDomain.CurrentDomain.SetData("DataDirectory", data.Dir + "/");
            data.Fill();
            config = RPPCFG.Instance;
            RPPCFG.Instance = new RPPCFG { YkkName = "テスト薬局" };
        }

        public void Dispose()
        {
            RPPCFG.Instance = config;
        }

        [Fact]
        public void ReceiptOfARealReceptionFillsItsVariables()
        {
            var ds = new ReceptDataSet();
            DBLoader.Load(new System.DateTime(2024, 7, 1), ds, _ => { }, _ => { }, _ => { });
            var 受付 = new ModelSetForEdit(ds).患者List.Single().Children.Single();
            var table = new ReceptDataSet.PRINTDataTable();
            table.AddPRINTRow("LFC", 1, 600, 11, "%JDTE発行", "領収証書1");
            table.AddPRINTRow("LFC", 5, 100, 22, "%PPAY.-", "領収証書1");
            table.AddPRINTRow("LFC", 8, 100, 16, "%NAME様", "領収証書1");
            table.AddPRINTRow("LFC", 10, 100, 11, "%FILE", "領収証書1");
            table.AddPRINTRow("LFC", 14, 100, 11, "%BNAM", "領収証書1");

            using (var document = new 領収書Document(受付, table.SelectByReportTypeAndPrintData("LFC", "領収証書1"), 印刷日付種別Types.調剤日, System.DateTime.Today, null))
            using (var bmp = new Bitmap(827, 1169))
            using (var g = Graphics.FromImage(bmp))
            {
                var graphics = new RecordingGraphics(new GraphicsAdapter(g));
                document.OnBeginPrint(new BeginArgs());
                document.OnPrintPage(new PageArgs(graphics, new Rectangle(100, 100, 627, 969), new Rectangle(0, 0, 827, 1169)));

                var texts = graphics.Texts.Select(t => t.Text).ToList();
                Assert.Equal(new System.DateTime(2024, 7, 5).DateToFullString(), texts[0]);
                Assert.Equal("発行", texts[1]);
                Assert.Equal("\\" + 受付.患者負担金額計算.患者負担金額_10円単位, texts[2]);
                Assert.Equal(".-", texts[3]);
                Assert.Equal("山田　太郎", texts[4]);
                Assert.Equal("様", texts[5]);
                Assert.Contains(texts, t => t.Contains("ロキソニン錠６０ｍｇ"));
                Assert.Contains(texts, t => t.StartsWith("合      計") && t.TrimEnd().EndsWith(受付.全点数計算.合計.ToString()));
                Assert.Equal("テスト薬局", texts.Last());
            }
        }
    }

    // The reception's statement of fees (調剤明細書, 受付印刷 F11) of a reception loaded from
    // recept.mdb: the patient and each fee of the calculation on its line, with its points.
    [Collection("DataDirectory")]
    public class StatementPrintTests : IClassFixture<ClaimData>, System.IDisposable
    {
        private readonly IConfig config;

        public StatementPrintTests(ClaimData data)
        {
            System.AppDomain.CurrentDomain.SetData("DataDirectory", data.Dir + "/");
            data.Fill();
            config = RPPCFG.Instance;
            RPPCFG.Instance = new RPPCFG { YkkName = "テスト薬局" };
        }

        public void Dispose()
        {
            RPPCFG.Instance = config;
        }

        [Fact]
        public void StatementListsTheFeesOfTheReception()
        {
            var ds = new ReceptDataSet();
            DBLoader.Load(new System.DateTime(2024, 7, 1), ds, _ => { }, _ => { }, _ => { });
            var 受付 = new ModelSetForEdit(ds).患者List.Single().Children.Single();

            using (var document = new 調剤明細書Document(受付, 印刷日付種別Types.調剤日, System.DateTime.Today))
            using (var bmp = new Bitmap(827, 1169))
            using (var g = Graphics.FromImage(bmp))
            {
                var graphics = new RecordingGraphics(new GraphicsAdapter(g));
                var page = new PageArgs(graphics, new Rectangle(0, 0, 827, 1169), new Rectangle(0, 0, 827, 1169), new PageSettings { PaperSize = new PaperSize("A4", 827, 1169) });
                document.OnBeginPrint(new BeginArgs());
                document.OnPrintPage(page);

                var texts = graphics.Texts;
                // The points column (right-aligned, from column 35) of the line of a label.
                string Points(string label) => texts.Single(t => t.At.Y == texts.Single(x => x.Text == label).At.Y && t.At.X > 600 && t.At.X < 690).Text.Trim();
                Assert.Contains(texts, t => t.Text == "山田　太郎");
                Assert.Contains(texts, t => t.Text == "2024/07/05");
                Assert.Equal("45", Points("調剤基本料"));
                Assert.Equal("24", Points("  内服薬"));
                Assert.Contains(texts, t => t.Text == "ロキソニン錠６０ｍｇ 1日3錠");
                Assert.Equal("28", Points("          ×7日分"));
            }
        }
    }

    // The paper claim (調剤報酬明細書) of the month's one claim as the claim screen prints it, from
    // the claim records the month dialog made: the patient's name, the insurer number, the claim's
    // total in the insurer's 請求 box, the drug line and, in the OCR area at the foot, the insurer
    // record.
    [Collection("DataDirectory")]
    public class ClaimFormPrintTests : IClassFixture<ClaimData>, System.IDisposable
    {
        private readonly IConfig config;

        public ClaimFormPrintTests(ClaimData data)
        {
            System.AppDomain.CurrentDomain.SetData("DataDirectory", data.Dir + "/");
            data.Fill();
            config = RPPCFG.Instance;
            RPPCFG.Instance = new RPPCFG { 都道府県 = 都道府県コード.東京都, YkkCode = "1234567", YkkName = "テスト薬局" };
        }

        public void Dispose()
        {
            RPPCFG.Instance = config;
        }

        [Fact]
        public void ClaimFormDrawsTheClaimRecords()
        {
            using (var form = new Views.MonthInputForm())
            {
                form.Calc(new System.DateTime(2024, 7, 1), true);
                var claim = form.Result[審査支払機関コード.社会保険診療報酬支払基金].レセプトList.OfType<Records.Cレセプト共通Model>().Single();
                using (var document = new 調剤報酬明細書Document(new[] { new C調剤報酬明細書Item(claim) }))
                using (var bmp = new Bitmap(827, 1169))
                using (var g = Graphics.FromImage(bmp))
                {
                    var graphics = new RecordingGraphics(new GraphicsAdapter(g));
                    var settings = new PageSettings { PaperSize = new PaperSize("A4", 827, 1169) };
                    var page = new PageArgs(graphics, new Rectangle(0, 0, 827, 1169), new Rectangle(0, 0, 827, 1169), settings);
                    document.OnBeginPrint(new BeginArgs());
                    document.OnPrintPage(page);

                    Assert.False(page.HasMorePages);
                    var texts = graphics.Texts.Select(t => t.Text).ToList();
                    Assert.Contains("山田　太郎", texts);
                    Assert.Contains("01130012", texts);
                    Assert.Contains(texts, t => t.Contains("ロキソニン錠６０ｍｇ"));
                    // 請求 of the insurer (row 60), right-aligned in 11 columns from column 7
                    var total = graphics.Texts.Single(t => t.Text == "         97");
                    Assert.Equal(60, (int)(total.At.Y / (明細書BaseDocument.PAPER_HEIGHT / 69)));
                    Assert.Contains(texts, t => t.StartsWith("HO,01130012,"));
                }
            }
        }
    }

    internal class BeginArgs : IPrintEventArgs
    {
        public PrintAction PrintAction => PrintAction.PrintToPreview;
        public bool Cancel { set { } }
    }

    internal class PageArgs : IPrintPageEventArgs
    {
        public PageArgs(IGraphics graphics, Rectangle margin, Rectangle page, PageSettings settings = null)
        {
            Graphics = graphics;
            MarginBounds = margin;
            PageBounds = page;
            PageSettings = settings;
        }

        public IGraphics Graphics { get; }
        public Rectangle MarginBounds { get; }
        public Rectangle PageBounds { get; }
        public bool HasMorePages { get; set; }
        public PageSettings PageSettings { get; }
        public IPrintPageEventArgs ModifyBounds(Rectangle marginBounds, Rectangle pageBounds) => new PageArgs(Graphics, marginBounds, pageBounds, PageSettings);
    }

    /// <summary>
    /// Draws through the adapter and keeps each string with the point its origin lands on and
    /// the vertical scale it is drawn at.
    /// </summary>
    internal class RecordingGraphics : IGraphics
    {
        private readonly IGraphics g;
        public readonly List<(string Text, PointF At, float Scale)> Texts = new List<(string, PointF, float)>();

        public RecordingGraphics(IGraphics g) { this.g = g; }

        private void Record(string str, float x, float y)
        {
            using (var m = g.Transform)
            {
                var pts = new[] { new PointF(x, y) };
                m.TransformPoints(pts);
                Texts.Add((str, pts[0], m.Elements[3]));
            }
        }

        public Matrix Transform { get => g.Transform; set => g.Transform = value; }
        public void DrawString(string str, Font font, Brush brush, float x, float y) { Record(str, x, y); g.DrawString(str, font, brush, x, y); }
        public void DrawString(string str, Font font, Brush brush, float x, float y, StringFormat format) { Record(str, x, y); g.DrawString(str, font, brush, x, y, format); }
        public void DrawString(string str, Font font, Brush brush, RectangleF rect, StringFormat format) { Record(str, rect.X, rect.Y); g.DrawString(str, font, brush, rect, format); }
        public void TranslateTransform(float dx, float dy) => g.TranslateTransform(dx, dy);
        public void ScaleTransform(float sx, float sy) => g.ScaleTransform(sx, sy);
        public void RotateTransform(float a) => g.RotateTransform(a);
        public void TransformPoints(CoordinateSpace destSpace, CoordinateSpace srcSpace, PointF[] pts) => g.TransformPoints(destSpace, srcSpace, pts);
        public void SetClip(RectangleF rect) => g.SetClip(rect);
        public void ResetTransform() => g.ResetTransform();
        public SizeF MeasureString(string str, Font font) => g.MeasureString(str, font);
        public void FillRegion(Brush brush, Region region) => g.FillRegion(brush, region);
        public void FillRectangle(Brush brush, float x, float y, float width, float height) => g.FillRectangle(brush, x, y, width, height);
        public void DrawRectangle(Pen pen, Rectangle rect) => g.DrawRectangle(pen, rect);
        public void DrawRectangle(Pen pen, float left, float top, float width, float height) => g.DrawRectangle(pen, left, top, width, height);
        public void DrawLine(Pen pen, float x1, float y1, float x2, float y2) => g.DrawLine(pen, x1, y1, x2, y2);
        public void DrawLine(Pen pen, PointF p1, PointF p2) => g.DrawLine(pen, p1, p2);
        public void DrawImage(Image image, RectangleF destRect, RectangleF srcRect, GraphicsUnit srcUnit) => g.DrawImage(image, destRect, srcRect, srcUnit);
    }
}
