/*
 * Prints a one-page report for each prescription in a reception that has at least one drug
 * prescribed by generic name, pairing each such drug's generic master name with the dispensed drug
 * name. OnBeginPrint builds a PrintData from the reception and cancels the job when no
 * prescription qualifies. Each PrintPageBody draws the ruled grid, the header, eight numbered drug
 * rows and the pharmacy footer from configuration, then advances PrintData and sets HasMorePages.
 * PrintData keeps two queues: a prescription queue whose front is always a qualifying
 * prescription, and a queue of that prescription's generic drugs that the rows consume one per
 * row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using RPPMAN.Enums;
using RPPMAN.Models;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Print;


class 一般名処方せん報告書Document : 受付Document
{
    private class PrintData
    {
        /// <summary>
        /// Used as the reference date when each drug code is looked up in the drug master.
        /// </summary>
        private readonly DateTime 調剤日;
        private readonly C処方せんQueue 処方せんQueue;
        private C医薬品Queue 医薬品Queue;

        internal PrintData(I受付 受付)
        {
            // With no reception the prescription queue is empty, so HasData is false and
            // OnBeginPrint cancels before any drug row is drawn; 医薬品Queue is not assigned on this
            // path.
            if (受付 is null)
            {
                調剤日 = DateTime.Today;
                処方せんQueue = new(Array.Empty<I処方せん>());
                return;
            }
            調剤日 = 受付.調剤日;
            処方せんQueue = new(受付.Children);
            // The queue constructor has already dropped leading prescriptions without generic
            // drugs, so these drugs come from the first qualifying prescription.
            医薬品Queue = new(処方せんQueue.Get一般名処方医薬品Collection());
        }

        internal bool HasData()
        {
            return 処方せんQueue.HasData();
        }

        internal void Draw医療機関(IGraphics g, Font f, float x, float y)
        {
            処方せんQueue.Draw医療機関(g, f, x, y);
        }

        internal void Draw医師(IGraphics g, Font f, float x, float y)
        {
            処方せんQueue.Draw医師(g, f, x, y);
        }

        internal void Draw処方日(IGraphics g, Font f, float x, float y)
        {
            処方せんQueue.Draw処方日(g, f, x, y);
        }

        internal void Draw医薬品対応(IGraphics g, Font f, int n)
        {
            医薬品Queue.DrawItem(g, f, n, 調剤日);
        }

        /// <summary>
        /// Stays on the same prescription while drugs remain, so a prescription with 11 generic
        /// drugs prints rows 1–8 on one page and rows 1–3 on the next. Otherwise it moves to the
        /// next qualifying prescription and loads that prescription's drugs.
        /// </summary>
        internal void NextPage()
        {
            if (医薬品Queue.HasData()) { return; }

            処方せんQueue.Next();
            医薬品Queue = new(処方せんQueue.Get一般名処方医薬品Collection());
        }

        private class C処方せんQueue
        {
            private readonly Queue<I処方せん> data;

            internal C処方せんQueue(IEnumerable<I処方せん> collection)
            {
                data = new(collection);
                First();
            }

            internal bool HasData()
            {
                return data.Count > 0;
            }

            /// <summary>
            /// Flattens the 処方 drugs of every 調剤 under the current prescription and keeps only
            /// those marked Is一般名処方. The query is deferred; C医薬品Queue materialises it. When no
            /// prescription remains, it returns an empty sequence.
            /// </summary>
            internal IEnumerable<I医薬品> Get一般名処方医薬品Collection()
            {
                if (!HasData()) { return System.Linq.Enumerable.Empty<I医薬品>(); }

                return 
                    Current.Children
                    .SelectMany(
                        調剤 => 調剤.処方.Children,
                        (調剤, 医薬品) => new { 調剤, 医薬品 })
                    .Where(a => a.医薬品.Is一般名処方)
                    .Select(a => a.医薬品);
            }

            /// <summary>
            /// Queue.Peek throws on an empty queue, so the Draw methods depend on HasData having
            /// been true.
            /// </summary>
            private I処方せん Current => data.Peek();

            /// <summary>
            /// Discards prescriptions from the front until one has a generic drug, leaving the
            /// queue empty if none does.
            /// </summary>
            private void First()
            {
                while (HasData() && Get一般名処方医薬品Collection().FirstOrDefault() is null)
                {
                    data.Dequeue();
                }
            }

            internal void Next()
            {
                data.Dequeue();
                First();
            }

            internal void Draw医療機関(IGraphics g, Font f, float x, float y)
            {
                g.DrawString(Current.医療機関.名称, f, Brushes.Black, x, y);
            }

            internal void Draw医師(IGraphics g, Font f, float x, float y)
            {
                g.DrawString(Current.医師.氏名, f, Brushes.Black, x, y);
            }

            internal void Draw処方日(IGraphics g, Font f, float x, float y)
            {
                g.DrawString(Current.処方日.DateToFullString(), f, Brushes.Black, x, y);
            }
        }

        private class C医薬品Queue
        {
            private readonly Queue<I医薬品> data;

            internal C医薬品Queue(IEnumerable<I医薬品> collection)
            {
                data = new(collection);
            }

            internal void DrawItem(IGraphics g, Font f, int n, DateTime 調剤日)
            {
                // Row n sits 11.8 units below its grid line (449.3 + (n−1)·37.375). For example, n
                // = 1 gives y = 461.1 and n = 8 gives y = 722.725.
                var y = 461.1f + (n - 1) * 37.375f;
                // The number and arrow are drawn before the empty check, so all eight rows are
                // numbered even after the drugs run out.
                g.DrawString(n.ToString(), f, Brushes.Black, 111.9f, y);
                g.DrawString("⇒", f, Brushes.Black, 430.4f, y);
                if (!HasData()) { return; }

                var 医薬品 = data.Dequeue();
                var m = C医薬品マスター.FromCode(医薬品.Code, 調剤日);
                I一般名処方マスタ? 一般名 = null;
                // The generic-name column stays blank when the code has no master entry as of 調剤日,
                // or when that entry has no 一般名. The dispensed name is still printed.
                if (m != null)
                {
                    一般名 = m.一般名;
                }
                if (一般名 != null)
                {
                    g.DrawStringInWidth(一般名.名称.英数字半角カナ全角(), f, Brushes.Black, 140f, y, 290f);
                }
                g.DrawStringInWidth(医薬品.名称.英数字半角カナ全角(), f, Brushes.Black, 450f, y, 290f);
            }

            internal bool HasData()
            {
                return data.Count > 0;
            }
        }
    }

    protected override float PAGE_WIDTH => 799;
    /// <summary>
    /// Created in OnBeginPrint. PrintPageBody dereferences it with !, so pages must only be printed
    /// after OnBeginPrint.
    /// </summary>
    private PrintData? printData;

    public 一般名処方せん報告書Document(I受付 受付, ReceptDataSet.PRINTRow[] template, 印刷日付種別Types 日付種別, DateTime ユーザ日付)
        : base(受付, template, 日付種別, ユーザ日付) { }

    protected override RPPPrintDocument.IndentUnits IndentUnit => RPPPrintDocument.IndentUnits.DOTNET_FRAMEWORK;

    /// <summary>
    /// Scales the content box (x 90–685, y 90–900, 595 × 810) down to the printable area minus a
    /// 2-unit margin on each side, and never enlarges it. For example, a printable height of 780
    /// gives 776 / 810 ≈ 0.958 as the zoom. If the scaled box then crosses the left or top edge, it
    /// is shifted inward; otherwise, if it crosses the right or bottom edge, it is shifted back
    /// from that edge.
    /// </summary>
    protected override void FitPageToPaper(IPrintPageEventArgs e)
    {
        var args = e;
        var printableArea = args.PageSettings.PrintableArea;

        var rectF = RectangleF.FromLTRB(
            left: 90,
            top: 90,
            right: 685,
            bottom: 900);

        var width_ratio = Math.Min((printableArea.Width - 4) / rectF.Width, 1);
        var height_ratio = Math.Min((printableArea.Height - 4) / rectF.Height, 1);
        var zoom_ratio = Math.Min(width_ratio, height_ratio);

        var x = 0F;
        if (rectF.Left * zoom_ratio < printableArea.Left + 2)
        {
            x = printableArea.Left + 2 - rectF.Left * zoom_ratio;
        }
        else if (rectF.Right * zoom_ratio > printableArea.Right - 2)
        {
            x = printableArea.Right - 2 - rectF.Right * zoom_ratio;
        }

        var y = 0F;
        if (rectF.Top * zoom_ratio < printableArea.Top + 2)
        {
            y = printableArea.Top + 2 - rectF.Top * zoom_ratio;
        }
        else if (rectF.Bottom * zoom_ratio > printableArea.Bottom - 2)
        {
            y = printableArea.Bottom - 2 - rectF.Bottom * zoom_ratio;
        }

        args.Graphics.TranslateTransform(x, y);
        args.Graphics.ScaleTransform(zoom_ratio, zoom_ratio);
    }

    /// <summary>
    /// A new PrintData on every print run makes a reprint start again from the first prescription.
    /// </summary>
    public override void OnBeginPrint(IPrintEventArgs e)
    {
        base.OnBeginPrint(e);
        printData = new(m_受付);
        e.Cancel = !printData.HasData();
    }

    /// <summary>
    /// Header fields for institution, doctor and issue date come from the current prescription.
    /// Patient and dispensing fields come from m_受付, so they repeat on every page.
    /// </summary>
    protected override void PrintPageBody(IPrintPageEventArgs e)
    {
        var args = e;
        var g = args.Graphics;
        Print罫線(g);

        using var f = new Font("MS Gothic", 11, FontStyle.Regular);
        using var fb = new Font("MS Gothic", 11, FontStyle.Bold);
        using var f20 = new Font("MS Gothic", 20.9F, FontStyle.Regular);
        using var sf = new StringFormat { Alignment = StringAlignment.Far };

        g.DrawString("一般名処方に係わる調剤情報提供書", f20, Brushes.Black, 197.1F, 102.3F);
        // The Far alignment right-aligns the date at x = 740, like "先生" below it.
        g.DrawString(GetJDTE(), f, Brushes.Black, 740F, 195.1F, sf);
        g.DrawString("医療機関名", f, Brushes.Black, 220.4F, 223.4F);
        g.DrawString("診療科名", f, Brushes.Black, 440F, 223.4F);
        g.DrawString("処方医", f, Brushes.Black, 610F, 223.4F);
        printData!.Draw医療機関(g, f, 112.7F, 254.1F);
        printData.Draw医師(g, f, 540F, 254.1F);
        g.DrawString("先生", f, Brushes.Black, 740F, 254.1F, sf);
        g.DrawString("患者ＩＤ", f, Brushes.Black, 112.7F, 287.4F);
        g.DrawString("患者氏名", f, Brushes.Black, 112.7F, 319.2F);
        g.DrawString(m_受付.氏名, f, Brushes.Black, 235.3F, 319.2F);
        g.DrawString("様", f, Brushes.Black, 570F, 319.2F);
        g.DrawString("性別", f, Brushes.Black, 615F, 319.2F);
        g.DrawString(m_受付.性別.ToString(), f, Brushes.Black, 670F, 319.2F);
        g.DrawString("患者生年月日", f, Brushes.Black, 112.7F, 351F);
        g.DrawString(m_受付.生年月日.DateToFullString(), f, Brushes.Black, 235.3F, 351F);
        g.DrawStringInWidth("処方せん交付日", f, Brushes.Black, 112.7F, 376.7F, 100);
        printData.Draw処方日(g, f, 235.3F, 376.7F);
        g.DrawString("調剤日", f, Brushes.Black, 112.7F, 402.5F);
        g.DrawString(m_受付.調剤日.DateToFullString(), f, Brushes.Black, 235.3F, 402.5F);
        g.DrawString("処方せん記載一般名薬品", fb, Brushes.Black, 186.1F, 430.7F);
        g.DrawString("調 剤 薬 品 名", fb, Brushes.Black, 522.5F, 430.7F);
        // Eight rows match the eight bands between the nine grid lines drawn in Print罫線.
        for (int i = 1; i <= 8; i++)
        {
            printData.Draw医薬品対応(g, f, i);
        }
        g.DrawString("連絡欄", f, Brushes.Black, 107.8F, 755.7F);
        g.DrawString("薬局名", f, Brushes.Black, 114.9F, 841.7F);
        g.DrawString(RPPCFG.Instance.YkkName, f, Brushes.Black, 230F, 841.7F);
        g.DrawString("住所", f, Brushes.Black, 114.9F, 879.1F);
        g.DrawString(RPPCFG.Instance.Jusho, f, Brushes.Black, 230F, 879.1F);
        g.DrawString("ＴＥＬ", f, Brushes.Black, 114.9F, 916.6F);
        g.DrawString(RPPCFG.Instance.YTel, f, Brushes.Black, 230F, 916.6F);
        g.DrawString("ＦＡＸ", f, Brushes.Black, 440F, 916.6F);
        g.DrawString(RPPCFG.Instance.YFax, f, Brushes.Black, 550F, 916.6F);
        g.DrawString("薬剤師", f, Brushes.Black, 114.9F, 953.9F);
        g.DrawString(RPPCFG.Instance.Name, f, Brushes.Black, 230F, 953.9F);
        g.DrawString("印", f, Brushes.Black, 680F, 953.9F);

        // NextPage has to run after the rows have been drawn, because drawing the rows dequeues
        // the drugs that it checks.
        printData.NextPage();
        args.HasMorePages = printData.HasData();
    }

    private void Print罫線(IGraphics g)
    {
        var table大枠 = RectangleF.FromLTRB(
            left: 100.3F,
            top: 214.9F,
            right: 743.7F,
            bottom: 979.0F);

        // Pens.Black is a system pen and cannot be modified, so a clone is widened and disposed
        // instead.
        using (var p = (Pen)Pens.Black.Clone())
        {
            p.Width = 3F;
            g.DrawRectangle(p, table大枠.Left, table大枠.Top, table大枠.Width, table大枠.Height);
            g.DrawLine(p, table大枠.Left, 279F, table大枠.Right, 279F);
            g.DrawLine(p, table大枠.Left, 422.3F, table大枠.Right, 422.3F);
            g.DrawLine(p, table大枠.Left, 827.1F, table大枠.Right, 827.1F);
        }

        using (var p = (Pen)Pens.Black.Clone())
        {
            p.Width = .5F;
            g.DrawLine(p, table大枠.Left, 242F, table大枠.Right, 242F);
            g.DrawLine(p, table大枠.Left, 306F, table大枠.Right, 306F);
            g.DrawLine(p, table大枠.Left, 343.6F, table大枠.Right, 343.6F);
            g.DrawLine(p, table大枠.Left, 369.5F, table大枠.Right, 369.5F);
            g.DrawLine(p, table大枠.Left, 395.3F, table大枠.Right, 395.3F);

            // Lines at 449.3 + i·37.375 for i = 0…8. The last one lands at 748.3, where the
            // row-number divider drawn below also ends.
            for (int i = 0; i < 9; i++)
            {
                var y = 449.3F + i * 37.375F;
                g.DrawLine(p, table大枠.Left, y, table大枠.Right, y);
            }

            g.DrawLine(p, table大枠.Left, 866.5F, table大枠.Right, 866.5F);
            g.DrawLine(p, table大枠.Left, 903.2F, table大枠.Right, 903.2F);
            g.DrawLine(p, table大枠.Left, 941.5F, table大枠.Right, 941.5F);

            g.DrawLine(p, 413.9F, 214.9F, 413.9F, 279F);
            g.DrawLine(p, 530.9F, 214.9F, 530.9F, 279F);
            g.DrawLine(p, 213F, 279F, 213F, 422.3F);
            g.DrawLine(p, 607F, 306F, 607F, 343.6F);
            g.DrawLine(p, 656.6F, 306F, 656.6F, 343.6F);
            g.DrawLine(p, 433.6F, 422.3F, 433.6F, 449.3F);
            g.DrawLine(p, 131.3F, 449.3F, 131.3F, 748.3F);
            g.DrawLine(p, 213F, 827.1F, 213F, 979.0F);
            g.DrawLine(p, 421F, 903.2F, 421F, 941.5F);
            g.DrawLine(p, 533.4F, 903.2F, 533.4F, 941.5F);
        }
    }
}
