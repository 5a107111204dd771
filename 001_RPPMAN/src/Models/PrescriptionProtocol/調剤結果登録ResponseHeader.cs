/*
 * Extends the response header with three optional counts from the registration reply: processing
 * results, normal completions and errors. Load runs the base header parsing first, then reads each
 * count through Parse.OptionInt, which receives null when the element is absent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// 調剤結果登録Responseヘッダ
    /// </summary>
    [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "<保留中>")]
    public class 調剤結果登録ResponseHeader : ResponseHeader
    {
        public int? NumberOfProcessingResult { get; set; }
        public int? NumberOfNormalProcessing { get; set; }
        public int? NumberOfError { get; set; }

        public override void Load(XElement x)
        {
            base.Load(x);

            NumberOfProcessingResult = Parse.OptionInt(x.Element("NumberOfProcessingResult")?.Value);
            NumberOfNormalProcessing = Parse.OptionInt(x.Element("NumberOfNormalProcessing")?.Value);
            NumberOfError = Parse.OptionInt(x.Element("NumberOfError")?.Value);
        }
    }
}
