/*
 * Represents the reply to the dispensing result registration request. Load uses
 * 調剤結果登録ResponseHeader so that the processing counts are read too, and it builds a
 * 調剤結果登録ResponseBody only when MessageBody is present. ToXML writes the header and, if set, the
 * body back under XmlMsg. ResultList yields the inherited entries, then for each
 * DispensingResultUnit a status entry followed by that unit's own entries.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// EPSsiDIM01res 調剤結果登録結果伝文
    /// </summary>
    [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "<保留中>")]
    public class 調剤結果登録Response : ResponseBase
    {
        public override string 外部インターフェース名 => "調剤結果登録結果";

        public override string API識別ID => "EPSsiDIM01res";

        public override string 外部IF_ID => "EPS-IF-308";

        /// <summary>
        /// 調剤結果登録Responseボディ
        /// </summary>
        public 調剤結果登録ResponseBody MessageBody { get; set; }

        /// <summary>
        /// Gives the base class null rather than the body; the per-unit results reach callers
        /// through the ResultList override below instead.
        /// </summary>
        protected override ResponseBody MessageBodyBase => null;

        /// <summary>
        /// このResponseから結果情報を読み取り調剤結果登録Responseインスタンスを返す。
        /// </summary>
        /// <param name="uri"></param>
        /// <returns>結果情報を含む調剤結果登録Responseインスタンス</returns>
        public static 調剤結果登録Response Load(string uri) => Load<調剤結果登録Response>(uri);

        protected override void Load(XElement doc)
        {
            var bodys = doc.Elements();

            this.MessageHeader = new 調剤結果登録ResponseHeader();
            MessageHeader.Load(doc.Element("MessageHeader"));

            var body = doc.Element("MessageBody");
            if (body != null)
            {
                this.MessageBody = new 調剤結果登録ResponseBody();
                this.MessageBody.Load(body);
            }
        }

        protected override void LoadErrorText(string text)
        {
            // Error text replaces the header with a plain ResponseHeader, so in that case the
            // header has no count properties.
            this.MessageHeader = ResponseHeader.FromErrorText(text);
        }

        public override XElement ToXML()
        {
            var header = new XElement("XmlMsg");
            header.Add(this.MessageHeader.ToXML());

            if (this.MessageBody != null)
            {
                header.Add(this.MessageBody.ToXML());
            }

            return header;
        }

        /// <summary>
        /// 結果情報のリストを返す。
        /// </summary>
        public override IEnumerable<ResultItem> ResultList
        {
            get
            {
                foreach (var item in base.ResultList)
                {
                    yield return item;
                }

                // The null-conditional skips both a missing body and a body whose unit list was
                // never set.
                if (this.MessageBody?.DispensingResultUnit != null)
                {
                    foreach (var unit in this.MessageBody.DispensingResultUnit)
                    {
                        // Only 正常終了 and エラー produce a status entry; any other status adds none.
                        // 正常終了 gives a None-level item with an empty code, and エラー gives an
                        // Error-level item with the unit's code and message. Example: with two
                        // units, one 正常終了 and one エラー, the items are None then Error, so Level()
                        // returns Error.
                        switch (unit.ProcessingResultStatus)
                        {
                            case 処理結果状況.正常終了:
                                yield return new ResultItem
                                {
                                    Level = ResultItemLevel.None,
                                    Kind = ResultItemKind.処理結果状況,
                                    Code = "",
                                    Message = "正常終了",
                                };
                                break;
                            case 処理結果状況.エラー:
                                yield return new ResultItem
                                {
                                    Level = ResultItemLevel.Error,
                                    Kind = ResultItemKind.処理結果状況,
                                    Code = unit.ProcessingResultCode,
                                    Message = unit.ProcessingResultMessage,
                                };
                                break;
                        }

                        // Each unit's own entries follow its status entry, which keeps the results
                        // of one unit together.
                        foreach (var item in unit.ResultList)
                        {
                            yield return item;
                        }
                    }
                }
            }
        }
    }
}
