/*
 * Holds the outcome of generating an electronic signature, a status and a message. It converts
 * this to and from a GenerateSignResult element, using the shared Parse helpers for the status
 * text.
 */
using System;
using System.Xml.Linq;
using XI = RPPMAN.Models.資格確認;

namespace RPPMAN.Models.PrescriptionProtocol
{
    /// <summary>
    /// 電子署名生成結果
    /// </summary>
    public class GenerateSignResult
    {
        /// <summary>
        /// 生成ステータス
        /// </summary>
        public 署名生成結果ステータス GenerateSignStatus { get; set; }

        /// <summary>
        /// 生成メッセージ
        /// </summary>
        public string GenerateSignMessage { get; set; }

        public GenerateSignResult()
        {
        }
        public GenerateSignResult(XElement x)
        {
            Load(x);
        }
        /// <summary>
        /// Both children are required, and the status text must be one that Parse.Enum accepts for
        /// 署名生成結果ステータス.
        /// </summary>
        public void Load(XElement x)
        {
            GenerateSignStatus = XI.Parse.Enum<署名生成結果ステータス>(x.Element("GenerateSignStatus").Value);
            GenerateSignMessage = x.Element("GenerateSignMessage").Value;
        }

        public XElement ToXML()
        {
            var x = new XElement("GenerateSignResult");
            // Parse.Format produces the status text that Load turns back into the enum.
            x.Add(new XElement("GenerateSignStatus", XI.Parse.Format(this.GenerateSignStatus)));
            x.Add(new XElement("GenerateSignMessage", GenerateSignMessage));
            return x;

        }
    }
}
