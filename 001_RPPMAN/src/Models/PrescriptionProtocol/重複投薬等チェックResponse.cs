/*
 * Represents the reply to the 重複投薬等チェック request. LoadMessage accepts files whose names begin with
 * this API id or with EPSsiDMP02res_, sending .err files to LoadError and all others to
 * LoadResult. Load reads the header and, when present, the body, while LoadErrorText builds only a
 * header from error text. ResultList yields the inherited entries, then one Warning entry for each
 * CSV check result in the body. LoadForTest exposes Load so tests can pass in XML directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// EPSsiDMP03res 重複投薬等チェック結果伝文
    /// </summary>
    [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "<保留中>")]
    public class 重複投薬等チェックResponse : ResponseBase
    {
        public override string 外部インターフェース名 => "重複投薬等チェック結果";

        public override string API識別ID => "EPSsiDMP03res";

        public override string 外部IF_ID => "EPS-IF-103";

        /// <summary>
        /// 重複投薬等チェックResponseボディ
        /// </summary>
        public 重複投薬等チェックResponseBody MessageBody { get; set; }

        /// <summary>
        /// Unlike the registration reply, this body is passed to the base class as its
        /// ResponseBody.
        /// </summary>
        protected override ResponseBody MessageBodyBase => this.MessageBody;

        /// <summary>
        /// このResponseから結果情報を読み取り重複投薬等チェックResponseインスタンスを返す。
        /// </summary>
        /// <param name="uri"></param>
        /// <returns>結果情報を含む重複投薬等チェックResponseインスタンス</returns>
        public static 重複投薬等チェックResponse Load(string uri) => Load<重複投薬等チェックResponse>(uri);

        protected override void Load(XElement doc)
        {
            var bodys = doc.Elements();

            this.MessageHeader = new ResponseHeader();
            MessageHeader.Load(doc.Element("MessageHeader"));

            var body = doc.Element("MessageBody");
            if (body != null)
            {
                this.MessageBody = new 重複投薬等チェックResponseBody();
                this.MessageBody.Load(body);
            }
        }

        /// <summary>
        /// Responseファイルを読み取ります。
        /// EPSsiDMP02res_で始まるファイルも読み取ります。
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        protected override bool LoadMessage(string uri)
        {
            // Matching uses only the file name, and each prefix includes the underscore. Example:
            // "EPSsiDMP03res_1.xml" goes to LoadResult and "EPSsiDMP02res_1.err" goes to
            // LoadError. "EPSsiDMP03resX.xml" returns false without being read. The extension test
            // is case-sensitive, so ".ERR" goes to LoadResult.
            if ((Path.GetFileName(uri)?.StartsWith($"{API識別ID}_") ?? false) ||
                (Path.GetFileName(uri)?.StartsWith($"EPSsiDMP02res_") ?? false))
            {
                if (Path.GetExtension(uri) == ".err")
                {
                    return LoadError(uri);
                }
                else
                {
                    return LoadResult(uri);
                }
            }
            return false;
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
                h.Add(this.MessageBody.ToXML());
            }
            return h;
        }

        /// <summary>
        /// テスト用：XMLを読み取りResponseクラスを作成する。
        /// </summary>
        /// <param name="doc"></param>
        public void LoadForTest(XElement doc)
        {
            this.Load(doc);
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

                // Each CSV result becomes a Warning and never an Error, so if these are the only
                // entries, Level() returns Warning. A missing body or list adds nothing.
                var result = this.MessageBody?.CsvCheckResultBody;
                if (result != null)
                {
                    foreach (var item in result)
                    {
                        yield return
                            new ResultItem
                            {
                                Level = ResultItemLevel.Warning,
                                Kind = ResultItemKind.CSV形式,
                                Code = item.ResultCode,
                                Message = item.ResultMessage,
                            };
                    }
                }
            }
        }
    }
}
