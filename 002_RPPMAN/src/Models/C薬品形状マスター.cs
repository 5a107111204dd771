/*
 * Serves appearance data per drug code (the 色, 剤形, 識別 and 包装 values), merged from three sources:
 * the editable PILSUB table, the Shift_JIS file yak_code.csv, and a YAKPIL table read through the
 * master connection. A background load reads all three and builds one code map; FromCode waits for
 * the load and then looks codes up. Each getter prefers the PILSUB row, then the file value, then
 * the master row. SetValues edits PILSUB in memory, and Save writes it back after syncing the map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using RPPMAN.ModelInterfaces;
using RPPMAN.Properties;
using RPPMAN.ReceptDataSetTableAdapters;

namespace RPPMAN.Models
{
    public class C薬品形状マスター
    {
        /// <summary>
        /// Fields start empty, so a code with no file line falls through to the master row.
        /// </summary>
        public C薬品形状マスター(string code)
        {
            this._code = code;
            this._色 = "";
            this._剤形 = "";
            this._識別 = "";
            this._包装 = "";
        }

        private readonly string _code;
        private string _色;
        private string _剤形;
        private string _識別;
        private string _包装;

        public string Code
        {
            get
            {
                return this._code;
            }
        }

        public string 色
        {
            get
            {
                return GetValue(row => row.pilcol, () => _色);
            }
        }

        public string 剤形
        {
            get
            {
                return GetValue(row => row.piltyp, () => _剤形);
            }
        }

        public string 識別
        {
            get
            {
                return GetValue(row => row.pilcod, () => _識別);
            }
        }

        public string 包装
        {
            get
            {
                return GetValue(row => row.pilpak, () => _包装);
            }
        }

        /// <summary>
        /// Always writes all four values to the PILSUB row for this code, adding the row if needed;
        /// the change reaches the database on Save.
        /// </summary>
        public void SetValues(string 色, string 剤形, string 識別, string 包装)
        {
            var row = GetRow();
            if (row == null)
            {
                row = CreateRow();
            }
            row.pilcol = 色;
            row.piltyp = 剤形;
            row.pilcod = 識別;
            row.pilpak = 包装;
        }

        /// <summary>
        /// Once a PILSUB row exists, it decides the value even when blank: a row whose pilcol is
        /// only spaces gives an empty string without consulting the file or the master. 包装 has no
        /// file column, so it comes only from a row.
        /// </summary>
        private string GetValue(Func<ReceptDataSet.PILSUBRow, string> func, Func<string> defaultValue)
        {
            var row = GetRow();
            if (row != null)
            {
                return func(row).Trim();
            }

            // 手持登録された値があれば、そちらを優先する。なければマスターDB
            var value = defaultValue();
            if (!string.IsNullOrWhiteSpace(value))
            {
                return value.Trim();
            }

            var masterRow = GetMasterRow();
            if (masterRow != null)
            {
                var valueM = func(masterRow);
                if (valueM != null)
                {
                    return valueM.Trim();
                }
            }

            return "";
        }

        private ReceptDataSet.PILSUBRow GetRow()
        {
            // Only the first match is used; the code is placed in the filter as a quoted string.
            var rows = _table.Select(string.Format("knpplus = '{0}'", _code));
            if (rows != null && rows.Length > 0)
            {
                return rows[0] as ReceptDataSet.PILSUBRow;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same lookup against the master table, which only Load fills.
        /// </summary>
        private ReceptDataSet.PILSUBRow GetMasterRow()
        {
            var rows = _masterTable.Select(string.Format("knpplus = '{0}'", _code));
            if (rows != null && rows.Length > 0)
            {
                return rows[0] as ReceptDataSet.PILSUBRow;
            }
            else
            {
                return null;
            }
        }

        private ReceptDataSet.PILSUBRow CreateRow()
        {
            // Adds a PILSUB row with empty texts for this code; as a new row, it is inserted by
            // the next Save.
            return _table.AddPILSUBRow(_code, "", "", "", "", "");
        }

        private void DeleteRow()
        {
            var row = GetRow();
            if (row != null)
            {
                row.Delete();
            }
        }

        /// <summary>
        /// _codemap holds one entry per code from any source. _table is the editable PILSUB data
        /// and _masterTable the YAKPIL data; Load fills both.
        /// </summary>
        private static List<C薬品形状マスター> _list;
        private static Dictionary<string, C薬品形状マスター> _codemap;
        private static ReceptDataSet.PILSUBDataTable _table;
        private static ReceptDataSet.PILSUBDataTable _masterTable;

        private static EventWaitHandle _wait = null;
        private static readonly object _loadLock = new object();

        internal static void StartLoading()
        {
            // Opening the file here makes a missing or unreadable yak_code.csv throw on the
            // caller's thread rather than in the worker.
            using (var reader = new StreamReader(Util.GetDataDirectory() + "yak_code.csv", Encoding.GetEncoding("Shift_JIS"))) { }

            // Set before the thread starts, so WaitLoading sees a load in progress while _list is
            // still null; manual reset releases every waiter.
            _wait = new EventWaitHandle(false, EventResetMode.ManualReset);
            var thr = new Thread(() =>
            {
                _list = new List<C薬品形状マスター>();
                _codemap = new Dictionary<string, C薬品形状マスター>();

                Load();

                _wait.Set();
                _wait = null;
            });
            thr.Start();
        }

        /// <summary>
        /// Starts a load under the lock when nothing is loaded or loading, then reads the handle; a
        /// null handle means loading is done.
        /// </summary>
        private static void WaitLoading()
        {
            lock (_loadLock)
            {
                if (_list == null && _wait == null)
                {
                    StartLoading();
                }
            }
            var wait = _wait;
            if (wait != null)
            {
                wait.WaitOne();
            }
        }

        private static void Load()
        {
            using (var reader = new StreamReader(Util.GetDataDirectory() + "yak_code.csv", Encoding.GetEncoding("Shift_JIS")))
            {
                string[] paramSeparator = new string[] { "," };

                while (!reader.EndOfStream)
                {
                    // Columns are code, 識別, 剤形, 色; missing trailing columns leave those fields
                    // empty. Example: X,刻印,錠,白 gives code X, 識別 刻印, 剤形 錠 and 色 白. A repeated code
                    // replaces the earlier map entry, but both stay in _list.
                    var cols = reader.ReadLine().Split(paramSeparator, StringSplitOptions.None);
                    var item = new C薬品形状マスター(cols[0]);
                    if (cols.Length > 1)
                    {
                        item._識別 = cols[1];
                    }
                    if (cols.Length > 2)
                    {
                        item._剤形 = cols[2];
                    }
                    if (cols.Length > 3)
                    {
                        item._色 = cols[3];
                    }

                    _list.Add(item);
                    _codemap[item.Code] = item;
                }
            }

            string selectCommand = null;
            using (var ta = new PILSUBTableAdapter())
            {
                _table = new ReceptDataSet.PILSUBDataTable();
                ta.Fill(_table);

                // The adapter's select text is kept, so the same query can run against the master
                // database.
                selectCommand = ta.Adapter.SelectCommand.CommandText;
            }

            // Every occurrence of PILSUB in the text becomes YAKPIL. The result fills a
            // PILSUB-shaped table, so YAKPIL must return columns that fit it.
            selectCommand = selectCommand.Replace("PILSUB", "YAKPIL");
            using (var con = new System.Data.OleDb.OleDbConnection(Settings.Default.ReceptMasterConnectionString))
            using (var da = new System.Data.OleDb.OleDbDataAdapter(selectCommand, con))
            {
                _masterTable = new ReceptDataSet.PILSUBDataTable();
                da.Fill(_masterTable);
            }

            // Codes found only in PILSUB or in the master table still get an entry; its fields are
            // empty, so its getters read the rows.
            foreach (var item in _table)
            {
                if (!_codemap.ContainsKey(item.knpplus))
                {
                    _codemap[item.knpplus] = new C薬品形状マスター(item.knpplus);
                }
            }

            foreach (var item in _masterTable)
            {
                if (!_codemap.ContainsKey(item.knpplus))
                {
                    _codemap[item.knpplus] = new C薬品形状マスター(item.knpplus);
                }
            }
        }

        /// <summary>
        /// Returns null for a null code without waiting for the load, and null for an unknown code.
        /// </summary>
        public static C薬品形状マスター FromCode(string code)
        {
            if (code == null)
            {
                return null;
            }
            WaitLoading();

            C薬品形状マスター result = null;
            _codemap.TryGetValue(code, out result);
            return result;
        }

        /// <summary>
        /// Looks the code up by its string form.
        /// </summary>
        public static C薬品形状マスター From薬価基準コード(I薬価基準コード code)
        {
            if (code == null)
            {
                return null;
            }
            return C薬品形状マスター.FromCode(code.ToString());
        }

        /// <summary>
        /// Change sets must be taken before Update, which accepts the changes and clears row
        /// states. Deleted codes come from the Original version and are removed from the map
        /// outright, even when the file or master also has them, until Reload.
        /// </summary>
        public static void Save()
        {
            var added = _table.GetChanges(System.Data.DataRowState.Added);
            if (added != null)
            {
                foreach (ReceptDataSet.PILSUBRow row in added.Rows)
                {
                    if (!_codemap.ContainsKey(row.knpplus))
                    {
                        _codemap[row.knpplus] = new C薬品形状マスター(row.knpplus);
                    }
                }
            }
            var deleted = _table.GetChanges(System.Data.DataRowState.Deleted);
            if (deleted != null)
            {
                foreach (ReceptDataSet.PILSUBRow row in deleted.Rows)
                {
                    var code = (string)row["knpplus", System.Data.DataRowVersion.Original];
                    _codemap.Remove(code);
                }
            }

            using (var ta = new PILSUBTableAdapter())
            {
                ta.Update(_table);
            }
        }

        /// <summary>
        /// Tries three keys in turn: the code that YJMap.ReceptCodeToYJCode gives for 医薬品.Code,
        /// then the drug row's knpplus, then the 薬価基準コード string. The first key with an entry wins.
        /// </summary>
        public static C薬品形状マスター From医薬品(I医薬品 医薬品)
        {
            if (医薬品 == null)
            {
                return null;
            }

            C薬品形状マスター result;

            var yjcode = YJMap.ReceptCodeToYJCode(医薬品.Code);
            if (!string.IsNullOrEmpty(yjcode))
            {
                result = C薬品形状マスター.FromCode(yjcode);
                if (result != null)
                {
                    return result;
                }
            }

            result = C薬品形状マスター.FromCode(医薬品.DataRow.knpplus);
            if (result != null)
            {
                return result;
            }

            return C薬品形状マスター.From薬価基準コード(医薬品.薬価基準コード);
        }

        /// <summary>
        /// C#のデバッグ時にデータベースに手動でINSERTを行いたいケースを想定、その場合意図どおりDB通りに反映されない問題の回避
        /// </summary>
        public static void Reload()
        {
            // The next FromCode reloads the file and both tables.
            _list = null;
            _codemap = null;
        }
    }
}
