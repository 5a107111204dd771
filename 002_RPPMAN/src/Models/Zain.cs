/*
 * Translates between a prescription row's zain code string and its dosage-form (剤形) and usage (用法)
 * values, using the ZAIMAS master table loaded once from the database. The static constructor
 * walks ZAIMAS as a tree of up to four levels and fills three lookup tables: zain to decoded item,
 * 剤形 to its top-level row, and 剤形 plus 用法 back to a zain. The getters prefer the row's own text
 * fields (takemode, taketimes) and fall back to decoding zain, while the setters write both the
 * text fields and the matching zain. 剤形 is classified from free text by keyword, and the first
 * matching keyword decides.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetTableAdapters;
using RPPMAN.Views;

namespace RPPMAN.Models
{
    /// <summary>
    /// All state lives in static tables filled by the static constructor, which runs on the first
    /// use of any member, so that first call also performs the ZAIMAS database read.
    /// </summary>
    class Zain
    {
        /// <summary>
        /// zain string, built from one bun_3 segment per tree level and padded with '0', mapped to
        /// the decoded item for that path.
        /// </summary>
        private readonly static Dictionary<string,ZainItem> ZAIN_TO_ITEM_TABLE;
        /// <summary>
        /// Top-level ZAIMAS row for each 剤形, supplying the zain's first character and the takemode
        /// text when a 剤形 is set.
        /// </summary>
        private readonly static Dictionary<Enums.剤形コード,ReceptDataSet.ZAIMASRow> 剤形_TO_ZAIMAS_TABLE;
        /// <summary>
        /// Per 剤形, each decoded 用法 mapped back to the zain that produces it; lookups use I用法
        /// equality on the key.
        /// </summary>
        private readonly static Dictionary<Enums.剤形コード,Dictionary<I用法,string>> 剤形用法_TO_ZAIN_TABLE;

        /// <summary>
        /// takemode text wins when present; only an empty takemode falls back to decoding zain, and
        /// a zain not in the table then yields 不明 because the fallback item carries the same empty
        /// takemode.
        /// </summary>
        internal static Enums.剤形コード Get剤形(IRPPSTMINFORow info)
        {
            string takemode = info.takemode;
            if (string.IsNullOrEmpty(takemode))
            {
                return GetInstance(info).Get剤形();
            }
            return Get剤形(takemode);
        }

        /// <summary>
        /// Checks are ordered and the first contained keyword wins, e.g. a takemode containing both
        /// 一包 and 内 gives 一包化 because 一包 is tested first; both 屯 and 頓 give 頓用剤, and text with none
        /// of the keywords gives 不明. takemode must not be null.
        /// </summary>
        internal static Enums.剤形コード Get剤形(string takemode)
        {
            if (takemode.Contains("一包"))
            {
                return Enums.剤形コード.一包化;
            }
            else if (takemode.Contains("湯"))
            {
                return Enums.剤形コード.煎じ薬;
            }
            else if (takemode.Contains("浸"))
            {
                return Enums.剤形コード.浸剤;
            }
            else if (takemode.Contains("材"))
            {
                return Enums.剤形コード.薬材;
            }
            else if (takemode.Contains("滴"))
            {
                return Enums.剤形コード.液剤;
            }
            else if (takemode.Contains("外"))
            {
                return Enums.剤形コード.外用剤;
            }
            else if (takemode.Contains("注"))
            {
                return Enums.剤形コード.注射剤;
            }
            else if (takemode.Contains("屯"))
            {
                return Enums.剤形コード.頓用剤;
            }
            else if (takemode.Contains("頓"))
            {
                return Enums.剤形コード.頓用剤;
            }
            else if (takemode.Contains("内"))
            {
                return Enums.剤形コード.内用剤;
            }
            return Enums.剤形コード.不明;
        }

        /// <summary>
        /// A 剤形 with a ZAIMAS row sets the zain's 剤形 position to the first character of that row's
        /// bun_3 and takemode to its name; any other code marks the position '-' and clears
        /// takemode.
        /// </summary>
        internal static void Set剤形(IRPPSTMINFORow info, Enums.剤形コード code)
        {
            if(剤形_TO_ZAIMAS_TABLE.ContainsKey(code))
            {
                var row = 剤形_TO_ZAIMAS_TABLE[code];
                info.SetZain(Enums.ZainTypes.剤形, row.bun_3[0]);
                info.takemode = row.zaikei;
            }
            else
            {
                info.SetZain(Enums.ZainTypes.剤形, '-');
                info.takemode = "";
            }
        }

        /// <summary>
        /// Returns null for a 剤形 that had no top-level ZAIMAS row.
        /// </summary>
        internal static ReceptDataSet.ZAIMASRow 剤形ToZAIMAS(Enums.剤形コード code)
        {
            if (剤形_TO_ZAIMAS_TABLE.ContainsKey(code))
            {
                return 剤形_TO_ZAIMAS_TABLE[code];
            }
            return null;
        }

        /// <summary>
        /// Same preference as Get剤形: the taketimes text when present, otherwise the 用法 decoded from
        /// zain.
        /// </summary>
        internal static C用法 Get用法(IRPPSTMINFORow info)
        {
            if (string.IsNullOrEmpty(info.taketimes))
            {
                return GetInstance(info).Get用法();
            }
            return C用法.From服用回数と使用時期(Get剤形(info), info.taketimes, info.taketime);
        }

        /// <summary>
        /// 剤形 is read before the fields change, so the lookup uses the row's current 剤形. When the
        /// 用法 has a known zain under that 剤形 the whole zain string is replaced; otherwise the 剤形
        /// position is left as it is and the other three positions become '-'.
        /// </summary>
        internal static void Set用法(IRPPSTMINFORow info, I用法 用法)
        {
            Enums.剤形コード code = Get剤形(info);
            info.taketimes = 用法.服用回数;
            info.taketime = 用法.使用時期;
            if (剤形用法_TO_ZAIN_TABLE.ContainsKey(code))
            {
                var dic = 剤形用法_TO_ZAIN_TABLE[code];
                if (dic.ContainsKey(用法))
                {
                    info.zain = dic[用法];
                    return;
                }
            }
            info.SetZain(Enums.ZainTypes.服用回数, '-');
            info.SetZain(Enums.ZainTypes.使用時期, '-');
            info.SetZain(Enums.ZainTypes.使用方法, '-');
        }

        /// <summary>
        /// Unknown zain values are wrapped with the row's own text fields, so callers still get a
        /// ZainItem.
        /// </summary>
        private static ZainItem GetInstance(IRPPSTMINFORow info)
        {
            if (ZAIN_TO_ITEM_TABLE.ContainsKey(info.zain))
            {
                return ZAIN_TO_ITEM_TABLE[info.zain];
            }
            return new NonZaimasItem(info.takemode, info.taketimes, info.taketime);
        }

        /// <summary>
        /// Root rows are those with bun_1 = 1 and bun_2 &gt;= 0, each classified into a 剤形 from its
        /// zaikei text. A row with negative search_1 is a leaf; otherwise search_1 and search_2
        /// name the child group by its bun_1 and bun_2. Each leaf's path gives a zain, e.g. root
        /// bun_3 "1", child "2", leaf "3" gives "1230"; the fourth level is taken without checking
        /// search_1.
        /// </summary>
        static Zain()
        {
            ZAIN_TO_ITEM_TABLE = new Dictionary<string, ZainItem>();
            剤形_TO_ZAIMAS_TABLE = new Dictionary<Enums.剤形コード, ReceptDataSet.ZAIMASRow>();
            剤形用法_TO_ZAIN_TABLE = new Dictionary<Enums.剤形コード, Dictionary<I用法, string>>();
            Logger.Debug("Zain:static initialize");
            ReceptDataSet receptDataSet = new ReceptDataSet();
            // Constraints are off while filling and are applied again through
            // Util.EnforceConstraints once the table is loaded.
            receptDataSet.EnforceConstraints = false;
            using (ZAIMASTableAdapter adapter = new ZAIMASTableAdapter())
            {
                adapter.Fill(receptDataSet.ZAIMAS);
            }
            Util.EnforceConstraints(receptDataSet);
            foreach (ReceptDataSet.ZAIMASRow row in receptDataSet.ZAIMAS.Select("bun_1 = 1 and bun_2 >= 0"))
            {
                var code = Get剤形(row.zaikei);
                剤形_TO_ZAIMAS_TABLE[code] = row;
                // A later root classified as the same 剤形 replaces both this map and the top-level
                // row, while its zain entries are added alongside the earlier ones in
                // ZAIN_TO_ITEM_TABLE.
                剤形用法_TO_ZAIN_TABLE[code] = new Dictionary<I用法, string>();
                var 剤形用法_TO_ZAIN_TABLE_ITEM = 剤形用法_TO_ZAIN_TABLE[code];
                if (row.search_1 < 0)
                {
                    string zain = row.@bun_3 + "000";
                    var item = new ZaimasItem(row);
                    var 用法 = item.Get用法();
                    ZAIN_TO_ITEM_TABLE[zain] = item;
                    // When two paths decode to equal 用法 under one 剤形, the path visited last is the
                    // zain that Set用法 writes.
                    剤形用法_TO_ZAIN_TABLE_ITEM[用法] = zain;
                }
                else
                {
                    foreach (ReceptDataSet.ZAIMASRow row2 in receptDataSet.ZAIMAS.Select(string.Format("bun_1 = {0} and bun_2 = {1}", row.search_1, row.search_2)))
                    {
                        // Child rows with bun_3 "-1" or a blank zaikei are skipped and contribute
                        // no zain.
                        if(row2.@bun_3 == "-1" || row2.IszaikeiNull() || string.IsNullOrEmpty(row2.zaikei.Trim())) continue;
                        if (row2.search_1 < 0)
                        {
                            string zain = row.@bun_3 + row2.@bun_3 + "00";
                            var item = new ZaimasItem(row, row2);
                            var 用法 = item.Get用法();
                            ZAIN_TO_ITEM_TABLE[zain] = item;
                            剤形用法_TO_ZAIN_TABLE_ITEM[用法] = zain;
                        }
                        else
                        {
                            foreach (ReceptDataSet.ZAIMASRow row3 in receptDataSet.ZAIMAS.Select(string.Format("bun_1 = {0} and bun_2 = {1}", row2.search_1, row2.search_2)))
                            {
                                if (row3.@bun_3 == "-1" || row3.IszaikeiNull() || string.IsNullOrEmpty(row3.zaikei.Trim())) continue;
                                if (row3.search_1 < 0)
                                {
                                    string zain = row.@bun_3 + row2.@bun_3 + row3.@bun_3 + "0";
                                    var item = new ZaimasItem(row, row2, row3);
                                    var 用法 = item.Get用法();
                                    ZAIN_TO_ITEM_TABLE[zain] = item;
                                    剤形用法_TO_ZAIN_TABLE_ITEM[用法] = zain;
                                }
                                else
                                {
                                    foreach (ReceptDataSet.ZAIMASRow row4 in receptDataSet.ZAIMAS.Select(string.Format("bun_1 = {0} and bun_2 = {1}", row3.search_1, row3.search_2)))
                                    {
                                        if (row4.@bun_3 == "-1" || row4.IszaikeiNull() || string.IsNullOrEmpty(row4.zaikei.Trim())) continue;
                                        {
                                            string zain = row.@bun_3 + row2.@bun_3 + row3.@bun_3 + row4.@bun_3;
                                            var item = new ZaimasItem(row, row2, row3, row4);
                                            var 用法 = item.Get用法();
                                            ZAIN_TO_ITEM_TABLE[zain] = item;
                                            剤形用法_TO_ZAIN_TABLE_ITEM[用法] = zain;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Common decoding for a zain: 剤形 comes from the takemode text, guarded so an empty or null
        /// text gives 不明 instead of reaching the keyword check.
        /// </summary>
        private abstract class ZainItem
        {
            internal Enums.剤形コード Get剤形()
            {
                return string.IsNullOrEmpty(TakeMode) ? Enums.剤形コード.不明 : Models.Zain.Get剤形(TakeMode);
            }

            internal abstract C用法 Get用法();
            internal abstract string TakeMode { get; }
            internal abstract string TakeTimes { get; }
            internal abstract string TakeTime { get; }
        }

        /// <summary>
        /// Holds the ZAIMAS rows along one tree path, from 剤形 down to at most 使用方法; deeper levels
        /// that the path does not reach are null.
        /// </summary>
        private class ZaimasItem : ZainItem
        {
            private readonly ReceptDataSet.ZAIMASRow m_剤形Row;
            private readonly ReceptDataSet.ZAIMASRow m_服用回数Row;
            private readonly ReceptDataSet.ZAIMASRow m_使用時期Row;
            private readonly ReceptDataSet.ZAIMASRow m_使用方法Row;

            internal ZaimasItem(ReceptDataSet.ZAIMASRow 剤形Row) : this(剤形Row, null)
            {
            }

            internal ZaimasItem(ReceptDataSet.ZAIMASRow 剤形Row, ReceptDataSet.ZAIMASRow 服用回数Row) : this(剤形Row, 服用回数Row, null)
            {
            }

            internal ZaimasItem(ReceptDataSet.ZAIMASRow 剤形Row, ReceptDataSet.ZAIMASRow 服用回数Row, ReceptDataSet.ZAIMASRow 使用時期Row) : this(剤形Row, 服用回数Row, 使用時期Row, null)
            {
            }

            internal ZaimasItem(ReceptDataSet.ZAIMASRow 剤形Row, ReceptDataSet.ZAIMASRow 服用回数Row, ReceptDataSet.ZAIMASRow 使用時期Row, ReceptDataSet.ZAIMASRow 使用方法Row)
            {
                m_剤形Row = 剤形Row;
                m_服用回数Row = 服用回数Row;
                m_使用時期Row = 使用時期Row;
                m_使用方法Row = 使用方法Row;
            }

            /// <summary>
            /// With a 使用方法 row present, its name replaces the 使用時期 name as the second argument,
            /// matching TakeTime, so a four-level path never passes the 使用時期 row's text.
            /// </summary>
            internal override C用法 Get用法()
            {
                if (m_服用回数Row == null)
                {
                    return C用法.From服用回数と使用時期(Get剤形(), "", "");
                }
                else if (m_使用時期Row == null)
                {
                    return C用法.From服用回数と使用時期(Get剤形(), m_服用回数Row.zaikei, "");
                }
                else if (m_使用方法Row == null)
                {
                    return C用法.From服用回数と使用時期(Get剤形(), m_服用回数Row.zaikei, m_使用時期Row.zaikei);
                }
                return C用法.From服用回数と使用時期(Get剤形(), m_服用回数Row.zaikei, m_使用方法Row.zaikei);
            }

            internal override string TakeMode
            {
                get { return m_剤形Row.zaikei; }
            }

            internal override string TakeTimes
            {
                get {
                    if (m_服用回数Row != null)
                    {
                        return m_服用回数Row.zaikei;
                    }
                    return "";
                }
            }

            internal override string TakeTime
            {
                get {
                    if (m_使用方法Row != null)
                    {
                        return m_使用方法Row.zaikei;
                    }
                    else if (m_使用時期Row != null)
                    {
                        return m_使用時期Row.zaikei;
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Used when zain is not in the table; it only echoes the row's own text fields.
        /// </summary>
        private class NonZaimasItem : ZainItem
        {
            private readonly string m_takemode;
            private readonly string m_taketimes;
            private readonly string m_taketime;

            internal NonZaimasItem(string takemode, string taketimes, string taketime)
            {
                m_takemode = takemode;
                m_taketimes = taketimes;
                m_taketime = taketime;
            }

            internal override C用法 Get用法()
            {
                return C用法.From服用回数と使用時期(Get剤形(), m_taketimes, m_taketime);
            }

            internal override string TakeMode
            {
                get { return m_takemode; }
            }

            internal override string TakeTimes
            {
                get { return m_taketimes; }
            }

            internal override string TakeTime
            {
                get { return m_taketime; }
            }
        }
    }
}
