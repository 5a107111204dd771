/*
 * Builds, serializes and parses the request that carries one changed dispensing result together
 * with its id. SendAsync creates an instance, fills it through SetData from the config and the
 * arguments, then hands it to the inherited SendAsyncBase and casts the reply to 調剤結果変更Response.
 * ToXML and Load mirror each other: an XmlMsg root holds a MessageHeader and a MessageBody, and
 * the body holds DispensingResultId plus the result as the string from
 * DispensingXML.ToEncodedString.
 */
using RPPMAN.Models.PrescriptionXML;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// EPSsiDIM03req 調剤結果変更要求伝文
    /// </summary>
    [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "<保留中>")]
    public class 調剤結果変更Request : 資格確認.MessageBase
    {
        public override string 外部インターフェース名 => "調剤結果変更要求";

        public override string API識別ID => "EPSsiDIM03req";

        public override string 外部IF_ID => "EPS-IF-311";

        /// <summary>
        /// メッセージ管理情報
        /// </summary>
        public RequestHeader MessageHeader { get; set; }

        public string DispensingResultId { get; set; }

        public DispensingXML DispensingResult { get; set; }

        /// <summary>
        /// 調剤結果変更要求伝文を送信します。
        /// </summary>
        /// <param name="config"></param>
        /// <param name="dispensingResultId"></param>
        /// <param name="dispensingResult"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static async Task<調剤結果変更Response> SendAsync(ModelInterfaces.IConfig config, string dispensingResultId, DispensingXML dispensingResult, CancellationToken token)
        {
            var req = new 調剤結果変更Request();
            req.SetData(config, dispensingResultId, dispensingResult);
            // The as cast gives null instead of throwing when the base returns some other type.
            return await req.SendAsyncBase(config, token) as 調剤結果変更Response;
        }

        public static 調剤結果変更Request Load(string uri) => LoadResult<調剤結果変更Request>(uri);

        protected override void Load(XElement doc)
        {
            this.MessageHeader = new RequestHeader();
            MessageHeader.Load(doc.Element("MessageHeader"));

            var body = doc.Element("MessageBody");
            this.DispensingResultId = body.Element("DispensingResultId").Value;
            // Both the body and its two child elements must exist, or .Value throws. The text is
            // handed to DecodeParse, which pairs with the ToEncodedString call in ToXML.
            this.DispensingResult = DispensingXML.DecodeParse(body.Element("DispensingResult").Value);
        }

        public override XElement ToXML()
        {
            // MessageHeader and DispensingResult must already be set by SetData or Load, or this
            // method throws.
            var header = this.MessageHeader.ToXML();
            var body = new XElement("MessageBody"
                , new XElement("DispensingResultId", this.DispensingResultId)
                , new XElement("DispensingResult", this.DispensingResult.ToEncodedString()));

            return new XElement("XmlMsg"
                , header
                , body);
        }

        private void SetData(ModelInterfaces.IConfig config, string dispensingResultId, DispensingXML dispensingResult)
        {
            this.MessageHeader = new RequestHeader();
            // Only the institution code is taken from config; the other header fields stay as the
            // new RequestHeader leaves them.
            this.MessageHeader.MedicalInstitutionCode = ModelInterfaces.ConfigExtension.Get医療機関コード(config);

            this.DispensingResultId = dispensingResultId;
            this.DispensingResult = dispensingResult;
        }
    }
}
