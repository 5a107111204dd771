/*
 * Computes 後発品数量, 対象数量 and 全数量 over a range of 調剤 days read from the receipt database, with
 * calculator classes chosen by 改定. The static factories pick a subclass from the 改定 that
 * Util.Get改定 returns for the date three months after the range start. The caller then runs Calc,
 * which queries through OleDb and returns an immutable Result holding the three totals and two
 * ratios. The H20 class counts receipts, while the per-drug classes sum quantities row by row and
 * hand three nested inclusion tests to subclasses. Those subclasses differ in the 改定 used for the
 * 漢方薬 check and in how 対象数量 is narrowed or widened; rows with a null quantity go to the
 * I後発品割合Errors passed to Calc instead of the totals.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using RPPMAN.Enums;

namespace RPPMAN.Models {
    public abstract class C後発品割合 {
        /// <summary>
        /// Each implementation opens its own connection, so the calculator holds no open resources
        /// between calls and Calc can run more than once on one instance.
        /// </summary>
        public abstract Result Calc(I後発品割合Errors errors);

        /// <summary>
        /// The range is the three whole months before year_month: for day 1 of month 7, begin is
        /// day 1 of month 4 and end is the last day of month 6. Logger.Assert is given the day-1
        /// condition before the range is built.
        /// </summary>
        public static C後発品割合 Create(DateTime year_month) {
            Logger.Assert(year_month.Day == 1, string.Format("表KOUMODEに日付が1日でないデータが入っています:{0}", year_month));
            return Create(year_month.AddMonths(-3), year_month.AddDays(-1));
        }
        public static C後発品割合 Create(DateTime begin_date, DateTime end_date) {
            // begin_date plus three months is the month right after the range, so when called
            // through Create(year_month) the 改定 is looked up for year_month itself. H26改定 and
            // R01改定6月 share one class, and any 改定 not listed falls to C後発品割合R04.
            改定 改定 = Util.Get改定(begin_date.AddMonths(3));
            switch (改定) {
                case 改定.H20改定: return new C後発品割合受付毎(begin_date, end_date);
                case 改定.H22改定: return new C後発品割合H22(begin_date, end_date);
                case 改定.H24改定: return new C後発品割合H24(begin_date, end_date);
                case 改定.H26改定:
                case 改定.R01改定6月: return new C後発品割合H26(begin_date, end_date);
                case 改定.H28改定: return new C後発品割合H28(begin_date, end_date);
                case 改定.H30改定: return new C後発品割合H30(begin_date, end_date);
                case 改定.R02改定: return new C後発品割合R01(begin_date, end_date);
                case 改定.R03改定: return new C後発品割合R02(begin_date, end_date);
                case 改定.R04改定: return new C後発品割合R03(begin_date, end_date);
                default: return new C後発品割合R04(begin_date, end_date);
            }
        }
        /// <summary>
        /// Returns null for every 改定 not listed, so callers must check the result before calling
        /// Calc.
        /// </summary>
        public static C後発品割合 Create臨時(DateTime begin_date, DateTime end_date) {
            改定 改定 = Util.Get改定(begin_date.AddMonths(3));
            switch (改定) {
                case 改定.R04改定: return new C後発品割合R03臨時(begin_date, end_date);
                case 改定.R04改定臨時:
                case 改定.R06改定臨時カットオフ:
                case 改定.R06改定:
                case 改定.R08改定:
                case 改定.R09改定6月:
                case 改定.R09改定12月:
                    return new C後発品割合R04臨時(begin_date, end_date);
                default: return null;
            }
        }
        /// <summary>
        /// Only R06改定 yields a calculator; every other 改定 returns null.
        /// </summary>
        public static C後発品割合 Create臨時カットオフ(DateTime begin_date, DateTime end_date) {
            改定 改定 = Util.Get改定(begin_date.AddMonths(3));
            switch (改定) {
                case 改定.R06改定: return new C後発品割合R06臨時カットオフ(begin_date, end_date);
                default: return null;
            }
        }

        /// <summary>
        /// Immutable holder of the three totals; for the per-drug calculators 後発品数量 ≤ 対象数量 ≤ 全数量,
        /// because each total is only added to inside the test for the larger one.
        /// </summary>
        public class Result {
            internal Result(double 後発品数量, double 対象数量, double 全数量) {
                m_後発品数量 = 後発品数量;
                m_対象数量 = 対象数量;
                m_全数量 = 全数量;
            }

            public double 後発品数量 { get { return m_後発品数量; } }
            public double 対象数量 { get { return m_対象数量; } }
            public double 全数量 { get { return m_全数量; } }
            /// <summary>
            /// Returns 0 instead of dividing by zero when nothing was counted; for example 30 / 40
            /// gives 0.75.
            /// </summary>
            public double Rate {
                get {
                    if(m_対象数量 == 0)
                        return 0;
                    return m_後発品数量 / m_対象数量;
                }
            }
            /// <summary>
            /// Share of all counted quantity that entered the 対象 total, with 0 when 全数量 is 0; the
            /// H20 calculator passes the same value twice, so its result is 1 whenever any receipt
            /// was found.
            /// </summary>
            public double 対象割合 {
                get {
                    if(m_全数量 == 0)
                        return 0;
                    return m_対象数量 / m_全数量;
                }
            }

            private readonly double m_後発品数量;
            private readonly double m_対象数量;
            private readonly double m_全数量;
        }

        /// <summary>
        /// Both dates are kept as given; each Calc formats them with Util.DateToShortString and
        /// compares them with stmday inclusively at both ends.
        /// </summary>
        public C後発品割合(DateTime begin_date, DateTime end_date) {
            beginDate = begin_date;
            endDate = end_date;
        }

        protected readonly DateTime beginDate;
        protected readonly DateTime endDate;
    }

    //--------------------------
    // 改定H20
    //--------------------------
    public class C後発品割合受付毎 : C後発品割合 {
        /// <summary>
        /// The inner query reduces each receipt to 1 if any of its drug rows has kouflag 1 and 0
        /// otherwise, so SUM counts such receipts and COUNT counts all receipts with a non-empty
        /// kennum. With three receipts of which two hold such a row, the result is 2 of 3.
        /// </summary>
        private const string CALC_TAISEI_SQL_H20 = @"
						SELECT SUM(is_kou), COUNT(is_kou) 
                          FROM (SELECT MAX(IIF(RPPSTMPHY.kouflag = 1, 1, 0)) as is_kou
								  FROM RPPSTMHIST, RPPSTMBYOIN, RPPSTMINFO, RPPSTMPHY
								 WHERE RPPSTMHIST.stmday >= @BeginDate
								   AND RPPSTMHIST.stmday <= @EndDate
								   AND RPPSTMBYOIN.r_stmcode = RPPSTMHIST.stmcode
								   AND RPPSTMBYOIN.paycode = RPPSTMINFO.r_paycode
								   AND RPPSTMINFO.infocode = RPPSTMPHY.r_infocode
								   AND RPPSTMHIST.kennum <> ''
							  GROUP BY RPPSTMHIST.stmcode
                          )
					";

        public C後発品割合受付毎(DateTime begin_date, DateTime end_date)
            : base(begin_date, end_date) {
        }
        public override C後発品割合.Result Calc(I後発品割合Errors errors) {
            using(OleDbConnection cn = new OleDbConnection(Properties.Settings.Default.ReceptConnectionString))
            using(OleDbCommand cmd = new OleDbCommand(CALC_TAISEI_SQL_H20, cn)) {
                cn.Open();

                // OleDb binds parameters by position, not by name, so values must be added in the
                // order the placeholders appear in the SQL.
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@BeginDate", Util.DateToShortString(beginDate));
                cmd.Parameters.AddWithValue("@EndDate", Util.DateToShortString(endDate));

                using(OleDbDataReader reader = cmd.ExecuteReader()) {
                    // An aggregate query without GROUP BY always returns exactly one row, so Read
                    // is not checked.
                    reader.Read();

                    int 後発品数量 = 0;
                    // SUM is null when no receipt matched, which leaves 後発品数量 at 0; COUNT is 0 in
                    // that case, giving a Rate of 0.
                    if(!reader.IsDBNull(0)) {
                        後発品数量 = (int)reader.GetDouble(0);
                    }
                    int 対象数量 = reader.GetInt32(1);

                    // Receipt counts stand in for all three totals, with 対象数量 also used as 全数量.
                    return new Result(後発品数量, 対象数量, 対象数量);
                }
            }
        }
    }

    //--------------------------
    // 改定H22～
    //--------------------------
    public abstract class C後発品割合薬品毎 : C後発品割合 {
        /// <summary>
        /// One row per knpplus, kouflag and stmday, restricted to codes starting with 6. Quantity
        /// is heft times days divided by the first non-null of Y_rate.rate and yakrate, or 1 if
        /// both are null: heft 2, days 14 and rate 0.5 give 56. MIN(kouhatu_code) reduces the group
        /// to one code.
        /// </summary>
        private const string CALC_TAISEI_SQL_H22 = @"
                SELECT RPPSTMPHY.knpplus, 
                       RPPSTMPHY.kouflag,
                       SUM(RPPSTMPHY.heft * RPPSTMINFO.days / SWITCH(Y_rate.rate IS NOT NULL, Y_rate.rate, RPPSTMPHY.yakrate IS NOT NULL, RPPSTMPHY.yakrate, TRUE, 1)),
                       MIN(RPPSTMPHY.kouhatu_code),
                       RPPSTMHIST.stmday
                FROM (((RPPSTMPHY
                LEFT JOIN Y_rate ON RPPSTMPHY.knpplus = Y_rate.knpplus)
                INNER JOIN RPPSTMINFO ON RPPSTMPHY.r_infocode = RPPSTMINFO.infocode)
                INNER JOIN RPPSTMBYOIN ON RPPSTMINFO.r_paycode = RPPSTMBYOIN.paycode)
                INNER JOIN RPPSTMHIST ON RPPSTMBYOIN.r_stmcode = RPPSTMHIST.stmcode
                WHERE RPPSTMHIST.kennum <> ''
                  AND RPPSTMPHY.knpplus like '6%'
                  AND RPPSTMHIST.stmday >= @BeginDate
                  AND RPPSTMHIST.stmday <= @EndDate
                GROUP BY RPPSTMPHY.knpplus, RPPSTMPHY.kouflag, RPPSTMHIST.stmday
            ";

        /// <summary>
        /// Outermost test: a row rejected here adds to no total and skips the null-quantity check.
        /// </summary>
        protected abstract bool Is全数量に含める(string knpplus);
        /// <summary>
        /// Tested only for rows already in 全数量.
        /// </summary>
        protected abstract bool Is対象数量に含める(string knpplus, int kouhatu_code, DateTime 調剤日);
        /// <summary>
        /// Tested only for rows already in 対象数量; kouflag is the grouped RPPSTMPHY.kouflag.
        /// </summary>
        protected abstract bool Is後発品数量に含める(string knpplus, int kouhatu_code, int kouflag, DateTime 調剤日);

        public C後発品割合薬品毎(DateTime begin_date, DateTime end_date)
            : base(begin_date, end_date) {
        }
        public override C後発品割合.Result Calc(I後発品割合Errors errors) {
            using(OleDbConnection cn = new OleDbConnection(Properties.Settings.Default.ReceptConnectionString))
            using(OleDbCommand cmd = new OleDbCommand(CALC_TAISEI_SQL_H22, cn)) {
                cn.Open();

                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@BeginDate", Util.DateToShortString(beginDate));
                cmd.Parameters.AddWithValue("@EndDate", Util.DateToShortString(endDate));

                using(OleDbDataReader reader = cmd.ExecuteReader()) {
                    double 後発品数量 = 0, 対象数量 = 0, 全数量 = 0;
                    while(reader.Read()) {
                        string knpplus = reader.GetString(0);

                        // Only the first nine characters of knpplus are looked up in 除外Map, and
                        // matching rows are dropped before any other test.
                        if(除外医薬品Map.ContainsKey(knpplus.Substring(0, 9))) {
                            continue;
                        }

                        // kouhatu_code stays 0 when the column is null or its text does not parse
                        // as an integer.
                        int kouhatu_code = 0;
                        if(!reader.IsDBNull(3)) {
                            int.TryParse(reader.GetString(3), out kouhatu_code);
                        }

                        if(Is全数量に含める(knpplus)) {
                            // If stmday does not parse, 調剤日 keeps the default DateTime and is
                            // still used for the master lookups below.
                            Util.TryParseShortDate(reader.GetString(4), out DateTime 調剤日);

                            // A null sum means no usable quantity for this group; it is reported
                            // with the drug name from the master, or (不明) when none is found, and
                            // adds to no total.
                            if(reader.IsDBNull(2)) {
                                string 薬品名 = "(不明)";
                                C医薬品マスター m = C医薬品マスター.FromKnpplus(knpplus, 調剤日);
                                if(m != null) {
                                    薬品名 = m.漢字名称;
                                }
                                errors.Add(薬品名, 調剤日, knpplus, "使用数量を取得できませんでした。");
                            } else {
                                double 数量 = reader.GetDouble(2);
                                全数量 += 数量;
                                // Nesting keeps the invariant 後発品数量 ≤ 対象数量 ≤ 全数量 for any
                                // non-negative quantities.
                                if(Is対象数量に含める(knpplus, kouhatu_code, 調剤日)) {
                                    対象数量 += 数量;
                                    if(Is後発品数量に含める(knpplus, kouhatu_code, reader.GetInt32(1), 調剤日)) {
                                        後発品数量 += 数量;
                                    }
                                }
                            }
                        }
                    }
                    return new Result(後発品数量, 対象数量, 全数量);
                }
            }
        }

        /// <summary>
        /// Keys are compared with the first nine characters of knpplus in Calc.
        /// </summary>
        private static readonly Dictionary<string, bool> 除外Map = new Dictionary<string, bool> {
            {"620754301", true },
            {"620754601", true },
            {"613250027", true },
            {"610407025", true },
            {"620755201", true },
            {"613250030", true },
            {"610421324", true },
            {"620755501", true },
            {"622071001", true },
            {"622070901", true },
            {"622346201", true },
            {"622307001", true },
            {"622676401", true },
            {"622952701", true },
            {"621490901", true },
            {"621491001", true },
        };

        protected enum 後発品有無Types {
            None = 0,
            先発品_後発品なし = 1,
            先発品_後発品あり = 2,
            後発品 = 3,
            後発品_高額 = 4,
            先発品_低額 = 5,
        };

        /// <summary>
        /// Returns the shared static map, so subclasses all see the same keys.
        /// </summary>
        protected Dictionary<string, bool> 除外医薬品Map {
            get {
                return 除外Map;
            }
        }

        /// <summary>
        /// Looks the drug up by 改定 rather than by 調剤日; a drug missing from the master counts as not
        /// 漢方薬, so it stays in 全数量.
        /// </summary>
        static protected bool Is漢方薬(string knpplus, 改定 改定) {
            C医薬品マスター m = C医薬品マスター.FromKnpplus(knpplus, 改定);
            if(m == null)
                return false;
            return m.Is漢方薬;
        }

        /// <summary>
        /// Resolves the type first from C後発品有無マスター through the drug's 薬価基準コード. Only when that
        /// lookup returns null does it fall back to kouhatu_code, the master's 後発品 flag and a dose
        /// comparison. A drug missing from C医薬品マスター gives None.
        /// </summary>
        static protected 後発品有無Types 後発品有無(string knpplus, int kouhatu_code, DateTime 調剤日) {
            C医薬品マスター m = C医薬品マスター.FromKnpplus(knpplus, 調剤日);
            if(m == null)
                return 後発品有無Types.None;

            // マスターから後発品有無を得る
            string kind = C後発品有無マスター.Get後発品有無(m.薬価基準コード.ToString(), 調剤日);
            if(kind != null) {
                // Half-width and full-width digits map to the same type; an empty string gives
                // None and any other value throws, stopping the whole Calc.
                switch(kind) {
                    case "1":
                    case "１":
                        return 後発品有無Types.先発品_後発品なし;
                    case "2":
                    case "２":
                        return 後発品有無Types.先発品_後発品あり;
                    case "3":
                    case "３":
                        return 後発品有無Types.後発品;
                    case "★":
                        return 後発品有無Types.後発品_高額;
                    case "☆":
                        return 後発品有無Types.先発品_低額;
                    case "":
                        return 後発品有無Types.None;
                    default:
                        throw new Exception(string.Format("Unknown kind: {0}", kind));
                }
            }

            // マスターを参照できなかった場合の処理
            if(kouhatu_code == -1) {
                // kouhatu_code -1 is checked before the 後発品 flag, so it wins when both apply.
                return 後発品有無Types.先発品_後発品なし;
            }
            if(m.後発品 == 1) {
                return 後発品有無Types.後発品;
            }

            // 用量を比較して「先発品_後発品なし」「先発品_後発品あり」を判定する
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[０-９．]+");
            System.Text.RegularExpressions.Match match = regex.Match(m.漢字名称);
            IEnumerable<C医薬品マスター> 後発品List = m.Get同一薬効成分後発品List();
            // If the name contains 「５」, the drug counts as 先発品_後発品あり only when some
            // same-ingredient 後発品 name has 「５」 as its first such run. A list entry whose first run
            // differs or is absent does not count.
            if(match.Success) {
                string 用量 = match.Value;
                if(後発品List.Any(m2 => {
                    System.Text.RegularExpressions.Match m3 = regex.Match(m2.漢字名称);
                    return m3.Success && (m3.Value == 用量);
                })) {
                    return 後発品有無Types.先発品_後発品あり;
                }
                return 後発品有無Types.先発品_後発品なし;
            }
            // With no numeric run to compare, any entry in the same-ingredient list is enough.
            if(後発品List.Any()) {
                return 後発品有無Types.先発品_後発品あり;
            }
            return 後発品有無Types.先発品_後発品なし;
        }
    }

    public class C後発品割合H22 : C後発品割合薬品毎 {
        public C後発品割合H22(DateTime begin_date, DateTime end_date)
            : base(begin_date, end_date) {
        }
        /// <summary>
        /// Every row enters all three totals up to the kouflag test, so 全数量 equals 対象数量.
        /// </summary>
        protected override bool Is全数量に含める(string knpplus) { return true; }
        protected override bool Is対象数量に含める(string knpplus, int kouhatu_code, DateTime 調剤日) { return true; }
        protected override bool Is後発品数量に含める(string knpplus, int kouhatu_code, int kouflag, DateTime 調剤日) { return kouflag == 1; }
    }

    public class C後発品割合H24 : C後発品割合薬品毎 {
        public C後発品割合H24(DateTime begin_date, DateTime end_date)
            : base(begin_date, end_date) {
        }
        /// <summary>
        /// Drops 漢方薬, as judged by the H24改定 master, from all totals; 対象数量 still equals 全数量.
        /// </summary>
        protected override bool Is全数量に含める(string knpplus) {
            if(Is漢方薬(knpplus, 改定.H24改定)) {
                return false;
            }
            return true;
        }
        protected override bool Is対象数量に含める(string knpplus, int kouhatu_code, DateTime 調剤日) {
            return true;
        }
        protected override bool Is後発品数量に含める(string knpplus, int kouhatu_code, int kouflag, DateTime 調剤日) {
            return kouflag == 1;
        }
    }

    public class C後発品割合H26 : C後発品割合薬品毎 {
        public C後発品割合H26(DateTime begin_date, DateTime end_date)
            : base(begin_date, end_date) {
        }
        protected override bool Is全数量に含める(string knpplus) {
            if(Is漢方薬(knpplus, 改定.H26改定)) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Only 先発品_後発品あり and 後発品 enter 対象数量; None, 先発品_後発品なし, 後発品_高額 and 先発品_低額 count in 全数量
        /// alone.
        /// </summary>
        protected override bool Is対象数量に含める(string knpplus, int kouhatu_code, DateTime 調剤日) {
            switch(後発品有無(knpplus, kouhatu_code, 調剤日)) {
                case 後発品有無Types.先発品_後発品あり:
                case 後発品有無Types.後発品:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Ignores kouflag and uses the type alone; since only 後発品 passes, 後発品数量 is a subset of
        /// 対象数量. 後発品有無 is evaluated again here with its own master lookups.
        /// </summary>
        protected override bool Is後発品数量に含める(string knpplus, int kouhatu_code, int kouflag, DateTime 調剤日) {
            switch(後発品有無(knpplus, kouhatu_code, 調剤日)) {
                case 後発品有無Types.後発品:
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// This class and the other per-drug subclasses below change only the 改定 given to the 漢方薬 test;
    /// the 対象 and 後発品 tests come from C後発品割合H26.
    /// </summary>
    public class C後発品割合H28 : C後発品割合H26 {
        public C後発品割合H28(DateTime begin_date, DateTime end_date)
            : base(begin_date, end_date) {
        }
        protected override bool Is全数量に含める(string knpplus) {
            if(Is漢方薬(knpplus, 改定.H28改定)) {
                return false;
            }
            return true;
        }
    }

    public class C後発品割合H30 : C後発品割合H26 {
        public C後発品割合H30(DateTime begin_date, DateTime end_date)
            : base(begin_date, end_date) {
        }
        protected override bool Is全数量に含める(string knpplus) {
            if(Is漢方薬(knpplus, 改定.H30改定)) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Overrides the inherited 漢方薬 test, so only the 改定 passed here applies.
    /// </summary>
    public class C後発品割合R01 : C後発品割合H30 {
        public C後発品割合R01(DateTime begin_date, DateTime end_date)
            : base(begin_date, end_date) {
        }
        protected override bool Is全数量に含める(string knpplus) {
            if(Is漢方薬(knpplus, 改定.R02改定)) {
                return false;
            }
            return true;
        }
    }

    public class C後発品割合R02 : C後発品割合H26 {
        public C後発品割合R02(DateTime begin_date, DateTime end_date)
            : base(begin_date, end_date) {
        }
        protected override bool Is全数量に含める(string knpplus) {
            if(Is漢方薬(knpplus, 改定.R03改定)) {
                return false;
            }
            return true;
        }
    }

    public class C後発品割合R03 : C後発品割合H26 {
        public C後発品割合R03(DateTime begin_date, DateTime end_date)
            : base(begin_date, end_date) {
        }
        protected override bool Is全数量に含める(string knpplus) {
            if(Is漢方薬(knpplus, 改定.R04改定)) {
                return false;
            }
            return true;
        }
    }

    public class C後発品割合R04 : C後発品割合H26 {
        public C後発品割合R04(DateTime begin_date, DateTime end_date)
            : base(begin_date, end_date) {
        }
        protected override bool Is全数量に含める(string knpplus) {
            if(Is漢方薬(knpplus, 改定.R06改定臨時カットオフ)) {
                return false;
            }
            return true;
        }
    }

    public class C後発品割合R03臨時 : C後発品割合R03 {
        public C後発品割合R03臨時(DateTime begin_date, DateTime end_date)
            : base(begin_date, end_date) {
        }
        /// <summary>
        /// Narrows the inherited 対象 test; a drug excluded here adds to 全数量 only, because the 後発品
        /// test is never reached.
        /// </summary>
        protected override bool Is対象数量に含める(string knpplus, int kouhatu_code, DateTime 調剤日) {
            // 元の条件で除外される場合はfalse
            if(!base.Is対象数量に含める(knpplus, kouhatu_code, 調剤日))
                return false;

            // さらに「臨時除外」でマークされている場合はfalse
            if(Is臨時除外(knpplus, 調剤日)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True only for 「1」 or 「１」 from Get臨時除外; a missing drug or a null value keeps the drug in
        /// 対象数量.
        /// </summary>
        private bool Is臨時除外(string knpplus, DateTime 調剤日) {
            C医薬品マスター m = C医薬品マスター.FromKnpplus(knpplus, 調剤日);
            if(m == null)
                return false;

            string kind = C後発品有無マスター.Get臨時除外(m.薬価基準コード.ToString(), 調剤日);
            if(kind == null)
                return false;

            switch(kind) {
                case "1":
                case "１":
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Same narrowing of 対象数量 as C後発品割合R03臨時, built on the R04 漢方薬 test.
    /// </summary>
    public class C後発品割合R04臨時 : C後発品割合R04 {
        public C後発品割合R04臨時(DateTime begin_date, DateTime end_date)
            : base(begin_date, end_date) {
        }
        protected override bool Is対象数量に含める(string knpplus, int kouhatu_code, DateTime 調剤日) {
            // 元の条件で除外される場合はfalse
            if(!base.Is対象数量に含める(knpplus, kouhatu_code, 調剤日))
                return false;

            // さらに「臨時除外」でマークされている場合はfalse
            if(Is臨時除外(knpplus, 調剤日)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only for 「1」 or 「１」; a missing drug or null keeps it counted.
        /// </summary>
        private bool Is臨時除外(string knpplus, DateTime 調剤日) {
            C医薬品マスター m = C医薬品マスター.FromKnpplus(knpplus, 調剤日);
            if(m == null)
                return false;

            string kind = C後発品有無マスター.Get臨時除外(m.薬価基準コード.ToString(), 調剤日);
            if(kind == null)
                return false;

            switch(kind) {
                case "1":
                case "１":
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Widens 対象数量 instead of narrowing it: marked drugs join the 対象 total even if their type would
    /// not.
    /// </summary>
    public class C後発品割合R06臨時カットオフ : C後発品割合R04 {
        public C後発品割合R06臨時カットオフ(DateTime begin_date, DateTime end_date)
            : base(begin_date, end_date) {
        }
        /// <summary>
        /// A drug admitted only through the mark cannot be of type 後発品, because the base test would
        /// have accepted it, so it raises 対象数量 without raising 後発品数量 and lowers Rate; for example
        /// 30 / 40 becomes 30 / 50 after a marked quantity of 10.
        /// </summary>
        protected override bool Is対象数量に含める(string knpplus, int kouhatu_code, DateTime 調剤日) {
            // 元の条件を満たす場合はtrue
            if(base.Is対象数量に含める(knpplus, kouhatu_code, 調剤日))
                return true;

            // さらに「臨時カットオフ」でマークされている場合はtrue
            if(Is臨時含める(knpplus, 調剤日)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only for 「1」 or 「１」 from Get臨時カットオフに含める; a missing drug or null leaves the base
        /// result alone.
        /// </summary>
        private bool Is臨時含める(string knpplus, DateTime 調剤日) {
            C医薬品マスター m = C医薬品マスター.FromKnpplus(knpplus, 調剤日);
            if(m == null)
                return false;

            string kind = C後発品有無マスター.Get臨時カットオフに含める(m.薬価基準コード.ToString(), 調剤日);
            if(kind == null)
                return false;

            switch(kind) {
                case "1":
                case "１":
                    return true;
            }
            return false;
        }
    }
}
