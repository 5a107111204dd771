using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;

namespace RPPMAN.Print
{
    class 薬歴印刷Document : 受付Document
    {
        /// <summary>
        /// Page height in lines; the other limits are byte widths in Shift_JIS, where
        /// full-width characters count more than one byte.
        /// </summary>
        internal const int MED_PRINT_MAX_LINE = 57;
        /// <summary>
        /// Wrap width for 行分割 and the field in which a long doctor name is right-aligned.
        /// </summary>
        internal const int MED_PRINT_MAX_CHAR = 40;
        /// <summary>
        /// A medical institution name longer than this in bytes, or a doctor name longer than
        /// MED_PRINT_MAX_DOCNAME, moves the two names onto separate lines.
        /// </summary>
        internal const int MED_PRINT_MAX_MEDNAME = 24;
        internal const int MED_PRINT_MAX_DOCNAME = 20;

        /// <summary>
        /// 1-based line of the first page where this reception's body begins, as returned by
        /// Get開始行.
        /// </summary>
        private readonly int m_start_linenum;
        /// <summary>
        /// Body line counter, kept in 1..MED_PRINT_MAX_LINE by LineFeed.
        /// </summary>
        private int m_current_linenum;

        private enum Modes
        {
            Header,
            Body,
        }

        private Modes mode;

        override protected float PAGE_WIDTH => 733f;

        internal 薬歴印刷Document(I受付 受付, int start_linenum, ReceptDataSet.PRINTRow[] template) : base(受付, template)
        {
            m_start_linenum = start_linenum;
            m_variable_table["FILE"] = (Action)DrawHeaderFILE;
            m_variable_table["LNUM"] = (Action)DrawLNUM;
            mode = Modes.Header;
        }

        /// <summary>
        /// A new print run may follow one that ended in Body mode, so FILE and mode are put back to
        /// their header state before the base starts.
        /// </summary>
        override public void OnBeginPrint(IPrintEventArgs e)
        {
            m_variable_table["FILE"] = (Action)DrawHeaderFILE;
            mode = Modes.Header;
            base.OnBeginPrint(e);
        }

        override protected IndentUnits IndentUnit => IndentUnits.DOS_PCPR_PRINTER;

        /// <summary>
        /// Runs at the %BODY template row: skips down to the start line while mode is still Header,
        /// so LineFeed does not count these lines, then sets the counter directly and turns on body
        /// drawing.
        /// </summary>
        private void DrawBODY()
        {
            m_current_linenum = 1;
            for (int i = 0; i < m_start_linenum - 1; i++)
            {
                NewLine();
            }
            m_current_linenum = m_start_linenum;
            m_variable_table["FILE"] = (Action)DrawBodyFILE;
            mode = Modes.Body;
        }

