/*
 * Loads the drug price master CSV files once on a background thread into per-revision lists and
 * code maps held in static dictionaries, then answers lookups by code, by the leading digits of a
 * KnpPlus name, or by kanji name, for a given revision or dispensing date. Every public lookup
 * calls WaitLoading first, which starts the load when nothing is stored yet and blocks until the
 * loader thread signals. Each CSV row becomes one instance through the private constructor.
 * Instances then derive a price for a date, the related long-listed item and the general-name
 * entry from their own fields and the other masters.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading;
using System.Globalization;
using System.Collections.ObjectModel;

namespace RPPMAN.Models
{
    /// <summary>薬価基準 医薬品コードデータ</summary>
    public class C医薬品マスター : I医薬品マスター
    {
        /// <summary>
        /// Rows of each revision in file order. After loading, several revision keys point at the
        /// same list object, so a change made through one key is seen through the others.
        /// </summary>
        private static readonly Dictionary<改定, List<C医薬品マスター>> m_list = new Dictionary<改定, List<C医薬品マスター>>();
        /// <summary>
        /// Per revision, maps drug code to row; a code repeated within one file keeps the last row
        /// read. Keys share map objects the same way as m_list.
        /// </summary>
        private static readonly Dictionary<改定, Dictionary<int, C医薬品マスター>> m_codemap = new Dictionary<改定, Dictionary<int, C医薬品マスター>>();
        /// <summary>
        /// Non-null only from the start of a load until the loader thread has set it, which is how
        /// WaitLoading tells a running load from a finished one.
        /// </summary>
        private static EventWaitHandle m_wait = null;

        #region プロパティ

        /// <summary>改定年</summary>
        internal 改定 改定 { get; private set; }

        /// <summary>変更区分 ①</summary>
        public 変更区分コード 変更区分 { set; get; }

        /// <summary>医薬品コード ④</summary>
        public int 医薬品コード { set; get; }

        /// <summary>漢字名称 ⑤</summary>
        public string 漢字名称 { set; get; }

        /// <summary>カナ名称 ⑦</summary>
        public string? カナ名称 { set; get; }

        /// <summary>単位コード ⑧</summary>
        public 単位コード 単位_コード { set; get; }

        /// <summary>単位漢字名称 ⑩</summary>
        public string? 単位_漢字名称 { set; get; }

        /// <summary>新又は現金額種別 ⑪</summary>
        public int 新又は現金額_種別 { set; get; }

        /// <summary>新又は現金額 ⑫</summary>
        public decimal 新又は現金額 { set; get; }

        /// <summary>麻毒覚向コード ⑭</summary>
        public 麻毒覚向コード 麻薬_毒薬_覚せい剤原料_向精神薬 { set; get; }

        /// <summary>神経破壊剤 ⑮</summary>
        public int 神経破壊剤 { set; get; }

        /// <summary>生物学的製剤 ⑯</summary>
        public int 生物学的製剤 { set; get; }

        /// <summary>後発品 ⑰</summary>
        public int 後発品 { set; get; }

        /// <summary>造影剤 ⑳</summary>
        public int 造影剤 { set; get; }

        /// <summary>注射容量 21</summary>
        public int 注射容量 { set; get; }

        /// <summary>収載方式等識別 22</summary>
        public int 収載方式等識別 { set; get; }

        /// <summary>商品名等関連 23</summary>
        public int 商品名等関連 { set; get; }

        /// <summary>旧金額種別 24</summary>
        public int 旧金額_種別 { set; get; }

        /// <summary>旧金額 25</summary>
        public decimal 旧金額 { set; get; }

        /// <summary>漢字名称変更区分 26</summary>
        public int 漢字名称変更区分 { set; get; }

        /// <summary>カナ名称変更区分 27</summary>
        public int カナ名称変更区分 { set; get; }

        /// <summary>剤形区分 28</summary>
        public int 剤形 { set; get; }

        /// <summary>変更年月日 30</summary>
        public DateTime 変更年月日 { set; get; }

        /// <summary>廃止年月日 31</summary>
        public DateTime 廃止年月日 { set; get; }

        /// <summary>薬価基準コード コード表(2) 32</summary>
        public C薬価基準コード 薬価基準コード { set; get; }

        /// <summary>公表順序番号 33</summary>
        public int 公表順序番号 { set; get; }

        /// <summary>経過措置年月日又は商品名医薬品コード使用期限 34</summary>
        public DateTime 経過措置年月日又は商品名医薬品コード使用期限 { set; get; }

        /// <summary>一般名コード 37</summary>
        public string? 一般名コード { set; get; }

        /// <summary>長期収載品関連 41</summary>
        public int 長期収載品関連 { set; get; }

        /// <summary>選定療養区分 42</summary>
        public 選定療養区分コード 選定療養区分 { set; get; }

        #endregion

        /// <summary>指定した改定年の全品目の医薬品を取得する</summary>
        /// <param name="改定">取得する品目の改定年</param>
        /// <returns></returns>
        public static ReadOnlyCollection<C医薬品マスター> GetList(改定 改定)
        {
            // Blocks until loading finishes; a revision that was never stored throws
            // KeyNotFoundException from the dictionary indexer.
            WaitLoading();
            return m_list[改定].AsReadOnly();
        }

        /// <summary>
        /// Maps the dispensing date to its revision through Util.Get改定 and returns that revision's
        /// rows.
        /// </summary>
        public static ReadOnlyCollection<C医薬品マスター> GetList(DateTime 調剤日)
        {
            return GetList(Util.Get改定(調剤日));
        }

        /// <summary>薬価基準医薬品コードデータを非同期でバックグラウンドで読み込みを開始する</summary>
        internal static void StartLoading()
        {
            // Locking m_list stops two callers from both seeing m_wait as null and starting two
            // loader threads.
            lock (m_list)
            {
                // もし既に読み込み済みの場合は中止する
                if (m_wait != null) return;

                // 全薬価基準コード一覧を読み込む（結構時間がかかる）
                using (var reader = new StreamReader(Util.GetDataDirectory() + "医薬品マスター.csv", Encoding.GetEncoding("Shift_JIS"))) { }
                // The file is opened and closed just above, so a missing master file throws here
                // on the caller's thread before any handle or thread exists. The handle starts
                // unsignalled and is manual-reset, so one Set releases every waiter.
                m_wait = new EventWaitHandle(false, EventResetMode.ManualReset);
                var thread = new Thread(() =>
                {
                    医薬品マスターCSV読み込み();
                    // Set comes before the field is cleared so that threads already holding the
                    // handle in WaitLoading are woken; later callers see null and do not wait.
                    m_wait.Set();
                    m_wait = null;
                });
                thread.Start();
            }
        }


        /// <summary>薬価基準医薬品コードデータの読み込みが完了していないならばする完了するまで待つ</summary>
        private static void WaitLoading()
        {
            // もし読み込み処理が開始されていないならば読み込みを開始する
            if (m_list.Count == 0)
                StartLoading();

            // データの読み込みが完了するまで待つ
            var wait = m_wait;
            if (wait != null)
                wait.WaitOne();
        }

        /// <summary>医薬品マスターCSVを読み込む</summary>
        private static void 医薬品マスターCSV読み込み()
        {
            // Ties each file to the revision it serves; the files are read in this order, and each
            // one gets fresh list and map objects.
            var 最も古い改定CSVと改定年のペア = new (改定 改定, string File)[]
            {
                (改定.令和5年10月改定, "医薬品マスター2023.csv"),
                (改定.令和6年4月改定, "医薬品マスター2024.csv"),
                (改定.令和6年10月改定, "医薬品マスター.csv"),
            };
            foreach (var 改定CSVと改定年のペア in 最も古い改定CSVと改定年のペア)
            {
                m_list[改定CSVと改定年のペア.改定] = new List<C医薬品マスター>();
                m_codemap[改定CSVと改定年のペア.改定] = new Dictionary<int, C医薬品マスター>();
                using (var reader = new StreamReader(Util.GetDataDirectory() + 改定CSVと改定年のペア.File, Encoding.GetEncoding("Shift_JIS")))
                {
                    const string CommaTabDquotDquot = "\",\"";
                    while (!reader.EndOfStream)
                    {
                        var line = reader.ReadLine();
                        // FixLine quotes bare 0 columns so that every column is wrapped in quotes
                        // before splitting.
                        line = FixLine(line);
                        // Drops the first and last character, the outer quotes, so splitting on
                        // quote-comma-quote leaves bare values: "1","Y","620" becomes 1","Y","620
                        // and then the tokens 1, Y and 620.
                        line = line.Substring(1, line.Length - 2);
                        var tokens = line.Split(new string[] { CommaTabDquotDquot }, StringSplitOptions.None);

                        // The constructor throws on a row whose second column is not Y or whose
                        // numeric columns do not parse.
                        var m = new C医薬品マスター(改定CSVと改定年のペア.改定, tokens
                            );
                        m_list[改定CSVと改定年のペア.改定].Add(m);
                        m_codemap[改定CSVと改定年のペア.改定][m.医薬品コード] = m;
                    }
                }
            }
            //今回使われないかもしれない医薬品マスターは、他の改定年度の医薬品マスターで間に合わせる。
            foreach (改定 改定値 in Enum.GetValues(typeof(改定)))
            {
                //最も古い改定CSVで補う
                if (改定値 < 改定.令和5年10月改定) m_list[改定値] = m_list[改定.令和5年10月改定];
                // Every revision whose enum value is below 令和5年10月改定 is pointed at that revision's
                // list and map without copying, so lookups for those revisions use the oldest
                // file's rows.
                if (改定値 < 改定.令和5年10月改定) m_codemap[改定値] = m_codemap[改定.令和5年10月改定];
            }
            //欠落分を補う
            m_list[改定.令和5年4月改定] = m_list[改定.令和4年4月改定];
            // These two revisions have no file of their own and reuse the objects already stored
            // for 令和4年4月改定 and 令和6年4月改定; those keys must already be set by the steps above or the
            // indexer throws.
            m_codemap[改定.令和5年4月改定] = m_codemap[改定.令和4年4月改定];
            m_list[改定.令和6年6月改定] = m_list[改定.令和6年4月改定];
            m_codemap[改定.令和6年6月改定] = m_codemap[改定.令和6年4月改定];
        }

        //引用符で囲まれていない,0,0,の列を引用符で囲む
        private static string FixLine(string line)
        {
            // Quotes the bare columns so the line splits like the rest: for example ..."x",0,0,"y"
            // becomes ..."x","0","0","y".
            line = line.Replace(",0,0,", ",\"0\",\"0\",");
            return line;
        }

        /// <summary>
        /// Fields are zero-based token indices, and several columns are never read.
        /// </summary>
        private C医薬品マスター(改定 改定, string[] fields)
        {
            this.改定 = 改定;
            this.変更区分 = (変更区分コード)int.Parse(fields[0]);
            // A second column other than Y means the file is not this master, and construction
            // stops with ArgumentException.
            if (fields[1] != "Y")
                throw new ArgumentException("ファイルの内容が医薬品マスターではありません");
            this.医薬品コード = int.Parse(fields[2]);
            this.漢字名称 = fields[4];
            this.カナ名称 = fields[6];
            this.単位_コード = (単位コード)int.Parse(fields[7]);
            this.単位_漢字名称 = fields[9];
            this.新又は現金額_種別 = int.Parse(fields[10]);
            this.新又は現金額 = decimal.Parse(fields[11]);
            this.麻薬_毒薬_覚せい剤原料_向精神薬 = (麻毒覚向コード)int.Parse(fields[13]);
            this.神経破壊剤 = int.Parse(fields[14]);
            this.生物学的製剤 = int.Parse(fields[15]);
            this.後発品 = int.Parse(fields[16]);
            this.造影剤 = int.Parse(fields[19]);
            this.注射容量 = int.Parse(fields[20]);
            this.収載方式等識別 = int.Parse(fields[21]);
            this.商品名等関連 = int.Parse(fields[22]);
            this.旧金額_種別 = int.Parse(fields[23]);
            this.旧金額 = decimal.Parse(fields[24]);
            this.漢字名称変更区分 = int.Parse(fields[25]);
            this.カナ名称変更区分 = int.Parse(fields[26]);
            this.剤形 = int.Parse(fields[27]);
            // An empty or malformed change date becomes MinValue, so such a row counts as already
            // changed. The other two dates become MaxValue, which Get金額 reads as having no
            // transitional date.
            this.変更年月日 = ParseDate(fields[29], DateTime.MinValue);
            this.廃止年月日 = ParseDate(fields[30], DateTime.MaxValue);
            this.薬価基準コード = new C薬価基準コード(fields[31]);
            this.公表順序番号 = int.Parse(fields[32]);
            this.経過措置年月日又は商品名医薬品コード使用期限 = ParseDate(fields[33], DateTime.MaxValue);
            // Rows with fewer than 42 tokens skip this block and leave 一般名コード null, 長期収載品関連 0 and
            // 選定療養区分 at its enum default.
            if (fields.Length >= 42)
            {
                this.一般名コード = fields[36];
                this.長期収載品関連 = int.Parse(fields[40]);
                this.選定療養区分 = (選定療養区分コード)int.Parse(fields[41]);
            }
        }

        /// <summary>医薬品コードから医薬品データを取得する</summary>
        /// <param name="code">医薬品コード</param>
        /// <returns>医薬品データ</returns>
        public static C医薬品マスター FromCode(int code, 改定 改定)
        {
            // Returns null for an unknown code; a revision that was never stored throws from the
            // indexer.
            WaitLoading();
            C医薬品マスター data = null;
            m_codemap[改定].TryGetValue(code, out data);
            return data;
        }

        /// <summary>
        /// Maps the dispensing date to its revision and looks the code up there.
        /// </summary>
        public static C医薬品マスター FromCode(int code, DateTime 調剤日)
        {
            return FromCode(code, Util.Get改定(調剤日));
        }

        /// <summary>KnpPlusの医薬品の名称から医薬品データを検索して取得する</summary>
        /// <param name="knpplus">KnpPlusの医薬品の名称</param>
        /// <returns>医薬品データ</returns>
        internal static C医薬品マスター FromKnpplus(string knpplus, 改定 改定)
        {
            // Only the first nine characters are read as the code, so "620000001ABC" gives
            // 620000001. Null, shorter text or non-digits give null without waiting on the master.
            if (string.IsNullOrEmpty(knpplus))
                return null;
            if (knpplus.Length < 9)
                return null;
            int code;
            if (!int.TryParse(knpplus.Substring(0, 9), out code))
                return null;

            return FromCode(code, 改定);
        }

        internal static C医薬品マスター FromKnpplus(string knpplus, DateTime 調剤日)
        {
            return FromKnpplus(knpplus, Util.Get改定(調剤日));
        }

        /// <summary>医薬品名から医薬品データを検索して取得する</summary>
        /// <param name="name">医薬品名</param>
        /// <returns>医薬品データ</returns>
        public static C医薬品マスター FromName(string name, 改定 改定)
        {
            WaitLoading();
            // Compares under the current culture, ignoring case, hiragana versus katakana, and
            // full versus half width. It scans the list linearly and returns the first match in
            // file order.
            var comp = CultureInfo.CurrentCulture.CompareInfo;
            foreach (var data in m_list[改定])
            {
                if (comp.Compare(data.漢字名称, name, CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth) == 0)
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>西暦の文字列からDateTime型の日付に変換する</summary>
        /// <param name="str">西暦の文字列</param>
        /// <param name="defaultValue">変換できなかった時の値</param>
        /// <returns>日付</returns>
        private DateTime ParseDate(string str, DateTime defaultValue)
        {
            DateTime date;
            // Needs exactly eight digits in yyyyMMdd form, parsed as local time; anything else
            // returns defaultValue.
            if (DateTime.TryParseExact(str, "yyyyMMdd", Util.Get西暦Culture(), DateTimeStyles.NoCurrentDateDefault | DateTimeStyles.AssumeLocal, out date))
                return date;
            else
                return defaultValue;
        }

       
        public bool Is漢方薬
        {
            get
            {
                // Decided only from prefixes of the 薬価基準コード text, so no other column affects the
                // result.
                var code = 薬価基準コード.ToString();
                if (code.StartsWith("5"))
                    return true;
                if (code.StartsWith("2649873M"))
                    return true;
                return false;
            }
        }

        //医薬品コード から Yjコードを作る

        public string[] YJCodes => YJMap.ReceptCodeToYJCodes(医薬品コード, null);


        /// <summary>同一薬効成分を取得する</summary>
        /// <returns></returns>
        internal IEnumerable<C医薬品マスター> Get同一薬効成分List()
        {
            // Searches the full list of this record's own revision and includes this record
            // itself. 薬効成分 is the first seven characters of the code, so 1234567F and 1234567G
            // match.
            return GetList(改定).Where(other => other.薬価基準コード.薬効成分 == this.薬価基準コード.薬効成分);
        }

        /// <summary>同一薬効成分後発品を取得する</summary>
        /// <returns></returns>
        internal IEnumerable<C医薬品マスター> Get同一薬効成分後発品List()
        {
            // Keeps rows whose 後発品 is 1, and the 先発品 variant keeps 0, so rows with any other value
            // fall in neither list.
            return Get同一薬効成分List().Where(other => other.後発品 == 1);
        }

        /// <summary>同一薬効成分先発品を取得する</summary>
        /// <returns></returns>
        internal IEnumerable<C医薬品マスター> Get同一薬効成分先発品List()
        {
            return Get同一薬効成分List().Where(other => other.後発品 == 0);

        }

        #region 医薬品マスターに含まれない限定プロパティ


        /// <summary>レセプトの薬単位から医薬品の数量単位に変換する</summary>
        /// <param name="yakunit">レセプトの薬単位</param>
        /// <returns></returns>
        public static 単位コード? Get数量単位(string yakunit)
        {
            // Converts to full width using the Japanese locale id before the replacements, which
            // are all written in full width. For example, Cap becomes Ｃａｐ and then カプセル, and ml
            // becomes ｍｌ and then ｍＬ.
            string w = Strings.StrConv(yakunit, VbStrConv.Wide, 0x411);
            w = w.Replace("Ｃａｐ", "カプセル");

            w = w.Replace("ｌ", "Ｌ");
            w = w.Replace("－", "ー");
            w = w.Replace("ヨウキ", "容器");
            w = w.Replace("ＢＬ", "ブリスター");
            try
            {
                // The adjusted text must equal a 単位コード member name; Enum.Parse throws
                // ArgumentException for anything else, and that exception is turned into null.
                var kind = (単位コード)Enum.Parse(typeof(単位コード), w);
                return kind;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>指定日の医薬品金額を取得する</summary>
        /// <param name="調剤日"></param>
        /// <returns></returns>
        public decimal Get金額(DateTime 調剤日)
        {
            // A price change already in effect on the dispensing date means the current price
            // applies.
            if (変更年月日 <= 調剤日) return 新又は現金額; //最新価格
            // For earlier dates the revision-difference master is asked first, with the current
            // price passed along.
            var price = C医薬品改定分マスター.Get金額(医薬品コード, 調剤日, 新又は現金額);
            if (price != null) return (decimal)price;
            // With no revision-master price, a changed (not new) row whose transitional date is
            // MaxValue returns the old price. For example, a change date after the dispensing date
            // with an empty transitional column gives 旧金額. New rows and rows that have a
            // transitional date keep the current price.
            if (変更区分 != 変更区分コード.新規 && 経過措置年月日又は商品名医薬品コード使用期限 == DateTime.MaxValue)
            {
                //経過措置がない場合は旧金額を返す
                return 旧金額;
            }
            else
            {
                //経過措置がある場合は新金額を返す
                return 新又は現金額;
            }

        }

        public I医薬品マスター? BaseMaster
        {
            get
            {
                // For 選定療養 targets, the 長期収載品関連 column is read as a drug code in this record's own
                // revision; other rows have no base.
                if (選定療養区分 == 選定療養区分コード.選定療養対象)
                    return C医薬品マスター.FromCode(長期収載品関連, 改定);
                else
                    return null;
            }
        }

        /// <summary> 指定日の長期収載品に対する後発品の金額を取得する</summary>
        /// <param name="調剤日"></param>
        /// <returns></returns>
        public decimal Get通常金額(DateTime 調剤日)
        {
            // Unlike BaseMaster, the related row is looked up in the dispensing date's revision.
            // Non-targets, and targets whose related row is missing, use this record's own price.
            if (選定療養区分 != 選定療養区分コード.選定療養対象)
                return Get金額(調剤日);
            var master = C医薬品マスター.FromCode(長期収載品関連, 調剤日);
            if (master == null)
            {
                return Get金額(調剤日);
            }
            return master.Get金額(調剤日);
        }

        /// <summary> 指定日の長期収載品に対する後発品の選定療養の違いの金額を取得する</summary>
        /// <param name="調剤日"></param>
        /// <returns></returns>
        public decimal Get選定療養金額(DateTime 調剤日)
        {
            // Related price minus own price for the date, so 80 and 100 give −20. It is zero
            // whenever Get通常金額 falls back to Get金額.
            return Get通常金額(調剤日) - Get金額(調剤日);
        }




        public I一般名処方マスタ? 一般名
        {
            get
            {
                // Tries the general-name code column first; when that finds nothing, the full
                // 薬価基準コード text is tried with the same lookup.
                var 一般名コード = C一般名処方マスタ.From薬価基準コード(this.一般名コード);
                if (一般名コード != null) return 一般名コード;

                var 取引用等の薬価基準コード = C一般名処方マスタ.From薬価基準コード(this.薬価基準コード.ToString());
                return 取引用等の薬価基準コード;
            }
        }
        #endregion

    }
}
