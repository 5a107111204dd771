/*
 * Builds, serializes and parses the request that registers one or more dispensing results.
 * SendAsync fills a new instance through SetData, with the institution code from config and the
 * given list, then sends it through the inherited SendAsyncBase and casts the reply to
 * 調剤結果登録Response. ToXML writes each list entry as its own encoded DispensingResult element under
 * MessageBody. Load reads every such element back and decodes each with DispensingXML.DecodeParse.
 */
using RPPMAN.Models.PrescriptionXML;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// EPSsiDIM01req 調剤結果登録要求伝文
    /// </summary>
    [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "<保留中>")]
    public class 調剤結果登録Request : 資格確認.MessageBase
    {
        public override string 外部インターフェース名 => "調剤結果登録要求";

        public override string API識別ID => "EPSsiDIM01req";

        public override string 外部IF_ID => "EPS-IF-307";

        /// <summary>
        /// メッセージ管理情報
        /// </summary>
        public RequestHeader MessageHeader { get; set; }

        /// <summary>
        /// SetData stores the caller's sequence as given, so ToXML enumerates that sequence; Load
        /// stores a List it has built.
        /// </summary>
        public IEnumerable<DispensingXML> DispensingResultList { get; set; }

        /// <summary>
        /// 調剤結果登録要求伝文を送信します
        /// </summary>
        /// <param name="config"></param>
        /// <param name="dispensingResultList"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static async Task<調剤結果登録Response> SendAsync(ModelInterfaces.IConfig config, IEnumerable<DispensingXML> dispensingResultList, CancellationToken token)
        {
            var req = new 調剤結果登録Request();
            req.SetData(config, dispensingResultList);
            return await req.SendAsyncBase(config, token) as 調剤結果登録Response;
        }

        public static 調剤結果登録Request Load(string uri) => LoadResult<調剤結果登録Request>(uri);

        protected override void Load(XElement doc)
        {
            this.MessageHeader = new RequestHeader();
            MessageHeader.Load(doc.Element("MessageHeader"));

            var body = doc.Element("MessageBody");
            // ToList runs every DecodeParse call now, so any exception from decoding surfaces
            // during Load. A body with no DispensingResult elements gives an empty list, while a
            // missing MessageBody throws.
            this.DispensingResultList = body.Elements("DispensingResult").Select(y =>
            {
                return DispensingXML.DecodeParse(y.Value);
            }).ToList();
        }

        public override XElement ToXML()
        {
            var header = this.MessageHeader.ToXML();

            var body = new XElement("MessageBody");
            // An empty list writes an empty MessageBody element, and a null list throws here.
            foreach (var item in this.DispensingResultList)
            {
                body.Add(new XElement("DispensingResult", item.ToEncodedString()));
            }

            return new XElement("XmlMsg"
                , header
                , body);
        }

        private void SetData(ModelInterfaces.IConfig config, IEnumerable<DispensingXML> dispensingResultList)
        {
            this.MessageHeader = new RequestHeader();
            this.MessageHeader.MedicalInstitutionCode = ModelInterfaces.ConfigExtension.Get医療機関コード(config);

            this.DispensingResultList = dispensingResultList;
        }
    }
}