        /// <summary>
        /// Draws one reception. Its first prescription gets a header block of dispensing date with
        /// fees, prescription date, optional time-surcharge line and points line; later
        /// prescriptions get only their date line. Names, one group per 調剤, memos, remarks and the
        /// brand-reason line follow.
        /// </summary>
        private void DrawBodyFILE()
        {
            // Despite its name, first stays false until the first prescription's header block has
            // been drawn, and true afterwards.
            bool first = false;
            bool is_next_page = true;

            foreach (var 処方せん in m_受付.Children)
            {
                var 処方日 = Util.DateToFullString(処方せん.処方日);

                // The first line goes on the current template line; every later prescription
                // starts with a line break.
                if (is_next_page)
                    is_next_page = false;
                else
                    NewLine();

                if (first)
                {
                    PutText(indent: 144, "[処方日]{0}", 処方日);
                    PutText(indent: 810, "|");
                }
                else
                {
                    PutText(indent: 144, "[調剤日]{0:-19}  {1:-15}",
                                         Util.DateToFullString(m_受付.調剤日),
                                         Get薬学管理料());
                    PutText(indent: 810, "|");

                    NewLine();
                    PutText(indent: 144, "[処方日]{0:-36}",
                                         処方日);
                    PutText(indent: 810, "|");

                    if (m_受付.時間加算日時 != null)
                    {
                        // The label is the surcharge kind's declared name with 加算 replaced by 受付;
                        // a scheduled surcharge shows only month and day, others also hour and
                        // minute.
                        string 時間区分Str = m_受付.受付時間区分.宣言名().Replace("加算", "受付");
                        NewLine();
                        var formatStr = "MM月dd日HH時mm分";
                        if (m_受付.受付時間区分 == Enums.時間加算区分コード.予定加算)
                            formatStr = "MM月dd日";
                        PutText(indent: 144, "[{0}] {1}",
                            時間区分Str,
                            ((DateTime)m_受付.時間加算日時).ToString(formatStr, Util.Get西暦Culture()));
                        PutText(indent: 810, "|");
                    }

                    NewLine();
                    // Points total, patient share ratio, and patient payment rounded to 10-yen
                    // units.
                    PutText(indent: 144, "調剤点数{0,6}点 割合 {1:###} 割 合計{2,6}円",
                                         m_受付.全点数計算.合計,
                                         m_受付.一部負担金の割合,
                                         m_受付.患者負担金額計算.患者負担金額_10円単位);
                    PutText(indent: 810, "|");

                    first = true;
                }

                var 医療機関名byte = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(処方せん.医療機関.名称);
                var 医師名byte = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(処方せん.医師.氏名);
                // Either name over its limit puts the institution on one line and the doctor
                // right-aligned on the next; GetFILE行数 counts this as 2 lines. Example: a 22-byte
                // doctor name gets 40 − 22 = 18 leading spaces.
                if (医療機関名byte > MED_PRINT_MAX_MEDNAME || 医師名byte > MED_PRINT_MAX_DOCNAME)
                {
                    NewLine();
                    PutText(indent: 144, "{0}", 処方せん.医療機関.名称);
                    PutText(indent: 810, "|");
                    NewLine();
                    PutText(indent: 180, "{0}", new string(' ', MED_PRINT_MAX_CHAR - 医師名byte) + 処方せん.医師.氏名);
                    PutText(indent: 810, "|");
                }
                else
                {
                    NewLine();
                    PutText(indent: 144, "{0}", 処方せん.医療機関.名称);
                    PutText(indent: 504, "{0}", 処方せん.医師.氏名);
                    PutText(indent: 810, "|");
                }
                // Numbers the 調剤 groups 1), 2), … within each prescription.
                var infonum = 1;
                foreach (var 調剤 in 処方せん.Children)
                {
                    NewLine();
                    Draw剤形用法数量(調剤, infonum);
                    foreach (var 医薬品 in 調剤.処方.Children)
                    {
                        NewLine();
                        PutText(indent: 180, width: 414, "{0}", 医薬品.名称);
                        PutText(indent: 594, "{0,7}", 医薬品.処方せんに記載の使用量);
                        PutText(indent: 720, "{0}", 医薬品.数量単位略称);
                        PutText(indent: 810, "|");
                    }
                    // Memos are wrapped by 行分割 at 40 Shift_JIS bytes; each piece is one line, as
                    // GetFILE行数 counts.
                    if (!string.IsNullOrEmpty(調剤.印刷用メモ))
                    {
                        foreach (var memo in 行分割(調剤.印刷用メモ))
                        {
                            NewLine();
                            PutText(indent: 180, "{0}", memo);
                            PutText(indent: 810, "|");
                        }
                    }
                    infonum++;
                }
            }

            // Each remark takes at least one line, even with empty text, because 行分割 always
            // returns one element.
            foreach (var memo in m_受付.摘要List)
            {
                foreach (var memo_each in 行分割(memo.文字データ))
                {
                    NewLine();
                    PutText(indent: 180, "{0}", memo_each);
                    PutText(indent: 810, "|");
                }
            }
            var 先発理由 = m_受付.Get先発理由簡略Text();
            if (!string.IsNullOrEmpty(先発理由))
            {
                NewLine();
                PutText(indent: 180, "{0}", 先発理由);
                PutText(indent: 810, "|");
            }
        }

