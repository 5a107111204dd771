/*
 * Extends the common response body with one dispensing result. That result is the CSV file as
 * bytes, the XML and CSV check messages, the signature verification results and an optional
 * signature generation result. Load and ToXML let ResponseBody handle its own part first, then
 * read or append these children. ResultList flattens all of them into ResultItem entries, each
 * with a level, kind, code and message. The XML check messages reuse CsvCheckResultList, which is
 * why ToXML renames their elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// 調剤結果一件
    /// </summary>
    public class DispensingResultUnit : ResponseBody
    {
        /// <summary>
        /// 調剤結果ファイル（CSV形式）
        /// </summary>
        public byte[] DispensingResult { get; set; }

        /// <summary>
        /// XMLチェック結果リスト
        /// </summary>
        public IEnumerable<CsvCheckResultList> XmlCheckResultList { get; set; }

        /// <summary>
        /// CSVチェック結果リスト
        /// </summary>
        public IEnumerable<CsvCheckResultList> CsvCheckResultList { get; set; }

        /// <summary>
        /// 処方箋署名検証結果リスト
        /// </summary>
        public IEnumerable<VerifyResultList> VerifyResultList { get; set; }

        /// <summary>
        /// 電子署名生成結果
        /// </summary>
        public GenerateSignResult GenerateSignResult { get; set; }

        /// <summary>
        /// Empty unit for callers that set the properties before calling ToXML.
        /// </summary>
        public DispensingResultUnit()
        {
        }
        /// <summary>
        /// Goes through the overriding Load, so the ResponseBody part is read as well.
        /// </summary>
        public DispensingResultUnit(XElement x)
        {
            Load(x);
        }

        /// <summary>
        /// The base part is read first from the same element, then the unit's own children.
        /// </summary>
        public override void Load(XElement x)
        {
            base.Load(x);
            // DispensingResult is optional. When present it must be Base64 text, and
            // Convert.FromBase64String throws FormatException otherwise.
            var dr = x.Element("DispensingResult")?.Value;
            this.DispensingResult = dr != null ? System.Convert.FromBase64String(dr) : null;
            // Each repeated element becomes one list entry. None of the three lists is null after
            // Load; an element name that does not appear simply gives an empty list.
            this.XmlCheckResultList = (from y in x.Elements("XmlCheckResultList")
                                       select new CsvCheckResultList(y)).ToList();
            this.CsvCheckResultList = (from y in x.Elements("CsvCheckResultList")
                                       select new CsvCheckResultList(y)).ToList();
            this.VerifyResultList = (from y in x.Elements("VerifyResultList")
                                     select new VerifyResultList(y)).ToList();
            // Stays null when the element is absent, and ResultList then yields no sign item.
            var w = x.Element("GenerateSignResult");
            if (w != null)
            {
                this.GenerateSignResult = new GenerateSignResult(w);
            }
        }

        /// <summary>
        /// Starts from the base element and renames it. Children are then appended in this order:
        /// DispensingResult, XML checks, CSV checks, verification results, sign result. A null list
        /// or value writes nothing.
        /// </summary>
        public override XElement ToXML()
        {
            var x = base.ToXML();
            x.Name = "DispensingResultUnit";

            if (this.DispensingResult != null)
            {
                x.Add(new XElement("DispensingResult", System.Convert.ToBase64String(this.DispensingResult)));
            }
            if (this.XmlCheckResultList != null)
            {
                foreach (var y in this.XmlCheckResultList)
                {
                    var z = y.ToXML();
                    // CsvCheckResultList.ToXML always names its element CsvCheckResultList, so XML
                    // check messages are renamed here to the name Load reads them back from.
                    z.Name = "XmlCheckResultList";
                    x.Add(z);
                }
            }
            if (this.CsvCheckResultList != null)
            {
                foreach (var y in this.CsvCheckResultList)
                {
                    x.Add(y.ToXML());
                }
            }
            if (this.VerifyResultList != null)
            {
                foreach (var y in this.VerifyResultList)
                {
                    x.Add(y.ToXML());
                }
            }
            if (this.GenerateSignResult != null)
            {
                x.Add(this.GenerateSignResult.ToXML());
            }
            return x;
        }

        /// <summary>
        /// ResultList
        /// </summary>
        public IEnumerable<ResultItem> ResultList
        {
            // This is an iterator, so items are built lazily on each enumeration and later changes
            // to the lists show up in the next pass. Items come out in this order: XML checks, CSV
            // checks, verification results, then the sign result.
            get
            {
                if (XmlCheckResultList != null)
                {
                    foreach (var r in XmlCheckResultList)
                    {
                        // A code ending in the letter E maps to エラー, and every other code maps to
                        // 異常. For example, a code ending in W becomes 異常.
                        yield return new ResultItem
                        {
                            Level = r.ResultCode.EndsWith("E") ? ResultItemLevel.エラー : ResultItemLevel.異常,
                            Kind = ResultItemKind.XML形式,
                            Code = r.ResultCode,
                            Message = r.ResultMessage
                        };
                    }
                }
                if (this.CsvCheckResultList != null)
                {
                    foreach (var r in this.CsvCheckResultList)
                    {
                        yield return new ResultItem
                        {
                            Level = r.ResultCode.EndsWith("E") ? ResultItemLevel.エラー : ResultItemLevel.異常,
                            Kind = ResultItemKind.CSV形式,
                            Code = r.ResultCode,
                            Message = r.ResultMessage
                        };
                    }
                }
                if (this.VerifyResultList != null)
                {
                    foreach (var r in this.VerifyResultList)
                    {
                        // The message is SignId, then ：, then Message. When FailureReasons is not
                        // null, each reason follows as key:code:message, joined with ， and wrapped
                        // in （）. For SignId S1, message NG and one reason with K, C and M, the
                        // text is S1：NG（K:C:M）.
                        var s = new StringBuilder();
                        s.Append(r.SignId);
                        s.Append("：");
                        s.Append(r.Message);
                        if (r.FailureReasons != null)
                        {
                            s.Append("（");
                            var w = (from x in r.FailureReasons
                                     select string.Format("{0}:{1}:{2}", x.MessageKey, x.MessageCode, x.Message));
                            var v = string.Join("，", w);
                            s.Append(v);
                            s.Append("）");
                        }
                        yield return new ResultItem
                        {
                            Level = (r.Status == 署名検証ステータス.成功) ? ResultItemLevel.正常 : ResultItemLevel.異常,
                            Kind = ResultItemKind.署名検証,
                            Code = r.Status.ToString(),
                            Message = s.ToString()
                        };
                    }
                }
                if (this.GenerateSignResult != null)
                {
                    // At most one item comes from the sign result, and it uses the same 成功-or-異常
                    // rule as verification.
                    yield return new ResultItem
                    {
                        Level = (this.GenerateSignResult.GenerateSignStatus == 署名生成結果ステータス.成功) ? ResultItemLevel.正常 : ResultItemLevel.異常,
                        Kind = ResultItemKind.署名生成,
                        Code = this.GenerateSignResult.GenerateSignStatus.ToString(),
                        Message = this.GenerateSignResult.GenerateSignMessage,
                    };
                }
            }
        }
    }
}
