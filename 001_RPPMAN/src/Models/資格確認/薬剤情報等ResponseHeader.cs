/*
 * Holds the header of a medication-information response: an execution timestamp, the echoed
 * request, an optional qualification block, a result code, error text and a character-code
 * identifier. Load reads these by name, and ToXML writes them in a fixed order, leaving out
 * optional parts that are empty.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace RPPMAN.Models.資格確認
{
    public class 薬剤情報等ResponseHeader
    {
        /// <summary>
        /// 処理実行日時
        /// </summary>
        public DateTime ProcessExecutionTime { get; set; }

        /// <summary>
        /// 薬剤情報等RequestInfo
        /// </summary>
        public 薬剤情報等RequestInfo RequestInfo { get; set; }

        public 薬剤情報等QuaInf QuaInf { get; set; }
        
        /// <summary>
        /// 処理結果コード
        /// </summary>
        public 処理結果区分_薬剤診療 ResultCode { get; set; }

        /// <summary>
        /// エラーメッセージID
        /// </summary>
        public string MessageId { get; set; }

        /// <summary>
        /// エラーメッセージ内容
        /// </summary>
        public string MessageContents { get; set; }

        /// <summary>
        /// 文字コード識別
        /// </summary>
        public 文字コード識別 CharacterCodeIdentifier { get; set; }

        public void Load(XElement x) {
            // ProcessExecutionTime, RequestInfo, ResultCode and CharacterCodeIdentifier are
            // required, and a missing one throws.
            ProcessExecutionTime = Parse.DateTime(x.Element("ProcessExecutionTime").Value);
            RequestInfo = new 薬剤情報等RequestInfo();
            RequestInfo.Load(x.Element("RequestInfo"));
            // QuaInf is optional and stays null when absent, and ToXML then leaves it out.
            var quaInf = x.Element("QuaInf");
            if (quaInf != null) {
                this.QuaInf = new 薬剤情報等QuaInf();
                this.QuaInf.Load(quaInf);
            }
            ResultCode = Parse.Enum<処理結果区分_薬剤診療>(x.Element("ResultCode").Value);
            // MessageId and MessageContents become null when absent, which matches ToXML's rule of
            // skipping them when they are null or empty.
            MessageId = x.Element("MessageId")?.Value;
            MessageContents = x.Element("MessageContents")?.Value;
            CharacterCodeIdentifier = Parse.Enum<文字コード識別>(x.Element("CharacterCodeIdentifier").Value);
        }

        public XElement ToXML() {

            // The Gregorian calendar is forced so that the 14-digit "yyyyMMddHHmmss" timestamp
            // uses the Western year.
            var culture = new CultureInfo("ja-JP", true);
            culture.DateTimeFormat.Calendar = new GregorianCalendar();

            // RequestInfo must be non-null here, because its ToXML is called without a guard.
            var m = new XElement("MessageHeader", new XElement("ProcessExecutionTime", ProcessExecutionTime.ToString("yyyyMMddHHmmss", culture)), RequestInfo.ToXML());
            if (QuaInf != null) {
                m.Add(this.QuaInf.ToXML());
            }
            m.Add(new XElement("ResultCode", Parse.Format(ResultCode)));
            if (!string.IsNullOrEmpty(MessageId)) {
                m.Add(new XElement("MessageId", MessageId));
            }
            if (!string.IsNullOrEmpty(MessageContents)) {
                m.Add(new XElement("MessageContents", MessageContents));
            }
            // CharacterCodeIdentifier is always written, even at its default value, because Load
            // requires it.
            m.Add(new XElement("CharacterCodeIdentifier", Parse.Format(CharacterCodeIdentifier)));
            return m;
        }
    }
}
