/*
 * Fills the static data lookup with the YJ codes of YAKMAS items, keyed by the number in the first
 * nine characters of knpplus. Rows are gathered into lists first so that repeats can be dropped.
 * The lists are copied into data as arrays only after the reader and the connection are closed.
 */
using System.Collections.Generic;
using System.Data.OleDb;
using RPPMAN.Properties;

namespace RPPMAN.Models
{
    public partial class YJMap
    {
        /// <summary>
        ///   recept_master.mdb の YAKMAS から、レセプト電算コード（knpplus の先頭９桁）ごとに
        ///   薬価基準コード（manyvol, YJコード）を集める。knpplus の末尾の枝番違いで同じ電算コードに
        ///   複数の YJコードがある品目（統一名収載品の銘柄など）は、その全部を持つ。
        /// </summary>
        private static void Load()
        {
            var map = new Dictionary<int, List<string>>();
            using (var con = new OleDbConnection(Settings.Default.ReceptMasterConnectionString))
            using (var cmd = new OleDbCommand("select knpplus, manyvol from YAKMAS order by knpplus", con))
            {
                con.Open();
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A row with either column null adds nothing.
                        if (reader.IsDBNull(0) || reader.IsDBNull(1))
                            continue;
                        var knpplus = reader.GetString(0);
                        var yjcode = reader.GetString(1).Trim();
                        int code;
                        // A knpplus shorter than nine characters, or one whose first nine
                        // characters are not a number, is skipped; "123456789" followed by a
                        // branch suffix gives the key 123456789.
                        if (knpplus.Length < 9 || !int.TryParse(knpplus.Substring(0, 9), out code))
                            continue;
                        if (yjcode.Length == 0)
                            continue;
                        List<string> list;
                        if (!map.TryGetValue(code, out list))
                        {
                            list = new List<string>();
                            map[code] = list;
                        }
                        // A YJ code met again under the same key is kept once; the list order
                        // follows the knpplus order of the query.
                        if (!list.Contains(yjcode))
                            list.Add(yjcode);
                    }
                }
            }
            foreach (var pair in map)
            {
                data[pair.Key] = pair.Value.ToArray();
            }
        }
    }
}
