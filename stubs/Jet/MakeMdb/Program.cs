// Build step of the Jet stand-in (stubs/Jet): makes each .mdb that the program ships from the Jet
// SQL script of the same name, running every statement through the stand-in (System.Data.OleDb
// here is the stand-in's), so that the same translation applies as when the program runs.
//   mono MakeMdb.exe <output folder> <name>.sql …   writes <output folder>/<name>.mdb
// A script is UTF-8 Jet SQL: a statement ends with ";" at the end of a line, and "--" starts a
// comment that runs to the end of the line.
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Text;

namespace MakeMdb
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: mono MakeMdb.exe <output folder> <name>.sql ...");
                return 2;
            }
            Directory.CreateDirectory(args[0]);
            for (int i = 1; i < args.Length; i++)
            {
                var script = args[i];
                var mdb = Path.Combine(args[0], Path.GetFileNameWithoutExtension(script) + ".mdb");
                var temp = mdb + ".tmp";
                try
                {
                    Make(script, temp);
                    File.Delete(mdb);
                    File.Move(temp, mdb);
                    Console.WriteLine("MakeMdb: " + script + " -> " + mdb);
                }
                catch (Exception e)
                {
                    File.Delete(temp);
                    Console.Error.WriteLine(e.Message);
                    return 1;
                }
            }
            return 0;
        }

        private static void Make(string script, string mdb)
        {
            // An empty file is an empty SQLite database; Jet would make an empty .mdb.
            File.WriteAllBytes(mdb, new byte[0]);
            using (var connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + mdb))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    foreach (var statement in Statements(script))
                    {
                        using (var command = new OleDbCommand(statement.Value, connection, transaction))
                        {
                            try
                            {
                                command.ExecuteNonQuery();
                            }
                            catch (OleDbException e)
                            {
                                throw new Exception(script + "(" + statement.Key + "): error: " + e.Message, e);
                            }
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>The statements of a script, each with the line it starts on.</summary>
        private static IEnumerable<KeyValuePair<int, string>> Statements(string script)
        {
            var statement = new StringBuilder();
            int start = 0;
            int number = 0;
            foreach (var whole in File.ReadAllLines(script, Encoding.UTF8))
            {
                number++;
                var line = WithoutComment(whole);
                if (statement.Length == 0)
                {
                    if (line.Trim().Length == 0)
                        continue;
                    start = number;
                }
                statement.AppendLine(line);
                if (line.TrimEnd().EndsWith(";"))
                {
                    yield return new KeyValuePair<int, string>(start, statement.ToString());
                    statement.Clear();
                }
            }
            if (statement.ToString().Trim().Length > 0)
                yield return new KeyValuePair<int, string>(start, statement.ToString());
        }

        /// <summary>The line up to a "--" that is not inside a '…' or "…" string.</summary>
        private static string WithoutComment(string line)
        {
            char quote = '\0';
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                }
                else if (c == '\'' || c == '"')
                {
                    quote = c;
                }
                else if (c == '-' && i + 1 < line.Length && line[i + 1] == '-')
                {
                    return line.Substring(0, i);
                }
            }
            return line;
        }
    }
}
