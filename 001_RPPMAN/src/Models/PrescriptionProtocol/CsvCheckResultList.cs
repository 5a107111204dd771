/*
 * Carries one check message, a result code and its text, and maps it to a CsvCheckResultList
 * element. DispensingResultUnit also uses this class for XML check messages by renaming the
 * element.
 */
using System.Xml.Linq;

namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// CSVチェック結果リスト
    /// </summary>
    public class CsvCheckResultList
    {
        /// <summary>
        /// ResultCodeがＥである場合は、調剤の続行ができません。
        /// </summary>
        public string ResultCode { get; set; }

        /// <summary>
        /// 結果メッセージ
        /// </summary>
        public string ResultMessage { get; set; }

        public CsvCheckResultList()
        {
        }

        public CsvCheckResultList(XElement x)
        {
            Load(x);
        }

        /// <summary>
        /// Both children are required; a missing one throws NullReferenceException.
        /// </summary>
        public void Load(System.Xml.Linq.XElement x)
        {
            ResultCode = x.Element("ResultCode").Value;
            ResultMessage = x.Element("ResultMessage").Value;
        }

        public XElement ToXML()
        {
            // The element name is fixed here, so a caller that needs another name renames the
            // returned element.
            return new XElement("CsvCheckResultList",
                new XElement("ResultCode", this.ResultCode),
                new XElement("ResultMessage", this.ResultMessage)
            );
        }

    }
}
