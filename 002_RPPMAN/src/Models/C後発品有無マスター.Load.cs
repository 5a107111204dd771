/*
 * Reads every row of the KOUHATU table through OleDb and files three of its columns into the
 * class's static tables data, excludeData and cutoffIncludeData, each keyed by the manyvol code
 * and then by start date. Load drives the read and Add does the filing, so one source row can add
 * an entry to one, two, all three or none of the tables.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using RPPMAN.Properties;

namespace RPPMAN.Models
{
    public partial class C後発品有無マスター
    {
        /// <summary>
        /// recept_master.mdb の KOUHATU（厚生労働省「各先発医薬品の後発医薬品の有無に関する情報」）を読む。
        /// 1行が薬価基準コード（manyvol）と適用開始日ごとの値で、kubun が後発品有無（1:後発品のない先発品、
        /// 2:後発品のある先発品、3:後発品、★:先発品と同額以上の後発品、☆:後発品と同額以下の先発品）、
        /// rinjijogai が臨時的な取扱いの除外品目（1）、rinjicutoff がカットオフ値の算出に含める品目（1）。
        /// 空の列はその表に載らない。
        /// </summary>
        private static void Load()
        {
            using (var con = new OleDbConnection(Settings.Default.ReceptMasterConnectionString))
            using (var cmd = new OleDbCommand("select manyvol, tekiyoubi, kubun, rinjijogai, rinjicutoff from KOUHATU", con))
            {
                con.Open();
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A row without a code or a start date has no key to be filed under, so it
                        // is skipped.
                        if (reader.IsDBNull(0) || reader.IsDBNull(1))
                            continue;
                        var manyvol = reader.GetString(0);
                        var 開始日 = reader.GetDateTime(1);
                        // Each column goes to its own table. A null column is passed as null, and
                        // Add then skips only that table.
                        Add(data, manyvol, 開始日, reader.IsDBNull(2) ? null : reader.GetString(2));
                        Add(excludeData, manyvol, 開始日, reader.IsDBNull(3) ? null : reader.GetString(3));
                        Add(cutoffIncludeData, manyvol, 開始日, reader.IsDBNull(4) ? null : reader.GetString(4));
                    }
                }
            }
        }

        private static void Add(Dictionary<string, Dictionary<DateTime, string>> table, string manyvol, DateTime 開始日, string value)
        {
            // A null value means the row has no entry in this table.
            if (value == null)
                return;
            Dictionary<DateTime, string> dates;
            if (!table.TryGetValue(manyvol, out dates))
            {
                dates = new Dictionary<DateTime, string>();
                table[manyvol] = dates;
            }
            // The value is stored trimmed. A second row with the same code and start date
            // overwrites the first.
            dates[開始日] = value.Trim();
        }
    }
}
