/*
 * Loads drug price revision records from CSV files in a data folder and answers which price
 * applied to a drug code on a given dispensing date. Loading runs once on a background task that
 * fills a static map from drug code to records, and a manual-reset wait handle lets Get金額 block
 * until that task finishes. Each file is read as Shift_JIS and routed by its first character to a
 * quoted or an unquoted parser. Both parsers feed the same constructor, which maps fixed column
 * positions to properties. After all files are read, each code's list is sorted newest change date
 * first, and Get金額 relies on that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.IO;
using System.Globalization;
using RPPMAN.Enums;

namespace RPPMAN.Models
{
    public class C医薬品改定分マスター
    {
        public 変更区分コード 変更区分 { get; set; }
        public int 医薬品コード { get; set; }
        public string 漢字名称 { get; set; }
        public string カナ名称 { get; set; }
        public System.Nullable<単位コード> 単位_コード { get; set; }
        public string 単位_漢字名称 { get; set; }
        public System.Nullable<int> 新又は現金額_種別 { get; set; }
        public System.Nullable<decimal> 新又は現金額 { get; set; }
        public System.Nullable<麻毒覚向コード> 麻薬_毒薬_覚せい剤原料_向精神薬 { get; set; }
        public System.Nullable<int> 神経破壊剤 { get; set; }
        public System.Nullable<int> 生物学的製剤 { get; set; }
        public System.Nullable<int> 後発品 { get; set; }
        public System.Nullable<int> 造影剤 { get; set; }
        public System.Nullable<int> 注射容量 { get; set; }
        public System.Nullable<int> 収載方式等識別 { get; set; }
        public System.Nullable<int> 商品名等関連 { get; set; }
        public System.Nullable<int> 旧金額_種別 { get; set; }
        public System.Nullable<decimal> 旧金額 { get; set; }
        public System.Nullable<int> 漢字名称変更区分 { get; set; }
        public System.Nullable<int> カナ名称変更区分 { get; set; }
        public System.Nullable<int> 剤形 { get; set; }
        public System.DateTime 変更年月日 { get; set; }  //YYYYMMDD
        public System.Nullable<System.DateTime> 廃止年月日 { get; set; }  //YYYYMMDD
        public C薬価基準コード 薬価基準コード { get; set; }
        public System.Nullable<int> 公表順序番号 { get; set; }
        public System.Nullable<System.DateTime> 経過措置年月日又は商品名医薬品コード使用期限 { get; set; }  //YYYYMMDD

        /// <summary>
        /// Maps each drug code to its revision records, newest first once loading ends; null until
        /// Load starts.
        /// </summary>
        static System.Collections.Generic.Dictionary<int, List<C医薬品改定分マスター>> m_codemap;
        /// <summary>
        /// Non-null only while a load is running; it is released and cleared when the load ends.
        /// </summary>
        static System.Threading.EventWaitHandle m_wait;

        internal static void StartLoading()
        {
            // Keeps a load that is already in progress from starting twice.
            if (m_wait != null)
                return;

            m_wait = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset);
            Task.Run(() =>
            {
                try
                {
                    Load();
                }
                finally
                {
                    // Set runs in finally so waiters wake even if Load throws. Clearing the field
                    // afterwards lets WaitLoading skip waiting once loading is done.
                    m_wait.Set();
                    m_wait = null;
                }
            });
        }

        private static void WaitLoading()
        {
            // The first lookup starts loading if nothing else has.
            if (m_codemap == null)
                StartLoading();

            // Copied to a local because the loader task may null the field between the check and
            // WaitOne.
            var wait = m_wait;
            if (wait != null)
                wait.WaitOne();
        }

        static void Load()
        {
            // The map is created before any file is read, so a missing folder leaves an empty map
            // and every lookup returns null.
            m_codemap = new Dictionary<int, List<C医薬品改定分マスター>>();

            var dirname = $"{RPPMAN.Util.GetDataDirectory()}医薬品改定分";
            if (!System.IO.Directory.Exists(dirname))
                return;

            foreach (var filePath in GetMasterFiles(dirname))
            {
                LoadFile(filePath);
            }

            foreach(var code in m_codemap.Keys)
            {
                // Sorting by change date, latest first, lets Get金額 walk from the newest revision
                // backwards.
                m_codemap[code].Sort(変更年月日Desc);
            }
        }

        static IEnumerable<string> GetMasterFiles(string dirname)
        {
            // Files whose names contain "ALL" are excluded from the revision set.
            return System.IO.Directory.GetFiles(dirname, "*.csv")
                    .Where(x => !System.IO.Path.GetFileNameWithoutExtension(x).Contains("ALL"));
        }

        static int 変更年月日Desc(C医薬品改定分マスター x, C医薬品改定分マスター y)
        {
            // The arguments are swapped so that later dates sort first.
            return DateTime.Compare(y.変更年月日, x.変更年月日);
        }

        static void LoadFile(string filePath)
        {
            char ch;
            using (var reader = new System.IO.StreamReader(filePath, Encoding.GetEncoding("Shift_JIS")))
            {
                // Only the first character is read to choose the parser; a leading quote means the
                // fields are quoted.
                ch = (char)reader.Read();
            }
            if (ch == '"')
            {
                LoadEscapedFile(filePath);
            }
            else
            {
                LoadUnescapedFile(filePath);
            }
        }

        static void LoadEscapedFile(string filePath)
        {
            using (var reader = new System.IO.StreamReader(filePath, Encoding.GetEncoding("Shift_JIS")))
            {
                var sep = new string[] { "\",\"" };
                while (!reader.EndOfStream)
                {
                    var line = reader.ReadLine();
                    // FixLine runs before the outer quotes are stripped, so unquoted zero pairs
                    // become quoted and the line splits cleanly on the quote-comma-quote
                    // separator.
                    line = FixLine(line);
                    if (String.IsNullOrEmpty(line))
                        continue;
                    // Drops the opening and closing quote so the first and last fields carry none.
                    line = line.Substring(1, line.Length - 2);

                    var master = new C医薬品改定分マスター(line.Split(sep, StringSplitOptions.None));
                    // Records with the same code accumulate in one list.
                    if (!m_codemap.ContainsKey(master.医薬品コード))
                        m_codemap[master.医薬品コード] = new List<C医薬品改定分マスター>();
                    m_codemap[master.医薬品コード].Add(master);
                }
            }
        }

        /// <summary>
        /// 引用符のない「,0,0,」を引用符付きに置き換える
        /// </summary>
        static string FixLine(string line)
        {
            line = line.Replace(",0,0,", ",\"0\",\"0\",");
            return line;
        }

        /// <summary>
        /// 先頭と末尾に「"」が含まれていないファイル
        /// </summary>
        /// <param name="filePath"></param>
        static void LoadUnescapedFile(string filePath)
        {
            using (var reader = new System.IO.StreamReader(filePath, Encoding.GetEncoding("Shift_JIS")))
            {
                var sep = new string[] { "," };
                while (!reader.EndOfStream)
                {
                    var line = reader.ReadLine();
                    if (String.IsNullOrEmpty(line))
                        continue;

                    var master = new C医薬品改定分マスター(line.Split(sep, StringSplitOptions.None));
                    if (!m_codemap.ContainsKey(master.医薬品コード))
                        m_codemap[master.医薬品コード] = new List<C医薬品改定分マスター>();
                    m_codemap[master.医薬品コード].Add(master);
                }
            }
        }

        /// <summary>
        /// Reads columns by fixed index, and skipped indices are not stored. Column 1 must be "Y";
        /// otherwise an ArgumentException is thrown and the load stops.
        /// </summary>
        C医薬品改定分マスター(string[] fields)
        {
            変更区分 = (変更区分コード)int.Parse(fields[0]);
            if (fields[1] != "Y")
                throw new ArgumentException("ファイルの内容が医薬品マスターではありません");
            this.医薬品コード = int.Parse(fields[2]);
            this.漢字名称 = fields[4];
            this.カナ名称 = fields[6];
            単位_コード = (単位コード?)ParseNullableInt(fields[7]);
            単位_漢字名称 = fields[9];
            新又は現金額_種別 = ParseNullableInt(fields[10]);
            新又は現金額 = ParseNullableDecimal(fields[11]);
            麻薬_毒薬_覚せい剤原料_向精神薬 = (麻毒覚向コード?)ParseNullableInt(fields[13]);
            神経破壊剤 = ParseNullableInt(fields[14]);
            生物学的製剤 = ParseNullableInt(fields[15]);
            後発品 = ParseNullableInt(fields[16]);
            造影剤 = ParseNullableInt(fields[19]);
            注射容量 = ParseNullableInt(fields[20]);
            収載方式等識別 = ParseNullableInt(fields[21]);
            商品名等関連 = ParseNullableInt(fields[22]);
            旧金額_種別 = ParseNullableInt(fields[23]);
            旧金額 = ParseNullableDecimal(fields[24]);
            漢字名称変更区分 = ParseNullableInt(fields[25]);
            カナ名称変更区分 = ParseNullableInt(fields[26]);
            剤形 = ParseNullableInt(fields[27]);
            // An empty or unparsable change date becomes DateTime.MinValue, so such a record sorts
            // last and always counts as already in effect.
            変更年月日 = ParseDate(fields[29], DateTime.MinValue);
            // An empty field gives null, and a non-empty field that is not yyyyMMdd gives
            // DateTime.MaxValue.
            廃止年月日 = ParseNullableDate(fields[30], DateTime.MaxValue);
            薬価基準コード = new C薬価基準コード(fields[31]);
            公表順序番号 = ParseNullableInt(fields[32]);
            経過措置年月日又は商品名医薬品コード使用期限 = ParseNullableDate(fields[33], DateTime.MaxValue);
        }

        private DateTime? ParseNullableDate(string str, DateTime defaultValue)
        {
            if (string.IsNullOrEmpty(str))
                return null;

            return ParseDate(str, defaultValue);
        }

        private DateTime ParseDate(string str, DateTime defaultValue)
        {
            if (DateTime.TryParseExact(str, "yyyyMMdd", Util.Get西暦Culture(),
                DateTimeStyles.NoCurrentDateDefault | DateTimeStyles.AssumeLocal, out var result))
                return result;
            else
                return defaultValue;
        }

        private int? ParseNullableInt(string str)
        {
            if (string.IsNullOrEmpty(str))
                return null;

            return int.Parse(str);
        }

        private decimal? ParseNullableDecimal(string str)
        {
            if (string.IsNullOrEmpty(str))
                return null;

            return decimal.Parse(str);
        }

        /// <summary>
        /// Returns null when the code has no records. Walking newest first, the first record with
        /// both prices whose change date is on or before 調剤日 yields its new price, and each
        /// later-dated record passed on the way leaves its old price as the fallback. Example: with
        /// changes on D2 after D1 and dispensing between them, D2 is skipped but sets value to D2's
        /// old price, then D1 matches and its new price is returned. If dispensing precedes every
        /// change, the oldest record's old price is returned. If no record has both prices,
        /// defaultValue is returned.
        /// </summary>
        static internal decimal? Get金額(int code, DateTime 調剤日, decimal defaultValue)
        {
            WaitLoading();

            if (!m_codemap.ContainsKey(code))
                return null;

            var list = m_codemap[code];
            var value = defaultValue;
            foreach (var d in list)
            {
                if (d.新又は現金額 != null
                    && d.旧金額 != null)
                {
                    if (d.変更年月日 <= 調剤日)
                    {
                        return d.新又は現金額.Value;
                    }

                    value = d.旧金額.Value;
                }
            }
            return value;
        }
    }
}
