// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0) off Windows: a table's definition
// as the Jet DDL declared it and as SQLite keeps it. Each column keeps its Jet type name; memo and
// string get " text" after it so that SQLite gives them text affinity, text columns compare
// without regard to case (COLLATE NOCASE), and counter columns number themselves through a trigger.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace System.Data.OleDb
{
    internal sealed class JetColumn
    {
        private static readonly string[] ConstraintWords = {
            "constraint", "primary", "not", "null", "unique", "check", "default", "collate", "references", "generated", "as", "with"
        };

        internal string Name;
        internal string Type;
        internal List<JetToken> Rest = new List<JetToken>();

        internal string PlainName
        {
            get { return JetSql.Tokenize(Name, false)[0].Name; }
        }

        internal JetKind Kind
        {
            get { return JetTypes.KindOf(Type); }
        }

        internal bool IsCounter
        {
            get { return Type.Trim().StartsWith("counter", StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>A column definition: its name, its type words with any "(n)", the rest.</summary>
        internal static JetColumn Parse(List<JetToken> def)
        {
            def = JetSql.Trim(def);
            if (def.Count == 0 || !def[0].IsName)
                throw new OleDbException("Syntax error in field definition.", OleDbException.DB_E_ERRORSINCOMMAND);
            var c = new JetColumn { Name = def[0].Text };
            var type = new StringBuilder();
            int k = 1;
            while (k < def.Count)
            {
                var x = def[k];
                if (x.Kind == JetTokenKind.Space) { k++; continue; }
                if (x.Kind == JetTokenKind.Word && !ConstraintWords.Any(x.Is))
                {
                    if (type.Length > 0) type.Append(' ');
                    type.Append(x.Text);
                    k++;
                    int open = JetSql.Next(def, k - 1);
                    if (open >= 0 && def[open].IsSymbol("("))
                    {
                        int close = JetSql.Close(def, open);
                        type.Append(JetSql.Join(def.GetRange(open, close - open + 1)));
                        k = close + 1;
                    }
                    continue;
                }
                break;
            }
            c.Type = type.ToString();
            var rest = JetSql.Trim(def.GetRange(k, def.Count - k));
            // COLLATE NOCASE is put back from the type when the column is written again.
            for (int i = 0; i < rest.Count; i++)
            {
                int j = JetSql.Next(rest, i);
                if (rest[i].Is("collate") && j >= 0 && rest[j].Is("nocase"))
                {
                    rest.RemoveRange(i, j - i + 1);
                    rest = JetSql.Trim(rest);
                    i--;
                }
            }
            c.Rest = rest;
            return c;
        }

        internal bool Has(string first, string second)
        {
            for (int i = 0; i < Rest.Count; i++)
            {
                int j = JetSql.Next(Rest, i);
                if (Rest[i].Is(first) && j >= 0 && Rest[j].Is(second))
                    return true;
            }
            return false;
        }

        internal void Remove(string first, string second)
        {
            for (int i = 0; i < Rest.Count; i++)
            {
                int j = JetSql.Next(Rest, i);
                if (Rest[i].Is(first) && j >= 0 && Rest[j].Is(second))
                {
                    Rest.RemoveRange(i, j - i + 1);
                    i--;
                }
            }
            Rest = JetSql.Trim(Rest);
        }

        internal bool HasDefault
        {
            get { return Rest.Any(x => x.Is("default")); }
        }

        internal string ToSqlite()
        {
            var sb = new StringBuilder();
            sb.Append(Name).Append(' ').Append(Type);
            if (Kind == JetKind.Text)
            {
                var upper = Type.ToUpperInvariant();
                if (!upper.Contains("CHAR") && !upper.Contains("CLOB") && !upper.Contains("TEXT"))
                    sb.Append(" text");
                sb.Append(" COLLATE NOCASE");
            }
            if (Rest.Count > 0)
                sb.Append(' ').Append(JetSql.Join(Rest));
            return sb.ToString();
        }
    }

    internal sealed class JetTable
    {
        /// <summary>The name Jet gives a primary key that was declared without one.</summary>
        internal const string DefaultKeyName = "PrimaryKey";

        internal string Name;
        internal List<JetColumn> Columns = new List<JetColumn>();
        internal List<List<JetToken>> Constraints = new List<List<JetToken>>();

        /// <summary>CREATE TABLE name ( definitions ), as Jet DDL or as SQLite keeps it.</summary>
        internal static JetTable Parse(List<JetToken> t, int nameIndex)
        {
            var table = new JetTable { Name = t[nameIndex].Name };
            int open = JetSql.Next(t, nameIndex);
            if (open < 0 || !t[open].IsSymbol("("))
                throw new OleDbException("Syntax error in CREATE TABLE statement.", OleDbException.DB_E_ERRORSINCOMMAND);
            int close = JetSql.Close(t, open);
            foreach (var def in JetSql.SplitTop(t, open + 1, close))
            {
                if (def.Count == 0)
                    continue;
                var first = def[0];
                if (first.Is("constraint") || first.Is("primary") || first.Is("unique") || first.Is("foreign") || first.Is("check"))
                    table.Constraints.Add(def);
                else
                    table.Columns.Add(JetColumn.Parse(def));
            }
            return table;
        }

        internal static JetTable FromSchema(string sql)
        {
            var t = JetSql.Tokenize(sql, false);
            int k = JetSql.FindTop(t, 0, "table");
            return Parse(t, JetSql.Next(t, k));
        }

        internal JetColumn Column(string name)
        {
            return Columns.FirstOrDefault(c => string.Equals(c.PlainName, name, StringComparison.OrdinalIgnoreCase));
        }

        internal string ToSqlite(string name)
        {
            var defs = Columns.Select(c => c.ToSqlite()).Concat(Constraints.Select(JetSql.Join));
            return "CREATE TABLE " + JetSql.QuoteName(name) + " (" + string.Join(", ", defs) + ")";
        }

        /// <summary>
        /// The primary key's name: its CONSTRAINT name, or Jet's default name when it was declared
        /// without one; null when the table has none.
        /// </summary>
        internal string PrimaryKeyName
        {
            get
            {
                foreach (var c in Constraints)
                {
                    int p = c.FindIndex(x => x.Is("primary"));
                    if (p < 0)
                        continue;
                    if (c[0].Is("constraint"))
                        return c[JetSql.Next(c, 0)].Name;
                    return DefaultKeyName;
                }
                return Columns.Any(col => col.Has("primary", "key")) ? DefaultKeyName : null;
            }
        }

        internal void RemovePrimaryKey()
        {
            Constraints.RemoveAll(c => c.Any(x => x.Is("primary")));
            foreach (var col in Columns)
            {
                col.Remove("primary", "key");
                // An inline key may carry a sort order or AUTOINCREMENT after the words.
                col.Rest.RemoveAll(x => x.Is("asc") || x.Is("desc") || x.Is("autoincrement"));
                col.Rest = JetSql.Trim(col.Rest);
            }
        }

        /// <summary>
        /// The trigger that numbers a counter column (Jet's AutoNumber) when an INSERT leaves it
        /// empty: one more than the largest number in the table.
        /// </summary>
        internal static string CounterTrigger(string table, string column)
        {
            var t = JetSql.QuoteName(table);
            var c = JetSql.QuoteName(column);
            return "CREATE TRIGGER " + JetSql.QuoteName("jet_counter_" + table + "_" + column) + " AFTER INSERT ON " + t
                + " FOR EACH ROW WHEN NEW." + c + " IS NULL BEGIN UPDATE " + t + " SET " + c + " = (SELECT IFNULL(MAX(" + c
                + "), 0) + 1 FROM " + t + ") WHERE rowid = NEW.rowid; END";
        }
    }
}
