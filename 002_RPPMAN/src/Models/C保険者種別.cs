/*
 * Classifies an insurer number into a category: a group code, insured and dependent payment rates,
 * and a display name. On first use of the type, a static constructor loads every row of table KIND
 * plus the configured KENcode from the master database into one shared list. If that query fails,
 * it loads the "23" table instead. Get種別 normalizes the number and looks for a row matching its
 * length and a per-row substring window. When no row matches, it makes up defaults by length. A
 * public expense number starting with "12" finally overrides the name.
 */
using RPPMAN.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RPPMAN.Models
{
    class C保険者種別
    {
        /// <summary>
        /// Shared cache, filled only by the static constructor and read only by FindBy保険者番号部分一致.
        /// </summary>
        static readonly List<C保険者種別> m_list;

        internal int ID { get; set; }
        internal string 保険者番号 { get; set; }
        /// <summary>
        /// Length is the insurer-number length a row applies to; the next two fields give the
        /// window of characters compared.
        /// </summary>
        internal int Length { get; set; }
        internal int 比較開始位置 { get; set; }
        internal int 比較文字数 { get; set; }

        internal int GrpCog { get; set; }
        internal int 被保険者負担率 { get; set; }
        internal int 被扶養者負担率 { get; set; }
        internal string Name { get; set; }

        private C保険者種別()
        {

        }

        /// <summary>
        /// Columns are read by ordinal, so their order must match the select list in Load. A NULL
        /// column becomes 0 or "".
        /// </summary>
        private C保険者種別(System.Data.OleDb.OleDbDataReader reader)
        {
            if (reader.IsDBNull(0)) ID = 0; else ID = reader.GetInt32(0);
            if (reader.IsDBNull(1)) 保険者番号 = ""; else 保険者番号 = reader.GetString(1);
            if (reader.IsDBNull(2)) Length = 0; else Length = reader.GetInt32(2);
            if (reader.IsDBNull(3)) 比較開始位置 = 0; else 比較開始位置 = reader.GetInt32(3);
            if (reader.IsDBNull(4)) 比較文字数 = 0; else 比較文字数 = reader.GetInt32(4);
            if (reader.IsDBNull(5)) GrpCog = 0; else GrpCog = reader.GetInt32(5);
            if (reader.IsDBNull(6)) 被保険者負担率 = 0; else 被保険者負担率 = reader.GetInt32(6);
            if (reader.IsDBNull(7)) 被扶養者負担率 = 0; else 被扶養者負担率 = reader.GetInt32(7);
            if (reader.IsDBNull(8)) Name = ""; else Name = reader.GetString(8);
        }

        /// <summary>
        /// Runs once per process. An exception escaping here makes every later use of the type
        /// throw TypeInitializationException.
        /// </summary>
        static C保険者種別()
        {
            m_list = new List<C保険者種別>();
            using (var conn = new System.Data.OleDb.OleDbConnection(Settings.Default.ReceptMasterConnectionString))
            {
                conn.Open();
                try
                {
                    Load(conn, RPPCFG.Instance.KENcode);
                }
                catch (System.Data.OleDb.OleDbException)
                {
                    // A failing query for the configured code, such as a missing table, is retried
                    // against the "23" table on the same open connection.
                    Load(conn, "23");
                }
            }
        }

        static void Load(System.Data.OleDb.OleDbConnection conn, string kencode)
        {
            // kencode is spliced into the table name, so any code with a non-alphanumeric
            // character is replaced by "23". A null code formats as an empty string, giving table
            // "KIND".
            if ((kencode != null) && !kencode.All(char.IsLetterOrDigit))
            {
                kencode = "23";
            }
            using (var comm = new System.Data.OleDb.OleDbCommand(string.Format("select ID, kennum, length, substart, subcnt, grpcog, payrte1, payrte2, knpnam from KIND{0}", kencode), conn))
            {
                using (var reader = comm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        m_list.Add(new C保険者種別(reader));
                    }
                }
            }
        }


        /// <summary>
        /// Always returns a new instance, so callers never modify the cached rows.
        /// </summary>
        internal static C保険者種別 Get種別(string 保険者番号, string 公費負担者番号)
        {
            var result = new C保険者種別();
            // Without an insurer number, the rates are 0 and the name is empty, or "生活  保護" when
            // the public expense number starts with "12".
            if (string.IsNullOrWhiteSpace(保険者番号))
            {
                var type = "";
                if ((公費負担者番号 != null) && 公費負担者番号.StartsWith("12"))
                {
                    type = "生活  保護";
                }
                result.Name = type;
                result.被保険者負担率 = 0;
                result.被扶養者負担率 = 0;
                return result;
            }

            // An 8-digit number with a "00" prefix is treated as 6 digits. For example, "00123456"
            // becomes "123456" and is matched as 国保.
            保険者番号 = 保険者番号.Trim();
            if ((保険者番号.Length == 8) && (保険者番号.StartsWith("00")))
            {
                保険者番号 = 保険者番号.Substring(2);
            }

            // These defaults survive only for lengths other than 4, 6 and 8: group 0, 100 percent
            // rates and the 自費 name.
            result.GrpCog = 0;
            result.被保険者負担率 = 100;
            result.被扶養者負担率 = 100;
            result.Name = "自      費";
            C保険者種別 record = null;
            switch (保険者番号.Length)
            {
                case 4: // ４桁の社会保険（８桁）
                    // A 4-digit number is padded with four spaces to 8 characters, so it is
                    // compared against 8-length rows ("1234" becomes "    1234").
                    record = FindBy保険者番号部分一致("    " + 保険者番号, 8);
                    break;
                case 6: // 国保
                    record = FindBy保険者番号部分一致(保険者番号, 6);
                    break;
                case 8: // ８桁の社会保険，限度額
                    record = FindBy保険者番号部分一致(保険者番号, 8);
                    break;
            }

            if (record != null)
            {
                result.GrpCog = record.GrpCog;
                result.被保険者負担率 = record.被保険者負担率;
                result.被扶養者負担率 = record.被扶養者負担率;
                result.Name = record.Name;
            }
            else // undeteced, make up the value
            {
                // No row matched, so values are synthesized by length; all three cases use 30
                // percent rates.
                switch (保険者番号.Length)
                {
                    case 4:
                        result.GrpCog = 1;
                        result.被保険者負担率 = 30;
                        result.被扶養者負担率 = 30;
                        result.Name = "政      府";
                        break;
                    case 6:
                        result.GrpCog = 2;
                        result.被保険者負担率 = 30;
                        result.被扶養者負担率 = 30;
                        result.Name = "国      保";
                        break;
                    case 8:
                        result.GrpCog = 1;
                        result.被保険者負担率 = 30;
                        result.被扶養者負担率 = 30;
                        result.Name = "社      保";
                        if (保険者番号.StartsWith("99"))
                        {
                            result.Name = "不      明";  // 02442039
                        }
                        break;
                }
            }

            // Applied last, so it replaces both a looked-up name and a synthesized name but leaves
            // the rates unchanged.
            if ((公費負担者番号 != null) && 公費負担者番号.StartsWith("12"))
            {
                result.Name = "生活  保護";             // 1205401  1229801 協会けんぽ
            }
            return result;
        }

        /// <summary>
        /// Returns the first row in load order whose length equals size and whose window matches.
        /// For a row with start 2 and count 2, "06123456" compares "12" against the row's own
        /// characters 2–3. A row with count 0 matches every number of that length.
        /// </summary>
        private static C保険者種別 FindBy保険者番号部分一致(string 保険者番号, int size)
        {
            return m_list.Find(item =>
            {
                if (item.Length != size)
                {
                    return false;
                }
                if (保険者番号.Length < item.比較開始位置 + item.比較文字数)
                {
                    return false;
                }
                if (item.保険者番号.Length < item.比較開始位置 + item.比較文字数)
                {
                    return false;
                }
                if (保険者番号.Substring(item.比較開始位置, item.比較文字数) != item.保険者番号.Substring(item.比較開始位置, item.比較文字数))
                {
                    return false;
                }
                return true;
            });
        }
    }
}
