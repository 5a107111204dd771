// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0) off Windows: runs the Jet SQL of
// one OleDbConnection on its .mdb file, a SQLite 3 database of the same name, through
// Mono.Data.Sqlite. Statements SQLite cannot run as Jet writes them (ALTER COLUMN, primary keys
// added or dropped, SELECT … INTO, UPDATE … INNER JOIN) are carried out here, rebuilding the table
// where SQLite cannot alter it; values come back as the CLR types of the declared Jet types.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>The rows of a query (Names is null for any other statement).</summary>
    internal sealed class JetResult
    {
        internal string[] Names;
        internal Type[] Types;
        internal List<object[]> Rows;
        internal int RecordsAffected = -1;
    }

    /// <summary>
    /// Jet rounds a fractional value stored into an integer column to the nearest even number.
    /// </summary>
    [SqliteFunction(Name = "JET_CINT", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal sealed class JetCInt : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] == null || args[0] is DBNull)
                return null;
            return (long)Math.Round(Convert.ToDouble(args[0], CultureInfo.InvariantCulture), MidpointRounding.ToEven);
        }
    }

    internal sealed class JetEngine : IDisposable
    {
        private const string Marker = "@jetp";
        internal readonly SqliteConnection Sqlite;

        static JetEngine()
        {
            SqliteFunction.RegisterFunction(typeof(JetCInt));
        }

        internal JetEngine(string path)
        {
            Sqlite = new SqliteConnection("Data Source=" + path + ";FailIfMissing=True;Default Timeout=30");
            try
            {
                Sqlite.Open();
                NonQuery("PRAGMA busy_timeout = 30000");
                // No disk sync per statement: a statement costs a sync on every write otherwise.
                NonQuery("PRAGMA synchronous = OFF");
            }
            catch (SqliteException e)
            {
                Sqlite.Dispose();
                throw OleDbException.From(e);
            }
        }

        public void Dispose()
        {
            Sqlite.Dispose();
        }

        /// <summary>Runs one Jet statement with its parameters bound by position.</summary>
        internal JetResult Execute(string sql, IList<OleDbParameter> parameters)
        {
            try
            {
                return Run(sql, parameters);
            }
            catch (SqliteException e)
            {
                throw OleDbException.From(e);
            }
            catch (Exception e) when (!(e is OleDbException))
            {
                // A value SQLite holds in a form its declared type cannot take, or a statement
                // too broken to translate.
                throw new OleDbException(e.Message, OleDbException.DB_E_ERRORSINCOMMAND, e);
            }
        }

        private JetResult Run(string sql, IList<OleDbParameter> parameters)
        {
            var t = JetSql.OneStatement(JetSql.Tokenize(sql ?? "", true));
            if (t.Count == 0)
                throw new OleDbException("Invalid SQL statement; expected 'DELETE', 'INSERT', 'PROCEDURE', 'SELECT', or 'UPDATE'.", OleDbException.DB_E_ERRORSINCOMMAND);
            int markers = 0;
            for (int k = 0; k < t.Count; k++)
            {
                if (t[k].Kind == JetTokenKind.Marker)
                    t[k] = new JetToken(JetTokenKind.Marker, Marker + markers++);
            }
            if (parameters.Count < markers)
                throw new OleDbException("No value given for one or more required parameters.", OleDbException.DB_E_PARAMNOTOPTIONAL);
            t = JetSql.Literals(t);
            var values = Bind(t, parameters, markers);

            int first = 0;
            int second = JetSql.Next(t, first);
            if (t[first].Is("create") && second >= 0 && t[second].Is("table"))
                return CreateTable(JetTable.Parse(t, JetSql.Next(t, second)));
            if (t[first].Is("alter") && second >= 0 && t[second].Is("table"))
                return AlterTable(t, JetSql.Next(t, second));
            if (t[first].Is("select"))
            {
                int into = JetSql.FindTop(t, 0, "into");
                int from = JetSql.FindTop(t, 0, "from");
                if (into >= 0 && (from < 0 || into < from))
                    return SelectInto(t, into, values);
            }
            if (t[first].Is("update"))
                t = Update(t);
            return Query(JetSql.Expressions(t), values);
        }

        // ---- values --------------------------------------------------------------------------

        /// <summary>
        /// The values of the markers in order, as SQLite stores them: yes/no as -1/0, dates as
        /// "yyyy-MM-dd HH:mm:ss", and a date written into a text column as Jet writes it (the
        /// date's text in the current culture).
        /// </summary>
        private object[] Bind(List<JetToken> t, IList<OleDbParameter> parameters, int count)
        {
            var values = new object[count];
            Dictionary<int, JetKind> targets = null;
            for (int i = 0; i < count; i++)
            {
                var p = parameters[i];
                var v = p.Value;
                if (v == null)
                    throw new OleDbException("Parameter " + (string.IsNullOrEmpty(p.ParameterName) ? "?_" + (i + 1) : p.ParameterName) + " has no default value.", OleDbException.DB_E_PARAMNOTOPTIONAL);
                if (v is DateTime && targets == null)
                    targets = MarkerTargets(t);
                JetKind target;
                if (targets == null || !targets.TryGetValue(i, out target))
                    target = JetKind.Unknown;
                values[i] = p.ToStorage(target);
            }
            return values;
        }

        /// <summary>
        /// The Jet kind of the column each marker is compared with or written into (col = ?,
        /// INSERT INTO t (cols) VALUES (?, …)).
        /// </summary>
        private Dictionary<int, JetKind> MarkerTargets(List<JetToken> t)
        {
            var tables = StatementTables(t);
            var result = new Dictionary<int, JetKind>();
            int values = JetSql.FindTop(t, 0, "values");
            int first = JetSql.Next(t, -1);
            if (t[first].Is("insert") && values >= 0)
            {
                int colsOpen = t.FindIndex(x => x.IsSymbol("("));
                int valsOpen = JetSql.Next(t, values);
                if (colsOpen >= 0 && colsOpen < values && valsOpen >= 0 && t[valsOpen].IsSymbol("("))
                {
                    var cols = JetSql.SplitTop(t, colsOpen + 1, JetSql.Close(t, colsOpen));
                    var vals = JetSql.SplitTop(t, valsOpen + 1, JetSql.Close(t, valsOpen));
                    for (int i = 0; i < cols.Count && i < vals.Count; i++)
                    {
                        if (vals[i].Count == 1 && vals[i][0].Kind == JetTokenKind.Marker && cols[i].Count > 0)
                            result[MarkerIndex(vals[i][0])] = ColumnKind(tables, null, cols[i][cols[i].Count - 1].Name);
                    }
                }
            }
            for (int k = 0; k < t.Count; k++)
            {
                if (t[k].Kind != JetTokenKind.Marker || result.ContainsKey(MarkerIndex(t[k])))
                    continue;
                int op = JetSql.Prev(t, k);
                if (op < 0 || !(t[op].Is("like") || (t[op].Kind == JetTokenKind.Symbol && "= <> != < > <= >=".Split(' ').Contains(t[op].Text))))
                    continue;
                int col = JetSql.Prev(t, op);
                if (col < 0 || !t[col].IsName)
                    continue;
                int dot = JetSql.Prev(t, col);
                string qualifier = dot >= 0 && t[dot].IsSymbol(".") && JetSql.Prev(t, dot) >= 0 ? t[JetSql.Prev(t, dot)].Name : null;
                result[MarkerIndex(t[k])] = ColumnKind(tables, qualifier, t[col].Name);
            }
            return result;
        }

        private static int MarkerIndex(JetToken marker)
        {
            return int.Parse(marker.Text.Substring(Marker.Length), CultureInfo.InvariantCulture);
        }

        // ---- queries and updates -------------------------------------------------------------

        private JetResult Query(List<JetToken> t, object[] values)
        {
            using (var cmd = Sqlite.CreateCommand())
            {
                cmd.CommandText = JetSql.Join(t);
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.Add(new SqliteParameter(Marker + i, values[i]));
                if (!t[0].Is("select"))
                    return new JetResult { RecordsAffected = cmd.ExecuteNonQuery() };

                var itemKinds = SelectKinds(t);
                using (var r = cmd.ExecuteReader())
                {
                    int n = r.FieldCount;
                    var result = new JetResult { Names = new string[n], Types = new Type[n], Rows = new List<object[]>() };
                    var kinds = new JetKind[n];
                    for (int i = 0; i < n; i++)
                    {
                        result.Names[i] = r.GetName(i);
                        var declared = r.GetDataTypeName(i);
                        kinds[i] = !string.IsNullOrEmpty(declared) ? JetTypes.KindOf(declared)
                            : i < itemKinds.Count ? itemKinds[i] : JetKind.Unknown;
                    }
                    while (r.Read())
                    {
                        var row = new object[n];
                        for (int i = 0; i < n; i++)
                            row[i] = Read(r, i, kinds[i]);
                        result.Rows.Add(row);
                    }
                    for (int i = 0; i < n; i++)
                    {
                        var type = JetTypes.ClrType(kinds[i]);
                        if (type == typeof(object))
                        {
                            var sample = result.Rows.Select(row => row[i]).FirstOrDefault(v => !(v is DBNull));
                            if (sample != null)
                                type = sample.GetType();
                        }
                        result.Types[i] = type;
                    }
                    result.RecordsAffected = -1;
                    return result;
                }
            }
        }

        private static object Read(SqliteDataReader r, int i, JetKind kind)
        {
            if (r.IsDBNull(i))
                return DBNull.Value;
            object v;
            try
            {
                v = r.GetValue(i);
            }
            catch (FormatException)
            {
                // A date column holding text that is not in the stored form.
                return JetTypes.ParseDate(r.GetString(i));
            }
            return JetTypes.ToClr(v, kind);
        }

        /// <summary>
        /// The Jet kinds of the select list's expressions that carry no declared type: SUM and
        /// AVG are Double, COUNT is Long, MAX and MIN of a column are the column's kind.
        /// </summary>
        private List<JetKind> SelectKinds(List<JetToken> t)
        {
            var kinds = new List<JetKind>();
            int k = JetSql.Next(t, 0);
            if (k >= 0 && (t[k].Is("distinct") || t[k].Is("all")))
                k = JetSql.Next(t, k);
            if (k < 0)
                return kinds;
            int from = JetSql.FindTop(t, k, "from", "union", "order", "where", "group", "having", "limit");
            List<string> tables = null;
            foreach (var item in JetSql.SplitTop(t, k, from < 0 ? t.Count : from))
            {
                if (item.Count == 0 || item[item.Count - 1].IsSymbol("*"))
                    break;
                var expr = item;
                int @as = JetSql.FindTop(item, 0, "as");
                if (@as > 0)
                    expr = JetSql.Trim(item.GetRange(0, @as));
                var kind = JetKind.Unknown;
                int open = JetSql.Next(expr, 0);
                if (expr[0].Kind == JetTokenKind.Word && open > 0 && expr[open].IsSymbol("(") && JetSql.Close(expr, open) == expr.Count - 1)
                {
                    var f = expr[0].Text.ToUpperInvariant();
                    if (f == "SUM" || f == "AVG")
                        kind = JetKind.Double;
                    else if (f == "COUNT")
                        kind = JetKind.Long;
                    else if (f == "MAX" || f == "MIN")
                    {
                        var arg = JetSql.Trim(expr.GetRange(open + 1, expr.Count - open - 2));
                        if (arg.Count == 1 && arg[0].IsName)
                            kind = ColumnKind(tables = tables ?? StatementTables(t), null, arg[0].Name);
                        else if (arg.Count == 3 && arg[0].IsName && arg[1].IsSymbol(".") && arg[2].IsName)
                            kind = ColumnKind(tables = tables ?? StatementTables(t), arg[0].Name, arg[2].Name);
                    }
                }
                kinds.Add(kind);
            }
            return kinds;
        }

        /// <summary>
        /// Jet's UPDATE a INNER JOIN b ON … SET … [WHERE …] as SQLite's UPDATE a SET … FROM b
        /// WHERE …; SET targets lose their table names, and a division stored into an integer
        /// column is rounded as Jet rounds it.
        /// </summary>
        private List<JetToken> Update(List<JetToken> t)
        {
            int set = JetSql.FindTop(t, 0, "set");
            if (set < 0)
                return t;
            int table = JetSql.Next(t, 0);
            int where = JetSql.FindTop(t, set, "where");
            int end = where < 0 ? t.Count : where;
            string join = null;
            List<JetToken> on = null;
            // Only an INNER JOIN becomes UPDATE … FROM here. With a LEFT or RIGHT JOIN no "inner"
            // is found, and the statement is rebuilt from its first table alone, while Jet also
            // runs updates through those joins.
            int inner = JetSql.FindTop(t, table, "inner");
            if (inner >= 0 && inner < set)
            {
                int joined = JetSql.Next(t, JetSql.Next(t, inner));
                int onAt = JetSql.FindTop(t, joined, "on");
                join = JetSql.Join(JetSql.Trim(t.GetRange(joined, onAt - joined)));
                on = JetSql.Trim(t.GetRange(onAt + 1, set - onAt - 1));
            }
            var tables = StatementTables(t);
            var sets = new List<string>();
            foreach (var assign in JetSql.SplitTop(t, set + 1, end))
            {
                int eq = assign.FindIndex(x => x.IsSymbol("="));
                if (eq < 0)
                    throw new OleDbException("Syntax error in UPDATE statement.", OleDbException.DB_E_ERRORSINCOMMAND);
                var target = JetSql.Trim(assign.GetRange(0, eq));
                var column = target[target.Count - 1];
                var value = JetSql.Trim(assign.GetRange(eq + 1, assign.Count - eq - 1));
                var text = JetSql.Join(value);
                // Rounding is added only when the value holds a "/". A fraction made otherwise,
                // such as SET n = 2.5 on a Long column, and any INSERT go to SQLite unrounded;
                // SQLite's integer affinity keeps 2.5 as a real, whereas Jet stores a whole
                // number.
                if (value.Any(x => x.IsSymbol("/")) && JetTypes.IsIntegral(ColumnKind(tables, t[table].Name, column.Name)))
                    text = "JET_CINT(" + text + ")";
                // Each SET target keeps only its column name, so it always sets a column of the
                // first table. Jet can also set a column of the joined table, as in UPDATE a INNER
                // JOIN b ON … SET b.x = 1.
                sets.Add(column.Text + " = " + text);
            }
            var sql = "UPDATE " + t[table].Text + " SET " + string.Join(", ", sets);
            if (join != null)
            {
                sql += " FROM " + join + " WHERE (" + JetSql.Join(on) + ")";
                if (where >= 0)
                    sql += " AND (" + JetSql.Join(t.Skip(where + 1)) + ")";
            }
            else if (where >= 0)
            {
                sql += " " + JetSql.Join(t.Skip(where));
            }
            return JetSql.Tokenize(sql, false);
        }

        // ---- DDL -----------------------------------------------------------------------------

        private JetResult CreateTable(JetTable table)
        {
            foreach (var c in table.Columns)
                Declare(c);
            InSavepoint(() =>
            {
                NonQuery(table.ToSqlite(table.Name));
                foreach (var c in table.Columns.Where(c => c.IsCounter))
                    NonQuery(JetTable.CounterTrigger(table.Name, c.PlainName));
            });
            return new JetResult { RecordsAffected = 0 };
        }

        /// <summary>A column as Jet DDL declares it, made ready for SQLite.</summary>
        private static void Declare(JetColumn c)
        {
            var name = JetSql.Tokenize(c.Name, true)[0];
            if (name.Kind == JetTokenKind.Word)
                c.Name = JetSql.QuoteName(name.Text);
            // A counter is numbered by its trigger after the row is in.
            if (c.IsCounter)
                c.Remove("not", "null");
        }

        private JetResult AlterTable(List<JetToken> t, int nameIndex)
        {
            var name = t[nameIndex].Name;
            int verb = JetSql.Next(t, nameIndex);
            int what = verb >= 0 ? JetSql.Next(t, verb) : -1;
            if (what < 0)
                throw new OleDbException("Syntax error in ALTER TABLE statement.", OleDbException.DB_E_ERRORSINCOMMAND);
            var table = LoadTable(name);
            if (table == null)
                throw NoTable(name);

            if (t[verb].Is("add") && (t[what].Is("constraint") || t[what].Is("primary")))
            {
                var constraint = JetSql.Trim(t.GetRange(what, t.Count - what));
                if (constraint.Any(x => x.Is("primary")) && table.PrimaryKeyName != null)
                    throw new OleDbException("Table '" + table.Name + "' already has a primary key.", OleDbException.E_FAIL);
                table.Constraints.Add(constraint);
                Rebuild(table);
            }
            else if (t[verb].Is("add"))
            {
                int def = t[what].Is("column") ? JetSql.Next(t, what) : what;
                var column = JetColumn.Parse(t.GetRange(def, t.Count - def));
                Declare(column);
                // Jet adds a NOT NULL column without a default and leaves the rows there NULL.
                if (!column.HasDefault)
                    column.Remove("not", "null");
                InSavepoint(() =>
                {
                    NonQuery("ALTER TABLE " + JetSql.QuoteName(table.Name) + " ADD COLUMN " + column.ToSqlite());
                    if (column.IsCounter)
                        NonQuery(JetTable.CounterTrigger(table.Name, column.PlainName));
                    // A Yes/No field is never Null in Jet: the rows already there read No.
                    if (column.Kind == JetKind.Boolean && !column.HasDefault)
                        NonQuery("UPDATE " + JetSql.QuoteName(table.Name) + " SET " + JetSql.QuoteName(column.PlainName) + " = 0");
                });
            }
            else if (t[verb].Is("alter"))
            {
                int def = t[what].Is("column") ? JetSql.Next(t, what) : what;
                var changed = JetColumn.Parse(t.GetRange(def, t.Count - def));
                var column = table.Column(JetSql.Tokenize(changed.Name, true)[0].Name);
                if (column == null)
                    throw new OleDbException("Field '" + changed.Name + "' does not exist in table '" + table.Name + "'.", OleDbException.DB_E_ERRORSINCOMMAND);
                column.Type = changed.Type;
                Rebuild(table);
            }
            else if (t[verb].Is("drop") && t[what].Is("constraint"))
            {
                var constraint = t[JetSql.Next(t, what)].Name;
                // Only the table's primary key can be dropped as a constraint, and any other name
                // raises this error; Jet's DROP CONSTRAINT also removes a named UNIQUE or FOREIGN
                // KEY constraint.
                if (!string.Equals(table.PrimaryKeyName, constraint, StringComparison.OrdinalIgnoreCase))
                    throw new OleDbException("CHECK constraint '" + constraint + "' does not exist.", OleDbException.DB_E_ERRORSINCOMMAND);
                table.RemovePrimaryKey();
                Rebuild(table);
            }
            else if (t[verb].Is("drop"))
            {
                int col = t[what].Is("column") ? JetSql.Next(t, what) : what;
                NonQuery("ALTER TABLE " + JetSql.QuoteName(table.Name) + " DROP COLUMN " + JetSql.QuoteName(t[col].Name));
            }
            else
            {
                throw new OleDbException("Syntax error in ALTER TABLE statement.", OleDbException.DB_E_ERRORSINCOMMAND);
            }
            return new JetResult { RecordsAffected = 0 };
        }

        /// <summary>
        /// SELECT * INTO new FROM old …: a new table with the columns and types of the old one (no
        /// keys, as Jet makes it), filled with the rows selected.
        /// </summary>
        private JetResult SelectInto(List<JetToken> t, int into, object[] values)
        {
            int name = JetSql.Next(t, into);
            int from = JetSql.FindTop(t, name, "from");
            int source = from >= 0 ? JetSql.Next(t, from) : -1;
            if (source < 0)
                throw new OleDbException("Syntax error in query. Incomplete query clause.", OleDbException.DB_E_ERRORSINCOMMAND);
            var old = LoadTable(t[source].Name);
            if (old == null)
                throw NoTable(t[source].Name);
            // The new table takes every column of the first table after FROM, whatever the select
            // list names, so a list of fewer columns fails in the INSERT below. Jet builds the new
            // table from the select list's own columns.
            var created = new JetTable { Name = t[name].Name };
            foreach (var c in old.Columns)
                created.Columns.Add(new JetColumn { Name = c.Name, Type = c.Type });
            if (LoadTable(created.Name) != null)
                throw new OleDbException("Table '" + created.Name + "' already exists.", OleDbException.E_FAIL);

            var select = t.GetRange(0, into);
            select.AddRange(t.Skip(from));
            var insert = JetSql.Tokenize("INSERT INTO " + JetSql.QuoteName(created.Name) + " ", false);
            insert.AddRange(JetSql.Expressions(select));
            JetResult result = null;
            InSavepoint(() =>
            {
                CreateTable(created);
                result = Query(insert, values);
            });
            return result;
        }

        /// <summary>
        /// Replaces a table by one made from its changed definition, keeping its rows, indexes and
        /// triggers (SQLite's way of changing what ALTER TABLE cannot).
        /// </summary>
        private void Rebuild(JetTable table)
        {
            var others = new List<string>();
            using (var cmd = Sqlite.CreateCommand())
            {
                cmd.CommandText = "SELECT sql FROM sqlite_master WHERE type IN ('index', 'trigger') AND tbl_name = @t COLLATE NOCASE AND sql IS NOT NULL";
                cmd.Parameters.Add(new SqliteParameter("@t", table.Name));
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                        others.Add(r.GetString(0));
            }
            var temp = "jet_rebuild_" + table.Name;
            var columns = string.Join(", ", table.Columns.Select(c => JetSql.QuoteName(c.PlainName)));
            NonQuery("PRAGMA legacy_alter_table = ON");
            try
            {
                InSavepoint(() =>
                {
                    NonQuery(table.ToSqlite(temp));
                    NonQuery("INSERT INTO " + JetSql.QuoteName(temp) + " (" + columns + ") SELECT " + columns + " FROM " + JetSql.QuoteName(table.Name));
                    NonQuery("DROP TABLE " + JetSql.QuoteName(table.Name));
                    NonQuery("ALTER TABLE " + JetSql.QuoteName(temp) + " RENAME TO " + JetSql.QuoteName(table.Name));
                    foreach (var sql in others)
                        NonQuery(sql);
                });
            }
            finally
            {
                NonQuery("PRAGMA legacy_alter_table = OFF");
            }
        }

        private void InSavepoint(Action action)
        {
            NonQuery("SAVEPOINT jet");
            try
            {
                action();
                NonQuery("RELEASE jet");
            }
            catch
            {
                NonQuery("ROLLBACK TO jet");
                NonQuery("RELEASE jet");
                throw;
            }
        }

        // ---- schema --------------------------------------------------------------------------

        internal void NonQuery(string sql)
        {
            using (var cmd = Sqlite.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        internal static OleDbException NoTable(string name)
        {
            return new OleDbException("The Microsoft Jet database engine cannot find the input table or query '" + name + "'.  Make sure it exists and that its name is spelled correctly.", OleDbException.DB_E_NOTABLE);
        }

        /// <summary>The tables and views of the file, as (name, "table" or "view").</summary>
        internal List<KeyValuePair<string, string>> Tables()
        {
            var list = new List<KeyValuePair<string, string>>();
            using (var cmd = Sqlite.CreateCommand())
            {
                cmd.CommandText = "SELECT name, type FROM sqlite_master WHERE type IN ('table', 'view') ORDER BY name";
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                        list.Add(new KeyValuePair<string, string>(r.GetString(0), r.GetString(1)));
            }
            return list;
        }

        internal JetTable LoadTable(string name)
        {
            using (var cmd = Sqlite.CreateCommand())
            {
                cmd.CommandText = "SELECT name, sql FROM sqlite_master WHERE type = 'table' AND name = @n COLLATE NOCASE";
                cmd.Parameters.Add(new SqliteParameter("@n", name));
                using (var r = cmd.ExecuteReader())
                {
                    if (!r.Read())
                        return null;
                    var table = JetTable.FromSchema(r.GetString(1));
                    table.Name = r.GetString(0);
                    return table;
                }
            }
        }

        /// <summary>The columns of a table or view: (name, declared type, position in its key).</summary>
        internal List<Tuple<string, string, int>> TableInfo(string name)
        {
            var list = new List<Tuple<string, string, int>>();
            using (var cmd = Sqlite.CreateCommand())
            {
                cmd.CommandText = "PRAGMA table_info(" + JetSql.QuoteName(name) + ")";
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                        list.Add(Tuple.Create(Convert.ToString(r.GetValue(1)), r.IsDBNull(2) ? "" : Convert.ToString(r.GetValue(2)), Convert.ToInt32(r.GetValue(5))));
            }
            return list;
        }

        /// <summary>The names in a statement that are tables or views of the file.</summary>
        private List<string> StatementTables(List<JetToken> t)
        {
            var names = Tables().Select(x => x.Key).ToList();
            var found = new List<string>();
            foreach (var x in t.Where(x => x.IsName))
            {
                var match = names.FirstOrDefault(n => string.Equals(n, x.Name, StringComparison.OrdinalIgnoreCase));
                if (match != null && !found.Contains(match))
                    found.Add(match);
            }
            return found;
        }

        private JetKind ColumnKind(List<string> tables, string qualifier, string column)
        {
            foreach (var table in tables)
            {
                if (qualifier != null && !string.Equals(qualifier, table, StringComparison.OrdinalIgnoreCase))
                    continue;
                var info = TableInfo(table).FirstOrDefault(c => string.Equals(c.Item1, column, StringComparison.OrdinalIgnoreCase));
                if (info != null)
                    return JetTypes.KindOf(info.Item2);
            }
            return JetKind.Unknown;
        }
    }
}