        private void DrawLNUM()
        {
            // Prints the current body line number in a two-character field.
            DrawText("{0,2}", m_current_linenum);
        }

        /// <summary>
        /// Prints the page's line numbers 1 to 57 down the side, then returns to where drawing
        /// stood before.
        /// </summary>
        private void DrawSIDE()
        {
            PointF backupPos = default;
            // The position is read when the queued command runs, not at this call; both lambdas
            // share backupPos so the second restores what the first saved.
            AddCommand(e =>
            {
                backupPos = m_current_pos;
            });
            for (int i = 1; i <= MED_PRINT_MAX_LINE; i++)
            {
                DrawTextLine("{0,2}", i);
            }
            AddCommand(e =>
            {
                m_current_pos = backupPos;
            });
        }

        private void PutText(int indent, string format, params object[] args)
        {
            SetIndent(indent);
            DrawText(format, args);
        }

        private void PutText(int indent, int width, string format, params object[] args)
        {
            SetIndent(indent);
            DrawText(width, format, args);
        }

        /// <summary>
        /// Joins the symbols of all pharmacy-management fees with no separator; with no fees it
        /// returns an empty string.
        /// </summary>
        private string Get薬学管理料()
        {
            var 薬学管理料名称Records = new StringBuilder();
            foreach (var 薬学管理料単位 in m_受付.全点数計算.薬学管理料List)
            {
                薬学管理料名称Records.Append(薬学管理料単位.記号);
            }
            return 薬学管理料名称Records.ToString();
        }

        /// <summary>
        /// Routes each template row by the current mode and by markers in PRINT_SETTING.
        /// </summary>
        protected override void CalcCommand(ReceptDataSet.PRINTRow row)
        {
            Logger.DebugFormat("{0}:{1}", row.PRINT_ID, mode);
            int size = row.SPACE_SIZE;
            // Rows with these SPACE_SIZE values always go straight to the base, before any marker
            // or mode check.
            if (size == 8888 || size == 9999)
            {
                base.CalcCommand(row);
                return;
            }
            if (row.PRINT_SETTING.Contains("%BODY"))
            {
                DrawBODY();
                return;
            }
            if (row.PRINT_SETTING.Contains("%SIDE"))
            {
                if (m_start_linenum == 1)
                {
                    SetIndent(row.SPACE_SIZE);
                    DrawSIDE();
                }
                return;
            }
            // When continuing mid-page, header rows keep their height at their font size but print
            // nothing, so the body still lands on the computed line.
            if (mode == Modes.Header && m_start_linenum > 1)
            {
                SetFont倍率(row.FONT_SIZE);
                NewLine();
                return;
            }
            base.CalcCommand(row);
        }

        /// <summary>
        /// Redraws the header on a new page: runs the template rows before %BODY through the base,
        /// bypassing this class's CalcCommand so nothing is suppressed, and always draws the side
        /// numbers.
        /// </summary>
        private void DrawHeader()
        {
            mode = Modes.Header;
            m_variable_table["FILE"] = (Action)DrawHeaderFILE;
            foreach (var row in m_template)
            {
                if (row.PRINT_SETTING.Contains("%BODY"))
                {
                    break;
                }
                if (row.PRINT_SETTING.Contains("%SIDE"))
                {
                    SetIndent(row.SPACE_SIZE);
                    DrawSIDE();
                    continue;
                }
                base.CalcCommand(row);
            }
            // Body drawing resumes after the header, with FILE bound to the body again.
            m_variable_table["FILE"] = (Action)DrawBodyFILE;
            mode = Modes.Body;
        }

