using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.Models.DispensingCSV;
using RPPMAN.Print;
using RPPMAN.Tests.Editing;
using RPPMAN.Tests.Online;
using RPPMAN.Views;
using RPPMAN.Views.Screens;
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

    // The prints of a saved reception of two drugs as the pharmacist makes them on 受付一覧画面: F8
    // opens 受付印刷Control's print mode, each kind's key shows it and F1 prints it through the print
    // dialog (OK) to the installed printer, the PDF queue of stubs/Printer, whose PDF holds the
    // patient and the reception's points, amount or drugs; F12 and F7 then print the e-お薬手帳,
    // whose QR code holds the reception's JAHIS text; and 患者一覧画面's F8, F6 the 手帳印刷.
    [Collection("DataDirectory")]
    public class ReceptionPrintTests : IClassFixture<EditingData>, System.IDisposable
    {
        private static readonly string PdfFolder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), "PDF");

        private readonly IConfig config;

        public ReceptionPrintTests(EditingData data)
        {
            data.Use();
            config = RPPCFG.Instance;
            RPPCFG.Instance = EditingData.NewConfig();
            // The e-お薬手帳's JAHIS text carries the pharmacy's code, which a new install lacks.
            RPPCFG.Instance.YkkCode = "1234567";
        }

        public void Dispose()
        {
            RPPCFG.Instance = config;
        }

        [Fact]
        public void ReceptionPrintsReachThePrinterFromThePrintModes()
        {
            var 患者ID = EditingTests.Insert患者();
            var ds = Receptions.Load(患者ID);
            var hist = ds.RPPSTMHIST.NewRPPSTMHISTRow();
            hist.stmcode = ds.RPPSTMHIST.GetNextStmCode();
            hist.stmday = System.DateTime.Today.DateToShortString();
            hist.patcod = (short)患者ID;
            hist.info = new string('0', 40);
            ds.RPPSTMHIST.AddRPPSTMHISTRow(hist);
            var byoin = ds.RPPSTMBYOIN.NewRPPSTMBYOINRow();
            byoin.paycode = ds.RPPSTMBYOIN.GetNextPayCode();
            byoin.RPPSTMHISTRow = hist;
            byoin.b_patcod = (short)患者ID;
            byoin.medcode = 1;
            byoin.doccode = 1;
            byoin.medname = "テストクリニック";
            byoin.docname = "医師 一郎";
            byoin.outdate = hist.stmday;
            ds.RPPSTMBYOIN.AddRPPSTMBYOINRow(byoin);
            var info = ds.RPPSTMINFO.NewRPPSTMINFORow();
            info.infocode = ds.RPPSTMINFO.GetNextInfoCode();
            info.RPPSTMBYOINRow = byoin;
            info.i_patcod = (short)患者ID;
            info.days = 7;
            info.zain = "----";
            info.takemode = "内服";
            info.taketimes = "１日３回";
            info.taketime = "毎食後";
            ds.RPPSTMINFO.AddRPPSTMINFORow(info);
            var phycode = ds.RPPSTMPHY.GetNextPhyCode();
            foreach (var (knpplus, yakname, yakcost) in new[] { ("6200988010", "ロキソニン錠６０ｍｇ", "14.50"), ("6200000330", "カロナール錠３００　３００ｍｇ", "7.90") })
            {
                var phy = ds.RPPSTMPHY.NewRPPSTMPHYRow();
                phy.phycode = phycode++;
                phy.RPPSTMINFORow = info;
                phy.p_patcod = 患者ID;
                phy.knpplus = knpplus;
                phy.yakname = yakname;
                phy.heft = "3";
                phy.yakcost = yakcost;
                phy.yakrate = 1;
                phy.yakunit = "錠";
                ds.RPPSTMPHY.AddRPPSTMPHYRow(phy);
            }
            var 患者 = new ModelSetForEdit(ds).患者List.Single(p => p.ID == 患者ID);
            var 受付 = 患者.Children.Single();
            ((IPersonModelBase)受付).SetPersonData(患者);
            // 服薬管理指導料２, whose master row gives no receipt display symbol.
            受付.Set薬学管理料回数(薬学管理料Types.服薬管理指導料_ホ, 1);
            Receptions.Save(ds);

            using (var driver = new ModalDriver())
            {
                void Print(Control focused, System.Func<string, bool> isMine, string what)
                {
                    var before = Pdfs();
                    driver.Then<Form>(dialog => ((Button)dialog.AcceptButton).PerformClick());
                    EditingTests.Press(focused, Keys.F1);
                    Assert.True(driver.Unexpected.Count == 0, what + ": " + string.Join("\n", driver.Unexpected));
                    WaitForPdf(before, isMine, what);
                }
                // The patient's name, and each figure not as a part of a longer number.
                System.Func<string, bool> Holds(params object[] figures) => pdf =>
                {
                    var text = PdfText(pdf);
                    return text.Replace(" ", "").Contains(患者.氏名.Replace(" ", ""))
                        && figures.All(f => Regex.IsMatch(text, "(?<![0-9])" + Regex.Escape(f.ToString()) + "(?![0-9])"));
                };

                var screen = new 受付一覧画面();
                screen.患者 = 患者;
                using (var form = new MainForm(screen))
                {
                    form.Show();
                    Application.DoEvents();
                    var grid = EditingTests.Find<Control>(screen, "処方せん受付ListDataGridView");
                    EditingTests.Press(grid, Keys.F8);
                    var 点数 = 受付.全点数計算;
                    // The receipt's share is drawn as \530, the Japanese font's ¥530.
                    foreach (var (key, figures) in new[]
                    {
                        (Keys.F4, new object[] { 点数.合計, "\\" + 受付.患者負担金額計算.患者負担金額_10円単位 }), // 領収書
                        (Keys.F11, new object[] { 点数.調剤基本料_基本点 }),                               // 調剤明細書
                        (Keys.F3, new object[] { "薬価：14.50円" }),                                       // 薬剤情報
                        (Keys.F9, new object[] { 点数.合計 + "点", 受付.患者負担金額計算.患者負担金額_10円単位 + "円" }), // 薬歴
                        (Keys.F5, new object[] { "ロキソニン錠６０ｍｇ" }),                                // お薬手帳
                    })
                    {
                        EditingTests.Press(grid, key);
                        Print(grid, Holds(figures), key.ToString());
                    }

                    EditingTests.Press(grid, Keys.F12);
                    EditingTests.Press(grid, Keys.F7);
                    var qrcode = new QRCode();
                    qrcode.Encode(new DispensingCSV(受付, RPPCFG.Instance).ToString());
                    Print(grid, pdf => ShowsQRCode(pdf, qrcode), "e-お薬手帳");
                }

                var patients = new 患者一覧画面();
                using (var form = new MainForm(patients))
                {
                    form.Show();
                    Application.DoEvents();
                    EditingTests.Find<TextBox>(patients, "searchTextBox").Text = "ｳｹﾂｹ";
                    var grid = EditingTests.Find<DataGridView>(patients, "c患者DataGridView");
                    EditingTests.SelectPatient(grid, 患者ID);
                    EditingTests.Press(grid, Keys.F8);
                    EditingTests.Press(grid, Keys.F6);
                    Print(grid, Holds(患者.保険者番号), "手帳印刷");
                }
            }
        }

        /// <summary>The PDFs the queue has written.</summary>
        private static string[] Pdfs() => Directory.Exists(PdfFolder) ? Directory.GetFiles(PdfFolder, "*.pdf") : new string[0];

        /// <summary>Waits for a PDF not among before that isMine (another print may land meanwhile).</summary>
        private static void WaitForPdf(string[] before, System.Func<string, bool> isMine, string what)
        {
            var watch = Stopwatch.StartNew();
            while (!Pdfs().Except(before).Any(isMine))
            {
                Assert.True(watch.Elapsed < System.TimeSpan.FromMinutes(1), what + " was not printed");
                System.Threading.Thread.Sleep(200);
            }
        }

        private static string PdfText(string pdf) => Run("pdftotext", "-q -raw \"" + pdf + "\" -");

        /// <summary>
        /// A statistics screen's F1 previews its document (the pages drawn, then the preview closed)
        /// and F2 prints the same document through the print dialog (OK): one PDF, with each text.
        /// </summary>
        internal static void PreviewThenPrint(ModalDriver driver, Control focused, params string[] texts)
        {
            var before = Pdfs();
            driver.Then<PrintPreviewDialog>(preview =>
            {
                preview.PrintPreviewControl.Refresh();
                Assert.NotEqual(0, ((RPPPrintDocument)preview.Document).PageCount);
                preview.Close();
            });
            driver.Then<Form>(dialog => ((Button)dialog.AcceptButton).PerformClick());
            EditingTests.Press(focused, Keys.F1);
            EditingTests.Press(focused, Keys.F2);
            Assert.True(driver.Unexpected.Count == 0, string.Join("\n", driver.Unexpected));
            WaitForPdf(before, pdf => texts.All(PdfText(pdf).Contains), "the print after the preview");
            Assert.Single(Pdfs().Except(before));
        }

        /// <summary>
        /// The page, read at 100 dpi (a pixel a page unit), shows the QR code's first symbol where
        /// the e-お薬手帳 draws it: 8 units inside the margins of an inch, 2 units a module.
        /// </summary>
        private static bool ShowsQRCode(string pdf, QRCode qrcode)
        {
            var image = Path.GetTempFileName();
            Run("pdftoppm", "-q -r 100 -gray -singlefile \"" + pdf + "\" \"" + image + "\"");
            var bytes = File.Exists(image + ".pgm") ? File.ReadAllBytes(image + ".pgm") : new byte[0];
            File.Delete(image);
            File.Delete(image + ".pgm");
            // P5 WIDTH HEIGHT 255, then a byte a pixel.
            var header = System.Text.Encoding.ASCII.GetString(bytes, 0, System.Math.Min(bytes.Length, 20)).Split(new[] { ' ', '\n' }, 5);
            if (header.Length < 5 || header[0] != "P5" || int.Parse(header[2]) < 110 + 2 * qrcode.Width)
                return false;
            int width = int.Parse(header[1]), pixels = bytes.Length - int.Parse(header[1]) * int.Parse(header[2]);
            return System.Linq.Enumerable.Range(0, qrcode.Width * qrcode.Width).All(i =>
                (bytes[pixels + (109 + i / qrcode.Width * 2) * width + 109 + i % qrcode.Width * 2] < 128) == ((qrcode[0][i] & 1) != 0));
        }

        private static string Run(string tool, string arguments)
        {
            var info = new ProcessStartInfo(tool, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(info))
            {
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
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
