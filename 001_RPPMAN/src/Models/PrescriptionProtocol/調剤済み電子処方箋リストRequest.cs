/*
 * Builds and parses the request for the list of dispensed electronic prescriptions between a start
 * timestamp and an end timestamp. SendAsync and Create both fill a new instance through SetData,
 * which stamps a header with the institution code from config. SendAsync then sends the message
 * and casts the reply, while Create hands the instance to MessageBase.Create and returns that
 * string. ToXML and Load are inverses over the same two body elements.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.資格確認;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace RPPMAN.Models.PrescriptionProtocol
{
    public class 調剤済み電子処方箋リストRequest : MessageBase
    {
        public override string 外部インターフェース名 => "調剤済み電子処方箋リスト要求";
        public override string API識別ID => "EPSsiDIM07req";
        public override string 外部IF_ID => "EPS-IF-313";
        public RequestHeader MessageHeader { get; set; }
        /// <summary>
        /// Both bounds are non-nullable, so every request carries a full range.
        /// </summary>
        public DateTime DispensingResultListStartDate { get; set; }
        public DateTime DispensingResultListEndDate { get; set; }

        public static async Task<調剤済み電子処方箋リストResponse> SendAsync(IConfig config, DateTime dispensingResultListStartDate, DateTime dispensingResultListEndDate, CancellationToken token)
        {
            var msg = new 調剤済み電子処方箋リストRequest();
            msg.SetData(config, dispensingResultListStartDate, dispensingResultListEndDate);
            // Yields null if the reply is not a 調剤済み電子処方箋リストResponse.
            return await msg.SendAsyncBase(config, token) as 調剤済み電子処方箋リストResponse;
        }

        public static string Create(IConfig config, DateTime dispensingResultListStartDate, DateTime dispensingResultListEndDate)
        {
            return MessageBase.Create<調剤済み電子処方箋リストRequest>(config, x => x.SetData(config, dispensingResultListStartDate, dispensingResultListEndDate));
        }
        public override XElement ToXML()
        {
            // Pins the culture to the Gregorian calendar so that yyyy below is a Gregorian year.
            // Each bound becomes fourteen digits: year, month, day, then hour on a 24-hour clock,
            // minute and second.
            var culture = new System.Globalization.CultureInfo("ja-JP", true);
            culture.DateTimeFormat.Calendar = new System.Globalization.GregorianCalendar();

            var header = MessageHeader.ToXML();

            var body = new XElement("MessageBody", 
                new XElement("DispensingResultListStartDate", DispensingResultListStartDate.ToString("yyyyMMddHHmmss", culture)),
                new XElement("DispensingResultListEndDate", DispensingResultListEndDate.ToString("yyyyMMddHHmmss", culture))
                );

            return new XElement("XmlMsg", header, body);
        }

        private void SetData(IConfig config, DateTime dispensingResultListStartDate, DateTime dispensingResultListEndDate)
        {
            MessageHeader = new RequestHeader
            {
                MedicalInstitutionCode = config.Get医療機関コード()
            };
            this.DispensingResultListStartDate = dispensingResultListStartDate;
            this.DispensingResultListEndDate = dispensingResultListEndDate;
        }

        public static 調剤済み電子処方箋リストRequest Load(string uri)
        {
            return MessageBase.LoadResult<調剤済み電子処方箋リストRequest>(uri);
        }

        protected override void Load(XElement doc)
        {
            MessageHeader = new RequestHeader();
            MessageHeader.Load(doc.Element("MessageHeader"));

            var body = doc.Element("MessageBody");
            // Both elements are required here; a missing one throws NullReferenceException before
            // Parse.DateTime is reached.
            DispensingResultListStartDate = Parse.DateTime(body.Element("DispensingResultListStartDate").Value);
            DispensingResultListEndDate = Parse.DateTime(body.Element("DispensingResultListEndDate").Value);
        }
    }
}
