/*
 * Loads two Shift_JIS CSV tables into static lists and lookup maps on a background thread, then
 * answers lookups by drug price code or by name: the generic-name prescription master and the
 * exception-code item table. StartLoading starts the loader thread. Every public query first calls
 * WaitLoading, which starts loading if nothing has yet and blocks on the shared wait handle until
 * the thread signals. Both readers find a header row by its first cell and read the rows after it
 * through the Fields column-name indexer. Code lookups try the exception map before the main map.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.VisualBasic.FileIO;
using RPPMAN;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Models
{
    public class C一般名処方マスタ : I一般名処方マスタ
    {
        /// <summary>
        /// Main master rows in file order. m_codemap keys them by the first nine characters of
        /// 一般名コード, so a later row with the same prefix replaces the earlier one in the map, while
        /// both stay in the list.
        /// </summary>
        private static List<C一般名処方マスタ> m_list;
        private static Dictionary<string, C一般名処方マスタ> m_codemap;

        /// <summary>
        /// Exception-table rows, keyed by the full 薬価基準収載医薬品コード column rather than a shortened
        /// code.
        /// </summary>
        private static List<C一般名処方マスタ> m_例外品目list;
        private static Dictionary<string, C一般名処方マスタ> m_例外品目codemap;

        /// <summary>
        /// Non-null only while a load is running: the loader thread signals it and then clears it.
        /// </summary>
        private static EventWaitHandle m_wait;

        public string 区分 { get; private set; }
        public string 一般名コード { get; private set; }
        public string 一般名処方の記載例 { get; private set; }
        public string 成分名 { get; private set; }
        public string 規格 { get; private set; }
        public string 同一剤形_規格内の最低薬価 { get; private set; }
        public string 備考 { get; private set; }

        /// <summary>
        /// Display name: the standard notation with every "【般】" marker removed. FromName compares
        /// against both this and the full notation.
        /// </summary>
        public string 名称 { get { return 一般名処方の記載例.Replace("【般】", ""); } }

        public static void StartLoading()
        {
            if (m_wait != null)
            {
                return;
            }
            // Opening and at once disposing the reader makes a missing or unreadable master file
            // throw here, on the calling thread, before the wait handle or thread is created.
            using (var reader = new StreamReader(Util.GetDataDirectory() + "一般名処方マスタ.csv", Encoding.GetEncoding("Shift_JIS")))
            {
            }
            m_wait = new EventWaitHandle(false, EventResetMode.ManualReset);
            var th = new Thread(() =>
            {
                // The collections are assigned inside the thread, so m_list becomes non-null
                // before reading ends. WaitLoading therefore uses m_wait, not m_list, to tell
                // whether loading has finished.
                m_list = new List<C一般名処方マスタ>();
                m_codemap = new Dictionary<string, C一般名処方マスタ>();
                m_例外品目list = new List<C一般名処方マスタ>();
                m_例外品目codemap = new Dictionary<string, C一般名処方マスタ>();
                一般名処方マスタ読み込み();
                例外コード品目対照表読み込み();
                m_wait.Set();
                m_wait = null;
            });
            th.Start();
        }

        static void WaitLoading()
        {
            if (m_list == null)
            {
                StartLoading();
            }
            // Copying the handle to a local keeps it usable even if the loader clears m_wait
            // between the null check and WaitOne.
            var wait = m_wait;
            if (wait != null)
            {
                wait.WaitOne();
            }
        }

        static void 一般名処方マスタ読み込み()
        {
            using (var parser = new TextFieldParser(Util.GetDataDirectory() + "一般名処方マスタ.csv", Encoding.GetEncoding("Shift_JIS")))
            {
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(",");
                Dictionary<string, int> header = null;
                while (!parser.EndOfData)
                {
                    string[] fields = parser.ReadFields();
                    // Rows before the one whose first cell is "区分" are skipped. That row becomes
                    // the header, mapping each non-empty column name to its index.
                    if (header == null)
                    {
                        if (fields[0] == "区分")
                        {
                            header = fields.Select((name, index) => new { name, index })
                                .Where(x => !string.IsNullOrEmpty(x.name)).ToDictionary(x => x.name, x => x.index);
                        }
                    }
                    else
                    {
                        var data = new C一般名処方マスタ(new Fields(fields, header));
                        // Codes shorter than seven characters go into neither the list nor the
                        // map.
                        if (data.一般名コード.Length >= 7)
                        {
                            m_list.Add(data);

                            var codeseed = data.一般名コード.Length > 9 ? data.一般名コード.Substring(0, 9) : data.一般名コード; // 薬価コードは10文字ですが、後発のコードによって旧コードが異なる可能性がある（1桁が5とか）ので決め打ちで9桁までで比較する
                            // For a ten-character code "ABCDEFGHIJ" the key is "ABCDEFGHI". Codes
                            // of seven to nine characters are used whole.
                            m_codemap[codeseed] = data;
                        }
                    }
                }
            }
        }

        static void 例外コード品目対照表読み込み()
        {
            // These keep the group values of the last row that had a non-empty 区分. Continuation
            // rows inherit 区分, code, notation, ingredient and strength from it, but take 薬価 and 備考
            // from their own row.
            string 区分 = null;
            string 一般名コード = null;
            string 一般名処方の標準的な = null;
            string 成分名 = null;
            string 規格 = null;
            using (var parser = new TextFieldParser(Util.GetDataDirectory() + "例外コード品目対照表.csv", Encoding.GetEncoding("Shift_JIS")))
            {
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(",");
                Dictionary<string, int> header = null;
                while (!parser.EndOfData)
                {
                    string[] fields = parser.ReadFields();
                    if (header == null)
                    {
                        if (fields[0] == "区分")
                        {
                            header = fields.Select((name, index) => new { name, index })
                                .Where(x => !string.IsNullOrEmpty(x.name)).ToDictionary(x => x.name, x => x.index);
                        }
                    }
                    else
                    {
                        var data = new Fields(fields, header);
                        if (!string.IsNullOrEmpty(data["区分"]))
                        {
                            区分 = data["区分"];
                            一般名コード = data["一般名コード"];
                            一般名処方の標準的な = data["一般名処方の標準的な記載"];
                            成分名 = data["成分名"];
                            規格 = data["規格"];
                        }
                        var m = new C一般名処方マスタ()
                        {
                            区分 = 区分,
                            一般名コード = 一般名コード,
                            一般名処方の記載例 = 一般名処方の標準的な,
                            成分名 = 成分名,
                            規格 = 規格,
                            同一剤形_規格内の最低薬価 = data["薬価"],
                            備考 = data["備考"],
                        };
                        if (m.一般名コード.Length >= 7)
                        {
                            m_例外品目list.Add(m);

                            var codeseed = data["薬価基準収載医薬品コード"];
                            m_例外品目codemap[codeseed] = m;
                        }
                    }
                }
            }

        }

        private class Fields
        {
            private readonly string[] data;
            private readonly Dictionary<string, int> headers;
            internal Fields(string[] data, Dictionary<string, int> headers)
            {
                this.data = data;
                this.headers = headers;
            }
            /// <summary>
            /// A name missing from the header throws from the dictionary lookup. A known column
            /// past the end of a short row reads as an empty string.
            /// </summary>
            internal string this[string name]
            {
                get
                {
                    var index = headers[name];
                    if (index < 0 || index >= data.Length)
                    {
                        return "";
                    }
                    return data[index];
                }
            }
        }

        C一般名処方マスタ() { }

        C一般名処方マスタ(Fields fields)
        {
            区分 = fields["区分"];
            一般名コード = fields["一般名コード"];
            一般名処方の記載例 = fields["一般名処方の標準的な記載"];
            成分名 = fields["成分名"];
            規格 = fields["規格"];
            同一剤形_規格内の最低薬価 = fields["同一剤形・規格内の最低薬価"];
            備考 = fields["備考"];
        }

        /// <summary>
        /// Returns null for a null or empty code, or when neither map matches. The exception map is
        /// tried with the code exactly as given. Otherwise the code is cut to nine characters to
        /// fit the main map's keys, so codes that differ only in the tenth character resolve to the
        /// same entry.
        /// </summary>
        public static C一般名処方マスタ From薬価基準コード(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }

            WaitLoading();

            C一般名処方マスタ 現ければ = null;
            if (m_例外品目codemap.TryGetValue(str, out 現ければ))
            {
                return 現ければ;
            }

            if (str.Length > 9)
            {
                str = str.Substring(0, 9); // 薬価コードは10文字ですが、後発のコードによって旧コードが異なる可能性がある（1桁が5とか）ので決め打ちで9桁までで比較する
            }
            m_codemap.TryGetValue(str, out 現ければ);
            return 現ければ;
        }

        /// <summary>
        /// Linear scan that returns the first main-master row, in file order, whose 名称 or full
        /// notation equals the name under the current culture, ignoring case, hiragana/katakana and
        /// full/half width. Exception-table rows are not searched.
        /// </summary>
        public static C一般名処方マスタ FromName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            WaitLoading();

            // 表記ゆれを超える機能を実装できませんので、検索方法はあいまいにしました
            var ci = CultureInfo.CurrentCulture.CompareInfo;
            foreach (var data in m_list)
            {
                if (ci.Compare(data.名称, name, CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth) == 0)
                {
                    return data;
                }
                if (ci.Compare(data.一般名処方の記載例, name, CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth) == 0)
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// Because this is an iterator, WaitLoading runs on the first MoveNext rather than at the
        /// call. Only main-master rows are yielded.
        /// </summary>
        public static IEnumerable<C一般名処方マスタ> GetList()
        {
            WaitLoading();

            foreach (var data in m_list)
            {
                yield return data;
            }
        }
    }
}
