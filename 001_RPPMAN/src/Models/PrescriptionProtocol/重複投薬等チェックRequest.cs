/*
 * Builds, serializes and parses the 重複投薬等チェック request. SetData fills the header's institution code
 * from config and stores the text and the two optional flags. SendAsync then sends the instance
 * through the inherited SendAsyncBase. Create instead passes SetData as the initializer to the
 * inherited generic Create and returns that method's string. ToXML Base64-encodes the UTF-8 bytes
 * of DispensingResultInfo and writes each flag only when it has a value, and Load reverses both
 * steps.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// EPSsiDMP03req  重複投薬等チェック要求伝文
    /// </summary>
    [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "<保留中>")]
    public class 重複投薬等チェックRequest : 資格確認.MessageBase
    {
        public override string 外部インターフェース名 => "重複投薬等チェック要求（確定前調剤結果情報）";

        public override string API識別ID => "EPSsiDMP03req";

        public override string 外部IF_ID => "EPS-IF-315";

        /// <summary>
        /// メッセージ管理情報
        /// </summary>
        public RequestHeader MessageHeader { get; set; }

        /// <summary>
        /// 確定前調剤結果情報
        /// </summary>
        public string DispensingResultInfo { get; set; }

        /// <summary>
        /// 同一処方箋発行医療機関チェックフラグ
        /// </summary>
        public 同一処方箋発行医療機関チェックフラグ? SameMedicalInstitutionAlertFlg { get; set; }

        public 口頭同意区分? OralBrowsingConsent { get; set; }

        /// <summary>
        /// 重複投薬等チェック要求伝文を送信します。
        /// </summary>
        /// <param name="config"></param>
        /// <param name="dispensing"></param>
        /// <param name="sameMedical"></param>
        /// <param name="oralBrowsingConsent"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static async Task<重複投薬等チェックResponse> SendAsync(ModelInterfaces.IConfig config, string dispensing, 同一処方箋発行医療機関チェックフラグ? sameMedical, 口頭同意区分? oralBrowsingConsent, CancellationToken token)
        {
            var req = new 重複投薬等チェックRequest();
            req.SetData(config, dispensing, sameMedical, oralBrowsingConsent);
            // Gives null if the reply is not a 重複投薬等チェックResponse.
            return (await req.SendAsyncBase(config, token)) as 重複投薬等チェックResponse;
        }

        /// <summary>
        /// Fills the instance the same way SendAsync does, but returns the string from the base
        /// Create rather than a response.
        /// </summary>
        public static string Create(ModelInterfaces.IConfig config, string dispensing, 同一処方箋発行医療機関チェックフラグ? sameMedical, 口頭同意区分? oralBrowsingConsent) =>
            Create<重複投薬等チェックRequest>(config, x =>
            {
                x.SetData(config, dispensing, sameMedical, oralBrowsingConsent);
            });

        public override XElement ToXML()
        {
            var header = this.MessageHeader.ToXML();
            // The text is sent as Base64 of its UTF-8 bytes, and a null value throws in GetBytes.
            // Example: the text "AB" becomes bytes 41 42, and the element text is "QUI=".
            var dispensingResultInfo = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(this.DispensingResultInfo));

            var body = new XElement("MessageBody"
                , new XElement("DispensingResultInfo", dispensingResultInfo));
            // A flag without a value writes no element at all rather than an empty one. On
            // reading, Load passes null to OptionEnum for a missing element.
            if (this.SameMedicalInstitutionAlertFlg != null)
                body.Add(new XElement("SameMedicalInstitutionAlertFlg", 資格確認.Parse.Format(this.SameMedicalInstitutionAlertFlg.Value)));
            if (this.OralBrowsingConsent != null)
                body.Add(new XElement("OralBrowsingConsent", 資格確認.Parse.Format(this.OralBrowsingConsent.Value)));

            return new XElement("XmlMsg"
                , header
                , body);
        }


        /// <summary>
        /// 要求伝文のデータを設定する。
        /// </summary>
        /// <param name="config"></param>
        /// <param name="dispensing"></param>
        /// <param name="sameMedical"></param>
        /// <param name="oralBrowsingConsent"></param>
        private void SetData(ModelInterfaces.IConfig config, string dispensing, 同一処方箋発行医療機関チェックフラグ? sameMedical, 口頭同意区分? oralBrowsingConsent)
        {
            // Only the institution code is set; the other header fields stay as the new
            // RequestHeader leaves them.
            this.MessageHeader = new RequestHeader()
            {
                MedicalInstitutionCode = ModelInterfaces.ConfigExtension.Get医療機関コード(config),
            };
            this.DispensingResultInfo = dispensing;
            this.SameMedicalInstitutionAlertFlg = sameMedical;
            this.OralBrowsingConsent = oralBrowsingConsent;
        }

        public static 重複投薬等チェックRequest Load(string uri) => LoadResult<重複投薬等チェックRequest>(uri);

        protected override void Load(XElement doc)
        {
            MessageHeader = new RequestHeader();
            MessageHeader.Load(doc.Element("MessageHeader"));

            var body = doc.Element("MessageBody");
            // MessageBody and DispensingResultInfo must exist. Text that is not valid Base64 makes
            // FromBase64String throw a FormatException. Decoding with UTF-8 restores the text that
            // ToXML wrote.
            var bytes = System.Convert.FromBase64String(body.Element("DispensingResultInfo").Value);
            var dispensingResultInfo = Encoding.UTF8.GetString(bytes);
            this.DispensingResultInfo = dispensingResultInfo;

            this.SameMedicalInstitutionAlertFlg = 資格確認.Parse.OptionEnum<同一処方箋発行医療機関チェックフラグ>(body.Element("SameMedicalInstitutionAlertFlg")?.Value);
            this.OralBrowsingConsent = 資格確認.Parse.OptionEnum<口頭同意区分>(body.Element("OralBrowsingConsent")?.Value);
        }
    }
}
