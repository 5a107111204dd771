/*
 * Converts between a line-oriented text format, read and written as Shift_JIS, and an object model
 * of one claim file holding receipts. Deserializing trims each line, builds a record from it,
 * skips lines that yield no record, and passes each record to a visitor that assembles the model.
 * Serializing walks the model and writes one record per line: header, receipts, then summary. The
 * visitor shares state across visits, so a pharmacy-info record must arrive before any receipt or
 * summary record, which write into the file object it creates.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.RecordInterfaces;
using RPPMAN.Records;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

namespace RPPMAN.Recept
{
    public partial class CYOFormatter : IFormatter
    {
        public object Deserialize(string text)
        {
            using (StringReader reader = new StringReader(text))
            {
                return Deserialize(reader);
            }
        }
        /// <summary>
        /// Disposing the StreamReader also closes the caller's stream.
        /// </summary>
        public object Deserialize(Stream serializationStream)
        {
            using (StreamReader reader = new StreamReader(serializationStream, Encoding.GetEncoding("Shift_JIS")))
            {
                return Deserialize(reader);
            }
        }
        public object Deserialize(TextReader reader)
        {
            var visitor = new DeserializeVisitor();
            for (; ; )
            {
                var line = reader.ReadLine();
                if (line == null)
                    break;
                // Trimming keeps surrounding whitespace out of the record parser; Build returning
                // null marks a line it does not recognize, which is skipped.
                line = line.Trim();
                var record = ReceptRecord.Build(line);
                if (record == null)
                    continue;
                record.Accept(visitor);
            }
            // Null if the input held no pharmacy-info record.
            return visitor.Result;
        }

        private partial class DeserializeVisitor : IReceptRecordVisitor
        {
            private C請求ファイル m_請求ファイル;
            /// <summary>
            /// The receipt most recently started; it is filled within the same visit that creates
            /// it.
            /// </summary>
            private Recept m_recept;
            internal object Result => m_請求ファイル;

            public void Visit(C薬局情報Record record)
            {
                // Each pharmacy-info record replaces the whole file object, so a second one drops
                // any receipts gathered before it.
                m_請求ファイル = new C請求ファイル()
                {
                    審査支払機関 = record.審査支払機関,
                    都道府県 = record.都道府県,
                    薬局コード = record.薬局コード,
                    薬局連絡先名称 = record.薬局連絡先名称,
                    請求年月 = record.請求年月,
                    電話番号 = record.電話番号,
                    ReceptList = new List<Recept>()
                };
            }

            public void Visit(Cレセプト共通Record record)
            {
                m_recept = new Recept()
                {
                    レセプト種別 = record.レセプト種別,
                    調剤年月 = record.調剤年月,
                    氏名 = record.氏名,
                    男女区分 = record.男女区分,
                    生年月日 = record.生年月日,
                    給付割合 = record.給付割合,
                    レセプト特記事項 = record.レセプト特記事項,
                    医療機関名称 = record.医療機関名称_所在地_名称,
                    医療機関所在地 = record.医療機関名称_所在地_所在地,
                    保険医List = new List<Cレセプト共通Record.保険医>(),
                    麻薬免許番号 = record.麻薬免許番号,
                    調剤録番号等 = record.調剤録番号等,
                };
                // The receipt is added before its doctors are copied; the list holds this same
                // object, so the later additions still appear in the file.
                m_請求ファイル.ReceptList.Add(m_recept);
                // Null entries and entries with an empty name are dropped. For example, three
                // slots with only one name filled give one entry.
                foreach (var 保険医 in record.保険医List)
                {
                    if (保険医 == null)
                        continue;
                    if (string.IsNullOrEmpty(保険医.氏名))
                        continue;
                    m_recept.保険医List.Add(保険医);
                }
            }

            /// <summary>
            /// Totals are taken from the record as written, not recomputed from ReceptList.
            /// </summary>
            public void Visit(C調剤報酬請求書Record record)
            {
                m_請求ファイル.総件数 = record.総件数;
                m_請求ファイル.総合計点数 = record.総合計点数;
            }
        }

        public string Serialize(object graph)
        {
            using (var writar = new StringWriter())
            {
                Serialize(writar, graph);
                return writar.ToString();
            }
        }

        public void Serialize(Stream serializationStream, object graph)
        {
            // Disposing the writer flushes the encoded text and closes the caller's stream.
            using (var writer = new StreamWriter(serializationStream, Encoding.GetEncoding("Shift_JIS")))
            {
                Serialize(writer, graph);
            }
        }

        public void Serialize(TextWriter writer, object graph)
        {
            // A whole file writes every record; a lone Recept is written as receipt number 1; any
            // other type throws NotSupportedException.
            if (graph is C請求ファイル 請求ファイル)
            {
                Serialize(writer, 請求ファイル);
                return;
            }
            var recept = graph as Recept;
            if (recept != null)
            {
                Serialize(writer, recept, 1);
                return;
            }
            throw new NotSupportedException();
        }

        private void Serialize(TextWriter writer, C請求ファイル 請求ファイル)
        {
            writer.WriteLine(new C薬局情報Record()
            {
                審査支払機関 = 請求ファイル.審査支払機関,
                都道府県 = 請求ファイル.都道府県,
                薬局コード = 請求ファイル.薬局コード,
                薬局連絡先名称 = 請求ファイル.薬局連絡先名称,
                請求年月 = 請求ファイル.請求年月,
                電話番号 = 請求ファイル.電話番号,
            });
            // With a null list only the header and summary are written. Receipts are numbered by
            // position, 1, 2, 3, and stored numbers are not kept.
            if (請求ファイル.ReceptList != null)
            {
                int レセプト番号 = 1;
                foreach (var recept in 請求ファイル.ReceptList)
                {
                    Serialize(writer, recept, レセプト番号);
                    ++レセプト番号;
                }
            }
            // The summary goes last and carries the object's stored totals, which may differ from
            // the number of receipts written.
            writer.WriteLine(new C調剤報酬請求書Record()
            {
                総件数 = 請求ファイル.総件数,
                総合計点数 = 請求ファイル.総合計点数,
            });
        }

        private void Serialize(TextWriter writer, Recept recept, int レセプト番号)
        {
            // WriteLine(object) writes the record's ToString() text. 保険医List must be non-null,
            // since ToArray is called on it.
            writer.WriteLine(new Cレセプト共通Record()
            {
                レセプト番号 = レセプト番号,
                レセプト種別 = recept.レセプト種別,
                調剤年月 = recept.調剤年月,
                氏名 = recept.氏名,
                男女区分 = recept.男女区分,
                生年月日 = recept.生年月日,
                給付割合 = recept.給付割合,
                レセプト特記事項 = recept.レセプト特記事項,
                医療機関名称_所在地_名称 = recept.医療機関名称,
                医療機関名称_所在地_所在地 = recept.医療機関所在地,
                保険医List = recept.保険医List.ToArray(),
                麻薬免許番号 = recept.麻薬免許番号,
                調剤録番号等 = recept.調剤録番号等,
            });
        }

        public SerializationBinder Binder { get; set; }

        public StreamingContext Context { get; set; }

        public ISurrogateSelector SurrogateSelector { get; set; }
    }

    /// <summary>
    /// In-memory form of one claim file: pharmacy header fields, summary totals and the receipts in
    /// file order.
    /// </summary>
    public class C請求ファイル
    {
        public Enums.審査支払機関コード 審査支払機関 { get; set; }
        public Enums.都道府県コード 都道府県 { get; set; }
        public int 薬局コード { get; set; }
        public string 薬局連絡先名称 { get; set; }
        public DateTime 請求年月 { get; set; }
        public string 電話番号 { get; set; }
        public int 総件数 { get; set; }
        public int 総合計点数 { get; set; }

        /// <summary>
        /// Always a new list after deserializing; may be null when serializing.
        /// </summary>
        public List<Recept> ReceptList { get; set; }
    }

    public class Recept
    {
        public Iレセプト種別 レセプト種別 { get; set; }
        public DateTime 調剤年月 { get; set; }
        public string 氏名 { get; set; }
        public Enums.男女区分コード 男女区分 { get; set; }
        public DateTime 生年月日 { get; set; }
        public int? 給付割合 { get; set; }
        public Iレセプト特記事項List レセプト特記事項 { get; set; }
        public string 医療機関名称 { get; set; }
        public string 医療機関所在地 { get; set; }
        public List<Cレセプト共通Record.保険医> 保険医List { get; set; }
        public string 麻薬免許番号 { get; set; }
        public string 調剤録番号等 { get; set; }
    }
}
