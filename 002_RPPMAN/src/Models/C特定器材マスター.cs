/*
 * Loads the special materials master CSV on a background thread into a list and a code map, then
 * serves lookups by code, by the first nine characters of a KnpPlus name, and as a whole list.
 * Every lookup calls WaitLoading, which starts the load while the list is still null and waits on
 * the handle until the loader signals. Rows marked 削除 are dropped. After reading, a row for code
 * 710010094 is built from 710010093 when only the latter is present.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Threading;
using RPPMAN.Enums;

namespace RPPMAN.Models
{
    /// <summary>薬価基準 特定器材コードデータ</summary>
    public class C特定器材マスター
    {
        /// <summary>
        /// Null until the loader thread creates it; WaitLoading reads null as meaning no load has
        /// started.
        /// </summary>
        private static List<C特定器材マスター> m_list;
        /// <summary>
        /// Maps code to row; a repeated code keeps the last non-deleted row read.
        /// </summary>
        private static Dictionary<int, C特定器材マスター> m_codemap;
        private static EventWaitHandle m_wait = null;

        #region プロパティ

        /// <summary>変更区分 ①</summary>
        internal 変更区分コード 変更区分 { set; get; }

        /// <summary>特定器材コード</summary>
        internal int 特定器材コード { set; get; }

        /// <summary>漢字名称</summary>
        internal string 漢字名称 { set; get; }

        /// <summary>カナ名称</summary>
        internal string カナ名称 { set; get; }

        /// <summary>単位コード</summary>
        internal 単位コード 単位_コード { set; get; }

        /// <summary>単位漢字名称</summary>
        internal string 単位_漢字名称 { set; get; }

        /// <summary>新又は現金額</summary>
        internal decimal 新又は現金額 { set; get; }

        #endregion
        /// <summary>特定器材コードデータを非同期でバックグラウンドで読み込みを開始する</summary>
        internal static void StartLoading()
        {
            // もし既に読み込み済みの場合は中止する
            if (m_wait != null) return;

            // 全特定器材コード一覧を読み込む（結構時間がかかる）
            using (var reader = new StreamReader(Util.GetDataDirectory() + "特定器材マスター.csv", Encoding.GetEncoding("Shift_JIS"))) { }
            // The open-and-close just above makes a missing file throw on the caller's thread. The
            // manual-reset handle releases every waiter once Set is called.
            m_wait = new EventWaitHandle(false, EventResetMode.ManualReset);
            var thread = new Thread(() =>
            {
                // Created on the loader thread, so m_list stays null until that thread runs.
                m_list = new List<C特定器材マスター>();
                m_codemap = new Dictionary<int, C特定器材マスター>();

                特定器材マスターCSV読み込み();
                m_wait.Set();
                m_wait = null;
            });
            thread.Start();
        }

        /// <summary>特定器材コードデータの読み込みが完了していないならば完了するまで待つ</summary>
        private static void WaitLoading()
        {
            // もし読み込み処理が開始されていないならば読み込みを開始する
            if (m_list == null)
                StartLoading();

            // データの読み込みが完了するまで待つ
            var wait = m_wait;
            if (wait != null)
                wait.WaitOne();
        }

        /// <summary>特定器材マスターCSVを読み込む</summary>
        private static void 特定器材マスターCSV読み込み()
        {
            using (var reader = new StreamReader(Util.GetDataDirectory() + "特定器材マスター.csv", Encoding.GetEncoding("Shift_JIS")))
            {
                const string CommaTabDquotDquot = "\",\"";
                while (!reader.EndOfStream)
                {
                    var line = reader.ReadLine();
                    // Rows are expected to be fully quoted because no FixLine step runs here; the
                    // outer quotes are stripped and the rest is split on quote-comma-quote.
                    line = line.Substring(1, line.Length - 2);
                    var tokens = line.Split(new string[] { CommaTabDquotDquot }, StringSplitOptions.None);

                    var m = new C特定器材マスター(tokens);
                    // Rows with 変更区分 削除 are still parsed, so they must pass the T check, but they
                    // are neither listed nor mapped.
                    if (m.変更区分 != 変更区分コード.削除)
                    {
                        m_list.Add(m);
                        m_codemap[m.特定器材コード] = m;
                    }
                }
            }
            // Runs after all rows are in, so it can see which of the two codes were loaded.
            Add針折れ防止型();
        }

        private static void Add針折れ防止型()
        {
            var 後方互換疑似コード = 710010093;
            var 新コード = 710010094; //H30.4に針折れ防止型の届出名が独立したので新コード
            // Nothing is added when the newer code is already present or the source row is
            // missing.
            if (m_codemap.ContainsKey(新コード)) return;
            if (!m_codemap.ContainsKey(後方互換疑似コード)) return;
            var old = m_codemap[後方互換疑似コード];
            // Builds the synthetic row as a token array in the constructor's layout. T at index 1
            // passes the type check; the change code, unit and price are copied from the older
            // row; indices 3, 5, 8 and 10 are blanks the constructor never reads.
            var n = new C特定器材マスター(new string[] {
                ((int)old.変更区分).ToString(),//0
                "T",//1
                新コード.ToString(),//2
                "",//3
                "万年筆型注入器用注射針（針折れ防止型）",//4
                "",//5
                "ﾏﾝﾈﾝﾋﾂｶﾞﾀﾁｭｳﾆｭｳｷﾖｳﾁｭ",//6
                ((int)old.単位_コード).ToString(),//7
                "",//8
                old.単位_漢字名称,//9
                "",//10
                old.新又は現金額.ToString()});//11 新又は現金額

            m_list.Add(n);
            m_codemap[新コード] = n;
        }

        private C特定器材マスター(string[] fields)
        {
            this.変更区分 = (変更区分コード)int.Parse(fields[0]);
            if (fields[1] != "T")
                throw new ArgumentException("ファイルの内容が特定器材マスターではありません");
            this.特定器材コード = int.Parse(fields[2]);
            this.漢字名称 = fields[4];
            // Writes a debug log line for every row parsed, including the synthetic one.
            Logger.DebugFormat("漢字名称:{0}", this.漢字名称);
            this.カナ名称 = fields[6];
            this.単位_コード = (単位コード)int.Parse(fields[7]);
            this.単位_漢字名称 = fields[9];
            this.新又は現金額 = decimal.Parse(fields[11]);
        }


        /// <summary>特定器材コードから特定器材データを取得する</summary>
        /// <param name="code">特定器材コード</param>
        /// <returns>特定器材データ</returns>
        internal static C特定器材マスター FromCode(int code)
        {
            WaitLoading();
            C特定器材マスター data = null;
            m_codemap.TryGetValue(code, out data);
            return data;
        }

        /// <summary>KnpPlusの特定器材の名称から特定器材データを検索して取得する</summary>
        /// <param name="knpplus">KnpPlusの特定器材の名称</param>
        /// <returns>特定器材データ</returns>
        internal static C特定器材マスター FromKnpplus(string knpplus)
        {
            // Reads the first nine characters as the code; null, short or non-numeric input gives
            // null.
            if (string.IsNullOrEmpty(knpplus))
                return null;
            if (knpplus.Length < 9)
                return null;
            int code;
            if (!int.TryParse(knpplus.Substring(0, 9), out code))
                return null;

            return FromCode(code);
        }

        /// <summary>特定器材コードマスター全体リスト</summary>
        public static System.Collections.ObjectModel.ReadOnlyCollection<C特定器材マスター> List
        {
            get
            {
                // Blocks until loading ends; the returned read-only wrapper reflects the shared
                // list.
                WaitLoading();
                return m_list.AsReadOnly();
            }
        }
    }
}
