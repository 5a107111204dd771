/*
 * Represents the reply to the dispensing result change request. Load reads the header and, when
 * present, one DispensingResultUnit from MessageBody. LoadErrorText builds only a header from
 * error text. ToXML writes the header and unit back, renaming the unit's element to MessageBody.
 * ResultList chains the inherited entries with the unit's own entries.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// EPSsiDIM03res 調剤結果変更結果伝文
    /// </summary>
    [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "<保留中>")]
    public class 調剤結果変更Response : ResponseBase
    {
        public override string 外部インターフェース名 => "調剤結果変更結果";

        public override string API識別ID => "EPSsiDIM03res";

        public override string 外部IF_ID => "EPS-IF-312";

        /// <summary>
        /// 調剤結果変更Responseボディ
        /// </summary>
        public DispensingResultUnit MessageBody { get; set; }

        /// <summary>
        /// Passes the unit to the base class as its ResponseBody, so DispensingResultUnit must be
        /// assignable to ResponseBody.
        /// </summary>
        protected override ResponseBody MessageBodyBase => this.MessageBody;

        public static 調剤結果変更Response Load(string uri) => Load<調剤結果変更Response>(uri);

        protected override void Load(XElement doc)
        {
            var bodys = doc.Elements();

            this.MessageHeader = new ResponseHeader();
            MessageHeader.Load(doc.Element("MessageHeader"));

            var body = doc.Element("MessageBody");
            // A reply without MessageBody leaves the property null, and both ToXML and ResultList
            // check for that.
            if (body != null)
            {
                this.MessageBody = new DispensingResultUnit();
                this.MessageBody.Load(body);
            }
        }

        protected override void LoadErrorText(string text)
        {
            this.MessageHeader = ResponseHeader.FromErrorText(text);
        }

        public override XElement ToXML()
        {
            var h = new XElement("XmlMsg");
            h.Add(this.MessageHeader.ToXML());

            if (this.MessageBody != null)
            {
                // レイアウト上はDispensingResultUnitのXMLだが、DispensingResultUnitは複数の場合があるため
                // 1件に限りBodyに展開して格納する
                var body = this.MessageBody.ToXML();
                // Renaming makes the written element match the name that Load looks for when it
                // reads the reply back.
                body.Name = "MessageBody";

                h.Add(body);
            }
            return h;
        }

        /// <summary>
        /// 基本結果及び業務処理結果のリストを返す。
        /// </summary>
        public override IEnumerable<ResultItem> ResultList
        {
            get
            {
                // Base entries come first and unit entries after them. The iterator is lazy, so it
                // reflects MessageBody as it stands when the list is enumerated, not when it is
                // read.
                foreach (var item in base.ResultList)
                {
                    yield return item;
                }

                if (this.MessageBody != null)
                {
                    foreach (var item in this.MessageBody.ResultList)
                    {
                        yield return item;
                    }
                }
            }
        }
    }
}
