/*
 * Builds and parses the request that fetches one dispensed electronic prescription by its
 * dispensing result ID. SendAsync fills a new instance through SetData and sends it, Create fills
 * one for MessageBase.Create, and Load reads the header and the single ID back from XML.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.資格確認;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace RPPMAN.Models.PrescriptionProtocol
{
    public class 調剤済み電子処方箋取得Request : MessageBase
    {
        public override string 外部インターフェース名 => "調剤済み電子処方箋要求（調剤結果ID）";
        public override string API識別ID => "EPSsiDIM08req";
        public override string 外部IF_ID => "EPS-IF-316";
        public RequestHeader MessageHeader { get; set; }
        public string DispensingResultId { get; set; }

        public static async Task<調剤済み電子処方箋取得Response> SendAsync(IConfig config, string dispensingResultId, CancellationToken token)
        {
            var msg = new 調剤済み電子処方箋取得Request();
            msg.SetData(config, dispensingResultId);
            // Null comes back if the reply is of a type other than 調剤済み電子処方箋取得Response.
            return await msg.SendAsyncBase(config, token) as 調剤済み電子処方箋取得Response;
        }

        public static string Create(IConfig config, string dispensingResultId)
        {
            return MessageBase.Create<調剤済み電子処方箋取得Request>(config, x => x.SetData(config, dispensingResultId));
        }
        public override XElement ToXML()
        {
            var header = MessageHeader.ToXML();

            // The ID is written as given; a null ID yields an empty element.
            var body = new XElement("MessageBody",
                new XElement("DispensingResultId", DispensingResultId)
                );

            return new XElement("XmlMsg", header, body);
        }

        /// <summary>
        /// Each call replaces the header with one holding the institution code from config.
        /// </summary>
        private void SetData(IConfig config, string dispensingResultId)
        {
            MessageHeader = new RequestHeader
            {
                MedicalInstitutionCode = config.Get医療機関コード()
            };
            this.DispensingResultId = dispensingResultId;
        }

        public static 調剤済み電子処方箋取得Request Load(string uri)
        {
            return MessageBase.LoadResult<調剤済み電子処方箋取得Request>(uri);
        }

        protected override void Load(XElement doc)
        {
            MessageHeader = new RequestHeader();
            MessageHeader.Load(doc.Element("MessageHeader"));

            var body = doc.Element("MessageBody");
            // DispensingResultId is required on load, and its absence throws
            // NullReferenceException.
            DispensingResultId = body.Element("DispensingResultId").Value;
        }
    }
}
