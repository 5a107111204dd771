/*
 * Models the duplicate-medication check response body, which adds two optional sections to the
 * common body. Load reads the shared fields through the base class, then the CheckResultBody
 * section and each CsvCheckResultList entry. ToXML mirrors this: it starts from the base element
 * and appends whichever sections are set.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Linq;

namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// 重複投薬等チェックResponseボディ
    /// </summary>
    [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "<保留中>")]
    public class 重複投薬等チェックResponseBody : ResponseBody
    {
        public CheckResultBody CheckResultBody { get; set; }

        public IEnumerable<CsvCheckResultList> CsvCheckResultBody { get; set; }

        public override void Load(XElement x)
        {
            // The base load runs first, so the shared result fields are filled before the check
            // sections are read.
            base.Load(x);

            // Both child sections are optional; an absent section leaves its property null, and
            // ToXML then leaves it out.
            var teiCheck = x.Element("CheckResultBody");
            if (teiCheck != null)
            {
                this.CheckResultBody = new CheckResultBody();
                this.CheckResultBody.Load(teiCheck);
            }

            teiCheck = x.Element("CsvCheckResultBody");
            if (teiCheck != null)
            {
                // ToList reads the entries now. A section with no entries gives an empty list, so
                // ToXML still writes an empty CsvCheckResultBody element.
                this.CsvCheckResultBody = teiCheck.Elements("CsvCheckResultList").Select(y => new CsvCheckResultList(y)).ToList();
            }
        }

        public override XElement ToXML()
        {
            // The sections are appended after the base content, so in the output they follow the
            // common body fields.
            var body = base.ToXML();

            if (this.CheckResultBody != null)
            {
                body.Add(this.CheckResultBody.ToXML());
            }
            if (this.CsvCheckResultBody != null)
            {
                var checks = new XElement("CsvCheckResultBody");
                foreach (var item in this.CsvCheckResultBody)
                {
                    checks.Add(item.ToXML());
                }
                body.Add(checks);
            }
            return body;
        }
    }
}
