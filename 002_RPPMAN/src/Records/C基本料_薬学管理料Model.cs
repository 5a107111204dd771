/*
 * Fills one basic-fee and pharmaceutical-management record of a receipt from a reception (受付) and
 * its statement (調剤報酬明細). Calc受付 is the entry point: it sets the calculation date and the
 * reception count, copies the basic fee and its additions, and sends each management fee to either
 * the normal list or the 摘要 list. It then runs the previous-dispensing lookup, the
 * divided-dispensing codes and the under-3-points merge, in that order. Every value is written
 * through the properties into the wrapped Record, and each setter raises a property-changed
 * notification. C基本料_薬学管理料List is a list type for these models, built from a parent, a factory and
 * an offset.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.Models;
using RPPMAN.RecordInterfaces;
using static RPPMAN.ReceptDataSet;
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.Records
{
    public class C基本料_薬学管理料Model : ReceptModelBase<I基本料_薬学管理料Record, Iレセプト共通Model>, I基本料_薬学管理料Model
    {
        public C基本料_薬学管理料Model(I基本料_薬学管理料Record data, Iレセプト共通Model parent) : base(data, parent)
        {
        }

        #region 計算
        /// <summary>
        /// 受付情報を基に、点数計算する
        /// </summary>
        /// <param name="受付">受付</param>
        /// <param name="調剤報酬明細">調剤報酬明細</param>
        /// <param name="処方せん受付回">処方せん受付回</param>
        public void Calc受付(RPPMAN.ModelInterfaces.I受付 受付, RPPMAN.ModelInterfaces.I調剤報酬明細 調剤報酬明細, int 処方せん受付回)
        {
            // From the cutoff date onward the dispensing date becomes the calculation date; before
            // it, 算定日 is not assigned here and keeps whatever the record already held.
            if (受付.調剤日 >= new DateTime(2020, 10, 1))
            {
                // 10-7追加：令和2年10月1日以降
                算定日 = 受付.調剤日;
            }
            // A reception with no dispensing gets reception count 0 and skips the basic fee and
            // its additions entirely, but its management fees are still processed below.
            if (受付.Get全調剤().Count() == 0)
            {
                this.処方せん受付回 = 0;
            }
            else
            {
                this.処方せん受付回 = 処方せん受付回;

                // Without a basic fee nothing is written here, so 調剤基本料_コード and the additions list
                // keep their earlier contents, which Calc算出後3点未満 reads later.
                if (受付.調剤基本料 != null)
                {
                    var 調剤基本料_負担者 = 受付.Get調剤基本料_負担者(受付.Get公的負担List());
                    // The burden category is resolved against the statement's public-burden list
                    // rather than the reception's, so it is expressed relative to the whole
                    // statement.
                    調剤基本料_負担区分 = C負担区分.Get(調剤報酬明細.Get公的負担List(), 調剤基本料_負担者);
                    調剤基本料_コード = (調剤基本料コード)受付.調剤基本料.調剤行為コード;
                    調剤基本料_点数 = 受付.全点数計算.調剤基本料_基本点;
                    int i3 = 0;
                    // Additions are written by position: the n-th addition from 全点数計算 replaces
                    // slot n of the record's list, so that list must already offer that many
                    // slots.
                    foreach (var 調剤基本料加算 in 受付.全点数計算.調剤基本料加算List)
                    {
                        var 調剤基本料加算_負担者 = 調剤基本料加算.Get負担者(受付, 受付.Get公的負担List());
                        調剤基本料加算List[i3] = new C基本料_薬学管理料Record.調剤基本料加算(Record)
                        {
                            負担区分 = C負担区分.Get(調剤報酬明細.Get公的負担List(), 調剤基本料加算_負担者),
                            コード = 調剤基本料加算.Getコード(),
                            回数 = 調剤基本料加算.回数,
                            点数 = Math.Abs(調剤基本料加算.Get点数(受付)),
                        };
                        i3++;
                    }
                }
            }

            bool 前回調剤に対する指導のみ;
            // When true, every management fee of this reception goes to 摘要薬学管理料List instead of
            // 薬学管理料List, and previous-dispensing data is looked up afterwards.
            前回調剤に対する指導のみ = Is前月調剤に対する指導(受付, 調剤報酬明細);
            int i = 0;
            foreach (var 薬学管理料 in 受付.全点数計算.薬学管理料List)
            {
                var 薬学管理料_負担者 = Models.C薬学管理料.Get負担者(受付, 受付.Get公的負担List());
                if (前回調剤に対する指導のみ)
                {
                    摘要薬学管理料List[i] = new C基本料_薬学管理料Record.薬学管理料(Record)
                    {
                        負担区分 = C負担区分.Get(調剤報酬明細.Get公的負担List(), 薬学管理料_負担者),
                        コード = 薬学管理料.コード,
                        回数 = 薬学管理料.回数,
                        点数 = 薬学管理料.点数,
                    };
                }
                else
                {
                    薬学管理料List[i] = new C基本料_薬学管理料Record.薬学管理料(Record)
                    {
                        負担区分 = C負担区分.Get(調剤報酬明細.Get公的負担List(), 薬学管理料_負担者),
                        コード = 薬学管理料.コード,
                        回数 = 薬学管理料.回数,
                        点数 = 薬学管理料.点数,
                    };
                }
                // One index serves both lists, so within a call all entries land in a single list
                // at positions 0, 1, 2 and so on, and the other list is left untouched.
                i++;
            }
            if (前回調剤に対する指導のみ)
            {
                Calc前回調剤情報(受付, 調剤報酬明細);
            }
            // Order matters: Calc算出後3点未満 must run after the additions list is filled above,
            // because it inspects those slots and nulls some of them.
            包括管理料等 = 受付.包括管理料等();
            Calc医師の指示による分割調剤(受付);
            Calc算出後3点未満();
        }

        /// <summary>
        /// 前月調剤に対する指導か判定する
        /// </summary>
        /// <param name="受付">受付</param>
        /// <param name="調剤報酬明細">調剤報酬明細</param>
        /// <returns>前月調剤がある場合はTrue、それ以外はFalse</returns>
        private bool Is前月調剤に対する指導(RPPMAN.ModelInterfaces.I受付 受付, RPPMAN.ModelInterfaces.I調剤報酬明細 調剤報酬明細)
        {
            // Returns true only for a reception with no dispensing of its own and no discharge
            // joint guidance fee, which also comes before any reception with dispensing in the
            // statement. Example: for the list [A (no dispensing), B (dispensing)], A gives true,
            // while a no-dispensing C placed after B gives false.
            if (受付.Get全調剤().Any())
            {
                return false;
            }
            foreach (var 薬学管理料 in 受付.全点数計算.薬学管理料List)
            {
                switch (薬学管理料.コード)
                {
                    // Any of the three discharge joint guidance fees makes the result false,
                    // whatever the reception's position in the statement.
                    case 薬学管理料コード.退院時共同指導料1:
                    case 薬学管理料コード.退院時共同指導料2:
                    case 薬学管理料コード.退院時共同指導料3:
                        return false;
                    default:
                        continue;
                }
            }
            // Walks the receptions in statement order; reaching this reception first means no
            // earlier reception in the statement had dispensing.
            foreach (var 受付明細 in 調剤報酬明細.処方せん受付List)
            {
                if (受付明細 == 受付)
                {
                    return true;
                }
                else if (受付明細.Get全調剤().Any())
                {
                    return false;
                }
            }
            // Reached only when this reception is absent from the statement's list and no listed
            // reception has dispensing.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Finds the newest history row for the same patient and medical institution dated strictly
        /// before the statement's dispensing year-month, and returns its date and days; among rows
        /// with that date, the lowest infocode wins.
        /// </summary>
        private const string CALC_ZENKAI_SQL = @"
            SELECT TOP 1 RPPSTMHIST.stmday, RPPSTMINFO.days
                FROM (RPPSTMHIST INNER JOIN RPPSTMBYOIN
                ON RPPSTMHIST.stmcode = RPPSTMBYOIN.r_stmcode)
                    INNER JOIN RPPSTMINFO ON RPPSTMBYOIN.paycode = RPPSTMINFO.r_paycode
                WHERE RPPSTMHIST.patcod = @patcod
                AND RPPSTMBYOIN.medcode = @medcode
                AND RPPSTMHIST.stmday < @stmday
                ORDER BY RPPSTMHIST.stmday DESC, RPPSTMINFO.infocode ASC;
        ";

        /// <summary>
        /// 前回調剤情報の計算
        /// </summary>
        /// <param name="受付">受付</param>
        /// <param name="調剤報酬明細">調剤報酬明細</param>
        private void Calc前回調剤情報(RPPMAN.ModelInterfaces.I受付 受付, RPPMAN.ModelInterfaces.I調剤報酬明細 調剤報酬明細)
        {
            // Without a data row or a medical institution the lookup is skipped, and 前回調剤年月日 and
            // 前回調剤数量 keep their previous values.
            if (受付.DataRow == null)
            {
                return;
            }
            if (調剤報酬明細.医療機関 == null)
            {
                return;
            }
            using (var con = new OleDbConnection(RPPMAN.Properties.Settings.Default.ReceptConnectionString))
            using (var cmd = new OleDbCommand(CALC_ZENKAI_SQL, con))
            {
                con.Open();

                cmd.Parameters.Clear();
                // OleDb binds these parameters by position, so they must be added in the order
                // @patcod, @medcode, @stmday in which they appear in the query.
                cmd.Parameters.AddWithValue("@patcod", 受付.DataRow.patcod);
                cmd.Parameters.AddWithValue("@medcode", 調剤報酬明細.医療機関.ID);
                // The year-month is passed as a short date string, the same form that
                // Util.ParseShortDate reads back from stmday below.
                cmd.Parameters.AddWithValue("@stmday", Util.DateToShortString(調剤報酬明細.Get調剤年月()));

                using (var reader = cmd.ExecuteReader())
                {
                    // When there is no earlier history row, both previous-dispensing fields stay
                    // unchanged.
                    if (!reader.Read())
                    {
                        return;
                    }

                    // Column 0 is the history date string and column 1 is the days value from
                    // RPPSTMINFO.
                    前回調剤年月日 = Util.ParseShortDate(reader.GetString(0));
                    前回調剤数量 = reader.GetInt32(1);
                }
            }
        }
        /// <summary>
        /// Sets the divided-dispensing codes from the number of divisions the doctor instructed.
        /// From the R04_10_1 revision onward any count yields the 5回 code; before it, 2 yields the
        /// 2回 codes, 3 or more the 3回 codes, and any other count throws NotSupportedException. The
        /// management-fee code is set only when the reception has management fees, and no code is
        /// cleared when a branch leaves it unset.
        /// </summary>
        private void Calc医師の指示による分割調剤(ModelInterfaces.I受付 受付)
        {
            var 分割指示回数 = 受付.Get分割指示回数();
            // A null count returns before the revision check, so receptions without division can
            // never reach the exception.
            if (!分割指示回数.HasValue)
            {
                return;
            }
            bool R4_10_1_OR_AFTER = Util.Get改定(受付.調剤日) >= ReceptFileModel.改定.Ｒ04_10_1改定;
            if (R4_10_1_OR_AFTER)
            {
                医師の指示による分割調剤_調剤基本料_コード = 調剤基本料加算コード.医師の指示による分割調剤5回;
                if (受付.全点数計算.薬学管理料List.Count > 0)
                {
                    // From this revision the same 5回 code is used for both the basic fee and the
                    // management fee, unlike the separate _薬学管理料 codes of earlier revisions.
                    医師の指示による分割調剤_薬学管理料_コード = 調剤基本料加算コード.医師の指示による分割調剤5回;
                }
            }
            else if (分割指示回数 == 2)
            {
                医師の指示による分割調剤_調剤基本料_コード = 調剤基本料加算コード.医師の指示による分割調剤2回;
                if (受付.全点数計算.薬学管理料List.Count > 0)
                {
                    医師の指示による分割調剤_薬学管理料_コード = 調剤基本料加算コード.医師の指示による分割調剤2回_薬学管理料;
                }
            }
            else if (分割指示回数 >= 3)
            {
                医師の指示による分割調剤_調剤基本料_コード = 調剤基本料加算コード.医師の指示による分割調剤3回;
                if (受付.全点数計算.薬学管理料List.Count > 0)
                {
                    医師の指示による分割調剤_薬学管理料_コード = 調剤基本料加算コード.医師の指示による分割調剤3回_薬学管理料;
                }
            }
            else
            {
                // Counts below 2, such as 1 or 0, end up here.
                throw new NotSupportedException($"分割指示回数: {分割指示回数}");
            }
        }

        /// <summary>
        /// 算出後、3点未満の計算
        /// </summary>
        private void Calc算出後3点未満()
        {
            // Only the two special dispensing fee codes are rewritten; for any other code the
            // method does nothing.
            switch (調剤基本料_コード)
            {
                case 調剤基本料コード.調剤料_特別調剤料_特掲:
                case 調剤基本料コード.調剤料_特別調剤料_そ:
                    int i5, i6, i7;
                    i5 = -1;
                    i6 = -1;
                    i7 = -1;
                    // Records the index of each outpatient medication support addition, and when a
                    // kind appears twice the last index wins; null slots are skipped through the
                    // ?. check.
                    for (var i = 0; i < 調剤基本料加算List.Count; i++)
                    {
                        var 調剤基本料加算 = 調剤基本料加算List[i];
                        switch (調剤基本料加算?.コード)
                        {
                            case 調剤基本料加算コード.外来服薬支援料2_1:
                                i5 = i;
                                break;
                            case 調剤基本料加算コード.外来服薬支援料2_2:
                                i6 = i;
                                break;
                            // The combined 2_1と表2 addition counts as both kinds, so i5 and i6
                            // point at the same slot.
                            case 調剤基本料加算コード.外来服薬支援料2_1と表2:
                                i5 = i;
                                i6 = i;
                                break;
                            case 調剤基本料加算コード.外来服薬支援料:
                                i7 = i;
                                break;
                        }
                    }
                    switch (調剤基本料_コード)
                    {
                        case 調剤基本料コード.調剤料_特別調剤料_特掲:
                            // For 特掲 the plain support fee (i7) is required, and the table kinds
                            // present choose the merged code. Example: additions [外来服薬支援料,
                            // 外来服薬支援料2_1] give i7=0, i5=1, i6=-1, so the code becomes 特別調剤料と外来表1
                            // with 3 points and slots 0 and 1 are nulled.
                            if (i7 < 0)
                            {
                                break;
                            }
                            if (i5 >= 0)
                            {
                                if (i6 >= 0)
                                {
                                    調剤基本料_コード = 調剤基本料コード.特別調剤料と外来表1_表2_など;
                                    調剤基本料_点数 = 3;
                                    // Consumed additions are set to null rather than removed, so
                                    // the list keeps its length and its slot positions.
                                    調剤基本料加算List[i5] = null;
                                    調剤基本料加算List[i6] = null;
                                    調剤基本料加算List[i7] = null;
                                    break;
                                }
                                else
                                {
                                    調剤基本料_コード = 調剤基本料コード.特別調剤料と外来表1;
                                    調剤基本料_点数 = 3;
                                    調剤基本料加算List[i5] = null;
                                    調剤基本料加算List[i7] = null;
                                    break;
                                }
                            }
                            else if (i6 >= 0)
                            {
                                調剤基本料_コード = 調剤基本料コード.特別調剤料と外来表2;
                                調剤基本料_点数 = 3;
                                調剤基本料加算List[i6] = null;
                                調剤基本料加算List[i7] = null;
                                break;
                            }
                            else
                            {
                                調剤基本料_コード = 調剤基本料コード.特別調剤料と外来服薬支援;
                                調剤基本料_点数 = 3;
                                調剤基本料加算List[i7] = null;
                                break;
                            }
                        case 調剤基本料コード.調剤料_特別調剤料_そ:
                            // For そ, the merge happens only when 2_1, 2_2 and the plain support
                            // fee are all present; otherwise the code and additions stay as they
                            // were.
                            if (i5 >= 0 && i6 >= 0 && i7 >= 0)
                            {
                                調剤基本料_コード = 調剤基本料コード.特別調剤料と外来表1表2と外来支援料;
                                調剤基本料_点数 = 3;
                                調剤基本料加算List[i5] = null;
                                調剤基本料加算List[i6] = null;
                                調剤基本料加算List[i7] = null;
                            }
                            break;
                    }
                    break;
            }
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 算定日
        /// </summary>
        public DateTime? 算定日
        {
            // Each property reads the wrapped Record directly; its setter stores the value and
            // then raises OnPropertyChanged with the property's own name.
            get
            {
                return Record.算定日;
            }
            set
            {
                Record.算定日 = value;
                OnPropertyChanged(nameof(算定日));
            }
        }
        /// <summary>
        /// 処方せん受付回
        /// </summary>
        public int 処方せん受付回
        {
            get
            {
                return Record.処方せん受付回;
            }
            set
            {
                Record.処方せん受付回 = value;
                OnPropertyChanged(nameof(処方せん受付回));
            }
        }
        /// <summary>
        /// 調剤基本料_負担区分
        /// </summary>
        public I負担区分 調剤基本料_負担区分
        {
            get
            {
                return Record.調剤基本料_負担区分;
            }
            set
            {
                Record.調剤基本料_負担区分 = value;
                OnPropertyChanged(nameof(調剤基本料_負担区分));
            }
        }
        /// <summary>
        /// 調剤基本料_コード
        /// </summary>
        public 調剤基本料コード 調剤基本料_コード
        {
            get
            {
                return Record.調剤基本料_コード;
            }
            set
            {
                Record.調剤基本料_コード = value;
                OnPropertyChanged(nameof(調剤基本料_コード));
            }
        }
        /// <summary>
        /// 調剤基本料_点数
        /// </summary>
        public int? 調剤基本料_点数
        {
            get
            {
                return Record.調剤基本料_点数;
            }
            set
            {
                Record.調剤基本料_点数 = value;
                OnPropertyChanged(nameof(調剤基本料_点数));
            }
        }
        /// <summary>
        /// 予備2
        /// </summary>
        public object 予備2
        {
            // Read-only pass-through with no setter, so this model never changes 予備2.
            get
            {
                return Record.予備2;
            }
        }
        /// <summary>
        /// 前回調剤年月日
        /// </summary>
        public DateTime? 前回調剤年月日
        {
            get
            {
                return Record.前回調剤年月日;
            }
            set
            {
                Record.前回調剤年月日 = value;
                OnPropertyChanged(nameof(前回調剤年月日));
            }
        }
        /// <summary>
        /// 前回調剤数量
        /// </summary>
        public int? 前回調剤数量
        {
            get
            {
                return Record.前回調剤数量;
            }
            set
            {
                Record.前回調剤数量 = value;
                OnPropertyChanged(nameof(前回調剤数量));
            }
        }
        /// <summary>
        /// 包括管理料等
        /// </summary>
        public 包括管理料等コード? 包括管理料等
        {
            get
            {
                return Record.包括管理料等;
            }
            set
            {
                Record.包括管理料等 = value;
                OnPropertyChanged(nameof(包括管理料等));
            }
        }
        /// <summary>
        /// 他医療機関受診に係る処方せん受付
        /// </summary>
        public 他医療機関受診コード? 他医療機関受診に係る処方せん受付
        {
            get
            {
                return Record.他医療機関受診に係る処方せん受付;
            }
            set
            {
                Record.他医療機関受診に係る処方せん受付 = value;
                OnPropertyChanged(nameof(他医療機関受診に係る処方せん受付));
            }
        }
        /// <summary>
        /// 医師の指示による分割調剤_調剤基本料_コード
        /// </summary>
        public 調剤基本料加算コード? 医師の指示による分割調剤_調剤基本料_コード
        {
            get
            {
                return Record.医師の指示による分割調剤_調剤基本料_コード;
            }
            set
            {
                Record.医師の指示による分割調剤_調剤基本料_コード = value;
                OnPropertyChanged(nameof(医師の指示による分割調剤_調剤基本料_コード));
            }
        }
        /// <summary>
        /// 医師の指示による分割調剤_薬学管理料_コード
        /// </summary>
        public 調剤基本料加算コード? 医師の指示による分割調剤_薬学管理料_コード
        {
            get
            {
                return Record.医師の指示による分割調剤_薬学管理料_コード;
            }
            set
            {
                Record.医師の指示による分割調剤_薬学管理料_コード = value;
                OnPropertyChanged(nameof(医師の指示による分割調剤_薬学管理料_コード));
            }
        }
        /// <summary>
        /// 医師の指示による分割調剤_摘要薬学管理料_コード
        /// </summary>
        public 調剤基本料加算コード? 医師の指示による分割調剤_摘要薬学管理料_コード
        {
            get
            {
                return Record.医師の指示による分割調剤_摘要薬学管理料_コード;
            }
            set
            {
                Record.医師の指示による分割調剤_摘要薬学管理料_コード = value;
                OnPropertyChanged(nameof(医師の指示による分割調剤_摘要薬学管理料_コード));
            }
        }
        /// <summary>
        /// 薬学管理料List
        /// </summary>
        public IList<C基本料_薬学管理料Record.薬学管理料> 薬学管理料List
        {
            get
            {
                // Returns the Record's own list, so indexed writes in Calc受付 and Calc算出後3点未満
                // change the Record directly.
                return Record.薬学管理料List;
            }
        }
        /// <summary>
        /// 摘要薬学管理料List
        /// </summary>
        public IList<C基本料_薬学管理料Record.薬学管理料> 摘要薬学管理料List
        {
            get
            {
                return Record.摘要薬学管理料List;
            }
        }
        /// <summary>
        /// 調剤基本料加算List
        /// </summary>
        public IList<C基本料_薬学管理料Record.調剤基本料加算> 調剤基本料加算List
        {
            get
            {
                return Record.調剤基本料加算List;
            }
        }
        #endregion
    }

    /// <summary>
    /// Passes the parent, the factory and the offset to ReceptModelList unchanged.
    /// </summary>
    public class C基本料_薬学管理料List : ReceptModelList<I基本料_薬学管理料Model, Iレセプト共通Model>
    {
        public C基本料_薬学管理料List(Iレセプト共通Model parent, Func<I基本料_薬学管理料Model> factory, Func<int> offset) : base(parent, factory, offset)
        {
        }
    }

}
