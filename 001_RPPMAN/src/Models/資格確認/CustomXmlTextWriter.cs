/*
 * Extends XmlTextWriter: WriteStartDocument emits a fixed UTF-8 declaration with standalone="no",
 * the filename constructor writes UTF-8 without a byte-order mark, and WriteEndDocument leaves
 * closing open elements to callers.
 */
using System.Text;
using System.Xml;

namespace RPPMAN.Models.資格確認
{
    public class CustomXmlTextWriter : XmlTextWriter
    {
        public CustomXmlTextWriter(string filename) : base(filename, new UTF8Encoding(false))
        {
        }

        public CustomXmlTextWriter(System.IO.TextWriter w) : base(w)
        {
        }

        public override void WriteStartDocument()
        {
            this.WriteRaw(@"<?xml version=""1.0"" encoding=""UTF-8"" standalone=""no""?>");
        }

        public override void WriteEndDocument()
        {
            // 実質無効化
        }
    }
}
