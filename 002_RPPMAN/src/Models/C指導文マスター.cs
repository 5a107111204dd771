/*
 * Serves drug guidance texts (成分名, お薬手帳, 効きめ, ＳＳＥ, 副作用, 相互作用, 注意), looked up by patcod and by the
 * 薬効成分 of a 薬価基準コード. A background load fills the V3SIDSUB table and parses the Shift_JIS file
 * V3_SIDOU.DAT into shared entries stored under patcod -1. It then adds an entry for each table
 * row under that row's patcod. Every static lookup first calls WaitLoading, which starts the load
 * if nothing is loaded or loading and blocks until the load ends. Property getters prefer the
 * V3SIDSUB row for the entry's code and patcod and fall back to the file text. SetValues edits
 * that table in memory, and Save writes it to the database after syncing the lookup map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using RPPMAN.ModelInterfaces;
using RPPMAN.Properties;
using RPPMAN.ReceptDataSetTableAdapters;

namespace RPPMAN.Models
{
    public class C指導文マスター
    {
        /// <summary>
        /// Text fields start empty, so getters return an empty string rather than null when there
        /// is neither a table row nor file text.
        /// </summary>
        public C指導文マスター(int patcod, string code)
        {
            this._code = code;
            this._patcod = patcod;
            this._成分名 = "";
            this._お薬手帳 = "";
            this._効きめ = "";
            this._ＳＳＥ = "";
            this._副作用 = "";
            this._相互作用 = "";
            this._注意 = "";
        }

        private readonly string _code;
        private readonly int _patcod;
        private string _成分名;
        private string _お薬手帳;
        private string _効きめ;
        private string _ＳＳＥ;
        private string _副作用;
        private string _相互作用;
        private string _注意;

        public string Code
        {
            get
            {
                return this._code;
            }
        }

        public int Patcod
        {
            get
            {
                // GetRow matches on _patcod, so a found row yields the same number as the
                // fallback.
                return GetValue(row => row.patcod, () => _patcod);
            }
        }

        public string 成分名
        {
            get
            {
                return GetValue(row => row.ingredient, () => _成分名);
            }
        }

        public string お薬手帳
        {
            get
            {
                return GetValue(row => row.handbook, () => _お薬手帳);
            }
        }

        public string 効きめ
        {
            get
            {
                return GetValue(row => row.effect, () => _効きめ);
            }
        }

        public string ＳＳＥ
        {
            get
            {
                return GetValue(row => row.sse, () => _ＳＳＥ);
            }
        }

        public string 副作用
        {
            get
            {
                return GetValue(row => row.sideeffect, () => _副作用);
            }
        }

        public string 相互作用
        {
            get
            {
                return GetValue(row => row.interaction, () => _相互作用);
            }
        }

        public string 注意
        {
            get
            {
                return GetValue(row => row.instruction, () => _注意);
            }
        }

        /// <summary>
        /// Writes the texts into the V3SIDSUB row for this code and the given patcod. When patcod
        /// differs from this entry's, a new entry for (code, patcod) is built and recursed into; it
        /// creates or updates that row. This entry's own row is then deleted unless its patcod is
        /// negative. Example: a file entry (patcod -1) called with 12 gains a row (code, 12) and
        /// keeps its file text; an entry for 12 called with 15 adds a row for 15 and deletes the
        /// row for 12. The new entry is not returned and reaches the lookup map only through Save.
        /// </summary>
        public void SetValues(int patcod, string 成分名, string お薬手帳, string 効き目, string ＳＳＥ, string 副作用, string 相互作用, string 注意)
        {
            if (this._patcod != patcod)
            {
                var item = new C指導文マスター(patcod, this._code);
                item.SetValues(patcod, 成分名, お薬手帳, 効き目, ＳＳＥ, 副作用, 相互作用, 注意);
                if (this._patcod >= 0)
                {
                    this.DeleteRow();
                }
                return;
            }

            // Same patcod: update the existing row, or add an empty one first; nothing reaches the
            // database until Save.
            var row = GetRow();
            if (row == null)
            {
                row = CreateRow();
            }
            row.ingredient = 成分名;
            row.handbook = お薬手帳;
            row.effect = 効き目;
            row.sse = ＳＳＥ;
            row.sideeffect = 副作用;
            row.interaction = 相互作用;
            row.instruction = 注意;
        }

        /// <summary>
        /// Returns 注意, and when 受付.Is男 is true, strips every brace-enclosed segment (full-width or
        /// ASCII braces, in any mix), then trims. Example: 食後{妊娠中は医師に相談}に服用 becomes 食後に服用. Empty
        /// braces are left in place, because the pattern needs at least one character between them.
        /// </summary>
        public string Get注意(I受付 受付)
        {
            var result = 注意;
            if (受付.Is男)
            {
                result = System.Text.RegularExpressions.Regex.Replace(result, @"[｛{][^｝}]+[｝}]", "").Trim();
            }
            return result;
        }

        /// <summary>
        /// Each call runs a fresh Select on _table, so rows added or deleted by SetValues count at
        /// once; a table row wins over the file-loaded field.
        /// </summary>
        private T GetValue<T>(Func<ReceptDataSet.V3SIDSUBRow, T> func, Func<T> defaultValue)
        {
            var row = GetRow();
            if (row != null)
            {
                return func(row);
            }
            else
            {
                return defaultValue();
            }
        }

        private ReceptDataSet.V3SIDSUBRow GetRow()
        {
            // Only the first match is used; the filter holds code as a quoted string and patcod as
            // a number.
            var rows = _table.Select(string.Format("code = '{0}' and patcod = {1}", _code, _patcod));
            if (rows != null && rows.Length > 0)
            {
                return rows[0] as ReceptDataSet.V3SIDSUBRow;
            }
            else
            {
                return null;
            }
        }

        private ReceptDataSet.V3SIDSUBRow CreateRow()
        {
            // Adds a row with empty texts for this code and patcod to _table; as a new row, it is
            // inserted by the next Save.
            return _table.AddV3SIDSUBRow(_code, "", "", "", "", "", "", "", _patcod);
        }

        /// <summary>
        /// Delete marks a loaded row for deletion at the next Save; a row added since the last Save
        /// is dropped from the table at once.
        /// </summary>
        private void DeleteRow()
        {
            var row = GetRow();
            if (row != null)
            {
                row.Delete();
            }
        }

        /// <summary>
        /// _codemap uses patcod as its outer key (-1 for file-loaded entries) and the code as its
        /// inner key. _table holds the V3SIDSUB rows that getters read and SetValues edits. The
        /// load thread fills all three.
        /// </summary>
        private static List<C指導文マスター> _list = null;
        private static Dictionary<int, Dictionary<string, C指導文マスター>> _codemap = null;
        private static ReceptDataSet.V3SIDSUBDataTable _table = null;

        /// <summary>
        /// _wait is non-null while a load is running; _loadLock guards starting a load and clearing
        /// _wait.
        /// </summary>
        private static EventWaitHandle _wait = null;
        private static readonly object _loadLock = new object();

        internal static void StartLoading()
        {
            // Opening and closing the file here makes a missing or unreadable V3_SIDOU.DAT throw
            // on the caller's thread instead of inside the worker.
            using (var reader = new StreamReader(Util.GetDataDirectory() + "V3_SIDOU.DAT", System.Text.Encoding.GetEncoding("Shift_JIS"))) { }

            // A manual-reset handle, once set, releases every current waiter and lets later waits
            // return at once. It is stored in _wait before the thread starts, so WaitLoading sees
            // a load in progress even while _list is still null.
            var wait = new EventWaitHandle(false, EventResetMode.ManualReset);
            _wait = wait;
            var thr = new Thread(() =>
            {
                // Fresh collections on each load keep a load after Reload from mixing with old
                // entries.
                _list = new List<C指導文マスター>();
                _codemap = new Dictionary<int, Dictionary<string, C指導文マスター>>();


                LoadSidou();

                wait.Set();
                // Clear _wait only if it is still this load's handle, so the handle of a later
                // StartLoading is not lost.
                lock (_loadLock)
                {
                    if (_wait == wait)
                    {
                        _wait = null;
                    }
                }
            });
            thr.Start();
        }

        /// <summary>
        /// Starts a load when nothing is loaded and none is running (first use, or after Reload),
        /// and copies the handle under the lock. It then blocks outside the lock, so the lock is
        /// held only briefly. A null handle means loading is done.
        /// </summary>
        private static void WaitLoading()
        {
            EventWaitHandle wait;
            lock (_loadLock)
            {
                if (_list == null && _wait == null)
                {
                    StartLoading();
                }
                wait = _wait;
            }
            if (wait != null)
            {
                wait.WaitOne();
            }
        }


        public static C指導文マスター From医薬品(I医薬品 医薬品)
        {
            WaitLoading();
            return From薬価基準コード(GetPatcod(医薬品), 医薬品.薬価基準コード);
        }

        /// <summary>
        /// Follows 処方, its first 調剤 and that 調剤's 受付 to the reception row's patcod. Any missing
        /// link yields -1, the key of the file-loaded entries, so the lookup then uses shared texts
        /// only.
        /// </summary>
        public static int GetPatcod(I医薬品 医薬品)
        {
            var 処方 = 医薬品.処方;
            if (処方 == null)
            {
                return -1;
            }

            if (処方.調剤List.Count == 0)
            {
                return -1;
            }

            var 調剤 = 処方.調剤List[0];
            if (調剤 == null)
            {
                return -1;
            }

            var 受付 = 調剤.Get受付();
            if (受付 == null)
            {
                return -1;
            }

            return 受付.DataRow.patcod;
        }

        /// <summary>
        /// Member names match the bracketed labels in V3_SIDOU.DAT. None is the state before any
        /// labeled line, and 継続行 marks a line without a label.
        /// </summary>
        private enum SidouLineTypes
        {
            None,
            成分名,
            お薬手帳,
            効きめ,
            ＳＳＥ,
            副作用,
            相互作用,
            注意,
            継続行,
        }

        public static C指導文マスター From薬価基準コード(int patcod, string 薬価基準コード)
        {
            return From薬価基準コード(patcod, new C薬価基準コード(薬価基準コード));
        }

        /// <summary>
        /// Keyed by the 薬効成分 of the code; a patcod-specific entry wins, otherwise the shared -1
        /// entry is used. Example: with a row for (X, 12) only, patcod 12 gets that entry and
        /// patcod 7 gets the file entry for X. Returns null for a null code, a null 薬効成分, or no
        /// match.
        /// </summary>
        public static C指導文マスター From薬価基準コード(int patcod, I薬価基準コード 薬価基準コード)
        {
            WaitLoading();
            if (薬価基準コード == null)
            {
                return null;
            }
            if (薬価基準コード.薬効成分 == null)
            {
                return null;
            }

            C指導文マスター result = null;
            Dictionary<string, C指導文マスター> codemap2 = null;
            if (_codemap.TryGetValue(patcod, out codemap2) && codemap2.TryGetValue(薬価基準コード.薬効成分, out result))
            {
                return result;
            }
            if (_codemap.TryGetValue(-1, out codemap2) && codemap2.TryGetValue(薬価基準コード.薬効成分, out result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Fills _table first, then parses the file line by line. It tracks the current entry and
        /// its last label, so continuation lines know which field to extend.
        /// </summary>
        private static void LoadSidou()
        {
            using (var ta = new V3SIDSUBTableAdapter())
            {
                _table = new ReceptDataSet.V3SIDSUBDataTable();
                ta.Fill(_table);
            }

            var lastType = SidouLineTypes.None;
            C指導文マスター item = null;
            Dictionary<string, C指導文マスター> codemap = new Dictionary<string, C指導文マスター>();

            using (var reader = new StreamReader(Util.GetDataDirectory() + "V3_SIDOU.DAT", System.Text.Encoding.GetEncoding("Shift_JIS")))
            {
                while (!reader.EndOfStream)
                {
                    var line = reader.ReadLine();
                    // Blank or whitespace-only lines are skipped and do not end the current field.
                    if (string.IsNullOrEmpty(line.Trim()))
                    {
                        continue;
                    }

                    SidouLineTypes type;
                    string text1;
                    string code1;
                    ParseLine(line, out type, out text1, out code1);

                    // A continuation line is appended, after a newline, to the field named by the
                    // last label. The file must start with a 成分名 line, because item is null until
                    // one is read.
                    if (type == SidouLineTypes.継続行)
                    {
                        item.AddValue(lastType, "\n" + text1);
                        continue;
                    }

                    // A 成分名 line starts a new entry under its code. A repeated code replaces the
                    // earlier entry in the map, though both stay in _list.
                    if (type == SidouLineTypes.成分名)
                    {
                        item = new C指導文マスター(-1, code1);
                        _list.Add(item);
                        codemap[code1] = item;
                        item.SetValue(type, text1.TrimEnd());
                        lastType = type;
                    }
                    else
                    {
                        // Any other label sets that field on the current entry; a repeated label
                        // overwrites the earlier text.
                        item.SetValue(type, text1.TrimEnd());
                        lastType = type;
                    }
                }
            }
            // File entries live under patcod -1, the fallback key used by From薬価基準コード.
            _codemap[-1] = codemap;

            // Each table row gets an entry under its patcod and code, with empty fields, so that
            // entry's getters read the row. A row with patcod -1 whose code is already in the file
            // keeps the file entry, and that entry's getters then also prefer the row.
            foreach (ReceptDataSet.V3SIDSUBRow row in _table)
            {
                if (!_codemap.ContainsKey(row.patcod))
                {
                    _codemap[row.patcod] = new Dictionary<string, C指導文マスター>();
                }
                codemap = _codemap[row.patcod];

                if (!codemap.ContainsKey(row.code))
                {
                    codemap[row.code] = new C指導文マスター(row.patcod, row.code);
                }
            }
        }

        private static void ParseLine(string line, out SidouLineTypes lineType, out string text, out string code)
        {
            // The pattern is an optional code without spaces, optional whitespace, a bracketed
            // label, then at least one character of text. Example: ABC [効き目]痛みを和らげる gives code
            // ABC, label 効き目 and text 痛みを和らげる; a line starting with [注意] gives an empty code. A
            // line with no label, or with nothing after the label, becomes a continuation line
            // carrying its whole text.
            var m = System.Text.RegularExpressions.Regex.Match(line, @"^(\S*)\s*\[([^\]]+)\](.+)$");

            if (!m.Success)
            {
                lineType = SidouLineTypes.継続行;
                text = line;
                code = "";
                return;
            }

            code = m.Groups[1].Value;
            lineType = ParseType(m.Groups[2].Value);
            text = m.Groups[3].Value;
        }

        private static SidouLineTypes ParseType(string str)
        {
            // Half-width and full-width spaces are removed first, so a label written as 効 き め
            // still matches 効きめ.
            str = str.Replace(" ", "");
            str = str.Replace("　", "");

            // Enum.Parse accepts member names and also numeric strings such as 3; a failed parse
            // falls through to the aliases below.
            try
            {
                return (SidouLineTypes)Enum.Parse(typeof(SidouLineTypes), str);
            }
            catch (ArgumentException)
            {
            }

            // The aliases 効き目 and 成分 map to their members; any other label throws
            // ArgumentException, which ends the load.
            switch (str)
            {
                case "効き目":
                    return SidouLineTypes.効きめ;

                case "成分":
                    return SidouLineTypes.成分名;

                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Appends to the field's current text; SetValue may still drop the result.
        /// </summary>
        private void AddValue(SidouLineTypes type, string v)
        {
            SetValue(type, GetValue(type) + v);
        }

        private void SetValue(SidouLineTypes type, string v)
        {
            // Unless RPPCFG.Instance.FullSidou is on, only 成分名 is kept, and the other fields stay
            // empty, continuation lines included.
            if (!RPPCFG.Instance.FullSidou && type != SidouLineTypes.成分名)
            {
                return;
            }

            switch (type)
            {
                case SidouLineTypes.成分名:
                    this._成分名 = v;
                    return;

                case SidouLineTypes.お薬手帳:
                    this._お薬手帳 = v;
                    return;

                case SidouLineTypes.効きめ:
                    this._効きめ = v;
                    return;

                case SidouLineTypes.ＳＳＥ:
                    this._ＳＳＥ = v;
                    return;

                case SidouLineTypes.副作用:
                    this._副作用 = v;
                    return;

                case SidouLineTypes.相互作用:
                    this._相互作用 = v;
                    return;

                case SidouLineTypes.注意:
                    this._注意 = v;
                    return;

                default:
                    return;
            }
        }

        /// <summary>
        /// Throws for None and 継続行, which name no field.
        /// </summary>
        private string GetValue(SidouLineTypes type)
        {
            switch (type)
            {
                case SidouLineTypes.成分名:
                    return this._成分名;

                case SidouLineTypes.お薬手帳:
                    return this._お薬手帳;

                case SidouLineTypes.効きめ:
                    return this._効きめ;

                case SidouLineTypes.ＳＳＥ:
                    return this._ＳＳＥ;

                case SidouLineTypes.副作用:
                    return this._副作用;

                case SidouLineTypes.相互作用:
                    return this._相互作用;

                case SidouLineTypes.注意:
                    return this._注意;

                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Five choices with values 0 through 4, each shown as its digit.
        /// </summary>
        public static readonly C選択肢<int>[] 情報レベル選択肢 = new C選択肢<int>[] {
                    new C選択肢<int>(0, "0"),
                    new C選択肢<int>(1, "1"),
                    new C選択肢<int>(2, "2"),
                    new C選択肢<int>(3, "3"),
                    new C選択肢<int>(4, "4"),
                };

        /// <summary>
        /// The change sets must be taken before Update, which accepts the changes and clears the
        /// row states. A finished load is required, since LoadSidou is what sets _table.
        /// </summary>
        public static void Save()
        {
            var added = _table.GetChanges(System.Data.DataRowState.Added);
            if (added != null)
            {
                // Each added row gets an entry under its patcod and code, so later lookups find
                // it.
                foreach (ReceptDataSet.V3SIDSUBRow row in added.Rows)
                {
                    if (!_codemap.ContainsKey(row.patcod))
                    {
                        _codemap[row.patcod] = new Dictionary<string, C指導文マスター>();
                    }
                    var codemap2 = _codemap[row.patcod];
                    if (!codemap2.ContainsKey(row.code))
                    {
                        codemap2[row.code] = new C指導文マスター(row.patcod, row.code);
                    }
                }
            }
            var deleted = _table.GetChanges(System.Data.DataRowState.Deleted);
            if (deleted != null)
            {
                foreach (ReceptDataSet.V3SIDSUBRow row in deleted.Rows)
                {
                    // A deleted row's current values cannot be read, so code and patcod come from
                    // the Original version. For patcod -1, this also removes the file-loaded entry
                    // with that code from lookups.
                    var code = (string)row["code", System.Data.DataRowVersion.Original];
                    var patcod = (int)row["patcod", System.Data.DataRowVersion.Original];
                    if (_codemap.ContainsKey(patcod))
                    {
                        _codemap[patcod].Remove(code);
                    }
                }
            }

            using (var ta = new V3SIDSUBTableAdapter())
            {
                ta.Update(_table);
            }
        }

        /// <summary>
        /// C#のデバッグ時にデータベースに手動でINSERTを行いたいケースを想定、その場合意図どおりDB通りに反映されない問題の回避
        /// </summary>
        public static void Reload()
        {
            // The next static lookup finds _list and _codemap null and starts a fresh load of both
            // the file and the table.
            _list = null;
            _codemap = null;
        }
    }
}
