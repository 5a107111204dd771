using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace RPPMAN.Models
{
    /// <summary>
    /// Builds the CSV files of the statistics screens: cells are added left to right, NextRow
    /// ends the row, WriteToFile saves the whole table in Shift_JIS with CRLF line ends, as the
    /// spreadsheets the pharmacies open them in expect.
    /// </summary>
    public class CSV
    {
        private readonly List<List<string>> m_rows = new List<List<string>>();
        private List<string> m_current = new List<string>();

        /// <summary>
        /// Null and DBNull give an empty cell; numbers are written without grouping.
        /// </summary>
        public void Add(object value)
        {
            string text;
            if (value == null || value is DBNull)
                text = "";
            else if (value is IFormattable formattable)
                text = formattable.ToString(null, CultureInfo.InvariantCulture);
            else
                text = value.ToString();
            m_current.Add(text);
        }

        /// <summary>
        /// Adds a date cell as yyyy/MM/dd. The stored short dates ("R06/04/01") are converted;
        /// text that is not a date is written as it is.
        /// </summary>
        public void AddDate(object value)
        {
            DateTime date;
            if (value is DateTime dateTime)
                date = dateTime;
            else if (!(value is string text) || !Util.TryParseShortDate(text, out date))
            {
                Add(value);
                return;
            }
            m_current.Add(date.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture));
        }

        public void NextRow()
        {
            m_rows.Add(m_current);
            m_current = new List<string>();
        }

        /// <summary>
        /// A row not ended with NextRow is written too.
        /// </summary>
        public void WriteToFile(string fileName)
        {
            using (var writer = new StreamWriter(fileName, false, Encoding.GetEncoding("Shift_JIS")))
            {
                writer.NewLine = "\r\n";
                writer.Write(ToString());
            }
        }

        public override string ToString()
        {
            var text = new StringBuilder();
            foreach (var row in m_rows)
                AppendRow(text, row);
            if (m_current.Count > 0)
                AppendRow(text, m_current);
            return text.ToString();
        }

        private static void AppendRow(StringBuilder text, List<string> row)
        {
            for (var i = 0; i < row.Count; i++)
            {
                if (i > 0)
                    text.Append(',');
                text.Append(Quote(row[i]));
            }
            text.Append("\r\n");
        }

        /// <summary>
        /// Cells holding a comma, a quote or a line break are quoted, with quotes doubled.
        /// </summary>
        private static string Quote(string cell)
        {
            if (cell.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return cell;
            return "\"" + cell.Replace("\"", "\"\"") + "\"";
        }
    }
}