        /// <summary>
        /// Header line: patient name at font 12, then sex, insured or dependant status and birth
        /// date at font 11, then No.
        /// </summary>
        private void DrawHeaderFILE()
        {
            SetFont倍率(12);
            PutText(indent: 144, "{0}様", ((IPersonModelBase)m_受付).氏名);
            SetFont倍率(11);
            {
                string s = string.Format("[{0}・", ((IPersonModelBase)m_受付).性別);
                PutText(indent: 594, "{0}", s);
            }
            {
                string s = ((IPersonModelBase)m_受付).Is被保険者 ? "被保険者" : "被扶養者";
                s += "]";
                PutText(indent: 666, "{0}", s);
            }
            {
                string s = Util.DateToFullString(((IPersonModelBase)m_受付).生年月日) + "生";
                PutText(indent: 810, "{0}", s);
            }
            PutText(indent: 1134, "No");
        }

        override protected void LineFeed()
        {
            base.LineFeed();

            if (mode != Modes.Body) return;
            m_current_linenum++;

            if (m_current_linenum > MED_PRINT_MAX_LINE)
            {
                m_current_linenum = 1;
                NewPage();
                DrawHeader();
                m_current_linenum = 1;
            }
        }

        /// <summary>
        /// Example: 60 earlier body lines and offset 0 give (60 + 0 + 57) % 57 + 1 = 4, as 57 lines
        /// fill page one and 3 lines go on page two. Adding 57 keeps the remainder non-negative
        /// while the offset is at least −(earlier lines + 57).
        /// </summary>
        internal static int Get開始行(I受付 受付, ReceptDataSet.PRINTRow[] template)
        {
            return (Get前回までの行数(受付, template) + 受付.患者.薬歴印刷行オフセット + MED_PRINT_MAX_LINE) % MED_PRINT_MAX_LINE + 1;
        }

        /// <summary>
        /// Inverse of Get開始行: the offset that makes it return 開始行. Example: with 60 earlier lines
        /// the natural start is 4, so a wanted start of 10 gives offset 6.
        /// </summary>
        internal static int Get印刷行オフセット(I受付 受付, int 開始行, ReceptDataSet.PRINTRow[] template)
        {
            return 開始行 - ((Get前回までの行数(受付, template) + MED_PRINT_MAX_LINE) % MED_PRINT_MAX_LINE + 1);
        }

