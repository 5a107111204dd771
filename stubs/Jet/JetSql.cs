// Stand-in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0) off Windows: the tokenizer and
// the translator of the Jet SQL that RPPMAN sends, into SQLite's dialect. Only the Jet features
// the code uses are translated; everything else is passed to SQLite as written.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace System.Data.OleDb
{
    internal enum JetTokenKind { Space, Word, Quoted, Text, Number, Marker, Date, Symbol }

    internal sealed class JetToken
    {
        internal readonly JetTokenKind Kind;
        internal readonly string Text;

        internal JetToken(JetTokenKind kind, string text)
        {
            Kind = kind;
            Text = text;
        }

        internal bool Is(string word)
        {
            return Kind == JetTokenKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
        }

        internal bool IsSymbol(string symbol)
        {
            return Kind == JetTokenKind.Symbol && Text == symbol;
        }

        internal bool IsName
        {
            get { return Kind == JetTokenKind.Word || Kind == JetTokenKind.Quoted; }
        }

        /// <summary>
        /// The identifier without its [ ], ` ` or " " quotes.
        /// </summary>
        internal string Name
        {
            get
            {
                if (Kind != JetTokenKind.Quoted)
                    return Text;
                var inner = Text.Substring(1, Text.Length - 2);
                return Text[0] == '"' ? inner.Replace("\"\"", "\"") : inner;
            }
        }

        public override string ToString()
        {
            return Text;
        }
    }

    internal static class JetSql
    {
        internal static readonly JetToken Blank = new JetToken(JetTokenKind.Space, " ");

        /// <summary>
        /// Splits SQL into tokens. In Jet SQL (jet = true) "…" is a string and #…# a date; in the
        /// SQL that SQLite keeps in its schema (jet = false) "…" is an identifier.
        /// </summary>
        internal static List<JetToken> Tokenize(string sql, bool jet)
        {
            var list = new List<JetToken>();
            int i = 0;
            int n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                int j = i + 1;
                if (char.IsWhiteSpace(c))
                {
                    while (j < n && char.IsWhiteSpace(sql[j])) j++;
                    list.Add(new JetToken(JetTokenKind.Space, sql.Substring(i, j - i)));
                }
                else if (c == '\'' || c == '"')
                {
                    while (true)
                    {
                        if (j >= n)
                            throw new OleDbException("Syntax error in string in query expression '" + sql.Substring(i) + "'.", OleDbException.DB_E_ERRORSINCOMMAND);
                        if (sql[j] == c)
                        {
                            if (j + 1 < n && sql[j + 1] == c) { j += 2; continue; }
                            j++;
                            break;
                        }
                        j++;
                    }
                    var text = sql.Substring(i, j - i);
                    if (c == '\'')
                        list.Add(new JetToken(JetTokenKind.Text, text));
                    else if (jet)
                        list.Add(new JetToken(JetTokenKind.Text, Quote(text.Substring(1, text.Length - 2).Replace("\"\"", "\""))));
                    else
                        list.Add(new JetToken(JetTokenKind.Quoted, text));
                }
                else if (c == '[' || c == '`' || (c == '#' && jet))
                {
                    char close = c == '[' ? ']' : c;
                    while (j < n && sql[j] != close) j++;
                    if (j >= n)
                        throw new OleDbException("Syntax error in query expression '" + sql.Substring(i) + "'.", OleDbException.DB_E_ERRORSINCOMMAND);
                    j++;
                    list.Add(new JetToken(c == '#' ? JetTokenKind.Date : JetTokenKind.Quoted, sql.Substring(i, j - i)));
                }
                else if (c == '?')
                {
                    list.Add(new JetToken(JetTokenKind.Marker, "?"));
                }
                else if (c == '@')
                {
                    while (j < n && IsWordChar(sql[j])) j++;
                    list.Add(new JetToken(JetTokenKind.Marker, sql.Substring(i, j - i)));
                }
                else if (char.IsDigit(c) || (c == '.' && j < n && char.IsDigit(sql[j])))
                {
                    while (j < n && (char.IsDigit(sql[j]) || sql[j] == '.')) j++;
                    if (j < n && (sql[j] == 'e' || sql[j] == 'E') && j + 1 < n && (char.IsDigit(sql[j + 1]) || ((sql[j + 1] == '+' || sql[j + 1] == '-') && j + 2 < n && char.IsDigit(sql[j + 2]))))
                    {
                        j += 2;
                        while (j < n && char.IsDigit(sql[j])) j++;
                    }
                    list.Add(new JetToken(JetTokenKind.Number, sql.Substring(i, j - i)));
                }
                else if (IsWordChar(c))
                {
                    while (j < n && IsWordChar(sql[j])) j++;
                    list.Add(new JetToken(JetTokenKind.Word, sql.Substring(i, j - i)));
                }
                else
                {
                    if (j < n)
                    {
                        var two = sql.Substring(i, 2);
                        if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "||")
                            j++;
                    }
                    list.Add(new JetToken(JetTokenKind.Symbol, sql.Substring(i, j - i)));
                }
                i = j;
            }
            return list;
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '$' || (c > 127 && !char.IsWhiteSpace(c));
        }

        internal static string Quote(string value)
        {
            return "'" + value.Replace("'", "''") + "'";
        }

        internal static string QuoteName(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        internal static string Join(IEnumerable<JetToken> tokens)
        {
            var sb = new StringBuilder();
            foreach (var t in tokens)
                sb.Append(t.Text);
            return sb.ToString();
        }

        /// <summary>Index of the next token after i that is not white space, or -1.</summary>
        internal static int Next(List<JetToken> t, int i)
        {
            for (int k = i + 1; k < t.Count; k++)
                if (t[k].Kind != JetTokenKind.Space)
                    return k;
            return -1;
        }

        /// <summary>Index of the last token before i that is not white space, or -1.</summary>
        internal static int Prev(List<JetToken> t, int i)
        {
            for (int k = i - 1; k >= 0; k--)
                if (t[k].Kind != JetTokenKind.Space)
                    return k;
            return -1;
        }

        /// <summary>Index of the ")" that closes the "(" at i.</summary>
        internal static int Close(List<JetToken> t, int i)
        {
            int depth = 0;
            for (int k = i; k < t.Count; k++)
            {
                if (t[k].IsSymbol("(")) depth++;
                else if (t[k].IsSymbol(")") && --depth == 0) return k;
            }
            throw new OleDbException("Syntax error (missing operator) in query expression '" + Join(t.Skip(i)) + "'.", OleDbException.DB_E_ERRORSINCOMMAND);
        }

        /// <summary>Index of the "(" that the ")" at i closes.</summary>
        internal static int Open(List<JetToken> t, int i)
        {
            int depth = 0;
            for (int k = i; k >= 0; k--)
            {
                if (t[k].IsSymbol(")")) depth++;
                else if (t[k].IsSymbol("(") && --depth == 0) return k;
            }
            return -1;
        }

        /// <summary>Index of the first word out of parentheses from i on, or -1.</summary>
        internal static int FindTop(List<JetToken> t, int from, params string[] words)
        {
            int depth = 0;
            for (int k = from; k < t.Count; k++)
            {
                if (t[k].IsSymbol("(")) depth++;
                else if (t[k].IsSymbol(")")) depth--;
                else if (depth == 0 && words.Any(t[k].Is)) return k;
            }
            return -1;
        }

        /// <summary>Splits t[from..to) at the commas out of parentheses, each part trimmed.</summary>
        internal static List<List<JetToken>> SplitTop(List<JetToken> t, int from, int to)
        {
            var parts = new List<List<JetToken>>();
            var part = new List<JetToken>();
            int depth = 0;
            for (int k = from; k < to; k++)
            {
                if (t[k].IsSymbol("(")) depth++;
                else if (t[k].IsSymbol(")")) depth--;
                if (depth == 0 && t[k].IsSymbol(","))
                {
                    parts.Add(Trim(part));
                    part = new List<JetToken>();
                    continue;
                }
                part.Add(t[k]);
            }
            parts.Add(Trim(part));
            return parts;
        }

        internal static List<JetToken> Trim(List<JetToken> t)
        {
            int a = 0, b = t.Count;
            while (a < b && t[a].Kind == JetTokenKind.Space) a++;
            while (b > a && t[b - 1].Kind == JetTokenKind.Space) b--;
            return t.GetRange(a, b - a);
        }

        /// <summary>
        /// Drops the ";" that may end a statement. Jet runs one statement per command and refuses
        /// anything after it.
        /// </summary>
        internal static List<JetToken> OneStatement(List<JetToken> t)
        {
            t = Trim(t);
            int end = t.FindIndex(x => x.IsSymbol(";"));
            if (end < 0)
                return t;
            if (t.Skip(end + 1).Any(x => x.Kind != JetTokenKind.Space && !x.IsSymbol(";")))
                throw new OleDbException("Characters found after end of SQL statement.", OleDbException.DB_E_ERRORSINCOMMAND);
            return Trim(t.GetRange(0, end));
        }

        /// <summary>
        /// The literals that SQLite reads otherwise: Yes/True as -1 and No/False as 0 (Jet's
        /// yes/no values) and #date# as the stored date text.
        /// </summary>
        internal static List<JetToken> Literals(List<JetToken> t)
        {
            var r = new List<JetToken>(t.Count);
            for (int k = 0; k < t.Count; k++)
            {
                var x = t[k];
                if (x.Kind == JetTokenKind.Date)
                {
                    DateTime d;
                    var s = x.Text.Substring(1, x.Text.Length - 2);
                    if (!DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                        throw new OleDbException("Syntax error in date in query expression '" + x.Text + "'.", OleDbException.DB_E_ERRORSINCOMMAND);
                    r.Add(new JetToken(JetTokenKind.Text, Quote(JetTypes.DateText(d))));
                    continue;
                }
                if (x.Is("yes") || x.Is("no") || x.Is("true") || x.Is("false"))
                {
                    int p = Prev(t, k), q = Next(t, k);
                    bool name = (p >= 0 && t[p].IsSymbol(".")) || (q >= 0 && (t[q].IsSymbol("(") || t[q].IsSymbol(".")));
                    if (!name)
                    {
                        r.Add(new JetToken(JetTokenKind.Number, x.Is("yes") || x.Is("true") ? "-1" : "0"));
                        continue;
                    }
                }
                r.Add(x);
            }
            return r;
        }

        /// <summary>
        /// The expressions of a query or update: SWITCH as CASE, "+" joining text as "||", MID as
        /// substr, "/" as floating division, DELETE * FROM, and SELECT TOP n as LIMIT n.
        /// </summary>
        internal static List<JetToken> Expressions(List<JetToken> t)
        {
            t = Switches(t);
            var r = new List<JetToken>(t.Count + 8);
            for (int k = 0; k < t.Count; k++)
            {
                var x = t[k];
                // Only a string literal or a MID/substr call next to "+" turns it into "||". A "+"
                // between two text columns or parameters stays "+", which SQLite adds as numbers,
                // whereas Jet joins two text operands.
                if (x.IsSymbol("+") && (IsText(t, Prev(t, k), true) || IsText(t, Next(t, k), false)))
                {
                    r.Add(new JetToken(JetTokenKind.Symbol, "||"));
                    continue;
                }
                if (x.IsSymbol("/"))
                {
                    r.Add(new JetToken(JetTokenKind.Symbol, "*"));
                    r.Add(Blank);
                    r.Add(new JetToken(JetTokenKind.Number, "1.0"));
                    r.Add(Blank);
                }
                if (x.Is("mid"))
                {
                    int q = Next(t, k);
                    if (q >= 0 && t[q].IsSymbol("("))
                    {
                        r.Add(new JetToken(JetTokenKind.Word, "substr"));
                        continue;
                    }
                }
                // Any other token goes through as written, including Jet's "&". SQLite reads "&"
                // as bitwise AND, where Jet joins the operands as text.
                r.Add(x);
            }
            int first = Next(r, -1);
            if (first >= 0 && r[first].Is("delete"))
            {
                int star = Next(r, first);
                if (star >= 0 && r[star].IsSymbol("*"))
                    r.RemoveAt(star);
            }
            if (first >= 0 && r[first].Is("select"))
            {
                int k = Next(r, first);
                if (k >= 0 && (r[k].Is("distinct") || r[k].Is("all") || r[k].Is("distinctrow")))
                {
                    if (r[k].Is("distinctrow"))
                        r[k] = new JetToken(JetTokenKind.Word, "DISTINCT");
                    k = Next(r, k);
                }
                int count = k >= 0 ? Next(r, k) : -1;
                // In this stub, TOP n becomes LIMIT n appended after the rest of the statement.
                // Unlike Jet's TOP, LIMIT does not also return the rows that tie with the last one
                // in the ORDER BY, so a result here can be shorter than under Jet.
                if (k >= 0 && r[k].Is("top") && count >= 0 && r[count].Kind == JetTokenKind.Number)
                {
                    var limit = r[count].Text;
                    r.RemoveRange(k, count - k + 1);
                    r.Add(Blank);
                    r.Add(new JetToken(JetTokenKind.Word, "LIMIT"));
                    r.Add(Blank);
                    r.Add(new JetToken(JetTokenKind.Number, limit));
                }
            }
            return r;
        }

        /// <summary>Whether the operand at k of a "+" is text: a string literal or a MID call.</summary>
        private static bool IsText(List<JetToken> t, int k, bool left)
        {
            if (k < 0)
                return false;
            if (t[k].Kind == JetTokenKind.Text)
                return true;
            if (left && t[k].IsSymbol(")"))
            {
                int open = Open(t, k);
                int f = open >= 0 ? Prev(t, open) : -1;
                return f >= 0 && (t[f].Is("mid") || t[f].Is("substr"));
            }
            return !left && (t[k].Is("mid") || t[k].Is("substr"));
        }

        /// <summary>SWITCH(c1, v1, c2, v2, …) as CASE WHEN c1 THEN v1 … END, inner ones first.</summary>
        private static List<JetToken> Switches(List<JetToken> t)
        {
            for (int k = 0; k < t.Count; k++)
            {
                if (!t[k].Is("switch"))
                    continue;
                int open = Next(t, k);
                if (open < 0 || !t[open].IsSymbol("("))
                    continue;
                int close = Close(t, open);
                var args = SplitTop(t, open + 1, close).Select(Switches).ToList();
                var c = new List<JetToken> { new JetToken(JetTokenKind.Word, "CASE") };
                for (int a = 0; a + 1 < args.Count; a += 2)
                {
                    c.Add(Blank);
                    c.Add(new JetToken(JetTokenKind.Word, "WHEN"));
                    c.Add(Blank);
                    c.AddRange(args[a]);
                    c.Add(Blank);
                    c.Add(new JetToken(JetTokenKind.Word, "THEN"));
                    c.Add(Blank);
                    c.AddRange(args[a + 1]);
                }
                c.Add(Blank);
                c.Add(new JetToken(JetTokenKind.Word, "END"));
                var r = t.GetRange(0, k);
                r.AddRange(c);
                r.AddRange(t.Skip(close + 1));
                return Switches(r);
            }
            return t;
        }
    }

    /// <summary>The Jet data types, known from the type name a column was declared with.</summary>
    internal enum JetKind { Unknown, Long, Short, Byte, Double, Single, Currency, Decimal, DateTime, Boolean, Text, Binary }

    internal static class JetTypes
    {
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        internal static string DateText(DateTime d)
        {
            return d.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>The kind of a declared type, from its first word ("varchar(64)", "memo text").</summary>
        internal static JetKind KindOf(string declared)
        {
            if (string.IsNullOrEmpty(declared))
                return JetKind.Unknown;
            var s = declared.Trim().ToLowerInvariant();
            int end = 0;
            while (end < s.Length && (char.IsLetterOrDigit(s[end]) || s[end] == '_')) end++;
            switch (s.Substring(0, end))
            {
                case "long": case "integer": case "int": case "counter": case "autoincrement": case "integer4": case "int4":
                    return JetKind.Long;
                case "short": case "smallint": case "integer2": case "int2":
                    return JetKind.Short;
                case "byte": case "tinyint": case "integer1":
                    return JetKind.Byte;
                case "double": case "float": case "float8": case "number": case "ieeedouble":
                    return JetKind.Double;
                case "single": case "real": case "float4": case "ieeesingle":
                    return JetKind.Single;
                case "currency": case "money":
                    return JetKind.Currency;
                case "decimal": case "numeric": case "dec":
                    return JetKind.Decimal;
                case "datetime": case "date": case "time": case "timestamp":
                    return JetKind.DateTime;
                case "bit": case "yesno": case "logical": case "logical1": case "boolean":
                    return JetKind.Boolean;
                case "text": case "char": case "varchar": case "nvarchar": case "nchar": case "character": case "memo":
                case "string": case "longtext": case "longchar": case "note": case "ntext": case "alphanumeric": case "national":
                    return JetKind.Text;
                case "binary": case "varbinary": case "longbinary": case "image": case "oleobject": case "general":
                    return JetKind.Binary;
            }
            return JetKind.Unknown;
        }

        internal static bool IsIntegral(JetKind kind)
        {
            return kind == JetKind.Long || kind == JetKind.Short || kind == JetKind.Byte;
        }

        internal static Type ClrType(JetKind kind)
        {
            switch (kind)
            {
                case JetKind.Long: return typeof(int);
                case JetKind.Short: return typeof(short);
                case JetKind.Byte: return typeof(byte);
                case JetKind.Double: return typeof(double);
                case JetKind.Single: return typeof(float);
                case JetKind.Currency: return typeof(decimal);
                case JetKind.Decimal: return typeof(decimal);
                case JetKind.DateTime: return typeof(DateTime);
                case JetKind.Boolean: return typeof(bool);
                case JetKind.Text: return typeof(string);
                case JetKind.Binary: return typeof(byte[]);
            }
            return typeof(object);
        }

        /// <summary>
        /// A value read from SQLite as the CLR type Jet returns for the kind. Without a kind (an
        /// expression), integers are Int32 as Jet's Long.
        /// </summary>
        internal static object ToClr(object v, JetKind kind)
        {
            if (v == null || v is DBNull)
                return DBNull.Value;
            var inv = CultureInfo.InvariantCulture;
            try
            {
                switch (kind)
                {
                    case JetKind.Long: return Convert.ToInt32(v, inv);
                    case JetKind.Short: return Convert.ToInt16(v, inv);
                    case JetKind.Byte: return Convert.ToByte(v, inv);
                    case JetKind.Double: return Convert.ToDouble(v, inv);
                    case JetKind.Single: return Convert.ToSingle(v, inv);
                    case JetKind.Currency:
                    case JetKind.Decimal: return Convert.ToDecimal(v, inv);
                    case JetKind.Boolean:
                        if (v is bool) return v;
                        return Convert.ToDouble(v, inv) != 0;
                    case JetKind.DateTime:
                        if (v is DateTime) return DateTime.SpecifyKind((DateTime)v, DateTimeKind.Unspecified);
                        return ParseDate(Convert.ToString(v, inv));
                    case JetKind.Text:
                        if (v is string) return v;
                        if (v is double) return ((double)v).ToString("R", inv);
                        return Convert.ToString(v, inv);
                    case JetKind.Unknown:
                        if (v is long)
                        {
                            long l = (long)v;
                            return l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : (double)l;
                        }
                        return v;
                }
            }
            catch (FormatException) { }
            catch (InvalidCastException) { }
            catch (OverflowException) { }
            return v;
        }

        internal static DateTime ParseDate(string s)
        {
            DateTime d;
            if (DateTime.TryParseExact(s, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)
                || DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)
                || DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                return d;
            throw new OleDbException("Data type mismatch in criteria expression.", OleDbException.DB_E_ERRORSINCOMMAND);
        }
    }
}
