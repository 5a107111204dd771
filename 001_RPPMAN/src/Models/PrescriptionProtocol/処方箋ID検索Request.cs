/*
 * Builds and parses the pharmacy-side prescription ID search request. It identifies an insured
 * person by insurer number, card symbol, identification number and branch number, and can narrow
 * the search to a range of issue dates. SendAsync fills a new instance from a person record and
 * hands it to SendAsyncBase, while Create fills one from explicit values for MessageBase.Create;
 * both go through the same private SetData. ToXML writes the header and a body in which the
 * insurer and identification numbers are always present and the other fields appear only when
 * non-null, and Load reads the same layout back.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.資格確認;
using System;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace RPPMAN.Models.PrescriptionProtocol
{
    public class 処方箋ID検索Request : MessageBase
    {
        public override string 外部インターフェース名 => "処方箋ID検索要求（薬局）";
        public override string API識別ID => "EPSsiPIR13req";
        public override string 外部IF_ID => "EPS-IF-320";
        public RequestHeader MessageHeader { get; set; }
        public string InsurerNumber { get; set; }
        public string InsuredCardSymbol { get; set; }
        public string InsuredIdentificationNumber { get; set; }
        public string InsuredBranchNumber { get; set; }
        public DateTime? IssueDateFrom { get; set; }
        public DateTime? IssueDateTo { get; set; }

        /// <summary>
        /// The person overload never sets a date range, so a search started here carries no
        /// IssueDateFrom or IssueDateTo. The as cast yields null if SendAsyncBase returns something
        /// other than a 処方箋ID検索Response.
        /// </summary>
        public static async Task<処方箋ID検索Response> SendAsync(IConfig config, IPersonModelBase person, System.Threading.CancellationToken token)
        {
            var msg = new 処方箋ID検索Request();
            msg.SetData(config, person);
            return await msg.SendAsyncBase(config, token) as 処方箋ID検索Response;
        }

        public static string Create
        (
            IConfig config,
            string insurerNumber,
            string insuredCardSymbol,
            string insuredIdentificationNumber,
            string insuredBranchNumber,
            DateTime? issueDateFrom,
            DateTime? issueDateTo
        )
        {
            return MessageBase.Create<処方箋ID検索Request>(config, x => x.SetData(config, insurerNumber, insuredCardSymbol, insuredIdentificationNumber, insuredBranchNumber, issueDateFrom, issueDateTo));
        }

        public override XElement ToXML()
        {
            // The culture is given a Gregorian calendar so that yyyy in the date strings below is
            // taken from that calendar. Each date becomes eight digits, year then month then day,
            // with no separators.
            var culture = new System.Globalization.CultureInfo("ja-JP", true);
            culture.DateTimeFormat.Calendar = new System.Globalization.GregorianCalendar();

            var header = MessageHeader.ToXML();

            var body = new XElement("MessageBody");
            // This element is written even when the value is null, in which case it comes out
            // empty rather than being left out.
            body.Add(new XElement("InsurerNumber", InsurerNumber));
            if (InsuredCardSymbol != null)
                body.Add(new XElement("InsuredCardSymbol", InsuredCardSymbol));
            body.Add(new XElement("InsuredIdentificationNumber", InsuredIdentificationNumber));
            if (InsuredBranchNumber != null)
                body.Add(new XElement("InsuredBranchNumber", InsuredBranchNumber));
            if (IssueDateFrom != null)
                body.Add(new XElement("IssueDateFrom", IssueDateFrom.Value.ToString("yyyyMMdd", culture)));
            if (IssueDateTo != null)
                body.Add(new XElement("IssueDateTo", IssueDateTo.Value.ToString("yyyyMMdd", culture)));

            return new XElement("XmlMsg", header, body);
        }

        private void SetData
        (
            IConfig config,
            string insurerNumber,
            string insuredCardSymbol,
            string insuredIdentificationNumber,
            string insuredBranchNumber,
            DateTime? issueDateFrom,
            DateTime? issueDateTo
        )
        {
            // A new header is made on every call, carrying the medical institution code read from
            // config.
            MessageHeader = new RequestHeader
            {
                MedicalInstitutionCode = config.Get医療機関コード()
            };
            this.InsurerNumber = insurerNumber;
            this.InsuredCardSymbol = insuredCardSymbol;
            this.InsuredIdentificationNumber = insuredIdentificationNumber;
            this.InsuredBranchNumber = insuredBranchNumber;
            this.IssueDateFrom = issueDateFrom;
            this.IssueDateTo = issueDateTo;
        }

        private void SetData(IConfig config, IPersonModelBase person)
        {
            SetData(config, person.保険者番号, person.被保険者記号, person.被保険者番号, person.枝番, null, null);
        }

        public static 処方箋ID検索Request Load(string uri)
        {
            return MessageBase.LoadResult<処方箋ID検索Request>(uri);
        }

        protected override void Load(XElement doc)
        {
            MessageHeader = new RequestHeader();
            MessageHeader.Load(doc.Element("MessageHeader"));

            var body = doc.Element("MessageBody");

            // Required elements are read with .Value directly, so a message lacking InsurerNumber
            // or InsuredIdentificationNumber throws NullReferenceException. The optional ones use
            // ?. and stay null when absent.
            InsurerNumber = body.Element("InsurerNumber").Value;
            InsuredCardSymbol = body.Element("InsuredCardSymbol")?.Value;
            InsuredIdentificationNumber = body.Element("InsuredIdentificationNumber").Value;
            InsuredBranchNumber = body.Element("InsuredBranchNumber")?.Value;
            IssueDateFrom = Parse.OptionDate(body.Element("IssueDateFrom")?.Value);
            IssueDateTo = Parse.OptionDate(body.Element("IssueDateTo")?.Value);
        }
    }
}
