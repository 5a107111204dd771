/*
 * Builds and parses the request that cancels a registered dispensing result, identified by its
 * dispensing result ID. SendAsync and Create both fill a new instance through SetData, which sets
 * the ID and a header carrying the institution code from config. SendAsync sends the message and
 * casts the reply to 調剤結果取消Response, while Create returns the string from MessageBase.Create.
 * ToXML writes the header and the ID, and Load reads them back.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.資格確認;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace RPPMAN.Models.PrescriptionProtocol
{
    public class 調剤結果取消Request : MessageBase
    {
        public override string 外部インターフェース名 => "調剤結果取消要求";
        public override string API識別ID => "EPSsiDIM02req";
        public override string 外部IF_ID => "EPS-IF-309";
        public RequestHeader MessageHeader { get; set; }
        public string DispensingResultId { get; set; }

        public static async Task<調剤結果取消Response> SendAsync(IConfig config, string dispensingResultId, CancellationToken token)
        {
            var msg = new 調剤結果取消Request();
            msg.SetData(config, dispensingResultId);
            // The as cast yields null when the reply is not a 調剤結果取消Response.
            return await msg.SendAsyncBase(config, token) as 調剤結果取消Response;
        }

        public static 調剤結果取消Request Load(string uri)
        {
            return MessageBase.LoadResult<調剤結果取消Request>(uri);
        }

        public static string Create(IConfig config, string dispensingResutlId)
        {
            return MessageBase.Create<調剤結果取消Request>(config, x => x.SetData(config, dispensingResutlId));
        }
        public override XElement ToXML()
        {
            var header = MessageHeader.ToXML();

            var body = new XElement("MessageBody",
                new XElement("DispensingResultId", DispensingResultId)
                );

            return new XElement("XmlMsg", header, body);
        }

        private void SetData(IConfig config, string dispensingResultId)
        {
            MessageHeader = new RequestHeader
            {
                MedicalInstitutionCode = config.Get医療機関コード()
            };
            this.DispensingResultId = dispensingResultId;
        }

        protected override void Load(XElement doc)
        {
            MessageHeader = new RequestHeader();
            MessageHeader.Load(doc.Element("MessageHeader"));

            var body = doc.Element("MessageBody");
            // A missing DispensingResultId element throws NullReferenceException rather than
            // leaving the ID null.
            DispensingResultId = body.Element("DispensingResultId").Value;
        }
    }
}
