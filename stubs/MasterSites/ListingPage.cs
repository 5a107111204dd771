// stubs/MasterSites: the listing pages of the stand-in download sites (see SiteServer.cs), in the
// structure that RPPMAN's parsers read with HtmlAgilityPack.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace MasterSites
{
    /// <summary>
    /// A folder's listing page. Its page.txt holds lines "key=value" ('#' starts a comment):
    /// <list type="bullet">
    /// <item>layout: <c>rows</c> (診療報酬情報提供サービス: one table row per file, the third cell the
    /// file's date as a 和暦 date, the last link the file, its text the label), <c>table</c>
    /// (支払基金: one table whose header cell is the heading, a link per file) or <c>items</c>
    /// (photo vendor: a div class="item" per file with the link inside an h3);</item>
    /// <item>charset: the page's encoding, sent in the Content-Type header (default UTF-8;
    /// Windows-31J is code page 932);</item>
    /// <item>heading: the page's heading, also the table's header cell.</item>
    /// </list>
    /// Every other file below the folder is listed, ordered by path: its label is the name of the
    /// folder it sits in below the page folder, or its own name when it sits in the page folder;
    /// its date is its last write time; its link is the absolute URL path of the file.
    /// </summary>
    public sealed class ListingPage
    {
        public const string FileName = "page.txt";

        private string layout = "rows";
        private string charset = "UTF-8";
        private string heading = "";

        public static ListingPage Load(string folder)
        {
            var page = new ListingPage();
            foreach (string raw in File.ReadAllLines(Path.Combine(folder, FileName), Encoding.UTF8))
            {
                string line = raw.Split('#')[0].Trim();
                int eq = line.IndexOf('=');
                if (eq < 0)
                    continue;
                string key = line.Substring(0, eq).Trim();
                string value = line.Substring(eq + 1).Trim();
                switch (key)
                {
                    case "layout":
                        if (value != "rows" && value != "table" && value != "items")
                            throw new InvalidDataException($"{FileName}: unknown layout '{value}'");
                        page.layout = value;
                        break;
                    case "charset":
                        page.charset = value;
                        break;
                    case "heading":
                        page.heading = value;
                        break;
                    default:
                        throw new InvalidDataException($"{FileName}: unknown key '{key}'");
                }
            }
            return page;
        }

        public string ContentType => $"text/html; charset={this.charset}";

        private Encoding Encoding => string.Equals(this.charset, "Windows-31J", StringComparison.OrdinalIgnoreCase)
            ? Encoding.GetEncoding(932)
            : Encoding.GetEncoding(this.charset);

        /// <summary>
        /// The page of a folder, encoded in its charset. urlPathOf gives the absolute URL path of a
        /// file.
        /// </summary>
        public byte[] Render(string folder, Func<string, string> urlPathOf)
        {
            var html = new StringBuilder();
            html.Append("<!DOCTYPE html>\n<html lang=\"ja\">\n<head>\n");
            html.Append($"<meta charset=\"{Html(this.charset)}\">\n<title>{Html(this.heading)}</title>\n</head>\n<body>\n");
            html.Append($"<h1>{Html(this.heading)}</h1>\n");
            var entries = Entries(folder).ToArray();
            switch (this.layout)
            {
                case "rows":
                    html.Append("<table>\n<tr><th>マスター</th><th>ファイル名</th><th>掲載日</th><th>ダウンロード</th></tr>\n");
                    foreach (var (label, file) in entries)
                    {
                        html.Append($"<tr><td>{Html(label)}</td><td>{Html(Path.GetFileName(file))}</td>"
                            + $"<td>{Html(和暦(File.GetLastWriteTime(file)))}</td>"
                            + $"<td><a href=\"{Html(urlPathOf(file))}\">{Html(label)}</a></td></tr>\n");
                    }
                    html.Append("</table>\n");
                    break;
                case "table":
                    html.Append($"<table>\n<tr><th>{Html(this.heading)}</th><th>掲載日</th><th>サイズ</th></tr>\n");
                    foreach (var (label, file) in entries)
                    {
                        html.Append($"<tr><td><a href=\"{Html(urlPathOf(file))}\">{Html(label)}</a></td>"
                            + $"<td>{File.GetLastWriteTime(file):yyyy/MM/dd}</td><td>{new FileInfo(file).Length}</td></tr>\n");
                    }
                    html.Append("</table>\n");
                    break;
                case "items":
                    foreach (var (label, file) in entries)
                    {
                        html.Append($"<div class=\"item\">\n<h3><a href=\"{Html(urlPathOf(file))}\">{Html(label)}</a></h3>\n"
                            + $"<p>{File.GetLastWriteTime(file):yyyy/MM/dd} {new FileInfo(file).Length}</p>\n</div>\n");
                    }
                    break;
            }
            html.Append("</body>\n</html>\n");
            return this.Encoding.GetBytes(html.ToString());
        }

        /// <summary>
        /// The files below a page folder with their labels, ordered by path.
        /// </summary>
        private static IEnumerable<(string Label, string File)> Entries(string folder)
        {
            string prefix = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Directory.GetFiles(prefix, "*", SearchOption.AllDirectories)
                .Select(Path.GetFullPath)
                .Where(file => file != prefix + FileName)
                .OrderBy(file => file, StringComparer.Ordinal)
                .Select(file => (file.Substring(prefix.Length).Split(Path.DirectorySeparatorChar)[0], file));
        }

        /// <summary>
        /// A date as the pages of 診療報酬情報提供サービス write it, e.g. 令和7年6月1日.
        /// </summary>
        private static string 和暦(DateTime date)
        {
            var culture = new CultureInfo("ja-JP");
            culture.DateTimeFormat.Calendar = new JapaneseCalendar();
            return date.ToString("ggy年M月d日", culture);
        }

        /// <summary>
        /// Escapes only the characters HTML reserves: the parsers read InnerText, which leaves
        /// character references such as &amp;#21307; undecoded, so Japanese text goes as it is.
        /// </summary>
        private static string Html(string text) => text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
    }
}
