/*
 * Counts, over a date range of dispensing history rows, how many have a '1' at one fixed position
 * of their info string and how many have a '1' at another, using one aggregate query over an OleDb
 * connection. Create is the factory callers use and returns the C手帳あり割合H30 implementation. The
 * Result exposes both counts, the total row count and the share of flagged rows.
 */
using RPPMAN.Properties;
using System.Data.OleDb;

namespace RPPMAN.Models
{
    public abstract class C手帳あり割合
    {
        protected readonly System.DateTime beginDate;
        protected readonly System.DateTime endDate;
        abstract public Result Calc();

        static public C手帳あり割合 Create(System.DateTime begin_date, System.DateTime end_date)
        {
            return new C手帳あり割合H30(begin_date, end_date);
        }

        public C手帳あり割合(System.DateTime begin_date, System.DateTime end_date)
        {
            this.beginDate = begin_date;
            this.endDate = end_date;
        }
        public class Result
        {
            internal Result(int 手帳あり回数, int 手帳なし回数, int 全受付回数)
            {
                this.手帳あり回数 = 手帳あり回数;
                this.手帳なし回数 = 手帳なし回数;
                this.全受付回数 = 全受付回数;
            }

            public int 手帳あり回数 { get; }

            public int 手帳なし回数 { get; }

            public int 全受付回数 { get; }

            /// <summary>
            /// Only rows flagged one way or the other count toward the rate; other rows appear only
            /// in 全受付回数.
            /// </summary>
            public int 対象回数
            {
                get { return 手帳あり回数 + 手帳なし回数; }
            }
            /// <summary>
            /// Example: 30 with and 10 without gives 30 / 40 = 0.75. When both counts are zero, the
            /// double division yields NaN.
            /// </summary>
            public double Rate
            {
                get { return (double)this.手帳あり回数 / this.対象回数; }
            }
        }
    }

    public class C手帳あり割合H30 : C手帳あり割合
    {
        /// <summary>
        /// Each SUM counts rows whose info character at the given 1-based position is '1', and both
        /// date bounds are inclusive.
        /// </summary>
        const string SQL = @"
                        SELECT SUM(IIF(MID(info, {0}, 1) = '1', 1, 0)) as ari,
                               SUM(IIF(MID(info, {1}, 1) = '1', 1, 0)) as nasi,
                               COUNT(*) as histcount
                          FROM RPPSTMHIST
 						 WHERE RPPSTMHIST.stmday >= @BeginDate
						   AND RPPSTMHIST.stmday <= @EndDate
            ";

        public C手帳あり割合H30(System.DateTime begin_date, System.DateTime end_date)
            : base(begin_date, end_date) { }

        public override Result Calc()
        {
            const int pos薬剤服用歴 = 31;
            const int pos薬剤名 = 34;

            using (var con = new OleDbConnection(Settings.Default.ReceptConnectionString))
            using (var cmd = new OleDbCommand(string.Format(SQL, pos薬剤服用歴 + 1, pos薬剤名 + 1), con))
            {
                con.Open();
                // OleDb binds parameters by position, so they are added in the order they appear
                // in the SQL.
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@BeginDate", RPPMAN.Util.DateToShortString(beginDate));
                cmd.Parameters.AddWithValue("@EndDate", RPPMAN.Util.DateToShortString(endDate));
                using (var dr = cmd.ExecuteReader())
                {
                    // An aggregate query returns one row. SUM is null when no rows match, so nulls
                    // fall back to 0.
                    dr.Read();
                    var ari = 0;
                    if (!dr.IsDBNull(0))
                        ari = (int)dr.GetDouble(0);
                    var nasi = 0;
                    if (!dr.IsDBNull(1))
                        nasi = (int)dr.GetDouble(1);
                    var histcount = 0;
                    if (!dr.IsDBNull(2))
                        histcount = (int)dr.GetInt32(2);
                    return new Result(ari, nasi, histcount);
                }
            }
        }
    }
}