        /// <summary>
        /// Sums the body rows of every reception listed before target in the patient's Children, in
        /// that order.
        /// </summary>
        internal static int Get前回までの行数(I受付 target, ReceptDataSet.PRINTRow[] template)
        {
            int linenum = 0;

            foreach (var prev_受付 in target.患者.Children)
            {
                if (prev_受付 == target)
                {
                    return linenum;
                }

                // Only template rows after %BODY are counted; the %BODY row itself adds nothing, a
                // %FILE row adds that reception's FILE line count, and every other row adds 1.
                bool in_body_section = false;
                foreach (var row in template)
                {
                    if (row.PRINT_SETTING.Contains("%BODY")) {
                        in_body_section = true;
                    }
                    else if (in_body_section)
                    {
                        if (row.PRINT_SETTING.Contains("%FILE"))
                        {
                            linenum += GetFILE行数(prev_受付);
                        }
                        else
                        {
                            linenum++;
                        }
                    }
                }
            }
            // Reached when target is not among its patient's receptions, including when the list
            // is empty.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Counts the lines DrawBodyFILE draws for one reception, without drawing; each term below
        /// matches a drawing step there.
        /// </summary>
        private static int GetFILE行数(I受付 受付)
        {
            int linenum = 0;

            linenum += 1 + 1; //調剤年月日  点数情報

            if (受付.時間加算日時 != null)
            {
                linenum += 1;
            }
            // Per prescription: 1 date line plus 1 or 2 name lines. The first prescription's extra
            // header lines are already in the fixed 2 and the time-surcharge line.
            foreach (var 処方せん in 受付.Children)
            {
                linenum += 1;
                var 医療機関名byte = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(処方せん.医療機関.名称);
                var 医師名byte = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(処方せん.医師.氏名);
                if (医療機関名byte > MED_PRINT_MAX_MEDNAME)
                {
                    linenum += 2;
                }
                else if (医師名byte > MED_PRINT_MAX_DOCNAME)
                {
                    linenum += 2;
                }
                else
                {
                    linenum += 1;
                }

                foreach (var 調剤 in 処方せん.Children)
                {
                    linenum += Get剤形用法数量行数(調剤);

                    // Each medicine is counted as one line, as DrawBodyFILE prints each on a
                    // single row.
                    linenum += 調剤.処方.Children.Count;

                    if (!string.IsNullOrEmpty(調剤.印刷用メモ))
                    {
                        linenum += 行分割(調剤.印刷用メモ).Length;
                    }
                }
            }
            foreach (var memo in 受付.摘要List)
            {
                linenum += 行分割(memo.文字データ).Length;
            }
            if (!string.IsNullOrEmpty(受付.Get先発理由簡略Text()))
            {
                linenum += 1;   //先発理由表行数
            }
            return linenum;
        }

        /// <summary>
        /// Splits greedily so no piece exceeds 40 Shift_JIS bytes, where full-width characters take
        /// 2 bytes. Example: 25 full-width characters (50 bytes) give 20 characters, then 5.
        /// </summary>
        static string[] 行分割(string text)
        {
            var ret = new List<string>();
            var line_text = "";
            foreach (var c in text)
            {
                if (System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(line_text + c) > MED_PRINT_MAX_CHAR)
                {
                    ret.Add(line_text);
                    line_text = "";
                }
                line_text += c;
            }
            // The last piece is always added, so empty text yields one empty line.
            ret.Add(line_text);
            return ret.ToArray();
        }

        /// <summary>
        /// Mirrors the layout choice in Draw剤形用法数量: more than 26 bytes for 服用回数 plus 使用時期 needs 2
        /// lines.
        /// </summary>
        private static int Get剤形用法数量行数(I調剤 調剤)
        {
            int 用法byte = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(調剤.処方.用法.服用回数);
            int 時期byte = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(調剤.処方.用法.使用時期);
            if (用法byte + 時期byte > 26)
                return 2;
            else
                return 1;
        }

        private void Draw剤形用法数量(I調剤 調剤, int infonum)
        {
            int 用法byte = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(調剤.処方.用法.服用回数);
            int 時期byte = System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(調剤.処方.用法.使用時期);
            PutText(indent: 144, "{0})", infonum);
            PutText(indent: 180, "{0}", 調剤.処方.剤形.For薬歴());

            // Long usage text: joined on its own line, with the border bar only up to 34 bytes,
            // and the quantity moves to the next line. Example: 10 + 18 = 28 bytes takes two lines
            // with the bar.
            if (用法byte + 時期byte > 26)
            {
                PutText(indent: 288, "{0}", 調剤.処方.用法.服用回数 + 調剤.処方.用法.使用時期);
                if (用法byte + 時期byte <= 34)
                {
                    PutText(indent: 810, "|");
                }
                NewLine();
            }
            else if (用法byte > 14 || 時期byte > 12)
            {
                // Up to 26 bytes but one part too wide for its column (e.g. 16 + 8): joined on one
                // line starting at 288.
                PutText(indent: 288, "{0}", 調剤.処方.用法.服用回数 + 調剤.処方.用法.使用時期);
            }
            else
            {
                // Both parts fit their own columns at 288 and 486.
                PutText(indent: 288, "{0}", 調剤.処方.用法.服用回数);
                PutText(indent: 486, "{0}", 調剤.処方.用法.使用時期);
            }
            PutText(indent: 666, "{0,3}{1}分", 調剤.処方せん上の数量, 調剤.Get数量単位());
            PutText(indent: 810, "|");
        }

    }

    /// <summary>
    /// Cover sheet: passes only the template to 患者印刷Document, with no reception.
    /// </summary>
    class 表紙印刷Document : 患者印刷Document
    {
        internal 表紙印刷Document(ReceptDataSet.PRINTRow[] tamplate) : base(null, tamplate)
        {
        }
    }
}
