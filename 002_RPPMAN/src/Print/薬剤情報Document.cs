/*
 * Prints a drug-information sheet for one reception: one block per medicine, each followed by a
 * horizontal rule. Each block is laid out in three steps. First its height is found as the larger
 * of its text line count and its image line count. Then the header, guidance sections, generic and
 * brand-name text are drawn and padded with blank lines to that height. Last, the medicine picture
 * is placed at the left. Get医薬品文章行数 and GetTop行数 recount what Draw医薬品 and DrawTop draw under the
 * same conditions, so any change to a drawing rule must be made in both places.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.ReceptDataSetInterfaces;
using System;
using System.Drawing;
using System.Text.RegularExpressions;

namespace RPPMAN.Print
{
    class 薬剤情報Document : 受付Document
    {
        override protected float PAGE_WIDTH => 799f;

        internal 薬剤情報Document(I受付 受付, ReceptDataSet.PRINTRow[] template,
                               Enums.印刷日付種別Types 日付種別, DateTime ユーザ日付) : base(受付, template, 日付種別, ユーザ日付)
        {
            // Registers DrawFILE under the key FILE in the base's variable table, so the medicine
            // list is emitted wherever the template uses that variable.
            m_variable_table["FILE"] = (Action)DrawFILE;
        }

        /// <summary>
        /// Indent values given to the base are read in this unit; the medication-history form uses
        /// a different one.
        /// </summary>
        override protected IndentUnits IndentUnit => IndentUnits.DOTNET_FRAMEWORK;

        /// <summary>
        /// An empty medicine list draws nothing, not even a rule.
        /// </summary>
        private void DrawFILE()
        {
            foreach (var med in m_受付.Get全医薬品())
            {
                Draw医薬品(med);
                DrawHorizontalRule();
            }
        }

        internal void Draw医薬品(I医薬品 医薬品)
        {
            // The full block height, text or image whichever is larger, is reserved before
            // anything of the block is drawn.
            ReserveLines(Get医薬品行数(医薬品));
            DrawTop(医薬品);
            var 指導文 = C指導文マスター.From医薬品(医薬品);

            if (指導文 != null)
            {
                if (!string.IsNullOrEmpty(指導文.効きめ))
                {
                    DrawMultiLine("[効 き め]", 指導文.効きめ);
                }
                // Thresholds differ per section: at 情報レベル 2, for example, 効きめ, 副作用 and 注意 are
                // drawn while ＳＳＥ (needs ≤0) and 相互作用 (needs ≤1) are not; 効きめ has no level check.
                if (m_受付.情報レベル <= 0 && !string.IsNullOrEmpty(指導文.ＳＳＥ))
                {
                    DrawMultiLine("[Ｓ Ｓ Ｅ]", 指導文.ＳＳＥ);
                }
                if (m_受付.情報レベル <= 2 && !string.IsNullOrEmpty(指導文.副作用))
                {
                    DrawMultiLine("[副 作 用]", 指導文.副作用);
                }
                if (m_受付.情報レベル <= 1 && !string.IsNullOrEmpty(指導文.相互作用))
                {
                    DrawMultiLine("[相互作用]", 指導文.相互作用);
                }
                if (m_受付.情報レベル <= 3 && !string.IsNullOrEmpty(指導文.Get注意(m_受付)))
                {
                    DrawMultiLine("[注    意]", 指導文.Get注意(m_受付));
                }
            }
            // The generic-alternative section is counted by Get医薬品文章行数, so its lines fall
            // within the padding computed below.
            Draw後発医薬品情報(医薬品);

            // The brand-name section is optional twice over, by the reception's 先発品印字 flag and by
            // the text being non-empty.
            if (m_受付.先発品印字)
            {
                var 先発品情報 = 医薬品.Get先発品情報(m_受付.調剤日);
                if (!string.IsNullOrEmpty(先発品情報))
                {
                    DrawMultiLine("[先 発 品]", 先発品情報);
                }
            }
            // Pads the block to its reserved height: with 5 text lines and an 8-line image the
            // height is 8, so 3 blank lines follow.
            var remain_lines = Get医薬品行数(医薬品) - Get医薬品文章行数(医薬品);
            for (int i = 0; i < remain_lines; i++)
            {
                NewLine();
            }
            // The picture is drawn last, after the cursor has reached the bottom of the block.
            Draw医薬品Image(医薬品);
        }

        /// <summary>
        /// Must stay in step with Draw医薬品 and DrawTop, because Get医薬品行数 and the padding loop depend
        /// on this count matching what is actually drawn.
        /// </summary>
        internal int Get医薬品文章行数(I医薬品 医薬品)
        {
            int line_num = GetTop行数(医薬品);
            // A section with n newline characters takes n + 1 lines, matching DrawMultiLine's
            // Split('\n'); "a\nb" counts as 2.
            var regex = new Regex("\n");
            {
                var 指導文 = C指導文マスター.From医薬品(医薬品);
                if (指導文 != null)
                {
                    if (!string.IsNullOrEmpty(指導文.効きめ))
                    {
                        line_num += regex.Matches(指導文.効きめ).Count + 1;
                    }
                    if (m_受付.情報レベル <= 0 && !string.IsNullOrEmpty(指導文.ＳＳＥ))
                    {
                        line_num += regex.Matches(指導文.ＳＳＥ).Count + 1;
                    }
                    if (m_受付.情報レベル <= 2 && !string.IsNullOrEmpty(指導文.副作用))
                    {
                        line_num += regex.Matches(指導文.副作用).Count + 1;
                    }
                    if (m_受付.情報レベル <= 1 && !string.IsNullOrEmpty(指導文.相互作用))
                    {
                        line_num += regex.Matches(指導文.相互作用).Count + 1;
                    }
                    if (m_受付.情報レベル <= 3 && !string.IsNullOrEmpty(指導文.Get注意(m_受付)))
                    {
                        line_num += regex.Matches(指導文.Get注意(m_受付)).Count + 1;
                    }
                }
                // Mirrors Draw後発医薬品情報, which is skipped only for injections; an empty generic text
                // still counts 1 line, as splitting "" yields one empty line.
                if (医薬品.処方.剤形 != Enums.剤形コード.注射剤)
                {
                    line_num += regex.Matches(医薬品.Get後発医薬品情報(m_受付.調剤日)).Count + 1;
                }
                if (m_受付.先発品印字)
                {
                    var 先発品情報 = 医薬品.Get先発品情報(m_受付.調剤日);
                    if (!string.IsNullOrEmpty(先発品情報))
                    {
                        line_num += regex.Matches(先発品情報).Count + 1;
                    }
                }
            }
            return line_num;
        }

        /// <summary>
        /// A picture always takes 8 lines when an image file name is found, and 0 when Util returns
        /// null.
        /// </summary>
        internal int Get医薬品画像行数(I医薬品 医薬品)
        {
            var path = Util.Get薬品画像FileName(医薬品.薬価基準コード?.ToString() ?? "",
                                                医薬品.DataRow.knpplus);
            if (path == null)
                return 0;
            return 8;
        }

        /// <summary>
        /// Example: 3 text lines and a picture give 8; 12 text lines give 12.
        /// </summary>
        internal int Get医薬品行数(I医薬品 医薬品)
        {
            return Math.Max(Get医薬品文章行数(医薬品), Get医薬品画像行数(医薬品));
        }

        /// <summary>
        /// The header goes only on the first line of the body; continuation lines keep the same
        /// three-space lead without it.
        /// </summary>
        internal void DrawMultiLine(string header, string body)
        {
            bool first = true;
            foreach (var line in body.Split('\n'))
            {
                if (first)
                {
                    first = false;
                    DrawTextLine("   {0}{1}", header, line);
                }
                else
                {
                    DrawTextLine("   {0}", line);
                }
            }
        }

        /// <summary>
        /// Draws the block's header lines: dosage form and usage with amount, wrapped prescription
        /// memo, name and unit price, ingredient name, and a shape table. GetTop行数 counts these
        /// same lines.
        /// </summary>
        internal void DrawTop(I医薬品 医薬品)
        {
            var 処方 = 医薬品.処方;
            // The first medicine of a prescription gets a ○ marker, moved two steps back so it
            // sits in front of the usual start position.
            if (処方.Children.IndexOf(医薬品) == 0)
            {
                BackSpace();
                BackSpace();
                DrawText("○");
            }
            DrawText("{0:-16}{1:-32}",
                     処方.剤形,
                     処方.用法);
            // For bagged, injection, external and other forms only the amount and its unit are
            // printed; other forms print a per-dose line whose wording depends on the medicine's
            // shape.
            switch (処方.剤形)
            {
                case Enums.剤形コード.袋剤:
                case Enums.剤形コード.注射剤:
                case Enums.剤形コード.外用剤:
                case Enums.剤形コード.その他:
                    DrawTextLine("{0}{1}",
                                 医薬品.調剤報酬明細に出力する使用量,
                                 医薬品.数量単位);
                    break;
                default:
                    switch (医薬品.形状)
                    {
                        case Enums.形状Types.錠剤:
                        case Enums.形状Types.カプセル剤:
                        case Enums.形状Types.散剤:
                            // Day or quantity count is taken from the prescription's first 調剤
                            // entry, with the unit derived from the dosage form.
                            DrawTextLine("１回１包({0:0.##})  {1}{2}分",
                                         医薬品.一回分使用量,
                                         処方.調剤List[0].処方せん上の数量,
                                         処方.剤形.数量単位());
                            break;
                        default:
                            DrawTextLine("１回{0:0.##}{1}      {2}{3}分",
                                         医薬品.一回分使用量,
                                         医薬品.数量単位,
                                         処方.調剤List[0].処方せん上の数量,
                                         処方.剤形.数量単位());
                            break;
                    }
                    break;
            }
            // The memo is wrapped at width 70; GetTop行数 uses the same call so the line counts
            // agree.
            foreach (var memo in Util.SplitByWidth(処方.調剤List[0].印刷用メモ, 70))
            {
                DrawTextLine("           {0}", memo);
            }

            DrawTextLine("薬品名称 = {0} （薬価：{1:f2}円） ",
                         医薬品.名称, 医薬品.単位薬価);
            var 指導文 = C指導文マスター.From医薬品(医薬品);
            if (指導文 != null && !string.IsNullOrEmpty(指導文.成分名))
            {
                DrawTextLine("{0}", 指導文.成分名);
            }

            var 形状 = C薬品形状マスター.From医薬品(医薬品);
            if (形状 != null)
            {
                // The two-row table is drawn when at least one of colour, form, marking or
                // packaging is present.
                if (!(string.IsNullOrEmpty(形状.色) &&
                     string.IsNullOrEmpty(形状.剤形) &&
                     string.IsNullOrEmpty(形状.識別) &&
                     string.IsNullOrEmpty(形状.包装)))
                {
                    DrawTable(new[] { new[] { "色 = " + 形状.色,
                                              "剤形 =" + 形状.剤形 },
                                      new[] { "識別 = " + 形状.識別,
                                              "包装 =" + 形状.包装 } });
                }
            }
        }

        /// <summary>
        /// Counts DrawTop's lines: 1 for form and usage, one per memo line, 1 for the name, 1 for a
        /// non-empty ingredient name, and 2 for the shape table.
        /// </summary>
        internal static int GetTop行数(I医薬品 医薬品)
        {
            var 処方 = 医薬品.処方;
            int line_num = 0;

            line_num += 1;
            line_num += Util.SplitByWidth(処方.調剤List[0].印刷用メモ, 70).Length;

            line_num += 1;
            var 指導文 = C指導文マスター.From医薬品(医薬品);
            if (指導文 != null && !string.IsNullOrEmpty(指導文.成分名))
            {
                line_num += 1;
            }

            var 形状 = C薬品形状マスター.From医薬品(医薬品);
            if (形状 != null)
            {
                if (!(string.IsNullOrEmpty(形状.色) &&
                     string.IsNullOrEmpty(形状.剤形) &&
                     string.IsNullOrEmpty(形状.識別) &&
                     string.IsNullOrEmpty(形状.包装)))
                {
                    line_num += 2;
                }
            }
            return line_num;
        }

        /// <summary>
        /// Injections get no generic-alternative section; this matches the check in Get医薬品文章行数.
        /// </summary>
        private void Draw後発医薬品情報(I医薬品 医薬品)
        {
            if (医薬品.処方.剤形 == Enums.剤形コード.注射剤)
                return;
            DrawMultiLine("[後 発 品]", 医薬品.Get後発医薬品情報(m_受付.調剤日));
        }

        private void Draw医薬品Image(I医薬品 医薬品)
        {
            var path = Util.Get薬品画像FileName(医薬品.薬価基準コード?.ToString() ?? "",
                                                医薬品.DataRow.knpplus);
            if (path == null)
                return;

            // Offset grows with block height: for 8 rows it is -(8 × LINE_PITCH / 2) + LINE_PITCH
            // = -3 × LINE_PITCH.
            float YOffset = -(Get医薬品行数(医薬品) * LINE_PITCH / 2f) + LINE_PITCH;

            try
            {
                using (var img = Image.FromFile(path))
                {
                    // Copying into a new Bitmap lets the loaded image be disposed, releasing the
                    // file, while the copy is handed on.
                    var bmp = new Bitmap(img);
                    DrawImageLeftSide(bmp, YOffset);
                }
            }
            catch (OutOfMemoryException)
            {
                // Image.FromFile raises OutOfMemoryException for a file it cannot decode; the user
                // is told the path and printing goes on without the picture, while other
                // exceptions propagate.
                Views.RPPMessageBox.Show(
                      string.Format("薬剤画像が読み込めませんでした\n{0}", path.Replace(@"\\", @"\")),
                      "RPPMAN",
                      System.Windows.Forms.MessageBoxButtons.OK,
                      System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }
    }
}
