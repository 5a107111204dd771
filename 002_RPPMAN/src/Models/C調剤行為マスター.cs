/*
 * Builds the dispensing-act master for every revision once, in the static constructor, and answers
 * lookups from it. Each CSV in 改定日とCSVのペア is read as Shift_JIS, and each quoted line becomes one
 * immutable instance. Each file yields a list and a code map, and then every 改定 enum value is
 * pointed at the newest file whose date is not after that revision's date. GetList, FromCode and
 * Find剤形別 answer from these shared maps. Get点数 and Get基本点数 work out points from the parsed fields.
 * Add-ons are tied to their base item by a shared 注加算 code, where the base item has serial 0.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace RPPMAN.Models
{
    /// <summary>調剤行為マスター（支払基金 基本マスター）</summary>
    /// <remarks>
    /// 調剤行為マスター{改定}.csv を改定ごとに読む。各行は医薬品マスターと同じく全項目を引用符で囲み、
    /// 項目の並びは支払基金の調剤行為マスターのレイアウト（65項目）のとおり。
    /// 読み込みは静的コンストラクタで行うため、ファイルがない・内容が違うといった失敗は
    /// 最初の参照で TypeInitializationException になる（Startup.CheckFiles がこれを拾う）。
    /// </remarks>
    public class C調剤行為マスター : I調剤行為マスター
    {
        /// <summary>
        /// ファイルと、その内容が適用される日。日付の古い順に並べる。
        /// </summary>
        private static readonly (DateTime 改定日, string File)[] 改定日とCSVのペア = new (DateTime 改定日, string File)[]
        {
            (new DateTime(2008, 4, 1), "調剤行為マスター20.csv"),
            (new DateTime(2010, 4, 1), "調剤行為マスター22.csv"),
            (new DateTime(2012, 4, 1), "調剤行為マスター24.csv"),
            (new DateTime(2014, 4, 1), "調剤行為マスター26.csv"),
            (new DateTime(2016, 4, 1), "調剤行為マスター28.csv"),
            (new DateTime(2018, 4, 1), "調剤行為マスター30.csv"),
            (new DateTime(2019, 10, 1), "調剤行為マスター01.csv"),
            (new DateTime(2020, 4, 1), "調剤行為マスター2020.csv"),
            (new DateTime(2022, 4, 1), "調剤行為マスター2022.csv"),
            (new DateTime(2023, 4, 1), "調剤行為マスター2023.csv"),
            (new DateTime(2024, 6, 1), "調剤行為マスター2024.csv"),
            (new DateTime(2025, 4, 1), "調剤行為マスター2025.csv"),
        };

        /// <summary>改定ごとの全調剤行為。ファイルを持たない改定は、その日に有効なファイルのリストを共有する。</summary>
        private static readonly Dictionary<改定, List<C調剤行為マスター>> m_list = new Dictionary<改定, List<C調剤行為マスター>>();
        /// <summary>改定ごとの調剤行為コード引き。同じコードが重なったときは後の行が残る。</summary>
        private static readonly Dictionary<改定, Dictionary<int, C調剤行為マスター>> m_codemap = new Dictionary<改定, Dictionary<int, C調剤行為マスター>>();

        static C調剤行為マスター()
        {
            var ファイル別List = new List<List<C調剤行為マスター>>();
            var ファイル別Codemap = new List<Dictionary<int, C調剤行為マスター>>();
            foreach (var ペア in 改定日とCSVのペア)
            {
                // Every instance read from this file carries the revision of the file's own date,
                // even when it is later shared with other revisions.
                var 改定 = Util.Get改定(ペア.改定日);
                var list = new List<C調剤行為マスター>();
                var codemap = new Dictionary<int, C調剤行為マスター>();
                using (var reader = new StreamReader(Util.GetDataDirectory() + ペア.File, Encoding.GetEncoding("Shift_JIS")))
                {
                    const string DquotCommaDquot = "\",\"";
                    while (!reader.EndOfStream)
                    {
                        var line = reader.ReadLine();
                        if (string.IsNullOrWhiteSpace(line))
                            continue;
                        // 先頭と末尾の引用符を外し、「","」で区切る
                        line = line.Substring(1, line.Length - 2);
                        var tokens = line.Split(new string[] { DquotCommaDquot }, StringSplitOptions.None);

                        var m = new C調剤行為マスター(改定, tokens);
                        list.Add(m);
                        codemap[m.調剤行為コード] = m;
                    }
                }
                // The per-file lists are kept in the same order as 改定日とCSVのペア, so index i here
                // belongs to file i. The assignment loop below depends on that.
                ファイル別List.Add(list);
                ファイル別Codemap.Add(codemap);
            }

            // 改定ごとに、改定日に有効なファイルを割り当てる。最も古いファイルより前の改定は最も古いファイルで補う。
            foreach (改定 改定値 in Enum.GetValues(typeof(改定)))
            {
                var 改定日 = 改定値.Get改定日();
                var index = 0;
                // The array is sorted oldest first, so the last match is the newest file in force.
                // For example, a revision dated 2021-04-01 matches the files up to 2020-04-01 and
                // gets that file's index.
                for (var i = 0; i < 改定日とCSVのペア.Length; i++)
                {
                    if (改定日とCSVのペア[i].改定日 <= 改定日)
                        index = i;
                }
                // Revisions that resolve to the same index share the same List and Dictionary
                // objects, not copies of them.
                m_list[改定値] = ファイル別List[index];
                m_codemap[改定値] = ファイル別Codemap[index];
            }
        }

        #region プロパティ

        /// <summary>読み込んだファイルの改定</summary>
        public 改定 改定 { get; private set; }

        /// <summary>変更区分 ①</summary>
        public 変更区分コード 変更区分 { get; private set; }

        /// <summary>調剤行為コード ③</summary>
        public int 調剤行為コード { get; private set; }

        /// <summary>漢字名称 ⑤</summary>
        public string 漢字名称 { get; private set; }

        /// <summary>カナ名称 ⑦</summary>
        public string カナ名称 { get; private set; }

        /// <summary>レセプト表示用記号コード ⑧（別紙９－１）</summary>
        public int レセプト表示用記号 { get; private set; }

        /// <summary>レセプト表示順番号 ⑨</summary>
        public int レセプト表示順番号 { get; private set; }

        /// <summary>新又は現点数点数識別 ⑩</summary>
        public 点数種別コード 新又は現点数点数識別 { get; private set; }

        /// <summary>新又は現点数（基本点数） ⑫</summary>
        public decimal 新又は現点数 { get; private set; }

        /// <summary>きざみ値計算識別 ⑬</summary>
        public bool きざみ値計算 { get; private set; }

        /// <summary>下限値 ⑭（制限なしは０）</summary>
        public int 下限値 { get; private set; }

        /// <summary>上限値 ⑮（制限なしは９９９）</summary>
        public int 上限値 { get; private set; }

        /// <summary>きざみ値 ⑯</summary>
        public decimal きざみ値 { get; private set; }

        /// <summary>きざみ点数 ⑰</summary>
        public int きざみ点数 { get; private set; }

        /// <summary>調剤行為識別区分 ㉑</summary>
        public 調剤行為識別区分コード 調剤行為識別区分 { get; private set; }

        /// <summary>調剤行為種類（１） ㉘</summary>
        public 調剤行為種類1コード 調剤行為種類1 { get; private set; }

        /// <summary>調剤行為種類（２） ㉙（別紙９－３）</summary>
        public 調剤行為種類2コード 調剤行為種類2 { get; private set; }

        /// <summary>後期高齢者適用区分 ㉚</summary>
        public 後期高齢者適用区分コード 後期高齢者適用区分 { get; private set; }

        /// <summary>時間加算区分 45</summary>
        public 時間加算区分コード 時間加算区分 { get; private set; }

        /// <summary>剤形 46（別紙９－５）</summary>
        public 剤形コード 剤形 { get; private set; }

        /// <summary>処方箋受付回単位 上限回数 49（制限なしは０）</summary>
        public int 処方せん受付回単位_上限回数 { get; private set; }

        /// <summary>注加算コード・通番 51,52</summary>
        public I注加算 注加算 { get; private set; }

        /// <summary>告示等識別区分（１） 56</summary>
        public 告示等識別区分コード 告示等識別区分 { get; private set; }

        /// <summary>変更年月日 60</summary>
        public DateTime 変更年月日 { get; private set; }

        /// <summary>廃止年月日 61（廃止されていないものは MaxValue）</summary>
        public DateTime 廃止年月日 { get; private set; }

        /// <summary>同じ改定の注加算（通番が０以外）</summary>
        public IEnumerable<C調剤行為マスター> 子List
        {
            get { return Get子List(null); }
        }

        #endregion

        private C調剤行為マスター(改定 改定, string[] fields)
        {
            this.改定 = 改定;
            // Field indices are zero-based, so the index is the circled item number minus one:
            // item ① is fields[0] and item ③ is fields[2].
            this.変更区分 = (変更区分コード)int.Parse(fields[0]);
            // マスター識別は「Ｍ」。それ以外は調剤行為マスターではない。
            if (fields[1] != "M")
                throw new ArgumentException("ファイルの内容が調剤行為マスターではありません");
            this.調剤行為コード = int.Parse(fields[2]);
            this.漢字名称 = fields[4];
            this.カナ名称 = fields[6];
            this.レセプト表示用記号 = int.Parse(fields[7]);
            this.レセプト表示順番号 = int.Parse(fields[8]);
            this.新又は現点数点数識別 = (点数種別コード)int.Parse(fields[9]);
            this.新又は現点数 = decimal.Parse(fields[11], CultureInfo.InvariantCulture);
            this.きざみ値計算 = fields[12] == "1";
            this.下限値 = int.Parse(fields[13]);
            this.上限値 = int.Parse(fields[14]);
            this.きざみ値 = decimal.Parse(fields[15], CultureInfo.InvariantCulture);
            // The value is parsed as a decimal and then truncated by the int cast, so "10.0" gives
            // 10.
            this.きざみ点数 = (int)decimal.Parse(fields[16], CultureInfo.InvariantCulture);
            this.調剤行為識別区分 = (調剤行為識別区分コード)int.Parse(fields[20]);
            this.調剤行為種類1 = (調剤行為種類1コード)int.Parse(fields[27]);
            this.調剤行為種類2 = (調剤行為種類2コード)int.Parse(fields[28]);
            this.後期高齢者適用区分 = (後期高齢者適用区分コード)int.Parse(fields[29]);
            this.時間加算区分 = (時間加算区分コード)int.Parse(fields[44]);
            this.剤形 = (剤形コード)int.Parse(fields[45]);
            this.処方せん受付回単位_上限回数 = int.Parse(fields[48]);
            this.注加算 = new C注加算(int.Parse(fields[50]), Parse通番(fields[51]));
            this.告示等識別区分 = (告示等識別区分コード)int.Parse(fields[55]);
            this.変更年月日 = ParseDate(fields[59], DateTime.MinValue);
            this.廃止年月日 = ParseDate(fields[60], DateTime.MaxValue);
        }

        /// <summary>注加算通番は１～９、Ａ～Ｚ。Ａ以降は１０から数える。</summary>
        private static int Parse通番(string str)
        {
            // FormKC folds full-width characters to ASCII, so "３" gives 3 and "Ａ" gives 'A' - 'A'
            // + 10 = 10. A lowercase letter is handled the same way after ToUpperInvariant.
            var c = str.Normalize(NormalizationForm.FormKC)[0];
            if (char.IsDigit(c))
                return c - '0';
            return char.ToUpperInvariant(c) - 'A' + 10;
        }

        /// <summary>西暦８桁の文字列から日付に変換する（99999999 などの変換できない値は既定値）</summary>
        private static DateTime ParseDate(string str, DateTime defaultValue)
        {
            DateTime date;
            // Only an exact eight-digit date parses. A failure gives MinValue for the change date,
            // so the row counts from the start, and MaxValue for the abolition date, so the row
            // never lapses.
            if (DateTime.TryParseExact(str, "yyyyMMdd", Util.Get西暦Culture(), DateTimeStyles.NoCurrentDateDefault | DateTimeStyles.AssumeLocal, out date))
                return date;
            else
                return defaultValue;
        }

        public override string ToString()
        {
            return 漢字名称;
        }

        #region 検索

        /// <summary>指定した改定の全調剤行為を取得する</summary>
        public static ReadOnlyCollection<C調剤行為マスター> GetList(改定 改定)
        {
            // The static constructor filled every enum value, so a defined revision always has an
            // entry. The read-only wrapper is over the shared list.
            return m_list[改定].AsReadOnly();
        }

        /// <summary>調剤日に適用される改定の全調剤行為を取得する</summary>
        public static ReadOnlyCollection<C調剤行為マスター> GetList(DateTime 調剤日)
        {
            return GetList(Util.Get改定(調剤日));
        }

        /// <summary>調剤行為コードから調剤行為を取得する。ない場合は null</summary>
        public static C調剤行為マスター FromCode(int code, 改定 改定)
        {
            C調剤行為マスター data = null;
            // TryGetValue leaves data null when the code is absent, and that null is the result.
            m_codemap[改定].TryGetValue(code, out data);
            return data;
        }

        public static C調剤行為マスター FromCode(int code, DateTime 調剤日)
        {
            return FromCode(code, Util.Get改定(調剤日));
        }

        /// <summary>コードの列挙値（調剤基本料コード、薬学管理料コード、加算料コード…）から調剤行為を取得する</summary>
        public static C調剤行為マスター FromCode(Enum code, 改定 改定)
        {
            // Convert.ToInt32 takes the enum's numeric value, so these enums must use the
            // dispensing-act codes as their values.
            return FromCode(Convert.ToInt32(code), 改定);
        }

        public static C調剤行為マスター FromCode(Enum code, DateTime 調剤日)
        {
            return FromCode(Convert.ToInt32(code), Util.Get改定(調剤日));
        }

        /// <summary>剤形と調剤数量にあたる薬剤調製料（調剤料）の調剤行為を取得する</summary>
        public static C調剤行為マスター Get調剤行為_薬剤調製料(剤形コード 剤形, int 数量, DateTime 調剤日)
        {
            return Find剤形別(調剤行為識別区分コード.薬剤調製料, 剤形, 数量, 調剤日);
        }

        /// <summary>剤形と調剤数量にあたる調剤管理料の調剤行為を取得する</summary>
        public static C調剤行為マスター Get調剤行為_調剤管理料(剤形コード 剤形, int 数量, DateTime 調剤日)
        {
            return Find剤形別(調剤行為識別区分コード.調剤管理料, 剤形, 数量, 調剤日);
        }

        /// <summary>薬剤調製料の点数。調剤数量が０以下のときは０（分割調剤の差分計算で前回分がない場合）</summary>
        public static int Get薬剤調製料(剤形コード 剤形, int 数量, DateTime 調剤日)
        {
            // The quantity is checked before any lookup, so a zero or negative quantity never
            // reaches the range check.
            if (数量 <= 0)
                return 0;
            var m = Get調剤行為_薬剤調製料(剤形, 数量, 調剤日);
            if (m == null)
                return 0;
            return m.Get点数(数量);
        }

        /// <summary>調剤管理料の点数。調剤数量が０以下のときは０</summary>
        public static int Get調剤管理料(剤形コード 剤形, int 数量, DateTime 調剤日)
        {
            if (数量 <= 0)
                return 0;
            var m = Get調剤行為_調剤管理料(剤形, 数量, 調剤日);
            if (m == null)
                return 0;
            return m.Get点数(数量);
        }

        /// <summary>薬剤調製料の調剤行為コード</summary>
        public static 薬剤調製料コード? Get薬剤調製料コード(剤形コード 剤形, int 数量, DateTime 調剤日)
        {
            var m = Get調剤行為_薬剤調製料(剤形, 数量, 調剤日);
            if (m == null)
                return null;
            return (薬剤調製料コード)m.調剤行為コード;
        }

        /// <summary>
        /// 識別区分の基本項目（注加算でないもの）のうち、調剤日に有効で、調剤数量が下限値・上限値の範囲にあるもの。
        /// 剤形の一致するものを優先し、なければ剤形を問わない（剤形０の）もの。
        /// </summary>
        private static C調剤行為マスター Find剤形別(調剤行為識別区分コード 識別区分, 剤形コード 剤形, int 数量, DateTime 調剤日)
        {
            // The candidates are materialised once because they are searched twice below. The
            // filter keeps rows of the kind, drops add-ons, keeps rows whose change and abolition
            // dates bracket the day, and keeps rows whose range covers the quantity.
            var candidates = GetList(調剤日).Where(x =>
                x.調剤行為識別区分 == 識別区分
                && x.告示等識別区分 != 告示等識別区分コード.注加算
                && x.変更年月日 <= 調剤日 && 調剤日 <= x.廃止年月日
                && x.Is数量範囲内(数量)).ToList();
            // A row with a matching form wins over a form-0 row. Among equals, the first in file
            // order wins, and the result is null when neither kind matches.
            return candidates.FirstOrDefault(x => x.剤形 == 剤形)
                ?? candidates.FirstOrDefault(x => (int)x.剤形 == 0);
        }

        /// <summary>下限値０・上限値９９９は制限なし</summary>
        private bool Is数量範囲内(int 数量)
        {
            // With a lower limit of 8 and an upper limit of 28, a quantity of 5 or 30 is rejected
            // and 15 is accepted. The sentinels 0 and 999 switch their check off.
            if (下限値 != 0 && 数量 < 下限値)
                return false;
            if (上限値 != 999 && 数量 > 上限値)
                return false;
            return true;
        }

        /// <summary>
        /// 注加算（同じ注加算コードで通番が０以外のもの）を取得する。
        /// 調剤日を指定しない場合はこの調剤行為と同じ改定から、指定した場合はその日の改定から、その日に廃止されていないものを取得する。
        /// </summary>
        public IEnumerable<C調剤行為マスター> Get子List(DateTime? 調剤日)
        {
            // Only a base item with a nonzero code has children. An add-on, or an item with code
            // 0, returns an empty array.
            if (注加算.連番 != 0 || 注加算.コード == 0)
                return new C調剤行為マスター[0];
            // Given a day, the list comes from that day's revision, which may differ from this
            // row's revision. Only the abolition date is checked, not the change date.
            var list = 調剤日.HasValue ? GetList(調剤日.Value) : GetList(改定);
            return list.Where(x => x.注加算.コード == 注加算.コード && x.注加算.連番 != 0
                && (!調剤日.HasValue || x.廃止年月日 >= 調剤日.Value)).ToList();
        }

        /// <summary>注加算の元になる基本項目（同じ注加算コードで通番が０のもの）</summary>
        private C調剤行為マスター Get親()
        {
            if (注加算.連番 == 0 || 注加算.コード == 0)
                return null;
            // The first base item in file order with the same code is returned.
            return GetList(改定).FirstOrDefault(x => x.注加算.コード == 注加算.コード && x.注加算.連番 == 0);
        }

        #endregion

        #region 点数

        /// <summary>
        /// 点数識別に従って点数を計算する。きざみ値計算・整数倍点数は日数（調剤数量）を、
        /// ％加算・％減算・分数減算は基本点数を使う。加算は正、減算は負の値を返す。端数は四捨五入。
        /// </summary>
        public int Get点数(Lazy<int> 日数, Lazy<int> 基本点数)
        {
            // The Lazy arguments let the caller defer the day count and base points, which are
            // computed only by the cases that read them.
            switch (新又は現点数点数識別)
            {
                case 点数種別コード.廃止:
                    return 0;
                case 点数種別コード.点数_マイナス:
                    return -Get基本点数(日数);
                case 点数種別コード.パーセント加算:
                    // For a base of 45 points and a value of 50, 45 × 50 / 100 = 22.5, which
                    // rounds to 23.
                    return 四捨五入(基本点数.Value * 新又は現点数 / 100m);
                case 点数種別コード.パーセント減算:
                    // For a base of 45 points and a value of 50, 45 − round(22.5) = 45 − 23 = 22,
                    // so −22 is returned.
                    return -(基本点数.Value - 四捨五入(基本点数.Value * (100m - 新又は現点数) / 100m));
                case 点数種別コード.分数減算:
                    // For a base of 45 points and a value of 2, 45 − round(22.5) = 22, so −22 is
                    // returned.
                    return -(基本点数.Value - 四捨五入(基本点数.Value / 新又は現点数));
                case 点数種別コード.整数倍点数:
                    // The value is points per unit, multiplied by the day count and rounded.
                    return 四捨五入(新又は現点数 * 日数.Value);
                default:
                    return Get基本点数(日数);
            }
        }

        /// <summary>
        /// きざみ値計算を行う調剤行為は、新又は現点数に、下限値から数えたきざみ値ごとのきざみ点数を加える
        /// （例：湯薬 8日分以上28日分以下は 190点 + 8日目以降１日分につき10点）。上限値を超える数量は上限値で計算する。
        /// </summary>
        private int Get基本点数(Lazy<int> 日数)
        {
            // Without step calculation the day count is never read, so its Lazy is not evaluated.
            if (!きざみ値計算)
                return 四捨五入(新又は現点数);
            var 数量 = 日数.Value;
            if (上限値 != 999 && 数量 > 上限値)
                数量 = 上限値;
            // For a base of 190, a lower limit of 8, a step of 1 and 10 points per step, 10 days
            // gives floor(2 / 1) + 1 = 3 steps, so 220 points. A quantity of 8 gives 1 step, so
            // 200 points.
            var きざみ回数 = Math.Floor((数量 - 下限値) / きざみ値) + 1;
            // A quantity below the lower limit, such as 5 against 8, gives floor(−3) + 1 = −2
            // steps. This is clamped to 0, so only the base of 190 remains.
            if (きざみ回数 < 0)
                きざみ回数 = 0;
            return 四捨五入(新又は現点数 + きざみ回数 * きざみ点数);
        }

        private static int 四捨五入(decimal value)
        {
            // Midpoints round away from zero, so 22.5 gives 23 and −22.5 gives −23.
            return (int)Math.Round(value, MidpointRounding.AwayFromZero);
        }

        /// <summary>注加算の元になる基本項目の点数（基本項目自身は０）</summary>
        public int Get親点数()
        {
            // Get親 returns null for a base item, or for an item with code 0, so both of these give
            // 0.
            var 親 = Get親();
            if (親 == null)
                return 0;
            return 親.Get点数();
        }

        /// <summary>レセプトに表示する記号</summary>
        public string Get記号()
        {
            return ((レセプト表示用記号コード)レセプト表示用記号).GetName(改定);
        }

        /// <summary>
        /// 後発医薬品調剤体制加算の段階を表す記号。名称の末尾の数字（１～３）、減算は「減」、それ以外は空白。
        /// </summary>
        public char GetGradeMark()
        {
            // Reductions are tested first, so a reduction item returns 減 even when its name ends
            // in a digit.
            switch (新又は現点数点数識別)
            {
                case 点数種別コード.点数_マイナス:
                case 点数種別コード.パーセント減算:
                case 点数種別コード.分数減算:
                    return '減';
            }
            // char.IsDigit also accepts full-width digits, so a name ending in "２" returns that
            // full-width character unchanged.
            if (!string.IsNullOrEmpty(漢字名称) && char.IsDigit(漢字名称[漢字名称.Length - 1]))
                return 漢字名称[漢字名称.Length - 1];
            return ' ';
        }

        /// <summary>製剤の加算から混合区分を返す。製剤の加算でなければ null</summary>
        public 混合区分コード? Get混合区分()
        {
            // Only the three preparation add-ons map to a mixing kind. Every other second-kind
            // value gives null.
            switch (調剤行為種類2)
            {
                case 調剤行為種類2コード.計量混合調剤加算:
                    return 混合区分コード.計量混合;
                case 調剤行為種類2コード.自家製剤加算:
                    return 混合区分コード.自家製剤;
                case 調剤行為種類2コード.無菌製剤処理加算:
                    return 混合区分コード.無菌製剤;
                default:
                    return null;
            }
        }

        #endregion

        /// <summary>注加算コードと注加算通番</summary>
        private class C注加算 : I注加算
        {
            public C注加算(int コード, int 連番)
            {
                this.コード = コード;
                this.連番 = 連番;
            }

            public int コード { get; set; }
            public int 連番 { get; set; }
        }
    }
}
